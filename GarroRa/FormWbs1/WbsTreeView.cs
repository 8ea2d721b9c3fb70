using GarroRa.Models;
using SyroRex.WinForm.UserControls;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
    /// <summary>
    /// 质量检验表的WBS树：在 MyTreeView 上加当前WBS节点和选中资料的取法
    /// </summary>
    public class WbsTreeView : MyTreeView
    {
        /// <summary>
        /// 当前节点所在的WBS节点（当前节点本身或最近的上级WBS节点）；没有时为 null
        /// </summary>
        public WbsTreeViewNode CurrentWbsRefNode => WbsTreeViewNode.Find(CurrentNode);

        /// <summary>
        /// 当前节点所在的WBS树节点；没有时为 null
        /// </summary>
        public TreeNode CurrentWbsNode => CurrentWbsRefNode?.Node;

        /// <summary>
        /// 当前选中的单个节点
        /// </summary>
        public TreeNode SelectedSingleItem()
        {
            return CurrentNode;
        }

        /// <summary>
        /// 选中的全部节点
        /// </summary>
        public List<TreeNode> SelectedModels()
        {
            return SelectedNodes;
        }
    }

    /// <summary>
    /// 从树节点取资料
    /// </summary>
    public static class WbsTreeViewNodeExtensions
    {
        /// <summary>
        /// 资料节点取它的资料；其他节点取其下（先父后子）第 index 份资料；没有时为 null
        /// </summary>
        public static InfoModel GetInfo(this TreeNode node, int index = 0)
        {
            if (node == null)
            {
                return null;
            }
            if (node.Tag is InfoModel info)
            {
                return info;
            }
            var infos = GetInfos(new List<TreeNode> { node });
            return index < infos.Count ? infos[index] : null;
        }

        /// <summary>
        /// 节点本身及其下的全部资料，按节点先父后子的顺序，同一份资料只取一次
        /// </summary>
        public static List<InfoModel> GetInfos(this List<TreeNode> nodes)
        {
            var infos = new List<InfoModel>();
            var ids = new HashSet<long>();
            foreach (var node in nodes ?? new List<TreeNode>())
            {
                Collect(node, infos, ids);
            }
            return infos;
        }

        private static void Collect(TreeNode node, List<InfoModel> infos, HashSet<long> ids)
        {
            if (node.Tag is InfoModel info && ids.Add(info.Id))
            {
                infos.Add(info);
            }
            foreach (TreeNode child in node.Nodes)
            {
                Collect(child, infos, ids);
            }
        }
    }
}
