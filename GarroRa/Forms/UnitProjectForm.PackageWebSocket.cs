/*
 * Handles two WebSocket requests on the process tree of the open unit project: deleting one table
 * node, and creating table nodes in bulk under a template process for a list of part names. Each
 * request replies through the optional session with a Failure or Success response tagged
 * "deleteNodePkg" or "addTablePkg". No reply is sent when the session is null. Slow work runs off
 * the UI thread, and code that touches the tree views returns to it through Invoke. Adding has two
 * stages passed to LoadingTaskForm.Start: the first builds filled tables keyed "part-index" in an
 * AddingModel, and the second uploads them on a background thread registered in _addingTasks. Both
 * stages read the cached packages, infos and folders through commands sent on _commandSender.
 */
using AxCELL50LibU;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using BraroRia.Formulas;
using GarroRa.Commands.TablePackage;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Packages;
using GarroRa.Commands2.TablePackageDatas;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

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
        /// <summary>
        /// 通过 WebSocket 删除工序节点下的表格节点
        /// </summary>
        private void deletePackageWebSocket(long? tableId, WebSocketSession session = null)
        {
            // A null id is rejected before any thread starts, so this failure reply is sent on the
            // caller's thread.
            if (tableId == null)
            {
                if (session != null) session.Send(WebSocketResponse.Failure("deleteNodePkg", "请求参数 tableId 不能为空"));
                return;
            }
            // The rest runs on a new foreground thread because it sleeps while the process loads.
            // The method returns at once, and the caller learns any result, success or failure,
            // only through the session.
            new Thread(() =>
            {
                try
                {
                    // A null result means no table node with this id exists, and nothing is
                    // changed.
                    var info = _commandSender.SendAndGetResult(new GetInfoCommand { InfoId = tableId.Value }, m => m.ReturnInfo);
                    if (info == null)
                    {
                        if (session != null) session.Send(WebSocketResponse.Failure("deleteNodePkg", "未找到该表格节点"));
                        return;
                    }

                    // 切换到工序视图
                    _commandSender.Send(new ShowLeftTabCommand { Tab = ShowLeftTabCommand.TabType.Package });

                    // MustRefresh forces a reload, so the owner lookup below uses current package
                    // data rather than an earlier cached list.
                    var packages = _commandSender.SendAndGetResult(new GetOrLoadPackagesCommand { UnitProjectId = _unitProject.Id, MustRefresh = true }, m => m.ReturnPackages);
                    // The owning process part is the first package whose Items contain an entry
                    // with this InfoId; packages with null Items are skipped.
                    var package = packages.XFind(m => m.Items != null && m.Items.XAny(m2 => m2.InfoId == info.Id));
                    if (package == null)
                    {
                        if (session != null) session.Send(WebSocketResponse.Failure("deleteNodePkg", "未找到该表格所属工序"));
                        return;
                    }

                    // 加载对应工序
                    _commandSender.Send(new ShowPackageNodeCommand { TablePackageId = package.TablePackageId });

                    // Polls up to 10 times, one second apart, for the requested process to become
                    // _currentTablePackage after ShowPackageNodeCommand. The check follows each
                    // sleep, so even an immediate load costs one second, and the longest wait is
                    // about ten seconds.
                    int waitCount = 0;
                    bool loaded = false;
                    while (waitCount < 10)
                    {
                        waitCount++;
                        Thread.Sleep(1000);
                        if (_currentTablePackage?.Id == package.TablePackageId)
                        {
                            loaded = true;
                            break;
                        }
                    }
                    // On timeout a failure is sent and nothing is deleted.
                    if (!loaded)
                    {
                        if (session != null) session.Send(WebSocketResponse.Failure("deleteNodePkg", "加载工序超时"));
                        return;
                    }

                    // Tree work and DeleteInfoNode run on the UI thread. Invoke blocks this worker
                    // until the delegate ends, and exceptions thrown inside it reach the catch
                    // below.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // Nodes.Find matches node names against the key from GetInfoNodeId,
                        // searching all levels of the tree.
                        string infoNodeId = GetInfoNodeId(tableId.Value);
                        var nodes = PackageTreeView.Nodes.Find(infoNodeId, true);
                        // If the node is not in the tree, the tree is reloaded once and searched
                        // again; a second miss sends a failure.
                        if (nodes == null || nodes.Length == 0)
                        {
                            LoadPackageTreeNodes(null, null, true);
                            nodes = PackageTreeView.Nodes.Find(infoNodeId, true);
                        }
                        if (nodes != null && nodes.Length > 0)
                        {
                            // Only the first match is deleted. Its parent and the parent's
                            // InfoPackageModel tag are read before DeleteInfoNode, since they are
                            // needed afterwards to update the cache.
                            var node = nodes[0];
                            var parentNode = node.Parent;
                            var parentPackage = parentNode?.Tag as InfoPackageModel;
                            DeleteInfoNode(node);

                            // 更新缓存
                            if (parentPackage != null)
                            {
                                // Drops every item with this InfoId from the parent's in-memory
                                // Items; a parent whose tag is not an InfoPackageModel leaves the
                                // cache as it is.
                                parentPackage.Items.RemoveAll(m => m.InfoId == tableId.Value);
                            }

                            if (_currentTablePackage != null)
                            {
                                // The used-count event goes to the current process, which the wait
                                // loop confirmed was the table's process.
                                _eventPublisher.Publish(new ChangeTablePackageUsedCountEvent() { PackageId = _currentTablePackage.Id });
                            }

                            // The reply echoes tableId so the caller can match it to its request.
                            if (session != null) session.Send(WebSocketResponse.Success("deleteNodePkg", "删除成功", new { tableId = tableId.Value }));
                        }
                        else
                        {
                            if (session != null) session.Send(WebSocketResponse.Failure("deleteNodePkg", "未在工序树中找到该表格"));
                        }
                    }));
                }
                catch (Exception e)
                {
                    // Any exception, including one from the Invoke body, is sent with its message
                    // and logged; there is no retry.
                    if (session != null) session.Send(WebSocketResponse.Failure("deleteNodePkg", "删除失败：" + e.Message));
                    _log.Error("deletePackageWebSocket error", e);
                }
            }).Start();
        }

        /// <summary>
        /// 通过 WebSocket 在指定工序下按指定部位清单批量新增表格节点
        /// </summary>
        private void addPackageWebSocket(long? packageId, long unitProjectId, List<string> parts = null, WebSocketSession session = null)
        {
            // This try covers only the checks, the set lookup and the call to
            // LoadingTaskForm.Start. The upload thread handles its own exceptions.
            try
            {
                // Checks run in order: a project must be open, its Id must equal unitProjectId,
                // and packageId must be set. The first check that fails decides the reply.
                if (_unitProject == null)
                {
                    if (session != null) session.Send(WebSocketResponse.Failure("addTablePkg", "请先打开一个项目"));
                    return;
                }
                if (_unitProject.Id != unitProjectId)
                {
                    if (session != null) session.Send(WebSocketResponse.Failure("addTablePkg", "当前打开单位工程与输入的单位工程不一致"));
                    return;
                }
                if (packageId == null)
                {
                    if (session != null) session.Send(WebSocketResponse.Failure("addTablePkg", "请求参数 packageId 不能为空"));
                    return;
                }
                // packageId is matched against TbTablePackageId, not Id. Every set's process list
                // is searched, stopping at the first match; null set lists or null package lists
                // are skipped.
                TablePackageModel package = null;
                var sets = _commandSender.SendAndGetResult(new GetOrLoadSetsCommand { }, m => m.ReturnList);
                if (sets != null)
                {
                    foreach (var set in sets)
                    {
                        var packages = _commandSender.SendAndGetResult(new GetOrLoadSetPackagesCommand { SetId = set.Id }, m => m.ReturnList);
                        if (packages != null)
                        {
                            package = packages.Find(m => m.TbTablePackageId == packageId);
                            if (package != null)
                            {
                                break;
                            }
                        }
                    }
                }
                if (package == null)
                {
                    if (session != null) session.Send(WebSocketResponse.Failure("addTablePkg", "未找到对应的工序节点"));
                    return;
                }

                // 切换到工序视图
                _commandSender.Send(new ShowLeftTabCommand { Tab = ShowLeftTabCommand.TabType.Package });

                // One group of tables is created for each name in partNames.
                List<string> partNames = new List<string>();

                // 优先使用传入的 parts 列表
                if (parts != null && parts.Count > 0)
                {
                    // Names given by the caller are used as they are, and no generated name is
                    // added.
                    partNames.AddRange(parts);
                }
                else
                {
                    // 否则计算新的组号
                    var infoPackages = _commandSender.SendAndGetResult(new GetOrLoadPackagesCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnPackages);
                    // currentPackages are the info packages already made from this template,
                    // matched by package.Id.
                    var currentPackages = infoPackages.FindAll(m => m.TablePackageId == package.Id);
                    // With no parts given, one group name is made from the count of existing
                    // entries for this process, or their highest number if that is more,
                    // zero-padded to three digits: with 0 entries it is "001", with 2 it is "003",
                    // and with "002" and "003" left after "001" was deleted it is "004".
                    string maxPart = currentPackages.Count == 0 ? "001" : (Math.Max(currentPackages.Count, CollectionUtils.Max(currentPackages, m => int.TryParse(m.Name, out var number) ? number : 0)) + 1).ToString("D3");
                    partNames.Add(maxPart);
                }

                // The model carries the template's Id, TbTablePackageId and each item's template
                // node id, official flag and folder name. Item order matters, because the keys of
                // both stages are built from positions in this list. Total is the number of parts.
                var addingModel = new AddingModel("Folder")
                {
                    TablePackage = new AddingModel.TablePackageModel
                    {
                        Id = package.Id,
                        Items = package.Items.Mapping(m => new AddingModel.TablePackageItemModel { OfficialMb = m.OfficialMb, MbNodeId = m.MbNodeId, MbFolderName = m.MbFolderName }),
                        TbTablePackageId = package.TbTablePackageId
                    },
                    Current = 0,
                    Total = partNames.Count
                };

                // The first callback prepares a filled table for every part and every existing
                // template item. The second callback creates the part nodes and uploads those
                // tables.
                LoadingTaskForm.Start("正在新建工序表格...", false, (ac, cancel, form) =>
                {
                    try
                    {
                        // The same auto-fill flag and default filling range are passed to every
                        // AddTableForFill2 call.
                        bool isAutoFill = true;
                        RandomFillingRangeType fillingRangeType = default(RandomFillingRangeType);

                        // One AxCell is shared by all items: getCellFunc loads each template's
                        // cell data into it and returns that same object. The cell is released
                        // once, after all parts are prepared.
                        var cell = CellUtils.GetCell(null);
                        var getCellFunc = new XFunc<AxCell, long, bool>((mbNodeId, isOfficialMb) =>
                        {
                            // 获取模板节点数据
                            var bData = _commandSender.SendAndGetResult(new GetMbNodeCellDataCommand
                            {
                                MbNodeId = mbNodeId,
                                OfficialMb = isOfficialMb
                            }, m => m.ReturnCellData);
                            if (bData != null)
                            {
                                CellUtils.SetContent(cell, bData);
                            }
                            return cell;
                        });

                        // Parts form the outer loop and template items the inner loop, so each
                        // part gets one table for each template that still exists.
                        foreach (var part in partNames)
                        {
                            // The index counts every template item, including missing ones, so
                            // the "part-index" keys match the plain item positions used in the
                            // upload stage.
                            int tablePackageItemIndex = 0;
                            foreach (var nodeItem in addingModel.TablePackage.Items)
                            {
                                // Captures this item's node id and official flag, so
                                // AddTableForFill2 receives a loader for this template's cell
                                // content.
                                var xGetCell = new XFunc<AxCell>(() => getCellFunc(nodeItem.MbNodeId, nodeItem.OfficialMb));

                                // 首先判断对应的项目模板节点是否存在
                                var mb = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand
                                {
                                    MbNodeId = nodeItem.MbNodeId,
                                    OfficialMb = nodeItem.OfficialMb
                                }, m => m.ReturnInfo);

                                // 对应模板已经不存在了
                                if (mb == null)
                                {
                                    // For a missing template the index still advances, and no
                                    // table is prepared for this item.
                                    tablePackageItemIndex++;
                                    continue;
                                }

                                long? folderId = null;

                                // 判断 MB 下是否有分组文件夹
                                if (!string.IsNullOrEmpty(nodeItem.MbFolderName))
                                {
                                    // The folder list is reloaded for each item, so folders added
                                    // by earlier iterations are included in the lookup.
                                    var folders = _commandSender.SendAndGetResult(new GetOrLoadFoldersCommand { UnitProjectId = _unitProject.Id, MustRefresh = true }, m => m.ReturnFolders);
                                    // A folder matches only when the template node, official flag
                                    // and folder name all agree.
                                    var folder = folders.Find(m => m.MbNodeId == nodeItem.MbNodeId && m.OfficialMb == nodeItem.OfficialMb && m.Name == nodeItem.MbFolderName);
                                    if (folder != null)
                                    {
                                        folderId = folder.Id;
                                    }
                                    else
                                    {
                                        // 加入文件夹
                                        var mbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand { OfficialMb = nodeItem.OfficialMb, MbNodeId = nodeItem.MbNodeId }, m => m.ReturnInfo);
                                        // AddFolder creates the grouping folder under the template
                                        // node, and the new folder's Id becomes folderId.
                                        folder = AddFolder(mbNode, nodeItem.MbFolderName);
                                        folderId = folder.Id;
                                    }
                                }

                                // 判断是否存在表格节点
                                var infos = _commandSender.SendAndGetResult(new GetOrLoadInfosCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnInfos);
                                // nodeInfos are the existing tables from the same template in the
                                // same folder; a null folderId selects tables with no folder.
                                var nodeInfos = infos.XFindAll(m => m.MbNodeId == mb.Id && m.OfficialMb == mb.OfficialMb && m.FolderId == folderId);
                                int sortNo;
                                int serialNumber;

                                XFunc<AxCell> getCellDatas = xGetCell;
                                // 如果存在，则在已有序号基础上递增
                                if (nodeInfos?.Count > 0)
                                {
                                    // The two maxima are taken separately. Existing SortNo 1 and 4
                                    // with SerialNumber 2 and 3 give sortNo 5 and serialNumber 4.
                                    sortNo = CollectionUtils.Max(nodeInfos, m => m.SortNo) + 1;
                                    serialNumber = CollectionUtils.Max(nodeInfos, m => m.SerialNumber) + 1;
                                }
                                else
                                {
                                    sortNo = 1;
                                    serialNumber = 1;
                                }

                                var package2 = AddTableForFill2(
                                    mb,
                                    folderId,
                                    part,
                                    sortNo,
                                    serialNumber,
                                    getCellDatas,
                                    null, null, isAutoFill,
                                    fillingRangeType
                                );

                                // For example, part "003" and the third template item give the key
                                // "003-2".
                                addingModel.Packages.Add(
                                    string.Format("{0}-{1}", part, tablePackageItemIndex), package2
                                );
                                tablePackageItemIndex++;
                            }
                        }
                        CellUtils.Release(cell);
                    }
                    catch (Exception e)
                    {
                        // The failure is sent and logged, then rethrown so LoadingTaskForm also
                        // sees the error.
                        if (session != null) session.Send(WebSocketResponse.Failure("addTablePkg", "工序建表失败(准备阶段)：" + e.Message));
                        _log.Error(e);
                        throw;
                    }
                },
                (form) =>
                {
                    // Tasks are keyed by template process Id: a second request for a process whose
                    // upload still runs is turned away before adding is disabled.
                    if (_addingTasks.ContainsKey(addingModel.TablePackage.Id))
                    {
                        if (session != null) session.Send(WebSocketResponse.Failure("addTablePkg", "当前工序正在建表，请稍后重试"));
                        return;
                    }
                    // Adding is disabled before the task is registered. The finally block of the
                    // upload thread enables it again and removes the entry.
                    _commandSender.Send(new StartAddingPackageCommand { Enabled = false });
                    _addingTasks.Add(addingModel.TablePackage.Id, addingModel);

                    addingModel.Task = new Thread(() =>
                    {
                        try
                        {
                            // Collects each part's info package Id in partNames order, for the
                            // success reply.
                            List<long> infoPackageIds = new List<long>();
                            foreach (var partName in partNames)
                            {
                                // The list is reloaded for each part, so a part node created for
                                // an earlier name is found if the same name comes again.
                                var packages = _commandSender.SendAndGetResult(new GetOrLoadPackagesCommand { UnitProjectId = _unitProject.Id, MustRefresh = true }, m => m.ReturnPackages);
                                // 尝试获取对应部位的工序部位节点，没有就创建一个
                                var package2 = packages?.Find(p => p.Name == partName && p.TablePackageId == addingModel.TablePackage.Id);
                                if (package2 == null)
                                {
                                    // AddPackage creates the part node when none with this name
                                    // exists for the template.
                                    package2 = AddPackage(addingModel.TablePackage.Id, partName, null);
                                }
                                infoPackageIds.Add(package2.Id);
                                // sort starts at 1 for the first item and counts every item,
                                // including skipped ones. With items A (missing) and B, B is
                                // uploaded with sort 2 under key "part-1".
                                int index = 0;
                                int sort = 0;
                                foreach (var item in addingModel.TablePackage.Items)
                                {
                                    sort++;
                                    var addingPackageId = string.Format("{0}-{1}", partName, index);
                                    // The index here counts every item, as in the preparation
                                    // stage, so a key is present only for items whose template
                                    // still exists; other items are not uploaded.
                                    if (addingModel.Packages.ContainsKey(addingPackageId))
                                    {
                                        // Each prepared table is uploaded into this part's info
                                        // package at position sort.
                                        var info2 = AddTableForUpload2(addingModel.Packages[addingPackageId], package2.Id, sort);
                                    }
                                    index++;
                                }
                            }
                            // On the UI thread, the info, package and folder caches are reloaded
                            // before the trees are rebuilt from them.
                            this.Invoke((MethodInvoker)(() =>
                            {
                                // 刷新内存中缓存的信息节点数据
                                _commandSender.Send(new GetOrLoadInfosCommand { UnitProjectId = _unitProject.Id, MustRefresh = true });
                                _commandSender.Send(new GetOrLoadPackagesCommand { UnitProjectId = _unitProject.Id, MustRefresh = true });
                                _commandSender.Send(new GetOrLoadFoldersCommand { UnitProjectId = _unitProject.Id, MustRefresh = true });

                                // 根据当前视图模式刷新节点树
                                if (!_isMbViewMode)
                                {
                                    // 工序视图
                                    if (_currentTablePackage != null && addingModel.TablePackage.Id == _currentTablePackage.Id)
                                    {
                                        // In process view, the tree is rebuilt only when it shows
                                        // this template's process; in template view, the info tree
                                        // is always rebuilt.
                                        LoadPackageTreeNodes(null, null, false);
                                    }
                                }
                                else
                                {
                                    // 模板视图
                                    LoadInfoTreeNodes(false);
                                }

                                // The used-count event is published for the template process whose
                                // tables were added.
                                _eventPublisher.Publish(new ChangeTablePackageUsedCountEvent { PackageId = addingModel.TablePackage.Id });

                                if (session != null)
                                {
                                    session.Send(WebSocketResponse.Success("addTablePkg", "工序建表成功", new { tbPackageId = addingModel.TablePackage.TbTablePackageId, infoPackageIds = infoPackageIds }));
                                }
                            }));
                        }
                        catch (Exception e)
                        {
                            // Covers failures in the upload loop and in the Invoke body. Tables
                            // uploaded before the exception are kept; only the reply and the log
                            // record the failure.
                            if (session != null) session.Send(WebSocketResponse.Failure("addTablePkg", "工序建表失败：" + e.Message));
                            _log.Error(e);
                        }
                        finally
                        {
                            // Runs on success and on failure, so adding is enabled again and the
                            // task entry is removed either way.
                            _commandSender.Send(new StartAddingPackageCommand { Enabled = true });
                            if (_addingTasks.ContainsKey(addingModel.TablePackage.Id))
                            {
                                _addingTasks.Remove(addingModel.TablePackage.Id);
                            }
                        }
                    });
                    // As a background thread, the upload does not keep the process running on
                    // exit.
                    addingModel.Task.IsBackground = true;
                    addingModel.Task.Start();
                }, null, null, _log, 300, null);
            }
            catch (Exception e)
            {
                // Reports failures from validation, from the set lookup or from
                // LoadingTaskForm.Start itself.
                if (session != null) session.Send(WebSocketResponse.Failure("addTablePkg", "工序建表初始化失败：" + e.Message));
                _log.Error(e);
            }
        }
    }
}
