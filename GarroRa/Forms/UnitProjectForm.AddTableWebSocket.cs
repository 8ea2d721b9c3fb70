/*
 * Builds one new table record per entry in parts for a template node, and reports the outcome to
 * an optional WebSocket session. The method first validates the opened unit project, the optional
 * info, the template node and the optional folder, and answers the session with a failure at the
 * first check that fails. Inside LoadingTaskForm.Start, the first callback fills template cell
 * data into one shared AxCell and prepares a template per part. The second callback registers the
 * job in _addingTasks and starts a background thread that saves each template and swaps a
 * placeholder tree node for the saved record's node. That thread then refreshes the cached infos,
 * packages and folders.
 */
using AxCELL50LibU;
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
using GarroRa.Commands.Mains;
using GarroRa.Commands.Mbs;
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
using SyveNor;
using Spring.Context.Support;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.SessionState;
using System.Windows.Forms;
using RefreshDataCommand = GarroRa.Commands.UnitProjects.RefreshDataCommand;
using InfoCellFileType = GarroRa.Models.InfoCellFileType;

namespace GarroRa.Forms
{
    public partial class UnitProjectForm : Form, ICommandHandler<ShowAddTableCommand>, ICommandHandler<ShowAddPackageCommand>, ICommandHandler<ShowUnitProjectSelectCommand>,
        ICommandHandler<ReloadDataCommand>, ICommandHandler<ShowBuildBaoYanCommand>, ICommandHandler<ShowBuildYuanShiCommand>, ICommandHandler<ShowBuildCollectionCommand>,
        ICommandHandler<TurnViewModeCommand>, ICommandHandler<GetInfoMbNodeIdsCommand>, ICommandHandler<GetInfoTablePackageIdsCommand>, ICommandHandler<PrintCommand>,
        ICommandHandler<GetMbUsedCountCommand>, ICommandHandler<GetTablePackageUsedCountCommand>, ICommandHandler<RefreshDataCommand>, ICommandHandler<ExportCommand>, ICommandHandler<RefreshAllTableCommand>,
        ICommandHandler<ShowCurrentNodePropertyEditCommand>, ICommandHandler<FastAddTableCommand>, ICommandHandler<FastAddPackageCommand>, ICommandHandler<ExportSummaryCommand>,
        ICommandHandler<GetInfoModelCommand>, ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<GetCurrentViewModeCommand>, ICommandHandler<QueryInfoPackageCommand>, ICommandHandler<RefreshInfoNodeCommand>, ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>, IEventHandler<ChangeUnitProjectEvent>, IEventHandler<ChangeMbNodeEvent>, IEventHandler<ChangePackageNodeEvent>,
        IEventHandler<OpenUnitProjectEvent>, IEventHandler<RefreshDataEvent>, IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// getCellDataFunc, when given, replaces the template's stored cell data; info, when given,
        /// must belong to the opened unit project and can choose a different template node and
        /// source cells to copy; folderId null means the tables go at the root; session null means
        /// no reply is sent on any path.
        /// </summary>
        private void addTableWebSocket(List<string> parts, XFunc<byte[]> getCellDataFunc, bool fillAllProjectInfo, long? folderId,
           InfoModel info = null, WebSocketSession session = null)
        {
            // Each early return below sends a named "addTable" failure only when a session exists,
            // and it happens before any progress form or thread is started.
            if (_unitProject == null)
            {
                if (session != null) session.Send(WebSocketResponse.Failure("addTable", "打开单位工程"));
                return;
            }
            if (info != null)
            {
                // An info from another unit project is refused outright instead of being applied
                // to the opened one.
                if (_unitProject.Id != info.UnitProjectId)
                {
                    if (session != null) session.Send(WebSocketResponse.Failure("addTable", "当前打开单位工程与输入的单位工程不一致"));
                    return;
                }
            }
            // The info list is loaded before parts is checked and is captured by the build
            // callback, where it seeds the sort and serial numbers.
            var unitProjectInfos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(new GetOrLoadInfosCommand()
            {
                UnitProjectId = _unitProject.Id
            }, m => m.ReturnInfos);
            // The null-conditional makes a null list compare as false, so both null and empty
            // parts are rejected.
            if (!(parts?.Count > 0))
            {
                if (session != null) session.Send(WebSocketResponse.Failure("addTable", "请求参数 parts 不能为空"));
                return;
            }

            var mbNode = _currentMbNode; //默认当前模板节点，输入单位工程模板节点时改为输入模板节点
            // A MbNodeId of 0 is treated as "not given", so the currently selected template node
            // is kept.
            if (info != null && info.MbNodeId != 0)
            {
                mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
                {
                    MbNodeId = info.MbNodeId,
                    OfficialMb = info.OfficialMb
                }, m => m.ReturnInfo);
            }
            if (mbNode == null)
            {
                if (session != null) session.Send(WebSocketResponse.Failure("addTable", "未找到对应的模板节点"));
                return;
            }
            // _addingTasks is keyed only by template node Id, so a second request for a template
            // whose build has not finished is turned away until the thread's finally block removes
            // the key.
            if (_addingTasks.ContainsKey(mbNode.Id))
            {
                if (session != null) session.Send(WebSocketResponse.Failure("addTable", "当前模板正在建表，请稍后重试"));
                return;
            }
            // The folder list is force-refreshed so that a folder created just before this request
            // can still be found by Id.
            if (folderId != null)
            {
                //先通知数据层刷新，并判断是否存在此目录
                var folders = _commandSender.SendAndGetResult<List<FolderModel>, GetOrLoadFoldersCommand>(new GetOrLoadFoldersCommand()
                {
                    UnitProjectId = _unitProject.Id,
                    MustRefresh = true
                }, m => m.ReturnFolders);
                // Either an unloaded list or an unknown Id ends the request, because the
                // background thread later looks up the folder's tree node and takes its first
                // match.
                if (folders == null || folders.Find(m => m.Id == folderId.Value) == null)
                {
                    if (session != null) session.Send(WebSocketResponse.Failure("addTable", "目录不存在或未加载"));
                    return;
                }
            }
            // The template tab is shown because the placeholder and new record nodes are only
            // drawn in template view mode.
            _commandSender.Send(new ShowLeftTabCommand() { Tab = ShowLeftTabCommand.TabType.Mb });

            // Mb copies only the fields the later steps read from mbNode, and Current/Total drive
            // the progress bar, for example Total 3 for three parts.
            var addingModel = new AddingModel("Table2")
            {
                Mb = new UniteMbNodeModel
                {
                    OfficialMb = mbNode.OfficialMb,
                    Id = mbNode.Id,
                    ParentNodeId = mbNode.ParentNodeId,
                    NodeType = mbNode.NodeType,
                    Title = mbNode.Title,
                    TableName = mbNode.TableName,
                    TableNumber = mbNode.TableNumber
                },
                Current = 0,
                Total = parts.Count
            };
            //添加资料的方式：先添加加号节点，资料保存完成后，将加号节点换成资料节点。
            LoadingTaskForm.Start("建表中...", false, (progressReport, checkCancel, _) =>
            {
                //按顺序创建表格
                //获取当前目录下同一模板的资料，目录为null表示在根目录下添加
                var infos = unitProjectInfos.XFindAll(m => m.MbNodeId == addingModel.Mb.Id && m.OfficialMb == addingModel.Mb.OfficialMb
                                && m.FolderId == folderId);
                //取已有资料的最大排序号和流水号，依次加1
                int pnsSiteOrder, serialNumberTemp;
                // Numbering continues after existing records of the same template and folder, for
                // example max SortNo 4 and max SerialNumber 7 with three parts give sort numbers
                // 5, 6, 7 and serial numbers 8, 9, 10.
                if (infos?.Count > 0)
                {
                    pnsSiteOrder = infos.Max(m => m.SortNo) + 1;
                    serialNumberTemp = infos.Max(m => m.SerialNumber) + 1;
                }
                else
                {
                    pnsSiteOrder = 1;
                    serialNumberTemp = 1;
                }
                RandomFillingRangeType? rangeType = default(RandomFillingRangeType);
                byte[] mbCellData;
                // Cell data supplied by the caller takes the place of the template's data and
                // switches the fill range to HasValueCells; otherwise the range stays at the enum's
                // default value.
                if (getCellDataFunc != null)
                {
                    mbCellData = getCellDataFunc();
                    rangeType = RandomFillingRangeType.HasValueCells;
                }
                else
                {
                    mbCellData = _commandSender.SendAndGetResult<byte[], GetMbNodeCellDataCommand>(new GetMbNodeCellDataCommand()
                    {
                        MbNodeId = mbNode.Id,
                        OfficialMb = mbNode.OfficialMb
                    }, m => m.ReturnCellData);

                }
                // One AxCell is reused by all three loaders and for every part, and each loader
                // overwrites its content before returning it; it is released only after the loop,
                // so the loaders must not be called after that point.
                var cell = CellUtils.GetCell();
                // The lambda captures the variable pnsSiteOrder rather than its value, so each
                // call numbers the cell with the order current at that moment, which advances once
                // per part.
                XFunc<AxCell> getCell = () =>
                {
                    //单元格填充
                    CellUtils.SetContent(cell, mbCellData);
                    BizUtils.YunnNanMaterialNoProcess(cell, pnsSiteOrder);
                    return cell;
                };
                // Returns the info's BaoYan cell content only when isCopyBy is set and the info
                // has such a file; a null return means there is nothing to copy.
                XFunc<AxCell> getCell2 = () =>
                {
                    if (info != null && info.BaoYanCellFileId != null && isCopyBy)
                    {
                        var baoYanCellData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.BaoYan
                        }, m => m.ReturnCellData);
                        if (baoYanCellData != null)
                        {
                            CellUtils.SetContent(cell, baoYanCellData);
                            BizUtils.YunnNanMaterialNoProcess(cell, pnsSiteOrder);
                            return cell;
                        }
                    }
                    return null;
                };
                // Same as the BaoYan loader but for the YuanShi file and isCopyYs, and it skips
                // YunnNanMaterialNoProcess, so the copied content is kept without renumbering.
                XFunc<AxCell> getCell3 = () =>
                {
                    if (info != null && info.YuanShiCellFileId != null && isCopyYs)
                    {
                        var originalCellData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.YuanShi
                        }, m => m.ReturnCellData);
                        if (originalCellData != null)
                        {
                            CellUtils.SetContent(cell, originalCellData);
                            return cell;
                        }
                    }
                    return null;
                };
                // Parts are handled in list order, so the first part gets the lowest sort and
                // serial numbers.
                foreach (var part in parts)
                {
                    var template = AddTableForFill2(addingModel.Mb, folderId, part, pnsSiteOrder, serialNumberTemp, getCell, getCell2, getCell3, fillAllProjectInfo, rangeType);
                    addingModel.Templates.Add(template);

                    pnsSiteOrder++;
                    serialNumberTemp++;
                }
                // The shared cell is released once all templates are prepared.
                CellUtils.Release(cell);
            }, form =>
            {
                //开始设置忙碌状态
                _commandSender.Send(new StartAddingMbCommand()
                {
                    Enabled = false
                });
                // Registration happens here, in the second callback, so the duplicate check above
                // only blocks new requests once this point is reached.
                _addingTasks.Add(addingModel.Mb.Id, addingModel);
                //异步后台保存、进度展示，保存时转到前台展示
                addingModel.Task = new Thread(() =>
                {
                    // folderNode stays null until the lookup succeeds, which is why the catch
                    // block checks it before use.
                    TreeNode folderNode = null;
                    List<long> infoIds = new List<long>();
                    try
                    {
                        if (folderId != null)
                        {
                            // Find with false searches only the tree's top-level nodes, and [0]
                            // assumes the folder node is there.
                            folderNode = InfoTreeView.Nodes.Find(GetFolderNodeId((long)folderId), false)[0];
                        }
                        // Templates are saved one at a time in order; an exception stops the loop,
                        // so records saved before it stay saved while later ones are never
                        // attempted.
                        foreach (var template in addingModel.Templates)
                        {
                            //前台展示
                            if (_isMbViewMode && _currentMbNode != null && addingModel.Mb.Id == _currentMbNode.Id)
                            {
                                //将加号节点添加进模板树
                                this.Invoke(() =>
                                {
                                    if (folderId != null)
                                    {
                                        if (!folderNode.Nodes.Contains(addingModel.TreeNode))
                                        {
                                            folderNode.Nodes.Add(addingModel.TreeNode);
                                        }
                                    }
                                    else
                                    {
                                        if (!InfoTreeView.Nodes.Contains(addingModel.TreeNode))
                                        {
                                            InfoTreeView.Nodes.Add(addingModel.TreeNode);
                                        }
                                    }
                                    // The bar shows progress before the current save, for example
                                    // 0 of 3 gives 0 percent on the first record.
                                    AddingProgressBar.Value = NumberUtils.GetPercentage(addingModel.Current, addingModel.Total);
                                    AddingProgressBar.Visible = true;
                                });
                            }

                            //后台保存
                            var newInfo = AddTableForUpload2(template);
                            // The Ids are gathered in save order and returned in the success
                            // reply.
                            infoIds.Add(newInfo.Id);
                            //前台展示
                            this.Invoke(() =>
                            {
                                //删除加号节点
                                if (_isMbViewMode && _currentMbNode != null && addingModel.Mb.Id == _currentMbNode.Id)
                                {
                                    if (folderId != null)
                                    {
                                        if (folderNode.Nodes.Contains(addingModel.TreeNode))
                                        {
                                            folderNode.Nodes.Remove(addingModel.TreeNode);
                                        }
                                    }
                                    else
                                    {
                                        if (InfoTreeView.Nodes.Contains(addingModel.TreeNode))
                                        {
                                            InfoTreeView.Nodes.Remove(addingModel.TreeNode);
                                        }
                                    }
                                    // With Total 3, the bar is hidden while handling Current 2,
                                    // the last record, because Current is only incremented after
                                    // this block.
                                    if (addingModel.Current >= addingModel.Total - 1)
                                    {
                                        AddingProgressBar.Visible = false;
                                    }
                                    //将当前资料节点添加进去
                                    var infoNode = MappingInfoNode(newInfo);
                                    if (folderId != null)
                                    {
                                        if (!folderNode.IsExpanded)
                                        {
                                            folderNode.Expand();
                                        }
                                        folderNode.Nodes.Add(infoNode);
                                    }
                                    else
                                    {
                                        InfoTreeView.Nodes.Add(infoNode);
                                    }
                                    // _isShowCurrent selects only the first saved record among all
                                    // running builds, and it is reset in finally once no build
                                    // remains.
                                    if (!_isShowCurrent)
                                    {
                                        InfoTreeView.SetCurrentNode(infoNode);
                                        _isShowCurrent = true;
                                    }
                                }
                            });

                            addingModel.Current++;
                        }
                        //保存成功，发送模板已有数量发生变化事件
                        _eventPublisher.Publish(new ChangeMbUsedCountEvent() { Id = addingModel.Mb.Id });
                        _commandSender.Send(new GetOrLoadInfosCommand()
                        {
                            UnitProjectId = _unitProject.Id,
                            MustRefresh = true
                        });
                        _commandSender.Send(new GetOrLoadPackagesCommand()
                        {
                            UnitProjectId = _unitProject.Id,
                            MustRefresh = true
                        });
                        _commandSender.Send(new GetOrLoadFoldersCommand()
                        {
                            UnitProjectId = _unitProject.Id,
                            MustRefresh = true
                        });
                        if (session != null)
                        {
                            session.Send(WebSocketResponse.Success("addTable", "建表成功", new { ids = infoIds }));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The session gets the exception message, and the user gets a dialog as
                        // well, whether or not a session exists.
                        if (session != null)
                        {
                            session.Send(WebSocketResponse.Failure("addTable", "建表失败：" + ex.Message));
                        }
                        _log.Error(ex);
                        // Tree and bar cleanup runs on the UI thread and does not check the view
                        // mode, because the Contains checks already skip a placeholder that was
                        // never added.
                        this.Invoke(() =>
                        {
                            //将加号节点删除
                            if (folderId != null)
                            {
                                if (folderNode != null && folderNode.Nodes.Contains(addingModel.TreeNode))
                                {
                                    folderNode.Nodes.Remove(addingModel.TreeNode);
                                }
                            }
                            else
                            {
                                if (InfoTreeView.Nodes.Contains(addingModel.TreeNode))
                                {
                                    InfoTreeView.Nodes.Remove(addingModel.TreeNode);
                                }
                            }
                            AddingProgressBar.Visible = false;
                            MessageBoxDialog.Show($"应用程序异常：{ex.Message}", "异常提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        });
                    }
                    finally
                    {
                        //结束设置忙碌状态
                        _commandSender.Send(new StartAddingMbCommand()
                        {
                            Enabled = true
                        });
                        if (_addingTasks.ContainsKey(addingModel.Mb.Id))
                        {
                            _addingTasks.Remove(addingModel.Mb.Id);
                        }
                        // Once no builds remain, the next build will again select its first saved
                        // record.
                        if (_addingTasks.Count <= 0)
                        {
                            _isShowCurrent = false;
                        }
                    }
                });
                // As a background thread it does not keep the application running if the form's
                // process exits during a build.
                addingModel.Task.IsBackground = true;
                addingModel.Task.Start();
            }, null, null, _log);
        }
    }
}
