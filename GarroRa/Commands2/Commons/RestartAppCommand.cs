using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 重启程序命令
    /// </summary>
    internal class RestartAppCommand : Command
    {

    }
}
