/*
 * Routes bus commands and one event to the WBS tree form: creating tables under a folder or unit
 * project, renaming nodes, building work packages, unit items and summaries, building QR code
 * text, showing the WBS selector, printing, jumping to a table in another unit project and
 * replacing the primary table's content. Most handlers start from WbsTreeView.CurrentNode or
 * SelectedNodes and the shared _currentUnitProject field. Several send SaveCellIfOpenCommand
 * before they change or print anything, so the open cell's edits are stored first. Work that runs
 * inside progress or loading forms goes back to the UI thread with this.Invoke before it touches
 * the tree or opens dialogs.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.Forms.ToastNotifications;
using SyroRex.WinForm.UserControls;
using BraroRia.Commands;
using BraroRia.Commands.Common;
using BraroRia.Formulas;
using BraroRia.Utils;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Forms;
using GarroRa.Commands;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.WbsForms;
using GarroRa.Events2.Projects;
using GarroRa.Forms2;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using NYCCPApp.Properties;
using GarroRa.Utils;
using GetCellByIdCommand = WelvoZo.Commands.CenterForms.Cells.GetCellByIdCommand;
using CreateInfoCommand = GarroRa.Commands2.WbsForms.CreateInfoCommand;

#endregion

namespace GarroRa.Forms2
{
    /// <summary>表格编辑</summary>
    public partial class WbsForm :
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
        IEventHandler<ChangeUnitProjectEvent>
    {
        /// <summary>新建文件或目录</summary>
        void ICommandHandler<CreateInfoCommand>.Handle(CreateInfoCommand command)
        {
            // A table can only be created inside an open unit project, so this check comes before
            // any tree lookup.
            if (_currentUnitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            var toNode = WbsTreeView.CurrentNode;
            if (toNode == null)
            {
                return;
            }

            // If a table (non-folder WbsModel) is selected, the target becomes its parent, so the
            // new table is placed beside the selected one.
            if (toNode.Tag is WbsModel && (toNode.Tag as WbsModel).IsFolder == false)
            {
                toNode = toNode.Parent;
            }

            long? toWbsNodeId;
            string defaultPartContent;

            // The unit project root gives no WBS parent id and no default part text. A folder
            // gives its own Id and its Name, so folder "Foundation" with Id 42 yields toWbsNodeId
            // 42 and defaultPartContent "Foundation".
            if (toNode.Tag is UnitProjectModel)
            {
                toWbsNodeId = null;
                defaultPartContent = null;
            }
            else if (toNode.Tag is WbsModel)
            {
                WbsModel wbs = (WbsModel) toNode.Tag;

                // This check is still needed after the step up to the parent, because that parent
                // can itself be a non-folder table.
                if (wbs.IsFolder == false)
                {
                    throw new BizException("非目录节点不允许新建表格");
                }

                defaultPartContent = wbs.Name;
                toWbsNodeId = wbs.Id;
            }
            else
            {
                // Any other Tag type on the target node is rejected.
                throw new ArgumentOutOfRangeException(nameof(toNode.Tag));
            }

            // Shi and Jian nodes create one table per entered part. Bu, Zhi and Xiang nodes build
            // a single table from one block of cell data.
            switch (command.MbNode.NodeType)
            {
                case MbNodeType.Shi:
                case MbNodeType.Jian:
                {
                    bool isRefresh = false;
                    bool isCopyResourceTable = false;
                    bool isCopyBy = false;
                    bool isCopyYs = false;

                    // GetParts runs on the UI thread through Invoke. The four flags are captured
                    // locals that GetParts fills through its out parameters.
                    List<string> parts = this.Invoke(() => GetParts(command, defaultPartContent,
                        out isCopyBy, out isCopyYs, out isRefresh, out isCopyResourceTable));

                    // A null or empty part list ends the command without creating anything.
                    if (!(parts?.Count > 0))
                    {
                        return;
                    }

                    CreateByParts(command, toWbsNodeId, toNode, parts, isRefresh, isCopyResourceTable);
                }
                    break;
                case MbNodeType.Bu:
                case MbNodeType.Zhi:
                case MbNodeType.Xiang:
                {
                    // A summary table takes no part list; CollectionByOneTable names it 汇总表.
                    var mbCellData = command.ExampleCellInfoId == null
                        ? _commandSender.SendAndGetResult<byte[], GetMbNodeCellDataCommand>(
                            new GetMbNodeCellDataCommand
                            {
                                MbNodeId = command.MbNode.Id,
                                OfficialMb = command.MbNode.OfficialMb
                            },
                            m => m.ReturnCellData)
                        : _commandSender.SendAndGetResult<byte[], GetMbCellDataCommand>(
                            new GetMbCellDataCommand {CellInfoId = command.ExampleCellInfoId.Value},
                            m => m.ReturnCellData);

                    // When ExampleCellInfoId is null, the cell data comes from the template node
                    // (MbNodeId plus OfficialMb). Otherwise it comes from the cell of that example
                    // info.
                    CollectionByOneTable(command, toWbsNodeId, toNode, mbCellData);
                }
                    break;
                default:
                    // Node types outside the five handled cases are rejected.
                    throw new ArgumentOutOfRangeException(nameof(command.MbNode.NodeType));
            }
        }

        /// <summary>重命名文件或目录</summary>
        void ICommandHandler<ShowCurrentNodePropertyEditCommand>.Handle(ShowCurrentNodePropertyEditCommand command)
        {
            var currentNode = WbsTreeView.CurrentNode;

            if (currentNode == null)
            {
                return;
            }

            // The unit project root is not renamed, and the method returns quietly.
            if (currentNode.Tag is UnitProjectModel)
            {
                return;
            }

            if (!(currentNode.Tag is WbsModel))
            {
                throw new ArgumentOutOfRangeException(nameof(currentNode.Tag));
            }

            var wbs = (WbsModel) currentNode.Tag;

            // The open cell is saved before the title is read and changed, so edits in it are
            // written first.
            _commandSender.Send(new SaveCellIfOpenCommand());

            string oldTitle;
            // A folder's name lives on the WbsModel, while a table's title lives on its InfoModel.
            // That InfoModel is looked up by InfoId, which must have a value for a non-folder
            // node.
            if (wbs.IsFolder)
            {
                oldTitle = wbs.Name;
            }
            else
            {
                var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                    new GetInfoCommand {InfoId = wbs.InfoId.Value},
                    m => m.ReturnInfo);
                if (info == null)
                {
                    throw new BizException("资料不存在");
                }

                oldTitle = info.Title;
            }

            // The validator throws BizException for a name that is null, empty or only whitespace.
            using (var dialog = new EditTextDialog("重命名", "名称", oldTitle, newTitle =>
            {
                if (string.IsNullOrEmpty(newTitle?.Trim()))
                {
                    throw new BizException("名称不能为空！");
                }
            }))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the new name is trimmed. An old title "Slab " and an entered "Slab"
                    // therefore count as a change and are renamed.
                    string newTitle = dialog.Content?.Trim();
                    if (newTitle == oldTitle)
                    {
                        // 名称未变更
                        return;
                    }

                    RenameNode(currentNode, wbs, newTitle);
                }
            }
        }

        /// <summary>工作包</summary>
        void ICommandHandler<ShowBuildBaoYanCommand>.Handle(ShowBuildBaoYanCommand command)
        {
            // Work packages are built for every selected node, and the open cell is saved before
            // building.
            var nodes = WbsTreeView.SelectedNodes;

            if (nodes?.Count > 0)
            {
                _commandSender.Send(new SaveCellIfOpenCommand());

                CreateBao(nodes, node =>
                {
                    this.Invoke(() =>
                    {
                        // The callback runs on the UI thread and reselects a node only when the
                        // tree holds a node with its Name. Clearing the selection first makes the
                        // second call a real change even when the node was already current.
                        var isNew = WbsTreeView.Nodes.Find(node.Name, true)?.Length > 0;
                        if (isNew)
                        {
                            // 由节点先变为未选中，再选中
                            if (WbsTreeView.CurrentNode == node)
                            {
                                WbsTreeView.SetCurrentNode(null, true);
                            }
                            WbsTreeView.SetCurrentNode(node, true);
                        }
                    });
                });
            }
        }

        /// <summary>单元工程</summary>
        void ICommandHandler<ShowBuildYuanShiCommand>.Handle(ShowBuildYuanShiCommand command)
        {
            // This follows the same flow as the work-package handler, but builds unit items
            // through CreateYuan for the selected nodes.
            var nodes = WbsTreeView.SelectedNodes;

            if (nodes?.Count > 0)
            {
                _commandSender.Send(new SaveCellIfOpenCommand());

                CreateYuan(nodes, node =>
                {
                    this.Invoke(() =>
                    {
                        var isNew = WbsTreeView.Nodes.Find(node.Name, true)?.Length > 0;
                        if (isNew)
                        {
                            // 由节点先变为未选中，再选中
                            if (WbsTreeView.CurrentNode == node)
                            {
                                WbsTreeView.SetCurrentNode(null, true);
                            }
                            WbsTreeView.SetCurrentNode(node, true);
                        }
                    });
                });
            }
        }

        /// <summary>汇总</summary>
        void ICommandHandler<ShowBuildCollectionCommand>.Handle(ShowBuildCollectionCommand command)
        {
            var node = WbsTreeView.CurrentNode;

            if (node == null)
            {
                return;
            }

            _commandSender.Send(new SaveCellIfOpenCommand());

            // The summary runs inside ProgressTaskForm, which reports -1 before Collection and 100
            // after it returns.
            ProgressTaskForm.Start("汇总", false, (progressReport, checkCancel, form) =>
            {
                progressReport.Invoke(-1, null);

                Collection(node, _ =>
                {
                    this.Invoke(() =>
                    {
                        SetCurrentFormActive();

                        // The tree view is taken from the returned node and cast to MyTreeView, so
                        // the node must belong to a tree of that type.
                        var treeView = (MyTreeView) _.TreeView;

                        var isNew = treeView.Nodes.Find(_.Name, true)?.Length > 0;
                        if (isNew)
                        {
                            // 由节点先变为未选中，再选中
                            if (treeView.CurrentNode == _)
                            {
                                treeView.SetCurrentNode(null, true);
                            }
                            treeView.SetCurrentNode(_, true);
                        }

                        // After the reselect, focus goes back to the tree unless it already has
                        // it.
                        if (!treeView.Focused)
                        {
                            treeView.Focus();
                        }
                    });
                });

                progressReport.Invoke(100, null);
            }, null, null, null, _log);
        }

        /// <summary>获取二维码内容</summary>
        void ICommandHandler<GetQrCodeContentCommand>.Handle(GetQrCodeContentCommand command)
        {
            InfoModel info = null;

            // Without an explicit InfoId, the current node's info is used. A folder, the root or
            // no selection leaves info null, and ReturnContent is not set.
            if (command.InfoId == null)
            {
                var wbs = WbsTreeView.CurrentNode?.Tag as WbsModel;

                if (wbs != null && wbs.InfoId != null)
                {
                    info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                        new GetInfoCommand {InfoId = wbs.InfoId.Value}, m => m.ReturnInfo);
                }
            }
            else
            {
                info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                    new GetInfoCommand {InfoId = command.InfoId.Value}, m => m.ReturnInfo);
            }

            if (info != null)
            {
                var setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(
                    new GetSettingsCommand(), m => m.ReturnSetting);

                var projectId = _projectId;

                // IsPrintModal picks the print setting, and otherwise the PDF setting is used.
                // When enabled, the content is projectId|unitProjectId|infoId, for example
                // 7|12|305; when disabled it is null.
                if (command.IsPrintModal)
                {
                    command.ReturnContent = setting.AutoAddQrCodeToPrint
                        ? $"{projectId}|{_currentUnitProject.Id}|{info.Id}"
                        : null;
                }
                else
                {
                    command.ReturnContent = setting.AutoAddQrCodeToPdf
                        ? $"{projectId}|{_currentUnitProject.Id}|{info.Id}"
                        : null;
                }
            }
        }

        /// <summary>资料选择器</summary>
        void ICommandHandler<ShowWbsSelectorCommand>.Handle(ShowWbsSelectorCommand command)
        {
            // The dialog is built on the UI thread, and the sender gets a CloseAction that closes
            // it.
            this.Invoke(() =>
            {
                var dialog = new WbsInfoSelectorForm(
                    command.SingleMode, false,
                    _commandSender, _currentUnitProject.Id, _currentUnitProject.Name,
                    command.NodesSubmitAction, command.CheckedWbsNodeIds, command.EnsureVisibleWbsNodeId);

                dialog.Text = command.FormTitle;

                command.ReturnInteractor = new ShowWbsSelectorCommand.Interactor
                {
                    CloseAction = () => { dialog.Close(); }
                };

                // ShowDialog is deferred through ThreadUtils.QueueUserWorkItem and then marshalled
                // back with Invoke. This lets ReturnInteractor be set and the handler finish
                // before the modal dialog starts.
                ThreadUtils.QueueUserWorkItem(_ =>
                {
                    this.Invoke(() =>
                    {
                        dialog.StartPosition = FormStartPosition.CenterParent;
                        dialog.ShowDialog(this);
                    });
                });
            });
        }

        /// <summary>单位工程选择</summary>
        void ICommandHandler<ShowUnitProjectSelectCommand>.Handle(ShowUnitProjectSelectCommand command)
        {
            ShowChangeUnitProject();
        }

        /// <summary>修改当前单位工程事件处理（全部执行UI操作）</summary>
        void IEventHandler<ChangeUnitProjectEvent>.Handle(ChangeUnitProjectEvent @event)
        {
            // The new unit project from the event is opened in this form.
            OpenUnitProject(@event.NewUnitProject);
        }

        /// <summary>打印（资料表格）</summary>
        void ICommandHandler<PrintCommand>.Handle(PrintCommand command)
        {
            // Saving before printing makes the printed cell match what is on screen.
            _commandSender.Send(new SaveCellIfOpenCommand());
            _commandSender.Send(new WelvoZo.Commands.CenterForms.Cells.PrintCommand());
        }

        /// <summary>打开资料清单单位工程</summary>
        void ICommandHandler<OpenUnitProjectInfoCommand>.Handle(OpenUnitProjectInfoCommand command)
        {
            LoadingTaskForm.Start("打开资料表格", false, (p, c, f) =>
            {
                // The unit project is switched only when the target info belongs to a different
                // one than the current one.
                if (_currentUnitProject?.Id != command.UnitProjectId)
                {
                    var unitProjects = _commandSender.SendAndGetResult<List<UnitProjectModel>,
                        GetUnitProjectsCommand>(new GetUnitProjectsCommand(), m => m.ReturnUnitProjects);

                    // An unknown UnitProjectId in the locally loaded list stops the task with a
                    // BizException.
                    var newUnitProject =
                        unitProjects?.XFind(m => m.Id == command.UnitProjectId);

                    if (newUnitProject == null)
                    {
                        throw new BizException("该资料所属单位工程未加载到本地");
                    }

                    p.Invoke("打开单位工程'" + newUnitProject.Name + "'");

                    _commandSender.Send(new SetCurrentUnitProjectCommand
                    {
                        Id = newUnitProject.Id,
                        Name = newUnitProject.Name
                    });

                    // _currentUnitProject is not changed by the send itself, so the loop polls
                    // once per second. It waits at most 10 checks, about 10 seconds, before
                    // throwing a timeout.
                    int retryTimes = 0;

                    while (true)
                    {
                        retryTimes++;
                        Thread.Sleep(1000);
                        if (_currentUnitProject?.Id == command.UnitProjectId)
                        {
                            break;
                        }
                        if (retryTimes >= 10)
                        {
                            throw new BizException("打开单位工程超时");
                        }
                    }
                }

                p.Invoke("查找资料表格");

                InfoModel info = null;
                int retryTimes2 = 0;

                // The info lookup retries the same way, sleeping one second before each query and
                // giving up after the tenth null result.
                while (true)
                {
                    retryTimes2++;
                    Thread.Sleep(1000);

                    info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                        new GetInfoCommand {InfoId = command.InfoId},
                        m => m.ReturnInfo);

                    if (info != null)
                    {
                        break;
                    }

                    if (retryTimes2 >= 10)
                    {
                        throw new BizException("查找表格超时或表格不存在");
                    }
                }

                // All tree nodes are searched for a WbsModel whose InfoId matches the found info.
                // A match is selected on the UI thread, and no match throws.
                var leftAll = TreeNodeUtils.GetAllNodes(WbsTreeView);

                var wbsNode = leftAll.XFind(node =>
                {
                    var wbs = node.Tag as WbsModel;

                    return wbs?.InfoId == info.Id;
                });

                if (wbsNode != null)
                {
                    // 当前单位工程匹配的资料节点
                    this.Invoke(() => { WbsTreeView.SetCurrentNode(wbsNode, true); });
                }
                else
                {
                    throw new BizException("未找到该资料节点");
                }
            }, null, (ex, form) => { }, null, null);
        }

        /// <summary>
        /// Replaces the content of the cell with id "table" on the current table node, fills its
        /// defaults and part name, and then reopens the node's table view.
        /// </summary>
        void ICommandHandler<ReplacePrimaryTableCellContentCommand>.Handle(ReplacePrimaryTableCellContentCommand command)
        {
            // Nothing is done without an open unit project.
            if (_currentUnitProject == null)
            {
                return;
            }

            var permission =
                _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(
                    new GetUnitProjectPermissionCommand {UnitProjectId = _currentUnitProject.Id},
                    m => m.ReturnPermission);
            // A read-only unit project shows a warning notification instead of making changes.
            if (permission.ReadOnly)
            {
                _commandSender.Send(new ShowNotifyCommand
                {
                    IconType = IconType.Warning,
                    Content = "只读模式，不允许修改"
                });
                return;
            }

            var currentNode = WbsTreeView.CurrentNode;

            // Only WbsModel nodes go on; the root or no selection returns. InfoId.Value must be
            // set for the node reached here.
            var wbs = currentNode?.Tag as WbsModel;
            if (wbs == null)
            {
                return;
            }

            var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                new GetInfoCommand {InfoId = wbs.InfoId.Value},
                m => m.ReturnInfo);

            if (info == null)
            {
                return;
            }

            var cellSelection =
                _commandSender.SendAndGetResult<AxCell, GetCellByIdCommand>(
                    new GetCellByIdCommand {Id = "table"}, m => m.ReturnCell);

            if (cellSelection == null)
            {
                return;
            }
            // The new content is written first, then default info and the part name (the info
            // title) are filled on top of it.
            CellUtils.SetContent(cellSelection, command.CellContent);
            CellFillDefaultInfo(cellSelection, true);

            _commandSender.Send(new FillPartNameCommand
            {
                Cell = cellSelection,
                PartName = info.Title
            });

            _commandSender.Send(new ShowNotifyCommand("载入示例完成"));

            // The center page is shown, and the node's Table content is reopened on the UI thread
            // so the view reflects the replaced cell.
            ShowCenterPage();

            this.Invoke(() => { OpenNodeContent(currentNode, InfoCellFileType.Table); });
        }
    }
}
