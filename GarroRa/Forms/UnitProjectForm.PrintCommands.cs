/*
 * Serves the unit project form's print, export, usage-count and info lookup commands sent over the
 * command bus. The print handler saves any open cell, then opens a two-tab print dialog whose node
 * trees are built lazily by closures that read the current tree view, the view mode and the
 * current selection when the dialog asks for them. Each info leaf gets factory callbacks for
 * QR-code text, for refreshing table bytes before opening, and for reporting a print. The count
 * and lookup handlers fetch the unit project's infos and packages with GetOrLoad commands and
 * write into the command's Return fields. The export handlers open modal dialogs fed by
 * GetExportNodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Delegates;
using GarroRa.Commands.UnitProjects;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.UserControls;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Forms.Common;
using GarroRa.Models;
using WelvoZo.Commands.CenterForms;
using GarroRa.Events.Mains;
using WelvoZo.Utils;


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
        // Settings are fetched once, when this factory runs. The returned function reads
        // _projectId and _unitProject only when it is called. If AutoAddQrCodeToPrint is set it
        // yields "projectId|unitProjectId|infoId", for example "p1|u2|i3"; otherwise it yields
        // null.
        private XFunc<string> CreateInfoPrintQrCodeFunc(InfoModel info)
        {
            var appSetting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(
                new GetSettingsCommand(), m => m.ReturnSetting);
            return () => appSetting.AutoAddQrCodeToPrint
                ? $"{_projectId}|{_unitProject.Id}|{info.Id}"
                : null;
        }

        // Same as the print variant, but gated by AutoAddQrCodeToPdf. One switch can turn on QR
        // codes for paper and PDF output separately.
        private XFunc<string> CreateInfoPdfQrCodeFunc(InfoModel info)
        {
            var appSetting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(
                new GetSettingsCommand(), m => m.ReturnSetting);
            return () => appSetting.AutoAddQrCodeToPdf
                ? $"{_projectId}|{_unitProject.Id}|{info.Id}"
                : null;
        }

        // This factory and the two after it differ only in the InfoCellFileType passed to
        // RefreshBeforeOpenNode (Table, BaoYan, YuanShi). The refresh is deferred until
        // PrintNodeModel invokes the returned function.
        private XFunc<byte[]> CreateRefreshPrimaryTableBeforeOpenNode(InfoModel info)
        {
            return () => RefreshBeforeOpenNode(info, InfoCellFileType.Table);
        }

        private XFunc<byte[]> CreateRefreshBaoYanTableBeforeOpenNode(InfoModel info)
        {
            return () => RefreshBeforeOpenNode(info, InfoCellFileType.BaoYan);
        }

        private XFunc<byte[]> CreateRefreshYuanShiTableBeforeOpenNode(InfoModel info)
        {
            return () => RefreshBeforeOpenNode(info, InfoCellFileType.YuanShi);
        }

        void ICommandHandler<PrintCommand>.Handle(PrintCommand command)
        {
            // With no unit project open the command is ignored and no dialog appears.
            if (_unitProject == null) return;

            // Sent before any print nodes exist, so content in an open cell is saved before the
            // print dialog reads it.
            _commandSender.Send(new SaveCellIfOpenCommand());

            var appSetting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(
                new GetSettingsCommand(), m => m.ReturnSetting);

            // Filled only as a side effect of getNodes1Func. The same list instance is handed to
            // the first PrintTabModel, so it holds ids only after the dialog has called
            // GetNodesFunc. Ids are strings, from Id.ToString().
            var nodes1CheckedIds = new List<string>();
            // Builds the first tab's tree from whichever tree view matches _isMbViewMode. The
            // current selection becomes the pre-checked set.
            XFunc<List<PrintNodeModel>> getNodes1Func = () =>
            {
                var nodes = new List<PrintNodeModel>();
                if (_isMbViewMode)
                {
                    // Read at call time, so the pre-checked set follows the selection at the
                    // moment the dialog requests the nodes.
                    var checkedNodes = InfoTreeView.SelectedNodes;
                    // In template view a root is either an info, which may have children, or a
                    // folder, which becomes a title-only group. Any other Tag type throws.
                    foreach (TreeNode nodeMb in InfoTreeView.Nodes)
                    {
                        PrintNodeModel node;
                        if (nodeMb.Tag is InfoModel)
                        {
                            var info1 = (InfoModel)nodeMb.Tag;
                            var uniteMbNode1 = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                                new GetUniteMbNodeCommand
                                {
                                    MbNodeId = info1.MbNodeId,
                                    OfficialMb = info1.OfficialMb
                                },
                                m => m.ReturnInfo);
                            // If the info's template node cannot be resolved, the continue skips
                            // the whole root, including all its children.
                            if (uniteMbNode1 == null) continue;
                            
                            if (checkedNodes.Contains(nodeMb)) nodes1CheckedIds.Add(info1.Id.ToString());
                            node = new PrintNodeModel(
                                info1, uniteMbNode1,
                                CreateInfoPrintQrCodeFunc, CreateInfoPdfQrCodeFunc,
                                CreateRefreshPrimaryTableBeforeOpenNode,
                                CreateRefreshBaoYanTableBeforeOpenNode,
                                CreateRefreshYuanShiTableBeforeOpenNode,
                                CreateInfoPrintedAction);
                        }
                        else if (nodeMb.Tag is FolderModel)
                        {
                            // A folder becomes a node carrying only its display text. Its info
                            // children are still added below.
                            node = new PrintNodeModel(nodeMb.Text);
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException("node.Tag type");
                        }

                        // Only the second level is walked, and only its InfoModel children. Other
                        // tags at that level and any deeper descendants are left out of the print
                        // tree.
                        if (nodeMb.Nodes.Count > 0)
                        {
                            node.ChildNodes = new List<PrintNodeModel>();
                            foreach (TreeNode nodeInfo in nodeMb.Nodes)
                            {
                                if (nodeInfo.Tag is InfoModel)
                                {
                                    var info2 = (InfoModel)nodeInfo.Tag;
                                    var uniteMbNode2 =
                                        _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                                            new GetUniteMbNodeCommand
                                            {
                                                MbNodeId = info2.MbNodeId,
                                                OfficialMb = info2.OfficialMb
                                            },
                                            m => m.ReturnInfo);
                                    // Here continue drops just this child; its siblings and parent
                                    // are kept.
                                    if (uniteMbNode2 == null) continue;
                                    
                                    if (checkedNodes.Contains(nodeInfo)) nodes1CheckedIds.Add(info2.Id.ToString());
                                    var node2 = new PrintNodeModel(
                                        info2, uniteMbNode2,
                                        CreateInfoPrintQrCodeFunc, CreateInfoPdfQrCodeFunc,
                                        CreateRefreshPrimaryTableBeforeOpenNode,
                                        CreateRefreshBaoYanTableBeforeOpenNode,
                                        CreateRefreshYuanShiTableBeforeOpenNode, 
                                        CreateInfoPrintedAction);
                                    
                                    node.ChildNodes.Add(node2);
                                }
                            }
                        }
                        nodes.Add(node);
                    }
                }
                else
                {
                    // In package view every root must be a package. Each package becomes a titled
                    // group with its infos as children.
                    var checkedNodes = PackageTreeView.SelectedNodes;
                    foreach (TreeNode nodePackage in PackageTreeView.Nodes)
                    {
                        if (!(nodePackage.Tag is InfoPackageModel))
                        {
                            throw new ArgumentOutOfRangeException("nodePackage.Tag Type");
                        }
                        // ChildNodes is always initialized, so a package without infos still
                        // appears as an empty group.
                        var node = new PrintNodeModel(nodePackage.Text)
                        {
                            ChildNodes = new List<PrintNodeModel>()
                        };
                        // The null-conditional makes a null Nodes collection act like an empty
                        // one.
                        if (nodePackage.Nodes?.Count > 0)
                        {
                            foreach (TreeNode nodeInfo in nodePackage.Nodes)
                            {
                                var info = (InfoModel)nodeInfo.Tag;
                                var uniteMbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                                    new GetUniteMbNodeCommand
                                    {
                                        MbNodeId = info.MbNodeId,
                                        OfficialMb = info.OfficialMb
                                    },
                                    m => m.ReturnInfo);
                                if (uniteMbNode == null) continue;
                                
                                if (checkedNodes.Contains(nodeInfo)) nodes1CheckedIds.Add(info.Id.ToString());
                                // The label combines template and info titles. For example,
                                // template "Beam" and info "A1" give "Beam(A1)".
                                node.ChildNodes.Add(new PrintNodeModel(
                                    info, uniteMbNode,
                                    CreateInfoPrintQrCodeFunc, CreateInfoPdfQrCodeFunc,
                                    CreateRefreshPrimaryTableBeforeOpenNode,
                                    CreateRefreshBaoYanTableBeforeOpenNode,
                                    CreateRefreshYuanShiTableBeforeOpenNode, 
                                    CreateInfoPrintedAction,
                                    uniteMbNode.Title + "(" + info.Title + ")"));
                            }
                        }
                        nodes.Add(node);
                    }
                }

                return nodes;
            };

            var nodes2CheckedIds = new List<string>();
            // The second tab uses the same node source as the export dialogs and is shown fully
            // expanded.
            XFunc<List<PrintNodeModel>> getNodes2Func = () =>
            {
                var nodes = GetExportNodes();
                return nodes;
            };

            // Shared by both tabs. After a batch print finishes, it reloads the form's data.
            XAction batchPrintedAction = () =>
            {
                _commandSender.Send(new ReloadDataCommand());
            };
            this.Invoke(() =>
            {
                // The first tab carries the tree-view snapshot with pre-checked selections; the
                // second tab carries the export nodes. The using block disposes the dialog once
                // the modal ShowDialog returns.
                using (var frm = new PrintTabForm(_commandSender, new List<PrintTabForm.PrintTabModel>
                       {
                           new PrintTabForm.PrintTabModel
                           {
                               Name = "快速打印", 
                               GetNodesFunc = getNodes1Func,
                               CheckedIds = nodes1CheckedIds,
                               BatchPrintedAction = batchPrintedAction
                           },
                           new PrintTabForm.PrintTabModel
                           {
                               Name = "批量打印",
                               GetNodesFunc = getNodes2Func,
                               CheckedIds = nodes2CheckedIds,
                               ExpandAll = true,
                               BatchPrintedAction = batchPrintedAction
                           }
                       }, true))
                {
                    frm.StartPosition = FormStartPosition.CenterParent;
                    frm.ShowDialog(this);
                }
            });
        }

        // Counts infos in the current unit project that use the given template node with the same
        // OfficialMb flag. If the info list comes back null, ReturnCount is left unchanged.
        void ICommandHandler<GetMbUsedCountCommand>.Handle(GetMbUsedCountCommand command)
        {
            var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                new GetOrLoadInfosCommand {UnitProjectId = _unitProject.Id},
                m => m.ReturnInfos);
            if (infos != null)
            {
                command.ReturnCount = infos.XFindAll(m => m.MbNodeId == command.MbNodeId && m.OfficialMb == command.OfficialMb).Count;
            }
        }

        // Works in two modes. With MbNodeId set, it sums the package items across matching
        // packages whose info uses that template node. Without it, it counts the matching
        // packages. If packages is null, ReturnCount is left unchanged.
        void ICommandHandler<GetTablePackageUsedCountCommand>.Handle(GetTablePackageUsedCountCommand command)
        {
            var packages = _commandSender.SendAndGetResult<List<InfoPackageModel>, GetOrLoadPackagesCommand>(
                new GetOrLoadPackagesCommand {UnitProjectId = _unitProject.Id},
                m => m.ReturnPackages);
            var unitProjectInfos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                new GetOrLoadInfosCommand {UnitProjectId = _unitProject.Id},
                m => m.ReturnInfos);
            if (packages != null)
            {
                var searchPackages = packages.XFindAll(m => m.TablePackageId == command.TablePackeageId);

                if (command.MbNodeId != null)
                {
                    // Example: two packages with the requested TablePackageId, holding 2 and 1
                    // items whose infos use the template node, give ReturnCount 3. Items whose
                    // InfoId is not found among the unit project's infos add nothing.
                    command.ReturnCount = searchPackages.Sum(package =>
                    {
                        var count = 0;
                        foreach (var infoPackageItem in package.Items)
                        {
                            var info = unitProjectInfos.Find(m => m.Id == infoPackageItem.InfoId);
                            if (info != null && info.MbNodeId == command.MbNodeId)
                            {
                                count++;
                            }
                        }
                        return count;
                    });
                }
                else
                {
                    // The null-coalescing fallback makes a null search result count as zero.
                    command.ReturnCount = searchPackages?.Count ?? 0;
                }
            }
        }

        void ICommandHandler<RefreshDataCommand>.Handle(RefreshDataCommand command)
        {
            // Reopens the current unit project with refreshUnitProjectLinks set, reloading its trees.
            OpenUnitProject(_unitProject, refreshUnitProjectLinks: true);
        }

        void ICommandHandler<ExportCommand>.Handle(ExportCommand command)
        {
            // The dialog gets a factory rather than a list, so export nodes are built only when
            // the dialog asks for them. Disposal follows the modal close.
            using (ExportDialog frm = new ExportDialog(
                _commandSender, _eventPublisher, _logFactory,
                () => GetExportNodes(),
                _cellSettingEnabled))
            {
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.ShowDialog(this);
            }
         }

        void ICommandHandler<ExportSummaryCommand>.Handle(ExportSummaryCommand command)
        {
            // Handed to the summary dialog as its number-text converter. It fixes the
            // StrUtils.GetNumber arguments so every conversion uses the same numlength,
            // decimallength and returnNull settings.
            string GetNumberText(string s)
            {
                return StrUtils.GetNumber(s, numlength: 0, decimallength: 1, returnNull: false);
            }
            // Like ExportDialog, it receives a GetExportNodes factory and is shown modally,
            // centered on screen.
            using (ExportSummaryDialog frm = new ExportSummaryDialog(
                       _commandSender, _eventPublisher, _logFactory,
                       () => GetExportNodes(),
                       GetNumberText))
            {
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.ShowDialog(this);
            }
        }

        // Looks up the info by Id in the current unit project's loaded infos and returns whatever
        // XFind yields for that Id.
        void ICommandHandler<GetInfoModelCommand>.Handle(GetInfoModelCommand command)
        {
            var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                new GetOrLoadInfosCommand {UnitProjectId = _unitProject.Id},
                m => m.ReturnInfos);
            command.ReturnInfo = infos.XFind(m => m.Id == command.InfoId);
        }
    }
}
