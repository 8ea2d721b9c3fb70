/*
 * Adds one new table under the selected template node, and answers three WebSocket requests that
 * open a table in the template tree, open it in the package tree, or delete it. FastAddTable works
 * in two stages: the first delegate given to ProgressTaskForm.Start works out the sort and serial
 * numbers and builds a template with AddTableForFill2. The second delegate starts a background
 * thread that uploads each template with AddTableForUpload2 and marshals every tree and
 * progress-bar change back through Invoke. _addingTasks (keyed by template id), _isShowCurrent and
 * StartAddingMbCommand together track adds that are still in flight. The WebSocket handlers reply
 * through the session only when one is given, and wait for the view to switch by polling form
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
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
using BraroRia.Formulas;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Packages;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Utils;
using RefreshDataCommand = GarroRa.Commands.UnitProjects.RefreshDataCommand;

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
        private void FastAddTable()
        {
            // Callers must open a unit project first; without one this throws instead of returning
            // quietly.
            if (_unitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            // With no template node selected there is nothing to add from, so the method returns
            // without any message.
            if (_currentMbNode is null) return;

            //取得文件夹ID
            long? folderId = null;
            // The target folder is the selected folder node, or the parent folder when a table
            // inside a folder is selected. In every other case folderId stays null, which means
            // the root level of InfoTreeView.
            var parentNode = InfoTreeView.CurrentNode;
            if (parentNode != null)
            {
                if (parentNode.Tag is FolderModel)
                {
                    var folder = (FolderModel) parentNode.Tag;
                    folderId = folder.Id;
                }
                else if (parentNode.Tag is InfoModel && parentNode.Parent?.Tag is FolderModel)
                {
                    var folder = (FolderModel) parentNode.Parent.Tag;
                    folderId = folder.Id;
                }
            }

            // The template's cell bytes are fetched once, before the progress form opens, and the
            // content builder below copies them into the working cell.
            var mbCellData = _commandSender.SendAndGetResult<byte[], GetMbNodeCellDataCommand>(
                new GetMbNodeCellDataCommand
                {
                    MbNodeId = _currentMbNode.Id,
                    OfficialMb = _currentMbNode.OfficialMb
                }, m => m.ReturnCellData);

            // This stays null and is only passed through to AddTableForFill2. The AddingModel
            // below has Total = 1, so one fast add produces exactly one table, and the progress
            // and last-item checks depend on that.
            RandomFillingRangeType? randomFillingRangeType = null;
            //添加中的模型
            var adding = new AddingModel("Table2")
            {
                Mb = new UniteMbNodeModel
                {
                    OfficialMb = _currentMbNode.OfficialMb,
                    Id = _currentMbNode.Id,
                    ParentNodeId = _currentMbNode.ParentNodeId,
                    NodeType = _currentMbNode.NodeType,
                    Title = _currentMbNode.Title,
                    TableName = _currentMbNode.TableName,
                    TableNumber = _currentMbNode.TableNumber,
                },
                Current = 0,
                Total = 1
            };

            ProgressTaskForm.Start("正在初始化新建表格数据...", false, delegate (XAction<int, string> progressReport,
                XFunc<bool> checkCancel,
                Form f)
            {
                progressReport(-1, "");
                //计算最大排序号与工序编号
                var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                    new GetOrLoadInfosCommand
                    {
                        UnitProjectId = _unitProject.Id
                    }, m => m.ReturnInfos);

                // Numbering is scoped to the same template id, the same official flag and the same
                // folder, so tables from this template in another folder do not affect the new
                // numbers.
                var infoSameModels =
                    infos.XFindAll(m => m.MbNodeId == adding.Mb.Id && m.OfficialMb == adding.Mb.OfficialMb &&
                                        m.FolderId == folderId);
                
                int sortNo, serialNumber;
                // Both maxima are taken separately. For example, existing SortNo values 3 and 5
                // with SerialNumber values 2 and 4 give sortNo 6 and serialNumber 5. If XFindAll
                // returns null, the null-conditional comparison is false and both numbers start at
                // 1.
                if(infoSameModels?.Count > 0)
                {
                    sortNo = infoSameModels.Max(m => m.SortNo) + 1;
                    serialNumber = infoSameModels.Max(m => m.SerialNumber) + 1;
                }
                else 
                {
                    sortNo = 1;
                    serialNumber = 1;
                }
                    
                // One cell object is created here, filled lazily by getCellDataFunc and released
                // after AddTableForFill2 returns. The function is therefore only usable during
                // that call.
                var dataCell = CellUtils.GetCell(null);
                var getCellDataFunc = new XFunc<AxCELL50LibU.AxCell>(delegate
                {
                    // The cell is refilled from mbCellData, and the numbering helper is then given
                    // the sortNo computed above.
                    CellUtils.SetContent(dataCell, mbCellData);
                    //云南材料表，排序号乱问题：第一次添加不一定是000001开始的情况
                    BizUtils.YunnNanMaterialNoProcess(dataCell, sortNo);
                    return dataCell;
                });

                //格式化为字符串
                var serialNumberText = serialNumber.ToString("D3");
                // "D3" pads to at least three digits: 5 becomes "005", while 1000 stays "1000".
                var t1 = AddTableForFill2(adding.Mb, folderId, serialNumberText, sortNo, serialNumber, getCellDataFunc,
                    null,null,false,randomFillingRangeType);
                // The template is kept on the adding model so the upload thread started in the
                // second delegate can consume it.
                adding.Templates.Add(t1);

                // The cell is released only after AddTableForFill2 has finished, since that call
                // may run getCellDataFunc.
                CellUtils.Release(dataCell);
                progressReport(100, "");
            }, delegate(Form form)
            {
                // Further adds are switched off before the task is registered. The finally block
                // below switches them back on whether the upload succeeds or fails.
                _commandSender.Send(new StartAddingMbCommand {Enabled = false});
                // Dictionary.Add throws when an entry for this template id is already registered,
                // so only one add per template can be running at a time.
                _addingTasks.Add(adding.Mb.Id, adding);
                // The upload runs off the UI thread. Every change to InfoTreeView and
                // AddingProgressBar inside the thread goes through this.Invoke.
                adding.Task = new Thread(delegate()
                {
                    TreeNode folderNode = null;
                    try
                    {
                        if (folderId != null)
                        {
                            // Find with searchAllChildren false looks only at top-level nodes, so
                            // the folder node must sit at the root. If it is missing, indexing [0]
                            // throws, and the catch block then cleans up at root level because
                            // folderNode is still null.
                            folderNode = InfoTreeView.Nodes.Find(GetFolderNodeId(folderId.Value), false)[0];
                        }

                        foreach (var t in adding.Templates)
                        {
                            // The placeholder node is shown only while the form is in template
                            // view mode showing this same template. The Contains check stops it
                            // being added twice.
                            if (_isMbViewMode && _currentMbNode != null && adding.Mb.Id == _currentMbNode.Id)
                            {
                                this.Invoke(delegate
                                {
                                    if (folderId != null)
                                    {
                                        if (!folderNode.Nodes.Contains(adding.TreeNode))
                                        {
                                            folderNode.Nodes.Add(adding.TreeNode);
                                        }
                                    }
                                    else
                                    {
                                        if (!InfoTreeView.Nodes.Contains(adding.TreeNode))
                                        {
                                            InfoTreeView.Nodes.Add(adding.TreeNode);
                                        }
                                    }

                                    // The bar reflects adding.Current out of adding.Total as
                                    // computed by NumberUtils.GetPercentage.
                                    AddingProgressBar.Value =
                                        NumberUtils.GetPercentage(adding.Current, adding.Total);
                                    AddingProgressBar.Visible = true;
                                });
                            }

                            // The upload runs on the background thread, outside Invoke, so the UI
                            // stays responsive while it works. It returns the InfoModel that is
                            // mapped to a tree node below.
                            var newInfo = AddTableForUpload2(t);

                            this.Invoke(delegate
                            {
                                // The view conditions are checked again because the user may have
                                // switched to another template during the upload. In that case the
                                // tree is left alone.
                                if (_isMbViewMode && _currentMbNode != null && adding.Mb.Id == _currentMbNode.Id)
                                {
                                    if (folderId != null)
                                    {
                                        if (folderNode.Nodes.Contains(adding.TreeNode))
                                        {
                                            folderNode.Nodes.Remove(adding.TreeNode);
                                        }
                                    }
                                    else
                                    {
                                        if (InfoTreeView.Nodes.Contains(adding.TreeNode))
                                        {
                                            InfoTreeView.Nodes.Remove(adding.TreeNode);
                                        }
                                    }

                                    // With Current 0 and Total 1, 0 >= 0 holds, so the bar is
                                    // hidden after the single table. Current is incremented only
                                    // after this synchronous Invoke returns.
                                    if (adding.Current >= adding.Total - 1)
                                    {
                                        AddingProgressBar.Visible = false;
                                    }

                                    // The placeholder is replaced by the real node, which is
                                    // appended at the end of the same parent level. A target
                                    // folder is expanded first so the new node is visible.
                                    var infoNode = MappingInfoNode(newInfo);
                                    if (folderId != null)
                                    {
                                        if (!folderNode.IsExpanded) folderNode.Expand();
                                        folderNode.Nodes.Add(infoNode);
                                    }
                                    else
                                    {
                                        InfoTreeView.Nodes.Add(infoNode);
                                    }

                                    // Only the first table finished while any adds are pending
                                    // becomes the selected node. The flag is cleared in the
                                    // finally block once _addingTasks is empty.
                                    if (!_isShowCurrent)
                                    {
                                        InfoTreeView.SetCurrentNode(infoNode, true);
                                        _isShowCurrent = true;
                                    }
                                }
                            });
                            // Progress advances only after the UI update, so the last-item check
                            // above sees the value from before this increment.
                            adding.Current++;
                        }

                        // The usage-count event is published only after every template has been
                        // uploaded. An exception skips it.
                        _eventPublisher.Publish(new ChangeMbUsedCountEvent
                        {
                            Id = adding.Mb.Id,
                        });
                    }
                    catch (Exception ex)
                    {
                        // On failure the error is logged, the placeholder is removed from its
                        // folder or from the root, the bar is hidden and the message is shown to
                        // the user.
                        _log.Error(ex);
                        this.Invoke(delegate
                        {
                            if (folderNode != null)
                            {
                                if (folderNode.Nodes.Contains(adding.TreeNode))
                                {
                                    folderNode.Nodes.Remove(adding.TreeNode);
                                }
                            }
                            else
                            {
                                if (InfoTreeView.Nodes.Contains(adding.TreeNode))
                                {
                                    InfoTreeView.Nodes.Remove(adding.TreeNode);
                                }
                            }

                            AddingProgressBar.Visible = false;
                            MessageBoxDialog.Show("应用程序异常：" + ex.Message, "异常提示",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                        });
                    }
                    finally
                    {
                        // This cleanup runs on success and on failure: adds are switched back on
                        // and this template's entry is unregistered.
                        _commandSender.Send(new StartAddingMbCommand {Enabled = true});
                        if (_addingTasks.ContainsKey(adding.Mb.Id))
                        {
                            _addingTasks.Remove(adding.Mb.Id);
                        }

                        // _isShowCurrent is reset only when no other template is still being
                        // added, so a later batch can select its first table again.
                        if (!(_addingTasks.Count > 0))
                        {
                            _isShowCurrent = false;
                        }
                    }
                });
                // As a background thread it does not keep the process alive when the application
                // exits.
                adding.Task.IsBackground = true;
                adding.Task.Start();
            }, null,
                null, _log, 500);
        }
        
        // ================ WebSocket 节点操作方法 ================
        
        private void openNodeWebSocket(long? tableId, WebSocketSession session = null)
        {
            // A missing id ends the request at once. Every reply in these handlers depends on a
            // non-null session, so callers without a session get no response either way.
            if (!tableId.HasValue)
            {
                if (session != null) session.Send(WebSocketResponse.Failure("openNode", "请求参数 tableId 不能为空"));
                return;
            }
            
            // The work runs on a new thread because it may sleep for up to about ten seconds while
            // waiting for the template view, which must not block the UI thread.
            new Thread(() =>
            {
                try
                {
                    var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(new GetInfoCommand {InfoId = tableId.Value}, m => m.ReturnInfo);
                    // If the table is not found and a unit project is open, the table list is
                    // force-reloaded once and the lookup is retried a single time.
                    if (info == null && _unitProject != null)
                    {
                        // 数据库也没有，强制从资源服务器拉一次
                        _commandSender.Send(new GetOrLoadInfosCommand { UnitProjectId = _unitProject.Id, MustRefresh = true });
                        info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(new GetInfoCommand { InfoId = tableId.Value }, m => m.ReturnInfo);
                    }

                    if (info == null)
                    {
                        if (session != null) session.Send(WebSocketResponse.Failure("openNode", "未找到该表格节点"));
                        return;
                    }

                    //显示表格清册 Tab
                    _commandSender.Send(new ShowLeftTabCommand() { Tab = ShowLeftTabCommand.TabType.Mb });

                    //显示该表格模板
                    _commandSender.Send(new ShowMbNodeCommand()
                    {
                        MbNodeId = info.MbNodeId,
                        OfficialMb = info.OfficialMb
                    });

                    // This polls _currentMbNode once a second, up to 10 times (about 10 seconds),
                    // to confirm that ShowMbNodeCommand has switched the view to the table's
                    // template and official flag.
                    int waitCount = 0;
                    bool show = false;
                    while (waitCount < 10)
                    {
                        waitCount++;
                        Thread.Sleep(1000);
                        if (_currentMbNode?.Id == info.MbNodeId && _currentMbNode?.OfficialMb == info.OfficialMb)
                        {
                            show = true;
                            break;
                        }
                    }

                    if (!show)
                    {
                        if (session != null) session.Send(WebSocketResponse.Failure("openNode", "加载模板超时"));
                        return;
                    }

                    // The tree lookup and selection run on the UI thread. Find with true searches
                    // all levels, so tables inside folders are found too.
                    this.Invoke(new MethodInvoker(delegate ()
                    {
                        var nodeId = GetInfoNodeId(tableId.Value);
                        var ns = InfoTreeView.Nodes.Find(nodeId, true);
                        if (ns != null && ns.Length > 0)
                        {
                            var node = ns[0];
                            InfoTreeView.SetCurrentNode(node, true);
                            node.EnsureVisible();
                            if (session != null) session.Send(WebSocketResponse.Success("openNode", "节点打开成功", new {tableId = tableId.Value}));
                        }
                        else
                        {
                            if (session != null) session.Send(WebSocketResponse.Failure("openNode", "未在树中找到该节点"));
                        }
                    }));
                }
                catch (Exception ex)
                {
                    // Any failure, including one inside the Invoke, is returned to the session
                    // with its message and then logged.
                    if (session != null) session.Send(WebSocketResponse.Failure("openNode", "打开节点失败：" + ex.Message));
                    _log.Error("openNodeWebSocket error", ex);
                }
            }).Start();
        }

        private void openPackageWebSocket(long? tableId, WebSocketSession session = null)
        {
            if (!tableId.HasValue)
            {
                if (session != null) session.Send(WebSocketResponse.Failure("openNodePkg", "请求参数 tableId 不能为空"));
                return;
            }
            
            new Thread(() =>
            {
                try
                {
                    // The lookup and single forced reload follow the same steps as
                    // openNodeWebSocket, but replies use the "openNodePkg" action name.
                    var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(new GetInfoCommand {InfoId = tableId.Value}, m => m.ReturnInfo);
                    if (info == null && _unitProject != null)
                    {
                        // 数据库也没有，强制从资源服务器拉一次
                        _commandSender.Send(new GetOrLoadInfosCommand { UnitProjectId = _unitProject.Id, MustRefresh = true });
                        info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(new GetInfoCommand { InfoId = tableId.Value }, m => m.ReturnInfo);
                    }

                    if (info == null)
                    {
                        if (session != null) session.Send(WebSocketResponse.Failure("openNodePkg", "未找到该表格节点"));
                        return;
                    }

                    _commandSender.Send(new ShowLeftTabCommand() { Tab = ShowLeftTabCommand.TabType.Package });

                    //获取对应的工序包ID
                    var packages = _commandSender.SendAndGetResult<List<InfoPackageModel>, GetOrLoadPackagesCommand>(
                        new GetOrLoadPackagesCommand {UnitProjectId = _unitProject.Id, MustRefresh = true},
                        m => m.ReturnPackages);
                    // Packages are force-reloaded, and the first one whose Items contain this
                    // table's id is chosen. Packages with null Items are skipped.
                    var package = packages.XFind(m => m.Items != null && m.Items.XAny(m2 => m2.InfoId == info.Id));
                    if (package == null)
                    {
                        if (session != null) session.Send(WebSocketResponse.Failure("openNodePkg", "未找到该表格所属工序"));
                        return;
                    }

                    //展示此工序
                    _commandSender.Send(new ShowPackageNodeCommand()
                    {
                        TablePackageId = package.TablePackageId
                    });

                    int waitCount = 0;
                    bool show = false;
                    // The package view gets up to 30 one-second polls (about 30 seconds), checking
                    // that _currentTablePackage matches the chosen package.
                    while (waitCount < 30)
                    {
                        waitCount++;
                        Thread.Sleep(1000);
                        if (_currentTablePackage?.Id == package.TablePackageId)
                        {
                            show = true;
                            break;
                        }
                    }

                    if (!show)
                    {
                        if (session != null) session.Send(WebSocketResponse.Failure("openNodePkg", "加载工序超时"));
                        return;
                    }

                    this.Invoke(new MethodInvoker(delegate ()
                    {
                        var nodeId = GetInfoNodeId(tableId.Value);
                        var ns = PackageTreeView.Nodes.Find(nodeId, true);
                        // If the node is not in PackageTreeView yet, the package tree is reloaded
                        // once and searched again before failure is reported.
                        if (ns == null || ns.Length == 0)
                        {
                            LoadPackageTreeNodes(null, null, true);
                            ns = PackageTreeView.Nodes.Find(nodeId, true);
                        }

                        if (ns != null && ns.Length > 0)
                        {
                            var node = ns[0];
                            PackageTreeView.SetCurrentNode(node, true);
                            node.EnsureVisible();
                            if (session != null) session.Send(WebSocketResponse.Success("openNodePkg", "节点打开成功", new {tableId = tableId.Value}));
                        }
                        else
                        {
                            if (session != null) session.Send(WebSocketResponse.Failure("openNodePkg", "未在工序树中找到该表格"));
                        }
                    }));
                }
                catch (Exception ex)
                {
                    if (session != null) session.Send(WebSocketResponse.Failure("openNodePkg", "打开节点失败：" + ex.Message));
                    _log.Error("openPackageWebSocket error", ex);
                }
            }).Start();
        }
        
        private void deleteNodeWebSocket(long? tableId, WebSocketSession session = null)
        {
            if (!tableId.HasValue)
            {
                if (session != null) session.Send(WebSocketResponse.Failure("deleteNode", "请求参数 tableId 不能为空"));
                return;
            }

            // The whole delete runs synchronously on the UI thread through Invoke, so the calling
            // thread waits until the node is deleted or the error is reported.
            this.Invoke(new MethodInvoker(delegate ()
            {
                try
                {
                    //显示表格清册 Tab
                    _commandSender.Send(new ShowLeftTabCommand() { Tab = ShowLeftTabCommand.TabType.Mb });

                    //寻找到这个表格节点
                    var nodeId = GetInfoNodeId(tableId.Value);
                    // Unlike openNodeWebSocket, no template is shown first, so the table is found
                    // only if InfoTreeView already contains its node at some level.
                    var ns = InfoTreeView.Nodes.Find(nodeId, true);
                    if (ns != null && ns.Length > 0)
                    {
                        //删除节点
                        DeleteInfoNode(ns[0]);
                        // Success is reported only after DeleteInfoNode returns without throwing.
                        // An exception goes to the catch block and is reported there instead.
                        if (session != null) session.Send(WebSocketResponse.Success("deleteNode", "删除成功", new {tableId = tableId.Value}));
                    }
                    else
                    {
                        if (session != null) session.Send(WebSocketResponse.Failure("deleteNode", "未找到该节点"));
                    }
                }
                catch (Exception ex)
                {
                    if (session != null) session.Send(WebSocketResponse.Failure("deleteNode", "删除失败：" + ex.Message));
                    _log.Error("deleteNodeWebSocket error", ex);
                }
            }));
        }
    }
}
