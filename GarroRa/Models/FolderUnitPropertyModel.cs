using System;

namespace GarroRa.Models
{
    /// <summary>
    /// 文件夹的单位工程属性
    /// </summary>
    public class FolderUnitPropertyModel
    {
        /// <summary>
        /// 属性记录Id，未保存过时为0
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 单位工程
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// 分部工程
        /// </summary>
        public string DivisionName { get; set; }

        /// <summary>
        /// 分项工程
        /// </summary>
        public string SubItemName { get; set; }

        /// <summary>
        /// 工程部位
        /// </summary>
        public string EngineeringPart { get; set; }

        /// <summary>
        /// 前缀
        /// </summary>
        public string Prefix { get; set; }

        /// <summary>
        /// 检验日期
        /// </summary>
        public DateTime? CheckDate { get; set; }

        /// <summary>
        /// 文件夹(WBS节点)Id
        /// </summary>
        public long FolderId { get; set; }
    }
}
