/*
 * Adds one new numbered group of tables to the table set currently shown, in two phases joined by
 * addingModel. First, under a progress dialog, it prepares one filled table for each template item
 * of the set, placing each after the existing tables of the same template and folder. Then a
 * background thread creates the group record, uploads the prepared tables under it, and updates
 * the tree view through Invoke. A command disables adding groups while the thread runs and
 * re-enables it in finally. _addingTasks tracks running additions by table set Id, and
 * _isShowCurrent lets only one finished addition select its first table until all additions are
 * done.
 */
using AxCELL50LibU;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using BraroRia.Formulas;
using GarroRa.Commands.TablePackage;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Linq;

namespace GarroRa.Forms
{
    /// <summary>
    /// 单位工程表窗体
    /// </summary>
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
        /// <summary>
        /// 新建工序表格
        /// </summary>
        private void FastAddPackage()
        {
            // An open unit project is required and its absence throws, while a missing table set
            // below simply returns with nothing added.
            if (_unitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }
            if (_currentTablePackage == null)
            {
                return;
            }
            // 获取当前表组下所有工序
            var infoPackages = _commandSender.SendAndGetResult<List<InfoPackageModel>, GetOrLoadPackagesCommand>(new GetOrLoadPackagesCommand
            {
                UnitProjectId = _unitProject.Id
            }, m => m.ReturnPackages);
            // Only groups whose TablePackageId matches the current table set are counted, so
            // numbering restarts for each table set rather than running across the whole unit
            // project.
            var packages = infoPackages.FindAll(m => m.TablePackageId == _currentTablePackage.Id);
            // The group number is one more than the count of existing groups for this table set, or
            // than their highest number if that is more, padded to three digits: 4 existing groups
            // give "005", and groups "002" and "003" left after "001" was deleted give "004".
            var part = packages.Count == 0 ? "001" : (Math.Max(packages.Count, CollectionUtils.Max(packages, m => int.TryParse(m.Name, out var number) ? number : 0)) + 1).ToString("D3");
            // addingModel carries everything both phases share: the table set Id, the mapped
            // items, the prepared tables in Packages and the Current/Total counters for the
            // progress bar. Total is 1 because each call adds a single group.
            var addingModel = new AddingModel("Folder")
            {
                TablePackage = new AddingModel.TablePackageModel
                {
                    Id = _currentTablePackage.Id,
                    Items = _currentTablePackage.Items.Mapping(m => new AddingModel.TablePackageItemModel
                    {
                        OfficialMb = m.OfficialMb,
                        MbNodeId = m.MbNodeId,
                        MbFolderName = m.MbFolderName
                    })
                },
                Current = 0,
                Total = 1
            };
            // The first callback prepares table content on the progress dialog. The callback that
            // receives form starts the worker thread that creates and uploads the group.
            ProgressTaskForm.Start("正在初始化新建工序表格数据...", false, (progressReport, checkCancel, f) =>
             {
                 // Progress is reported only twice, as -1 here and as 100 after the loop, with no
                 // steps in between.
                 progressReport(-1, "");
                 // 随机表样用到的参数
                 var isRandomFillCellForFill = true;
                 // These two values are passed unchanged to every AddTableForFill2 call below.
                 RandomFillingRangeType? randomFillingRangeTypeForFill = null;
                 // 创建共用单元格
                 var cell = CellUtils.GetCell(null);
                 // 获取表样单元格
                 XFunc<AxCell, long, bool> getCellFunc = (mbNodeId, isOfficialMb) =>
                  {
                      // One AxCell instance serves every item. Each call loads the requested
                      // template's cell data into it and returns that same object, so each call
                      // replaces what the previous one loaded.
                      var cellData = _commandSender.SendAndGetResult<byte[], GetMbNodeCellDataCommand>(new GetMbNodeCellDataCommand
                      {
                          MbNodeId = mbNodeId,
                          OfficialMb = isOfficialMb
                      }, m => m.ReturnCellData);
                      // When the command returns null, SetContent is skipped and the cell keeps
                      // whatever content it already held.
                      if (cellData != null)
                      {
                          cell.SetContent(cellData);
                      }
                      return cell;
                  };
                 foreach (var nodeItem in addingModel.TablePackage.Items)
                 {
                     // getCell captures the loop variable, and since C# 5 each foreach iteration
                     // has its own variable, so every closure asks for its own item's template.
                     XFunc<AxCell> getCell = () =>
                      {
                          return getCellFunc(nodeItem.MbNodeId, nodeItem.OfficialMb);
                      };
                     var mb = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand
                     {
                         MbNodeId = nodeItem.MbNodeId,
                         OfficialMb = nodeItem.OfficialMb
                     }, m => m.ReturnInfo);
                     // A template that cannot be resolved is skipped. No table is prepared under
                     // its key, so the upload loop skips that item as well.
                     if (mb == null)
                     {
                         continue;
                     }
                     // 添加工程量清单单文件夹
                     long? folderId;
                     // A folder is used only when the item names one. A null or empty MbFolderName
                     // places the table with folderId null.
                     if (!string.IsNullOrEmpty(nodeItem.MbFolderName))
                     {
                         // A folder matches only on template Id, official flag and name together,
                         // so the same name under another template counts as a different folder.
                         var folders = _commandSender.SendAndGetResult<List<FolderModel>, GetOrLoadFoldersCommand>(new GetOrLoadFoldersCommand
                         {
                             UnitProjectId = _unitProject.Id
                         }, m => m.ReturnFolders);
                         var folder = folders.Find(m => m.MbNodeId == nodeItem.MbNodeId && m.OfficialMb == nodeItem.OfficialMb && m.Name == nodeItem.MbFolderName);
                         // If no folder matches, one is created through AddFolder, and the next
                         // lookup for the same name finds it.
                         if (folder == null)
                         {
                             var mb2 = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand
                             {
                                 OfficialMb = nodeItem.OfficialMb,
                                 MbNodeId = nodeItem.MbNodeId
                             }, m => m.ReturnInfo);
                             folder = AddFolder(mb2, nodeItem.MbFolderName);
                         }
                         folderId = folder.Id;
                     }
                     else
                     {
                         folderId = null;
                     }
                     // 默认表在所在表样所在文件夹的最大排序
                     var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(new GetOrLoadInfosCommand
                     {
                         UnitProjectId = _unitProject.Id
                     }, m => m.ReturnInfos);
                     // folderId compares as long?, so with no folder only tables that have no
                     // FolderId match. If infos is null, insertInfos is null, and the check below
                     // treats it as empty.
                     var insertInfos = infos?.XFindAll(m => m.MbNodeId == mb.Id && m.OfficialMb == mb.OfficialMb && m.FolderId == folderId);
                     int maxSortNo, maxNo;
                     // Both numbers continue from the highest existing value. For example, SortNo
                     // 3 and 7 with SerialNumber 2 and 5 give maxSortNo 8 and maxNo 6, and an
                     // empty match starts both at 1.
                     if (insertInfos?.Count > 0)
                     {
                         maxSortNo = insertInfos.Max(m => m.SortNo) + 1;
                         maxNo = insertInfos.Max(m => m.SerialNumber) + 1;
                     }
                     else
                     {
                         maxSortNo = 1;
                         maxNo = 1;
                     }
                     // This builds the table's content with the group number part, but nothing is
                     // uploaded yet. Upload happens on the worker thread from what is stored in
                     // Packages.
                     var packageTable = AddTableForFill2(mb, folderId, part, maxSortNo, maxNo, getCell, getByCellFunc: null, getYsCellFunc: null, fillAllProjectInfo: isRandomFillCellForFill, randomFillingRangeType: randomFillingRangeTypeForFill);
                     // The key combines the template node Id with the group number, and the upload
                     // loop rebuilds the same string to find the prepared table.
                     addingModel.Packages.Add($"{nodeItem.MbNodeId}-{part}", packageTable);
                 }
                 // The shared cell is released once, after the loop, because releasing it inside
                 // the loop would leave later getCell calls with nothing to load into.
                 CellUtils.Release(cell);
                 progressReport(100, "");
             }, (form) =>
             {
                 // Adding groups stays disabled from here until the finally block sends the same
                 // command with Enabled true, which happens on success and on failure alike.
                 _commandSender.Send(new StartAddingPackageCommand
                 {
                     Enabled = false
                 });
                 // The addition is registered under its table set Id before the thread starts and
                 // is removed in finally.
                 _addingTasks.Add(addingModel.TablePackage.Id, addingModel);
                 addingModel.Task = new Thread(() =>
                 {
                     try
                     {
                         // The placeholder node and progress bar appear only when package view,
                         // not template view, is showing the same table set this addition belongs
                         // to.
                         if (!_isMbViewMode && _currentTablePackage != null && addingModel.TablePackage.Id == _currentTablePackage.Id)
                         {
                             this.Invoke(() =>
                             {
                                 if (!PackageTreeView.Nodes.Contains(addingModel.TreeNode))
                                 {
                                     PackageTreeView.Nodes.Add(addingModel.TreeNode);
                                 }
                                 AddingProgressBar.Value = addingModel.Current.GetPercentage(addingModel.Total);
                                 AddingProgressBar.Visible = true;
                             });
                         }
                         // AddPackage creates the group record numbered part. Its Id becomes the
                         // parent of every table uploaded below, and MappingPackageNode turns it
                         // into the tree node that collects them.
                         var package = AddPackage(addingModel.TablePackage.Id, part);
                         var packageFolderNode = MappingPackageNode(package);
                         // currentNo advances only for items that were prepared, so a skipped
                         // template leaves no gap. For example, items A, B (skipped) and C are
                         // numbered 1 and 2.
                         var currentNo = 0;
                         foreach (var nodeItem in addingModel.TablePackage.Items)
                         {
                             if (!addingModel.Packages.ContainsKey($"{nodeItem.MbNodeId}-{part}"))
                             {
                                 continue;
                             }
                             currentNo++;
                             var info = AddTableForUpload2(addingModel.Packages[$"{nodeItem.MbNodeId}-{part}"], package.Id, currentNo);
                             var infoNode = MappingPackageViewModeInfoNode(info);
                             // Tree nodes are changed only inside Invoke because this code runs on
                             // the worker thread, and WinForms controls must be used from the
                             // thread that created them.
                             this.Invoke(() =>
                             {
                                 packageFolderNode.Nodes.Add(infoNode);
                             });
                         }
                         // The view check is repeated because the user may have switched view mode
                         // or table set while the upload ran.
                         if (!_isMbViewMode && _currentTablePackage != null && addingModel.TablePackage.Id == _currentTablePackage.Id)
                         {
                             this.Invoke(() =>
                             {
                                 // The placeholder and any root node whose Name equals the new
                                 // group node's Name are removed first, so the group appears only
                                 // once after it is added.
                                 if (PackageTreeView.Nodes.Contains(addingModel.TreeNode))
                                 {
                                     PackageTreeView.Nodes.Remove(addingModel.TreeNode);
                                 }
                                 foreach (TreeNode node in PackageTreeView.Nodes)
                                 {
                                     if (node.Name == packageFolderNode.Name)
                                     {
                                         PackageTreeView.Nodes.Remove(node);
                                         break;
                                     }
                                 }
                                 PackageTreeView.Nodes.Add(packageFolderNode);
                                 // At this point Current is 0 and Total is 1, so 0 >= 0 holds and
                                 // the bar hides. Current is incremented only after this block.
                                 if (addingModel.Current >= addingModel.Total - 1)
                                 {
                                     AddingProgressBar.Visible = false;
                                 }
                                 // While _isShowCurrent is false, the first addition to get here
                                 // expands its group and selects its first table. Later additions
                                 // leave the selection alone until _addingTasks empties and the
                                 // flag is reset.
                                 if (!_isShowCurrent)
                                 {
                                     if (!packageFolderNode.IsExpanded)
                                     {
                                         packageFolderNode.Expand();
                                     }
                                     PackageTreeView.SetCurrentNode(packageFolderNode.Nodes[0], true);
                                     _isShowCurrent = true;
                                 }
                             });
                         }
                         // Current is incremented whether or not the tree was updated, so the
                         // counter does not depend on the view.
                         addingModel.Current++;
                         // 通知刷新组合工序数量
                         _eventPublisher.Publish(new ChangeTablePackageUsedCountEvent
                         {
                             PackageId = addingModel.TablePackage.Id
                         });
                     }
                     catch (Exception ex)
                     {
                         // The error is logged on the worker thread. The placeholder, the progress
                         // bar and the message box are then handled on the UI thread through
                         // Invoke.
                         _log.Error(ex);
                         this.Invoke(() =>
                         {
                             if (PackageTreeView.Nodes.Contains(addingModel.TreeNode))
                             {
                                 PackageTreeView.Nodes.Remove(addingModel.TreeNode);
                             }
                             AddingProgressBar.Visible = false;
                             MessageBoxDialog.Show($"应用程序异常：{ex.Message}", "异常提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                         });
                     }
                     finally
                     {
                         // Runs after success or failure, so adding groups is always re-enabled
                         // and the task entry is always cleared.
                         _commandSender.Send(new StartAddingPackageCommand
                         {
                             Enabled = true
                         });
                         if (_addingTasks.ContainsKey(addingModel.TablePackage.Id))
                         {
                             _addingTasks.Remove(addingModel.TablePackage.Id);
                         }
                         // _isShowCurrent is reset only when no addition is still running, so
                         // concurrent additions for different table sets share one selection.
                         if (_addingTasks.Count <= 0)
                         {
                             _isShowCurrent = false;
                         }
                         // Only the first item of the current table set is checked, because the
                         // loop always breaks after one pass. This reads _currentTablePackage, not
                         // addingModel, so the set shown now may differ from the one just added,
                         // and nothing is checked when no table set is shown.
                         var currentTablePackage = _currentTablePackage;
                         if (currentTablePackage != null)
                         foreach (var item in currentTablePackage.Items)
                         {
                             var mb = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand
                             {
                                 MbNodeId = item.MbNodeId,
                                 OfficialMb = item.OfficialMb
                             }, m => m.ReturnInfo);
                             // 构建表样依赖
                             if (MbNodeUtils.IsStaticTable(mb?.NodeType))
                             {
                                 // 是静态表时，检查是否需要构建表间公式
                                 this.Invoke(() =>
                                 {
                                     // The command is sent inside Invoke, so it is handled on the
                                     // UI thread. The selector m => true ignores whatever the
                                     // handler returns.
                                     _commandSender.SendAndGetResult<bool, ShowBuildCollectionCommand>(new ShowBuildCollectionCommand(), m => true);
                                 });
                             }
                             break;
                         }
                     }
                 });
                 // A background thread does not keep the process alive, so closing the application
                 // ends an upload that is still running.
                 addingModel.Task.IsBackground = true;
                 addingModel.Task.Start();
             }, null, null, _log, 500);
        }
    }
}
