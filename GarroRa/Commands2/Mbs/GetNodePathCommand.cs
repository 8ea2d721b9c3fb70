using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 获取报验模板节点路径。
    /// </summary>
    class GetNodePathCommand : Command
    {
        /// <summary>
        /// 报验模板节点标识或自定义节点标识。
        /// </summary>
        public long NodeId { get; set; }

        /// <summary>
        /// 返回路径节点集合。
        /// </summary>
        public List<MbNodeModel> ReturnPaths { get; set; }
    }
}
