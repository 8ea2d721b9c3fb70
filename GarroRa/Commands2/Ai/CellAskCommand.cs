using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Ai
{
    /// <summary>
    /// CellAsk命令
    /// </summary>
    internal class CellAskCommand : Command
    {
        /// <summary>
        /// 官方验收包
        /// </summary>
        public bool OfficialMb { get; set; }
        /// <summary>
        /// 节点Id
        /// </summary>
        public long MbNodeId { get; set; }
        /// <summary>
        /// 节点Type
        /// </summary>
        public MbNodeType MbNodeType { get; set; }
        /// <summary>
        /// 节点标题
        /// </summary>
        public string MbNodeTitle { get; set; }
        /// <summary>
        /// 节点名称
        /// </summary>
        public string MbNodeName { get; set; }

        /// <summary>
        /// Info Id
        /// </summary>
        public long InfoId { get; set; }
        /// <summary>
        /// Info Name
        /// </summary>
        public string InfoName { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
    }
}
