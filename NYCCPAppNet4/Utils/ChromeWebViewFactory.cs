/*
 * Wraps the WebView2 control behind the IWebView interface: the factory makes a docked WebView2
 * and hands it, with an optional host object, to ChromeWebView. Script-side setup waits for the
 * control's core to finish initializing. At that point the stored host object is exposed to script
 * as "hostObject", settings are locked down outside debug mode, and navigation events start
 * driving IsLoaded. A host object set later is exposed at once if the core already exists, and is
 * otherwise kept for that initialization step.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using SyroRex.Utils;
using GarroRa.Utils;
using SyroRex.WebViews;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NYCCPAppNet4.Utils
{
    class ChromeWebViewFactory : IWebViewFactory
    {
        public IWebView CreateWebView()
        {
            return CreateWebView(null);
        }

        public IWebView CreateWebView(object hostObject)
        {
            var webview = new WebView2();
            webview.Dock = DockStyle.Fill;

            return new ChromeWebView(webview, hostObject);
        }
    }

    class ChromeWebView : IWebView
    {
        private WebView2 _webView2;
        /// <summary>
        /// Kept so that a host object supplied before the core exists can be registered once
        /// initialization completes.
        /// </summary>
        object _hostObject;
        public ChromeWebView(WebView2 webView2, object hostObject)
        {
            _webView2 = webView2;
            _hostObject = hostObject;
            _webView2.CoreWebView2InitializationCompleted += _webView2_CoreWebView2InitializationCompleted;
        }

        private bool _pageLoaded = false;
        public Control Control
        {
            get { return _webView2; }
        }

        public bool IsLoaded
        {
            get { return _pageLoaded; }
        }

        /// <summary>
        /// Always reports false, and assignments are ignored.
        /// </summary>
        public bool ScrollBarsEnabled { get => false; set { } }

        /// <summary>
        /// Builds a call expression with each argument as a double-quoted string literal.
        /// Backslashes are escaped first so the later escapes are not doubled; for example, name
        /// show with args a"b and x yields show("a\"b","x"). Each element must be non-null, and
        /// CoreWebView2 must already exist, or a NullReferenceException is thrown; the script
        /// result is not awaited.
        /// </summary>
        public void InvokeScript(string scriptName, string[] args)
        {
            var code = scriptName;
            code += "(";
            if (args != null && args.Length > 0)
            {
                var argsList = new List<string>(args);
                for (int i = 0; i < argsList.Count; i++)
                {
                    var s = argsList[i];
                    var tmp = s.Replace("\\", "\\\\").Replace("\"", "\\\"")
                        .Replace("\r", "\\r").Replace("\n", "\\n");
                    code += "\"" + tmp + "\"";
                    if (i < argsList.Count - 1)
                    {
                        code += ",";
                    }
                }
            }
            code += ")";

            _webView2.CoreWebView2.ExecuteScriptAsync(code);
        }

        public void Navigate(string urlString)
        {
            // Before the core exists, setting Source starts WebView2 initialization and navigates
            // once it finishes.
            if(_webView2.CoreWebView2 == null)
            {
                _webView2.Source = new Uri(urlString);
            }
            else
            {
                _webView2.CoreWebView2.Navigate(urlString);
            }
        }

        private void _webView2_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (_hostObject != null)
            {
                _webView2.CoreWebView2.AddHostObjectToScript("hostObject", _hostObject);
            }

            if (!AppContextExt.IsDebug())
            {
                //设置场景下隐藏默认右键菜单
                _webView2.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                //隔绝非法调试
                _webView2.CoreWebView2.Settings.AreDevToolsEnabled = false;
                //禁止缩放
                _webView2.CoreWebView2.Settings.IsZoomControlEnabled = false;
            }

            _webView2.CoreWebView2.NavigationCompleted += CoreWebView2_NavigationCompleted;
            _webView2.CoreWebView2.NavigationStarting += CoreWebView2_NavigationStarting;
        }

        /// <summary>
        /// Resets IsLoaded so it stays false until the next navigation completes; failed
        /// navigations count as completed too, since the completion handler does not check success.
        /// </summary>
        private void CoreWebView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            _pageLoaded = false;
        }

        private void CoreWebView2_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            _pageLoaded = true;
        }

        public void SetHostObject(object hostObject)
        {
            if (hostObject == null)
            {
                throw new ArgumentNullException("hostObject");
            }

            _hostObject = hostObject;
            if (_webView2.CoreWebView2 != null)
            {
                _webView2.CoreWebView2.AddHostObjectToScript("hostObject", _hostObject);
            }
        }


        /// <summary>
        /// Same as SetHostObject, but also gives the executer a reference back to this view.
        /// </summary>
        public void BindHostObject(WebBrowserScriptExecuter hostObject)
        {
            if (hostObject == null)
            {
                throw new ArgumentNullException("hostObject");
            }
            _hostObject = hostObject;
            if (_webView2.CoreWebView2 != null)
            {
                _webView2.CoreWebView2.AddHostObjectToScript("hostObject", _hostObject);
            }
            hostObject.SetWebView(this);
        }
    }
}
