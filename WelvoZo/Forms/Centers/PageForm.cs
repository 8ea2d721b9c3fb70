using SyroRex.Utils;
using SyroRex.WebViews;
using System.Windows.Forms;

namespace WelvoZo.Forms.Centers
{
    /// <summary>
    /// 网页页签：CenterForm 在页签中显示网页时使用，与 CellForm 一样被复用。
    /// The web view and its script object are fixed when the form is built; OpenUrl only navigates.
    /// </summary>
    public class PageForm : Form
    {
        private IWebView _webView;

        public PageForm(IWebViewFactory webViewFactory, WebBrowserScriptExecuter webBrowserScriptExecuter)
        {
            InitializeComponent();

            _webView = webViewFactory.CreateWebView();
            // 页面脚本可以调用的宿主对象，所属窗体为本页签窗体
            if (webBrowserScriptExecuter != null)
            {
                webBrowserScriptExecuter.SetBelongForm(this);
                _webView.BindHostObject(webBrowserScriptExecuter);
            }
            _webView.Control.Dock = DockStyle.Fill;
            this.Controls.Add(_webView.Control);
        }

        /// <summary>
        /// 打开网页
        /// </summary>
        /// <param name="url"></param>
        public void OpenUrl(string url)
        {
            _webView.Navigate(url);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "PageForm";
            this.Text = "PageForm";
            this.ResumeLayout(false);
        }
    }
}
