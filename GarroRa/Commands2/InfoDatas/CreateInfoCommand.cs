using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 创建记录。
    /// </summary>
    class CreateInfoCommand : Command
    {
        /// <summary>
        /// 所属单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }
        /// <summary>
        /// 报验模板目录节点。
        /// </summary>
        public UniteMbNodeModel MbNode { get; set; }

        /// <summary>
        /// 所属文件夹标识，可能为 null 表示在根下。
        /// </summary>
        public long? FolderId { get; set; }
        /// <summary>
        /// 标题。
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 排序号。
        /// </summary>
        public int SortNo { get; set; }

        /// <summary>
        /// 与单位工程下的信息序号。
        /// </summary>
        public int SerialNumber { get; set; }
        /// <summary>
        /// 表格数据。
        /// </summary>
        public byte[] TableCellData { get; set; }

        /// <summary>
        /// 报验表数据。
        /// </summary>
        public byte[] BaoYanCellData { get; set; }

        /// <summary>
        /// 原始附表数据。
        /// </summary>
        public byte[] YuanShiCellData { get; set; }

        /// <summary>
        /// 表格文件路径。
        /// </summary>
        public string TableCellFilePath { get; set; }

        /// <summary>
        /// 报验表文件路径。
        /// </summary>
        public string BaoYanCellFilePath { get; set; }

        /// <summary>
        /// 原始附表文件路径。
        /// </summary>
        public string YuanShiCellFilePath { get; set; }
        /// <summary>
        /// 所属信息项包标识（信息分部分项表格包）。
        /// </summary>
        public long? InfoPackageId { get; set; }

        /// <summary>
        /// 所属信息项包排序号（信息分部分项表格包）。
        /// </summary>
        public int? InfoPackageSortNo { get; set; }

        /// <summary>
        /// 返回信息。
        /// </summary>
        public InfoModel ReturnInfo { get; set; }
    }
}
