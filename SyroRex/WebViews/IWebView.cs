using System.Windows.Forms;
using SyroRex.Utils;

namespace SyroRex.WebViews
{
    /// <summary>
    /// 网页视图：包装一个浏览器控件
    /// </summary>
    public interface IWebView
    {
        /// <summary>
        /// 放到窗体上的控件
        /// </summary>
        Control Control { get; }

        /// <summary>
        /// 当前页面是否已加载完成
        /// </summary>
        bool IsLoaded { get; }

        bool ScrollBarsEnabled { get; set; }

        /// <summary>
        /// 调用页面上的脚本函数，参数按字符串传入
        /// </summary>
        void InvokeScript(string scriptName, params string[] args);

        void Navigate(string url);

        /// <summary>
        /// 设置页面脚本可以调用的宿主对象
        /// </summary>
        void SetHostObject(object hostObject);

        /// <summary>
        /// 设置宿主对象，并把本视图交给它
        /// </summary>
        void BindHostObject(WebBrowserScriptExecuter hostObject);
    }
}
