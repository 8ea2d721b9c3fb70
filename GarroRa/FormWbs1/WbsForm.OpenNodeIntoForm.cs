/*
 * Opens the first info record of a WBS node in a cell-table view, as either an editable design
 * view or a read-only view, depending on the edit-lock result. The lock is taken on the calling
 * thread. The rest runs in a queued work item, which builds the save, AI, double-click, edit,
 * checkbox and key-down callbacks and assembles an OpenInfoCommand. That command is sent through
 * FormExtensions.Invoke on this form, and a ShowTableEvent is published after it.
 */
using AxCELL50LibU;
using NPOI.OpenXmlFormats.Dml.WordProcessing;
using NPOI.SS.Formula.PTG;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using BraroRia.Commands;
using BraroRia.Commands.Common;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.Cells;
using GarroRa.Commands;
using GarroRa.Commands.Apis.FolderUnit;
using GarroRa.Commands.Apis.InfoVersions;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands2;
using GarroRa.Commands2.Commons;
using PrintCommand = GarroRa.Commands2.Commons.PrintCommand;
using GarroRa.Commands2.Mains;
using GarroRa.Events;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using NYCCPApp.Properties;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm : Form, ICommandHandler<RefreshCommand>, ICommandHandler<SearchCommand>, ICommandHandler<PrintCommand>,
        ICommandHandler<GetQrCodeContentCommand>, ICommandHandler<ShowWbstwoSelectorCommand>, ICommandHandler<ShowWbsthreeSelectorCommand>,
        ICommandHandler<ExportSummaryCommand>, ICommandHandler<ExportCommand>, ICommandHandler<OpenUnitProjectInfoCommand>, IEventHandler<UpdateInfoStateEvent>
    {
        #region 打开文件

        /// <summary>
        /// 打开节点表格
        /// </summary>
        public void OpenNodeIntoForm2(WbsNodeFolder folder, TreeNode folderNode, WbsNodeModel subWbsNode)
        {
            // Only the first entry of subWbsNode.Infos is opened, and every later step reads this
            // one record's Id, Title, State and template fields.
            var info = ListExtensions.FirstOrDefault(subWbsNode.Infos);
            // The lock result is taken before queuing so the work item sees one fixed value, which
            // picks the command shape and whether the editing callbacks are attached.
            var InfoIsEdit = AcquireEditLock(info);
            ThreadUtils.QueueUserWorkItem(() =>
            {
                var allowEdit = InfoIsEdit;

                // The nearest unit-project WBS code is computed once and shared by the
                // double-click and edit callbacks through CreateUnitProjectSettingAccess.
                string unitProjectWbsCode = GetNearUnitProjectSettingWbsCode(folderNode);

                // The save callback returns early when the cell reports no modification or editing
                // is not allowed. Otherwise it stores the content as table file data and re-reads
                // the info. If that info is the one held in _infoId_Edit, it copies the latest
                // version number and cell file id into the form's fields.
                var saveAction = new Action<AxCell>((cell) =>
                {
                    if (!cell.CheckModified() || !allowEdit)
                    {
                        return;
                    }

                    _commandSender.Send(new SaveFileDataCommand { InfoId = info.Id, FileData = cell.GetContent(), CellFileType = InfoCellFileType.Table });

                    var editInfo = _commandSender.SendAndGetResult(new GetInfoByIdCommand { Id = info.Id }, m => m.Info);
                    if (editInfo != null && editInfo.Id == _infoId_Edit)//如果是修改的表格
                    {
                        var infoVersion = _commandSender.SendAndGetResult(new GetInfoVersionCommand { InfoId = editInfo.Id, CellFileId = editInfo.TableCellFileId }, m => m.ReturnInfoVersion);
                        if (infoVersion != null)
                        {
                            _version = infoVersion.Version;
                            _CellFileId_Edit = (long)infoVersion.CellFileId;
                        }
                    }
                });

                // The AI callback exists only when _cellAiAskEnabled is set, and the content it
                // sends is the menu text concatenated with the cell string, so "Q: " and "abc"
                // give "Q: abc".
                XAction<AxCell, string> askAiAction = _cellAiAskEnabled ? (cell, str) =>
                {
                    _commandSender.Send(new Commands2.Ai.CellAskCommand { OfficialMb = info.OfficialMb, MbNodeId = info.MbNodeId, InfoId = info.Id, InfoName = info.Title, Content = _cellAiAskMenuTextFormat + str });
                } : null;

                OpenInfoCommand openInfoCommand;
                // The read-only variant has no-op open and close actions and no design mode, and
                // it marks the cell read-only.
                if (!allowEdit)
                {
                    openInfoCommand = new OpenInfoCommand
                    {
                        AfterOpenAction = delegate () { },
                        BeforeCloseAction = delegate () { },
                        Infos = new List<OpenInfoCommand.InfoModel>(),
                        IsCellDesign = false,
                        IsCellReadonly = true
                    };
                }
                else
                {
                    // The editable variant opens in design mode without design limits, and after
                    // opening it sends CloseParameterDesignFormCommand only when showGongLuForm is
                    // true.
                    bool showGongLuForm = false;
                    openInfoCommand = new OpenInfoCommand
                    {
                        AfterOpenAction = delegate ()
                        {
                            if (showGongLuForm)
                            {
                                _commandSender.Send(new CloseParameterDesignFormCommand());
                            }
                        },
                        BeforeCloseAction = delegate () { },
                        Infos = new List<OpenInfoCommand.InfoModel>(),
                        IsCellDesign = true,
                        IsCellDesignLimit = false
                    };
                }

                // The part name falls back to the info title when the folder name is null or
                // empty, so a folder "" with title "T" yields "T". It is handed to the
                // double-click action as a function.
                var partName = folder.Name;
                if (string.IsNullOrEmpty(partName))
                {
                    partName = info.Title;
                }
                var doubleClickAction = InfoCellUtils.CreateDoubleClickCellAction(this, _commandSender, info,
                    CreateUnitProjectSettingAccess(unitProjectWbsCode), false, null, () => { return partName; });
                // An IsOpenInfo value of "0" removes double-click handling even when editing is
                // allowed, while a null _WbsUserProjectUserNodes leaves it in place.
                if (_WbsUserProjectUserNodes?.IsOpenInfo == "0")
                {
                    doubleClickAction = null;
                }
                var editAction = InfoCellUtils.CreateEditCellAction(CreateUnitProjectSettingAccess(unitProjectWbsCode), info, _commandSender, null);
                var checkboxAction = InfoCellUtils.CreateCellCheckboxChangeAction(this, _commandSender);
                var keyDownAction = InfoCellUtils.CreateKeyDownAction(this, _commandSender, false);

                // The submit state picks the tabs: an unsubmitted record has its table tab
                // selected, and a submitted one also gets an unselected detail page tab.
                var isSubmit = IsSubmit(info.State);

                // Without edit permission every editing callback is nulled, but the AI callback is
                // still attached. The table number is looked up only when the function is called,
                // by template node id and template flag.
                openInfoCommand.Infos.Add(new OpenInfoCommand.CellInfoModel
                {
                    Id = "table",
                    Title = info.Title,
                    CellContent = RefreshBeforeOpenNodetwo(info, InfoCellFileType.Table),
                    SaveAction = (!allowEdit) ? null : saveAction,
                    CellDoubleClickAction = (!allowEdit) ? null : doubleClickAction,
                    CellEditAction = (!allowEdit) ? null : editAction,
                    CellCheckboxChangeAction = (!allowEdit) ? null : checkboxAction,
                    CellKeyDownAction = (!allowEdit) ? null : keyDownAction,
                    AskAiAction = askAiAction,
                    AskAiMenuTextFormat = _cellAiAskMenuTextFormat,
                    Selected = (!isSubmit),
                    GetTableNameFunc = () => info.Title,
                    GetTableNumberFunc = () => _commandSender.SendAndGetResult(new Commands2.Mbs.GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb }, m => m.ReturnInfo)?.TableNumber,
                });

                if (isSubmit)
                {
                    // The detail page URL is fetched by info id, and the page gets a script object
                    // built from the command sender, event publisher, this form and the log
                    // factory.
                    openInfoCommand.Infos.Add(new OpenInfoCommand.PageInfoModel(_webViewFactory,
                                url: _commandSender.SendAndGetResult(new GetInfoDetailsPageCommand { InfoId = info.Id }, m => m.ReturnUrl),
                                webBrowserScriptExecuter: new CommonWebBrowserScriptObject(_commandSender, _eventPublisher, this, _logFactory)
                        )
                    {
                        Id = "detail",
                        Title = "表格信息",
                        Selected = false,
                    });
                }

                // The open command is sent through FormExtensions.Invoke on this form, and the
                // handler it returns is not kept.
                FormExtensions.Invoke(this, delegate ()
                {
                    _commandSender.SendAndGetResult(openInfoCommand, m => m.ReturnHandler);
                });

                // The event carries the current local time together with the info and template
                // identifiers.
                _eventPublisher.Publish(new ShowTableEvent { DateTime = DateTime.Now, InfoId = info.Id, MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb });
            });
        }

        #endregion
    }
}
