/*
 * Query command; ReturnMode stays null until a handler sets it.
 */
using GarroRa.Models;

namespace GarroRa.Commands.UnitProjects
{
    // 获取当前视图模式
    internal class GetCurrentViewModeCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// Distinct from TurnViewModeCommand.ViewMode despite identical members.
        /// </summary>
        public enum ViewMode
        {
            // 检验批视图模式
            Mb,
            // 表格包视图模式
            Package,
        }

        // 返回模式
        public ViewMode? ReturnMode { get; set; }
    }
}
