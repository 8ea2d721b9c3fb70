using System.Windows.Forms;

namespace SyroRex.Extensions
{
    public static class TreeViewExtensions
    {
        /// <summary>
        /// Returns the node it was given, so a new node can be created, added and kept in one
        /// expression.
        /// </summary>
        public static TreeNode AddTo(this TreeNode node, TreeNodeCollection tree)
        {
            tree.Add(node);
            return node;
        }

        public static TreeNode AddTo(this TreeNode node, TreeNode toNode)
        {
            toNode.Nodes.Add(node);
            return node;
        }

        public static TreeNode AddTo(this TreeNode node, TreeView toTreeView)
        {
            toTreeView.Nodes.Add(node);
            return node;
        }

    }
}
