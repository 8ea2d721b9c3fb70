/*
 * Builds the info tree's right-click menu and runs the actions it offers. InfoMenu_Opening runs
 * before the menu shows. It checks the unit project's permission and the current node's type, then
 * rebuilds the dynamic submenus each time: move to folder, copy to another unit project, and table
 * handlers. The click handlers collect the selected or sibling info nodes and sort them. They then
 * pass the nodes to CreateYuan, ClearYuan or RenumberNodes, or process hidden-engineering cells
 * directly. All cell data is read and saved through _commandSender commands. Table handler types
 * are found by reflection once, cached in _tableHandlerTypes, and a fresh instance is created on
 * each click.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using BraroRia;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Packages;
using GarroRa.Commands2.Projects;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Utils;
using SyveNor;
using NortaNia;
using InfoCellFileType = GarroRa.Models.InfoCellFileType;

#endregion

namespace GarroRa.Forms
{
    public partial class UnitProjectForm : Form,
        ICommandHandler<ShowAddTableCommand>,
        ICommandHandler<ShowAddPackageCommand>,
        ICommandHandler<ShowUnitProjectSelectCommand>,
        ICommandHandler<ReloadDataCommand>,
        ICommandHandler<ShowBuildBaoYanCommand>,
        ICommandHandler<ShowBuildYuanShiCommand>,
        ICommandHandler<ShowBuildCollectionCommand>,
        ICommandHandler<TurnViewModeCommand>,
        ICommandHandler<GetInfoMbNodeIdsCommand>,
        ICommandHandler<GetInfoTablePackageIdsCommand>,
        ICommandHandler<PrintCommand>,
        ICommandHandler<GetMbUsedCountCommand>,
        ICommandHandler<GetTablePackageUsedCountCommand>,
        ICommandHandler<RefreshDataCommand>,
        ICommandHandler<ExportCommand>,
        ICommandHandler<RefreshAllTableCommand>,
        ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        ICommandHandler<FastAddTableCommand>,
        ICommandHandler<FastAddPackageCommand>,
        ICommandHandler<ExportSummaryCommand>,
        ICommandHandler<GetInfoModelCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<GetCurrentViewModeCommand>,
        ICommandHandler<QueryInfoPackageCommand>,
        ICommandHandler<RefreshInfoNodeCommand>,
        ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        IEventHandler<ChangeUnitProjectEvent>,
        IEventHandler<ChangeMbNodeEvent>,
        IEventHandler<ChangePackageNodeEvent>,
        IEventHandler<OpenUnitProjectEvent>,
        IEventHandler<RefreshDataEvent>,
        IEventHandler<UpdateInfoStateEvent>
    {
        // Regenerates each selected node's hidden-engineering cell from its table cell. Every node
        // lands in exactly one counter. It is skipped when its tag is not an InfoModel, either
        // cell's data is null, or the table has no config. It fails on any exception and succeeds
        // once the rebuilt cell is saved. Example: 3 saved, 1 folder, 1 throwing gives a warning
        // showing 3, 1 and 1.
        private void HiddenEngineeringRefreshMenuItem_Click(object sender, EventArgs e)
        {
            var selected = GetSelectedInfoNodesForHiddenEngineering();
            if (selected.Count == 0) return;

            // Sent once before the loop, so every read below happens after this command has run.
            _commandSender.Send(new SaveCellIfOpenCommand());

            var successCount = 0;
            var skipCount = 0;
            var failCount = 0;
            foreach (var node in selected)
            {
                var info = node.Tag as InfoModel;
                if (info == null)
                {
                    skipCount++;
                    continue;
                }

                try
                {
                    // Both cells are fetched by the same command, differing only in CellFileType.
                    // The selector pulls the byte array out of the command after it is handled.
                    var tableData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand
                    {
                        InfoId = info.Id,
                        CellFileType = InfoCellFileType.Table
                    }, m => m.ReturnCellData);
                    var heData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand
                    {
                        InfoId = info.Id,
                        CellFileType = InfoCellFileType.HiddenEngineering
                    }, m => m.ReturnCellData);
                    // A missing cell of either type skips the node without touching the other
                    // cell.
                    if (tableData == null || heData == null)
                    {
                        skipCount++;
                        continue;
                    }

                    // Both cells must be released. The finally below also runs when the
                    // null-config branch leaves through continue, so skipped nodes still release
                    // them.
                    var tableCell = CellUtils.GetCell(tableData);
                    var heCell = CellUtils.GetCell(heData);
                    try
                    {
                        // The config is derived from the table cell alone. A null config counts as
                        // a skip and leaves the stored hidden-engineering data unchanged.
                        var config = BraroRia.HiddenEngineering.HiddenEngineeringConfigUtils.Get(tableCell);
                        if (config == null)
                        {
                            skipCount++;
                            continue;
                        }

                        // Data is read from the table according to the config and then rendered
                        // into heCell in place. heCell's content is what gets saved below.
                        var heDataModel = BraroRia.HiddenEngineering.HiddenEngineeringDataReader.Read(tableCell, config);
                        BraroRia.HiddenEngineering.HiddenEngineeringRenderer.Render(heCell, heDataModel);

                        _commandSender.Send(new SaveFileDataCommand
                        {
                            InfoId = info.Id,
                            FileData = CellUtils.GetContent(heCell),
                            CellFileType = InfoCellFileType.HiddenEngineering
                        });
                        // Success is counted only after the save command returns without throwing.
                        successCount++;
                    }
                    finally
                    {
                        CellUtils.Release(heCell);
                        CellUtils.Release(tableCell);
                    }

                    // Reached only on the success path, because every skip continues earlier. It
                    // runs after both cells are released and reopens the node on its
                    // hidden-engineering view.
                    ReOpenInfoNode(node, InfoCellFileType.HiddenEngineering);
                }
                catch (Exception ex)
                {
                    failCount++;
                    // Each node's exception is logged and the loop moves on, so one bad table does
                    // not stop the rest.
                    _log.Error("刷新隐蔽工程失败", ex);
                }
            }

            // Any failure gives a warning with all three counts. With no failures and no
            // successes, an information message is shown. When some succeed and none fail, no box
            // is shown at all.
            if (failCount > 0)
            {
                MessageBox.Show(this,
                    string.Format("已刷新 {0} 个表格，跳过 {1} 个表格，失败 {2} 个表格。", successCount, skipCount, failCount),
                    "刷新隐蔽工程", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (successCount == 0)
            {
                MessageBox.Show(this,
                    "选中的表格没有已生成的隐蔽工程，无法刷新。", "刷新隐蔽工程",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // Deletes the stored hidden-engineering cell of each selected info node after a Yes
        // confirmation. Non-info nodes are passed over silently. Each cleared node is reopened on
        // its Table view, since its hidden-engineering data has just been removed.
        private void HiddenEngineeringClearMenuItem_Click(object sender, EventArgs e)
        {
            var selected = GetSelectedInfoNodesForHiddenEngineering();
            if (selected.Count == 0) return;

            if (MessageBox.Show(this, "确定清除选中表格的隐蔽工程吗？", "确认",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            foreach (var node in selected)
            {
                var info = node.Tag as InfoModel;
                if (info == null) continue;

                _commandSender.Send(new RemoveInfoCellDataCommand
                {
                    InfoId = info.Id,
                    CellFileType = InfoCellFileType.HiddenEngineering
                });
                ReOpenInfoNode(node, InfoCellFileType.Table);
            }
        }

        #region 局部方法

        // Folders in the selection are dropped and the rest are sorted before CreateYuan. Its
        // callback reopens each processed node on the Table view.
        private void InfoMenuYuanSelectedNodes_Click(object sender, EventArgs e)
        {
            var list = new List<TreeNode>();
            foreach (TreeNode node in InfoTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel)
                {
                    list.Add(node);
                }
            }

            SortInfoTreeNode(list);

            CreateYuan(list, node =>
            {
                ReOpenInfoNode(node, InfoCellFileType.Table);
            });
        }

        // Works like the selected-nodes version but takes every info node beside the current one.
        // When the current node is top level, all root info nodes are used. It does nothing while
        // HasTask() is true or the tree is empty; a null Nodes collection makes the
        // null-conditional check false.
        private void InfoMenuYuanSameLevelNodes_Click(object sender, EventArgs e)
        {
            if (HasTask() || !(InfoTreeView.Nodes?.Count > 0))
            {
                return;
            }

            var list = new List<TreeNode>();
            if (InfoTreeView.CurrentNode.Parent != null)
            {
                foreach (TreeNode node in InfoTreeView.CurrentNode.Parent.Nodes)
                {
                    if (node.Tag is InfoModel)
                    {
                        list.Add(node);
                    }
                }
            }
            else
            {
                foreach (TreeNode node in InfoTreeView.Nodes)
                {
                    if (node.Tag is InfoModel)
                    {
                        list.Add(node);
                    }
                }
            }

            SortInfoTreeNode(list);

            CreateYuan(list, node =>
            {
                ReOpenInfoNode(node, InfoCellFileType.Table);
            });
        }

        // Same filtering and sorting as creation, but the nodes go to ClearYuan. Its callback is
        // wrapped in Invoke so tree updates run on the UI thread.
        private void InfoDeleteYuanMenuItem_Click(object sender, EventArgs e)
        {
            var list = new List<TreeNode>();
            foreach (TreeNode node in InfoTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel)
                {
                    list.Add(node);
                }
            }
            SortInfoTreeNode(list);

            ClearYuan(list, node =>
            {
                this.Invoke(() =>
                {
                    // The node is looked up by Name across the whole tree (searchAllChildren
                    // true). It is reselected only if it still exists, so a node removed meanwhile
                    // is ignored.
                    if (InfoTreeView.Nodes.Find(node.Name, true)?.Length > 0)
                    {
                        // Setting the current node to null first means the same node is set afresh
                        // even when it was already current.
                        if (InfoTreeView.CurrentNode == node)
                        {
                            InfoTreeView.SetCurrentNode(null);
                        }
                        InfoTreeView.SetCurrentNode(node);
                    }
                });
            });

        }

        // Sibling-level counterpart of the clear action. It uses the same guard and sibling
        // collection as InfoMenuYuanSameLevelNodes_Click and the same reselect callback as
        // InfoDeleteYuanMenuItem_Click.
        private void InfoDeleteSameLevelYuanMenuItem_Click(object sender, EventArgs e)
        {
            if (HasTask() || !(InfoTreeView.Nodes?.Count > 0))
            {
                return;
            }

            var list = new List<TreeNode>();
            if (InfoTreeView.CurrentNode.Parent != null)
            {
                foreach (TreeNode node in InfoTreeView.CurrentNode.Parent.Nodes)
                {
                    if (node.Tag is InfoModel)
                    {
                        list.Add(node);
                    }
                }
            }
            else
            {
                foreach (TreeNode node in InfoTreeView.Nodes)
                {
                    if (node.Tag is InfoModel)
                    {
                        list.Add(node);
                    }
                }
            }
            SortInfoTreeNode(list);

            ClearYuan(list, node =>
            {
                this.Invoke(() =>
                {
                    if (InfoTreeView.Nodes.Find(node.Name, true)?.Length > 0)
                    {
                        if (InfoTreeView.CurrentNode == node)
                        {
                            InfoTreeView.SetCurrentNode(null);
                        }
                        InfoTreeView.SetCurrentNode(node);
                    }
                });
            });
        }

        // Renumbers the current info node and every sibling after it, but none before it. Only the
        // current node's tag is checked; the following siblings are added whatever their tag.
        // Example: with five siblings and the third current, the list holds the third, fourth and
        // fifth nodes, passed with the chosen start number.
        private void InfoNumberMenuItem_Click(object sender, EventArgs e)
        {
            var currentNode = InfoTreeView.CurrentNode;
            if (currentNode == null || !(currentNode.Tag is InfoModel))
            {
                return;
            }

            var nodes = new List<TreeNode>();
            nodes.Add(currentNode);
            for (TreeNode node = currentNode.NextNode; node != null; node = node.NextNode)
            {
                nodes.Add(node);
            }

            int beginIndex;
            // The dialog opens with "1" as its default. The validator rejects input by throwing
            // BizException: non-integers and values of zero or less are refused.
            using (var dialog = new EditTextDialog("重新编号", "起始编号", "1", value =>
            {
                if (!int.TryParse(value, out var intValue))
                {
                    throw new BizException("请输入整数");
                }
                if (intValue <= 0)
                {
                    throw new BizException("编号不能小于等于0");
                }
            }))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    beginIndex = Convert.ToInt32(dialog.Content);
                }
                else
                {
                    // Cancelling the dialog returns before RenumberNodes, so no node is touched.
                    return;
                }
            }

            RenumberNodes(nodes, beginIndex);
        }

        #endregion

        // Decides the menu's contents each time it opens. With no unit project loaded it returns
        // without cancelling, so items keep their previous visibility. A read-only permission, or
        // a current node that is missing or has a null tag, cancels the menu. Otherwise every
        // type-specific item is hidden first and then re-enabled for a folder or an info node. The
        // null checks on e let the method be called without event args.
        private void InfoMenu_Opening(object sender, CancelEventArgs e)
        {
            if (_unitProject == null)
            {
                return;
            }

            #region 检查只读

            var permission = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(new GetUnitProjectPermissionCommand
            {
                UnitProjectId = _unitProject.Id,
            }, m => m.ReturnPermission);
            if (permission.ReadOnly)
            {
                if (e != null)
                {
                    e.Cancel = true;
                }
                return;
            }

            #endregion

            // The signature item is only ever hidden here, never shown, so its visibility
            // otherwise depends on how it was set elsewhere.
            if (!_signatureFormVisible)
            {
                InfoSignatureSettingMenuItem.Visible = false;
            }

            var node = InfoTreeView.CurrentNode;
            if (node == null || node.Tag == null)
            {
                if (e != null)
                {
                    e.Cancel = true;
                }
            }
            else
            {
                CreateTableMenu.Visible = false;
                CopyTableMenu.Visible = false;
                DeleteMenu.Visible = false;
                RenameMenu.Visible = false;
                BaoYanMenu.Visible = false;
                YuanShiMenu.Visible = false;
                HiddenEngineeringMenu.Visible = false;
                CollectionMenu.Visible = false;
                MoveInfoToolMenu.Visible = false;
                CopyToUnitProjectMenuItem.Visible = false;
                HandleMenu.Visible = false;
                // XML export follows the _structedExportEnabled flag for folders and info nodes
                // alike. PDF export is hidden here and shown only in the info branch.
                OutputXmlMenuItem.Visible = _structedExportEnabled;
                OutputPdfMenuItem.Visible = false;

                // The dropdown is cleared on every opening so handler items are not added twice.
                // Only the info branch refills it, so a folder shows an empty handler menu when
                // _cellSettingEnabled is true.
                HandleMenu.Visible = _cellSettingEnabled;
                HandleMenu.DropDownItems.Clear();
                if (node.Tag is FolderModel)
                {
                    CreateTableMenu.Visible = true;
                    DeleteMenu.Visible = true;
                    RenameMenu.Visible = true;
                    // The copy submenu is rebuilt from scratch and shown only when more than one
                    // unit project exists, because the current one is skipped. Example: three unit
                    // projects give two items.
                    CopyToUnitProjectMenuItem.DropDownItems.Clear();
                    CopyToUnitProjectMenuItem.Visible = false;
                    var unitProjects = _commandSender.SendAndGetResult<List<UnitProjectModel>, GetUnitProjectsCommand>(new GetUnitProjectsCommand(), m => m.ReturnUnitProjects);
                    if (unitProjects?.Count > 1)
                    {
                        CopyToUnitProjectMenuItem.Visible = true;
                        foreach (var unitProject in unitProjects)
                        {
                            if (unitProject.Id == _unitProject.Id)
                            {
                                continue;
                            }

                            var item = new ToolStripMenuItem();
                            item.Text = unitProject.Name;
                            // Each lambda captures that iteration's own unitProject (foreach
                            // variables are per-iteration since C# 5), so each item copies to its
                            // own target.
                            item.Click += (a, b) =>
                            {
                                CopySelectedInfoToUnitProject(unitProject.Id, unitProject.Name);
                            };
                            CopyToUnitProjectMenuItem.DropDownItems.Add(item);
                        }
                    }
                }
                else if (node.Tag is InfoModel)
                {
                    var info = (InfoModel)node.Tag;
                    // The template node is looked up by the info's MbNodeId and OfficialMb. mb may
                    // be null, and every use below guards with ?.
                    var mb = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand
                    {
                        MbNodeId = info.MbNodeId,
                        OfficialMb = info.OfficialMb
                    }, m => m.ReturnInfo);
                    CopyTableMenu.Visible = true;
                    DeleteMenu.Visible = true;
                    RenameMenu.Visible = true;
                    OutputPdfMenuItem.Visible = true;
                    BaoYanMenu.Visible = true;
                    // Yuan and hidden-engineering menus appear only for templates of type Jian. A
                    // null template hides both.
                    YuanShiMenu.Visible = mb?.NodeType == MbNodeType.Jian;
                    HiddenEngineeringMenu.Visible = mb?.NodeType == MbNodeType.Jian;
                    CollectionMenu.Visible = MbNodeUtils.IsStaticTable(mb?.NodeType);
                    MoveInfoToolMenu.DropDownItems.Clear();
                    MoveInfoToolMenu.Visible = false;
                    var folders = _commandSender.SendAndGetResult<List<FolderModel>, GetOrLoadFoldersCommand>(new GetOrLoadFoldersCommand
                    {
                        UnitProjectId = _unitProject.Id,
                    }, m => m.ReturnFolders);
                    // Keeps only the folders tied to the same template as the info. When mb is
                    // null, the comparison is against null instead.
                    var sameMbInfos = folders.FindAll(m => m.MbNodeId == mb?.Id);
                    // The move submenu is shown only when such folders exist. It then always
                    // starts with the root item, followed by the folders ordered by SortNo.
                    if (sameMbInfos.Count > 0)
                    {
                        MoveInfoToolMenu.Visible = true;
                        var rootItem = new ToolStripMenuItem();
                        rootItem.Text = "（根目录）";
                        rootItem.Click += (a, b) =>
                        {
                            // A null folder id is how a move to the root is requested.
                            MoveSelectedInfoToFolder(null);
                        };
                        MoveInfoToolMenu.DropDownItems.Add(rootItem);
                        foreach (var folder in sameMbInfos.OrderBy(m => m.SortNo, true))
                        {
                            var item = new ToolStripMenuItem();
                            item.Text = folder.Name;
                            item.Click += (a, b) =>
                            {
                                MoveSelectedInfoToFolder(folder.Id);
                            };
                            MoveInfoToolMenu.DropDownItems.Add(item);
                        }
                    }

                    CopyToUnitProjectMenuItem.DropDownItems.Clear();
                    CopyToUnitProjectMenuItem.Visible = false;
                    var unitProjects = _commandSender.SendAndGetResult<List<UnitProjectModel>, GetUnitProjectsCommand>(new GetUnitProjectsCommand(), m => m.ReturnUnitProjects);
                    if (unitProjects?.Count > 1)
                    {
                        CopyToUnitProjectMenuItem.Visible = true;
                        foreach (var unitProject in unitProjects)
                        {
                            if (unitProject.Id == _unitProject.Id)
                            {
                                continue;
                            }

                            var item = new ToolStripMenuItem();
                            item.Text = unitProject.Name;
                            item.Click += (a, b) =>
                            {
                                CopySelectedInfoToUnitProject(unitProject.Id, unitProject.Name);
                            };
                            CopyToUnitProjectMenuItem.DropDownItems.Add(item);
                        }
                    }

                    // Each handler item stores its Type in Tag. HandleTableMenu_Click casts it
                    // back to create the handler.
                    if (_cellSettingEnabled)
                    {
                        var tableHandlerTypes = GetTableHandlerTypes();
                        foreach (var kvp in tableHandlerTypes)
                        {
                            var item = new ToolStripMenuItem
                            {
                                Text = kvp.Key
                            };
                            item.Tag = kvp.Value;
                            item.Click += HandleTableMenu_Click;
                            HandleMenu.DropDownItems.Add(item);
                        }
                    }
                }
                else
                {
                    // Any tag other than FolderModel or InfoModel throws from the opening handler.
                    throw new Exception("节点数据类型超出范围");
                }
            }
        }

        // Creates a new handler from the clicked item's Type, which needs a public parameterless
        // constructor. The selected info nodes are captured before the background task starts.
        // Each table cell is loaded, passed to the handler with the info title and the template's
        // title and table number, then saved back as the Table file. Infos with null table data
        // are skipped.
        private void HandleTableMenu_Click(object sender, EventArgs e)
        {
            var menuItem = (ToolStripMenuItem)sender;
            var handlerType = (Type)menuItem.Tag;
            var handler = (ITableHandler)Activator.CreateInstance(handlerType);
            var infos = new List<InfoModel>();
            foreach (TreeNode node in InfoTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel)
                {
                    infos.Add((InfoModel)node.Tag);
                }
            }
            LoadingTaskForm.Start(
                "执行'" + handler.Name + "'",
                true,
                IsCancel =>
                {
                    int i = 0;
                    foreach (var info in infos)
                    {
                        var cell = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.Table
                        }, m => m.ReturnCellData);
                        if (cell != null)
                        {
                            var axCell = CellUtils.GetCell(cell);
                            CellUtils.SetContent(axCell, cell);
                            var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb }, m => m.ReturnInfo);
                            // When no template node is found, the handler receives null for both
                            // the template title and the table number.
                            handler.Handle(axCell, SyveNor.InfoCellFileType.Table, info.Title, mbNode?.Title, mbNode?.TableNumber);

                            byte[] data2 = CellUtils.GetContent(axCell);

                            // 保存文件数据
                            _commandSender.Send(new SaveFileDataCommand
                            {
                                InfoId = info.Id,
                                FileData = data2,
                                CellFileType = InfoCellFileType.Table
                            });
                            i++;
                        }
                    }
                },
                () =>
                {
                    // After the task completes, the unit project is reopened on the UI thread
                    // through Invoke so the tree reflects the saved tables.
                    this.Invoke(() =>
                    {
                        OpenUnitProject(_unitProject, true);
                    });
                },
                ex =>
                {
                    // A failure is logged with the handler's name and shown in a message box owned
                    // by this form.
                    _log.Error("执行'" + handler.Name + "'异常：", ex);
                    MessageBox.Show(this, "报错了：" + ex.Message);
                });
        }

        // Scans every assembly loaded in the AppDomain on the first call and caches the result in
        // _tableHandlerTypes. Later calls return the cache, so assemblies loaded afterwards are
        // not scanned. Each type is instantiated once only to read its Name, which becomes the
        // menu text paired with the Type.
        private List<KeyValuePair<string, Type>> GetTableHandlerTypes()
        {
            if (_tableHandlerTypes != null) return _tableHandlerTypes;

            // GetInterfaces includes inherited interfaces, so classes whose base class implements
            // ITableHandler are found too. Interfaces themselves are excluded by IsClass.
            var ts = AppDomain.CurrentDomain.GetAssemblies()
                .MappingMany(m => new List<Type>(m.GetTypes()))
                .XFindAll(t => t.GetInterfaces().XAny(m => m == typeof(ITableHandler)) && t.IsClass);
            _tableHandlerTypes = new List<KeyValuePair<string, Type>>();
            foreach (var t in ts)
            {
                var ins = (ITableHandler)Activator.CreateInstance(t);
                _tableHandlerTypes.Add(new KeyValuePair<string, Type>(ins.Name, t));
            }
            return _tableHandlerTypes;
        }
    }
}
