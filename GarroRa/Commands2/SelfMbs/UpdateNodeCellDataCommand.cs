using SyroRex.Bus;

namespace GarroRa.Commands2.SelfMbs
{
    /// <summary>
    /// 保存自定义目录节点（目录Excel内容）。
    /// </summary>
    class UpdateNodeCellDataCommand:Command
    {
        /// <summary>
        /// 自定义目录节点标识。
        /// </summary>
        public long NodeId { get; set; }

        /// <summary>
        /// 目录Excel内容。
        /// </summary>
        public byte[] CellData { get; set; }
    }
}
