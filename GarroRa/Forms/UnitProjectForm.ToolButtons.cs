/*
 * Turns toolbar buttons, context-menu items and tree double-clicks on the unit project form into
 * work on the open unit project. Most handlers read shared form state (_unitProject,
 * _currentMbNode, _currentTablePackage, _isMbViewMode and the node Tags of InfoTreeView and
 * PackageTreeView) and then send commands through _commandSender, reading results back with
 * SendAndGetResult. Dialog-driven handlers follow one order: gather data from the tree and
 * commands, show a modal dialog, then act only on a confirmed result. Longer jobs run inside
 * ProgressTaskForm.Start, and tree or form changes made from its work or from completion callbacks
 * go through this.Invoke.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using WelvoZo.Forms.Common;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Forms.Common;
using GarroRa.Forms.Wbs1;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using InfoPackageModel = GarroRa.Models.InfoPackageModel;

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
        ICommandHandler<Commands2.Commons.ExportCommand>,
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
        IEventHandler<Events2.Projects.ChangeUnitProjectEvent>,
        IEventHandler<Events.Mbs.ChangeMbNodeEvent>,
        IEventHandler<Events.Packages.ChangePackageNodeEvent>,
        IEventHandler<Events2.Commons.OpenUnitProjectEvent>,
        IEventHandler<Events.Mains.RefreshDataEvent>,
        IEventHandler<Events2.InfoDatas.UpdateInfoStateEvent>
    {
        // Copies tables from the selected package: it resolves the package's wbs record, offers
        // its official-template tables in a CopyForm, and hands the chosen tables, serial number
        // and amount to CopyWbs1PackageInfo.
        private void Wbs1PackageCopyMenuItem_Click(object sender, EventArgs e)
        {
            var node = PackageTreeView.CurrentNode;
            // Only package nodes can be copied; folder or table nodes leave the handler silently.
            if (!(node.Tag is InfoPackageModel))
            {
                return;
            }
            // Wbs records are loaded for the whole unit project, and the one whose InfoPackageId
            // matches the package is picked below; a missing record is a BizException rather than
            // a silent return.
            var infoWbss = _commandSender.SendAndGetResult<List<InfoPackageWbsModel>, GetOrLoadPackageWbs1InfosCommand>(
                new GetOrLoadPackageWbs1InfosCommand { UnitProjectId = _unitProject.Id },
                m => m.ReturnInfos);

            var package = (InfoPackageModel)(node.Tag);
            var packageWbs1Info = infoWbss.Find(m => m.InfoPackageId == package.Id);
            if (packageWbs1Info == null)
            {
                throw new BizException("wbs信息未找到");
            }
            // The null-conditional comparison is false both when Items is null and when it is
            // empty, so either case throws.
            if (!(package.Items?.Count > 0))
            {
                throw new BizException("当前该工序下并无任何实例表格可供复制");
            }
                
            // Only items whose info and template both resolve and whose template is official reach
            // the dialog; anything else is skipped without a message.
            var tableModels = new List<CopyForm.TableModel>();
            foreach (var item in package.Items)
            {
                var infoId = item.InfoId;
                var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                    new GetInfoCommand { InfoId = infoId },
                    m => m.ReturnInfo);
                if (info == null)
                {
                    continue;
                }
                var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                    new GetUniteMbNodeCommand()
                    {
                        MbNodeId = info.MbNodeId,
                        OfficialMb = info.OfficialMb,
                    },
                    m => m.ReturnInfo);
                if (mbNode == null)
                {
                    continue;
                }
                // Tables built on non-official templates are excluded from the copy list.
                if (!mbNode.OfficialMb)
                {
                    continue;
                }
                tableModels.Add(new CopyForm.TableModel()
                {
                    Id = item.InfoId,
                    NodeType = mbNode.NodeType,
                    Name = mbNode.Title,
                });
            }

            // The same exception as for an empty package is raised when items exist but all were
            // filtered out, e.g. three items that all use non-official templates.
            if (tableModels.Count == 0)
            {
                throw new BizException("当前该工序下并无任何实例表格可供复制");
            }

            // form is declared before construction so the selection callback can capture the
            // variable; by the time the callback runs the constructor has returned and form is
            // assigned.
            CopyForm form = null;
            form = new CopyForm(
                package.Name,
                tableModels,
                selectInfo =>
                {
                    // Selected entries carry only the InfoId set above, so each is fetched again
                    // as a full InfoModel; ids that no longer resolve are dropped.
                    var tables = new List<InfoModel>();
                    foreach (var selectedTable in selectInfo.SelectedTables)
                    {
                        var infoId = selectedTable.Id;
                        var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                            new GetInfoCommand { InfoId = infoId },
                            m => m.ReturnInfo);
                        if (info == null)
                        {
                            continue;
                        }
                        tables.Add(info);
                    }

                    CopyWbs1PackageInfo(form, packageWbs1Info, package.TablePackageId, tables, selectInfo.SerialNumber, selectInfo.Amount, () =>
                    {
                        // Closing the dialog is marshalled onto the UI thread through Invoke.
                        this.Invoke(() =>
                        {
                            form.Close();
                        });
                    });
                },
                1,
                1);
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog(this);
        }

        private void PackagePrintMenuItem_Click(object sender, EventArgs e)
        {
            // Prints the tables under a package node by giving PackagePrintForm one entry per
            // child node, each with delegates that fetch cell data when called.
            var treeNode = PackageTreeView.CurrentNode;
            if (!(treeNode.Tag is InfoPackageModel))
            {
                return;
            }
            // A package with no child tables opens no print dialog.
            if (treeNode.Nodes.Count <= 0)
            {
                return;
            }
            var nodes = new List<PackagePrintForm.NodeModel>();
            foreach (TreeNode m in treeNode.Nodes)
            {
                // Every child of a package node is expected to carry an InfoModel in its Tag.
                var info = (InfoModel)m.Tag;
                var node = new PackagePrintForm.NodeModel()
                {
                    Title = m.Text,
                };

                // Cell data is not loaded here; each delegate sends GetInfoCellDataCommand only
                // when the print form invokes it.
                node.GetTableCellFunc = () =>
                {
                    return _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                        new GetInfoCellDataCommand()
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.Table,
                        },
                        m2 => m2.ReturnCellData);
                };

                // The YuanShi and BaoYan getters are only assigned when the info has that cell
                // file id, so a null getter tells the print form that sheet does not exist.
                if (info.YuanShiCellFileId != null)
                {
                    node.GetYuanCellFunc = () =>
                    {
                        return _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                        new GetInfoCellDataCommand()
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.YuanShi,
                        },
                        m2 => m2.ReturnCellData);
                    };
                }

                if (info.BaoYanCellFileId != null)
                {
                    node.GetBaoCellFunc = () =>
                    {
                        return _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                        new GetInfoCellDataCommand()
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.BaoYan,
                        },
                        m2 => m2.ReturnCellData);
                    };
                }
                nodes.Add(node);
            }
            // The using block disposes the print form once its modal dialog closes.
            using (var form = new PackagePrintForm(nodes, _commandSender))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
            }
        }

        // Double-click on a table node: static-table templates are re-summarised after
        // confirmation, while every other template type is copied through CopyNode.
        private void InfoTreeView_TreeNodeDoubleClick(TreeNode node, EventArgs args)
        {
            if (_unitProject == null)
            {
                return;
            }
            // Read-only permission on the unit project blocks both re-summarising and copying.
            var permission = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(
                new GetUnitProjectPermissionCommand { UnitProjectId = _unitProject.Id },
                m => m.ReturnPermission);
            if (permission.ReadOnly)
            {
                return;
            }


            if (!(node.Tag is InfoModel))
            {
                return;
            }
     
            var info = (InfoModel)node.Tag;
            var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                new GetUniteMbNodeCommand()
                {
                    MbNodeId = info.MbNodeId,
                    OfficialMb = info.OfficialMb,
                },
                m => m.ReturnInfo);
            if (mbNode == null)
            {
                return;
            }
            // The template's NodeType decides the branch; a missing template ends the handler
            // before this point.
            if (MbNodeUtils.IsStaticTable(mbNode.NodeType))
            {
                if (MessageBoxDialog.Show(this, "是否重新汇总？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.None) != DialogResult.Yes)
                {
                    return;
                }
                // Collection reports the resulting node through a callback, and selection is
                // restored in whichever tree the current view mode shows.
                Collection(node, mbNode, node2 =>
                {
                    this.Invoke(() =>
                    {
                        SetCurrentFormActive();
                        if (_isMbViewMode)
                        {
                            // If node2 is already current, the selection is cleared first so that
                            // setting it again takes effect anew rather than being a repeat of the
                            // existing selection.
                            if (InfoTreeView.CurrentNode == node2)
                            {
                                InfoTreeView.SetCurrentNode(null, true);
                            }
                            InfoTreeView.SetCurrentNode(node2, true);
                            if (!InfoTreeView.Focused)
                            {
                                InfoTreeView.Focus();
                            }
                        }
                        else
                        {
                            if (PackageTreeView.CurrentNode == node2)
                            {
                                PackageTreeView.SetCurrentNode(null, true);
                            }
                            PackageTreeView.SetCurrentNode(node2, true);
                            if (!PackageTreeView.Focused)
                            {
                                PackageTreeView.Focus();
                            }
                        }
                    });
                });
            }
            else
            {
                CopyNode(node);
            }
        }

        // Both switch buttons send the same command.
        private void SwitchUnitProjectToolButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new ShowUnitProjectSelectCommand());
        }

        private void SwitchUnitProjectToolButton2_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new ShowUnitProjectSelectCommand());
        }

        // A folder that is the current node becomes the target folder id for the new table; any
        // other selection, or none, passes a null folder id.
        private void AddInfoToolButton_Click(object sender, EventArgs e)
        {
            var treeNode = InfoTreeView.CurrentNode;
            if (treeNode != null &&
                treeNode.Tag is FolderModel)
            {
                var folder = (FolderModel)treeNode.Tag;
                ShowAddTable(null, null, false, folder.Id, null);
            }
            else
            {
                ShowAddTable(null, null, false, null, null);
            }
        }

        // Without a current table package there is nothing to add to, so the button does nothing.
        private void AddPackageToolButton_Click(object sender, EventArgs e)
        {
            if (_currentTablePackage == null)
            {
                return;
            }
            _commandSender.Send(new ShowAddPackageCommand()
            {
                TablePackageId = _currentTablePackage.Id,
                TablePackageSetId = _currentTablePackage.SetId,
            });
        }

        private void RefreshToolButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new ReloadDataCommand());
        }

        // Creates one or more folders under the current template node after asking for names in a
        // multi-line dialog, then inserts each new folder into InfoTreeView.
        private void AddFolderToolButton_Click(object sender, EventArgs e)
        {
            if (_currentMbNode == null)
            {
                return;
            }
            // Folders are not created when the current template node is itself a folder.
            if (_currentMbNode.NodeType == MbNodeType.Folder)
            {
                return;
            }

            if (_unitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            // The name dialog runs through Invoke and its return value, the list of names or null,
            // becomes folderNames.
            var folderNames = this.Invoke(() =>
            {
                using (var form = new MultipleTextForm(
                        delegate (string[] values) {
                            if (values == null || values.Length == 0)
                            {
                                throw new BizException("请输入目录名称");
                            }
                        },
                        null))
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.Text = "新建目录";
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        // Blank lines are removed, e.g. entries "A", "" and "B" give the list "A",
                        // "B".
                        return form.InputTexts.XFindAll(m => !string.IsNullOrEmpty(m));
                    }
                    return null;
                }
            });

            // Null (dialog cancelled) and an all-blank list both end here without starting the
            // progress task.
            if (!(folderNames?.Count > 0))
            {
                return;
            }

            ProgressTaskForm.Start("新建目录", true, (progressReport, checkCancel, f) =>
            {
                // A negative percentage is reported before any folder is created.
                progressReport(-1, "");

                var count = folderNames.Count;
                var complete = 0;

                foreach (var folderName in folderNames)
                {
                    // The folder is created outside Invoke; only the tree insertion below runs on
                    // the UI thread.
                    var newFolder = AddFolder(_currentMbNode, folderName);

                    this.Invoke(() =>
                    {
                        // Folders are placed before the first table node; with root nodes F1, F2,
                        // I1, I2 the index is 2, so the new folder lands between F2 and I1.
                        int index;
                        if (InfoTreeView.Nodes.Count > 0)
                        {
                            index = InfoTreeView.Nodes.Count;
                            for (int i = 0; i < InfoTreeView.Nodes.Count; i++)
                            {
                                var treeNode1 = InfoTreeView.Nodes[i];
                                if (treeNode1.Tag is InfoModel)
                                {
                                    index = i;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            index = 0;
                        }

                        var treeNode = MappingFolderNode(newFolder);
                        // When no table node exists, index equals Nodes.Count and the folder is
                        // appended at the end.
                        if (index >= InfoTreeView.Nodes.Count)
                        {
                            InfoTreeView.Nodes.Add(treeNode);
                        }
                        else
                        {
                            InfoTreeView.Nodes.Insert(index, treeNode);
                        }
                    });

                    complete++;
                    // Progress is per folder, e.g. after the second of four names the text is
                    // "2/4".
                    progressReport(NumberUtils.GetPercentage(complete, count), $"{complete}/{count}");
                    // Cancellation is checked only after a folder has been created and shown, so
                    // folders already added stay.
                    if (checkCancel())
                    {
                        return;
                    }
                }

                progressReport(100, "");
            }, f =>
            {
            }, null, null, _log, 500);
        }

        private void MoveInfoToolMenu_Click(object sender, EventArgs e)
        {
            return;
        }

        // Reorders either the table nodes or the folder nodes among the current node's siblings,
        // depending on the current node's type, then saves the new order and rebuilds the tree.
        private void AdjustSortMenuItem_Click(object sender, EventArgs e)
        {
            var treeNode = InfoTreeView.CurrentNode;
            if (treeNode == null)
            {
                return;
            }
            var isInfo = treeNode.Tag is InfoModel;
            List<TreeNode> nodes;
            // Siblings come from the parent's children, or from the root nodes when the current
            // node is top-level.
            if (treeNode.Parent != null)
            {
                if (isInfo)
                {
                    nodes = treeNode.Parent.Nodes.Mapping<TreeNode>(m => (TreeNode)m).FindAll(m => m.Tag is InfoModel);
                }
                else
                {
                    nodes = treeNode.Parent.Nodes.Mapping<TreeNode>(m => (TreeNode)m).FindAll(m => m.Tag is FolderModel);
                }
            }
            else
            {
                if (isInfo)
                {
                    nodes = InfoTreeView.Nodes.Mapping<TreeNode>(m => (TreeNode)m).FindAll(m => m.Tag is InfoModel);
                }
                else
                {
                    nodes = InfoTreeView.Nodes.Mapping<TreeNode>(m => (TreeNode)m).FindAll(m => m.Tag is FolderModel);
                }
            }

            // Entries are keyed by the id as a string; Dictionary.Add throws if two siblings share
            // an id.
            var pairs = new Dictionary<string, string>();
            foreach (var node in nodes)
            {
                string dataId;
                string value;
                if (isInfo)
                {
                    var info = (InfoModel)node.Tag;
                    dataId = info.Id.ToString();
                    value = info.Title;
                }
                else
                {
                    var folder = (FolderModel)node.Tag;
                    dataId = folder.Id.ToString();
                    value = folder.Name;
                }
                pairs.Add(dataId, value);
            }

            List<long> sortedIdList;
            using (var form = new DragNode2AdjustSortNoForm(isInfo ? DragNode2AdjustSortNoForm.NodeStyle.Table : DragNode2AdjustSortNoForm.NodeStyle.Node, pairs))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    sortedIdList = new List<long>();
                    foreach (var item in form.SortNoList)
                    {
                        // The dialog returns ids in their new order as strings, and they are
                        // converted back to long here.
                        sortedIdList.Add(Convert.ToInt64(item));
                    }
                }
                else
                {
                    return;
                }
            }

            // With one item or none there is nothing to reorder, so no update is sent.
            if (sortedIdList.Count <= 1)
            {
                return;
            }

            ProgressTaskForm.Start("提交更新", false, (progressReport, checkCancel, f) => {
                progressReport(-1, null);

                if (isInfo)
                {
                    // Sort numbers start at 1 and follow the new order, e.g. ids 7, 3, 9 become
                    // 7→1, 3→2, 9→3.
                    var dict = new Dictionary<long, int>();
                    var sortNo = 1;
                    foreach (var item in sortedIdList)
                    {
                        dict.Add(item, sortNo++);
                    }
                    var cmd = new UpdateInfoSortNosCommand()
                    {
                        InfoIdAndSortNos = dict,
                        UnitProjectId = _unitProject.Id,
                    };
                    _commandSender.Send(cmd);
                }
                else
                {
                    var dict = new Dictionary<long, int>();
                    var sortNo = 1;
                    foreach (var item in sortedIdList)
                    {
                        dict.Add(item, sortNo++);
                    }
                    var cmd = new UpdateFolderSortNosCommand()
                    {
                        FolderIdAndSortNos = dict,
                        UnitProjectId = _unitProject.Id,
                    };
                    _commandSender.Send(cmd);
                }

                // After the update command, the same numbers are set on the InfoModel or
                // FolderModel objects returned by the GetOrLoad commands before the tree is
                // rebuilt.
                var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                    new GetOrLoadInfosCommand { UnitProjectId = _unitProject.Id },
                    m => m.ReturnInfos);
                var folders = _commandSender.SendAndGetResult<List<FolderModel>, GetOrLoadFoldersCommand>(
                    new GetOrLoadFoldersCommand { UnitProjectId = _unitProject.Id },
                    m => m.ReturnFolders);

                for (var i = 0; i < sortedIdList.Count; i++)
                {
                    var dataId = sortedIdList[i];
                    if (isInfo)
                    {
                        var info = infos.Find(m => m.Id == dataId);
                        // i + 1 matches the numbering sent in the update command above.
                        info.SortNo = i + 1;
                    }
                    else
                    {
                        var folder = folders.Find(m => m.Id == dataId);
                        folder.SortNo = i + 1;
                    }
                }

                // The info tree is rebuilt from within the progress task once all sort numbers are
                // set.
                LoadInfoTreeNodes(false);

                progressReport(100, null);
            }, f => {
            }, null, null, _log, 500);
        }
    }
}
