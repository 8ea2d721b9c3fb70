/*
 * Shows a checkable tree that is loaded on a worker thread and passes the checked part of it to a
 * callback from the caller. The constructor keeps the ids and delegates, and shows the loading
 * picture with the tool panel disabled. On Shown, _getNodesFunc runs off the UI thread, then
 * BuildNode turns each model into a TreeNode on the UI thread and records which nodes to check and
 * scroll to. Every check change goes through InfoTreeListView_AfterCheck, which keeps the count
 * and, in single mode, unchecks other nodes. Submit walks the tree with FindCheckedNodes and hands
 * pruned copies to _nodesSubmitAction.
 */
using Newtonsoft.Json.Linq;
using NPOI.SS.Formula.Functions;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.UserControls;
using GarroRa.Models;
using GarroRa.Models.UnitProjects;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GarroRa.Forms.Common.UnitProjects
{
    public partial class InfoSelectorPackageModeForm : Form
    {
        /// <summary>
        /// Info ids to check once the tree is built; null means nothing is checked at first.
        /// </summary>
        private List<long> _checkedInfoIds;
        private long? _ensureVisibleInfoId;
        /// <summary>
        /// Runs on a pool thread from the Shown handler, so it must not touch controls.
        /// </summary>
        private SyroRex.Delegates.XFunc<List<InfoSelectorNodeModel>> _getNodesFunc;
        private Action<List<InfoSelectorNodeModel>> _nodesSubmitAction;
        private List<InfoSelectorNodeModel> _data;
        /// <summary>
        /// Set by BuildNode; if several models share the id, the last one built wins.
        /// </summary>
        private TreeNode _ensureVisibleNode;
        private bool _singleMode;

        public InfoSelectorPackageModeForm(bool singleMode, List<long> checkedInfoIds, long? ensureVisibleInfoId, SyroRex.Delegates.XFunc<List<InfoSelectorNodeModel>> getNodesFunc, Action<List<InfoSelectorNodeModel>> nodesSubmitAction)
        {
            _checkedInfoIds = checkedInfoIds;
            _ensureVisibleInfoId = ensureVisibleInfoId;
            _getNodesFunc = getNodesFunc;
            _nodesSubmitAction = nodesSubmitAction;
            _singleMode = singleMode;
            InitializeComponent();
            InfoTreeListView.Dock = DockStyle.Fill;
            LoadingPictureBox.Dock=DockStyle.Fill;
            InfoTreeListView.Visible = false;
            LoadingPictureBox.Visible = true;
            ToolPanel.Enabled = false;
            // Single mode hides the bulk buttons and the context menu, because those actions set
            // many nodes at once.
            if (_singleMode)
            {
                SelectButtonPanel.Visible = false;
                InfoTreeListView.ContextMenuStrip =null;
            }
        }
        /// <summary>
        /// Filled while building and checked only after the whole tree is visible, so AfterCheck
        /// fires for each of them.
        /// </summary>
        private List<TreeNode> _initCheckedNodes=new List<TreeNode>();
        private List<TreeNode> _checkedNodes=new List<TreeNode>();
        /// <summary>
        /// Net count of check events: +1 per check and -1 per uncheck, shown on the submit button.
        /// </summary>
        private int _checkedAmount=0;

        private TreeNode BuildNode(InfoSelectorNodeModel item)
        {
            // A null NodeType maps to enum value 0; the enum member name becomes the image key, so
            // it must match a key in InfoTreeViewNodeImageList.
            MbNodeType nodeType = (MbNodeType)(item.NodeType == null ? 0 : item.NodeType.Value);
            var nodeKey = nodeType.ToString();
            var node = new TreeNode(item.Title) { Tag = item, ImageKey = nodeKey, SelectedImageKey = nodeKey };

            if (item.Info != null)
            {
                // The == true comparison covers both a null id list and the nullable result of ?.
                if (_checkedInfoIds?.Contains(item.Info.Id)==true)
                {
                    _initCheckedNodes.Add(node);
                }

                // Comparing with a null _ensureVisibleInfoId is never true, so no node is marked
                // then.
                if (item.Info.Id == _ensureVisibleInfoId)
                {
                    _ensureVisibleNode = node;
                }
            }
            
            if (item.Childs?.Count > 0)
            {
                foreach (InfoSelectorNodeModel child in item.Childs)
                {
                    var childNode = BuildNode(child);
                    node.Nodes.Add(childNode);
                }
            }

            return node;
        }

        /// <summary>
        /// Returns new copies of checked models. A checked node keeps only its checked descendants
        /// in Childs, and an unchecked node drops out while its checked descendants move up.
        /// Example: A is unchecked with checked B and C, and C has an unchecked child D; the result
        /// is [B, C] with C.Childs empty.
        /// </summary>
        private List<InfoSelectorNodeModel> FindCheckedNodes(TreeNode treeNode)
        {
            List<InfoSelectorNodeModel> list = new List<InfoSelectorNodeModel>();
            if (treeNode.Checked)
            {
                var tagData = (InfoSelectorNodeModel)treeNode.Tag; 
                var newTagData = new InfoSelectorNodeModel
                {
                    NodeId = tagData.NodeId,
                    MbNode = tagData.MbNode,
                    Info = tagData.Info,
                    NodeType = tagData.NodeType,
                    SelfMbNode = tagData.SelfMbNode,
                    Title = tagData.Title,
                    Childs = new List<InfoSelectorNodeModel>(),
                };

                foreach (TreeNode childNode in treeNode.Nodes)
                {
                    List<InfoSelectorNodeModel> children = FindCheckedNodes(childNode);
                    if (children?.Count > 0)
                    {
                        newTagData.Childs.AddRange(children);
                    }
                }

                list.Add(newTagData);
            }
            else
            {
                foreach (TreeNode childNode in treeNode.Nodes)
                {
                    List<InfoSelectorNodeModel> children = FindCheckedNodes(childNode);
                    list.AddRange(children);
                }
            }

            return list;
        }

        private void SelectChild(bool check)
        {
			// Does nothing when there is no current node. Only nodes whose state differs are set,
			// so each AfterCheck raised here is a real change.
			TreeNode parent = InfoTreeListView.CurrentNode;
            if (parent != null)
            {
                CollectionUtils.EachChildsDo(parent, m => m.Nodes, m => {
                    if (m.Checked != check)
                    {
                        m.Checked = check;
                    }
                });
            }
        }

		private void SelectAll(bool check)
		{
            foreach (TreeNode n in InfoTreeListView.Nodes)
            {
                CollectionUtils.EachChildsDo(n, m => m.Nodes, m=> {
                    if (m.Checked != check)
                    {
                        m.Checked = check;
                    }
                });

                // The top node is set on its own after its descendants.
                if (n.Checked != check)
                {
                    n.Checked = check;
                }
            }
        }

        private void InfoSelectorPackageModeForm_Shown(object sender, EventArgs e)
        {
            // Fetches data off the UI thread; Invoke moves back to it because tree nodes and
            // controls must be changed there.
            ThreadUtils.QueueUserWorkItem(state =>
            {
                _data = _getNodesFunc();

                this.Invoke(() =>
                {
                    foreach (InfoSelectorNodeModel item in _data)
                    {
                        var node = BuildNode(item);
                        InfoTreeListView.Nodes.Add(node);
                        node.ExpandAll();
                    }
                    InfoTreeListView.Visible = true;
                    LoadingPictureBox.Visible = false;
                    ToolPanel.Enabled = true;

                    if (_ensureVisibleNode != null)
                    {
                        _ensureVisibleNode.EnsureVisible();
                        // Marks the node as current without (false) further action, after
                        // EnsureVisible has scrolled it into view.
                        InfoTreeListView.SetCurrentNode(_ensureVisibleNode,false);
                    }
                    else if (InfoTreeListView.Nodes.Count > 0)
                    {
                        InfoTreeListView.Nodes[0].EnsureVisible();
                    }

                    // Each check raises AfterCheck. In single mode every new check unchecks the
                    // previous one, so when several ids were passed only the last node stays
                    // checked.
                    if (_initCheckedNodes.Count > 0)
                    {
                        for (int i = 0; i < _initCheckedNodes.Count; i++)
                        {
                            _initCheckedNodes[i].Checked = true;
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Gathers the pruned copies from every root in tree order and gives them to the callback;
        /// the form itself is left open.
        /// </summary>
        private void SubmitButton_Click(object sender, EventArgs e)
        {
            List<InfoSelectorNodeModel> list = new List<InfoSelectorNodeModel>();

            foreach (TreeNode item in InfoTreeListView.Nodes)
            {
                List<InfoSelectorNodeModel> findList = FindCheckedNodes(item);
                if (findList?.Count > 0)
                {
                    list.AddRange(findList);
                }                
            }

            _nodesSubmitAction(list);
        }

        private void SelectChildButton_Click(object sender, EventArgs e)
        {
            this.SelectChild(true);
		}

		private void UnSelectChildButton_Click(object sender, EventArgs e)
		{
			this.SelectChild(false);
		}

		private void SelectAllButton_Click(object sender, EventArgs e)
		{
			this.SelectAll(true);
		}

		private void UnSelectAllButton_Click(object sender, EventArgs e)
		{
			this.SelectAll(false);
		}

		private void SelectChildMenuItem_Click(object sender, EventArgs e)
		{
			this.SelectChild(true);
		}

		private void UnSelectChildMenuItem_Click(object sender, EventArgs e)
		{
			this.SelectChild(false);
		}

		private void SelectAllMenuItem_Click(object sender, EventArgs e)
		{
			this.SelectAll(true);
		}

		private void UnSelectAllMenuItem_Click(object sender, EventArgs e)
		{
			this.SelectAll(false);
        }

        private void InfoTreeListView_AfterCheck(object sender, TreeViewEventArgs e)
        {
			// Trace: _checkedNodes is [A] and B is checked. Setting A.Checked = false raises
			// AfterCheck(A) inside this loop; there A matches e.Node, the list is cleared, A is
			// removed and the count drops to 0. Back here the list is cleared again, B is added
			// and the count rises to 1.
			if (_singleMode)
			{
				if (_checkedNodes.Count > 0)
				{
					for (int i = 0; i < _checkedNodes.Count; i++)
					{
						var n = _checkedNodes[i];
						if (n != e.Node && n.Checked)
						{
							n.Checked = false;
						}
					}
					_checkedNodes.Clear();
				}
			}
            
            // Keeps _checkedNodes in step with the tree so single mode knows which nodes to clear.
            if (e.Node.Checked)
            {
                _checkedNodes.Add(e.Node);
            }
            else
            {
                _checkedNodes.Remove(e.Node);
            }

            lock (this)
            {
                if (e.Node.Checked)
                {
                    _checkedAmount++;
                }
                else
                {
                    _checkedAmount--;
                }
            }
           
            // For example, three checked nodes give 确定(3); zero or fewer give plain 确定.
            this.SubmitButton.Text = _checkedAmount > 0 ? string.Format("确定({0})", _checkedAmount) : "确定";
        }
    }
}
