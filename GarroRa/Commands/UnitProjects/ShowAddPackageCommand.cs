/*
 * Bus command for the add-package form, carrying nullable TablePackageId and TablePackageSetId,
 * the Mb items to include, the package type, part names, a cell-data delegate and three behaviour
 * flags. Each PackageItemModel has its own GetCellDataFunc besides the command-level one, so item
 * data and command data are fetched through separate delegates.
 */
using System.Collections.Generic;
using SyroRex.Delegates;
using GarroRa.Models;

namespace GarroRa.Commands.UnitProjects
{
    // 显示添加表格包窗体
    internal class ShowAddPackageCommand : SyroRex.Bus.Command
    {
        // 要添加的检验批项模型
        public class PackageItemModel
        {
            // 是否是官方范本
            public bool OfficialMb { get; set; }

            // 节点ID
            public long MbNodeId { get; set; }

            // 数据包文件夹名称
            public string MbFolderName { get; set; }

            // 获取数据包数据的方法
            public XFunc<byte[]> GetCellDataFunc { get; set; }
        }

        // 表格包ID，如果为空，则是检验批进来的新建，非空可能是表格包编辑进来或复制表格包进来的
        public long? TablePackageId { get; set; }
        // 表格包集合ID，如果为空，则是检验批进来的新建，非空可能是表格包编辑进来或复制表格包进来的
        public long? TablePackageSetId { get; set; }

        // 检验批项
        public List<PackageItemModel> Items { get; set; }

        // 添加的表格包类型
        public MbNodeType MbType { get; set; }

        //表格部位集合
        public List<string> Parts { get; set; }

        // 获取数据包数据的方法
        public XFunc<byte[]> GetCellDataFunc { get; set; }

        // 是否填充所有项
        public bool FillAllProjectInfo { get; set; }

        // 是否强制使用名称集中的标题前缀
        public bool ForceUseProjectNameItemTitlePrefix { get; set; }

        // 检验批表格是否生成文件及子表格包
        public bool ExamTableToCreateFilesAndChildPackage { get; set; }

        public ShowAddPackageCommand()
        {
            // Folder is the default package type, as in FastAddPackageCommand.
            MbType = MbNodeType.Folder;
        }
    }
}
