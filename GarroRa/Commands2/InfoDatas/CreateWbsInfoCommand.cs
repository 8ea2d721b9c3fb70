using SyroRex.Bus;
using GarroRa.Models.Wbs;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 创建WBS信息  - 命令
    /// </summary>
    class CreateWbsInfoCommand : Command
    {

        /// <summary>
        /// 所属单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 父级节点标识
        /// </summary>
        public long? ParentWbsNodeId { get; set; }

        /// <summary>
        /// 是否官方模板目录。
        /// </summary>
        public bool OfficialMb { get; set; }

        /// <summary>
        /// 模板节点标识。
        /// </summary>
        public long MbNodeId { get; set; }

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
        /// 返回的WBS节点
        /// </summary>
        public WbsModel ReturnWbs { get; set; }
    }
}
