using SyroRex.Bus;

namespace GarroRa.Commands2.CommonPageUrls
{
    /// <summary>
    /// 获取官方提供的验收包页面
    /// </summary>
    internal class GetOfficialPackagePageCommand : Command
    {
        /// <summary>
        /// 返回页面
        /// </summary>
        public string ReturnUrl { get; set; }
    }
}
