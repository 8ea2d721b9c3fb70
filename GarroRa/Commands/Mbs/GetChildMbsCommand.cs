using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Mbs
{
    // 获取子检验批节点
    internal class GetChildMbsCommand : SyroRex.Bus.Command
    {
        // 是否是官方范本
        public bool OfficialMb { get; set; }

        // 父节点ID
        public long MbNodeId { get; set; }

        // 子节点集合
        public List<UniteMbNodeModel> ReturnChildNodes { get; set; }
    }
}
