using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.UnitProjects.UnitProjectWbsCell
{
    /// <summary>
    /// 保存新建记录的表格名称（部位）
    /// </summary>
    internal class SaveWbsCellNameCommand : Command
    {
        public List<SaveWbsCellNameItemModel> SaveInfos { get; set; }
    }
}
