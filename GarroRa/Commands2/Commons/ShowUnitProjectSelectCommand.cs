using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示输入单位工程窗口
    /// </summary>
    internal class ShowUnitProjectSelectCommand : Command
    {

    }
}
