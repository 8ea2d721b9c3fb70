using System.ComponentModel;

namespace GarroRa.Models
{
    /// <summary>
    /// 模板节点类型
    /// </summary>
    public enum MbNodeType
    {
        /// <summary>
        /// 目录
        /// </summary>
        [Description("目录")]
        Folder = 0,
        /// <summary>
        /// 施
        /// </summary>
        [Description("施")]
        Shi = 1,
        /// <summary>
        /// 检
        /// </summary>
        [Description("检")]
        Jian = 2,
        /// <summary>
        /// 部
        /// </summary>
        [Description("部")]
        Bu = 3,
        /// <summary>
        /// 子
        /// </summary>
        [Description("子")]
        Zhi = 4,
        /// <summary>
        /// 项
        /// </summary>
        [Description("项")]
        Xiang = 5,
        /// <summary>
        /// Excel 表格（自建模板）
        /// </summary>
        [Description("Excel")]
        Excel = 6,
    }
}
