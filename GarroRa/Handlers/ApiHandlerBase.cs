using SyroRex.Logging;

namespace GarroRa.Handlers
{
    /// <summary>
    /// 工程接口处理者的基类：保存工程接口地址、令牌和默认工程Id，为每次调用造带令牌的请求。
    /// projectApiUrl 形如 {ClientProjectApiUrlBase}/{默认工程Id}/，以 / 结尾，子类直接在后面拼接路由。
    /// </summary>
    abstract class ApiHandlerBase
    {
        private readonly string _tokenId;
        private readonly long _defaultProjectId;

        protected ApiHandlerBase(string projectApiUrl, string tokenId, long defaultProjectId)
        {
            ProjectApiUrl = projectApiUrl;
            _tokenId = tokenId;
            _defaultProjectId = defaultProjectId;
        }

        /// <summary>
        /// 默认工程的接口地址，以 / 结尾
        /// </summary>
        protected string ProjectApiUrl { get; private set; }

        /// <summary>
        /// 每次取值都从容器中取日志工厂
        /// </summary>
        protected ILogFactory LogFactory
        {
            get { return SyroRex.AppContext.Container.GetObject<ILogFactory>(); }
        }

        /// <summary>
        /// 新建一个带令牌的请求
        /// </summary>
        protected ApiRequest CreateApiRequestWithToken()
        {
            return new ApiRequest(_tokenId);
        }

        /// <summary>
        /// 某个工程的接口地址：把默认工程地址末尾的工程Id换成 projectId（为空时用默认工程），以 / 结尾
        /// </summary>
        protected string GetProjectApiBase(long? projectId)
        {
            var url = ProjectApiUrl.TrimEnd('/');
            return url.Substring(0, url.LastIndexOf('/') + 1) + (projectId ?? _defaultProjectId) + "/";
        }
    }
}
