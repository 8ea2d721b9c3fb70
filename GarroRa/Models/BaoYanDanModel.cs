namespace GarroRa.Models
{
    /// <summary>
    /// 自定义报验单模板中的节点
    /// </summary>
    public class BaoYanDanModel
    {
        public long Id { get; set; }

        /// <summary>
        /// 父级节点Id，顶级节点为null
        /// </summary>
        public long? ParentId { get; set; }

        public int SortNo { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// 文件夹或报验单
        /// </summary>
        public BaoYanDanType Type { get; set; }

        /// <summary>
        /// 报验单表格的文件数据ID，文件夹为null
        /// </summary>
        public long? CellCloudFileId { get; set; }
    }
}
