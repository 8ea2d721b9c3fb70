using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Mbs
{
    // 获取检验批库里绑定的已启用的官方范本节点ID集合
    internal class GetMbIdsCommand : SyroRex.Bus.Command
    {
        // 绑定到的节点ID集合
        public List<long> ReturnNodes { get; set; }
    }
}
