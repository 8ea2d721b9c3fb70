using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示切换项目窗口
    /// </summary>
    internal class ShowSwitchProjectCommand : Command
    {
    }
}
