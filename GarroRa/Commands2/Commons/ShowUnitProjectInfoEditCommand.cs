using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示单位工程信息编辑命令
    /// </summary>
    internal class ShowUnitProjectInfoEditCommand : Command
    {
    }
}
