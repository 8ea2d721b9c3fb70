/*
 * Part of the unit project form that submits selected information records and creates batches of
 * tables from a table package. The four submit menu handlers first ask for any open cell to be
 * saved, then collect InfoModel tags from the selected tree nodes and pass them to InfosSubmit,
 * which asks the bus for a submit page URL and opens it in a popup. OpenSearchForm keeps one
 * package search dialog, which scans the package tree and jumps to the node the user picks. The
 * ShowAddPackageCommand handler checks the trial limit, resolves the table package and then either
 * builds tables one by one for a chosen WBS node or sends
 * PrepareAddTableAndStatisticsPackageCommand for a list of parts. Both paths run under
 * LoadingTaskForm and route UI work through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Forms;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Stations;
using GarroRa.Commands2.TablePackageDatas;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Forms.Wbs1;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using RefreshDataCommand = GarroRa.Commands.UnitProjects.RefreshDataCommand;
using GarroRa.Commands.UnitProjects.UnitProjectWbsCell;
using GetOrLoadWbsCommand = GarroRa.Commands2.Wbs1Datas.GetOrLoadWbsCommand;
using WelvoZo.Forms.Common;

namespace GarroRa.Forms
{
    public partial class UnitProjectForm : Form,
        ICommandHandler<ShowAddTableCommand>,
        ICommandHandler<ShowAddPackageCommand>,
        ICommandHandler<PrepareAddTableAndStatisticsPackageCommand>,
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
        #region Fucking detail

        // Sends the ids of the given records to GetInfoSubmitPageCommand and reads back the page
        // URL, then opens that URL in a popup. An empty list is still sent, so the page is
        // requested even when nothing was selected.
        private void InfosSubmit(List<InfoModel> infos, bool sign)
        {
            // Only the Id of each record is sent; sign is passed through unchanged and also picks
            // the popup title below.
            string url = _commandSender.SendAndGetResult<string, GetInfoSubmitPageCommand>(
                new GetInfoSubmitPageCommand()
                {
                    InfoIds = infos.Mapping(m => m.Id),
                    Sign = sign
                }, m => m.ReturnUrl);

            // The Width of 98 and Height of 90 are given together with IsPercenty, and the
            // WindowsKey stays the same on every call whether sign is true or false.
            _commandSender.Send(new ShowPopUpWindowsCommand()
            {
                Url = url,
                Width = 98,
                Height = 90,
                IsPercenty = true,
                Position = ShowPopUpWindowsCommand.PositionType.Center,
                Resizeable = true,
                Title = sign ? "提交签章" : "提交文件",
                WindowsKey = "submitinfos"
            });
        }

        private void InfoSubmitSignMenuItem_Click(object sender, EventArgs e)
        {
            // Saves any cell that is open for editing before collecting, so the submit page works
            // with the stored content.
            _commandSender.Send(new SaveCellIfOpenCommand());

            List<InfoModel> models = new List<InfoModel>();
            // Only nodes whose Tag is an InfoModel are taken; all other selected nodes are
            // skipped, and the list is not de-duplicated.
            foreach (TreeNode node in this.InfoTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel)
                {
                    models.Add((InfoModel)node.Tag);
                }
            }
            InfosSubmit(models, true);
        }

        private void InfoSubmitFileMenuItem_Click(object sender, EventArgs e)
        {
            // Same flow as the signed submit above, but InfosSubmit gets sign = false.
            _commandSender.Send(new SaveCellIfOpenCommand());

            List<InfoModel> models = new List<InfoModel>();
            foreach (TreeNode node in this.InfoTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel)
                {
                    models.Add((InfoModel)node.Tag);
                }
            }
            InfosSubmit(models, false);
        }

        private void PackageSubmitSignMenuItem_Click(object sender, EventArgs e)
        {
            // Saves any open cell first, as the info tree handlers do.
            _commandSender.Send(new SaveCellIfOpenCommand());

            List<InfoModel> models = new List<InfoModel>();
            // A selected record node adds its own record. A selected package node adds the records
            // of its direct children only, one level down. Contains keeps a record that is reached
            // both ways from being added twice: selecting a package and one of its children yields
            // that child once.
            foreach (TreeNode node in this.PackageTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel)
                {
                    InfoModel im = (InfoModel)node.Tag;
                    if (!models.Contains(im))
                    {
                        models.Add(im);
                    }
                }
                else if (node.Tag is InfoPackageModel)
                {
                    foreach (TreeNode cNode in node.Nodes)
                    {
                        if (cNode.Tag is InfoModel)
                        {
                            InfoModel im = (InfoModel)cNode.Tag;
                            if (!models.Contains(im))
                            {
                                models.Add(im);
                            }
                        }
                    }
                }
            }
            InfosSubmit(models, true);
        }

        private void PackageSubmitFileMenuItem_Click(object sender, EventArgs e)
        {
            // Same collection as PackageSubmitSignMenuItem_Click, ending with sign = false.
            _commandSender.Send(new SaveCellIfOpenCommand());

            List<InfoModel> models = new List<InfoModel>();
            foreach (TreeNode node in this.PackageTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel)
                {
                    InfoModel im = (InfoModel)node.Tag;
                    if (!models.Contains(im))
                    {
                        models.Add(im);
                    }
                }
                else if (node.Tag is InfoPackageModel)
                {
                    foreach (TreeNode cNode in node.Nodes)
                    {
                        if (cNode.Tag is InfoModel)
                        {
                            InfoModel im = (InfoModel)cNode.Tag;
                            if (!models.Contains(im))
                            {
                                models.Add(im);
                            }
                        }
                    }
                }
            }
            InfosSubmit(models, false);
        }

        #endregion

        /// <summary>
        /// 打开搜索
        /// </summary>
        private void OpenSearchForm()
        {
            // The dialog is created once and created again only after it has been disposed.
            // Otherwise the existing instance is shown again with its earlier state.
            if (_searchForm == null || _searchForm.IsDisposed)
            {
                // The first callback does the search. It walks every node of the package tree and
                // reports the nodes whose Tag is an InfoPackageModel and whose text contains the
                // keyword. string.Contains is an ordinal, case-sensitive match.
                _searchForm = new SearchPackagePartDialog((keyword, searchData) =>
                {
                    foreach (var curNode in TreeNodeUtils.GetAllNodes(this.PackageTreeView))
                    {
                        if (curNode.Tag != null && curNode.Tag is InfoPackageModel && curNode.Text.Contains(keyword))
                        {
                            var package = curNode.Tag as InfoPackageModel;
                            searchData.ReturnItemAction(new SearchPackagePartDialog.ItemModel()
                            {
                                Package = package
                            });
                        }

                        // The cancel flag is checked after every node, so a stopped search ends at
                        // the next node rather than after the whole tree.
                        if (searchData.CheckCancelFunc())
                        {
                            break;
                        }
                    }
                }, (item) =>
                {
                    // The second callback handles a picked result. The node id and the current
                    // left tab are read on the calling thread, and the tab switch and node lookup
                    // then run on a worker item.
                    string nodeId = GetInfoPackageNodeId(item.Package.Id);
                    var currentLeftTab = _commandSender.SendAndGetResult<GetCurrentLeftTabCommand.TabType, GetCurrentLeftTabCommand>(new GetCurrentLeftTabCommand(),
                        m => m.ReturnCurrentTab);
                    ThreadUtils.QueueUserWorkItem((state) =>
                    {
                        // When the package tab is not showing, it is switched first. The 500 ms
                        // sleep gives the tree time to appear before the lookup, and it runs on
                        // the worker so the UI thread is not held.
                        if (currentLeftTab != GetCurrentLeftTabCommand.TabType.Package)
                        {
                            _commandSender.Send(new ShowLeftTabCommand()
                            {
                                Tab = ShowLeftTabCommand.TabType.Package
                            });
                            Thread.Sleep(500);
                        }

                        // Tree nodes are touched only through Invoke, because this code runs on a
                        // worker thread.
                        this.Invoke(() =>
                        {
                            // Find searches all levels by node key (the true argument), and only
                            // the first match is used. If nothing matches, nothing is selected.
                            var nodes = this.PackageTreeView.Nodes.Find(nodeId, true);
                            if (nodes != null && nodes.Length > 0)
                            {
                                var node = nodes[0];

                                // A package node that has children selects its first child instead
                                // of itself. For example, a package with tables T1 and T2 puts the
                                // cursor on T1.
                                if (node.Nodes?.Count > 0)
                                {
                                    var childNode = node.Nodes[0];
                                    this.PackageTreeView.SetCurrentNode(childNode, true);
                                    childNode.EnsureVisible();
                                }
                                else
                                {
                                    this.PackageTreeView.SetCurrentNode(node, true);
                                    node.EnsureVisible();
                                }
                            }
                        });
                    }, null);
                }, () => _commandSender.SendAndGetResult<List<string>, GetSearchKeywordsCommand>(
                    new GetSearchKeywordsCommand(), m => m.ReturnKeywordList), (keywords) =>
                {
                    // The last two callbacks load the stored keyword list for the dialog and
                    // append new keywords through the bus.
                    _commandSender.Send(new AppendSearchKeywordCommand()
                    {
                        Keywords = keywords,
                    });
                })
                {
                    StartPosition = FormStartPosition.CenterScreen,
                };

                _searchForm.Show(this);
            }
            else
            {
                // Hiding and then showing again re-displays the existing dialog owned by this form
                // instead of creating a second one.
                _searchForm.Hide();
                _searchForm.Show(this);
            }
        }

        private void SearchPackagePartButton_Click(object sender, EventArgs e)
        {
            OpenSearchForm();
        }

        #region 命令处理

        void ICommandHandler<ShowAddTableCommand>.Handle(ShowAddTableCommand command)
        {
            // The last two arguments of ShowAddTable are passed as null.
            ShowAddTable(command.Parts, command.GetCellDataFunc, command.FillAllProjectInfo, null, null);
        }

        void ICommandHandler<FastAddTableCommand>.Handle(FastAddTableCommand command)
        {
            FastAddTable();
        }

        void ICommandHandler<FastAddPackageCommand>.Handle(FastAddPackageCommand command)
        {
            FastAddPackage();
        }

        void ICommandHandler<ShowAddPackageCommand>.Handle(ShowAddPackageCommand command)
        {
            // Every step below needs an open unit project; without one the command fails at once
            // with UnOpenUnitProjectException.
            if (_unitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }
            var unitProjectPermission = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(
                new GetUnitProjectPermissionCommand()
                {
                    UnitProjectId = _unitProject.Id,
                }, m => m.ReturnPermission);
            var unitProjectInfos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(new GetOrLoadInfosCommand()
                {
                    UnitProjectId = _unitProject.Id,
                }, m => m.ReturnInfos);
            var stationState = _commandSender.SendAndGetResult<GetStationStateCommand.StateModel, GetStationStateCommand>(
                new GetStationStateCommand(),
                m => m.ReturnState);
            // The trial limit applies only when all three conditions hold. For example, with
            // _trialTimes = 5 and 5 existing records on a trial or expired install, the warning is
            // shown and nothing is created. A _trialTimes of 0 turns the limit off.
            if (stationState.IsNotLocalAndTrialOrExpired && _trialTimes > 0 && unitProjectInfos.Count >= _trialTimes)
            {
                // The message box is shown through Invoke, so it appears on the UI thread even
                // when the command arrives from elsewhere.
                this.Invoke(() =>
                {
                    if (MessageBox.Show(
                            $"【{unitProjectPermission.SpecialtyName}】软件当前为【{(stationState.IsTrialPackage ? "试用期间" : "软件过期")}】,无法新建超过【{_trialTimes}】个表格" + Environment.NewLine +
                            $"请【联系QQ：123456789】获取注册码，以便正常使用" + Environment.NewLine +
                            $"【是】：打开授权码管理界面，可双击文件获取激活码" + Environment.NewLine +
                            $"【否】：不处理",
                            "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // Opening the register window is attempted only when the user answers Yes.
                        // Any exception from it is caught and dropped, and the handler then
                        // returns.
                        try
                        {
                            _commandSender.Send(new ShowStationRegisterCommand());
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                });
                return;
            }

            var currentPackageItems = _commandSender.SendAndGetResult<List<UniteMbNodeModel>, GetCurrentPackageItemsCommand>(
                new GetCurrentPackageItemsCommand(), m => m.ReturnCurrentPackageItems);

            // A null list does not meet this test, since ?.Count gives null; only an empty list
            // raises the BizException.
            if (currentPackageItems?.Count == 0)
            {
                throw new BizException("当前工序下无任何关联表格, 无法新建");
            }

            TablePackageModel tablePackage;
            // An explicit package is used only when both the package id and the set id are given.
            // Otherwise the form's current table package is used. If either lookup finds no
            // package, the handler returns without a message.
            if (command.TablePackageId != null && command.TablePackageSetId != null)
            {
                var list = _commandSender.SendAndGetResult<List<TablePackageModel>, GetOrLoadSetPackagesCommand>(
                    new GetOrLoadSetPackagesCommand()
                    {
                        SetId = command.TablePackageSetId.Value,
                    }, m => m.ReturnList);
                // XFind on a null list is skipped by ?., which leaves tablePackage null and leads
                // to the early return below.
                tablePackage = list?.XFind((m) => m.Id.Equals(command.TablePackageId.Value));
                if (tablePackage == null)
                {
                    return;
                }
            }
            else
            {
                tablePackage = _currentTablePackage;
                if (tablePackage == null)
                {
                    return;
                }
            }

            // With _wbs1Enabled set, the user picks one WBS node and one record is created per
            // package item. Without it, a list of parts is handed to
            // PrepareAddTableAndStatisticsPackageCommand.
            if (_wbs1Enabled)
            {
                // 使用WbsSelectForm来快速新建
                if (_wbs1NodeSelectorForm == null)
                {
                    // The selector form is built once, with the WBS list loaded at that moment,
                    // and kept in _wbs1NodeSelectorForm for later calls.
                    var nodes = _commandSender.SendAndGetResult<List<WbsNodeModel>, GetOrLoadWbsCommand>(
                        new GetOrLoadWbsCommand(), m => m.ReturnList);
                    _wbs1NodeSelectorForm = new WbsNodeSelectorForm(nodes, 2);
                    _wbs1NodeSelectorForm.StartPosition = FormStartPosition.CenterParent;
                }

                List<WbsNodeSelectorForm.TableModel> tables = new List<WbsNodeSelectorForm.TableModel>();
                // Only items with OfficialMb are offered for display in the selector. The creation
                // loop further down still walks every item of the package.
                foreach (var item in tablePackage.Items)
                {
                    if (!item.OfficialMb) continue;

                    var info = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
                    {
                        MbNodeId = item.MbNodeId,
                        OfficialMb = item.OfficialMb
                    }, m => m.ReturnInfo);
                    tables.Add(new WbsNodeSelectorForm.TableModel()
                    {
                        Id = item.MbNodeId,
                        Name = info.Title,
                        NodeType = info.NodeType,
                    });
                }

                _wbs1NodeSelectorForm.ShowTableSelect(this, tablePackage.Name, tables, (model) =>
                {
                    // The chosen WBS name becomes the only part, so Total is 1 and the outer loop
                    // below runs once.
                    var parts = new List<string> { model.WbsName };
                    var currentProjectNameItems = parts;

                    var addingModel = new AddingModel("Folder")
                    {
                        TablePackage = new AddingModel.TablePackageModel()
                        {
                            Id = tablePackage.Id,
                            Items = tablePackage.Items.Select(m => new AddingModel.TablePackageItemModel()
                            {
                                OfficialMb = m.OfficialMb,
                                MbNodeId = m.MbNodeId,
                                MbFolderName = m.MbFolderName,
                            }).ToList()
                        },
                        Current = 0,
                        Total = parts.Count
                    };

                    // Built on the worker and read in the completion callback once all records
                    // exist, so the names are saved in one request.
                    List<SaveWbsCellNameItemModel> saveInfos = new List<SaveWbsCellNameItemModel>();

                    // The work delegate gets a state whose cancel flag is checked once per part
                    // before that part's records are created.
                    LoadingTaskForm.Start("正在初始化新建工序表格数据...", false, (state) =>
                    {
                        for (int i = 0; parts != null && i < parts.Count; i++)
                        {
                            // Next is called before the cancel check, so the progress count also
                            // advances for a part that is then abandoned.
                            addingModel.Next();

                            if (state != null && state.IsCancel())
                            {
                                return;
                            }

                            var part = parts[i];
                            foreach (var para in tablePackage.Items)
                            {
                                long nodeid = para.MbNodeId;
                                string name = part;
                                // The package item's node id is sent as both NodeId and MbId. An
                                // item whose parameter info comes back null creates no record.
                                var paraInfo = _commandSender.SendAndGetResult<MbParaInfoModel, GetMbParaInfoCommand>(new GetMbParaInfoCommand()
                                {
                                    NodeId = nodeid,
                                    MbId = nodeid
                                }, m => m.ReturnInfo);

                                if (paraInfo != null) //校验参数完整性
                                {
                                    if (currentProjectNameItems?.Count > 0) //有项目名称集时按顺序写入入表格
                                    {
                                        //4 依次写入表号，表名，部位
                                        // When ForceUseProjectNameItemTitlePrefix is set the
                                        // template prefix is dropped and the name is used as is;
                                        // for example a prefix "A-" and name "1F" give "A-1F" only
                                        // when the flag is off.
                                        string prefix = command.ForceUseProjectNameItemTitlePrefix ? "" : paraInfo.TitlePrefix; //前缀
                                        string nameText = prefix + name;
                                        // NewInfoCommand is sent through Invoke, so each record is
                                        // created on the UI thread while the loop stays on the
                                        // worker.
                                        this.Invoke(() =>
                                        {
                                            // 创建新记录
                                            InfoModel savePars = _commandSender.SendAndGetResult<InfoModel, NewInfoCommand>(
                                                new NewInfoCommand()
                                                {
                                                    MbParaInfo = paraInfo,
                                                    TablePackageItem = para,
                                                    Name = nameText,
                                                }, m => m.ReturnNewInfo);

                                            // CellName keeps the bare name without the prefix, and
                                            // WbsNodeId is left null here.
                                            saveInfos.Add(new SaveWbsCellNameItemModel()
                                            {
                                                Info = savePars,
                                                WbsNodeId = null,
                                                CellName = name,
                                            });
                                        });
                                    }
                                }
                            }
                        }
                    }, (state, result, error) =>
                    {
                        // The completion callback rethrows a worker error. After a cancel it does
                        // nothing; otherwise it saves names only when at least one record was
                        // made.
                        if (error != null)
                        {
                            throw error;
                        }
                        else if (state != null)
                        {
                            if (state.IsCancel())
                            {
                                return;
                            }

                            if (saveInfos != null && saveInfos.Count > 0)
                            {
                                this.Invoke(() =>
                                {
                                    // The open cell is saved before the names are written, and the
                                    // reply of that save is ignored.
                                    _commandSender.Send(new SaveCellIfOpenCommand(),
                                        (cr) =>
                                        {
                                        });
                                    _commandSender.Send(new SaveWbsCellNameCommand()
                                    {
                                        SaveInfos = saveInfos
                                    }, (cr) =>
                                        {
                                            // A failed name save is rethrown, either as its own
                                            // exception or as a BizException that carries the
                                            // reply message.
                                            if (!cr.IsSuccess)
                                            {
                                                if (cr.Ex != null)
                                                {
                                                    throw cr.Ex;
                                                }
                                                else
                                                {
                                                    throw new BizException(cr.Message);
                                                }
                                            }
                                        });
                                });
                            }
                        }
                    }, null, (state) =>
                    {
                        // The cancel callback marks the state as cancelled and reloads the form
                        // data on the UI thread, so records created before the cancel become
                        // visible.
                        state.State = TaskStateModel.StateType.Cancel;
                        this.Invoke(() =>
                        {
                            _commandSender.Send(new RefreshDataCommand()
                            {});
                        });
                    }, _log, 300);
                });
            }
            else
            {
                // 使用普通Form来快速新建
                var parts = command.Parts;

                // Null when the command has no Items, which sends the flow into the dialog branch
                // below.
                List<AddingModel.TablePackageItemModel> packageItems = command.Items?.Mapping((m) =>
                    new AddingModel.TablePackageItemModel()
                    {
                        OfficialMb = m.OfficialMb,
                        MbNodeId = m.MbNodeId,
                        MbFolderName = m.MbFolderName,
                        GetCellDataFunc = m.GetCellDataFunc
                    });
                // The dialog is asked for only when parts are missing or the command gave no
                // items. If parts come with the command but items do not, its parts are replaced
                // by what the dialog returns.
                if (!(parts?.Count > 0) || !(packageItems?.Count > 0))
                {
                    // 如果没有命名集, 或者命名集无法查找到套表, 则使用第一个模板来填写
                    List<UniteMbNodeModel> packageItemNodes = new List<UniteMbNodeModel>();
                    foreach (TablePackageItemModel packageItem in tablePackage.Items)
                    {
                        UniteMbNodeModel node = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                            new GetUniteMbNodeCommand()
                            {
                                OfficialMb = packageItem.OfficialMb,
                                MbNodeId = packageItem.MbNodeId
                            }, m => m.ReturnInfo);
                        packageItemNodes.Add(node);
                    }
                    // The dialog runs modally through Invoke. Closing it with anything but OK
                    // gives null parts, which ends the handler at the check below.
                    parts = this.Invoke(() =>
                    {
                        using (var partBuilderDialog = new PartBuilderDialog())
                        {
                            return partBuilderDialog.ShowDialog(this) == DialogResult.OK ? partBuilderDialog.ReturnResult.Parts : null;
                        }
                    });
                }

                if (!(parts?.Count > 0))
                {
                    return;
                }

                // Items stays null when packageItems is null. The prepare handler then fills Items
                // from the table package itself.
                var addingModel = new AddingModel("Folder")
                {
                    TablePackage = new AddingModel.TablePackageModel()
                    {
                        Id = tablePackage.Id,
                        Items = packageItems?.Mapping((m) => new AddingModel.TablePackageItemModel()
                        {
                            OfficialMb = m.OfficialMb,
                            MbNodeId = m.MbNodeId,
                            MbFolderName = m.MbFolderName,
                            GetCellDataFunc = m.GetCellDataFunc
                        }),
                    },
                    Current = 0,
                    Total = parts.Count
                };

                LoadingTaskForm.Start("正在初始化新建工序表格数据...",
                    false,
                    (state) =>
                    {
                        // Failures inside the prepare command are logged and reported here, then
                        // passed on so the completion callback sees the error.
                        try
                        {
                            // Send runs PrepareAddTableAndStatisticsPackageCommand inside this
                            // work delegate, with the same addingModel the completion callback
                            // reads afterwards.
                            _commandSender.Send(new PrepareAddTableAndStatisticsPackageCommand()
                            {
                                Parts = parts,
                                TablePackage = tablePackage,
                                ExamTableToCreateFilesAndChildPackage = command.ExamTableToCreateFilesAndChildPackage,
                                GetCellDataFunc = command.GetCellDataFunc,
                                FillAllProjectInfo = command.FillAllProjectInfo,
                                ForceUseProjectNameItemTitlePrefix = command.ForceUseProjectNameItemTitlePrefix,
                                AddingModel = addingModel
                            });
                        }
                        catch (Exception ex)
                        {
                            _log.Error("新建表格异常" + ex.Message, ex);

                            this.Invoke(() =>
                            {
                                MessageBox.Show("填写失败!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            });
                            // The bare throw keeps the original exception for the completion
                            // callback, so the user sees both the short message above and the
                            // longer one there.
                            throw;
                        }
                    },
                    (state, result, error) =>
                    {
                        // Order after success: confirm, reload both trees, flag any statistics
                        // package nodes, record the work history, then list the failed tables.
                        if (error != null)
                        {
                            _log.Error("快速新建表格异常" + error.Message, error);

                            this.Invoke(() =>
                            {
                                MessageBox.Show("报表填写失败，请确认可读取该报表路径文件，并报表路径名无中括号禁止符!", "提示",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            });
                        }
                        else if (state != null)
                        {
                            if (state.IsCancel())
                            {
                                return;
                            }

                            this.Invoke(() =>
                            {
                                MessageBox.Show("填写成功!", "提示",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // Both trees are reloaded so the new packages and records appear
                                // without a manual refresh.
                                LoadPackageTreeNodes(mustRefresh: true);
                                LoadInfoTreeNodes(true);
                            });

                            // Runs only when the prepare step produced statistics package nodes;
                            // their ids are sent in one command.
                            if (addingModel.Result?.StatisticsPackageNodes?.Count > 0)
                            {
                                _commandSender.Send(new InitStatisticsPackageNodeFlagCommand()
                                {
                                    StatisticsPackageNodeIds = addingModel.Result?.StatisticsPackageNodes.Mapping(m => m.Id)
                                });
                            }

                            _commandSender.Send(new RecordWorkHistoryCommand()
                            {
                                Type = RecordWorkHistoryCommand.ActionType.FastAddInfoByPackage,
                                Params = new
                                {
                                    Result = addingModel.Result
                                }
                            });

                            // Tables that failed to upload are listed one per line. A partial
                            // failure still shows the success message first.
                            if (addingModel.Result?.FailTables?.Count > 0)
                            {
                                this.Invoke(() =>
                                {
                                    MessageBox.Show(string.Join(Environment.NewLine, addingModel.Result.FailTables),
                                        "失败表格列表");
                                });
                            }
                        }
                    },
                    null,
                    null, _log, 300);
            }
        }

        // Works in three stages: make sure the adding model has items, fill the template data for
        // every part, then create one package per part and upload its tables. Uses _unitProject
        // without a check, so it relies on the sender having confirmed a project is open.
        void ICommandHandler<PrepareAddTableAndStatisticsPackageCommand>.Handle(PrepareAddTableAndStatisticsPackageCommand command)
        {
            var addingModel = command.AddingModel;
            // 命令未给出表格项时（部位来自对话框），用表格包自身的项
            if (addingModel.TablePackage.Items == null)
            {
                addingModel.TablePackage.Items = command.TablePackage.Items.Mapping(m => new AddingModel.TablePackageItemModel()
                {
                    OfficialMb = m.OfficialMb,
                    MbNodeId = m.MbNodeId,
                    MbFolderName = m.MbFolderName,
                    GetCellDataFunc = command.GetCellDataFunc
                });
            }
            // The project's existing records are loaded once and passed to FillPackageData,
            // together with the part list.
            var unitProjectInfos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(new GetOrLoadInfosCommand()
            {
                UnitProjectId = _unitProject.Id,
            }, m => m.ReturnInfos);
            // 先填写每个部位的全部表格，再按部位建统计包并上传其中的表格
            FillPackageData(addingModel, unitProjectInfos, command.Parts);
            // Result is created after the filling step, so FailTables collects only the upload
            // failures from the loop below.
            addingModel.Result = new AddingModel.ResultModel()
            {
                FailTables = new List<string>()
            };
            foreach (var part in command.Parts)
            {
                addingModel.Next();
                // One package is added for each part, under the table package id; every table of
                // that part is uploaded into it.
                var package = AddPackage(addingModel.TablePackage.Id, part);
                var sortNo = 0;
                foreach (var nodeItem in addingModel.TablePackage.Items)
                {
                    // 包内序号按表格包项的顺序，模板已不存在的项不建表但占一个序号
                    sortNo++;
                    // Templates are looked up by the key "{MbNodeId}-{part}". For example, node 12
                    // and part "1F" use "12-1F". A missing key skips the item but keeps its
                    // number: with items A, B and C and no template for B, A gets 1 and C gets 3.
                    if (!addingModel.Packages.TryGetValue($"{nodeItem.MbNodeId}-{part}", out var template))
                    {
                        continue;
                    }
                    try
                    {
                        // Each upload is tried on its own, so one failing table does not stop the
                        // rest of the part or the later parts.
                        AddTableForUpload2(template, package.Id, sortNo);
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex);
                        // A failure is recorded as the part and the template title, for example
                        // "1F：title". These entries are shown in the failed tables list once the
                        // work is done.
                        addingModel.Result.FailTables.Add($"{part}：{template.Mb.Title}");
                    }
                }
            }
            // 通知刷新组合工序数量
            _eventPublisher.Publish(new ChangeTablePackageUsedCountEvent()
            {
                PackageId = addingModel.TablePackage.Id
            });
        }

        #endregion
    }
}
