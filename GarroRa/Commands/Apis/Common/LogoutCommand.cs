using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Common
{
    /// <summary>
    /// 退出登录
    /// </summary>
    class LogoutCommand : Command
    {
    }
}
