using System.Collections.Generic;
using System.Windows.Forms;

namespace GarroRa.Utils
{
    /// <summary>
    /// 树节点帮助类
    /// </summary>
    class TreeNodeUtils
    {
        /// <summary>
        /// 树上的全部节点，先父后子。边遍历边取：遍历中给节点加的子节点也会遍历到
        /// </summary>
        public static IEnumerable<TreeNode> GetAllNodes(TreeView treeView)
        {
            foreach (TreeNode root in treeView.Nodes)
            {
                foreach (var node in GetAllNodes(root))
                {
                    yield return node;
                }
            }
        }

        private static IEnumerable<TreeNode> GetAllNodes(TreeNode node)
        {
            yield return node;
            foreach (TreeNode child in node.Nodes)
            {
                foreach (var item in GetAllNodes(child))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// 直接子节点
        /// </summary>
        public static List<TreeNode> GetChildNodes(TreeNode node)
        {
            var nodes = new List<TreeNode>();
            foreach (TreeNode child in node.Nodes)
            {
                nodes.Add(child);
            }
            return nodes;
        }

        /// <summary>
        /// 展开节点及其全部上级
        /// </summary>
        public static void EnsureExpandNode(TreeNode node)
        {
            for (var current = node; current != null; current = current.Parent)
            {
                current.Expand();
            }
        }

        /// <summary>
        /// 和前一个同级节点交换位置；已是第一个时不动
        /// </summary>
        public static void MoveUp(TreeNode node)
        {
            Move(node, -1);
        }

        /// <summary>
        /// 和后一个同级节点交换位置；已是最后一个时不动
        /// </summary>
        public static void MoveDown(TreeNode node)
        {
            Move(node, 1);
        }

        private static void Move(TreeNode node, int offset)
        {
            var siblings = node.Parent != null ? node.Parent.Nodes : node.TreeView.Nodes;
            var index = node.Index + offset;
            if (index < 0 || index >= siblings.Count)
            {
                return;
            }
            var treeView = node.TreeView;
            var selected = treeView.SelectedNode == node;
            siblings.Remove(node);
            siblings.Insert(index, node);
            if (selected)
            {
                treeView.SelectedNode = node;
            }
        }
    }
}
