using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 获取下一级别的报验模板节点。
    /// </summary>
    class GetNextLevelNodesCommand : Command
    {
        /// <summary>
        /// 报验模板节点标识。
        /// </summary>
        public long NodeId { get; set; }

        /// <summary>
        /// 返回下一级别报验模板节点。
        /// </summary>
        public List<MbNodeModel> ReturnNodes { get; set; }
    }
}
