using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Files;
using SyroRex.Logging;
using SyroRex.Networks;
using SyroRex.WebViews;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.Messages;
using SyroRex.WinForm.UserControls;
using BraroRia.Commands.Common;
using NYAppCellV2.Commands.TableData;
using WelvoZo.Commands.CenterForms;
using NYAppCommon.Events;
using NYAppCommon.JapTouchs;
using NYAppCommonV2.Models;
using GarroRa.Commands;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Authorities;
using GarroRa.Commands.Documents;
using GarroRa.Commands.DocumentStructs;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands.Packages;
using GarroRa.Commands.RecordingTables;
using GarroRa.Commands.RecordingTables.StandardRecordingTables;
using GarroRa.Commands.Reports;
using GarroRa.Commands.Reviewers;
using GarroRa.Commands.Signtrues;
using GarroRa.Commands.SummaryDatas;
using GarroRa.Commands.SummaryDocuments;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands.UserUnits;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Reviews;
using NYCCPApp.Commons;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Events2.Reviews;
using GarroRa.Forms2.Common;
using GarroRa.Forms2.TableForms;
using GarroRa.Models;
using NYCCPApp.Outputs;
using NYCCPApp.Services;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace GarroRa.Forms
{
    /// <summary>
    /// UnitProjectForm
    /// </summary>
    public partial class UnitProjectForm : Form
        , ICommandHandler<ShowAddTableCommand>
        , ICommandHandler<ShowAddPackageCommand>
        , ICommandHandler<ShowUnitProjectSelectCommand>
        , ICommandHandler<ReloadDataCommand>
        , ICommandHandler<ShowBuildBaoYanCommand>
        , ICommandHandler<ShowBuildYuanShiCommand>
        , ICommandHandler<ShowBuildCollectionCommand>
        , ICommandHandler<TurnViewModeCommand>
        , ICommandHandler<GetInfoMbNodeIdsCommand>
        , ICommandHandler<GetInfoTablePackageIdsCommand>
        , ICommandHandler<PrintCommand>
        , ICommandHandler<GetMbUsedCountCommand>
        , ICommandHandler<GetTablePackageUsedCountCommand>
        , ICommandHandler<RefreshDataCommand>
        , ICommandHandler<ExportCommand>
        , ICommandHandler<RefreshAllTableCommand>
        , ICommandHandler<ShowCurrentNodePropertyEditCommand>
        , ICommandHandler<FastAddTableCommand>
        , ICommandHandler<FastAddPackageCommand>
        , ICommandHandler<ExportSummaryCommand>
        , ICommandHandler<GetInfoModelCommand>
        , ICommandHandler<GetQrCodeContentCommand>
        , ICommandHandler<GetCurrentViewModeCommand>
        , ICommandHandler<QueryInfoPackageCommand>
        , ICommandHandler<RefreshInfoNodeCommand>
        , ICommandHandler<ReplacePrimaryTableCellContentCommand>
        , ICommandHandler<OpenUnitProjectInfoCommand>
        , IEventHandler<ChangeUnitProjectEvent>
        , IEventHandler<ChangeMbNodeEvent>
        , IEventHandler<ChangePackageNodeEvent>
        , IEventHandler<OpenUnitProjectEvent>
        , IEventHandler<RefreshDataEvent>
        , IEventHandler<UpdateInfoStateEvent>
    {
        // Rebuilds the record tree for the current template node. Folders are added in SortNo
        // order, each with its records, and then the records that have no folder are added at the
        // top level. Does nothing without a unit project. Leaves the tree empty when no template
        // node is selected. mustRefresh is passed on to force the record and folder lists to
        // reload.
        private void LoadInfoTreeNodes(bool mustRefresh = false)
        {
            if (_unitProject == null)
                return;

            // Tree changes are marshalled to the UI thread, because the loading body below runs
            // through LoadingTaskForm.
            this.Invoke(() =>
            {
                InfoTreeView.Nodes.Clear();
            });

            if (_currentMbNode == null)
                return;

            // The tree is hidden while nodes are added one by one and shown again at the end.
            this.Invoke(() =>
            {
                InfoTreeView.Visible = false;
            });

            LoadingTaskForm.StartInline(this, "正在加载", false, (showProgress, cancelHandler, loadingForm) =>
            {
                var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                    new GetOrLoadInfosCommand() { UnitProjectId = _unitProject.Id, MustRefresh = mustRefresh }, m => m.ReturnInfos);

                var folders = _commandSender.SendAndGetResult<List<FolderModel>, GetOrLoadFoldersCommand>(
                    new GetOrLoadFoldersCommand() { UnitProjectId = _unitProject.Id, MustRefresh = mustRefresh }, m => m.ReturnFolders);

                var currentInfos = infos.FindAll(m => m.MbNodeId == _currentMbNode.Id && m.OfficialMb == _currentMbNode.OfficialMb);
                var currentFolders = folders.FindAll(m => m.MbNodeId == _currentMbNode.Id && m.OfficialMb == _currentMbNode.OfficialMb);

                foreach (var folder in currentFolders.OrderBy(m => m.SortNo, true))
                {
                    var folderNode = MappingFolderNode(folder);
                    this.Invoke(() =>
                    {
                        InfoTreeView.Nodes.Add(folderNode);
                    });

                    // A record whose FolderId matches no folder in the current list is never
                    // shown, because the top-level pass below takes only records with no FolderId.
                    foreach (var info in currentInfos.FindAll(m => folder.Id == m.FolderId).OrderBy(m => m.SortNo, true))
                    {
                        var infoNode = MappingInfoNode(info);
                        this.Invoke(() =>
                        {
                            folderNode.Nodes.Add(infoNode);
                        });
                    }
                }

                var noFolderInfos = currentInfos.FindAll(m => !m.FolderId.HasValue).OrderBy(m => m.SortNo, true);
                foreach (var info in noFolderInfos)
                {
                    var infoNode = MappingInfoNode(info);
                    this.Invoke(() =>
                    {
                        InfoTreeView.Nodes.Add(infoNode);
                    });
                }

                if (InfoTreeView.Nodes.Count > 0)
                {
                    // Selects the first record under the first top-level node. If that node has no
                    // children, the node itself is selected, which may be an empty folder.
                    // Nodes.Count is read here off the UI thread.
                    var firstTable = InfoTreeView.Nodes[0]?.FirstNode ?? InfoTreeView.Nodes.FirstOrDefault<TreeNode>();
                    this.Invoke(() =>
                    {
                        InfoTreeView.SetCurrentNode(firstTable, false);
                        firstTable.EnsureVisible();
                    });
                }

                this.Invoke(() =>
                {
                    InfoTreeView.Visible = true;
                });
            }, null, null, null, _log);
        }

        /// <summary>
        /// 展示中心页面
        /// </summary>
        private void ShowCenterPage()
        {
            // Asks for the overview page URL and opens it as a web page tab. A ShowTableEvent is
            // then published, as it is whenever the shown content changes.
            var url = _commandSender.SendAndGetResult<string, GetCenterPageCommand>(new GetCenterPageCommand(), m => m.ReturnUrl);
            var cmd = new OpenInfoCommand()
            {
                Infos = new List<OpenInfoCommand.InfoModel>()
                {
                    new OpenInfoCommand.PageInfoModel(_webViewFactory,url,new Utils.CommonWebBrowserScriptObject(_commandSender,_eventPublisher,this,null,null))
                    {
                         Title="云上资料"
                    }
                }
            };
            _commandSender.Send(cmd);

            var evntTable = new ShowTableEvent
            {
                DateTime = DateTime.Now
            };
            _eventPublisher.Publish(evntTable);
        }

        /// <summary>
        /// 关闭中心页面
        /// </summary>
        private void CloseCenter()
        {
            // Closes the current content tab and publishes ShowTableEvent so listeners refresh.
            _commandSender.Send(new CloseInfoCommand());

            var evntTable = new ShowTableEvent
            {
                DateTime = DateTime.Now
            };
            _eventPublisher.Publish(evntTable);
        }

        /// <summary>
        /// 展示加载页面
        /// </summary>
        private void ShowCenterLoading()
        {
            var openInfoCommand = new OpenInfoCommand()
            {
                Infos = new List<OpenInfoCommand.InfoModel>()
                {
                    new OpenInfoCommand.FormInfoMode()
                    {
                         // The empty Id keeps this placeholder tab apart from real record tabs. It
                         // is opened already selected, so it shows while loading runs.
                         Id = string.Empty,
                         Selected = true,
                         Title = "加载中...",
                         FormControl = new LoadingForm()
                    }
                }
            };
            _commandSender.Send(openInfoCommand);
        }

        // Loads one sheet's cell data and returns it with the serial number and project details
        // filled in. When automatic numbering is off, a null serial number is written instead.
        // Returns null when the type has no data or is not one of the four handled types.
        private byte[] RefreshBeforeOpenNode(InfoModel currentNode, InfoCellFileType cellType)
        {
            byte[] cellContent = null;
            switch (cellType)
            {
                case InfoCellFileType.BaoYan:
                    cellContent = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
                    {
                        InfoId = currentNode.Id,
                        CellFileType = InfoCellFileType.BaoYan,
                    }, m => m.ReturnCellData);
                    break;
                case InfoCellFileType.Table:
                    cellContent = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
                    {
                        InfoId = currentNode.Id,
                        CellFileType = InfoCellFileType.Table,
                    }, m => m.ReturnCellData);
                    break;
                case InfoCellFileType.YuanShi:
                    cellContent = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
                    {
                        InfoId = currentNode.Id,
                        CellFileType = InfoCellFileType.YuanShi,
                    }, m => m.ReturnCellData);
                    break;
                case InfoCellFileType.HiddenEngineering:
                    cellContent = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
                    {
                        InfoId = currentNode.Id,
                        CellFileType = InfoCellFileType.HiddenEngineering,
                    }, m => m.ReturnCellData);
                    break;
            }
            if (cellContent == null)
                return null;
            var cell = CellUtils.GetCell(cellContent);
            var settings = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);
            if (settings.AutoFillTableNumber)
            {
                _commandSender.Send(new FillSerialNumberCommand()
                {
                    Cell = cell,
                    SerialNumber = currentNode.SerialNumber
                });
            }
            else
            {
                _commandSender.Send(new FillSerialNumberCommand()
                {
                    Cell = cell,
                    SerialNumber = null
                });
            }

            FillProjectInfoForce(cell);

            var contentAfterFilled = CellUtils.GetContent(cell);
            // The cell is released after its content has been copied out. An exception thrown
            // earlier would skip the release.
            CellUtils.Release(cell);
            return contentAfterFilled;
        }
        // True for Submitting, Submitted and SigntrueCompleted. Every other state counts as not
        // submitted.
        private bool IsSubmit(InfoState state)
        {
            if (state == InfoState.Submitting
                || state == InfoState.Submitted
                || state == InfoState.SigntrueCompleted)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        // Opens the content for a tree node. A folder node, or a node whose Tag is not an
        // InfoModel (the cast then yields null), shows the central overview page. A record node
        // first shows a loading tab, then builds and shows its sheets on a worker thread. Failures
        // are logged, the loading tab is closed and the exception is shown.
        private void OpenNodeContent(TreeNode node, InfoCellFileType defaultShowTable = InfoCellFileType.Table)
        {
            if (node.Tag is FolderModel)
            {
                ShowCenterPage();
            }
            else
            {
                var info = (InfoModel)node.Tag;
                if (info == null)
                {
                    ShowCenterPage();
                }
                else
                {
                    ShowCenterLoading();
                    ThreadUtils.QueueUserWorkItem(new WaitCallback((obj) =>
                    {
                        // Both handles are set on the worker thread before any cell work starts,
                        // so the DOM access code sees this form's handle.
                        DomAccessEvents.OnContent = this.Handle.ToInt32();
                        DocumentPack.DomAccessFormHandle = this.Handle.ToInt32();
                        var notInited = false;
                        // A non-primary record with no BaoYan content has not been created locally
                        // yet. Its default content is created first and the record is fetched
                        // again. The fresh copy replaces node.Tag and the local variable, so later
                        // steps and later clicks use the filled record.
                        if (!info.IsPrimary && info.BaoYanCellContent == null)
                        {
                            _commandSender.Send(new CreateDefaultNotLocalMBInfoCommand()
                            {
                                UndifiedMbId = info.IburNumber,
                                MbNodeId = info.MbNodeId,
                                PackageId = node.Parent.Tag is PackageModel package ? package.Id : 0,
                                UnitProjectId = _unitProject.Id
                            });
                            var info1 = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(new GetInfoCommand(info.Id), m => m.ReturnInfo);
                            // The four cell contents are stored in slots 0 to 3, in the same order
                            // as the sheet indexes chosen below.
                            tempSrc.data[0] = info1.BaoYanCellContent;
                            tempSrc.data[1] = info1.JobTableCellContent;
                            tempSrc.data[2] = info1.YuanShiCellContent;
                            tempSrc.data[3] = info1.HiddenEngineeringCellContent;
                            node.Tag = info1;
                            info = info1;
                        }


                        var data = new CellData();
                        // notInited is set here and read at the end. When it is true, automatic
                        // initialization is requested only after the record has been shown.
                        var available = CheckDocumentInfoValid(info, defaultShowTable, false, false, out notInited);
                        var template = BraroRia.Cell.GetTemplateType(info.SheetDatas);
                        DocumentUtils.HandleInfoData(_commandSender, _eventPublisher, info, template, available);


                        Session.IsFirstTimeOpenningInfo = true;
                        // Maps the requested sheet to its index: BaoYan 0, Table 1, YuanShi 2, and
                        // every other type, including HiddenEngineering, 3.
                        data.SheetIndex = defaultShowTable == InfoCellFileType.BaoYan ? 0 : defaultShowTable == InfoCellFileType.Table ? 1 : defaultShowTable == InfoCellFileType.YuanShi ? 2 : 3;

                        // Only YuanShi templates that have table struct data get prepared content.
                        // Otherwise data.Content stays unset.
                        if (template == TemplateType.YuanShi)
                        {
                            if (info.TableStructDatas != null && info.TableStructDatas.Count > 0)
                            {
                                var cell = CellUtils.GetCell(info.YuanShiCellContent);
                                _commandSender.Send(new ApplyDocumentDataCommand()
                                {
                                    Cell = cell,
                                    UnitProjectModel = _unitProject,
                                    InfoModel = info
                                });
                                var nyAssm = new NYAppCellV2.Assm() { };
                                nyAssm.SingID = info.Id.ToString();
                                nyAssm.vUnit = info.BuildingUnitProject;
                                nyAssm.ssToolsEdition = info.BuildingProfession;
                                NYAppCellV2.CommentData.SetCommentDataFromStruct(nyAssm, info.TableStructDatas.ToArray());
                                // info.PackageId.Value throws if the record has no package id. The
                                // exception goes to the error handler, which closes the loading
                                // tab and shows the message.
                                data.Content = ModifiedCellUtils.GetPartTableContent(cell, info.PackageId.Value, nyAssm);
                                // The cell is released only after its content has been extracted.
                                // An exception before this point skips the release.
                                CellUtils.Release(cell);
                            }
                        }
                        data.Packages = new List<PackageModel>();
                        if (info.PackageInfo != null)
                        {
                            var package = new PackageModel()
                            {
                                PackageName = info.PackageInfo.PackageName,
                                Id = info.PackageInfo.Id
                            };
                            data.Packages.Add(package);
                        }

                        data.MustRewriteCellContentOnLoaded = true;

                        _commandSender.Send(new ShowInfoCommand()
                        {
                            Title = info.InfoTitle,
                            CellData = data,
                            UnitProjectModel = _unitProject,
                            InfoModel = info
                        });

                        var evntTable = new ShowTableEvent
                        {
                            DateTime = DateTime.Now
                        };
                        _eventPublisher.Publish(evntTable);

                        if (notInited)
                        {
                            _commandSender.Send(new AutoInitializeInfoCommand()
                            {
                                DateTime = DateTime.Now
                            });
                        }
                    }), new Action<Exception>((ex) =>
                    {
                        _log.Error(ex.ToString());
                        this.Invoke(() =>
                        {
                            CloseCenter();
                            MessageBoxUtils.ShowException(ex);
                        });
                    }));
                }
            }
        }
        private IUnitProjectSettingAccess CreateUnitProjectSettingAccess(long unitProjectId)
        {
            return new DefaultUnitProjectSettingAccess(_commandSender, unitProjectId);
        }
    }
}
