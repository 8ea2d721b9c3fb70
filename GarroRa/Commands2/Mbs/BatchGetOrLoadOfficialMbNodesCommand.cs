using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 自定义目录树（官方模板目录节点）- 获取或载入。
    /// </summary>
    class BatchGetOrLoadOfficialMbNodesCommand : Command
    {
        /// <summary>
        /// 分布分项检验批模板节点标识。
        /// </summary>
        public List<long> MbNodeIds { get; set; }

        /// <summary>
        /// 返回目录树。
        /// </summary>
        public List<UniteMbNodeModel> ReturnNodes { get; set; }
    }
}
