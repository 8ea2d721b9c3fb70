using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 刷新命令
    /// </summary>
    internal class RefreshCommand : Command
    {
    }
}
