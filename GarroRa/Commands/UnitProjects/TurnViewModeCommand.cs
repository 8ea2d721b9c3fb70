/*
 * Command setting the view mode; Mode is non-nullable and defaults to Mb, the enum's first member.
 */
namespace GarroRa.Commands.UnitProjects
{
    // 切换视图模式
    internal class TurnViewModeCommand : SyroRex.Bus.Command
    {
        public enum ViewMode
        {
            // 检验批视图模式
            Mb,
            // 表格包视图模式
            Package,
        }

        // 需要设置的视图模式
        public ViewMode Mode { get; set; }
    }
}
