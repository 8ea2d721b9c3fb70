using System.Runtime.InteropServices;
using System.Windows.Forms;
using SyroRex.WebViews;

namespace SyroRex.Utils
{
    /// <summary>
    /// 网页脚本宿主对象的基类：记住所属窗体和所在的网页视图。
    /// ComVisible 使它（和没有更多方法时的它本身）可以作为页面的宿主对象。
    /// </summary>
    [ComVisible(true)]
    public class WebBrowserScriptExecuter
    {
        public WebBrowserScriptExecuter()
        {
        }

        public WebBrowserScriptExecuter(Form form)
        {
            BelongForm = form;
        }

        /// <summary>
        /// 所属窗体
        /// </summary>
        protected Form BelongForm { get; private set; }

        /// <summary>
        /// 所在的网页视图
        /// </summary>
        protected IWebView WebView { get; private set; }

        public void SetBelongForm(Form form)
        {
            BelongForm = form;
        }

        public void SetWebView(IWebView webView)
        {
            WebView = webView;
        }
    }
}
