namespace GarroRa.Models
{
    /// <summary>
    /// 文件夹模型
    /// </summary>
    public class FolderModel
    {
        public long Id { get; set; }

        /// <summary>
        /// 是否是规范统一表格式文件夹
        /// </summary>
        public bool OfficialMb { get; set; }

        /// <summary>
        /// 模板工作目录的节点ID
        /// </summary>
        public long MbNodeId { get; set; }

        /// <summary>
        /// 模板工作目录的名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Ordering among folders.
        /// </summary>
        public int SortNo { get; set; }
    }
}
