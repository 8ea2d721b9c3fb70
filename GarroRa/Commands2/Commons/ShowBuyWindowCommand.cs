using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示购买窗口命令
    /// </summary>
    internal class ShowBuyWindowCommand : Command
    {
    }
}
