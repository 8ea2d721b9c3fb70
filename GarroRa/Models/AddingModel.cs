using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using SyroRex.Delegates;

namespace GarroRa.Models
{
    /// <summary>
    /// 添加中的模型：一次新建表格(或新建工序表格)任务的进度、后台线程与树上的加号节点
    /// </summary>
    public class AddingModel
    {
        /// <summary>
        /// 创建任务，并创建它在树上的加号节点
        /// </summary>
        /// <param name="imageKey">加号节点的图标(树图标列表中的键，如 "Table2"、"Folder")</param>
        public AddingModel(string imageKey)
        {
            TreeNode = new TreeNode
            {
                Text = "正在添加...",
                ImageKey = imageKey,
                SelectedImageKey = imageKey,
            };
        }

        /// <summary>
        /// 新建表格时所用的模板节点
        /// </summary>
        public UniteMbNodeModel Mb { get; set; }

        /// <summary>
        /// 新建工序表格时所用的工序
        /// </summary>
        public TablePackageModel TablePackage { get; set; }

        /// <summary>
        /// 复制工序时的源验收包
        /// </summary>
        public InfoPackageModel InfoPackage { get; set; }

        /// <summary>
        /// 已完成的数量
        /// </summary>
        public int Current { get; set; }

        /// <summary>
        /// 总数量
        /// </summary>
        public int Total { get; set; }

        /// <summary>
        /// 按顺序上传的已填写表格
        /// </summary>
        public List<AddingTemplateModel> Templates { get; } = new List<AddingTemplateModel>();

        /// <summary>
        /// 工序中的已填写表格，键由调用方按模板节点与部位组成
        /// </summary>
        public Dictionary<string, AddingTemplateModel> Packages { get; } = new Dictionary<string, AddingTemplateModel>();

        /// <summary>
        /// 上传的后台线程
        /// </summary>
        public Thread Task { get; set; }

        /// <summary>
        /// 任务进行中显示在树上的加号节点
        /// </summary>
        public TreeNode TreeNode { get; }

        /// <summary>
        /// 完成一项：已完成的数量加一
        /// </summary>
        public void Next()
        {
            Current++;
        }

        /// <summary>
        /// 按工序新建的结果；没有结果时为 null
        /// </summary>
        public ResultModel Result { get; set; }

        /// <summary>
        /// 按工序新建的结果：生成的统计表格包与新建失败的表格
        /// </summary>
        public class ResultModel
        {
            public List<TablePackageModel> StatisticsPackageNodes { get; set; }

            public List<string> FailTables { get; set; }
        }

        /// <summary>
        /// 一张已填写、待上传的表格：数据暂存在文件中
        /// </summary>
        public class AddingTemplateModel
        {
            public UniteMbNodeModel Mb { get; set; }

            public long? FolderId { get; set; }

            /// <summary>
            /// 部位名称(表格标题)
            /// </summary>
            public string PartName { get; set; }

            public int SortNo { get; set; }

            public int SerialNumber { get; set; }

            /// <summary>
            /// 主表数据暂存文件
            /// </summary>
            public string PrimaryFilePath { get; set; }

            /// <summary>
            /// 报验单数据暂存文件，没有时为null
            /// </summary>
            public string ByFilePath { get; set; }

            /// <summary>
            /// 原始记录数据暂存文件，没有时为null
            /// </summary>
            public string YsFilePath { get; set; }
        }

        /// <summary>
        /// 新建时所用的工序
        /// </summary>
        public class TablePackageModel
        {
            public long Id { get; set; }

            public long? TbTablePackageId { get; set; }

            public List<TablePackageItemModel> Items { get; set; }
        }

        /// <summary>
        /// 工序中的一张表格
        /// </summary>
        public class TablePackageItemModel
        {
            public bool OfficialMb { get; set; }

            public long MbNodeId { get; set; }

            public string MbFolderName { get; set; }

            /// <summary>
            /// 提供表格数据；为null时使用模板的表格
            /// </summary>
            public XFunc<byte[]> GetCellDataFunc { get; set; }
        }
    }
}
