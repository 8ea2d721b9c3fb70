/*
 * Drives the context menu and toolbar of the WBS tree, and every step goes through
 * `_commandSender` commands rather than direct data access. `CreateWbsInfo` works out ordering
 * numbers, fills a shared cell object from caller-supplied byte data and persists the new node.
 * `NodeMenu_Opening` and `NodeMenu_Closed` work as a pair: opening disables every item and
 * re-enables only what suits the selected node, the project's permissions and the clipboard lists
 * `_copyedWbsNodeIds` and `_cutedWbsNodeIds`. Closing turns the top-level items back on. Most
 * handlers need `_currentUnitProject` to be set and act on `WbsTreeView.CurrentNode`.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using SyroRex.Extensions;
using SyroRex.Bus;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.Dialogs;

using AxCELL50LibU;
using NortaNia;
using WelvoZo.Forms.Common;
using GarroRa.Commands;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Stations;
using GarroRa.Commands2.WbsForms;
using GarroRa.Events;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Forms.Default;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using GarroRa.Utils;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands.Apis.SpaceSelfExample;
using GarroRa.Events2.SpaceExamples;
using GarroRa.Events2.Commons;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using CreateInfoCommand = GarroRa.Commands2.WbsForms.CreateInfoCommand;

namespace GarroRa.Forms2
{
    public partial class WbsForm:Form,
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
        /// <summary>
        /// Creates one info node under `toWbsNodeId` (null means the top level) and returns the
        /// stored `WbsModel`. With no `sortNo`, it takes the highest `SortNo` among the existing
        /// children of that parent plus one. The serial number is always the highest `SerialNumber`
        /// among infos built from the same template node, matched on both `mbNodeId` and
        /// `officialMb`, plus one. For example, if that template already has serials 1, 2 and 4,
        /// the new info gets 5. The three byte-data functions feed the main, bao-yan and yuan-shi
        /// cell content.
        /// </summary>
        private GarroRa.Models.Wbs.WbsModel CreateWbsInfo(long mbNodeId,bool officialMb,long? toWbsNodeId,string partName, CreateInfoSetting createInfoSetting,
            XFunc<byte[]> getTableCellDataFunc, XFunc<byte[]> getYuanShiCellDataFunc , XFunc<byte[]> getBaoYanTableCellDataFunc, int? sortNo = null)
        {
            // One cell instance is shared by all three content callbacks below, so each callback
            // overwrites what the previous one loaded. The `finally` block releases it whether
            // creation succeeds or throws.
            var cell = CellUtils.GetCell(null);
            try
            {
                int sortNoValue;
                if(sortNo != null)
                {
                    sortNoValue=sortNo.Value;
                }
                else
                {
                    // Example: if the siblings under `toWbsNodeId` have `SortNo` 1, 2 and 5, the
                    // new node gets 6. Only direct children of that parent are compared, not the
                    // whole tree.
                    sortNoValue = _commandSender.SendAndGetResult<List<WbsModel>, GetOrLoadWbsCommand>(
                        new GetOrLoadWbsCommand() { UnitProjectId = _currentUnitProject.Id }, m => m.ReturnList
                        ).XFindAll(m=>m.ParentId==toWbsNodeId).XMax(m=>m.SortNo)+1;
                }

                // Looks up the template node by id plus the official flag, because the same id is
                // looked up separately for official and non-official templates.
                var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                   new GetUniteMbNodeCommand()
                   {
                       MbNodeId = mbNodeId,
                       OfficialMb = officialMb
                   }, m => m.ReturnInfo);

                var serialNumber = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                    new GetOrLoadInfosCommand { UnitProjectId = _currentUnitProject.Id }, m => m.ReturnInfos).
                    XFindAll(m => m.MbNodeId == mbNodeId && m.OfficialMb == officialMb).XMax(m => m.SerialNumber) + 1;

                // `HandleCellForCreate` receives the numbers it needs along with three cell
                // factories, and its result carries the three cell data blobs used by the create
                // command. The project-info filling, refresh, resource-table copy and
                // random-filling options are passed straight through from `createInfoSetting`.
                var createInfoDataModel = InfoCellUtils.HandleCellForCreate(_commandSender, _currentUnitProject.Id, mbNodeId, officialMb,partName, sortNoValue, serialNumber,
                    () =>
                    {
                        // The main table data has no null guard here, unlike the other two
                        // sources, so `getTableCellDataFunc` is required.
                        // `YunnNanMaterialNoProcess` runs after every content load with the same
                        // sort number.
                        var data = getTableCellDataFunc();
                        CellUtils.SetContent(cell, data);
 
                        BizUtils.YunnNanMaterialNoProcess(cell, sortNoValue);

                        return cell;
                    },
                    () =>
                    {
                        // A null return tells the caller there is no bao-yan table to create. It
                        // happens when copying is switched off, when no data function was given,
                        // or when the function returns null.
                        if (!createInfoSetting.CopyBaoYan)
                        {
                            return null;
                        }
                        var data = getBaoYanTableCellDataFunc?.Invoke();
                        if (data == null)
                        {
                            return null;
                        }
                        CellUtils.SetContent(cell, data);
 
                        BizUtils.YunnNanMaterialNoProcess(cell, sortNoValue);

                        return cell;
                    },
                    () =>
                    {
                        // Same null-return rules as the bao-yan callback, but driven by
                        // `CopyYuanShi` and `getYuanShiCellDataFunc`.
                        if (!createInfoSetting.CopyYuanShi)
                        {
                            return null;
                        }
                        var data = getYuanShiCellDataFunc?.Invoke();
                        if (data == null)
                        {
                            return null;
                        }
                        CellUtils.SetContent(cell, data);
 
                        BizUtils.YunnNanMaterialNoProcess(cell, sortNoValue);

                        return cell;
                    }, createInfoSetting.FillAllProjectInfo, createInfoSetting.IsRefresh, createInfoSetting.IsCopyResourceTable,createInfoSetting.RandomFillingRangeType);

                // Persists the node with the same sort and serial numbers that were used while
                // preparing the cells, so the stored record and the cell content agree.
                var infoDataNode = _commandSender.SendAndGetResult<WbsModel, GarroRa.Commands2.InfoDatas.CreateWbsInfoCommand>(
                    new GarroRa.Commands2.InfoDatas.CreateWbsInfoCommand()
                    {
                        UnitProjectId = _currentUnitProject.Id,
                        Title = partName,
                        MbNodeId = mbNodeId,
                        OfficialMb = officialMb,
                        SortNo = sortNoValue,
                        SerialNumber = serialNumber,
                        ParentWbsNodeId = toWbsNodeId,
                        TableCellData = createInfoDataModel.TableCellData,
                        YuanShiCellData = createInfoDataModel.YuanShiCellData,
                        BaoYanCellData = createInfoDataModel.BaoYanCellData,
                    }, m => m.ReturnWbs
                );
                return infoDataNode;
            }
            finally
            {
                CellUtils.Release(cell);
            }
        }

        /// <summary>
        /// Shows the unit project picker modally on the UI thread, loading the page address through
        /// a command. The selection callback first records the chosen project's edit and design
        /// permissions, then makes it the current project. So whatever reacts to the switch can
        /// already see the updated permissions.
        /// </summary>
        private void ShowChangeUnitProject()
        {
            this.Invoke(() =>
            {
                var url = _commandSender.SendAndGetResult<string, GetUnitProjectsPageCommand>(
                    new GetUnitProjectsPageCommand(), m => m.ReturnUrl
                    );
                using (var form = new UnitProjectSelectForm(_webViewFactory, _commandSender, url, p =>
                   {
                       _commandSender.Send(new UpdateUnitProjectPermissionCommand()
                       {
                           UnitProjectId = p.Id,
                           AllowEdit = p.AllowEdit,
                           AllowDesign = p.AllowDesign
                       });
                       _commandSender.Send(new SetCurrentUnitProjectCommand
                       {
                           Id = p.Id,
                           Name = p.Name
                       });
                   }
                   ))
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                    form.ShowDialog(this);
                }
            });
        }

        /// <summary>
        /// Uploads a space example for each given info inside a loading dialog, and returns at once
        /// when the list is null or empty. It first waits until the file count reported by
        /// `GetFileCountCommand` reaches zero, then sends one `AddSpaceSelfExampleCommand` per
        /// info, in list order.
        /// </summary>
        private void AddSpaceLi(List<InfoModel> infos)
        {
            if((infos?.Count ?? 0) <= 0)
                return;

            LoadingTaskForm.Start("上传空间示例...", false,
                (progressReport, checkCancel, form) =>
                {
                    int fileCount = 0;
                    // The do-while sleeps before its first check, so there is always at least a
                    // one-second delay. The loop keeps polling for as long as the count stays
                    // above zero.
                    do
                    {
                        System.Threading.Thread.Sleep(1000);
                        fileCount = _commandSender.SendAndGetResult<int, GetFileCountCommand>(
                        new GetFileCountCommand(),
                        m => m.ReturnAmount);
                    } while (fileCount > 0);

                    int i = 0;
                    int n = infos.Count;

                    try
                    {
                        foreach (var info in infos)
                        {
                            var command = _commandSender.SendAndGetResult<SpaceSelfExampleModel, AddSpaceSelfExampleCommand>(
                                new AddSpaceSelfExampleCommand()
                                {
                                    InfoId = info.Id,
                                },
                                m => m.ReturnExample);

                            i++;
                            // Progress reads as done/total; with five infos, the second upload
                            // reports (2/5).
                            progressReport($"上传空间示例({i}/{n})");

                        }
                    }
                    finally
                    {
                        // A `ChangeEvent` is published when at least one upload went through, even
                        // if a later one threw. No event is published when the first upload fails.
                        if (i > 0)
                        {
                            _eventPublisher.Publish(new ChangeEvent { DateTime = DateTime.Now });
                        }
                    }
                },
                form => { },
                null,
                null,
                _log,
                300
                );
        }
        /// <summary>
        /// Sets the export menu visibility: PDF always, Excel by station state and the submit items
        /// by `_infoSubmitEnabled`. It also disables every toolbar item except
        /// `OpenUnitProjectButton`. If a unit project is already current, it is opened through
        /// `ThreadUtils.Execute`.
        /// </summary>
        private void WbsForm_Shown(object sender, EventArgs e)
        {
            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(
                new GetPermissionCommand(),
                m => m.ReturnPermission);

            var state = _commandSender.SendAndGetResult<GetStationStateCommand.StateModel, GetStationStateCommand>(
                new GetStationStateCommand(),
                m => m.ReturnState);
            OutputPdfMenuItem.Visible = true;
            OutputExcelMenuItem.Visible = state.AllowExportExcel;
            InfoSubmitSignMenuItem.Visible = _infoSubmitEnabled;
            InfoSubmitFileMenuItem.Visible = _infoSubmitEnabled;
            WbsTreeView.Dock = DockStyle.Fill;

            foreach (ToolStripItem item in WbsTool.Items)
            {
                if (item != OpenUnitProjectButton)
                {
                    item.Enabled = false;
                }
            }

            if (_currentUnitProject != null)
            {
                ThreadUtils.Execute(this, () =>
                 {
                     OpenUnitProject(_currentUnitProject);
                 });
            }
        }

        private void ReloadButton_Click(object sender, EventArgs e)
        {
            ReloadNodes(true);
        }

        /// <summary>
        /// Throws `UnOpenUnitProjectException` when no unit project is open. For a read-only unit
        /// project the menu is cancelled. Otherwise it needs a current node with a non-null `Tag`,
        /// and it enables items according to whether that tag is the project root, a folder or an
        /// info node.
        /// </summary>
        private void NodeMenu_Opening(object sender, CancelEventArgs e)
        {
            if (_currentUnitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(
                new GetPermissionCommand(),
                m => m.ReturnPermission);

            // Read-only is a per-project permission, separate from the global `permission`, which
            // only decides whether managers see the space-example item.
            var unitProjectPermission = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(
               new GetUnitProjectPermissionCommand()
               {
                   UnitProjectId = _currentUnitProject.Id
               },
               m => m.ReturnPermission);

            if (unitProjectPermission.ReadOnly)
            {
                if (e != null)
                {
                    e.Cancel = true;
                }
            }
            else
            {
                var node = WbsTreeView.CurrentNode;
                if (node == null || node.Tag == null)
                {
                    e.Cancel = true;
                }
                else
                {
                    // Resets the menu to all-disabled, then re-enables by case.
                    // `ChangeUnitProjectMenuItem` and the `MoreMenuItem` and `OutputMenuItem`
                    // parents stay usable, while every child of those two submenus starts
                    // disabled.
                    foreach (ToolStripItem item in NodeMenu.Items)
                    {
                        item.Enabled = false;
                    }
                    ChangeUnitProjectMenuItem.Enabled = true;
                    MoreMenuItem.Enabled = true;
                    foreach (ToolStripItem item in MoreMenuItem.DropDownItems)
                    {
                        item.Enabled = false;
                    }

                    OutputMenuItem.Enabled = true;
                    foreach (ToolStripItem item in OutputMenuItem.DropDownItems)
                    {
                        item.Enabled = false;
                    }


                    // The project root acts like a folder for adding, pasting and folder-wide
                    // bao-yan/yuan-shi work. Delete, rename, copy and cut are not enabled for it.
                    if (node.Tag is UnitProjectModel)
                    {
                        AddFoldersMenu.Enabled = true;
                        // Paste is enabled when either clipboard list has entries. A null list
                        // counts as empty, because `null?.Count > 0` is false.
                        PasteMenuItem.Enabled = _copyedWbsNodeIds?.Count > 0 || _cutedWbsNodeIds?.Count > 0;

                        CreateBaoYanOfFolderNodesMenu.Enabled = true;
                        DeleteBaoYanOfFolderNodesMenu.Enabled = true;

                        CreateYuanOfFolderNodesMenu.Enabled = true;
                        DeleteYuanOfFolderNodesMenu.Enabled = true;

                        CreateBaoYanOfFolderNodesMenu.Visible = true;
                        DeleteBaoYanOfFolderNodesMenu.Visible = true;
                        CreateYuanOfFolderNodesMenu.Visible = true;
                        DeleteYuanOfFolderNodesMenu.Visible = true;

                        DeleteBaoMenuItem.Visible = false;
                        DeleteYuanMenuItem.Visible = false;
                        CreateBaoYanOfSameLevelMenu.Visible = false;
                        CreateYuanOfSameLevelMenu.Visible = false;
                    }
                    else if (node.Tag is WbsModel)
                    {
                        var info = (WbsModel)node.Tag;

                        DeleteMenu.Enabled = true;
                        RenameMenu.Enabled = true;
                        CopyMenuItem.Enabled = true;
                        CutMenuItem.Enabled = true;

                        if (info.IsFolder)
                        {
                            AddFoldersMenu.Enabled = true;
                            PasteMenuItem.Enabled = _copyedWbsNodeIds?.Count > 0 || _cutedWbsNodeIds?.Count > 0;
                            // Whether a folder allows quick copy is decided by
                            // `CheckCanQuickyCopy`, not by a template type as it is for info
                            // nodes.
                            QuickyCopyMenuItem.Enabled = CheckCanQuickyCopy(node);

                            CreateBaoYanOfFolderNodesMenu.Enabled = true;
                            DeleteBaoYanOfFolderNodesMenu.Enabled = true;

                            CreateYuanOfFolderNodesMenu.Enabled = true;
                            DeleteYuanOfFolderNodesMenu.Enabled = true;

                            CreateBaoYanOfFolderNodesMenu.Visible = true;
                            DeleteBaoYanOfFolderNodesMenu.Visible = true;
                            CreateYuanOfFolderNodesMenu.Visible = true;
                            DeleteYuanOfFolderNodesMenu.Visible = true;

                            DeleteBaoMenuItem.Visible = false;
                            DeleteYuanMenuItem.Visible = false;
                            CreateBaoYanOfSameLevelMenu.Visible = false;
                            CreateYuanOfSameLevelMenu.Visible = false;
                        }
                        else
                        {
                            // For an info node the folder-wide items are hidden and the per-node
                            // items are shown.
                            CreateBaoYanOfFolderNodesMenu.Visible = false;
                            DeleteBaoYanOfFolderNodesMenu.Visible = false;
                            CreateYuanOfFolderNodesMenu.Visible = false;
                            DeleteYuanOfFolderNodesMenu.Visible = false;

                            OutputPdfMenuItem.Enabled = true;
                            OutputExcelMenuItem.Enabled = true;

                            // `InfoId.Value` requires every non-folder node to carry an info id; a
                            // null id throws `InvalidOperationException` here.
                            var infoModel = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                                new GetInfoCommand
                                {
                                    InfoId = info.InfoId.Value
                                },
                                m => m.ReturnInfo);
                            // When the info record is missing, the template-dependent items, the
                            // same-level create items, the bao/yuan delete items and the submit
                            // items stay disabled. Create bao-yan and the export items are still
                            // enabled.
                            if (infoModel != null)
                            {
                                var mb = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                               new GetUniteMbNodeCommand()
                               {
                                   MbNodeId = infoModel.MbNodeId,
                                   OfficialMb = infoModel.OfficialMb
                               },
                               m => m.ReturnInfo);
                                // A null template gives false for all three checks. Yuan-shi
                                // creation needs type `Jian`, and quick copy accepts `Jian` or
                                // `Shi`.
                                CreateYuanShiMenu.Enabled = mb?.NodeType == MbNodeType.Jian;
                                CollectionMenu.Enabled = MbNodeUtils.IsStaticTable(mb?.NodeType);
                                QuickyCopyMenuItem.Enabled = mb?.NodeType == MbNodeType.Jian || mb?.NodeType == MbNodeType.Shi;

                                DeleteBaoMenuItem.Enabled = true;
                                DeleteYuanMenuItem.Enabled = true;

                                CreateBaoYanOfSameLevelMenu.Enabled = true;
                                CreateYuanOfSameLevelMenu.Enabled = true;

                                CreateBaoYanOfSameLevelMenu.Visible = true;
                                CreateYuanOfSameLevelMenu.Visible = true;

                                DeleteBaoMenuItem.Visible = true;
                                DeleteYuanMenuItem.Visible = true;

                                AddLiToSpaceMenu.Enabled = true;
                                // The item is always enabled but shown only to managers.
                                AddLiToSpaceMenu.Visible = permission.IsManager;

                                InfoSubmitFileMenuItem.Enabled = true;
                                InfoSubmitSignMenuItem.Enabled = true;
                            }

                            CreateBaoYanMenu.Enabled = true;

                            OutputExcelMenuItem.Enabled = true;
                            OutputMenuItem.Enabled = true;
                        }
                    }
                    else
                    {
                        // Any other `Tag` type is treated as an error rather than silently showing
                        // an empty menu.
                        throw new Exception("节点数据类型超出范围");
                    }
                }
            }
        }

        /// <summary>
        /// Only top-level items are re-enabled. Children of the More and Output submenus keep their
        /// disabled state until the next opening resets them.
        /// </summary>
        private void NodeMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            foreach (ToolStripItem item in NodeMenu.Items)
            {
                item.Enabled = true;
            }
        }

        /// <summary>
        /// Creates several folders at once under the current node, which must be the project root
        /// or a folder. The dialog's validator rejects empty input, and blank lines are dropped. A
        /// cancelled dialog or a list that is empty after filtering ends the handler before
        /// anything is sent.
        /// </summary>
        private void AddFoldersMenu_Click(object sender, EventArgs e)
        {
            var toNode = WbsTreeView.CurrentNode;
            if (toNode == null)
            {
                return;
            }

            var folderNames = this.Invoke(() =>
            {
                using (var form = new MultipleTextForm(texts =>
                {
                    if (texts == null || texts.Length < 1)
                    {
                        throw new BizException("请输入目录名称");
                    }
                }))
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.Text = "新建目录";
                    if (form.ShowDialog(this) != DialogResult.OK)
                        return null;

                    return form.InputTexts.XFindAll(m => !string.IsNullOrEmpty(m));
                }
            });

            if ((folderNames?.Count ?? 0) <= 0)
            {
                return;
            }

            long? toNodeId;

            if (toNode.Tag is UnitProjectModel)
            {
                toNodeId = null;
            }
            else if (toNode.Tag is WbsModel)
            {
                var info = (WbsModel)toNode.Tag;
                if (!info.IsFolder)
                {
                    // An info node cannot hold folders. Reaching this branch means the menu was
                    // triggered without the enabling rules of `NodeMenu_Opening`.
                    throw new InvalidOperationException();
                }
                toNodeId = info.Id;
            }
            else
            {
                throw new ArgumentOutOfRangeException("Tag");
            }
            ProgressTaskForm.Start("新建目录", false, (progressReport, checkCancel, f) =>
            {
                progressReport(-1, "");
                
                var n = folderNames.Count;
                // All folders are created in one command, which runs inside the progress task.
                // Tree changes are then marshalled back to the UI thread through `this.Invoke`.
                var newNodes = this._commandSender.SendAndGetResult<List<WbsModel>, CreateWbsFoldersCommand>(
                            new CreateWbsFoldersCommand
                            {
                                ParentNodeId = toNodeId,
                                Names = folderNames,
                                UnitProjectId = _currentUnitProject.Id
                            }, m => m.ReturnList
                            );

                this.Invoke(() =>
                {
                    foreach (var newNode in newNodes)
                    {
                        CreateWbsTreeNode(newNode).AddTo(toNode);
                    }
                    // Expands the target only if it is collapsed, then makes its last child
                    // current.
                    if (!toNode.IsExpanded)
                    {
                        toNode.Expand();
                    }
                    WbsTreeView.SetCurrentNode(toNode.Nodes[toNode.Nodes.Count - 1], true);
                });
                progressReport(100, "");
            }, f =>
            {

            },
            null, null, _log, 500);
        }

        /// <summary>
        /// Asks for confirmation first, then shows the center page and deletes every selected node,
        /// not just the current one.
        /// </summary>
        private void DeleteMenu_Click(object sender, EventArgs e)
        {
            if (MessageBoxDialog.Show(this, "确定要删除选中的节点?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) != DialogResult.OK)
            {
                return;
            }

            ShowCenterPage();

            DeleteNodes(WbsTreeView.SelectedNodes);
        }

        private void RenameMenu_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new ShowCurrentNodePropertyEditCommand());
        }

        private void ExpandButton_Click(object sender, EventArgs e)
        {
            WbsTreeView?.CurrentNode?.ExpandAll();
        }

        private void CollapseButton_Click(object sender, EventArgs e)
        {
            WbsTreeView?.CurrentNode?.Collapse();
        }

        /// <summary>
        /// The project root and the first sibling cannot move up. `CurrentNode` is used without a
        /// null check.
        /// </summary>
        private void UpButton_Click(object sender, EventArgs e)
        {
            var treeNode = WbsTreeView.CurrentNode;
            if (!(treeNode.Tag is WbsModel))
            {
                return;
            }

            if (treeNode.PrevNode == null)
            {
                return;
            }

            MoveUpWbsNode(treeNode);
        }

        /// <summary>
        /// Moving down is done by moving the next sibling up. With siblings A, B, C and B selected,
        /// C moves up, which gives A, C, B.
        /// </summary>
        private void DownButton_Click(object sender, EventArgs e)
        {
            var treeNode = WbsTreeView.CurrentNode;
            if (!(treeNode.Tag is WbsModel))
            {
                return;
            }

            if (treeNode.NextNode == null)
            {
                return;
            }

            MoveUpWbsNode(treeNode.NextNode);
        }

        /// <summary>
        /// Moves the node out to its grandparent. A node whose parent is the tree's top node has no
        /// grandparent, so it stays where it is.
        /// </summary>
        private void LeftButton_Click(object sender, EventArgs e)
        {
            var treeNode = WbsTreeView.CurrentNode;
            if (!(treeNode.Tag is WbsModel))
            {
                return;
            }

            if (treeNode.Parent.Parent == null)
            {
                return;
            }

            MoveToNode(treeNode, treeNode.Parent.Parent);
        }

        /// <summary>
        /// Moves the node into its previous sibling, so the first child of a parent cannot move
        /// right.
        /// </summary>
        private void RightButton_Click(object sender, EventArgs e)
        {
            var treeNode = WbsTreeView.CurrentNode;
            if (!(treeNode.Tag is WbsModel))
            {
                return;
            }

            if (treeNode.PrevNode == null)
            {
                return;
            }

            MoveToNode(treeNode, treeNode.PrevNode);
        }
    }
}
