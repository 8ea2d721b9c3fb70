using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Mbs
{
    // 获取检验批库里企业自建绑定的已启用节点
    internal class GetOpenedSelfMbNodesCommand : SyroRex.Bus.Command
    {
        // 绑定到的企业自建节点集合
        public List<SelfMbNodeModel> ReturnNodes { get; set; }
    }
}
