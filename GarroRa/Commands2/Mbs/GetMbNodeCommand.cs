using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 获取报验模板目录节点。
    /// </summary>
    class GetMbNodeCommand : Command
    {
        /// <summary>
        /// 报验模板目录节点标识。
        /// </summary>
        public long NodeId { get; set; }

        /// <summary>
        /// 返回报验模板目录节点。
        /// </summary>
        public MbNodeModel ReturnNode { get; set; }
    }
}
