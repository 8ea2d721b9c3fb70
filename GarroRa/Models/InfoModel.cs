using System;

namespace GarroRa.Models
{
    /// <summary>
    /// One filled-in table record inside a sub-project. OfficialMb says whether MbNodeId refers to
    /// an official or a custom template node.
    /// </summary>
    public class InfoModel
    {
        public long Id { get; set; }

        /// <summary>
        /// 子工程ID
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// Chooses which template set MbNodeId belongs to, as in UniteMbNodeModel.
        /// </summary>
        public bool OfficialMb { get; set; }

        public long MbNodeId { get; set; }

        /// <summary>
        /// 文件夹ID
        /// </summary>
        public long? FolderId { get; set; }

        public string Title { get; set; }

        public int SortNo { get; set; }

        /// <summary>
        /// 文件夹内部的序号
        /// </summary>
        public int SerialNumber { get; set; }

        /// <summary>
        /// Always present; the cell file IDs below are nullable and exist only for some table
        /// kinds.
        /// </summary>
        public long TableCellFileId { get; set; }

        /// <summary>
        /// 报验单的主表格文件ID
        /// </summary>
        public long? BaoYanCellFileId { get; set; }

        /// <summary>
        /// 原始表格Excel文件ID
        /// </summary>
        public long? YuanShiCellFileId { get; set; }

        /// <summary>
        /// 隐蔽工程专用表Excel文件ID
        /// </summary>
        public long? HiddenEngineeringCellFileId { get; set; }

        public bool Printed { get; set; }

        public InfoState State { get; set; }

        /// <summary>
        /// Kept only so older data still deserializes.
        /// </summary>
        [Obsolete]
        public bool HasAttachment { get; set; }

        /// <summary>
        /// 报验日期
        /// </summary>
        public DateTime? BaoYanDate { get; set; }

        /// <summary>
        /// 施工开始日期
        /// </summary>
        public DateTime? ConstructionStartDate { get; set; }

        /// <summary>
        /// 施工完成日期
        /// </summary>
        public DateTime? ConstructionEndDate { get; set; }

        /// <summary>
        /// 标段ID
        /// </summary>
        public long? PartId { get; set; }

        /// <summary>
        /// 审查结果
        /// </summary>
        public string PdfResult { get; set; }

        /// <summary>
        /// 所属项目ID
        /// </summary>
        public long ProjectId { get; set; }

        /// <summary>
        /// 是否为文件夹项
        /// </summary>
        public bool IsFolder { get; set; }

        /// <summary>
        /// 表格（模板表）ID
        /// </summary>
        public long? TableId { get; set; }

        /// <summary>
        /// 是否为复制得到的项
        /// </summary>
        public bool IsCopy { get; set; }

        /// <summary>
        /// 是否已被复制过
        /// </summary>
        public bool HasCopy { get; set; }

        /// <summary>
        /// 复制来源项ID
        /// </summary>
        public long? SourceInfoId { get; set; }
    }
}
