/*
 * Copies the forms and folders selected in the info tree into another unit project, under the
 * form's current mb node. CopySelectedInfoToUnitProject gathers the selection and then runs the
 * copy inside a progress task. That task first reads the target project's link values and folders,
 * then recreates each chosen folder and copies its forms through CopyInfo. CopyInfo loads each
 * stored cell file of a form into one shared cell control, lets FillLinkDefaultContentCommand
 * refill its link cells from the target's link values, reads the bytes back and sends them in a
 * CreateInfoCommand. All reads and writes go through _commandSender, and the cell control is
 * created once per run and released at its end.
 */
using AxCELL50LibU;
using NLog;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Newtonsoft.Json;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using BraroRia.Commands.Common;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.Common;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.UnitProjectDatas;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Utils;
using PdfiumViewer;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace GarroRa.Forms
{
    using Events.Mains;
    using ICommandSender = SyroRex.Bus.ICommandSender;
    using GarroRa.Events2.InfoDatas;
    using GarroRa.Events2.Commons;

    public partial class UnitProjectForm : Form,
        SyroRex.Bus.ICommandHandler<ShowAddTableCommand>,
        SyroRex.Bus.ICommandHandler<ShowAddPackageCommand>,
        SyroRex.Bus.ICommandHandler<ShowUnitProjectSelectCommand>,
        SyroRex.Bus.ICommandHandler<ReloadDataCommand>,
        SyroRex.Bus.ICommandHandler<ShowBuildBaoYanCommand>,
        SyroRex.Bus.ICommandHandler<ShowBuildYuanShiCommand>,
        SyroRex.Bus.ICommandHandler<ShowBuildCollectionCommand>,
        SyroRex.Bus.ICommandHandler<TurnViewModeCommand>,
        SyroRex.Bus.ICommandHandler<GetInfoMbNodeIdsCommand>,
        SyroRex.Bus.ICommandHandler<GetInfoTablePackageIdsCommand>,
        SyroRex.Bus.ICommandHandler<PrintCommand>,
        SyroRex.Bus.ICommandHandler<GetMbUsedCountCommand>,
        SyroRex.Bus.ICommandHandler<GetTablePackageUsedCountCommand>,
        SyroRex.Bus.ICommandHandler<RefreshDataCommand>,
        SyroRex.Bus.ICommandHandler<ExportCommand>,
        SyroRex.Bus.ICommandHandler<RefreshAllTableCommand>,
        SyroRex.Bus.ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        SyroRex.Bus.ICommandHandler<FastAddTableCommand>,
        SyroRex.Bus.ICommandHandler<FastAddPackageCommand>,
        SyroRex.Bus.ICommandHandler<ExportSummaryCommand>,
        SyroRex.Bus.ICommandHandler<GetInfoModelCommand>,
        SyroRex.Bus.ICommandHandler<GetQrCodeContentCommand>,
        SyroRex.Bus.ICommandHandler<GetCurrentViewModeCommand>,
        SyroRex.Bus.ICommandHandler<QueryInfoPackageCommand>,
        SyroRex.Bus.ICommandHandler<RefreshInfoNodeCommand>,
        SyroRex.Bus.ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        SyroRex.Bus.ICommandHandler<OpenUnitProjectInfoCommand>,
        SyroRex.Bus.IEventHandler<ChangeUnitProjectEvent>,
        SyroRex.Bus.IEventHandler<ChangeMbNodeEvent>,
        SyroRex.Bus.IEventHandler<ChangePackageNodeEvent>,
        SyroRex.Bus.IEventHandler<OpenUnitProjectEvent>,
        SyroRex.Bus.IEventHandler<RefreshDataEvent>,
        SyroRex.Bus.IEventHandler<UpdateInfoStateEvent>
    {
        // Builds the set of nodes to copy from the tree selection and copies it to the unit
        // project given by unitProjectId; unitProjectName is used only in the progress caption.
        private void CopySelectedInfoToUnitProject(long unitProjectId, string unitProjectName)
        {
            if (InfoTreeView.SelectedNodes == null)
            {
                return;
            }

            // Keyed by model id so a folder or form picked both directly and through its parent is
            // copied only once; folder and form keys are kept apart by a type prefix.
            Dictionary<string, TreeNode> selectedNodes = new Dictionary<string, TreeNode>();
            // A selected folder brings all its child nodes along, and a selected form inside a
            // folder brings its parent folder. For example, selecting folder 5 and its form 7
            // yields the keys "folder:5" and "info:7" once each.
            foreach (TreeNode item in InfoTreeView.SelectedNodes)
            {
                if (item.Tag is FolderModel)
                {
                    FolderModel folder = item.Tag as FolderModel;
                    if (!selectedNodes.ContainsKey("folder:" + folder.Id))
                    {
                        selectedNodes.Add("folder:" + folder.Id, item);
                    }
                    // Every direct child of a folder node is read as an InfoModel and added, even
                    // if it was not selected itself.
                    foreach (TreeNode itemNode in item.Nodes)
                    {
                        InfoModel infoNode = itemNode.Tag as InfoModel;
                        if (!selectedNodes.ContainsKey("info:" + infoNode.Id))
                        {
                            selectedNodes.Add("info:" + infoNode.Id, itemNode);
                        }
                    }
                }
                else if (item.Tag is InfoModel)
                {
                    InfoModel info = item.Tag as InfoModel;
                    // A form with a FolderId sits under its folder node, so item.Parent is taken
                    // as that folder; the folder loop below then has a recreated folder to place
                    // the form in.
                    if (info.FolderId.HasValue)
                    {
                        FolderModel folder = item.Parent.Tag as FolderModel;
                        if (!selectedNodes.ContainsKey("folder:" + folder.Id))
                        {
                            selectedNodes.Add("folder:" + folder.Id, item.Parent);
                        }
                    }
                    if (!selectedNodes.ContainsKey("info:" + info.Id))
                    {
                        selectedNodes.Add("info:" + info.Id, item);
                    }
                }
            }
            // The check on SelectedNodes above only guards null; an empty selection ends here,
            // before any progress window opens.
            if (selectedNodes.Count <= 0)
            {
                return;
            }

            // The lambda runs as the progress task; progressReport takes a percentage and an
            // optional text, and checkCancel is polled after each folder or form, so a cancel
            // takes effect between items.
            ProgressTaskForm.Start("正在复制表格到" + unitProjectName + "...", true, (progressReport, checkCancel, form) =>
            {
                progressReport(0, null);

                // Link values of the target unit project, keyed by link id; copied forms get their
                // link cells filled from these rather than from the source project.
                var toUnitProjectLinkAndSettings = _commandSender.SendAndGetResult<Dictionary<string, string>, GetOrLoadLinksCommand>(new GetOrLoadLinksCommand()
                {
                    UnitProjectId = unitProjectId,
                }, m => m.ReturnLinks);
                // Returns null for link ids the target has no value for, where the dictionary
                // indexer would throw KeyNotFoundException.
                XFunc<string, string> getLinkContentFunc = linkId =>
                {
                    if (toUnitProjectLinkAndSettings.ContainsKey(linkId))
                    {
                        return toUnitProjectLinkAndSettings[linkId];
                    }
                    return null;
                };

                List<FolderModel> toModelFolders = _commandSender.SendAndGetResult<List<FolderModel>, GetFoldersCommand>(new GetFoldersCommand()
                {
                    UnitProjectId = unitProjectId,
                }, m => m.ReturnFolders);

                // New folders are appended after the target's existing folders of the current mb
                // node. If those have SortNo 1, 2 and 4, the copies start at 5; with none, or with
                // a null folder list, they start at 1.
                List<FolderModel> mbFolders = toModelFolders?.FindAll(m => m.MbNodeId == _currentMbNode.Id);
                int toSortNo;
                if (mbFolders?.Count > 0)
                {
                    toSortNo = mbFolders.Max(m => m.SortNo) + 1;
                }
                else
                {
                    toSortNo = 1;
                }

                // The total counts folders and forms together, since each of either kind advances
                // done by one. Two folders of three forms each plus one loose form give 9, and
                // after the first folder the text reads "1/9".
                int allCount = selectedNodes.Count;
                int done = 0;

                // One cell control is reused for every form and released when the work ends, also
                // on the early returns on cancel.
                var cell = CellUtils.GetCell();
                try
                {
                    // Each selected folder is recreated in the target under _currentMbNode with
                    // the next free sort number, keeping its name but not its old SortNo.
                    foreach (var folder in selectedNodes.Values
                        .XFindAll(m => m.Tag is FolderModel)
                        .Mapping(m => m.Tag as FolderModel)
                        .OrderBy(m => m.SortNo, true))
                    {
                        var toFolder = _commandSender.SendAndGetResult<FolderModel, CreateFolderCommand>(new CreateFolderCommand()
                        {
                            MbNode = _currentMbNode,
                            Name = folder.Name,
                            SortNo = toSortNo,
                            UnitProjectId = unitProjectId,
                        }, m => m.ReturnFolder);
                        done++;
                        toSortNo++;
                        int percentage = NumberUtils.GetPercentage(done, allCount);
                        progressReport(percentage, string.Format("{0}/{1}", done, allCount));
                        // Returning here leaves the folders and forms already created in the
                        // target in place; the finally block still releases the cell, but the
                        // final 100 report is skipped.
                        if (checkCancel())
                        {
                            return;
                        }
                        // The whole set of selected forms is scanned for every folder. Only forms
                        // whose FolderId matches this source folder's id are copied, into the id
                        // of the new folder returned by CreateFolderCommand.
                        foreach (var info in selectedNodes.Values
                            .XFindAll(m => m.Tag is InfoModel)
                            .Mapping(m => m.Tag as InfoModel)
                            .OrderBy(m => m.SortNo, true))
                        {
                            if (info.FolderId.HasValue && info.FolderId.Value == folder.Id)
                            {
                                CopyInfo(cell, getLinkContentFunc, info, unitProjectId, toFolder.Id);
                                done++;
                                percentage = NumberUtils.GetPercentage(done, allCount);
                                progressReport(percentage, string.Format("{0}/{1}", done, allCount));
                                if (checkCancel())
                                {
                                    return;
                                }
                            }
                        }
                    }
                    // Forms with no FolderId were skipped by the folder loop, so this pass copies
                    // them to the target's top level with a null folder id, and forms inside
                    // folders are not copied a second time.
                    foreach (var info in selectedNodes.Values
                            .XFindAll(m => m.Tag is InfoModel)
                            .Mapping(m => m.Tag as InfoModel)
                            .OrderBy(m => m.SortNo, true))
                    {
                        if (!info.FolderId.HasValue)
                        {
                            CopyInfo(cell, getLinkContentFunc, info, unitProjectId, null);
                            done++;
                            int percentage = NumberUtils.GetPercentage(done, allCount);
                            progressReport(percentage, string.Format("{0}/{1}", done, allCount));
                            if (checkCancel())
                            {
                                return;
                            }
                        }
                    }
                }
                finally
                {
                    // Release runs on normal completion, on the cancel returns and when a copy
                    // command throws.
                    CellUtils.Release(cell);
                }
                // Reached only when every item was processed without a cancel.
                progressReport(100, null);
            }, form =>
            {
            }, null, null, _log, 500);
        }

        // Copies one form into toUnitProjectId. Each of its cell files is loaded into the shared
        // cell, its link cells are refilled through getLinkContentFunc, and the resulting bytes go
        // into a new form under toFolderId, or at the top level when that is null. The cell's
        // previous content is overwritten, so callers must not rely on it afterwards.
        private void CopyInfo(AxCell cell, 
            XFunc<string, string> getLinkContentFunc, 
            InfoModel info, 
            long toUnitProjectId,
            long? toFolderId = null)
        {
            // The Table cell file is fetched for every form, unlike the BaoYan and YuanShi files,
            // which are optional.
            byte[] tableData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
            {
                InfoId = info.Id,
                CellFileType = InfoCellFileType.Table,
            }, m => m.ReturnCellData);
            CellUtils.SetContent(cell, tableData);
            // The fill acts on the cell control's current content, so it must come after
            // SetContent and before GetContent; each later SetContent replaces what is in the
            // cell.
            _commandSender.Send(new FillLinkDefaultContentCommand()
            {
                Cell = cell,
                AllFill = true,
                GetLinkFirstValueFunc = linkId => getLinkContentFunc(linkId),
            });
            byte[] newTableData = CellUtils.GetContent(cell);

            byte[] newBaoYanData;
            // A BaoYan file is copied only when the form has a BaoYanCellFileId and the fetch
            // returns data; otherwise null is passed to CreateInfoCommand for it.
            if (info.BaoYanCellFileId.HasValue)
            {
                byte[] baoyanData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
                {
                    InfoId = info.Id,
                    CellFileType = InfoCellFileType.BaoYan,
                }, m => m.ReturnCellData);
                if (baoyanData != null)
                {
                    CellUtils.SetContent(cell, baoyanData);
                    _commandSender.Send(new FillLinkDefaultContentCommand()
                    {
                        Cell = cell,
                        AllFill = true,
                        GetLinkFirstValueFunc = linkId => getLinkContentFunc(linkId),
                    });
                    newBaoYanData = CellUtils.GetContent(cell);
                }
                else
                {
                    newBaoYanData = null;
                }
            }
            else
            {
                newBaoYanData = null;
            }

            // The YuanShi file follows the same steps and null rule as the BaoYan file, reusing
            // the same cell after the BaoYan bytes have been read out.
            byte[] newYuanShiData;
            if (info.YuanShiCellFileId.HasValue)
            {
                byte[] yuanshiData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
                {
                    InfoId = info.Id,
                    CellFileType = InfoCellFileType.YuanShi,
                }, m => m.ReturnCellData);
                if (yuanshiData != null)
                {
                    CellUtils.SetContent(cell, yuanshiData);
                    _commandSender.Send(new FillLinkDefaultContentCommand()
                    {
                        Cell = cell,
                        AllFill = true,
                        GetLinkFirstValueFunc = linkId => getLinkContentFunc(linkId),
                    });
                    newYuanShiData = CellUtils.GetContent(cell);
                }
                else
                {
                    newYuanShiData = null;
                }
            }
            else
            {
                newYuanShiData = null;
            }

            // The mb node model is resolved from the source form's OfficialMb and MbNodeId, so the
            // copy keeps the source form's mb node rather than the _currentMbNode used for
            // folders.
            UniteMbNodeModel mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
            {
                OfficialMb = info.OfficialMb,
                MbNodeId = info.MbNodeId,
            }, m => m.ReturnInfo);
            // Title, SerialNumber and SortNo are carried over unchanged, so copied forms keep
            // their source order within their new folder, while folders received fresh sort
            // numbers.
            _commandSender.Send(new CreateInfoCommand()
            {
                MbNode = mbNode,
                FolderId = toFolderId,
                Title = info.Title,
                UnitProjectId = toUnitProjectId,
                BaoYanCellData = newBaoYanData,
                YuanShiCellData = newYuanShiData,
                TableCellData = newTableData,
                SerialNumber = info.SerialNumber,
                SortNo = info.SortNo,
            });
        }
    }
}
