namespace SyroRex.WebViews
{
    /// <summary>
    /// 网页视图工厂
    /// </summary>
    public interface IWebViewFactory
    {
        IWebView CreateWebView();

        IWebView CreateWebView(object hostObject);
    }
}
