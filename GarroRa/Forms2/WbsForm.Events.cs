/*
 * Handles the UI events of a form that shows a WBS tree under a unit project. Selecting a node
 * updates the move buttons and either shows the centre page or opens the node's table. Copy and
 * cut store WBS ids in two shared fields, and paste later reads whichever one is filled.
 * Quick-copy takes part names from a dialog and creates copies next to the current node inside a
 * progress task. Other menu items build or clear Bao and Yuan tables for the current node, its
 * children or its siblings, then reopen each affected node. Export, collection and space actions
 * are sent through the command sender.
 */
using GarroRa.Models;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Stations;
using GarroRa.Commands2.WbsForms;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models.UnitProjects;
using GarroRa.Models.Wbs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GarroRa.Utils;
using CreateInfoCommand = GarroRa.Commands2.WbsForms.CreateInfoCommand;

namespace GarroRa.Forms2
{
    /// <summary>
    /// 管节点
    /// </summary>
    public partial class WbsForm : Form,
        ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        ICommandHandler<CreateInfoCommand>,
        ICommandHandler<ShowBuildBaoYanCommand>,
        ICommandHandler<ShowBuildYuanShiCommand>,
        ICommandHandler<ShowBuildCollectionCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<ShowWbsSelectorCommand>,
        ICommandHandler<ShowUnitProjectSelectCommand>,
        ICommandHandler<PrintCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        IEventHandler<ChangeUnitProjectEvent>,
        IEventHandler<UpdateInfoStateEvent>
    {
        #region Events

        private void WbsTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            // A null node can arrive when the selection is cleared, for example when the
            // collection callback calls SetCurrentNode(null, true). Nothing is updated in that
            // case.
            if (node == null)
            {
                return;
            }
            // The tree's current node is changed only when it differs. A change raised for a node
            // that is already current therefore does not call SetCurrentNode again.
            if (this.WbsTreeView.CurrentNode != node)
            {
                this.WbsTreeView.SetCurrentNode(node, false);
            }
            // Up needs a previous sibling and Down needs a next one. Left needs a grandparent, so
            // a node sitting directly under a root cannot be moved out. Right uses the same test
            // as Up. Expand is enabled only when the node has children.
            this.UpButton.Enabled = node.PrevNode != null;
            this.DownButton.Enabled = node.NextNode != null;
            this.LeftButton.Enabled = node.Parent?.Parent != null;
            this.RightButton.Enabled = node.PrevNode != null;
            this.ExpandButton.Enabled = node.Nodes.Count > 0;
            // A unit project root, or a folder, has no table of its own, so both show the centre
            // page instead.
            if (node.Tag is UnitProjectModel)
            {
                this.ShowCenterPage();
            }
            else
            {
                // This assumes every tag that is not a UnitProjectModel is a WbsModel; any other
                // tag leaves wbs null and the next line throws.
                var wbs = node.Tag as WbsModel;
                if (wbs.IsFolder)
                {
                    this.ShowCenterPage();
                }
                else
                {
                    // A leaf node's table is opened inside LoadingTaskForm. Focus is then handed
                    // back to the tree through Invoke so keyboard navigation continues after the
                    // table loads.
                    LoadingTaskForm.Start("打开表格", false, (progressCallback, cancelFunc, form) =>
                    {
                        this.OpenNodeContent(node, InfoCellFileType.Table);
                        this.Invoke(() =>
                        {
                            if (!this.WbsTreeView.Focused)
                            {
                                this.WbsTreeView.Focus();
                            }
                        });
                    }, null, null, null, _log, 300);
                }
            }
        }
        private void WbsTreeView_TreeNodeDoubleClick(TreeNode node, EventArgs args)
        {
        }

        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            // Only selected nodes tagged with WbsModel are taken, so unit project roots in the
            // selection are skipped.
            var treeNodes = this.WbsTreeView.SelectedNodes.FindAll(m => m.Tag is WbsModel);

            // Clearing the cut ids here, and the copy ids in the cut handler, means at most one of
            // the two lists is filled at a time.
            this._cutedWbsNodeIds = null;
            this._copyedWbsNodeIds = new List<long>();
            foreach (var treeNode in treeNodes)
            {
                var wbsModel = treeNode.Tag as WbsModel;

                this._copyedWbsNodeIds.Add(wbsModel.Id);
            }

            // The notification reports how many ids were kept, which can be fewer than the number
            // of selected nodes.
            this._commandSender.Send(new ShowNotifyCommand() { Content = string.Format("复制{0}个节点", this._copyedWbsNodeIds.Count) });
        }

        private void CutMenuItem_Click(object sender, EventArgs e)
        {
            var treeNodes = this.WbsTreeView.SelectedNodes.FindAll(m => m.Tag is WbsModel);

            this._copyedWbsNodeIds = null;
            this._cutedWbsNodeIds = new List<long>();
            foreach (var treeNode in treeNodes)
            {
                var wbsModel = treeNode.Tag as WbsModel;

                this._cutedWbsNodeIds.Add(wbsModel.Id);
            }
            this._commandSender.Send(new ShowNotifyCommand() { Content = string.Format("剪切{0}个节点", this._cutedWbsNodeIds.Count) });
        }

        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            // Pasting targets the tree's current node, not the multi-selection.
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            // Copy takes precedence over cut. Because the handlers above empty one list whenever
            // they fill the other, only one branch can apply.
            if (this._copyedWbsNodeIds?.Count > 0)
            {
                this.PasteForCopy(node);
            }
            else if (this._cutedWbsNodeIds?.Count > 0)
            {
                this.PasteForCut(node);
            }
        }

        private void QuickyCopyMenuItem_Click(object sender, EventArgs e)
        {
            var currentTreeNode = this.WbsTreeView.CurrentNode;
            if (currentTreeNode == null)
            {
                return;
            }
            // Quick-copy works only on WBS nodes; a unit project root returns at once.
            if (!(currentTreeNode.Tag is WbsModel))
            {
                return;
            }

            if (!this.CheckCanQuickyCopy(currentTreeNode))
            {
                return;
            }
            var isRefresh = false;
            var isCopyResourceTable = false;
            var isCopyBy = false;
            var isCopyYs = false;
            // The settings read and the modal dialog run through Invoke. The result is the list of
            // non-empty part names, or null when the dialog is not confirmed. Only IsCopyBy is
            // saved back, so the next dialog starts with that choice, while the other options
            // apply to this run alone.
            var parts = this.Invoke(() =>
            {
                var setting = this._commandSender
                .SendAndGetResult(new GetSettingsCommand(), (GetSettingsCommand m) => m.ReturnSetting);

                var isCopyBySetting = setting.IsCopyBy;
                using (var form = new WelvoZo.Forms.Common.PartBuilderDialog(false, false, false, isCopyBySetting))
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.Text = "快增加";
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        isCopyBy = form.IsCopyBy;
                        isCopyYs = form.IsCopyYs;
                        isRefresh = form.IsRefresh;
                        isCopyResourceTable = form.IsCopyResourceTable;

                        //保存配置
                        this._commandSender.Send(new SaveSettingsCommand()
                        {
                            IsCopyBy = isCopyBy,
                        });

                        return form.ReturnResult.Parts.XFindAll(m => !string.IsNullOrEmpty(m));
                    }

                    return null;
                }


            });

            // Copies are placed under the current node's parent, next to the original. A parent
            // that is the unit project root gives a null WBS id, meaning the top level.
            if (parts?.Count > 0)
            {
                var toTreeNode = currentTreeNode.Parent;
                long? toWbsNodeId = null;
                if (toTreeNode.Tag is UnitProjectModel)
                {
                    toWbsNodeId = null;
                }
                else
                {
                    toWbsNodeId = (toTreeNode.Tag as WbsModel).Id;
                }

                ProgressTaskForm.Start("快增加", true, (progressReport, checkCancel, form) =>
                {
                    progressReport.Invoke(-1, "准备表格数据..");
                    int total = parts.Count;
                    int progress = 0;

                    var allWbsList = this._commandSender.SendAndGetResult(new GetOrLoadWbsCommand()
                    {
                        UnitProjectId = this._currentUnitProject.Id
                    }, (GetOrLoadWbsCommand m) => m.ReturnList);
                    var lastSortChildren = allWbsList.XFindAll(m => m.ParentId == toWbsNodeId);
                    int firstSortNo;
                    if (lastSortChildren?.Count > 0)
                    {
                        firstSortNo = lastSortChildren.Max(m => m.SortNo) + 1;
                    }
                    else
                    {
                        firstSortNo = 1;
                    }
                    var wbsModel = currentTreeNode.Tag as WbsModel;
                    // One setting object is shared by every part. It combines the dialog's choices
                    // with fixed values: FillAllProjectInfo is true and the random filling range
                    // is All.
                    var createInfoSetting = new CreateInfoSetting()
                    {
                        IsCopyResourceTable = isCopyResourceTable,
                        IsRefresh = isRefresh,
                        FillAllProjectInfo = true,
                        RandomFillingRangeType = BraroRia.Formulas.RandomFillingRangeType.All,
                        CopyBaoYan = isCopyBy,
                        CopyYuanShi = isCopyYs
                    };
                    // Each part produces one copy of the current node. With two parts, two copies
                    // are made one after the other. A false result from either copy method ends
                    // the task, and copies already made for earlier parts stay in place.
                    foreach (var part in parts)
                    {
                        if (wbsModel.IsFolder)
                        {
                            // For a folder, only its direct non-folder children are copied. Each
                            // of them must have an InfoId, because .Value is read without a check.
                            var treeNodes = currentTreeNode.Nodes.Mapping(m => ((TreeNode)m).Tag as WbsModel).XFindAll(m => !m.IsFolder);
                            var infos = treeNodes.Mapping(m => this._commandSender.SendAndGetResult(new GetInfoCommand() { InfoId = m.InfoId.Value }, m2 => m2.ReturnInfo));

                            var isSuccess = this.QuickyCopyFolder(form, infos, part, toTreeNode, createInfoSetting, checkCancel);
                            if (isSuccess == false)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // A leaf node's own info is loaded, so the leaf must have an InfoId.
                            var info = this._commandSender.SendAndGetResult(new GetInfoCommand()
                            {
                                InfoId = wbsModel.InfoId.Value
                            }, m => m.ReturnInfo);

                            var isSuccess = this.QuickyCopyInfo(form, info, part, toTreeNode, createInfoSetting, checkCancel);
                            if (isSuccess == false)
                            {
                                return;
                            }
                        }

                        // Progress is reported after each part. With 3 parts, the second report
                        // carries the percentage for 2 of 3 and the text "2/3".
                        progress++;
                        var percent = NumberUtils.GetPercentage(progress, total);
                        progressReport(percent, $"{progress}/{total}");
                    }

                }, null, null, null, null, 500);
            }
        }

        private void CollectionMenu_Click(object sender, EventArgs e)
        {
            var node = this.WbsTreeView.CurrentNode;

            // The open cell is saved before collection starts, so pending edits are part of the
            // result.
            this._commandSender.Send(new WelvoZo.Commands.CenterForms.SaveCellIfOpenCommand());

            ProgressTaskForm.Start("汇总", false, (progressCallback, checkCancel, f) =>
            {
                progressCallback(-1, null);

                // The callback receives a node to reselect when collection finishes. All tree work
                // inside it goes through Invoke.
                this.Collection(node, node2 =>
                {
                    this.Invoke(() =>
                    {
                        this.SetCurrentFormActive();

                        // The node may have been removed from its tree by then. A null TreeView
                        // ends the callback, and the Find by Name below confirms the node is still
                        // present.
                        var wbsTreeView = (MyTreeView)node2.TreeView;
                        if (wbsTreeView == null)
                        {
                            return;
                        }
                        if (wbsTreeView.Nodes.Find(node2.Name, true)?.Length > 0)
                        {
                            // If the node is already current, the selection is cleared first, so
                            // setting it again selects it afresh instead of leaving the selection
                            // unchanged.
                            if (wbsTreeView.CurrentNode == node2)
                            {
                                wbsTreeView.SetCurrentNode(null, true);
                            }
                            wbsTreeView.SetCurrentNode(node2, true);
                        }

                        if (!wbsTreeView.Focused)
                        {
                            wbsTreeView.Focus();
                        }
                    });
                });

                // The progress bar is set to 100 only after Collection returns.
                progressCallback(100, null);
            }, null, null, null, this._log, 500);
        }

        private void OpenUnitProjectButton_Click(object sender, EventArgs e)
        {
            // The toolbar button and the menu item both open the same unit project change.
            this.ShowChangeUnitProject();
        }

        private void ChangeUnitProjectMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowChangeUnitProject();
        }

        private void CreateBaoYanMenu_Click(object sender, EventArgs e)
        {
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            // The single-node handlers wrap the current node in a one-item list for the shared
            // CreateBao, CreateYuan, ClearBao and ClearYuan methods. Their callback reopens each
            // returned node's table so the view shows the new state.
            var treeNodes = new List<TreeNode>() { node };
            this.CreateBao(treeNodes, node2 =>
            {
                this.ReOpenNode(node2, InfoCellFileType.Table);
            });
        }

        private void CreateYuanShiMenu_Click(object sender, EventArgs e)
        {
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            var treeNodes = new List<TreeNode>() { node };
            this.CreateYuan(treeNodes, node2 =>
            {
                this.ReOpenNode(node2, InfoCellFileType.Table);
            });
        }

        private void DeleteBaoMenuItem_Click(object sender, EventArgs e)
        {
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            var treeNodes = new List<TreeNode>() { node };
            // The clear methods receive false from the single-node handlers and true from the
            // child-node handlers.
            this.ClearBao(treeNodes, node2 =>
            {
                this.ReOpenNode(node2, InfoCellFileType.Table);
            }, false);
        }

        private void DeleteYuanMenuItem_Click(object sender, EventArgs e)
        {
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            var treeNodes = new List<TreeNode>() { node };
            this.ClearYuan(treeNodes, node2 =>
            {
                this.ReOpenNode(node2, InfoCellFileType.Table);
            }, false);
        }

        //创建报验单表格(下级节点)
        private void CreateBaoYanOfFolderNodesMenu_Click(object sender, EventArgs e)
        {
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            // The child nodes are copied into a new list before being passed on.
            var treeNodes = new List<TreeNode>(TreeNodeUtils.GetChildNodes(node));
            this.CreateBao(treeNodes, node2 =>
            {
                this.ReOpenNode(node2, InfoCellFileType.Table);
            });
        }

        //创建报验单表格(同级节点)
        private void CreateBaoYanOfSameLevelMenu_Click(object sender, EventArgs e)
        {
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            // A root node has no siblings to gather, so nothing happens. For other nodes the
            // sibling list also contains the current node itself.
            if (node.Parent == null)
            {
                return;
            }
            var treeNodes = node.Parent.Nodes.Mapping(m => (TreeNode)m);
            this.CreateBao(treeNodes, node2 =>
            {
                this.ReOpenNode(node2, InfoCellFileType.Table);
            });
        }

        //删除报验单表格(下级节点)
        private void DeleteBaoYanOfFolderNodesMenu_Click(object sender, EventArgs e)
        {
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            var treeNodes = new List<TreeNode>(TreeNodeUtils.GetChildNodes(node));
            this.ClearBao(treeNodes, node2 =>
            {
                this.ReOpenNode(node2, InfoCellFileType.Table);
            }, true);
        }

        //创建原始记录表(下级节点)
        private void CreateYuanOfFolderNodesMenu_Click(object sender, EventArgs e)
        {
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            var treeNodes = new List<TreeNode>(TreeNodeUtils.GetChildNodes(node));
            this.CreateYuan(treeNodes, node2 =>
            {
                this.ReOpenNode(node2, InfoCellFileType.Table);
            });
        }

        //创建原始记录表(同级节点)
        private void CreateYuanOfSameLevelMenu_Click(object sender, EventArgs e)
        {
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            if (node.Parent == null)
            {
                return;
            }

            var treeNodes = node.Parent.Nodes.Mapping(m => (TreeNode)m);
            this.CreateYuan(treeNodes, node2 =>
            {
                this.ReOpenNode(node2, InfoCellFileType.Table);
            });
        }

        //删除原始记录表(下级节点)
        private void DeleteYuanOfFolderNodesMenu_Click(object sender, EventArgs e)
        {
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            var treeNodes = new List<TreeNode>(TreeNodeUtils.GetChildNodes(node));
            this.ClearYuan(treeNodes, node2 =>
            {
                this.ReOpenNode(node2, InfoCellFileType.Table);
            }, true);
        }

        private void OutputExcelMenuItem_Click(object sender, EventArgs e)
        {
            // Excel export is allowed only when the station state permits it; otherwise the click
            // does nothing.
            var state = this._commandSender.SendAndGetResult(new GetStationStateCommand(), (GetStationStateCommand m) => m.ReturnState);
            if (!state.AllowExportExcel)
            {
                return;
            }
            this._commandSender.Send(new WelvoZo.Commands.CenterForms.Cells.ShowExportExcelCommand());
        }

        private void OutputPdfMenuItem_Click(object sender, EventArgs e)
        {
            // PDF export is sent without the station state check used for Excel.
            this._commandSender.Send(new WelvoZo.Commands.CenterForms.Cells.ShowExportPdfCommand());
        }
        #endregion

        private void AddLiToSpaceMenu_Click(object sender, EventArgs e)
        {
            var treeNodes = this.WbsTreeView.SelectedNodes;
            // An empty or null selection raises a BizException with a message asking the user to
            // select nodes.
            if (!(treeNodes?.Count > 0))
            {
                throw new SyroRex.Exceptions.BizException("请选择节点");
            }
            // The open cell is saved first so that the infos loaded below reflect any pending
            // edits.
            this._commandSender.Send(new WelvoZo.Commands.CenterForms.SaveCellIfOpenCommand());
            var list = new List<InfoModel>();
            foreach (var treeNode in treeNodes)
            {
                // Nodes that are not WBS nodes, or that have no InfoId, are skipped. The list
                // passed on can therefore be empty even when nodes are selected.
                if (treeNode.Tag is WbsModel)
                {
                    var wbsModel = (WbsModel)treeNode.Tag;
                    if (wbsModel.InfoId.HasValue)
                    {
                        var info = this._commandSender.SendAndGetResult(new GetInfoCommand() { InfoId = wbsModel.InfoId.Value }, m => m.ReturnInfo);

                        list.Add(info);
                    }
                }
            }

            this.AddSpaceLi(list);
        }

        private void WbsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every node is removed from the tree as soon as the form starts closing; the close
            // itself is not cancelled here.
            this.WbsTreeView.Nodes.Clear();
        }
    }
}
