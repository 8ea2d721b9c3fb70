/*
 * Runs batch operations over the unit project's info tree using one reusable cell control. It
 * stamps dates into selected tables, clears nodes, and builds a summary table for a static-table
 * template node. Each entry point first throws if no unit project is open, then sends a save or
 * close command for the currently open cell. Inside a ProgressTaskForm.Start callback it reads
 * stored cell data through commands, loads it into a cell, changes it with fill or collect
 * commands, and saves it back. Tree changes made inside the callback go through this.Invoke, and a
 * caller-supplied callback receives the affected tree node.
 */
using AxCELL50LibU;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XWPF.UserModel;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using BraroRia.Commands.Collects;
using BraroRia.Commands.Common;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;
using RefreshDataCommand = GarroRa.Commands.UnitProjects.RefreshDataCommand;

namespace GarroRa.Forms
{
    public partial class UnitProjectForm : Form,
        ICommandHandler<ShowAddTableCommand>, ICommandHandler<ShowAddPackageCommand>,
        ICommandHandler<ShowUnitProjectSelectCommand>,
        ICommandHandler<ReloadDataCommand>, ICommandHandler<ShowBuildBaoYanCommand>, ICommandHandler<ShowBuildYuanShiCommand>,
        ICommandHandler<ShowBuildCollectionCommand>, ICommandHandler<TurnViewModeCommand>, ICommandHandler<GetInfoMbNodeIdsCommand>,
        ICommandHandler<GetInfoTablePackageIdsCommand>,
        ICommandHandler<PrintCommand>, ICommandHandler<GetMbUsedCountCommand>,
        ICommandHandler<GetTablePackageUsedCountCommand>, ICommandHandler<RefreshDataCommand>,
        ICommandHandler<ExportCommand>, ICommandHandler<RefreshAllTableCommand>,
        ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        ICommandHandler<FastAddTableCommand>, ICommandHandler<FastAddPackageCommand>,
        ICommandHandler<ExportSummaryCommand>, ICommandHandler<GetInfoModelCommand>,
        ICommandHandler<GetQrCodeContentCommand>, ICommandHandler<GetCurrentViewModeCommand>,
        ICommandHandler<QueryInfoPackageCommand>, ICommandHandler<RefreshInfoNodeCommand>,
        ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        IEventHandler<ChangeUnitProjectEvent>, IEventHandler<ChangeMbNodeEvent>,
        IEventHandler<ChangePackageNodeEvent>, IEventHandler<OpenUnitProjectEvent>,
        IEventHandler<RefreshDataEvent>, IEventHandler<UpdateInfoStateEvent>
    {
        #region 公共方法

        // Shows SetDateForm for the selected nodes and returns quietly if it is not confirmed with
        // OK. It then writes each node's chosen date into its primary table and, where they exist,
        // its BaoYan and YuanShi tables. Every node's Tag must be an InfoModel, or the casts here
        // and in the loop fail.
        private void SetDate(List<TreeNode> nodes, Action<TreeNode> setCallback)
        {
            if (_unitProject == null) { throw new UnOpenUnitProjectException(); }

            // The lifted comparison makes this throw for both a null list and an empty list,
            // because null > 0 is false.
            if (!(nodes?.Count > 0)) { throw new BizException("请选择节点"); }

            Common.SetDateForm.ResultModel result;
            // Each item starts with a null date, and its Id is the info Id as a string so the
            // lookup on result.Dates inside the loop can match it back.
            var items = new List<Common.SetDateForm.ItemModel>();
            foreach (var node in nodes)
            {
                var info = (InfoModel)node.Tag;
                items.Add(new Common.SetDateForm.ItemModel()
                {
                    Id = info.Id.ToString(),
                    Name = node.Text,
                    Date = null,
                });
            }
            using (var f = new SetDateForm(items))
            {
                f.StartPosition = FormStartPosition.CenterParent;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // The result is copied out before the using block disposes the dialog.
                    result = f.Result;
                }
                else { return; }
            }

            // This is sent before the progress task starts, so it is handled ahead of every
            // GetInfoCellDataCommand read in the loop.
            _commandSender.Send(new SaveCellIfOpenCommand());

            ProgressTaskForm.Start("设置日期", true, (progressReport, checkCancel, f) =>
            {
                progressReport.Invoke(-1, "");
                var i = 0;
                var total = nodes.Count;
                // One cell instance is reused for every node and file type; SetContent replaces
                // its content each time, and it is released once after the loop.
                var cell = CellUtils.GetCell();
                foreach (var node in nodes)
                {
                    i++;
                    // With 4 nodes, the third pass reports GetPercentage(3, 4) with the text
                    // "3/4".
                    progressReport.Invoke(NumberUtils.GetPercentage(i, total),
                        $"{i}/{total}");
                    var info = (InfoModel)node.Tag;
                    // The same date is used for all three file types of this node.
                    var dateTime = result.Dates.XFind(m => m.Id == info.Id.ToString()).Date;
                    // The primary table is fetched whenever Primary is chosen, while the BaoYan
                    // and YuanShi branches also need a stored file id and non-null content.
                    if (result.Primary)
                    {
                        var content = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.Table,
                        }, m => m.ReturnCellData);
                        CellUtils.SetContent(cell, content);
                        var isFilled = _commandSender.SendAndGetResult(
                            new FillBaoYanDateTimeCommand()
                            {
                                Cell = cell,
                                DateTime = dateTime,
                            }, m => m.ReturnFillAmount);
                        // A fill amount of zero means nothing was written, so the save is skipped.
                        if (isFilled > 0)
                        {
                            SaveTableCell(info, CellUtils.GetContent(cell));
                        }
                        // Cancellation is checked after each file type, so a cancel can stop
                        // partway through a node; files already saved stay saved.
                        if (checkCancel()) { return; }
                    }
                    if (result.BaoYan && info.BaoYanCellFileId.HasValue)
                    {
                        var content = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.BaoYan,
                        }, m => m.ReturnCellData);
                        if (content != null)
                        {
                            CellUtils.SetContent(cell, content);
                            var isFilled = _commandSender.SendAndGetResult(
                                new FillBaoYanDateTimeCommand()
                                {
                                    Cell = cell,
                                    DateTime = dateTime,
                                }, m => m.ReturnFillAmount);
                            if (isFilled > 0)
                            {
                                SaveBaoYanCell(info, CellUtils.GetContent(cell));
                            }
                            if (checkCancel()) { return; }
                        }
                    }
                    if (result.YuanShi && info.YuanShiCellFileId.HasValue)
                    {
                        var content = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.YuanShi,
                        }, m => m.ReturnCellData);
                        if (content != null)
                        {
                            CellUtils.SetContent(cell, content);
                            var isFilled = _commandSender.SendAndGetResult(
                                new FillBaoYanDateTimeCommand()
                                {
                                    Cell = cell,
                                    DateTime = dateTime,
                                }, m => m.ReturnFillAmount);
                            if (isFilled > 0)
                            {
                                SaveYuanShiCell(info, CellUtils.GetContent(cell));
                            }
                            if (checkCancel()) { return; }
                        }
                    }
                    // EnsureVisible runs through Invoke so the TreeView is touched on the form's
                    // thread, scrolling to each node as it is finished.
                    this.Invoke(() =>
                    {
                        node.EnsureVisible();
                    });
                }

                CellUtils.Release(cell);
                // The callback receives the last node of the list, which exists because of the
                // empty-list check above. It is not reached when the task returns early on cancel.
                setCallback?.Invoke(nodes[nodes.Count - 1]);
                progressReport.Invoke(100, "");
            }, null, null, null, _log, 500);
        }

        // Checks the same preconditions as SetDate, then hands the work to InfoCellUtils.ClearYuan
        // with a selector that casts each node's Tag to InfoModel.
        private void ClearYuan(List<TreeNode> nodes, Action<TreeNode> clearedCallback)
        {
            if (_unitProject == null) { throw new UnOpenUnitProjectException(); }

            if (!(nodes?.Count > 0)) { throw new BizException("请选择节点"); }

            _commandSender.Send(new SaveCellIfOpenCommand());

            InfoCellUtils.ClearYuan(this, _commandSender, _logFactory, nodes,
                node => (InfoModel)node.Tag, clearedCallback);
        }

        // Builds a summary table for template node mb. With a null node it creates a new info
        // table from the template's cell data and adds it to the tree. Otherwise it recomputes the
        // primary table of the info in node.Tag and saves it over the old content.
        private void Collection(TreeNode node, UniteMbNodeModel mb,
            Action<TreeNode> buildedCallback)
        {
            if (_unitProject == null) { throw new UnOpenUnitProjectException(); }

            // A null or non-static-table template returns silently rather than throwing.
            if (!MbNodeUtils.IsStaticTable(mb?.NodeType)) { return; }

            _commandSender.Send(new CloseInfoCommand());

            var infos = _commandSender.SendAndGetResult(new GetOrLoadInfosCommand()
            {
                UnitProjectId = _unitProject.Id,
            }, m => m.ReturnInfos);
            // The new table is numbered after existing infos of the same template, each field
            // taking its own maximum. Infos with SortNo 3 and 7 and SerialNumber 2 and 5 give
            // sortNo 8 and serialNumber 6; with none, both stay 1. The serial number is also
            // filled when an existing node is rebuilt.
            var sameInfos = infos.XFindAll(m => m.MbNodeId == mb.Id);
            var sortNo = 1;
            var serialNumber = 1;
            if (sameInfos?.Count > 0)
            {
                sortNo = sameInfos.Max(m => m.SortNo) + 1;
                serialNumber = sameInfos.Max(m => m.SerialNumber) + 1;
            }

            ProgressTaskForm.Start("汇总", false, (progressReport, checkCancel, f) =>
            {
                progressReport.Invoke(-1, null);

                byte[] content = null;
                if (node == null)
                {
                    content = _commandSender.SendAndGetResult(new GetMbNodeCellDataCommand()
                    {
                        MbNodeId = mb.Id,
                        OfficialMb = mb.OfficialMb,
                    }, m => m.ReturnCellData);
                }
                else
                {
                    var info = node.Tag as InfoModel;
                    content = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                    {
                        InfoId = info.Id,
                        CellFileType = InfoCellFileType.Table,
                    }, m => m.ReturnCellData);
                }
                // The cell is loaded from either the template's content or the existing table's
                // content. It is then filled in order: defaults, project info, serial number, and
                // finally the collected data.
                var cell = CellUtils.GetCell(content);
                var setting = _commandSender.SendAndGetResult(new GetSettingsCommand(),
                    m => m.ReturnSetting);
                CellFillDefaultInfo(cell, true);
                // The name lookups are passed as delegates, so GetFbfxNameCommand is only sent if
                // the fill command calls them.
                _commandSender.Send(new FillInfoForCreatePrimaryTableCommand()
                {
                    Cell = cell,
                    PartName = null,
                    GetProjectInfoFbfxName = () => mb.TableName,
                    GetProjectInfoFbfxNumber = () => mb.TableNumber,
                    GetProjectInfoFbfxBuZiName = () => _commandSender.SendAndGetResult(
                        new GetFbfxNameCommand() { MbNodeId = mb.Id, OfficialMb = mb.OfficialMb },
                        m => m.ReturnName),
                });
                // The serial number is written only when the AutoFillTableNumber setting is on.
                if (setting.AutoFillTableNumber)
                {
                    _commandSender.Send(new FillSerialNumberCommand()
                    {
                        Cell = cell,
                        SerialNumber = serialNumber,
                    });
                }
                // Xiang nodes use XiangCollectCommand, and every other static-table node type goes
                // to CollectionBuZi.
                if (mb.NodeType == MbNodeType.Xiang)
                {
                    CollectionXiang(cell, mb);
                }
                else
                {
                    CollectionBuZi(cell, mb);
                }

                // The content is read back before the cell is released, because the cell is not
                // used after Release.
                content = CellUtils.GetContent(cell);
                CellUtils.Release(cell);
                if (node == null)
                {
                    // The new table's title is the template title plus "汇总表", for example "A"
                    // becomes "A汇总表". It is added with the sortNo and serialNumber computed before
                    // the task.
                    var newInfo = AddTable(mb, null, mb.Title + "汇总表",
                        content, sortNo, serialNumber);
                    // The form is activated and the new node is appended at the root of
                    // InfoTreeView inside Invoke. The created node is returned to the worker code
                    // and passed to the callback.
                    TreeNode createdNode = this.Invoke(() =>
                    {
                        SetCurrentFormActive();
                        var newNode = MappingInfoNode(newInfo);
                        InfoTreeView.Nodes.Add(newNode);
                        return newNode;
                    });
                    buildedCallback?.Invoke(createdNode);
                }
                else
                {
                    var info = node.Tag as InfoModel;
                    SaveTableCell(info, content);
                    buildedCallback?.Invoke(node);
                }

                progressReport.Invoke(100, null);
            }, null, null, null, _log, 500);
        }

        // Fills the cell with a Xiang-level collection by sending XiangCollectCommand. Name
        // lookups and the list of Jian items are supplied as delegates, and each item's cell data
        // is loaded only when that item's loader is called. Collection calls this only after
        // checking the node type, so the guard throws InvalidProgramException on any other type.
        private void CollectionXiang(AxCell cell, UniteMbNodeModel xiang)
        {
            if (xiang.NodeType != MbNodeType.Xiang) { throw new InvalidProgramException(); }

            var setting = _commandSender.SendAndGetResult(new GetSettingsCommand(),
                 m => m.ReturnSetting);
            var command = new XiangCollectCommand()
            {
                Cell = cell,
                GetFbfxNameFunc = () => xiang.TableName,
                GetFbfxNumberFunc = () => xiang.TableNumber,
                GetFbfxBuZiNameFunc = () => _commandSender.SendAndGetResult(
                    new GetFbfxNameCommand() { MbNodeId = xiang.Id, OfficialMb = xiang.OfficialMb },
                    m => m.ReturnName),
                GetJianListFunc = () =>
                {
                    // The Jian items are gathered from each child of the Xiang in the order the
                    // children are returned. Within a child, infos in the child's folders come
                    // first, ordered by folder SortNo and then by info SortNo, followed by root
                    // infos with no FolderId. For example, folder F1 (SortNo 1) holding infos with
                    // SortNo 2 and 1, then folder F2, then root infos, yields F1's infos as 1 and
                    // 2, then F2's, then the root infos.
                    var list = new List<XiangCollectCommand.JianItemModel>();
                    // A null child list is replaced by an empty list, so a Xiang with no children
                    // produces no items.
                    var jianMbNodes = _commandSender.SendAndGetResult(new GetChildMbsCommand()
                    {
                        MbNodeId = xiang.Id,
                        OfficialMb = xiang.OfficialMb,
                    }, m => m.ReturnChildNodes) ?? new List<UniteMbNodeModel>();
                    foreach (var jianMbNode in jianMbNodes)
                    {
                        var jianInfos = new List<InfoModel>();
                        // Folders and infos are requested once per child node, inside this loop.
                        var folders = _commandSender.SendAndGetResult(new GetOrLoadFoldersCommand()
                        {
                            UnitProjectId = _unitProject.Id,
                        }, m => m.ReturnFolders);
                        var infos = _commandSender.SendAndGetResult(new GetOrLoadInfosCommand()
                        {
                            UnitProjectId = _unitProject.Id,
                        }, m => m.ReturnInfos);
                        // A null result from XFindAll becomes an empty list, so the folder loop is
                        // skipped.
                        var jianFolders = (folders.XFindAll(m => m.MbNodeId == jianMbNode.Id)
                            ?.OrderByAsc(m => m.SortNo))
                            ?? new List<FolderModel>();
                        foreach (var jianFolder in jianFolders)
                        {
                            // An info must match both this child's MbNodeId and the folder's Id,
                            // so infos filed under a folder of another node are left out.
                            var _jianInfos = infos?.XFindAll(m => m.MbNodeId == jianMbNode.Id
                            && m.FolderId == jianFolder.Id).OrderByAsc(m => m.SortNo);
                            foreach (var jianInfo in _jianInfos)
                            {
                                jianInfos.Add(jianInfo);
                            }
                        }
                        var rootInfos = infos?.XFindAll(m =>
                            m.MbNodeId == jianMbNode.Id && !m.FolderId.HasValue)
                            .OrderByAsc(m => m.SortNo);
                        foreach (var jianInfo in rootInfos)
                        {
                            jianInfos.Add(jianInfo);
                        }

                        foreach (var jianInfo in jianInfos)
                        {
                            // Since C# 5 the foreach variable is fresh on every pass, so each
                            // loader captures its own jianInfo and fetches that info's table
                            // content only when invoked.
                            list.Add(new JianItemModel(jianInfo,
                                () =>
                                {
                                    return _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                                    {
                                        InfoId = jianInfo.Id,
                                        CellFileType = InfoCellFileType.Table,
                                    }, m => m.ReturnCellData);
                                },
                                () => jianMbNode.TableName, () => jianMbNode.TableNumber));
                        }
                    }
                    return list;
                },
                PassRateDecimalDigits = setting.AveragePassRateDecimalDigits,
                DecimalPoint = setting.PassRateDecimalPoint,
            };
            // The command writes its result into the cell passed in, which Collection then reads
            // back with CellUtils.GetContent.
            _commandSender.Send(command);
        }
        #endregion
    }
}
