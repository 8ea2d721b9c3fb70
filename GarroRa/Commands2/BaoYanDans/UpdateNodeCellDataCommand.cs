using SyroRex.Bus;

namespace GarroRa.Commands2.BaoYanDans
{
    /// <summary>
    /// 更新节点Cell数据命令
    /// </summary>
    internal class UpdateNodeCellDataCommand : Command
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        public long NodeId { get; set; }
        /// <summary>
        /// CellData
        /// </summary>
        public byte[] CellData { get; set; }
    }
}
