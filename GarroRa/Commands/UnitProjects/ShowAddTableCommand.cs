using System.Collections.Generic;
using SyroRex.Delegates;

namespace GarroRa.Commands.UnitProjects
{
    // 显示添加表格窗体
    internal class ShowAddTableCommand : SyroRex.Bus.Command
    {
        // 获取数据包数据的方法
        public XFunc<byte[]> GetCellDataFunc { get; set; }

        // 是否填充所有项
        public bool FillAllProjectInfo { get; set; }

        //表格部位集合
        public List<string> Parts { get; set; }
    }
}
