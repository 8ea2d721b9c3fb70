/*
 * Shows a checkbox tree of WBS nodes for one unit project and hands the checked WbsModel entries
 * to a caller-supplied callback. When the form is shown, ReloadNodes fetches the WBS list through
 * the command sender inside a progress task, then builds the tree on the form's thread under a
 * single unit-project root, attaching children by ParentId and pre-checking preset ids.
 * WbsTreeView_AfterCheck decides which nodes may stay checked, enforces one selection in single
 * mode and keeps a running count on the submit button. SubmitButton_Click walks the tree depth
 * first and passes the checked models to the callback.
 */
using SyroRex.Delegates;
using SyroRex.WinForm.Forms;
using SyroRex;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using System;
using System.Windows.Forms;
using GarroRa.Models.Wbs;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using System.Collections.Generic;

namespace GarroRa.Forms2.Common
{
    public partial class WbsInfoSelectorForm : Form
    {
        private ICommandSender _commandSender;
        private long _unitProjectId;
        private string _unitProjectName;
        private long? _defaultEnsureVisibleInfoId;
        private bool _singleMode;
        /// <summary>
        /// Nodes currently checked as tracked by AfterCheck; in single mode it lets a new check
        /// find and uncheck the previous one.
        /// </summary>
        private List<TreeNode> _checkedNodes = new List<TreeNode>();
        /// <summary>
        /// Net count of accepted checks minus unchecks, shown on the submit button; rejected nodes
        /// never change it.
        /// </summary>
        private int _checkedAmount = 0;
        private List<long> _defaultCheckedWbsNodeIds;
        private Action<List<WbsModel>> _selectCallback;
        /// <summary>
        /// Null accepts any WBS node; true accepts only folders; false accepts only non-folder
        /// nodes.
        /// </summary>
        private bool? _limitedWbsFolder;

        /// <summary>
        /// checkedWbsNodeIds may be null. ensureVisibleInfoId is later matched against tree node
        /// names built from WbsModel.Id, so it must hold a WBS node id.
        /// </summary>
        public WbsInfoSelectorForm(bool singleMode, bool? limitedWbsFolder, ICommandSender commandSender, long unitProjectId, string unitProjectName, Action<List<WbsModel>> selectCallback, List<long> checkedWbsNodeIds, long? ensureVisibleInfoId = null)
        {
            InitializeComponent();
            this._singleMode = singleMode;
            this._limitedWbsFolder = limitedWbsFolder;
                 
            this._commandSender = commandSender;
            this._unitProjectId = unitProjectId;
            this._unitProjectName = unitProjectName;
            
            this._defaultEnsureVisibleInfoId = ensureVisibleInfoId;
            this._defaultCheckedWbsNodeIds = checkedWbsNodeIds;
            this._selectCallback = selectCallback;
          
            // Single mode removes the bulk select buttons and the context menu, so nodes can only
            // be checked one click at a time.
            if (this._singleMode)
            {

                this.SelectButtonPanel.Visible = false;
                this.WbsTreeView.ContextMenuStrip = null;
            }

        }
    



        /// <summary>
        /// The root carries no Tag, so AfterCheck refuses to keep it checked and SubmitButton_Click
        /// starts below it.
        /// </summary>
        private TreeNode CreateUnitProjectTreeNode()
        {
            var nodeItem = new TreeNode();
            nodeItem.Text = _unitProjectName;
            nodeItem.Name =NodeNames.UnitProject;

            nodeItem.ImageKey = "Mb";
            nodeItem.SelectedImageKey = "Mb";


            return nodeItem;
        }

        /// <summary>
        /// The Name set here is what Nodes.Find searches later. A non-folder node costs two command
        /// round trips, and its InfoId must have a value or .Value throws.
        /// </summary>
        private TreeNode CreateWbsTreeNode(WbsModel wbsNode)
        {
            var treeNode = new TreeNode();
            treeNode.Name = NodeNames.GetNode(wbsNode.Id);

            treeNode.Tag = wbsNode;
            if (wbsNode.IsFolder)
            {
                treeNode.Text = wbsNode.Name;
                treeNode.ImageKey = "Folder";
                treeNode.SelectedImageKey = "Folder";
            }
            else
            {


                var infoModel = _commandSender.SendAndGetResult(new GetInfoCommand
                {
                    InfoId = wbsNode.InfoId.Value
                }, m => m.ReturnInfo);

                if (infoModel != null)
                {
                    var mbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand
                    {
                        OfficialMb = infoModel.OfficialMb,
                        MbNodeId = infoModel.MbNodeId
                    }, m => m.ReturnInfo);
                    if (mbNode != null)
                    {
                        // Text becomes "template title(info title)"; the NodeType string must
                        // match one of the image keys registered on the tree's image list.
                        treeNode.Text = mbNode.Title + "(" + infoModel.Title + ")";
                        treeNode.ImageKey = mbNode.NodeType.ToString();
                        treeNode.SelectedImageKey = mbNode.NodeType.ToString();
                    }
                    else
                    {
                        // Template node missing: fall back to the info title alone with the Shi
                        // icon.
                        treeNode.Text = infoModel.Title ?? "";

                        treeNode.ImageKey = MbNodeType.Shi.ToString();
                        treeNode.SelectedImageKey = MbNodeType.Shi.ToString();
                    }
                }
                else
                {
                    // Info missing: placeholder text and the Shi icon, so the node still appears
                    // and can be selected.
                    treeNode.Text = "(表格不存在)";

                    treeNode.ImageKey = MbNodeType.Shi.ToString();
                    treeNode.SelectedImageKey = MbNodeType.Shi.ToString();
                }


            }
            return treeNode;
        }

        /// <summary>
        /// Builds the tree node names: "UnitProject" for the root and "node_{id}" for WBS nodes, so
        /// node 42 is named "node_42".
        /// </summary>
        private class NodeNames

        {
            public const string UnitProject = "UnitProject";

            public static string GetNode(long nodeId)
            {
                return $"node_{nodeId}";
            }


        }

        /// <summary>
        /// Each level scans the whole list for children whose ParentId matches, then recurses depth
        /// first. A node is added to the tree before it is checked, so setting Checked raises
        /// AfterCheck and updates the counter as if the user had clicked.
        /// </summary>
        private void RecursionAddWbsNode(List<WbsModel> wbsNodes, TreeNode parentNode, WbsModel parent, XAction addOneReportAction)
        {

            var wbsChilds = wbsNodes.XFindAll(m => m.ParentId == parent.Id).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var nodeItem in wbsChilds)
            {
                var nodeTreeNode = this.CreateWbsTreeNode(nodeItem);
                parentNode.Nodes.Add(nodeTreeNode);
                // In single mode, several preset ids leave only the last one checked, because each
                // check unchecks the previous node.
                if (_defaultCheckedWbsNodeIds?.Contains(nodeItem.Id) ?? false)
                {
                    nodeTreeNode.Checked = true;
                }
                addOneReportAction();

                this.RecursionAddWbsNode(wbsNodes, nodeTreeNode, nodeItem, addOneReportAction);
            }
        }
        /// <summary>
        /// Clears the tree, then runs loading in a progress task whose second callback runs on
        /// completion and third on error. The refreshData flag is passed to the loading commands as
        /// MustRefresh.
        /// </summary>
        private void ReloadNodes(bool refreshData = false)
        {

            this.WbsTreeView.Nodes.Clear();

            ProgressTaskForm.Start("加载表格节点", false, (progressReport, checkCancel, f) =>
            {

                progressReport(-1, "请求数据");

                var wbsNodes = _commandSender.SendAndGetResult(new GetOrLoadWbsCommand
                {
                    UnitProjectId = _unitProjectId,
                    MustRefresh = refreshData
                }, m => m.ReturnList);


                var infoNodes = _commandSender.SendAndGetResult(new GetOrLoadInfosCommand
                {
                    UnitProjectId = _unitProjectId,
                    MustRefresh = refreshData
                }, m => m.ReturnInfos);



                progressReport(-1, "载入数据");



                int addAmount = 0;
                int total = wbsNodes.Count;
                // Integer percentage: with total 8, after the third node 3*100/8 gives 37. An
                // empty list never calls this action, so total 0 is never divided by.
                var addOneReportAction = new XAction(() =>
                {
                    addAmount++;
                    var addpercent = addAmount * 100 / total;
                    progressReport(addpercent, "载入数据");
                });


                // Tree building is marshalled through Invoke because controls must be touched on
                // the thread that owns the form. CreateWbsTreeNode's commands therefore also run
                // on that thread.
                this.Invoke(() =>
                {

                    var unitProjectNode = CreateUnitProjectTreeNode();

                    this.WbsTreeView.Nodes.Add(unitProjectNode);


                    // Nodes without a ParentId become direct children of the unit-project root.
                    var rootChilds = wbsNodes.FindAll(m => !m.ParentId.HasValue).OrderBy(m => m.SortNo, true, m => m.Id, true);
                    foreach (var rootItem in rootChilds)
                    {
                        var rootTreeNode = this.CreateWbsTreeNode(rootItem);
                        unitProjectNode.Nodes.Add(rootTreeNode);
                        if (_defaultCheckedWbsNodeIds?.Contains(rootItem.Id) ?? false)
                        {
                            rootTreeNode.Checked = true;
                        }
                        addOneReportAction();
                        // Expands the root once, on the first child, so later children are shown
                        // without expanding again.
                        if (!unitProjectNode.IsExpanded)
                        {
                            unitProjectNode.Expand();
                        }
                       

                        this.RecursionAddWbsNode(wbsNodes, rootTreeNode, rootItem, addOneReportAction);

                   
                    }
                    unitProjectNode.EnsureVisible();
                });
            }, f =>
            {
                this.Invoke(() =>
                {
                    // After loading, the unit-project node becomes the current node. Then the
                    // preset node, if one was given and is found, is scrolled into view.
                    this.WbsTreeView.SetCurrentNode(this.WbsTreeView.Nodes[0],false);

                    if (_defaultEnsureVisibleInfoId.HasValue)
                    {
                        var treeViewNodes1 = this.WbsTreeView.Nodes.Find(NodeNames.GetNode(_defaultEnsureVisibleInfoId.Value),true);
                        if (treeViewNodes1.Length > 0)
                        {
                            treeViewNodes1[0].EnsureVisible();
                        }
                    }

                });

            }, (ex, f) =>
            {

                this.Invoke(() =>
                {

                    // Errors from the progress task are shown as a message box with the exception
                    // text.
                    MessageBoxDialog.Show(this, ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                });

            }, null, null, 500);


        }

        /// <summary>
        /// Swaps the loading picture for the tree and fills the panel with it before starting the
        /// load.
        /// </summary>
        private void WbsInfoSelectorForm_Shown(object sender, EventArgs e)
        {

            this.WbsTreeView.Visible = true;
            this.LoadingPictureBox.Visible = false;
            this.WbsTreeView.Dock = DockStyle.Fill;

            this.ReloadNodes();
        }

        private void SelectChildMenuItem_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }

        private void UnSelectChildMenuItem_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }
        /// <summary>
        /// Applies the state to the nodes under the current node. It does nothing when no node is
        /// current.
        /// </summary>
        private void SelectChild(bool check)

        {
            var currentNode = this.WbsTreeView.CurrentNode;
            if (currentNode != null)
            {

                CollectionUtils.EachChildsDo(currentNode, m => m.Nodes, m =>
                {
                    // Only nodes whose state differs are set, so each AfterCheck that follows
                    // records a real change in the counter.
                    if (m.Checked != check)
                    {
                        m.Checked = check;
                    }
                });

            }

        }



        private void SelectAllMenuItem_Click(object sender, EventArgs e)

        {
            SelectAll(true);
        }

        private void UnSelectAllMenuItem_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }
        /// <summary>
        /// The top-level node is the unit-project root; setting its Checked here is immediately
        /// reverted by AfterCheck.
        /// </summary>
        private void SelectAll(bool check)

        {
         
            foreach (TreeNode treeNode in this.WbsTreeView.Nodes)
            {
                CollectionUtils.EachChildsDo(treeNode, m => m.Nodes, m =>
                {
                    if (m.Checked != check)
                    {
                        m.Checked = check;
                    }
                });
                if (treeNode.Checked != check)
                {
                    treeNode.Checked = check;
                }
            }

        }

        private void SelectChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }

        private void UnSelectChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }

        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }

        private void UnSelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }

        /// <summary>
        /// Every check change passes through here, whether from a click, a bulk action, preloading
        /// or the handler itself.
        /// </summary>
        private void WbsTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            var checkNode = e.Node;

            if (checkNode.Tag is WbsModel)
            {
                var wbsNode = checkNode.Tag as WbsModel;
                if (_limitedWbsFolder.HasValue)
                {
                    if (_limitedWbsFolder.Value != wbsNode.IsFolder)
                    {
                        // Unchecking re-enters this handler, which takes the same branch and
                        // returns, so a rejected node never reaches the counter or _checkedNodes.
                        checkNode.Checked = false;
                        return;
                    }
                }
                     

            }
            else
            {

                // Root case: setting Checked to false re-enters the handler, which returns here
                // again without counting.
                if (checkNode.Checked)
                {
                    //根节点
                    checkNode.Checked = false;
                }
                return;

            }


            // Example: A is checked, so the list holds A and the count is 1. Checking B unchecks
            // A; the nested call sees A unchecked, clears the list and drops the count to 0. The
            // outer call then adds B, the count becomes 1 and the button reads 确定(1).
            if (_singleMode)
            {

                if (_checkedNodes.Count > 0)
                {
                    for (int i = 0; i < _checkedNodes.Count; i++)
                    {
                        var checkedNode = _checkedNodes[i];
                        if (checkedNode != e.Node)
                        {
                            if (checkedNode.Checked)
                            {
                                checkedNode.Checked = false;
                            }
                        }
                    }
                    _checkedNodes.Clear();

                }

            }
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

            // With no accepted checks the button shows its plain label.
            if (_checkedAmount > 0)
            {
                this.SubmitButton.Text = $"确定({_checkedAmount})";
            }
            else
            {

                this.SubmitButton.Text = $"确定";
            }

        }

        /// <summary>
        /// Skips the unit-project root and gathers from its children, so every collected node
        /// carries a WbsModel. The callback may receive an empty list, and the form is not closed
        /// here.
        /// </summary>
        private void SubmitButton_Click(object sender, EventArgs e)
        {

            List<WbsModel> selecteds = new List<WbsModel>();

            var rootTreeNode = this.WbsTreeView.Nodes[0];

            foreach (TreeNode treeNode in rootTreeNode.Nodes)
            {
                var selected = this.FindCheckedNodes(treeNode);
                if (selected?.Count > 0)
                {
                    selecteds.AddRange(selected);
                }
            }

            this._selectCallback(selecteds);
        }



        /// <summary>
        /// Pre-order walk: a checked parent comes before its checked descendants, so the list
        /// follows the tree's display order.
        /// </summary>
        private List<WbsModel> FindCheckedNodes(TreeNode treeNode)
        {
            List<WbsModel> selecteds = new List<WbsModel>();




            if (treeNode.Checked)
            {
                var wbsNode = (WbsModel)treeNode.Tag;
                selecteds.Add(wbsNode);
            }






            foreach (TreeNode childNode in treeNode.Nodes)
            {
                var childSelects = this.FindCheckedNodes(childNode);
                if (childSelects?.Count > 0)
                {
                    selecteds.AddRange(childSelects);
                }
            }
            return selecteds;

        }
    }
}
