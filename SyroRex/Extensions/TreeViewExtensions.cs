/*
 * Extension helpers for WinForms trees: the AddTo overloads attach a node to a collection, a
 * parent node or a TreeView and return that same node for chaining. Children lazily yields a
 * node's direct children, and the other methods pass the node and a caller-supplied child or
 * parent selector to CollectionUtils.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroRex.Delegates;
using SyroRex.Utils;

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
            // A null toNode throws NullReferenceException before anything is added.
            toNode.Nodes.Add(node);
            return node;
        }

        public static TreeNode AddTo(this TreeNode node, TreeView toTreeView)
        {
            toTreeView.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// 直接子节点
        /// </summary>
        public static IEnumerable<TreeNode> Children(this TreeNode node)
        {
            // Iteration is deferred, so node.Nodes is read only when the result is enumerated, and
            // a null node fails then rather than at the call.
            foreach (TreeNode child in node.Nodes)
            {
                yield return child;
            }
        }

        /// <summary>
        /// 对全部后代节点（先序，不含自身）执行 action，见 CollectionUtils.EachChildsDo
        /// </summary>
        public static void EachChildsDo(this TreeNode node, XFunc<IEnumerable, TreeNode> getChildsFunc, Action<TreeNode> action)
        {
            CollectionUtils.EachChildsDo(node, getChildsFunc, action);
        }

        /// <summary>
        /// 全部后代节点（先序，不含自身），见 CollectionUtils.GetChilds
        /// </summary>
        public static List<TreeNode> GetChilds(this TreeNode node, XFunc<IList<TreeNode>, TreeNode> getChildsFunc)
        {
            // TreeNodeCollection is not IList<TreeNode>, so "n => n.Nodes" fits the EachChildsDo
            // selector but not this one.
            return CollectionUtils.GetChilds(node, getChildsFunc);
        }

        /// <summary>
        /// 全部祖先节点，近的在前，见 CollectionUtils.GetParents
        /// </summary>
        public static List<TreeNode> GetParents(this TreeNode node, XFunc<TreeNode, TreeNode> getParentFunc)
        {
            return CollectionUtils.GetParents(node, getParentFunc);
        }

    }
}
