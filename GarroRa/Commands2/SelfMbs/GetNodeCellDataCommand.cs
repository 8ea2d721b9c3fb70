using SyroRex.Bus;

namespace GarroRa.Commands2.SelfMbs
{
    /// <summary>
    /// 获取自定义目录节点（目录Excel内容）。
    /// </summary>
    class GetNodeCellDataCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long? OtherProjectId { get; set; }

        /// <summary>
        /// 自定义目录节点标识。
        /// </summary>
        public long NodeId { get; set; }

        /// <summary>
        /// 返回目录Excel内容。
        /// </summary>
        public byte[] ReturnCellData { get; set; }
    }
}
