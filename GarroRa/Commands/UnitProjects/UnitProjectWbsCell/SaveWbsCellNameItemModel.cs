using GarroRa.Models;

namespace GarroRa.Commands.UnitProjects.UnitProjectWbsCell
{
    /// <summary>
    /// 一条要保存表格名称（部位）的记录
    /// </summary>
    internal class SaveWbsCellNameItemModel
    {
        /// <summary>
        /// 新建的记录
        /// </summary>
        public InfoModel Info { get; set; }

        /// <summary>
        /// 所在WBS节点，null 表示不在WBS节点下
        /// </summary>
        public long? WbsNodeId { get; set; }

        /// <summary>
        /// 表格名称（部位）
        /// </summary>
        public string CellName { get; set; }
    }
}
