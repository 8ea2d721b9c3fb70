/*
 * Hosts a tree of user-built table templates beside an embedded cell editor, and lets the user
 * create, import, copy, move, rename and delete template nodes and edit each table's content and
 * cell links. When the form is shown, every node is loaded and the tree is built under one
 * synthetic root node. The root has no Tag; every other node carries its SelfMbNodeModel in Tag,
 * and the code tells the root apart by that null Tag. Selecting a node saves the table being
 * edited, if it changed, and then loads the new node's content into the editor. Each server-side
 * change is sent through the command sender, mirrored in the local model and tree, and sets
 * _hadChange so that closing the form sends one reload command. Long work runs inside
 * ProgressTaskForm tasks, whose tree and control updates go through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NortaNia;
using NortaNia.Forms;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using SyroRex.WebViews;
using SyroRex.Delegates;
using BraroRia.Links;
using GarroRa.Commands;
using GarroRa.Commands.Apis.OtherProjects;
using GarroRa.Commands.Links;
using GarroRa.Models;
using GarroRa.Utils;
using GarroRa.Commands2.MbForms;
using GarroRa.Forms.Common;
using GarroRa.Commands2.SelfMbs;

namespace GarroRa.Forms.MbManager
{
    public partial class UserTableMbManager : Form
    {
        /// <summary>
        /// Used for every load, create, update, move and delete request; each change made on the
        /// server goes through it before the local tree is touched.
        /// </summary>
        private readonly ICommandSender _commandSender;
        private readonly IEventPublisher _eventPublisher;
        private readonly ILogFactory _logFactory;
        private readonly ILog _log;
        /// <summary>
        /// Clipboard for copy and paste: one metadata snapshot per copied subtree. It is replaced
        /// on each copy, and paste is enabled only while it holds at least one entry.
        /// </summary>
        private List<CopyModel> _copyDatas;
        /// <summary>
        /// Set by every change sent to the server in this session; the closing handler sends
        /// ReloadSelfMbCommand only when it is true.
        /// </summary>
        private bool _hadChange;
        /// <summary>
        /// Editor hosted inside CellPanel. There is one instance for the life of the form, and each
        /// selected table is opened into it in turn.
        /// </summary>
        private EditFormV3 _cellForm;
        /// <summary>
        /// The three setting windows are created on demand by their buttons and reset to null by
        /// their own FormClosing handlers. ShowNode hands each open one the current cell, or null
        /// when no table is shown.
        /// </summary>
        private WelvoZo.Forms.CellSetting.RandomSettingForm _randomSettingForm;
        private WelvoZo.Forms.CellSetting.JianV42SettingForm _jianV4SettingForm;
        private WelvoZo.Forms.CellSetting.CellVarManagerForm _cellManagerForm;
        private readonly IWebViewFactory _webViewFactory;
        /// <summary>
        /// Controls whether the CELL button is visible and is passed on to the variable manager
        /// window.
        /// </summary>
        private bool _isAdmin;

        public UserTableMbManager(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory,
            IWebViewFactory webViewFactory, bool isAdmin)
        {
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;
            _webViewFactory = webViewFactory;
            _log = logFactory.Create<UserTableMbManager>();
            _isAdmin = isAdmin;

            InitializeComponent();

            // The editor is embedded as a borderless, non-top-level child form so that it can sit
            // inside a panel. It is only made visible in the Shown handler.
            _cellForm = new EditFormV3
            {
                TopLevel = false,
                FormBorderStyle = FormBorderStyle.None,
                Dock = DockStyle.Fill,
                AllowEditSheet = true
            };
            // Only some of these handlers do work: the opened, sheet-changed, selection-changed
            // and left-click events refresh the cell name box, and the sheet add and delete events
            // keep sheet links and variables in step.
            _cellForm.OnCellOpend += _cellForm_OnCellOpend;
            _cellForm.OnCellFormatChanged += _cellForm_OnCellFormatChanged;
            _cellForm.OnCellSheetDeleted += _cellForm_OnCellSheetDeleted;
            _cellForm.OnCellSheetAdded += _cellForm_OnCellSheetAdded;
            _cellForm.OnCellSheetChanged += _cellForm_OnCellSheetChangedEvent;
            _cellForm.OnCellSelectChanged += _cellForm_OnCellSelectChanged;
            _cellForm.OnCellCheckCellChanged += _cellForm_OnCellCheckCellChanged;
            _cellForm.OnCellEditFinish += _cellForm_OnCellEditFinish;
            _cellForm.OnCellMouseLClick += _cellForm_OnCellMouseLClick;
            _cellForm.OnCellMouseDClick += _cellForm_OnCellMouseDClick;
            _cellForm.OnCellCellMove += _cellForm_OnCellCellMove;
            CellPanel.Controls.Add(_cellForm);
            // Both panels stay hidden until a table node is shown, so a folder or the root shows
            // an empty right-hand pane.
            CellPanel.Visible = false;
            ButtonPanel.Visible = false;

            MBTreeView.Dock = DockStyle.Fill;
            CellPanel.Dock = DockStyle.Fill;
            MainSplitContainer1.Dock = DockStyle.Fill;
            // Only administrators see the CELL button that opens the variable manager.
            CellSetButton.Visible = _isAdmin;
        }

        /// <summary>
        /// 自建模板
        /// </summary>
        private TreeNode MappingNode(SelfMbNodeModel mb)
        {
            // Name stores the node Id as text and Tag stores the model itself; the rest of the
            // form reads the model back from Tag.
            TreeNode node = new TreeNode();
            node.Text = mb.Title;
            node.Name = mb.Id.ToString();
            node.Tag = mb;
            SetNodeImage(node);
            return node;
        }

        private TreeNode MappingRootNode()
        {
            // The root node has an empty Name and no Tag. Many handlers rely on the null Tag: they
            // read it as "top level" and send a null parent Id for it.
            TreeNode node = new TreeNode();
            node.Text = "自建模板";
            node.Name = string.Empty;
            node.ImageKey = "Folder";
            node.SelectedImageKey = "Folder";
            return node;
        }

        private void SetNodeImage(TreeNode node)
        {
            // Folders use the plain "Folder" image key. Every other type gets a "Self" prefix on
            // its type name, which matches the prefixed keys registered in the tree's image list.
            var nodeModel = (SelfMbNodeModel)node.Tag;
            string key;
            if (nodeModel.NodeType == MbNodeType.Folder)
            {
                key = nodeModel.NodeType.ToString();//默认
            }
            else
            {
                key = "Self" + nodeModel.NodeType.ToString();//自定义节点。加Self前缀
            }
            node.ImageKey = key;
            node.SelectedImageKey = key;
        }

        private void UpdateNode(TreeNode node)
        {
            // Called after a node's model is edited. A null title shows as empty text, and the
            // image is reset in case the node type changed.
            SelfMbNodeModel nodeModel = node.Tag as SelfMbNodeModel;
            if (nodeModel != null)
            {
                node.Text = nodeModel.Title ?? "";
            }
            SetNodeImage(node);
        }

        #region 树形列表
        private bool BindChildTreeViewAndContinue(TreeNode parentNode, List<SelfMbNodeModel> infos, XFunc<bool> addOneReportAndCheckContinume)
        {
            // Builds the subtree depth-first. Each child is attached and counted before its own
            // children are added, so the progress count follows tree order.
            SelfMbNodeModel parentNodeTag = (SelfMbNodeModel)parentNode.Tag;
            // Siblings are ordered by SortNo, with Id as the tie-breaker, so that nodes with equal
            // sort numbers still load in a stable order.
            var childs = infos.FindAll(m => m.ParentNodeId == parentNodeTag.Id).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var item in childs)
            {
                var treeNode = MappingNode(item);
                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(treeNode);
                });
                // A false result from the progress callback means the user cancelled. It is passed
                // all the way up so that binding stops at once.
                if (!addOneReportAndCheckContinume())
                {
                    return false;
                }

                var r = BindChildTreeViewAndContinue(treeNode, infos, addOneReportAndCheckContinume);
                if (!r)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the synthetic root node and then every loaded node beneath it. The callback
        /// receives (total, done) and returns false to cancel.
        /// </summary>
        private void BindTreeView(List<SelfMbNodeModel> infos, XFunc<bool, int, int> progressReportAndCheckContinue)
        {
            XFunc<bool> addOneReportAndCheckContinume;
            int addAmount = 0;
            {
                int total = infos.Count;
                // Progress is reported about once per hundredth of the nodes, and always for the
                // last one. With 250 nodes the step is 2, so it reports at 2, 4, and so on up to
                // 250. With fewer than 100 nodes the step is 0, so the test passes and every node
                // reports.
                int percentOneAmount = total / 100;
                int lastReportIndex = 0;
                addOneReportAndCheckContinume = () =>
                {
                    addAmount++;

                    // lastReportIndex and addAmount are captured by the closure, so the count
                    // carries across every recursive call that shares this delegate.
                    if (addAmount >= total || addAmount - lastReportIndex >= percentOneAmount)
                    {
                        lastReportIndex = addAmount;
                        return progressReportAndCheckContinue(total, addAmount);
                    }

                    return true;
                };
            }

            //根目录
            TreeNode rootNode = MappingRootNode();
            // Nodes are created off the tree, and each one is attached through Invoke so the
            // TreeView is changed only on its own thread.
            this.Invoke(() =>
            {
                MBTreeView.Nodes.Add(rootNode);
            });

            // Nodes with no parent Id are the top level and go directly under the synthetic root.
            var firstInfos = infos.FindAll(m => m.ParentNodeId == null).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var item in firstInfos)
            {
                var treeNode = MappingNode(item);

                this.Invoke(() =>
                {
                    rootNode.Nodes.Add(treeNode);
                });
                if (!addOneReportAndCheckContinume())
                {
                    return;
                }

                var r = BindChildTreeViewAndContinue(treeNode, infos, addOneReportAndCheckContinume);
                if (!r)
                {
                    return;
                }

                // Each top-level node is expanded only after its whole subtree is bound. A
                // cancelled bind returns before this step and leaves that node collapsed.
                this.Invoke(() =>
                {
                    treeNode.Expand();
                });
            }

            // The root ends up expanded and current. The second argument to SetCurrentNode is
            // false here and true in the create and select paths.
            this.Invoke(() =>
            {
                rootNode.Expand();
                MBTreeView.SetCurrentNode(rootNode, false);
            });
        }
        #endregion

        /// <summary>
        /// 保存当前单元格
        /// </summary>
        private void SaveCellIfChange()
        {
            // CellPanel.Tag holds the model of the table now in the editor. It is set only by
            // ShowNode, so it tells which node the editor content belongs to.
            SelfMbNodeModel model = CellPanel.Tag as SelfMbNodeModel;
            if (model == null || model.NodeType == MbNodeType.Folder)
            {
                return;
            }
            // SaveEdit is called before the modified check so that an edit still in progress is
            // counted and included in the content.
            var cell = _cellForm.GetCell();//保存前调用确保数据最新::
            cell.SaveEdit();
            // 只有单元格发生修改的时候才保存
            var flag = CellUtils.CheckModified(cell);
            if (!flag)
            {
                return;
            }

            // _hadChange is set as soon as a modified table is found, before the save is
            // attempted.
            _hadChange = true;

            //获取最新内容
            var content = CellUtils.GetContent(cell);
            // The modified flag is cleared before sending, so a second call with no further edits
            // does not send the same content again.
            CellUtils.SetModified(cell, false);

            // Retries until the send succeeds or the user answers No. progressReport(-1) is sent
            // while trying and 0 after a failure, before the retry prompt appears.
            ProgressTaskForm.Start("保存表格内容", true, (progressReport, checkCancel, form) =>
            {
                while (true)
                {
                    progressReport(-1, "");
                    try
                    {
                        _commandSender.Send(new UpdateNodeCellDataCommand { NodeId = model.Id, CellData = content });

                        break;
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex);
                        progressReport(0, "");
                        // The retry prompt is shown through the progress form's Invoke, owned by
                        // that form, and its answer decides between continue and break.
                        var flag1 = form.Invoke<bool>(() =>
                        {
                            if (MessageBoxDialog.Show(form,
                                    "保存数据失败,是否重试？" + Environment.NewLine + "错误描述：" + ex.Message, "提示",
                                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                return true;
                            }

                            return false;
                        });
                        if (flag1)
                        {
                            continue;
                        }

                        break;
                    }
                }

                return;
            }, null, null, null, _log);
        }

        /// <summary>
        /// Selecting a node leads here through TreeNodeChanged. The order matters: the previous
        /// table is saved while CellPanel.Tag still points at its node, and only then is Tag
        /// replaced.
        /// </summary>
        private void ShowNode(SelfMbNodeModel mb)
        {
            //保存改动::
            SaveCellIfChange();

            CellPanel.Tag = mb;
            // Null means the root or a deleted selection. Folders have no content, so in both
            // cases the editor is hidden and any open setting windows are detached from the cell.
            if (mb == null || mb.NodeType == MbNodeType.Folder)
            {
                CellPanel.Visible = false;
                ButtonPanel.Visible = false;
                _jianV4SettingForm?.SetCell(null);
                _randomSettingForm?.SetCell(null);
                _cellManagerForm?.SetCell(null);
                return;
            }

            ProgressTaskForm.Start("加载表格内容", true, (progressReport, checkCancel, form) =>
            {
                // 启动后台任务获取Blob文件流
                var cellContent = _commandSender.SendAndGetResult(new GetNodeCellDataCommand { NodeId = mb.Id }, m => m.ReturnCellData)
                    ?? // 获取不到数据时使用默认表格数据
                    CellUtils.GetBlankCellContent();

                // Opening the cell, showing the panels and rebinding the setting windows all
                // happen together on the form's thread after the content arrives.
                this.Invoke(() =>
                {
                    _cellForm.OpenCell(cellContent);   //使用获取到的数据打开单元格                  
                    CellPanel.Visible = true;
                    ButtonPanel.Visible = true;
                    // The name box is cleared here because the open event refreshes it from the
                    // new cell's current position.
                    CurrentCellTagNameTextBox.Text = string.Empty;

                    var cell = _cellForm.GetCell();
                    _jianV4SettingForm?.SetCell(cell);
                    _randomSettingForm?.SetCell(cell);
                    _cellManagerForm?.SetCell(cell);
                });
            }, null, null, null, _log);
        }

        /// <summary>
        /// Creates a node on the server, then appends its tree node under parentNode and returns
        /// it. parentNode may be the root, whose null Tag gives a null parent Id.
        /// </summary>
        private TreeNode AddMbNode(TreeNode parentNode, byte[] cellData, MbNodeType nodeType, string title, string tableName, string tableNumber)
        {
            var parentNodeId = (parentNode.Tag as SelfMbNodeModel)?.Id;
            // The new sort number is one above the largest among the existing children. With
            // children sorted 1, 4 and 2 the new node gets 5, and with no children it gets 1.
            var maxSortNo = 0;
            foreach (TreeNode childNode in parentNode.Nodes)
            {
                var childNodeData = childNode.Tag as SelfMbNodeModel;
                maxSortNo = maxSortNo < childNodeData.SortNo ? childNodeData.SortNo : maxSortNo;
            }
            var newSortNo = maxSortNo + 1;
            var newNodeData = _commandSender.SendAndGetResult(
                    new CreateNodeCommand { CellData = cellData, NodeType = nodeType, Title = title, TableName = tableName, TableNumber = tableNumber, ParentNodeId = parentNodeId, SortNo = newSortNo },
                    m => m.ReturnNode);

            // The server has already created the node at this point, so the change flag is set
            // before the tree is updated.
            _hadChange = true;
            TreeNode newNode = MappingNode(newNodeData);
            this.Invoke(() =>
            {
                parentNode.Nodes.Add(newNode);
            });
            return newNode;
        }

        /// <summary>
        /// Moves the selected siblings up (true) or down (false) by one place each. It returns
        /// false when there is nothing to move or the block already sits at the edge, and true
        /// after the swaps.
        /// </summary>
        private bool MoveUpOrDown(List<TreeNode> nodes, bool upOrDown)
        {
            if (nodes?.Count > 0)
            {
                var firstNode = nodes.FirstOrDefault();
                // The root is the only node with no parent, so selecting it raises a business
                // error instead of moving.
                var parentNode = firstNode.Parent;
                if (parentNode == null)
                {
                    throw new BizException("顶级节点不允许移动");
                }

                foreach (var node in nodes)
                {
                    if (node.Parent != parentNode)
                    {
                        throw new BizException("移动节点须为同一级");
                    }
                }
                // Selected nodes are collected in their on-screen order under the parent, not in
                // selection order. This gives the swaps below a fixed top-to-bottom sequence.
                var nodesInParentRight = new List<TreeNode>();
                foreach (TreeNode node in parentNode.Nodes)
                {
                    if (nodes.Contains(node))
                    {
                        nodesInParentRight.Add(node);
                    }
                }
                if (upOrDown)
                {
                    // The edge checks use the first and last entries of the reordered list.
                    if (nodesInParentRight.FirstOrDefault().PrevNode == null)
                    {
                        return false;
                    }
                }
                else
                {
                    if (nodesInParentRight.LastOrDefault().NextNode == null)
                    {
                        return false;
                    }
                }
                if (upOrDown)
                {
                    // The nodes are moved top first. With siblings A, B, C, D and B, C selected, B
                    // swaps with A (giving B, A, C, D) and then C swaps with A (giving B, C, A,
                    // D), so the block moves up by one intact.
                    foreach (var node in nodesInParentRight)
                    {
                        var prevNode = node.PrevNode;
                        var nodeModel = node.Tag as SelfMbNodeModel;
                        var prevNodeModel = prevNode.Tag as SelfMbNodeModel;
                        // Each step swaps the sort numbers of the node and its neighbour on the
                        // server in one command, then mirrors the swap in both local models and in
                        // the tree.
                        _commandSender.Send(new GarroRa.Commands.Apis.SelfMbs.UpdateNodeSortCommand
                        {
                            IdAndSortNos = new Dictionary<long, int>()
                                .AddItem(nodeModel.Id, prevNodeModel.SortNo)
                                .AddItem(prevNodeModel.Id, nodeModel.SortNo)
                                .ToDictionary()
                        });
                        //交换排序号:
                        var tempSortNo = nodeModel.SortNo;
                        nodeModel.SortNo = prevNodeModel.SortNo;
                        prevNodeModel.SortNo = tempSortNo;

                        _hadChange = true;
                        this.Invoke(() =>
                        {
                            TreeNodeUtils.MoveUp(node);
                        });
                    }
                }
                else
                {
                    // Moving down goes bottom first for the same reason: the lowest selected node
                    // moves past its unselected neighbour before the node above it moves.
                    nodesInParentRight.Reverse();
                    foreach (var node in nodesInParentRight)
                    {
                        var nextNode = node.NextNode;
                        var nodeModel = node.Tag as SelfMbNodeModel;
                        var nextNodeModel = nextNode.Tag as SelfMbNodeModel;
                        _commandSender.Send(new GarroRa.Commands.Apis.SelfMbs.UpdateNodeSortCommand
                        {
                            IdAndSortNos = new Dictionary<long, int>()
                                .AddItem(nodeModel.Id, nextNodeModel.SortNo)
                                .AddItem(nextNodeModel.Id, nodeModel.SortNo)
                                .ToDictionary()
                        });

                        //交换排序号:
                        var tempSortNo = nodeModel.SortNo;
                        nodeModel.SortNo = nextNodeModel.SortNo;
                        nextNodeModel.SortNo = tempSortNo;

                        _hadChange = true;
                        this.Invoke(() =>
                        {
                            TreeNodeUtils.MoveDown(node);
                        });
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reparents the selected siblings under toNode. upOrDown is true when moving out one
        /// level, which needs a grandparent to exist. It returns false when no move is possible.
        /// </summary>
        private bool MoveUpGradeOrDownGrade(List<TreeNode> nodes, TreeNode toNode, bool upOrDown)
        {
            if (toNode == null)
            {
                return false;
            }
            if (nodes?.Count > 0)
            {
                var firstNode = nodes.FirstOrDefault();
                var parentNode = firstNode.Parent;
                if (parentNode == null)
                {
                    return false;
                }
                //向上一级::
                if (upOrDown)
                {
                    if (parentNode.Parent == null)
                    {
                        return false;
                    }
                }
                foreach (var node in nodes)
                {
                    if (node.Parent != parentNode)
                    {
                        throw new BizException("移动节点须为同一级");
                    }
                }

                //新节点Id::
                var newToNodeId = toNode.Tag is SelfMbNodeModel ? ((SelfMbNodeModel)toNode.Tag).Id : (long?)null;
                //新节点排序号:
                var newSortNo = toNode.Nodes.Count > 0 ? (toNode.Nodes.LastOrDefault<TreeNode>().Tag as SelfMbNodeModel).SortNo + 1 : 1;
                foreach (var moveNode in nodes)
                {
                    var nodeModel = moveNode.Tag as SelfMbNodeModel;
                    // Each node is reparented on the server first, then its local SortNo and
                    // ParentNodeId are updated to match, then it is moved in the tree.
                    _commandSender.Send(new GarroRa.Commands.Apis.SelfMbs.UpdateNodeParentCommand { NodeId = nodeModel.Id, SortNo = newSortNo, ToParentId = newToNodeId });
                    nodeModel.SortNo = newSortNo;
                    nodeModel.ParentNodeId = newToNodeId;
                    newSortNo += 1;

                    _hadChange = true;
                    this.Invoke(() =>
                    {
                        moveNode.Remove();//必须先remove以免不能add : System.ArgumentException:“Node already has a parent. Use MoveTo to reparent nodes.”
                        moveNode.AddTo(toNode);
                        if (!toNode.IsExpanded)
                        {
                            toNode.Expand();
                        }
                    });
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Snapshots a node's metadata and Id, along with those of its whole subtree. Cell content
        /// is not copied here; PasteCopiedData fetches it by NodeId when pasting. The root has no
        /// model and yields null.
        /// </summary>
        private CopyModel GetCopyData(TreeNode node)
        {
            var nodeModel = (SelfMbNodeModel)node.Tag;
            if (nodeModel == null)
            {
                return null;
            }

            var copyData = new CopyModel
            {
                NodeType = nodeModel.NodeType,
                Title = nodeModel.Title,
                TableName = nodeModel.TableName,
                TableNumber = nodeModel.TableNumber,
                NodeId = nodeModel.Id
            };
            if (node.Nodes?.Count > 0)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    var childModel = GetCopyData(childNode);
                    copyData.ChildNodeDatas.Add(childModel);
                }
            }
            return copyData;
        }

        /// <summary>
        /// Recreates one node chosen from another project, and its chosen children, under toNode.
        /// It returns false to stop the whole import (cancel or Abort) and true to go on.
        /// </summary>
        private bool RecursionAddNode(ProjectModel project, SelectSelfMbForm.SelectNodeModel item, TreeNode toNode,
            XFunc<bool> checkCancel, Form form)
        {
            var log = _logFactory.Create<BaoYanDanMbManager>();
            while (true)
            {
                try
                {
                    if (checkCancel())
                    {
                        return false;
                    }
                    // Parent Id and sort number are worked out again on every pass through the
                    // loop, so a retry places the node after whatever toNode holds by then.
                    long? parentRowId = toNode.Tag is SelfMbNodeModel ? ((SelfMbNodeModel)toNode.Tag).Id : (long?)null;
                    var sortNo = toNode.Nodes.Count > 0 ? ((SelfMbNodeModel)toNode.Nodes.LastOrDefault<TreeNode>().Tag).SortNo + 1 : 1;

                    //在node节点上下文获取单元格路径
                    string cellFilePath = null;
                    // Only non-folder nodes that have a file Id get a file path from the other
                    // project. For folders the path stays null.
                    if (item.Data.NodeType != MbNodeType.Folder && item.Data.CellFileId.HasValue)
                    {
                        var fileInfo = _commandSender.SendAndGetResult(new GetOtherProjectFileInfoCommand { ProjectId = project.Id, FileId = item.Data.CellFileId.Value }, m => m.ReturnFileInfo);
                        cellFilePath = fileInfo?.Path;
                    }

                    // Cancellation is checked both before and after the file lookup, so a cancel
                    // during that call stops the import before a node is created.
                    if (checkCancel())
                    {
                        return false;
                    }
                    var newNodeData= _commandSender.SendAndGetResult(new CreateNodeCommand
                    {
                        NodeType = item.Data.NodeType,
                        ParentNodeId = parentRowId,
                        Title = item.Data.Title,
                        CellFilePath = cellFilePath,
                        SortNo = sortNo++,
                        TableName = item.Data.TableName,
                        TableNumber = item.Data.TableNumber
                    }, m => m.ReturnNode);

                    _hadChange = true;
                    // The tree node is created and attached on the form's thread. It is returned
                    // so that the children can be imported under it.
                    var newNode = this.Invoke(() =>
                    {
                        var node1 = MappingNode(newNodeData).AddTo(toNode);
                        if (!toNode.IsExpanded)
                        {
                            toNode.Expand();
                            node1.EnsureVisible();
                        }
                        return node1;
                    });

                    if (item.Childs?.Count > 0)
                    {
                        foreach (var child in item.Childs)
                        {
                            // A child returning false (cancel or Abort) stops this level and every
                            // level above it.
                            var r = RecursionAddNode(project, child, newNode, checkCancel, form);
                            if (!r)
                            {
                                return false;
                            }
                        }
                    }
                    break;
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message, ex);
                    var r = form.Invoke(() => MessageBoxDialog.Show(form,
                        "导入“" + item.Data.Title + "” 出现异常 " + ex.Message, "提示", MessageBoxButtons.AbortRetryIgnore));
                    // Abort stops the import, Retry runs this item again from the top of the loop,
                    // and Ignore skips this item and its remaining children but lets its siblings
                    // continue.
                    switch (r)
                    {
                        case DialogResult.Abort:
                            return false;
                        case DialogResult.Retry:
                            continue;
                        case DialogResult.Ignore:
                            return true;
                        default:
                            throw new ArgumentOutOfRangeException("selectType");
                    }
                }
            }

            return true;
        }

        private void Import()
        {
            // Imported nodes go under the current node. With no current node the first top-level
            // tree node, the root, is used.
            var toNode = MBTreeView.CurrentNode;
            long? parentRowId;
            if (toNode == null)
            {
                toNode = ((TreeView)MBTreeView).Nodes[0];
                parentRowId = null;
            }
            else
            {
                if (toNode.Tag is SelfMbNodeModel)
                {
                    var data = toNode.Tag as SelfMbNodeModel;
                    parentRowId = data.Id;
                }
                else
                {
                    parentRowId = null;
                }
            }

            // 选择项目
            Form selectProjectForm = null;
            // Two nested dialogs: the project picker calls action1 with the chosen project, which
            // opens the node picker modal over it, and the node picker calls action2 with the
            // chosen nodes.
            Action<ProjectModel> action1 = project =>
            {
                Form selectNodeForm = null;

                Action<List<SelectSelfMbForm.SelectNodeModel>> action2 = nodes =>
                {
                    // An empty selection only shows a message, and the node picker stays open so
                    // the user can choose again.
                    if (!(nodes?.Count > 0))
                    {
                        MessageBoxDialog.Show(selectNodeForm, "请选择要导入的节点", "提示", MessageBoxButtons.OK);
                        return;
                    }

                    ProgressTaskForm.Start("导入表格", true, ((progressReport, checkChancel, form) =>
                        {
                            progressReport(-1, string.Empty);
                            // Top-level selections are imported in order. The first one that
                            // returns false ends the task and leaves both dialogs open.
                            foreach (var item in nodes)
                            {
                                var r = RecursionAddNode(project, item, toNode, checkChancel, selectNodeForm);
                                if (!r)
                                {
                                    return;
                                }
                            }

                            progressReport(100, string.Empty);

                            // After a full import both pickers are closed, the inner one first.
                            this.Invoke(() =>
                                    {
                                        selectNodeForm.Close();
                                        selectProjectForm.Close();
                                    });
                        }), form =>
                        {
                        },
                        (ex, form) =>
                        {
                        },
                        form =>
                        {
                        });
                };

                selectNodeForm = new SelectSelfMbForm(_commandSender, _eventPublisher, _logFactory, project, action2);
                selectNodeForm.StartPosition = FormStartPosition.CenterScreen;
                selectNodeForm.ShowDialog(selectProjectForm);
            };
            selectProjectForm = new TableProjectSelectorForm(_webViewFactory, _commandSender, _logFactory, action1);

            selectProjectForm.StartPosition = FormStartPosition.CenterScreen;
            selectProjectForm.ShowDialog(this);
        }

        /// <summary>
        /// Recreates a copied subtree under node. Each node's content is fetched from its source
        /// node when pasting, and each copy is appended after the existing children of its new
        /// parent.
        /// </summary>
        private void PasteCopiedData(TreeNode node, CopyModel copyData)
        {
            var cellData = _commandSender.SendAndGetResult(new GetNodeCellDataCommand { NodeId = copyData.NodeId }, m => m.ReturnCellData);
            var newNode = AddMbNode(node, cellData, copyData.NodeType, copyData.Title, copyData.TableName, copyData.TableNumber);
            if (copyData.ChildNodeDatas?.Count > 0)
            {
                foreach (var child in copyData.ChildNodeDatas)
                {
                    PasteCopiedData(newNode, child);
                }
            }
        }

        /// <summary>
        /// Asks for a new table's properties, then builds a blank table with default print settings
        /// and creates it under the current node.
        /// </summary>
        private void CreateTable()
        {
            var node = MBTreeView.CurrentNode;
            using (var frm = new NodeEditForm(new NodeEditForm.DataModel() { NodeType = MbNodeType.Shi }, data =>
            {
                if (string.IsNullOrEmpty(data.Title))
                {
                    throw new BizException("请输入标题");
                }
            }))
            {
                frm.Text = "新建表格";
                frm.StartPosition = FormStartPosition.CenterParent;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    var data = frm.Data; // 需要预读到本地变量中, 否则进度窗体中无法访问对应的值
                    // The blank template is built, given a default image and the print margins
                    // (top 250, all other sides 200) and alignment, then serialized and released
                    // before the background task starts.
                    var cell = CellUtils.GetCell(CellUtils.GetBlankCellContent());
                    CellUtils.SetDefaultImage(cell);
                    const int LEFT = 200;
                    const int RIGHT = 200;
                    const int TOP = 250;
                    const int BOTTOM = 200;
                    cell.PrintSetMargin(TOP, LEFT, BOTTOM, RIGHT);
                    cell.PrintSetAlign(1, 1);
                    var emptyCellContent = CellUtils.GetContent(cell);
                    CellUtils.Release(cell);
                    ProgressTaskForm.Start("新建表格", false, ((progressReport, checkCancel, progressTaskForm) =>
                    {
                        progressReport(-1, null);
                        // The new node is made current through Invoke once the server has created
                        // it.
                        var newNode = AddMbNode(node, emptyCellContent, data.NodeType, data.Title, data.TableName, data.TableNumber);
                        this.Invoke(() =>
                        {
                            this.MBTreeView.SetCurrentNode(newNode, true);
                        });
                        progressReport(100, null);
                    }), null, null, null, _log);
                }
            }
        }

        /// <summary>
        /// Creates one folder for each non-empty line entered, all under the current node, and
        /// makes each new folder current as it is added.
        /// </summary>
        private void CreateFolder()
        {
            var node = MBTreeView.CurrentNode;
            using (var frm = new EditMultipleTextForm(null, ((form1, values) =>
            {
                // The dialog is accepted only if at least one line is non-empty. Blank lines are
                // filtered out again before the folders are created.
                if (!CollectionUtils.Any(values, m => !string.IsNullOrEmpty(m)))
                {
                    throw new BizException("请输入目录名称");
                }
            })))
            {
                frm.Text = "新建目录";
                frm.StartPosition = FormStartPosition.CenterParent;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    var titles = frm.Content.XFindAll(m => !string.IsNullOrEmpty(m));
                    ProgressTaskForm.Start("新建目录", true, ((progressReport, checkCancel, progressTaskForm) =>
                    {
                        progressReport(-1, null);
                        foreach (var title in titles)
                        {
                            var newNode = AddMbNode(node, null, MbNodeType.Folder, title, null, null);
                            this.Invoke(() =>
                            {
                                this.MBTreeView.SetCurrentNode(newNode, true);
                            });
                            // Cancellation is checked after each folder, so folders already
                            // created stay in place.
                            if (checkCancel())
                            {
                                return;
                            }
                        }
                        progressReport(100, null);
                    }), null, null, null, _log);
                }
            }
        }

        /// <summary>
        /// Pre-order search: a node is checked before its children. The first non-folder node found
        /// is made current and the search stops.
        /// </summary>
        private bool RecursionSelectFirstTableNode(TreeNode node)
        {
            var nodeModel = node.Tag as SelfMbNodeModel;
            if (nodeModel != null && nodeModel.NodeType != MbNodeType.Folder)
            {
                this.Invoke(() => MBTreeView.SetCurrentNode(node, true));
                return true;
            }
            foreach (TreeNode childNode in node.Nodes)
            {
                if (RecursionSelectFirstTableNode(childNode))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Used after loading so that the editor opens on the first table in tree order. A tree of
        /// folders only leaves the selection unchanged.
        /// </summary>
        private bool SelectFirstTableNode()
        {
            foreach (TreeNode node in MBTreeView.Nodes)
            {
                if (RecursionSelectFirstTableNode(node))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The box shows the current cell's variable name if it has one. Otherwise it shows the
        /// cell's link path joined with arrows, and it is empty if neither exists.
        /// </summary>
        private void UpdateCurrentCellTagName()
        {
            string showName;

            var cell = _cellForm.GetCell();
            var position = CellUtils.GetCurrentPosition(cell);
            var cellVarName = CellUtils.GetCellVarName(cell, position);
            if (!string.IsNullOrEmpty(cellVarName))
            {
                showName = cellVarName;
            }
            else
            {
                // 判断单元格是否有链接, 如果有则显示
                var link = LinkUtils.GetCellLinkModel(cell, position);
                if (link != null)
                {
                    // The link's Note is sent as the link Id, and the server returns the path as
                    // one string joined with the given separator.
                    showName = _commandSender.SendAndGetResult(new GetLinkPathStringCommand { LinkId = link.Note, SplitChar = "→" }, m => m.ReturnPathString);
                }
                else
                {
                    showName = string.Empty;
                }
            }

            this.Invoke(() =>
            {
                CurrentCellTagNameTextBox.Text = showName;
            });
        }

        #region cell事件处理

        /// <summary>
        /// 单元格已在编辑器中打开
        /// </summary>
        /// <param name="cell"></param>
        private void _cellForm_OnCellOpend(EditFormV3 cellForm, AxCELL50LibU.AxCell cell)
        {
            UpdateCurrentCellTagName();
        }

        /// <summary>
        /// 单元格已从编辑器中关闭
        /// </summary>
        private void _cellForm_OnCellClosed(object sender, AxCELL50LibU.AxCell e)
        {
        }

        /// <summary>
        /// Keeps sheet links in step with the sheet order. Links on the deleted sheet are cleared,
        /// then links on the sheets after it move forward one index.
        /// </summary>
        private void _cellForm_OnCellSheetDeleted(EditFormV3 form, AxCELL50LibU.AxCell cell, int deletedIndex)
        {
            // 删除相关链接：{0} {1}
            LinkUtils.ClearSheetLink(cell, deletedIndex);
            // With 5 sheets and index 2 deleted, the count after deletion is 4, so the links of
            // the old sheets 3 to 4 are shifted forward.
            var sheetMoveFrom = deletedIndex + 1;
            var sheetMoveTo = cell.GetTotalSheets() - 1 + 1; // 删除工作表后的总数, +1
                                                             // 移动相关链接：{0} {1} {2} {3}
            LinkUtils.MoveSheetLinkVarForward(cell, sheetMoveFrom, sheetMoveTo);
        }

        /// <summary>
        /// Only a sheet made by copying another one gets that sheet's variables; a new blank sheet
        /// gets none.
        /// </summary>
        private void _cellForm_OnCellSheetAdded(EditFormV3 form, AxCELL50LibU.AxCell cell, int addedSheetIndex, int? copyFromSheetIndex)
        {
            // 判断是否为从其他工作表复制变量
            if (copyFromSheetIndex != null)
            {
                LinkUtils.CopySheetVar(cell, copyFromSheetIndex.Value, addedSheetIndex);
            }
        }

        private void _cellForm_OnCellSheetChangedEvent(EditFormV3 form, AxCELL50LibU.AxCell cell,
            AxCELL50LibU._DCell2000Events_SheetChangedEvent e)
        {
            // The name box is refreshed only when the active sheet actually changes.
            if (e.newsheet == e.oldsheet)
            {
                return;
            }
            UpdateCurrentCellTagName();
        }

        private void _cellForm_OnCellSelectChanged(EditFormV3 form, AxCELL50LibU.AxCell cell,
            AxCELL50LibU._DCell2000Events_SelChangedEvent e)
        {
            UpdateCurrentCellTagName();
        }

        private void _cellForm_OnCellMouseLClick(EditFormV3 form, AxCELL50LibU.AxCell cell,
            AxCELL50LibU._DCell2000Events_MouseLClickEvent e)
        {
            UpdateCurrentCellTagName();
        }
        #endregion

        private void _cellForm_OnCellFormatChanged(EditFormV3 cellForm, AxCELL50LibU.AxCell e)
        {
        }

        private void _cellForm_OnCellCheckCellChanged(EditFormV3 form, AxCELL50LibU.AxCell cell,
            AxCELL50LibU._DCell2000Events_CheckCellChangedEvent e)
        {
        }

        private void _cellForm_OnCellEditFinish(EditFormV3 form, AxCELL50LibU.AxCell cell,
            AxCELL50LibU._DCell2000Events_EditFinishEvent e)
        {
        }

        private void _cellForm_OnCellMouseDClick(EditFormV3 form, AxCELL50LibU.AxCell cell,
            AxCELL50LibU._DCell2000Events_MouseDClickEvent e)
        {
        }

        private void _cellForm_OnCellCellMove(EditFormV3 form, AxCELL50LibU.AxCell cell,
            AxCELL50LibU._DCell2000Events_AllowMoveEvent e)
        {
        }

        private void SelfMbManageForm_Shown(object sender, EventArgs e)
        {
            // The hosted editor is shown only now: under Mono, ShowDialog disables every form
            // already shown, a hosted one too, so it would take no input while this window is open.
            _cellForm.Show();
            // The splitter is set only after the form is shown, overriding the designer's 393.
            this.MainSplitContainer1.SplitterDistance = 350;

            // Loads all nodes, retrying until the load succeeds or the user gives up, and closes
            // the form if the user gives up. A null result is treated as an empty list, which
            // gives a tree with only the root.
            ProgressTaskForm.Start("加载模板", true, (progressReport, checkCancel, f) =>
            {
                List<SelfMbNodeModel> infos;
                while (true)
                {
                    progressReport(-1, "");
                    if (checkCancel())
                    {
                        return;
                    }

                    try
                    {
                        // MustRefresh is set to true on this command.
                        infos = _commandSender.SendAndGetResult(new GetOrLoadNodesCommand { MustRefresh = true }, m => m.ReturnNodes) ?? new List<SelfMbNodeModel>();
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex);
                        progressReport(0, "");
                        var flag = f.Invoke<bool>(() =>
                        {
                            if (MessageBoxDialog.Show(f, @"加载数据失败,是否重试？" + Environment.NewLine + "错误描述：" + ex.Message, "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                return true;
                            }

                            return false;
                        });
                        if (flag)
                        {
                            continue;
                        }

                        this.Invoke(() =>
                        {
                            this.Close();
                        });
                        return;
                    }
                    break;
                }

                // The tree is hidden while nodes are added one by one and shown again once binding
                // ends, whether it finished or was cancelled.
                this.Invoke(() =>
                {
                    this.MBTreeView.Visible = false;
                });
                BindTreeView(infos, (total, current) =>
                {
                    // Turns the bind progress into a percentage and a "done/total" text, and
                    // passes the progress form's cancel state back to stop binding.
                    progressReport(NumberUtils.GetPercentage(current, total), $"{current}/{total}");
                    if (checkCancel())
                    {
                        return false;
                    }

                    return true;
                });
                progressReport(100, "");

                this.Invoke(() =>
                {
                    this.MBTreeView.Visible = true;
                });
                // Runs after the tree is visible, so the first table is selected and opened.
                SelectFirstTableNode();
            }, f =>
            {
            }, null, null, _log);
        }

        /// <summary>
        /// The setting windows are closed first, then unsaved table content is saved. One reload
        /// command is sent only when something was changed during this session.
        /// </summary>
        private void SelfMbManageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _randomSettingForm?.Close();
            _jianV4SettingForm?.Close();
            _cellManagerForm?.Close();

            // 关闭前保存单元格内容（如果单元格内容有更改的话）
            SaveCellIfChange();

            if (_hadChange)
            {
                _commandSender.Send(new ReloadSelfMbCommand());
            }
        }

        /// <summary>
        /// The root and folders reach ShowNode as null or folder models, and ShowNode hides the
        /// editor for them.
        /// </summary>
        private void MBTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            var model = node.Tag as SelfMbNodeModel;
            ShowNode(model);
        }

        /// <summary>
        /// Menu state depends on the node: with no current node the menu does not open, and the
        /// root (no model) only allows adding tables and folders.
        /// </summary>
        private void MBMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var node = this.MBTreeView.CurrentNode;
            if (node == null)
            {
                e.Cancel = true;
                return;
            }
            var model = node.Tag as SelfMbNodeModel;
            //默认
            this.MBMenu_AddFolder.Enabled = true;
            this.AddTableMenuItem.Enabled = true;
            this.MBMenu_ImportExcel.Enabled = false;
            this.MBMenu_Delete.Enabled = false;
            this.MBMenu_Rename.Enabled = false;
            this.CopyMenuItem.Enabled = false;
            this.PasteMenuItem.Enabled = false;

            if (model == null)
            {
                return;
            }
            this.MBMenu_Rename.Enabled = true;
            this.MBMenu_Delete.Enabled = true;
            //非目录:
            this.MBMenu_ImportExcel.Enabled = model.NodeType != MbNodeType.Folder;
            this.CopyMenuItem.Enabled = true;
            // Paste is enabled only when something was copied earlier.
            this.PasteMenuItem.Enabled = _copyDatas?.Count > 0;
        }

        private void AddTableMenuItem_Click(object sender, EventArgs e)
        {
            CreateTable();
        }

        /// <summary>
        /// Creates several tables at once, one for each non-empty line. Each gets the same blank
        /// template with default print settings and the Shi type, with no table name or number.
        /// </summary>
        private void AddMutipleTableMenuItem_Click(object sender, EventArgs e)
        {
            var node = MBTreeView.CurrentNode;
            using (var frm = new EditMultipleTextForm(null, ((form1, values) =>
            {
                if (!CollectionUtils.Any(values, m => !string.IsNullOrEmpty(m)))
                {
                    throw new BizException("请输入表格名称");
                }
            })))
            {
                frm.Text = "新建表格";
                frm.StartPosition = FormStartPosition.CenterParent;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    var cell = CellUtils.GetCell(CellUtils.GetBlankCellContent());
                    CellUtils.SetDefaultImage(cell);
                    const int LEFT = 200;
                    const int RIGHT = 200;
                    const int TOP = 250;
                    const int BOTTOM = 200;
                    cell.PrintSetMargin(TOP, LEFT, BOTTOM, RIGHT);
                    cell.PrintSetAlign(1, 1);
                    var emptyCellContent = CellUtils.GetContent(cell);
                    CellUtils.Release(cell);
                    // Blank lines are dropped here as well, so they do not become untitled tables.
                    var titles = frm.Content.XFindAll(m => !string.IsNullOrEmpty(m));
                    ProgressTaskForm.Start("新建表格", true, ((progressReport, checkCancel, progressTaskForm) =>
                    {
                        progressReport(-1, null);
                        foreach (var title in titles)
                        {
                            var newNode = AddMbNode(node, emptyCellContent, MbNodeType.Shi, title, null, null);
                            this.Invoke(() =>
                            {
                                this.MBTreeView.SetCurrentNode(newNode, true);
                            });
                            if (checkCancel())
                            {
                                return;
                            }
                        }
                        progressReport(100, null);
                    }), null, null, null, _log);
                }
            }
        }

        private void AddFolderMenuItem_Click(object sender, EventArgs e)
        {
            CreateFolder();
        }

        private void ImportFromProjectMenuItem_Click(object sender, EventArgs e)
        {
            Import();
        }

        /// <summary>
        /// Opens the properties dialog for the current node. The root has no model, and nothing
        /// happens for it.
        /// </summary>
        private void RenameMenuItem_Click(object sender, EventArgs e)
        {
            var node = this.MBTreeView.CurrentNode;
            SelfMbNodeModel model = node.Tag as SelfMbNodeModel;
            if (model == null)
            {

            }
            else
            {
                var m = new NodeEditForm.DataModel();
                m.NodeType = model.NodeType;
                m.Title = model.Title;
                m.TableName = model.TableName;
                m.TableNumber = model.TableNumber;
                using (var frm = new NodeEditForm(m, data =>
                {
                    if (string.IsNullOrEmpty(data.Title))
                    {
                        throw new BizException("请输入标题");
                    }
                }))
                {
                    frm.Text = "属性";
                    frm.StartPosition = FormStartPosition.CenterParent;
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        var data = frm.Data;
                        // The server is updated first, then the local model, and then UpdateNode
                        // refreshes the tree node's text and image, which follows a changed node
                        // type.
                        _commandSender.Send(new GarroRa.Commands.Apis.SelfMbs.UpdateNodeInfoCommand { Id = model.Id, NodeType = data.NodeType, TableName = data.TableName, TableNumber = data.TableNumber, Title = data.Title });

                        _hadChange = true;
                        model.Title = data.Title;
                        model.NodeType = data.NodeType;
                        model.TableName = data.TableName;
                        model.TableNumber = data.TableNumber;
                        UpdateNode(node);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every selected node that has a model; the root is skipped. If no such node
        /// remains, a business error is raised before any prompt.
        /// </summary>
        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            foreach (TreeNode node in this.MBTreeView.SelectedNodes)
            {
                if (node == null)
                {
                    continue;
                }

                SelfMbNodeModel model = node.Tag as SelfMbNodeModel;
                if (model == null)
                {

                    continue;
                }

                nodes.Add(node);
            }

            if (nodes.Count == 0)
            {
                throw new BizException("请选择节点");
            }

            if (MessageBoxDialog.Show(this, "确定要删除选中项？", "提示", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return;
            }

            // The current table is saved and the editor cleared before deleting, so the editor is
            // not left holding a node that is being removed.
            ShowNode(null);
            ProgressTaskForm.Start("删除节点", true, ((a, b, c) =>
                {
                    foreach (var node in nodes)
                    {
                        SelfMbNodeModel model = (SelfMbNodeModel)node.Tag;
                        // Each node is deleted on the server one at a time and then removed from
                        // the tree together with its child tree nodes.
                        _commandSender.Send(new DeleteNodeCommand { NodeId = model.Id });

                        _hadChange = true;
                        this.Invoke(() =>
                        {
                            node.Remove();
                        });
                    }
                }), null,
                null,
                null, _log);
        }

        /// <summary>
        /// Replaces the content of the table open in the editor with a chosen Excel file, after the
        /// user confirms the overwrite.
        /// </summary>
        private void ImportExcelMenuItem_Click(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Filter = "所有表格文件 (*.xls/*.xlsx)|*.xls;*.xlsx|Excel 97-2003版本(*.xls)|*.xls|Excel 2007+版本(*.xlsx)|*.xlsx";
                ofd.Multiselect = false;
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    var filePath = ofd.FileName;
                    if (MessageBoxDialog.Show(this, "导入表格将覆盖当前表格，继续？", "提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return;
                    }

                    AxCELL50LibU.AxCell cell = this._cellForm.GetCell();
                    // 导入之前清除变量
                    CellUtils.DeleteAllVar(cell);
                    ProgressTaskForm.Start("导入Excel", false, (progressReport, checkCancel, progressTaskForm) =>
                    {
                        // .xlsx files are first converted to a temporary workbook, which is
                        // imported and then deleted from the source file's folder. Other files are
                        // imported directly.
                        if (System.IO.Path.GetExtension(filePath).ToLower() == ".xlsx")
                        {
                            var result = WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.CopyWorkbook(filePath);
                            if (result == WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ProcessStatus.ConvertSuccess)
                            {

                                cell.ImportExcelFile(WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ExcelName);
                                if (WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.DeleteTempFile(System.IO.Path.GetDirectoryName(filePath)) != WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ProcessStatus.DeleteSuccess)
                                {
                                    throw new Exception("删除临时文件发生意外");
                                }
                            }
                            else
                            {
                                // Missing and locked files raise business errors; every other
                                // status raises a general import failure.
                                switch (result)
                                {
                                    case WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ProcessStatus.NoExists:
                                        throw new BizException("所选的excel文件不存在");
                                    case WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ProcessStatus.IsOccupied:
                                        throw new BizException("所选的excel文件被占用");
                                    case WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ProcessStatus.UnknownError:
                                    case WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ProcessStatus.ConvertSuccess:
                                    case WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ProcessStatus.GenerateSuccess:
                                    case WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ProcessStatus.DeleteSuccess:
                                    case WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ProcessStatus.DeleteFail:
                                    default:
                                        throw new Exception("导入excel文件失败");
                                }
                            }

                        }
                        else
                        {
                            cell.ImportExcelFile(filePath);
                        }
                        // The cell is marked modified so that the imported content is saved on the
                        // next node switch or on close.
                        CellUtils.SetModified(cell, true);
                    }, null, null, null, _log);
                }
            }
        }

        /// <summary>
        /// A single instance is kept: any open window is closed first, and the new one clears the
        /// field itself when it closes. It starts bound to the editor's current cell.
        /// </summary>
        private void SetRandomButton_Click(object sender, EventArgs e)
        {
            _randomSettingForm?.Close();

            _randomSettingForm = new WelvoZo.Forms.CellSetting.RandomSettingForm();
            _randomSettingForm.FormClosing += (a, b) => { _randomSettingForm = null; };
            _randomSettingForm.Owner = this;
            _randomSettingForm.Show();

            var cell = _cellForm.GetCell();
            _randomSettingForm.SetCell(cell);
        }

        /// <summary>
        /// Works the same way as the random setting window: close any old instance, show a new
        /// owned window, then bind it to the current cell.
        /// </summary>
        private void JianSetButton_Click(object sender, EventArgs e)
        {
            _jianV4SettingForm?.Close();

            _jianV4SettingForm = new WelvoZo.Forms.CellSetting.JianV42SettingForm(_commandSender, _logFactory, false);
            _jianV4SettingForm.FormClosing += (a, b) => { _jianV4SettingForm = null; };
            _jianV4SettingForm.Owner = this;
            _jianV4SettingForm.Show();

            var cell = _cellForm.GetCell();
            _jianV4SettingForm.SetCell(cell);
        }

        /// <summary>
        /// Works the same way as the other setting windows, and passes on the administrator flag.
        /// </summary>
        private void CellSetButton_Click(object sender, EventArgs e)
        {
            _cellManagerForm?.Close();

            _cellManagerForm = new WelvoZo.Forms.CellSetting.CellVarManagerForm(_isAdmin);
            _cellManagerForm.FormClosing += (a, b) => { _cellManagerForm = null; };
            _cellManagerForm.Owner = this;
            _cellManagerForm.Show();

            var cell = _cellForm.GetCell();
            _cellManagerForm.SetCell(cell);
        }

        /// <summary>
        /// Lets the user pick a leaf link, with the current cell's link preselected if it has one,
        /// then applies it to the whole selected area and refreshes the name box.
        /// </summary>
        private void CellLinkSetReLinkButton_Click(object sender, EventArgs e)
        {
            var cell = _cellForm.GetCell();
            //考虑到是否能把当前的重新链接上:
            var linkId = LinkUtils.GetCellLinkModel(cell, CellUtils.GetCurrentPosition(cell))?.Note;

            var linkNodes = _commandSender.SendAndGetResult(new GetLinksCommand(), m => m.ReturnLinks);
            using (var frm = new WelvoZo.Forms.CellSetting.LinkSelectDialog(_commandSender, _eventPublisher, _logFactory, WelvoZo.Forms.CellSetting.LinkSelectDialog.Mode.SelectLeaf, linkNodes, linkId))
            {
                frm.StartPosition = FormStartPosition.CenterScreen;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    _commandSender.Send(new BraroRia.Commands.Links.SetLinkToCellAreaCommand { Cell = cell, LinkNodeCode = frm.ReturnSelectNodeSetting.Id, Area = CellUtils.GetSelectedArea(cell) });
                    UpdateCurrentCellTagName();
                }
            }
        }

        /// <summary>
        /// Clears the links only in the selected area, then refreshes the name box.
        /// </summary>
        private void CellLinkSetClearButton_Click(object sender, EventArgs e)
        {
            var cell = _cellForm.GetCell();
            _commandSender.Send(new BraroRia.Commands.Links.ClearLinkToCellCommand { Cell = cell, Area = CellUtils.GetSelectedArea(cell) });
            UpdateCurrentCellTagName();
        }

        /// <summary>
        /// Removes every link in the open cell, not just those in the selection.
        /// </summary>
        private void ClearAllCellLinkButton_Click(object sender, EventArgs e)
        {
            var cell = _cellForm.GetCell();
            _commandSender.Send(new BraroRia.Commands.Links.ClearAllLinkToCellCommand { Cell = cell });
            UpdateCurrentCellTagName();
        }

        private void ToolMoveUp_Click(object sender, EventArgs e)
        {
            var nodes = this.MBTreeView.SelectedNodes;
            MoveUpOrDown(nodes, true);
        }

        private void ToolMoveDown_Click(object sender, EventArgs e)
        {
            var nodes = this.MBTreeView.SelectedNodes;
            MoveUpOrDown(nodes, false);
        }

        /// <summary>
        /// Moving left puts the selection under the current node's grandparent. A selection already
        /// at the top level has no grandparent, so nothing moves.
        /// </summary>
        private void ToolMoveLeft_Click(object sender, EventArgs e)
        {
            var toNode = this.MBTreeView.CurrentNode?.Parent?.Parent;
            var nodes = this.MBTreeView.SelectedNodes;
            var r = MoveUpGradeOrDownGrade(nodes, toNode, true);
            if (r)
            {
                if (!toNode.IsExpanded)
                {
                    toNode.Expand();
                }
            }
        }

        /// <summary>
        /// Moving right nests the selection under the nearest sibling above the current node that
        /// is not selected. Without such a sibling, nothing happens.
        /// </summary>
        private void ToolMoveRight_Click(object sender, EventArgs e)
        {
            var toNode = this.MBTreeView.CurrentNode?.PrevNode;
            var nodes = this.MBTreeView.SelectedNodes;
            // With siblings A, B, C where B and C are selected and C is current, B is skipped and
            // A becomes the target.
            while (toNode != null && nodes != null && nodes.Contains(toNode))
            {
                toNode = toNode.PrevNode;
            }
            var r = MoveUpGradeOrDownGrade(nodes, toNode, false);
            if (r)
            {
                if (!toNode.IsExpanded)
                {
                    toNode.Expand();
                }
            }
        }


        /// <summary>
        /// Replaces the clipboard with snapshots of the selected subtrees. The root yields no
        /// snapshot and is left out.
        /// </summary>
        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            var nodes = MBTreeView.SelectedNodes;
            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择模板节点");
            }
            _copyDatas = new List<CopyModel>();
            foreach (var node in nodes)
            {
                var copyData = GetCopyData(node);
                if (copyData != null)
                {
                    _copyDatas.Add(copyData);
                }
            }
        }

        /// <summary>
        /// Pastes each copied subtree under the current node, in the order copied. Cell content is
        /// fetched from the source nodes when pasting.
        /// </summary>
        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            var node = MBTreeView.CurrentNode;
            if (node == null)
            {
                throw new BizException("请选择模板节点");
            }

            if (!(_copyDatas?.Count > 0))
            {
                throw new BizException("请先复制自建模板");
            }

            ProgressTaskForm.Start("粘贴自建模板", true, (progressReport, checkCancel, form) =>
            {
                progressReport(-1, string.Empty);
                foreach (var item in _copyDatas)
                {
                    PasteCopiedData(node, item);
                }
                progressReport(100, string.Empty);
            }, null, null, null, _log);
        }

        /// <summary>
        /// Creates one table under the current node for each .xls or .xlsx file directly in the
        /// chosen folder; subfolders are not searched. Each table is named after its file name
        /// without the extension.
        /// </summary>
        private void BatchImportMenuItem_Click(object sender, EventArgs e)
        {
            var node = MBTreeView.CurrentNode;
            var form = new FolderBrowserDialog();
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                var folder = form.SelectedPath;
                var files = new List<string>();
                foreach (var file in System.IO.Directory.GetFiles(folder))
                {
                    var ext = System.IO.Path.GetExtension(file).ToLower();
                    if (ext == ".xls" || ext == ".xlsx")
                    {
                        files.Add(file);
                    }
                }

                // A folder with no Excel files does nothing, and no progress window opens.
                if (!(files.Count > 0))
                {
                    return;
                }

                ProgressTaskForm.Start("正在导入Excel...", false, (progressReport, checkCancel, progressTaskForm) =>
                {
                    progressReport(-1, string.Empty);
                    // One working cell with default print settings is reused for every file. Each
                    // import replaces its content before the content is read out, and the cell is
                    // disposed after the loop.
                    using (var cell = CellUtils.CreateCell(null))
                    {
                        const int LEFT = 200;
                        const int RIGHT = 200;
                        const int TOP = 250;
                        const int BOTTOM = 200;
                        cell.PrintSetMargin(TOP, LEFT, BOTTOM, RIGHT);
                        cell.PrintSetAlign(1, 1);
                        foreach (var file in files)
                        {
                            var ext = System.IO.Path.GetExtension(file).ToLower();
                            var title = System.IO.Path.GetFileNameWithoutExtension(file);

                            if (ext == ".xlsx")
                            {
                                var result = WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.CopyWorkbook(file);
                                // An .xlsx file that fails to convert is skipped: no table is
                                // made for it.
                                if (result == WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ProcessStatus.ConvertSuccess)
                                {
                                    cell.ImportExcelFile(WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.ExcelName);
                                    WelvoZo.Utils.XlsXlsxUtils.CopyATableFile.DeleteTempFile(System.IO.Path.GetDirectoryName(file));
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                cell.ImportExcelFile(file);
                            }
                            // The content read from the shared cell becomes the new table's stored
                            // data, and the new node is made current.
                            var cellContent = CellUtils.GetContent(cell);
                            var newNode = AddMbNode(node, cellContent, MbNodeType.Shi, title, null, null);
                            this.Invoke(() =>
                            {
                                this.MBTreeView.SetCurrentNode(newNode, true);
                            });

                        }
                    }
                    progressReport(100, string.Empty);
                }, null, null, null, _log);
            }
        }

        /// <summary>
        /// Opens print preview for the editor's cell, but only when the current node is a table.
        /// The root, folders and an empty selection are ignored.
        /// </summary>
        private void ToolPrintView_Click(object sender, EventArgs e)
        {
            var node = this.MBTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }
            if (!(node.Tag is SelfMbNodeModel))
            {
                return;
            }
            var model = node.Tag as SelfMbNodeModel;
            if (model.NodeType == MbNodeType.Folder)
            {
                return;
            }

            var cell = _cellForm.GetCell();
            CellUtils.PrintView(cell, false, true, null);
        }

        private void CreateFolderButton_Click(object sender, EventArgs e)
        {
            CreateFolder();
        }

        private void CreateTableButton_Click(object sender, EventArgs e)
        {
            CreateTable();
        }

        /// <summary>
        /// Tree-shaped snapshot made by GetCopyData. NodeId points at the source node, whose
        /// content is fetched when pasting.
        /// </summary>
        private class CopyModel
        {
            public MbNodeType NodeType { get; set; }
            public string Title { get; set; }
            public string TableName { get; set; }
            public string TableNumber { get; set; }
            public long NodeId { get; set; }
            public List<CopyModel> ChildNodeDatas { get; set; }
            public CopyModel()
            {
                // The child list always starts empty, so code that reads or adds to it needs no
                // null check.
                this.ChildNodeDatas = new List<CopyModel>();
            }
        }
    }
}
