using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 创建独立包信息数据包。
    /// </summary>
    class CreateWbs1PackageCommand : Command
    {
        /// <summary>
        /// 所属单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 分部分项表格包标识。
        /// </summary>
        public long TablePackageId { get; set; }

        /// <summary>
        /// 名称。
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 排序号。
        /// </summary>
        public int SortNo { get; set; }

        /// <summary>
        /// 信息数据集合。
        /// </summary>
        public List<InfoModel> Infos { get; set; }

        /// <summary>
        /// 信息数据模型。
        /// </summary>
        public class InfoModel
        {
            /// <summary>
            /// 指示模板信息。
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
            /// 分部分项目录节点-子节点-2-《工序节点》。
            /// </summary>
            public long? FolderId { get; set; }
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
        }

        /// <summary>
        /// WBS编码。
        /// </summary>
        public string WbsCode { get; set; }

        /// <summary>
        /// WBS名称。
        /// </summary>
        public string WbsName { get; set; }

        /// <summary>
        /// 父级WBS编码。
        /// </summary>
        public string ParentWbsCode { get; set; }

        /// <summary>
        /// 父级WBS名称。
        /// </summary>
        public string ParentWbsName { get; set; }

        /// <summary>
        /// 工序编码。
        /// </summary>
        public string ProcessCode { get; set; }

        /// <summary>
        /// 工序名称。
        /// </summary>
        public string ProcessName { get; set; }


        /// <summary>
        /// 序号。
        /// </summary>
        public int SerialNumber { get; set; }


        /// <summary>
        /// 返回包。
        /// </summary>
        public InfoPackageModel ReturnPackage { get; set; }
    }
}
