using SyroRex.Bus;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 通过目录节点打开分布分布检验批命令。
    /// </summary>
    class ShowMbNodeCommand : Command
    {
        /// <summary>
        /// 报验模板目录节点标识或自定义节点标识。
        /// </summary>
        public long MbNodeId { get; set; }

        /// <summary>
        /// 是否官方模板目录。
        /// </summary>
        public bool OfficialMb { get; set; }

        /// <summary>
        /// 返回状态。
        /// </summary>
        public bool ReturnState { get; set; }
    }
}
