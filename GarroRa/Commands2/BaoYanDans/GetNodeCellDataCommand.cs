using SyroRex.Bus;

namespace GarroRa.Commands2.BaoYanDans
{
    /// <summary>
    /// 获取节点单元格数据
    /// </summary>
    internal class GetNodeCellDataCommand : Command
    {
        /// <summary>
        /// 项目Id
        /// 
        /// 用于从其他项目获取
        /// </summary>
        public long? OtherProjectId { get; set; }

        /// <summary>
        /// 节点Id
        /// </summary>
        public long NodeId { get; set; }

        /// <summary>
        /// 返回Cell数据
        /// </summary>
        public byte[] ReturnCellData { get; set; }
    }
}
