using System;
using System.Windows.Forms;
using SyroRex.Utils;
using SyroRex.WebViews;

namespace SyroRex.WinForm.Forms
{
    /// <summary>
    /// 显示一个网页的窗体：页面脚本可调用传入的宿主对象，窗体显示后才打开网址。
    /// </summary>
    public class WebBrowserForm : Form
    {
        private readonly IWebView _webView;
        private readonly string _url;

        public WebBrowserForm(IWebViewFactory webViewFactory, string url, WebBrowserScriptExecuter scriptExecuter)
        {
            _url = url;
            _webView = webViewFactory.CreateWebView();
            if (scriptExecuter != null)
            {
                _webView.BindHostObject(scriptExecuter);
            }
            _webView.Control.Dock = DockStyle.Fill;
            this.Controls.Add(_webView.Control);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// 按 Esc 时是否关闭窗体
        /// </summary>
        public bool CloseFormWhenEsc { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _webView.Navigate(_url);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && CloseFormWhenEsc)
            {
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
