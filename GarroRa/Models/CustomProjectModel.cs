/*
 * Holds one node of a custom project tree as plain settable properties: its ID, an optional parent
 * ID for nesting, a name, a node type, a sort number and optional IDs of four table files.
 */
namespace GarroRa.Models
{
    public class CustomProjectModel
    {
        /// <summary>
        /// 节点ID
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Nullable, so a node can be stored with no parent link at all.
        /// </summary>
        public long? ParentId { get; set; }

        public string Name { get; set; }

        public MbNodeType NodeType { get; set; }

        public int SortNo { get; set; }

        /// <summary>
        /// 节点对应的主表格文件
        /// </summary>
        public long? TableCellFileId { get; set; }

        /// <summary>
        /// 节点对应的统一报验表格文件
        /// </summary>
        public long? BaoYanCellFileId { get; set; }

        /// <summary>
        /// 节点对应的统一原始表格文件
        /// </summary>
        public long? YuanShiCellFileId { get; set; }

        /// <summary>
        /// 节点对应的统一隐蔽工程表格文件
        /// </summary>
        public long? HiddenEngineeringCellFileId { get; set; }

    }
}
