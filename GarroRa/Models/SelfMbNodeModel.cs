/*
 * Represents a node of a user-defined template tree, parallel to MbNodeModel but keyed to a cell
 * file ID, with visibility and creator data. UniteMbNodeModel.FromSelfMbNode copies its ID,
 * parent, type, titles and table number, and drops SortNo, CellFileId, Visible and CreateUserId.
 */
namespace GarroRa.Models
{
    /// <summary>
    /// 自定义模板中的节点
    /// </summary>
    public class SelfMbNodeModel
    {
        public long Id { get; set; }

        public long? ParentNodeId { get; set; }
        
        public MbNodeType NodeType { get; set; }

        public string Title { get; set; }

        public string TableName { get; set; }

        public string TableNumber { get; set; }

        public int SortNo { get; set; }

        /// <summary>
        /// 当前节点对应表格的文件数据ID
        /// </summary>
        public long? CellFileId { get; set; }
        /// <summary>
        /// 是否对所有人可见；不可见时只有创建人和站点管理员可以查看
        /// </summary>
        public bool Visible { get; set; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        public long CreateUserId { get; set; }
    }
}
