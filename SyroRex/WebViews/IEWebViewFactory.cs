using System.Windows.Forms;

namespace SyroRex.WebViews
{
    /// <summary>
    /// 用 WinForms 自带的 WebBrowser（Internet Explorer 内核）创建网页视图
    /// </summary>
    public class IEWebViewFactory : IWebViewFactory
    {
        public IWebView CreateWebView()
        {
            return CreateWebView(null);
        }

        public IWebView CreateWebView(object hostObject)
        {
            var webBrowser = new WebBrowser();
            webBrowser.Dock = DockStyle.Fill;
            var webView = new IEWebView(webBrowser);
            if (hostObject != null)
            {
                webView.SetHostObject(hostObject);
            }
            return webView;
        }
    }
}
