namespace GarroRa.Models.Wbs
{
    /// <summary>
    /// 不能编辑wbs,只能编辑节点数据,保存供前端融合
    /// </summary>
    public class WbsModel
    {
        /// <summary>
        /// Node data only; the tree itself is not edited here. InfoId is set on table entries, not
        /// on folders.
        /// </summary>
        public long Id { get; set; }

        public int SortNo { get; set; }

        /// <summary>
        /// 显示的文本
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 施工报验单Id
        /// </summary>
        public long? InfoId { get; set; }

        /// <summary>
        /// 是否为目录
        /// </summary>
        public bool IsFolder { get; set; }

        /// <summary>
        /// 父Id
        /// </summary>
        public long? ParentId { get; set; }
    }
}
