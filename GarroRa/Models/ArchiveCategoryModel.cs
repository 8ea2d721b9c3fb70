namespace GarroRa.Models
{
    /// <summary>
    /// 归档类别，按 ParentId 组成树
    /// </summary>
    public class ArchiveCategoryModel
    {
        public long Id { get; set; }

        /// <summary>
        /// 父级类别Id，顶级类别为null
        /// </summary>
        public long? ParentId { get; set; }

        /// <summary>
        /// 档案分类名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 编码值
        /// </summary>
        public string Code { get; set; }
    }
}
