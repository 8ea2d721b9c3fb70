using SyroRex.Bus;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 删除WBS命令。
    /// </summary>
    class DeleteWbsCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 工分部分项分类树节点标识。
        /// </summary>
        public long WbsNodeId { get; set; }
    }
}
