/*
 * Opens one record, held in a tree node's Tag as an InfoModel, in the central multi-tab editor.
 * The work is built on a thread-pool thread: it fetches the record's template node and the unit
 * project's permission. It then adds one cell tab per file type that RefreshBeforeOpenNode yields
 * content for, plus a web detail page when IsSubmit accepts the record's state. Read-only
 * permission removes every save and edit handler and every context-menu item. The finished
 * OpenInfoCommand is sent on the UI thread, and _centerFormOpenNode tracks the node while the
 * editor is open. The generate and clear menu items call ReOpenInfoNode again so the editor is
 * rebuilt on the relevant tab.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using AxCELL50LibU;
using Newtonsoft.Json;
using NPOI.HSSF.Record;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Models;
using NortaNia.Models;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Utils;
using SyveNor;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using InfoCellFileType = GarroRa.Models.InfoCellFileType;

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
        // The editor's save action for one form file of the record: the permission is read at save
        // time, so SaveInfoCellFile writes the file only while the user may still edit.
        private void SaveCell(InfoModel info, AxCell cell, InfoCellFileType cellFileType)
        {
            var unitProjectPermission = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(new GetUnitProjectPermissionCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnPermission);
            // The file type picks which of the record's files this editor save writes, so all four
            // tab save actions can share one path.
            SaveInfoCellFile(cell, info, unitProjectPermission, cellFileType);
        }

        // node.Tag must hold an InfoModel, because the cast below fails for any other type.
        // defaultShowTable only chooses which tab starts selected; it does not decide which tabs
        // exist.
        private void ReOpenInfoNode(TreeNode node, InfoCellFileType defaultShowTable)
        {
            // Cast once on the calling thread; every lambda below captures this same instance,
            // including the ones that run much later on save or menu clicks.
            var info = (InfoModel)node.Tag;

            // Command round-trips and content loading run off the UI thread. Only the final send
            // is marshalled back through Invoke.
            ThreadPool.QueueUserWorkItem(_ =>
            {
                // mbNode is read further down for NodeType only when the node was found.
                var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb }, m => m.ReturnInfo);
                // This single read decides the handlers and menu items for this editor instance.
                // The save actions re-read permission through SaveCell instead of relying on this
                // value.
                var unitProjectPermission = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(new GetUnitProjectPermissionCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnPermission);

                // The four save actions differ only in the InfoCellFileType they pass. Each is
                // given only to the tab whose content has that type.
                var saveAction = new Action<AxCell>(a =>
                {
                    SaveCell(info, a, InfoCellFileType.BaoYan);
                });

                var saveYuanShiFileAction = new Action<AxCell>(cell =>
                {
                    SaveCell(info, cell, InfoCellFileType.YuanShi);
                });

                var saveHiddenEngineeringFileAction = new Action<AxCell>(cell =>
                {
                    SaveCell(info, cell, InfoCellFileType.HiddenEngineering);
                });

                var saveTableAction = new Action<AxCell>(cell =>
                {
                    SaveCell(info, cell, InfoCellFileType.Table);
                });

                // Null when AI asking is disabled, so every tab gets a null AskAiAction. When
                // enabled it hands AskCell the mbNode fetched above, which may be null.
                var askAiAction = _cellAiAskEnabled == false ? null : new XAction<AxCell, string>((cell, text) =>
                  {
                      AskCell(mbNode, info, text);
                  });

                OpenInfoCommand
                    openInfoCommand = null;

                // Together with beforeCloseAction this keeps _centerFormOpenNode pointing at the
                // node shown in the editor, and back to null once it closes.
                XAction afterOpenAction = new XAction(() =>
                {
                    _centerFormOpenNode = node;
                });

                XAction beforeCloseAction = new XAction(() =>
                {
                    _centerFormOpenNode = null;
                });

                // Read-only opens the cells neither in design mode nor editable. Otherwise design
                // mode is on and limited when AllowDesign is false. For example, ReadOnly=false
                // with AllowDesign=false gives IsCellDesign=true and IsCellDesignLimit=true.
                if (unitProjectPermission.ReadOnly == true)
                {
                    openInfoCommand = new OpenInfoCommand
                    {
                        AfterOpenAction = afterOpenAction,
                        BeforeCloseAction = beforeCloseAction,
                        Infos = new List<OpenInfoCommand.InfoModel>(),
                        IsCellDesign = false,
                        IsCellReadonly = true
                    };
                }
                else
                {
                    var showGongLuForm = false;
                    openInfoCommand = new OpenInfoCommand
                    {
                        AfterOpenAction = afterOpenAction,
                        BeforeCloseAction = new XAction(() =>
                        {
                            // The writable branch builds its own close callback with the same
                            // effect as beforeCloseAction.
                            _centerFormOpenNode = null;
                        }),
                        Infos = new List<OpenInfoCommand.InfoModel>(),
                        IsCellDesign = true,
                        IsCellDesignLimit = unitProjectPermission.AllowDesign == false
                    };
                }

                // The double-click, edit, checkbox and key-down handlers are built once and shared
                // by every cell tab. Each tab receives them only when the project is writable.
                var doubleClickAction = InfoCellUtils.CreateDoubleClickCellAction(this, _commandSender, info, CreateUnitProjectSettingAccess(_unitProject.Id), true, null, null); ;

                var editAction = InfoCellUtils.CreateEditCellAction(CreateUnitProjectSettingAccess(_unitProject.Id), info, _commandSender);

                var checkBoxAction = InfoCellUtils.CreateCellCheckboxChangeAction(this, _commandSender);

                var keyDownAction = InfoCellUtils.CreateKeyDownAction(this, _commandSender, true);

                // When true, no cell tab is marked Selected and the detail page added below is
                // selected instead. When false, only the tab matching defaultShowTable is
                // selected. With defaultShowTable=YuanShi and no YuanShi content, no tab ends up
                // marked Selected.
                var tableDisable = IsSubmit(info.State);

                // A null result leaves the BaoYan tab out entirely; the YuanShi and
                // HiddenEngineering tabs follow the same rule.
                var baoyanContent = RefreshBeforeOpenNode(info, InfoCellFileType.BaoYan);
                if (baoyanContent != null)
                {
                    openInfoCommand.Infos.Add(new OpenInfoCommand.CellInfoModel
                    {
                        Id = "baoYan",
                        Title = "报验单",
                        CellContent = baoyanContent,
                        SaveAction = unitProjectPermission.ReadOnly ? null : saveAction,
                        CellDoubleClickAction = unitProjectPermission.ReadOnly ? null : doubleClickAction,
                        CellEditAction = unitProjectPermission.ReadOnly ? null : editAction,
                        CellCheckboxChangeAction = unitProjectPermission.ReadOnly ? null : checkBoxAction,
                        CellKeyDownAction = unitProjectPermission.ReadOnly ? null : keyDownAction,
                        Selected = tableDisable == false && defaultShowTable == InfoCellFileType.BaoYan,
                        AskAiAction = askAiAction,
                        AskAiMenuTextFormat = _cellAiAskMenuTextFormat
                    });
                }

                // The main table tab is added unconditionally, even if its content is null. Tabs
                // are added in the order baoYan, table, yuanShi, hiddenEngineering, detail.
                openInfoCommand.Infos.Add(new OpenInfoCommand.CellInfoModel
                {
                    Id = "table",
                    Title = info.Title,
                    CellContent = RefreshBeforeOpenNode(info, InfoCellFileType.Table),
                    SaveAction = unitProjectPermission.ReadOnly ? null : saveTableAction,
                    CellDoubleClickAction = unitProjectPermission.ReadOnly ? null : doubleClickAction,
                    CellEditAction = unitProjectPermission.ReadOnly ? null : editAction,
                    CellCheckboxChangeAction = unitProjectPermission.ReadOnly ? null : checkBoxAction,
                    CellKeyDownAction = unitProjectPermission.ReadOnly ? null : keyDownAction,
                    AskAiAction = askAiAction,
                    AskAiMenuTextFormat = _cellAiAskMenuTextFormat,
                    Selected = tableDisable == false && defaultShowTable == InfoCellFileType.Table,
                    GetTableNameFunc = () =>
                    {
                        // The template node is queried again on every call instead of reusing
                        // mbNode, so the name reflects the node at call time. The result is null
                        // when the node is not found.
                        var currentMbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb }, m => m.ReturnInfo);

                        return currentMbNode?.TableName;
                    },
                    GetTableNumberFunc = () =>
                    {
                        // Same fresh lookup as the name function, returning the table number, or
                        // null when the node is missing.
                        var currentMbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb }, m => m.ReturnInfo);

                        return currentMbNode?.TableNumber;
                    }
                });

                // Content for the YuanShi file; the tab exists only when this is non-null.
                var yuanShiContent = RefreshBeforeOpenNode(info, InfoCellFileType.YuanShi);
                if (yuanShiContent != null)
                {
                    openInfoCommand.Infos.Add(new OpenInfoCommand.CellInfoModel
                    {
                        Id = "yuanShi",
                        Title = "原始记录",
                        CellContent = yuanShiContent,
                        SaveAction = unitProjectPermission.ReadOnly ? null : saveYuanShiFileAction,
                        CellDoubleClickAction = unitProjectPermission.ReadOnly ? null : doubleClickAction,
                        CellEditAction = unitProjectPermission.ReadOnly ? null : editAction,
                        CellCheckboxChangeAction = unitProjectPermission.ReadOnly ? null : checkBoxAction,
                        CellKeyDownAction = unitProjectPermission.ReadOnly ? null : keyDownAction,
                        Selected = tableDisable == false && defaultShowTable == InfoCellFileType.YuanShi,
                        AskAiAction = askAiAction,
                        AskAiMenuTextFormat = _cellAiAskMenuTextFormat
                    });
                }

                // Content for the HiddenEngineering file; the tab exists only when this is
                // non-null.
                var hiddenEngineeringContent = RefreshBeforeOpenNode(info, InfoCellFileType.HiddenEngineering);
                if (hiddenEngineeringContent != null)
                {
                    openInfoCommand.Infos.Add(new OpenInfoCommand.CellInfoModel
                    {
                        Id = "hiddenEngineering",
                        Title = "隐蔽工程",
                        CellContent = hiddenEngineeringContent,
                        SaveAction = unitProjectPermission.ReadOnly ? null : saveHiddenEngineeringFileAction,
                        CellDoubleClickAction = unitProjectPermission.ReadOnly ? null : doubleClickAction,
                        CellEditAction = unitProjectPermission.ReadOnly ? null : editAction,
                        CellCheckboxChangeAction = unitProjectPermission.ReadOnly ? null : checkBoxAction,
                        CellKeyDownAction = unitProjectPermission.ReadOnly ? null : keyDownAction,
                        Selected = tableDisable == false && defaultShowTable == InfoCellFileType.HiddenEngineering,
                        AskAiAction = askAiAction,
                        AskAiMenuTextFormat = _cellAiAskMenuTextFormat
                    });
                }

                if (tableDisable == true)
                {
                    // The page URL comes from GetInfoDetailsPageCommand for this record. The
                    // script object lets the page reach the command sender and event publisher.
                    openInfoCommand.Infos.Add(new OpenInfoCommand.PageInfoModel(_webViewFactory, _commandSender.SendAndGetResult<string, GetInfoDetailsPageCommand>(new GetInfoDetailsPageCommand { InfoId = info.Id }, m => m.ReturnUrl), new CommonWebBrowserScriptObject(_commandSender, _eventPublisher, this, _logFactory))
                    {
                        Id = "detail",
                        Title = "表格信息",
                        Selected = true
                    });
                }

                // A fresh menu is built for each open and attached to the command. Every item is
                // added only when writable, so read-only users get an empty menu.
                var cms = new ContextMenuStrip();

                #region

                #region 生成报验单

                var itemBiao = new ToolStripMenuItem
                {
                    Text = "生成报验单",
                };

                itemBiao.Click += (a, b) =>
                {
                    // After CreateBao finishes, the callback ignores node2 and reopens the
                    // captured node on the BaoYan tab. That rebuilds the whole editor, including
                    // fresh content and permission.
                    CreateBao(new List<TreeNode> { node }, node2 => ReOpenInfoNode(node, InfoCellFileType.BaoYan));
                };

                if (unitProjectPermission.ReadOnly == false)
                {
                    cms.Items.Add(itemBiao);
                }

                #endregion

                #region 清除报验单

                var itemClearBaoYan = new ToolStripMenuItem
                {
                    Text = "清除报验单"
                };

                itemClearBaoYan.Click += (a, b) =>
                {
                    // Reopens on the Table tab because, once cleared, the BaoYan tab is no longer
                    // added.
                    ClearBao(new List<TreeNode> { node }, node2 => ReOpenInfoNode(node, InfoCellFileType.Table));
                };

                if (unitProjectPermission.ReadOnly == false)
                {
                    cms.Items.Add(itemClearBaoYan);
                }

                #endregion

                // The YuanShi and hidden-engineering items exist only for Jian template nodes.
                // When mbNode is null, none of them is created.
                if (mbNode?.NodeType == MbNodeType.Jian)
                {
                    #region 生成原始记录

                    var itemShi = new ToolStripMenuItem
                    {
                        Text = "生成原始记录"
                    };

                    itemShi.Click += (a, b) =>
                    {
                        // Reopens on the YuanShi tab so the newly generated record is shown.
                        CreateYuan(new List<TreeNode> { node }, node2 => ReOpenInfoNode(node, InfoCellFileType.YuanShi));
                    };

                    if (unitProjectPermission.ReadOnly == false)
                    {
                        cms.Items.Add(itemShi);
                    }

                    #endregion

                    #region 清除原始记录

                    var itemClearYuanShi = new ToolStripMenuItem
                    {
                        Text = "清除原始记录"
                    };

                    itemClearYuanShi.Click += (a, b) =>
                    {
                        // Reopens on Table for the same reason as clearing BaoYan: the cleared tab
                        // disappears.
                        ClearYuan(new List<TreeNode> { node }, node2 => ReOpenInfoNode(node, InfoCellFileType.Table));
                    };

                    if (unitProjectPermission.ReadOnly == false)
                    {
                        cms.Items.Add(itemClearYuanShi);
                    }

                    #endregion

                    #region 生成隐蔽工程

                    var itemPen = new ToolStripMenuItem
                    {
                        Text = "生成隐蔽工程"
                    };

                    itemPen.Click += (a, b) =>
                    {
                        // The three hidden-engineering items forward to the form's existing click
                        // handlers, with the menu item as sender. Unlike the items above, they do
                        // not reopen this node.
                        HiddenEngineeringCreateMenuItem_Click(a, b);
                    };

                    var itemRefreshHidden = new ToolStripMenuItem
                    {
                        Text = "刷新隐蔽工程",
                    };

                    itemRefreshHidden.Click += (a, b) =>
                    {
                        HiddenEngineeringRefreshMenuItem_Click(a, b);
                    };

                    var itemClearHidden = new ToolStripMenuItem
                    {
                        Text = "清除隐蔽工程"
                    };

                    itemClearHidden.Click += (a, b) =>
                    {
                        HiddenEngineeringClearMenuItem_Click(a, b);
                    };

                    if (unitProjectPermission.ReadOnly == false)
                    {
                        cms.Items.Add(itemPen);
                        cms.Items.Add(itemRefreshHidden);
                        cms.Items.Add(itemClearHidden);
                    }

                    #endregion
                }

                #region 生成和刷新汇总表时使用到的菜单

                // The mbNode null check is needed because the static-table test reads NodeType
                // directly.
                if (mbNode != null && MbNodeUtils.IsStaticTable(mbNode.NodeType))
                {
                    var itemExportColumnSummary = new ToolStripMenuItem
                    {
                        Text = "生成汇总",
                    };

                    itemExportColumnSummary.Click += (a, b) =>
                    {
                    };

                    if (unitProjectPermission.ReadOnly == false)
                    {
                        cms.Items.Add(itemExportColumnSummary);
                    }
                }
                #endregion

                #endregion

                openInfoCommand.ContextMenuStrip = cms;

                // Invoke blocks this worker until the UI thread has sent the command, so the
                // editor's controls are created on the UI thread. The event below is published
                // only after that returns.
                Invoke(new XAction(() =>
                {
                    _commandSender.Send(openInfoCommand);
                }));

                // Published from the worker thread with the record id, template id, OfficialMb
                // flag and the local time.
                _eventPublisher.Publish(new ShowTableEvent { DateTime = DateTime.Now, InfoId = info.Id, MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb });
            });
        }
    }
}
