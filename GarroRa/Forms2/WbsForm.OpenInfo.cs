/*
 * Opens one information record as a set of tabs, doing its work on a thread-pool thread: it looks
 * up the record's template node, then fills an OpenInfoCommand with cell tabs for "baoYan",
 * "table" and "yuanShi". Each tab gets save, edit and AI-ask callbacks. When the record's state
 * counts as submitted, a "detail" web page tab is added. A context menu is attached, with items
 * chosen by the template's node type and the unit project's edit permission. The permission also
 * decides whether the editor opens read-only or in design mode. The open and close callbacks set
 * and clear _centerFormOpenNode, and a ShowTableEvent is published once the command has been
 * handed to FormExtensions.Invoke.
 */
using NortaNia;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm;
using SyroRex.WinForm.Forms;
using BraroRia;
using BraroRia.Commands.Common;
using BraroRia.GongLus;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.Cells;
using GarroRa.Commands;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Ai;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.WbsForms;
using GarroRa.Events;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using CreateInfoCommand = GarroRa.Commands2.WbsForms.CreateInfoCommand;
using PrintCommand = GarroRa.Commands2.Commons.PrintCommand;
using GongLuUtils = BraroRia.GongLus.GongLuUtils;

namespace GarroRa.Forms2
{
    public partial class WbsForm : Form,
        ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        ICommandHandler<CreateInfoCommand>,
        ICommandHandler<ShowBuildBaoYanCommand>,
        ICommandHandler<ShowBuildYuanShiCommand>,
        ICommandHandler<ShowBuildCollectionCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<ShowWbsSelectorCommand>,
        ICommandHandler<ShowUnitProjectSelectCommand>,
        ICommandHandler<PrintCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        IEventHandler<ChangeUnitProjectEvent>,
        IEventHandler<UpdateInfoStateEvent>
    {

        /// <summary>
        /// Takes the tree node being opened, its WBS model, the record itself, the permission set
        /// of the current unit project and the tab that should be selected first. Returns
        /// immediately: all lookups, building of the command and sending it happen inside the
        /// queued work item, so callers cannot assume the view is open when this method returns.
        /// </summary>
        private void 打开信息(TreeNode node,
            WbsModel wbsNode,
            InfoModel info, UnitProjectPermissionModel unitProjectPermission, InfoCellFileType defaultShowTable)
        {
            // Everything below runs on a thread-pool thread. The only step wrapped in
            // FormExtensions.Invoke is sending the OpenInfoCommand itself; the command sends
            // before it, such as the template lookup, the RefreshBeforeOpenNode calls and the
            // detail-page URL request, are not.
            ThreadPool.QueueUserWorkItem(state =>
            {
                // The template node is fetched once and captured by the AI-ask actions and the
                // menu checks below. NodeType is read further down only when the node was found,
                // and ShowTableEvent guards it with ?.
                var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand
                {
                    MbNodeId = info.MbNodeId,
                    OfficialMb = info.OfficialMb
                }, m => m.ReturnInfo);

                // Built in one of two shapes depending on permission. Both shapes start with an
                // empty Infos list, which the tabs below are appended to in display order.
                OpenInfoCommand openInfoCommand;
                // A read-only project gets a plain viewer: no design mode, no parameter-design
                // forms, and (further down) every cell callback on every tab is null.
                if (unitProjectPermission.ReadOnly)
                {
                    openInfoCommand = new OpenInfoCommand
                    {
                        AfterOpenAction = () =>
                        {
                            // Records which tree node the center view currently shows; the
                            // matching close action clears it, so the field is non-null only while
                            // a record opened here is on screen.
                            _centerFormOpenNode = node;
                        },
                        BeforeCloseAction = () =>
                        {
                            _centerFormOpenNode = null;
                        },
                        Infos = new List<OpenInfoCommand.InfoModel>(),

                        IsCellDesign = false,
                        IsCellReadonly = true
                    };
                }
                else
                {
                    // Shared by the two closures below. AfterOpenAction sets it when it shows a
                    // parameter-design form, and BeforeCloseAction reads it so that
                    // CloseParameterDesignFormCommand is sent only when such a form was actually
                    // opened.
                    var showGongLuForm = false;

                    openInfoCommand = new OpenInfoCommand
                    {
                        AfterOpenAction = () =>
                        {
                            // Same bookkeeping as in the read-only branch. In this branch, the
                            // open action also inspects the active cell for the two kinds of
                            // special table.
                            _centerFormOpenNode = node;

                            //检查打开的单元格是不是有公路表格相关的，如果有就打开公路表格的表格设计模式
                            var cell = _commandSender.SendAndGetResult<AxCELL50LibU.AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
                            // A null current cell skips both checks, and showGongLuForm stays
                            // false.
                            if (cell != null)
                            {
                                //检查开始批量填充参数设置
                                if (GongLuUtils.CheckIsBaoGaoDang(cell))
                                {
                                    // The fill callback handed to the design form first fills
                                    // default info into the cell, then optionally the current date
                                    // and time (only when the AutoFillCurrentDataTime setting is
                                    // on), and finally the record's Title as the part name.
                                    _commandSender.Send(new ShowGongLuBaoGaoDangParameterDesignFormCommand
                                    {
                                        Cell = cell,
                                        Info = info,
                                        FillInfoAction = (cell) =>
                                        {
                                            CellFillDefaultInfo(cell, true);
                                            // Settings are read each time the fill callback runs,
                                            // not once at open, so a change to
                                            // AutoFillCurrentDataTime takes effect on the next
                                            // fill.
                                            var setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new(), m => m.ReturnSetting);
                                            if (setting.AutoFillCurrentDataTime)
                                            {
                                                _commandSender.Send(new FillDateTimeCommand { Cell = cell, DateTime = DateTime.Now });
                                            }
                                            _commandSender.Send(new FillPartNameCommand { Cell = cell, PartName = info.Title });
                                        }
                                    });
                                    showGongLuForm = true;
                                }
                                else if (GongLuUtils.CheckIsPingDingBiao(cell))
                                {
                                    // Only one design form is shown per open. The BaoGaoDang check
                                    // wins when both would match, because this is an else-if.
                                    _commandSender.Send(new ShowGongLuPingDingBiaoParameterDesignFormCommand
                                    {
                                        Cell = cell,
                                        WbsNode = wbsNode,
                                        UnitProjectId = _currentUnitProject.Id
                                    });
                                    showGongLuForm = true;
                                }
                            }
                        },
                        BeforeCloseAction = () =>
                        {
                            _centerFormOpenNode = null;
                            // Closing without a design form having been shown sends nothing extra.
                            if (showGongLuForm)
                            {
                                _commandSender.Send(new CloseParameterDesignFormCommand());
                            }
                        },
                        Infos = new List<OpenInfoCommand.InfoModel>(),

                        IsCellDesign = true,
                        IsCellDesignLimit = !unitProjectPermission.AllowDesign
                    };
                }

                // The four cell-interaction callbacks are created once and shared by every cell
                // tab. CreateUnitProjectSettingAccess is called separately for the double-click
                // and edit callbacks, with the same project id.
                var createDoubleClickCellAction = InfoCellUtils.CreateDoubleClickCellAction(this, _commandSender, info, CreateUnitProjectSettingAccess(_currentUnitProject.Id), true);
                var createEditCellAction = InfoCellUtils.CreateEditCellAction(CreateUnitProjectSettingAccess(_currentUnitProject.Id), info, _commandSender);
                var createCellCheckboxChangeAction = InfoCellUtils.CreateCellCheckboxChangeAction(this, _commandSender);
                var createKeyDownAction = InfoCellUtils.CreateKeyDownAction(this, _commandSender);

                //保存报验单
                Action<AxCELL50LibU.AxCell> saveBaoYanAction = cell =>
                {
                    // The three save actions differ only in the CellFileType they write. Each one
                    // returns early for an unmodified cell, so an unchanged tab causes no
                    // SaveFileDataCommand.
                    if (!CellUtils.CheckModified(cell))
                    {
                        return;
                    }
                    // Without AllowEdit, nothing is saved and the modified flag is left set, so
                    // the cell still reports as modified on the next save attempt.
                    if (unitProjectPermission.AllowEdit)
                    {
                        _commandSender.Send(new SaveFileDataCommand
                        {
                            InfoId = info.Id,
                            FileData = CellUtils.GetContent(cell),
                            CellFileType = InfoCellFileType.BaoYan
                        });
                        // Cleared only after the save command is sent, so a second save of the
                        // same unchanged content becomes a no-op.
                        CellUtils.SetModified(cell, false);
                    }
                };
                //保存单据
                Action<AxCELL50LibU.AxCell> saveAction = cell =>
                {
                    if (!CellUtils.CheckModified(cell))
                    {
                        return;
                    }
                    if (unitProjectPermission.AllowEdit)
                    {
                        _commandSender.Send(new SaveFileDataCommand
                        {
                            InfoId = info.Id,
                            FileData = CellUtils.GetContent(cell),
                            CellFileType = InfoCellFileType.Table
                        });
                        CellUtils.SetModified(cell, false);
                    }
                };
                //保存原始记录单
                Action<AxCELL50LibU.AxCell> savePrimaryAction = cell =>
                {
                    if (!CellUtils.CheckModified(cell))
                    {
                        return;
                    }
                    if (unitProjectPermission.AllowEdit)
                    {
                        _commandSender.Send(new SaveFileDataCommand
                        {
                            InfoId = info.Id,
                            FileData = CellUtils.GetContent(cell),
                            CellFileType = InfoCellFileType.YuanShi
                        });
                        CellUtils.SetModified(cell, false);
                    }
                };

                // Stays null when cell AI-ask is disabled. The tab then gets a null AskAiAction.
                XAction<AxCELL50LibU.AxCell, string> checkCellAction = null;
                if (_cellAiAskEnabled)
                {
                    checkCellAction = (cell, content) =>
                      {
                          // Used only by the "table" tab. It sends the template node details
                          // together with the record's Id and Title. It reads mbNode's members
                          // directly.
                          _commandSender.Send(new CellAskCommand
                          {
                              OfficialMb = mbNode.OfficialMb,
                              MbNodeId = mbNode.Id,
                              MbNodeType = mbNode.NodeType,
                              MbNodeName = mbNode.TableName,
                              MbNodeTitle = mbNode.Title,
                              InfoId = info.Id,
                              InfoName = info.Title,
                              Content = content
                          });
                      };
                }

                // Used by the "baoYan" and "yuanShi" tabs. It differs from checkCellAction only in
                // leaving out InfoId and InfoName.
                XAction<AxCELL50LibU.AxCell, string> checkAttachedCellAction = null;
                if (_cellAiAskEnabled)
                {
                    checkAttachedCellAction = (cell, content) =>
                      {
                          _commandSender.Send(new CellAskCommand
                          {
                              OfficialMb = mbNode.OfficialMb,
                              MbNodeId = mbNode.Id,
                              MbNodeType = mbNode.NodeType,
                              MbNodeName = mbNode.TableName,
                              MbNodeTitle = mbNode.Title,
                              Content = content
                          });
                      };
                }

                // When true, none of the cell tabs is marked Selected; the "detail" page tab added
                // later is selected instead.
                var isSubmit = IsSubmit(info.State);

                //报验单
                var showBao_IwSetCellXmlCertInfo_DataList = RefreshBeforeOpenNode(info, InfoCellFileType.BaoYan);
                // The "baoYan" tab is added only when RefreshBeforeOpenNode returns content for
                // that file type; a null result means no tab.
                if (showBao_IwSetCellXmlCertInfo_DataList != null)
                {
                    // Every callback is nulled for read-only projects, so the same tab model
                    // serves both modes. The AI-ask action is left as set above regardless of
                    // permission.
                    openInfoCommand.Infos.Add(new OpenInfoCommand.CellInfoModel
                    {
                        Id = "baoYan",
                        Title = "报验单",
                        CellContent = showBao_IwSetCellXmlCertInfo_DataList,
                        SaveAction = unitProjectPermission.ReadOnly ? null : saveBaoYanAction,
                        CellDoubleClickAction = unitProjectPermission.ReadOnly ? null : createDoubleClickCellAction,
                        CellEditAction = unitProjectPermission.ReadOnly ? null : createEditCellAction,
                        CellCheckboxChangeAction = unitProjectPermission.ReadOnly ? null : createCellCheckboxChangeAction,
                        CellKeyDownAction = unitProjectPermission.ReadOnly ? null : createKeyDownAction,

                        AskAiAction = checkAttachedCellAction,
                        AskAiMenuTextFormat = _cellAiAskMenuTextFormat,

                        Selected = !isSubmit && defaultShowTable == InfoCellFileType.BaoYan
                    });
                }

                // The "table" tab is always added, even when RefreshBeforeOpenNode returns null
                // for it, and it always sits between the optional "baoYan" and "yuanShi" tabs.
                openInfoCommand.Infos.Add(new OpenInfoCommand.CellInfoModel
                {
                    Id = "table",
                    Title = info.Title,
                    CellContent = RefreshBeforeOpenNode(info, InfoCellFileType.Table),
                    SaveAction = unitProjectPermission.ReadOnly ? null : saveAction,
                    CellDoubleClickAction = unitProjectPermission.ReadOnly ? null : createDoubleClickCellAction,
                    CellEditAction = unitProjectPermission.ReadOnly ? null : createEditCellAction,
                    CellCheckboxChangeAction = unitProjectPermission.ReadOnly ? null : createCellCheckboxChangeAction,
                    CellKeyDownAction = unitProjectPermission.ReadOnly ? null : createKeyDownAction,

                    AskAiAction = checkCellAction,
                    AskAiMenuTextFormat = _cellAiAskMenuTextFormat,

                    Selected = !isSubmit && defaultShowTable == InfoCellFileType.Table,
                    GetTableNameFunc = () =>
                    {
                        // Unlike the captured mbNode, this fetches the template node again each
                        // time the function is called. The name therefore reflects the template at
                        // call time, and null is returned when the node is not found.
                        var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand
                        {
                            MbNodeId = info.MbNodeId,
                            OfficialMb = info.OfficialMb
                        }, m => m.ReturnInfo);
                        return mbNode?.TableName;
                    },
                    GetTableNumberFunc = () =>
                    {
                        // Same fresh lookup as GetTableNameFunc, returning TableNumber instead.
                        var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand
                        {
                            MbNodeId = info.MbNodeId,
                            OfficialMb = info.OfficialMb
                        }, m => m.ReturnInfo);
                        return mbNode?.TableNumber;
                    }
                });

                //原始记录
                var showYuan_IwSetCellXmlCertInfo_DataList = RefreshBeforeOpenNode(info, InfoCellFileType.YuanShi);
                // Same rule as "baoYan": the "yuanShi" tab exists only when content comes back
                // non-null.
                if (showYuan_IwSetCellXmlCertInfo_DataList != null)
                {
                    openInfoCommand.Infos.Add(new OpenInfoCommand.CellInfoModel
                    {
                        Id = "yuanShi",
                        Title = "原始记录",
                        CellContent = showYuan_IwSetCellXmlCertInfo_DataList,
                        SaveAction = unitProjectPermission.ReadOnly ? null : savePrimaryAction,
                        CellDoubleClickAction = unitProjectPermission.ReadOnly ? null : createDoubleClickCellAction,
                        CellEditAction = unitProjectPermission.ReadOnly ? null : createEditCellAction,
                        CellCheckboxChangeAction = unitProjectPermission.ReadOnly ? null : createCellCheckboxChangeAction,
                        CellKeyDownAction = unitProjectPermission.ReadOnly ? null : createKeyDownAction,

                        AskAiAction = checkAttachedCellAction,
                        AskAiMenuTextFormat = _cellAiAskMenuTextFormat,

                        Selected = !isSubmit && defaultShowTable == InfoCellFileType.YuanShi
                    });
                }

                if (isSubmit)
                {
                    // Only submitted records get this page; its URL is requested by the record's
                    // Id.
                    var infoDetailsPageUrl = _commandSender.SendAndGetResult<string, GetInfoDetailsPageCommand>(new GetInfoDetailsPageCommand { InfoId = info.Id }, m => m.ReturnUrl);
                    // Appended last, after all cell tabs, and always Selected, which matches the
                    // cell tabs all being unselected when isSubmit is true.
                    openInfoCommand.Infos.Add(new OpenInfoCommand.PageInfoModel(_webViewFactory, infoDetailsPageUrl, new CommonWebBrowserScriptObject(_commandSender, _eventPublisher, this, _logFactory))
                    {
                        Id = "detail",
                        Title = "表格信息",
                        Selected = true
                    });
                }

                // Menu items are always created and wired, but each one is added only under
                // AllowEdit. A project without edit permission therefore opens with an empty
                // context menu.
                var cms = new ContextMenuStrip();
                var t0 = new ToolStripMenuItem
                {
                    Text = "生成报验单"
                };
                t0.Click += (a, b) =>
                {
                    // After generating the "baoYan" content, the node is reopened with BaoYan as
                    // the tab to show.
                    CreateBao(new List<TreeNode> { node }, node1 => ReOpenNode(node1, InfoCellFileType.BaoYan));
                };
                if (unitProjectPermission.AllowEdit)
                {
                    cms.Items.Add(t0);
                }

                var t1 = new ToolStripMenuItem
                {
                    Text = "清除报验单"
                };
                t1.Click += (a, b) =>
                {
                    // The trailing false is passed through to ClearBao. After clearing, the node
                    // is reopened on the "table" tab, since the "baoYan" tab may no longer exist.
                    ClearBao(new List<TreeNode> { node }, node1 => ReOpenNode(node1, InfoCellFileType.Table), false);
                };
                if (unitProjectPermission.AllowEdit)
                {
                    cms.Items.Add(t1);
                }

                // The original-record items appear only for Jian template nodes. A missing
                // template (null mbNode) compares unequal here and hides them.
                if (mbNode?.NodeType == MbNodeType.Jian)
                {
                    var t2 = new ToolStripMenuItem
                    {
                        Text = "生成原始记录"
                    };
                    t2.Click += (a, b) =>
                    {
                        // Reopens on YuanShi so the newly generated "yuanShi" tab is the one
                        // shown.
                        CreateYuan(new List<TreeNode> { node }, node1 => ReOpenNode(node1, InfoCellFileType.YuanShi));
                    };
                    if (unitProjectPermission.AllowEdit)
                    {
                        cms.Items.Add(t2);
                    }

                    var t3 = new ToolStripMenuItem
                    {
                        Text = "清除原始记录"
                    };
                    t3.Click += (a, b) =>
                    {
                        // Like clearing "baoYan", this reopens on the "table" tab.
                        ClearYuan(new List<TreeNode> { node }, node1 => ReOpenNode(node1, InfoCellFileType.Table), false);
                    };
                    if (unitProjectPermission.AllowEdit)
                    {
                        cms.Items.Add(t3);
                    }
                }

                // The null check must come first: IsStaticTable takes the node type, and mbNode is
                // null when the lookup found nothing.
                if (mbNode != null && MbNodeUtils.IsStaticTable(mbNode.NodeType))
                {
                    var t4 = new ToolStripMenuItem
                    {
                        Text = "生成汇总"
                    };
                    t4.Click += (a, b) =>
                    {
                        // Any open cell is saved before the collection runs, so the collection
                        // does not miss unsaved edits in the current view.
                        _commandSender.Send(new SaveCellIfOpenCommand());
                        // The collection runs inside a ProgressTaskForm. Progress is reported as
                        // -1 before Collection and 100 after it, with nothing reported in between.
                        ProgressTaskForm.Start("汇总", false, (progressReport, checkCancel, f) =>
                        {
                            progressReport(-1, null);
                            Collection(node, node2 => ReOpenNode(node2, InfoCellFileType.Table));
                            progressReport(100, null);
                        }, null, (ex, f) =>
                        {
                            // The callback taking (ex, f) closes the center view rather than
                            // reopening the node.
                            CloseCenter();
                        }, null, _log);
                    };
                    if (unitProjectPermission.AllowEdit)
                    {
                        cms.Items.Add(t4);
                    }
                }

                // Attached after every item has been decided, so the menu is complete before the
                // command is sent.
                openInfoCommand.ContextMenuStrip = cms;

                // This is the only step passed through FormExtensions.Invoke. The returned handler
                // is read from the command result but not kept.
                FormExtensions.Invoke(this, new XAction(() =>
                {
                    _commandSender.SendAndGetResult<OpenInfoCommand.ReturnHandlerModel, OpenInfoCommand>(openInfoCommand,
                        m => m.ReturnHandler);
                }));

                // Published after the open step. Template fields are null when mbNode was not
                // found, while InfoId is always set.
                _eventPublisher.Publish(new ShowTableEvent { DateTime = DateTime.Now, InfoId = info.Id, MbNodeId = mbNode?.Id, OfficialMb = mbNode?.OfficialMb });
            });
        }
    }
}
