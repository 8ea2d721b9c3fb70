using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Mbs
{
    // 获取当前表格包节点中的子项
    internal class GetCurrentPackageItemsCommand : SyroRex.Bus.Command
    {
        // 当前表格包节点中的子项
        public List<UniteMbNodeModel> ReturnCurrentPackageItems { get; set; }
    }
}
