using SyroRex.Bus;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 获取节点的分部分项名称。
    /// </summary>
    class GetFbfxNameCommand : Command
    {
        /// <summary>
        /// 是否官方模板目录。
        /// </summary>
        public bool OfficialMb { get; set; }
        /// <summary>
        /// 报验模板目录节点标识或自定义节点标识。
        /// </summary>
        public long MbNodeId { get; set; }

        /// <summary>
        /// 返回名称。
        /// </summary>
        public string ReturnName { get; set; }
    }
}
