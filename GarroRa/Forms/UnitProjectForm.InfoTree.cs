/*
 * Fills and drives the record tree of the unit project form, and opens what the user picks in it.
 * LoadInfoTreeNodes asks the command bus for the unit project's records and folders, keeps those
 * of the current template node, nests records under their folders and selects a first entry.
 * OpenNodeContent shows either the central web page or a loading tab followed by ReOpenInfoNode,
 * and RefreshBeforeOpenNode prepares a sheet's bytes by filling the serial number and project
 * data. The methods share the form's _unitProject, _currentMbNode, _isMbViewMode, _commandSender
 * and _eventPublisher fields with the rest of the partial class.
 */
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WebViews;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using BraroRia.Commands.Common;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.PageUrls;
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
using GarroRa.Forms2.Common;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RefreshDataCommand = GarroRa.Commands.UnitProjects.RefreshDataCommand;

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
        private void LoadInfoTreeNodes(bool mustRefresh = false)
        {
            // Without an open unit project nothing is touched, not even the tree's contents or
            // visibility.
            if (_unitProject == null)
                return;

            // Tree changes go through Invoke so they run on the control's thread, since the
            // filling below happens inside the loading task's callback.
            this.Invoke(() =>
            {
                InfoTreeView.Nodes.Clear();
            });

            // With no template the tree stays empty, but is shown again as its view mode has it:
            // closing the unit project on a reopen or 刷新 hid it
            if (_currentMbNode == null)
            {
                this.Invoke(() =>
                {
                    InfoTreeView.Visible = _isMbViewMode;
                });
                return;
            }

            // The tree stays hidden while nodes are added one by one and is shown again at the end
            // of the callback.
            this.Invoke(() =>
            {
                InfoTreeView.Visible = false;
            });

            LoadingTaskForm.StartInline(this, "正在加载", false, (showProgress, cancelHandler, loadingForm) =>
            {
                // mustRefresh is passed to both the record and the folder query, so a forced
                // reload refreshes both lists together.
                var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                    new GetOrLoadInfosCommand() { UnitProjectId = _unitProject.Id, MustRefresh = mustRefresh }, m => m.ReturnInfos);

                var folders = _commandSender.SendAndGetResult<List<FolderModel>, GetOrLoadFoldersCommand>(
                    new GetOrLoadFoldersCommand() { UnitProjectId = _unitProject.Id, MustRefresh = mustRefresh }, m => m.ReturnFolders);

                // A record or folder belongs to the current template only when both its MbNodeId
                // and its OfficialMb match, so the same id under an official and a non-official
                // template yields two separate sets.
                var currentInfos = infos.FindAll(m => m.MbNodeId == _currentMbNode.Id && m.OfficialMb == _currentMbNode.OfficialMb);
                var currentFolders = folders.FindAll(m => m.MbNodeId == _currentMbNode.Id && m.OfficialMb == _currentMbNode.OfficialMb);

                // Folders become root nodes in SortNo order, each filled with its own records
                // before the next folder is added.
                foreach (var folder in currentFolders.OrderBy(m => m.SortNo, true))
                {
                    var folderNode = MappingFolderNode(folder);
                    this.Invoke(() =>
                    {
                        InfoTreeView.Nodes.Add(folderNode);
                    });

                    // Records are matched to a folder by FolderId; a record whose FolderId points
                    // to a folder outside currentFolders is added neither here nor in the
                    // root-level pass below.
                    foreach (var info in currentInfos.FindAll(m => folder.Id == m.FolderId).OrderBy(m => m.SortNo, true))
                    {
                        var infoNode = MappingInfoNode(info);
                        this.Invoke(() =>
                        {
                            folderNode.Nodes.Add(infoNode);
                        });
                    }
                }

                // Records without a folder are appended at root level after all folders, in their
                // own SortNo order.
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
                    // The first child of the first root node is selected when it has one; an empty
                    // first folder, or a root-level record with no children, is selected itself
                    // because FirstNode is then null.
                    var firstTable = InfoTreeView.Nodes[0]?.FirstNode ?? InfoTreeView.Nodes.FirstOrDefault<TreeNode>();
                    this.Invoke(() =>
                    {
                        InfoTreeView.SetCurrentNode(firstTable, false);
                        firstTable.EnsureVisible();
                    });
                }

                // Shown again as its view mode has it: after 新建工序表格 both trees are reloaded
                this.Invoke(() =>
                {
                    InfoTreeView.Visible = _isMbViewMode;
                });
            }, null, null, null, _log);
        }

        /// <summary>
        /// 展示中心页面
        /// </summary>
        private void ShowCenterPage()
        {
            // The page URL comes from the bus, and the page's script object is bound to this form,
            // the bus and the event publisher so the page can call back into them.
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

            // A ShowTableEvent stamped with the current time follows every opened page, as it does
            // in CloseCenter.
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
            // Closing the central page publishes the same timestamped ShowTableEvent as opening
            // it.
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
            // A single selected tab hosting a LoadingForm is opened, so the user sees a
            // placeholder while the record's sheets are prepared.
            var openInfoCommand = new OpenInfoCommand()
            {
                Infos = new List<OpenInfoCommand.InfoModel>()
                {
                    new OpenInfoCommand.FormInfoMode()
                    {
                         Id = string.Empty,
                         Selected = true,
                         Title = "加载中...",
                         FormControl = new LoadingForm()
                    }
                }
            };
            _commandSender.Send(openInfoCommand);
        }

        private byte[] RefreshBeforeOpenNode(InfoModel currentNode, InfoCellFileType cellType)
        {
            byte[] cellContent = null;
            // Four cell types each request the record's stored cell bytes for that same type; any
            // other type leaves cellContent null, and the method then returns null.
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
            // No stored content means no cell to fill, so null is returned before settings are
            // read.
            if (cellContent == null)
                return null;
            var cell = CellUtils.GetCell(cellContent);
            var settings = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);
            // With AutoFillTableNumber on, the record's SerialNumber is written into the sheet;
            // with it off, the same command is sent with a null serial number.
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

            // Project data is filled into the cell after the serial number, on the same parsed
            // cell.
            FillProjectInfoForce(cell);

            // The bytes are read out of the cell before CellUtils.Release, and the cell is not
            // used after it.
            var contentAfterFilled = CellUtils.GetContent(cell);
            CellUtils.Release(cell);
            return contentAfterFilled;
        }
        private bool IsSubmit(InfoState state)
        {
            // Only Submitting, Submitted and SigntrueCompleted count as submitted; every other
            // state returns false.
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
        // first shows a loading tab, then ReOpenInfoNode builds and shows its sheets on a worker
        // thread.
        private void OpenNodeContent(TreeNode node, InfoCellFileType defaultShowTable = InfoCellFileType.Table)
        {
            if (node.Tag is FolderModel)
            {
                ShowCenterPage();
            }
            else
            {
                var info = (InfoModel)node.Tag;
                // info is null here when the node's Tag is null.
                if (info == null)
                {
                    ShowCenterPage();
                }
                else
                {
                    // The loading tab is opened first, so it is in place before ReOpenInfoNode
                    // replaces it with the record's sheets.
                    ShowCenterLoading();
                    ReOpenInfoNode(node, defaultShowTable);
                }
            }
        }
        private IUnitProjectSettingAccess CreateUnitProjectSettingAccess(long unitProjectId)
        {
            // A new DefaultUnitProjectSettingAccess is created on each call, bound to the form's
            // command sender and the given unit project id.
            return new DefaultUnitProjectSettingAccess(_commandSender, unitProjectId);
        }
    }
}
