using SyroRex.Bus;
using SyroRex.WebViews;
using GarroRa.Utils;
using System;
using System.Windows.Forms;

namespace GarroRa.Forms2.Common
{
    /// <summary>
    /// 右边网页选项卡：显示一个网页，页面的宿主对象为 CommonWebBrowserScriptObject。
    /// 窗体显示时打开网页；ReloadPage 重新打开同一地址，InvokeJs 调用页面脚本。
    /// </summary>
    public class TabPageForm : Form
    {
        private readonly string _url;
        private readonly IWebView _webView;

        public TabPageForm(string url, ICommandSender commandSender, IEventPublisher eventPublisher, IWebViewFactory webViewFactory)
        {
            _url = url;
            InitializeComponent();

            _webView = webViewFactory.CreateWebView();
            _webView.BindHostObject(new CommonWebBrowserScriptObject(commandSender, eventPublisher, this));
            _webView.Control.Dock = DockStyle.Fill;
            this.Controls.Add(_webView.Control);
        }

        /// <summary>
        /// 重新加载页面
        /// </summary>
        public void ReloadPage()
        {
            _webView.Navigate(_url);
        }

        /// <summary>
        /// 调用页面脚本函数 jsCommandType，参数为 jsCommandData
        /// </summary>
        public void InvokeJs(string jsCommandType, string jsCommandData)
        {
            _webView.InvokeScript(jsCommandType, jsCommandData);
        }

        private void TabPageForm_Shown(object sender, EventArgs e)
        {
            _webView.Navigate(_url);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 600);
            this.Name = "TabPageForm";
            this.Text = "TabPageForm";
            this.Shown += new EventHandler(this.TabPageForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
