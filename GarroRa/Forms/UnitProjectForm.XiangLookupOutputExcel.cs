/*
 * Collects template (Mb) nodes that have data items, guards against concurrent creation tasks,
 * shows progress for the selected node's task, exports data items to .xls files, and builds a
 * selector tree of template nodes, folders and items. Every lookup goes through _commandSender: a
 * command object is sent and its Return field is read back. The Xiang search walks Bu, then Zhi,
 * then Xiang, then Jian children. A Xiang counts only if one of its Jian children has a loaded
 * info whose MbNodeId equals that Jian's Id. Progress display and export both read shared form
 * state such as _addingTasks, _isMbViewMode, the current node and _unitProject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NLog;
using GarroRa.Commands.Mains;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Projects;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Models.UnitProjects;
using NYCCPApp.Properties;
using GarroRa.Utils;
using WelvoZo.Commands.CenterForms;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using MessageBox = SyroRex.WinForm.Dialogs.MessageBoxDialog;
using RefreshDataCommand = GarroRa.Commands.UnitProjects.RefreshDataCommand;
using PathUtils = GarroRa.Utils.PathUtils;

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
        // Returns true as soon as one child of xiang has type Jian and its Id is in mbs. The
        // children are requested with mbNode's OfficialMb flag, not xiang's. A null or empty child
        // list leaves the result false.
        private bool IsExistJian(UniteMbNodeModel xiang, UniteMbNodeModel mbNode, List<long> mbs)
        {
            var exist = false;
            var jians = _commandSender.SendAndGetResult(new GetChildMbsCommand()
            {
                MbNodeId = xiang.Id,
                OfficialMb = mbNode.OfficialMb
            }, (GetChildMbsCommand m) => m.ReturnChildNodes);
            if (jians?.Count > 0)
            {
                foreach (var jian in jians)
                {
                    if (jian.NodeType == MbNodeType.Jian && mbs.XAny(m => m == jian.Id))
                    {
                        exist = true;
                        break;
                    }
                }
            }
            return exist;
        }

        // If buNode has Zhi children, the result is the concatenation of GetWithTableXiangByZhi
        // for each Zhi. Xiang nodes sitting directly under buNode are then not checked. Only when
        // there is no Zhi child are the Bu's own Xiang children tested.
        private List<UniteMbNodeModel> GetWithTableXiangByBu(UniteMbNodeModel buNode)
        {
            var result = new List<UniteMbNodeModel>();
            var childList = _commandSender.SendAndGetResult(new GetChildMbsCommand()
            {
                MbNodeId = buNode.Id,
                OfficialMb = buNode.OfficialMb
            }, (GetChildMbsCommand m) => m.ReturnChildNodes)?.XFindAll(m => m.NodeType == MbNodeType.Zhi);
            if (childList?.Count > 0)
            {
                foreach (var zhi in childList)
                {
                    var list = GetWithTableXiangByZhi(zhi);
                    if (list?.Count > 0)
                    {
                        result.AddRange(list);
                    }
                }
            }
            else
            {
                // The same children are fetched again, now filtered to Xiang. This branch runs
                // only when the Zhi filter found nothing.
                var xiangList = _commandSender.SendAndGetResult(new GetChildMbsCommand()
                {
                    MbNodeId = buNode.Id,
                    OfficialMb = buNode.OfficialMb
                }, (GetChildMbsCommand m) => m.ReturnChildNodes)?.XFindAll(m => m.NodeType == MbNodeType.Xiang);
                // The info list is loaded once per call and reused for every Xiang, rather than
                // being requested per Jian.
                var infos = _commandSender.SendAndGetResult(new GetOrLoadInfosCommand()
                    { UnitProjectId = _unitProject.Id }, (GetOrLoadInfosCommand m) => m.ReturnInfos);
                // Example: Xiang A has Jian children with Ids 5 and 6, and one loaded info has
                // MbNodeId 6. The loop stops at Jian 6 and A is added to the result.
                foreach (var xiang in xiangList)
                {
                    var exist = false;
                    var jians = _commandSender.SendAndGetResult(new GetChildMbsCommand()
                    {
                        MbNodeId = xiang.Id,
                        OfficialMb = xiang.OfficialMb
                    }, (GetChildMbsCommand m) => m.ReturnChildNodes)?.XFindAll(m => m.NodeType == MbNodeType.Jian);
                    // A null child list becomes empty, so the loop below runs zero times and the
                    // Xiang is left out of the result.
                    if (jians == null)
                    {
                        jians = new List<UniteMbNodeModel>();
                    }
                    foreach (var jian in jians)
                    {
                        if (infos?.Find(m => m.MbNodeId == jian.Id) != null)
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (exist)
                    {
                        result.Add(xiang);
                    }
                }
            }
            return result;
        }

        // Applies the same Jian/info test as the else branch of GetWithTableXiangByBu, but to the
        // Xiang children of a Zhi node. Results keep the order in which the children come back.
        private List<UniteMbNodeModel> GetWithTableXiangByZhi(UniteMbNodeModel ziNode)
        {
            var result = new List<UniteMbNodeModel>();
            var xiangList = _commandSender.SendAndGetResult(new GetChildMbsCommand()
            {
                MbNodeId = ziNode.Id,
                OfficialMb = ziNode.OfficialMb
            }, (GetChildMbsCommand m) => m.ReturnChildNodes)?.XFindAll(m => m.NodeType == MbNodeType.Xiang);
            var infos = _commandSender.SendAndGetResult(new GetOrLoadInfosCommand()
                {UnitProjectId = _unitProject.Id}, (GetOrLoadInfosCommand m) => m.ReturnInfos);
            // The Xiang list comes from a null-conditional call, so a null list reaches this
            // foreach without any substitution.
            foreach (var xiang in xiangList)
            {
                var exist = false;
                var jians = _commandSender.SendAndGetResult(new GetChildMbsCommand()
                {
                    MbNodeId = xiang.Id,
                    OfficialMb = xiang.OfficialMb
                }, (GetChildMbsCommand m) => m.ReturnChildNodes)?.XFindAll(m => m.NodeType == MbNodeType.Jian);
                if (jians == null)
                {
                    jians = new List<UniteMbNodeModel>();
                }
                foreach (var jian in jians)
                {
                    if (infos?.Find(m => m.MbNodeId == jian.Id) != null)
                    {
                        exist = true;
                        break;
                    }
                }
                if (exist)
                {
                    result.Add(xiang);
                }
            }
            return result;
        }

        // Callers use a true result to abort their action. The informational box has already been
        // shown by the time true is returned. Any entry in _addingTasks, for any node, blocks.
        private bool HasTask()
        {
            if (_addingTasks.Count > 0)
            {
                MessageBox.Show("有创建任务正在执行，请稍候再操作。", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return true;
            }
            return false;
        }

        // The _addingTasks key depends on the view mode: the current Mb node Id in Mb view, the
        // current table package Id otherwise. Both branches run through Invoke, so this can be
        // called from a worker thread.
        private void ShowAddingProgressBar()
        {
            if (_isMbViewMode)
            {
                this.Invoke(() =>
                {
                    // The bar is hidden first, so it stays hidden when nothing is selected or the
                    // selection has no running task.
                    AddingProgressBar.Visible = false;
                    if (_currentMbNode != null)
                    {
                        if (_addingTasks.ContainsKey(_currentMbNode.Id))
                        {
                            var addingModel = _addingTasks[_currentMbNode.Id];
                            // TreeNodeCollection.Contains only checks top-level nodes. The task's
                            // placeholder node is re-added at the root when the tree has been
                            // rebuilt without it.
                            if (!InfoTreeView.Nodes.Contains(addingModel.TreeNode))
                            {
                                InfoTreeView.Nodes.Add(addingModel.TreeNode);
                            }
                            // ProgressBar.Value throws if the value falls outside the bar's
                            // Minimum to Maximum range, so GetPercentage must stay within that
                            // range.
                            AddingProgressBar.Value = NumberUtils.GetPercentage(addingModel.Current, addingModel.Total);
                            AddingProgressBar.Visible = true;
                        }
                    }
                });
            }
            else
            {
                this.Invoke(() =>
                {
                    AddingProgressBar.Visible = false;
                    if (_currentTablePackage != null)
                    {
                        if (_addingTasks.ContainsKey(_currentTablePackage.Id))
                        {
                            var addingModel = _addingTasks[_currentTablePackage.Id];
                            if (!PackageTreeView.Nodes.Contains(addingModel.TreeNode))
                            {
                                PackageTreeView.Nodes.Add(addingModel.TreeNode);
                            }
                            AddingProgressBar.Value = NumberUtils.GetPercentage(addingModel.Current, addingModel.Total);
                            AddingProgressBar.Visible = true;
                        }
                    }
                });
            }
        }

        // Exports each node's data item as one .xls file into a folder the user picks. Cancelling
        // the folder dialog does nothing. Work runs inside ProgressTaskForm with cancellation
        // enabled, and the completion step opens the output folder.
        private void OutputExcel(List<TreeNode> nodes, Action<TreeNode> eachNodeBuildedCallback)
        {
            // This is sent before the dialog opens and before any cell data is read for export.
            _commandSender.Send(new SaveCellIfOpenCommand());
            var folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                var outputFolderPath = folderBrowserDialog.SelectedPath;
                ProgressTaskForm.Start("正在导出Excel ...", true,
                    (progressReport, checkCancel, f) =>
                    {
                        progressReport(-1, null);
                        // One cell object is reused for every node and released once after the
                        // loop, including when the loop stops early on cancel.
                        var outputCell = CellUtils.GetCell(null);
                        var count = nodes.Count;
                        var index = 0;
                        foreach (var node in nodes)
                        {
                            // Cancellation is checked only between nodes, so a file already being
                            // written is finished first.
                            if (checkCancel())
                            {
                                break;
                            }
                            string projectDirPath;
                            // A child node's file goes into a subfolder named after its parent
                            // node's text, with invalid file-name characters cleared. A root
                            // node's file goes straight into the chosen folder.
                            if (node.Parent != null)
                            {
                                projectDirPath = Path.Combine(outputFolderPath,
                                    PathUtils.ClearFileNameInvalidChars(node.Parent.Text));
                            }
                            else
                            {
                                projectDirPath = outputFolderPath;
                            }
                            if (!Directory.Exists(projectDirPath))
                            {
                                Directory.CreateDirectory(projectDirPath);
                            }
                            // Every exported node must carry an InfoModel in Tag, otherwise this
                            // cast throws.
                            var info = (InfoModel) node.Tag;
                            var fileName = PathUtils.ClearFileNameInvalidChars(info.Title);
                            var outputFilePath = Path.Combine(projectDirPath, $"{fileName}.xls");
                            // Existing files are never overwritten. If Title.xls exists,
                            // Title(1).xls is tried, then Title(2).xls, and so on until a free
                            // name is found.
                            var i = 1;
                            while (File.Exists(outputFilePath))
                            {
                                outputFilePath = Path.Combine(projectDirPath, $"{fileName}({i}).xls");
                                i += 1;
                            }
                            // The Table data is always exported first. BaoYan data is appended
                            // only when its cell file id has a value, then YuanShi data under the
                            // same condition, and MergeCell receives the parts in that order.
                            var list = new List<byte[]>();
                            var cellData1 = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                            {
                                InfoId = info.Id,
                                CellFileType = InfoCellFileType.Table
                            }, (GetInfoCellDataCommand m) => m.ReturnCellData);
                            list.Add(cellData1);
                            if (info.BaoYanCellFileId.HasValue)
                            {
                                var cellData2 = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                                {
                                    InfoId = info.Id,
                                    CellFileType = InfoCellFileType.BaoYan
                                }, (GetInfoCellDataCommand m) => m.ReturnCellData);
                                list.Add(cellData2);
                            }
                            if (info.YuanShiCellFileId.HasValue)
                            {
                                var cellData3 = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                                {
                                    InfoId = info.Id,
                                    CellFileType = InfoCellFileType.YuanShi
                                }, (GetInfoCellDataCommand m) => m.ReturnCellData);
                                list.Add(cellData3);
                            }
                            var cellData = CellUtils.MergeCell(list);
                            CellUtils.SetContent(outputCell, cellData);
                            CellUtils.ExportExcel(outputCell, outputFilePath, true);
                            
                            // Tree nodes belong to the UI thread, so scrolling to the finished
                            // node goes through Invoke.
                            this.Invoke(() =>
                            {
                                node.EnsureVisible();
                            });
                            
                            index += 1;
                            // With 10 nodes, after the third file this reports GetPercentage(3,
                            // 10) and the text "3/10".
                            progressReport(NumberUtils.GetPercentage(index, count), $"{index}/{count}");
                        }
                        CellUtils.Release(outputCell);
                        // Runs once after the loop with the list's last node, even when the loop
                        // was cancelled before reaching it.
                        eachNodeBuildedCallback?.Invoke(nodes[nodes.Count - 1]);
                    },
                    taskForm =>
                    {
                        // Runs after the task ends and opens the output folder in the shell on the
                        // UI thread.
                        this.Invoke(() =>
                        {
                            System.Diagnostics.Process.Start(outputFolderPath);
                        });
                    }, null, null, _log, 500);
            }
        }

        // Recursively turns a flat template-node list into a selector tree. Each node's children
        // come in this order: child template nodes (by SortNo, then Id), then this node's folders
        // with their items, then items that have no folder.
        private InfoSelectorNodeModel FillMbTreeForInfoSelector(MbNodeModel mbNode, List<MbNodeModel> mbNodes)
        {
            // NodeId prefixes keep template, folder and item ids apart, so equal numeric ids from
            // different tables cannot collide.
            var node = new InfoSelectorNodeModel
            {
                NodeId = $"office_mb_node_{mbNode.Id}",
                Title = mbNode.Title,
                Childs = new List<InfoSelectorNodeModel>(),
                MbNode = mbNode
            };
            // Children are found by ParentNodeId in the flat list. Each one recurses, so the whole
            // subtree is built before this node's folders and items are added.
            foreach (var childrenNode in mbNodes
                .FindAll(m => m.ParentNodeId == mbNode.Id)
                .OrderBy(m => m.SortNo, true, m => m.Id, true))
            {
                var childNode = FillMbTreeForInfoSelector(childrenNode, mbNodes);
                node.Childs.Add(childNode);
            }
            // Infos and folders are requested again on every recursive call, once per template
            // node in the subtree.
            var infos = _commandSender.SendAndGetResult(new GetOrLoadInfosCommand()
                {UnitProjectId = _unitProject.Id}, (GetOrLoadInfosCommand m) => m.ReturnInfos);
            var folders = _commandSender.SendAndGetResult(new GetOrLoadFoldersCommand()
                {UnitProjectId = _unitProject.Id}, (GetOrLoadFoldersCommand m) => m.ReturnFolders);
            // Only items flagged OfficialMb and attached to this template node are shown. The
            // folder list alone is null-checked here.
            var mbInfos = infos.FindAll(m => m.MbNodeId == mbNode.Id && m.OfficialMb);
            var mbFolders = folders?.FindAll(m => m.MbNodeId == mbNode.Id && m.OfficialMb);
            if (mbFolders != null)
            {
                foreach (var folder in mbFolders.OrderBy(m => m.SortNo, true))
                {
                    // Folder nodes carry no MbNode or Info and no NodeType. AddReturn hands back
                    // the added node so its items can be attached to it.
                    var childFolderNode = node.Childs.AddReturn(new InfoSelectorNodeModel
                    {
                        NodeId = $"folder_{folder.Id}",
                        Title = folder.Name,
                        Childs = new List<InfoSelectorNodeModel>()
                    });
                    foreach (var info in mbInfos
                        .FindAll(m => m.FolderId == folder.Id)
                        .OrderBy(m => m.SortNo, true))
                    {
                        // Items inside a folder record that folder in InfoFolder and take the
                        // NodeType of the owning template node.
                        childFolderNode.Childs.Add(new InfoSelectorNodeModel
                        {
                            NodeId = $"info_{info.Id}",
                            Title = info.Title,
                            Info = info,
                            InfoFolder = folder,
                            NodeType = mbNode.NodeType
                        });
                    }
                }
            }
            // Only items with a null FolderId land here. An item whose FolderId matches none of
            // this node's folders, or any item with a folder when the folder list is null, appears
            // nowhere in the tree.
            foreach (var info in mbInfos
                .FindAll(m => m.FolderId == null)
                .OrderBy(m => m.SortNo, true))
            {
                node.Childs.Add(new InfoSelectorNodeModel
                {
                    NodeId = $"info_{info.Id}",
                    Title = info.Title,
                    Info = info,
                    NodeType = mbNode.NodeType
                });
            }
            return node;
        }
    }
}
