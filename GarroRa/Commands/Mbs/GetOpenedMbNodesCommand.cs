using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Mbs
{
    // 获取检验批库里官方范本绑定的已启用节点
    internal class GetOpenedMbNodesCommand : SyroRex.Bus.Command
    {
        // 绑定到的官方范本节点集合
        public List<MbNodeModel> ReturnNodes { get; set; }
    }
}
