/*
 * Picks the browser engine before handing control to the shared entry point: WebView2 is used only
 * when a runtime is installed and its major version is at least 114, otherwise the IE-based
 * factory is passed. The debug setting is read once and stored before any web view is built.
 */
using Microsoft.Web.WebView2.Core;
using SyroRex.Utils;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using GarroRa.Utils;
using NYCCPAppNet4.Utils;
using System;
using System.Windows.Forms;

namespace NYCCPAppNet4
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // False when no runtime is found or the lookup throws.
            var hadWebVew2 = CheckHadWebView2();

            var debug = ConfigUtils.GetConfig("debug") == "true";

            // Debug mode follows the "debug" config setting, so web views built later
            // read it as set only when that setting is "true".
            AppContextExt.SetDebug(debug);

            try
            {
                //通过获取浏览器版本号，判断WebView2在系统中是否已经被安装了
                string version = CoreWebView2Environment.GetAvailableBrowserVersionString();
                if (!string.IsNullOrEmpty(version))
                {
                    if (debug)
                        MessageBoxDialog.Show("webview2 ver:" + version, "提示");

                    // A version string that Version cannot parse throws here and lands in the
                    // catch, leaving hadWebVew2 as CheckHadWebView2 set it.
                    Version ver = new Version(version);
                    // For example, a runtime reporting major version 113 falls back to IE, while
                    // 114 keeps WebView2.
                    if (ver.Major < 114)
                    {
                        hadWebVew2 = false;
                    }
                }
            }
            catch (Exception ex)
            {
                if (debug)
                    MessageBoxDialog.Show(ex.Message, "提示");
            }



            if (hadWebVew2)
            {
                NYCCPApp.Program.Main(args, new ChromeWebViewFactory(), false);
            }
            else
            {
                NYCCPApp.Program.Main(args, new IEWebViewFactory(),true);

            }

        }

        static bool CheckHadWebView2()
        {
            try
            {
                var currentVersion = CoreWebView2Environment.GetAvailableBrowserVersionString();
                return !string.IsNullOrEmpty(currentVersion);
            }
            catch
            {
                return false;
            }
        }
    }
}
