using System.Collections.Generic;
using SyroRex.Delegates;
using GarroRa.Models;

namespace GarroRa.Commands.UnitProjects
{
    // 准备按部位新建工序表格（含统计表格包）
    internal class PrepareAddTableAndStatisticsPackageCommand : SyroRex.Bus.Command
    {
        //表格部位集合
        public List<string> Parts { get; set; }

        // 表格包
        public TablePackageModel TablePackage { get; set; }

        // 检验批表格是否生成文件及子表格包
        public bool ExamTableToCreateFilesAndChildPackage { get; set; }

        // 获取数据包数据的方法
        public XFunc<byte[]> GetCellDataFunc { get; set; }

        // 是否填充所有项
        public bool FillAllProjectInfo { get; set; }

        // 是否强制使用名称集中的标题前缀
        public bool ForceUseProjectNameItemTitlePrefix { get; set; }

        // 新建任务：发送方建好，处理后其 Result 为新建结果
        public AddingModel AddingModel { get; set; }
    }
}
