using System;
using System.Windows.Forms;
using SyroRex.Utils;

namespace SyroRex.WebViews
{
    /// <summary>
    /// 包装 WebBrowser 的网页视图。宿主对象通过 ObjectForScripting 给页面脚本（window.external），
    /// 所以宿主对象的类须为 ComVisible。
    /// </summary>
    public class IEWebView : IWebView
    {
        private readonly WebBrowser _webBrowser;

        /// <summary>
        /// 开始导航时清除，文档加载完成时设置
        /// </summary>
        private bool _pageLoaded = false;

        public IEWebView(WebBrowser webBrowser)
        {
            _webBrowser = webBrowser;
            _webBrowser.Navigating += (sender, e) => { _pageLoaded = false; };
            _webBrowser.DocumentCompleted += (sender, e) => { _pageLoaded = true; };
        }

        public Control Control
        {
            get { return _webBrowser; }
        }

        public bool IsLoaded
        {
            get { return _pageLoaded; }
        }

        public bool ScrollBarsEnabled
        {
            get { return _webBrowser.ScrollBarsEnabled; }
            set { _webBrowser.ScrollBarsEnabled = value; }
        }

        /// <summary>
        /// 页面还没有文档时 Document 为空，调用会抛出异常
        /// </summary>
        public void InvokeScript(string scriptName, params string[] args)
        {
            _webBrowser.Document.InvokeScript(scriptName, args);
        }

        public void Navigate(string url)
        {
            _webBrowser.Navigate(url);
        }

        public void SetHostObject(object hostObject)
        {
            if (hostObject == null)
            {
                throw new ArgumentNullException("hostObject");
            }
            _webBrowser.ObjectForScripting = hostObject;
        }

        public void BindHostObject(WebBrowserScriptExecuter hostObject)
        {
            SetHostObject(hostObject);
            hostObject.SetWebView(this);
        }
    }
}
