/*
 * Answers the official package page request by appending a fixed path to the client page base URL
 * given at construction and storing it in the command's ReturnUrl.
 */
using GarroRa.Commands2.CommonPageUrls;
using SyroRex.Bus;

namespace GarroRa.Handlers2
{
    /// 获取页面地址处理器

    class CommonPageUrlHandlers :ICommandHandler<GetOfficialPackagePageCommand>
    {
        readonly string _clientPageUrlBase;

        public CommonPageUrlHandlers(string clientPageUrlBase)
        {
            _clientPageUrlBase = clientPageUrlBase;
        }
        public void Handle(GetOfficialPackagePageCommand command)
        {
            // Plain concatenation: a base ending in "/" yields a double slash.
            command.ReturnUrl = _clientPageUrlBase + "/tbPackage/Packages";
        }
    }
}
