using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示用户表格管理窗口
    /// </summary>
    internal class ShowUserTableMbManagerFormCommand : Command
    {
    }
}
