using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.UnitProjects
{
    // 获取工程中某个表格包所有表格的基本信息
    internal class QueryInfoPackageCommand : SyroRex.Bus.Command
    {
        // 表格包ID
        public long TablePackageId { get; set; }

        // 返回的表格信息集合
        public List<InfoPackageModel> ReturnValue { get; set; }
    }
}
