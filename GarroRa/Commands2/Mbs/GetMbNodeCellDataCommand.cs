using SyroRex.Bus;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 获取模板节点（目录Excel内容）。
    /// </summary>
    class GetMbNodeCellDataCommand : Command
    {
        /// <summary>
        /// 是否模板目录。
        /// </summary>
        public bool OfficialMb { get; set; }
        /// <summary>
        /// 目录标识。
        /// </summary>
        public long MbNodeId { get; set; }

        /// <summary>
        /// 返回目录Excel内容。
        /// </summary>
        public byte[] ReturnCellData { get; set; }
    }
}
