using GarroRa.Models.Wbs1;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
    /// <summary>
    /// 树上一个WBS节点的引用：树节点、它的WBS模型和最近的上级WBS节点
    /// </summary>
    public class WbsTreeViewNode
    {
        public WbsTreeViewNode(TreeNode node)
        {
            Node = node;
        }

        /// <summary>
        /// 树节点
        /// </summary>
        public TreeNode Node { get; }

        /// <summary>
        /// WBS模型
        /// </summary>
        public WbsNodeModel Model => (WbsNodeModel)Node.Tag;

        /// <summary>
        /// 最近的上级WBS节点；没有时为 null
        /// </summary>
        public WbsTreeViewNode ParentRefNode => Find(Node.Parent);

        /// <summary>
        /// 从给定节点起向上找第一个WBS节点（Tag 为 WbsNodeModel）；找不到时为 null
        /// </summary>
        public static WbsTreeViewNode Find(TreeNode node)
        {
            for (var current = node; current != null; current = current.Parent)
            {
                if (current.Tag is WbsNodeModel)
                {
                    return new WbsTreeViewNode(current);
                }
            }
            return null;
        }
    }
}
