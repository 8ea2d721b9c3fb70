using System.Collections.Generic;

namespace GarroRa.Commands.UnitProjects
{
    // 获取工程下检验批检验批节点ID集合（企业自建或官方范本）
    internal class GetInfoMbNodeIdsCommand : SyroRex.Bus.Command
    {
        // 被选择的检验批集合（官方范本）
        public List<long> ReturnMbNodeIds { get; set; }

        // 被选择的检验批集合（企业自建）
        public List<long> ReturnSelfMbNodeIds { get; set; }
    }
}
