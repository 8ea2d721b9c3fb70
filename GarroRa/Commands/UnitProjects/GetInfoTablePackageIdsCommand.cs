using System.Collections.Generic;

namespace GarroRa.Commands.UnitProjects
{
    // 获取工程下表格包ID集合
    internal class GetInfoTablePackageIdsCommand : SyroRex.Bus.Command
    {
        // 被选择的表格包集合
        public List<long> ReturnTablePackageIds { get; set; }
    }
}
