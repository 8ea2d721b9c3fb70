/*
 * Copies the info packages selected in the package tree from the form's current unit project into
 * another unit project, and also holds helpers for sorting tree nodes, saving and loading cell
 * files, fetching XML templates and reading serial numbers. The copy runs inside a progress dialog
 * and, for each package, creates a new package in the target, then rebuilds each of its infos
 * there. For each info, the sheets are loaded one after another into a single shared cell control.
 * Link placeholders are filled from the target project's link map, the bytes are read back, a
 * target folder is found or created, and the new info is created. Every step is a command sent
 * through _commandSender, and the copy reads _unitProject and _currentTablePackage as the source
 * side.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.PTG;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using BraroRia.Commands.Common;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands.MbCells;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.UnitProjectDatas;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using SyroRex.WinForm.Forms;
using NPOI.HSSF.Util;
using SyroRex.WinForm.UserControls;

namespace GarroRa.Forms
{
    public partial class UnitProjectForm
    {
        private void CopySelectedInfoPackageToUnitProject(long unitProjectId, string unitProjectName)
        {
            // Only selected nodes whose Tag is an InfoPackageModel are copied; any other selected
            // node, such as a table package node, is ignored.
            List<TreeNode> selectInfoNodes = PackageTreeView.SelectedNodes?.FindAll(m => m.Tag is InfoPackageModel);
            // A null selection or an empty match list both land here, so the method returns
            // without opening the progress dialog.
            if (!(selectInfoNodes?.Count > 0))
            {
                return;
            }

            ProgressTaskForm.Start($"正在复制工序到{unitProjectName}...", true,
                (progressReport, checkCancel, form) =>
                {
                    // Reports zero before the target folders and links are fetched, so the dialog
                    // shows progress while those calls run.
                    progressReport.Invoke(0, null);

                    // The target project's folders are fetched once and kept in this local list;
                    // folders created later in the loop are appended to it, so later items can
                    // find them.
                    var toUnitProjectFolders = _commandSender.SendAndGetResult<List<FolderModel>, GetFoldersCommand>(
                        new GetFoldersCommand
                        {
                            UnitProjectId = unitProjectId
                        }, m => m.ReturnFolders);
                    // Maps each link key to the value it has in the target project; the lambdas
                    // below return null for a key the target does not define.
                    var toUnitProjectLinkAndSettings = _commandSender.SendAndGetResult<Dictionary<string, string>, GetOrLoadLinksCommand>(
                        new GetOrLoadLinksCommand
                        {
                            UnitProjectId = unitProjectId
                        }, m => m.ReturnLinks);
                    var getLinkContentFunc = new XFunc<string, string>(link =>
                    {
                        return toUnitProjectLinkAndSettings.TryGetValue(link, out var value) ? value : null;
                    });
                    int total = selectInfoNodes.Count;
                    int current = 0;

                    // One cell control serves every sheet of every info: each use overwrites it
                    // with SetContent before reading it back. The finally block releases it
                    // whether the loop ends normally, throws or returns on cancel.
                    AxCELL50LibU.AxCell axCell = CellUtils.GetCell();
                    try
                    {
                        foreach (TreeNode node in selectInfoNodes)
                        {
                            var sourceInfoPackage = node.Tag as InfoPackageModel;

                            // Scoped to one package and reassigned for each item below, so an item
                            // never inherits the previous item's folder.
                            long? folderId = null;
                            // The new package is created before any of its infos, because each
                            // CreateInfoCommand below needs its id as InfoPackageId.
                            var newPackageId = _commandSender.SendAndGetResult<long, AddPackageCommand>(
                                new AddPackageCommand
                                {
                                    UnitProjectId = unitProjectId,
                                    TablePackageId = sourceInfoPackage.TablePackageId,
                                    Name = sourceInfoPackage.Name,
                                    SortNo = 99999,
                                    InfoIds = null
                                }, m => m.ReturnId);

                            foreach (InfoPackageModel.ItemModel nodeItem in sourceInfoPackage.Items)
                            {
                                // Infos are looked up in the form's own unit project, the copy
                                // source, not in the target; an item whose info id is not found
                                // there is skipped without an error.
                                var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                                    new GetOrLoadInfosCommand
                                    {
                                        UnitProjectId = _unitProject.Id
                                    }, m => m.ReturnInfos);
                                var copyInfo = infos.XFind(m => m.Id == nodeItem.InfoId);
                                if (copyInfo == null)
                                {
                                    continue;
                                }

                                // The table sheet is always copied. Its bytes are loaded into the
                                // control, link cells are filled from the target's link map, the
                                // BaoYan date is filled with a null value, and the edited bytes
                                // are read back as tableNewData.
                                var tableCellData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand
                                {
                                    InfoId = copyInfo.Id,
                                    CellFileType = InfoCellFileType.Table
                                }, m => m.ReturnCellData);
                                CellUtils.SetContent(axCell, tableCellData);

                                _commandSender.Send<FillLinkDefaultContentCommand>(
                                    new FillLinkDefaultContentCommand
                                    {
                                        Cell = axCell,
                                        AllFill = true,
                                        GetLinkFirstValueFunc = link =>
                                        {
                                            return toUnitProjectLinkAndSettings.TryGetValue(link, out var value) ? value : null;
                                        }
                                    });
                                _commandSender.Send<FillBaoYanDateTimeCommand>(
                                    new FillBaoYanDateTimeCommand
                                    {
                                        Cell = axCell,
                                        DateTime = null
                                    });
                                // Must be read before the control is reused for the BaoYan sheet,
                                // which would overwrite this content.
                                var tableNewData = CellUtils.GetContent(axCell);

                                byte[] byBaoYanContent;
                                // A BaoYan sheet is copied only when the source info has a BaoYan
                                // file id and the fetch returns data; in every other case the new
                                // info gets null for it.
                                if (copyInfo.BaoYanCellFileId == null)
                                {
                                    byBaoYanContent = null;
                                }
                                else
                                {
                                    var data = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                                        new GetInfoCellDataCommand
                                        {
                                            InfoId = copyInfo.Id,
                                            CellFileType = InfoCellFileType.BaoYan
                                        }, m => m.ReturnCellData);
                                    if (data != null)
                                    {
                                        CellUtils.SetContent(axCell, data);

                                        _commandSender.Send<FillLinkDefaultContentCommand>(
                                            new FillLinkDefaultContentCommand
                                            {
                                                Cell = axCell,
                                                AllFill = true,
                                                GetLinkFirstValueFunc = link =>
                                                {
                                                    return toUnitProjectLinkAndSettings.TryGetValue(link, out var value) ? value : null;
                                                }
                                            });

                                        _commandSender.Send<FillBaoYanDateTimeCommand>(
                                            new FillBaoYanDateTimeCommand
                                            {
                                                Cell = axCell,
                                                DateTime = null
                                            });

                                        // Same processing as the table sheet: links filled from
                                        // the target, then the date command, then the bytes read
                                        // back.
                                        byBaoYanContent = CellUtils.GetContent(axCell);
                                    }
                                    else
                                    {
                                        byBaoYanContent = null;
                                    }
                                }

                                byte[] byYuanShiContent;
                                // The YuanShi sheet follows the same null rules as BaoYan, but
                                // only link filling is applied; no date command is sent for it.
                                if (copyInfo.YuanShiCellFileId == null)
                                {
                                    byYuanShiContent = null;
                                }
                                else
                                {
                                    var data = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                                        new GetInfoCellDataCommand
                                        {
                                            InfoId = copyInfo.Id,
                                            CellFileType = InfoCellFileType.YuanShi
                                        }, m => m.ReturnCellData);
                                    if (data != null)
                                    {
                                        CellUtils.SetContent(axCell, data);

                                        _commandSender.Send<FillLinkDefaultContentCommand>(
                                            new FillLinkDefaultContentCommand
                                            {
                                                Cell = axCell,
                                                AllFill = true,
                                                GetLinkFirstValueFunc = link =>
                                                {
                                                    return toUnitProjectLinkAndSettings.TryGetValue(link, out var value) ? value : null;
                                                }
                                            });

                                        byYuanShiContent = CellUtils.GetContent(axCell);
                                    }
                                    else
                                    {
                                        byYuanShiContent = null;
                                    }
                                }

                                // Resolved from the source info's node id and OfficialMb flag,
                                // then passed to both CreateFolderCommand and CreateInfoCommand.
                                var pricingUniteMbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand
                                {
                                    MbNodeId = copyInfo.MbNodeId,
                                    OfficialMb = copyInfo.OfficialMb
                                }, m => m.ReturnInfo);

                                // The folder name comes from the form's current table package item
                                // that matches the info's node id and OfficialMb flag. With no
                                // match or an empty folder name, the info is created with no
                                // folder.
                                var targetTablePackageItem = _currentTablePackage.Items.Find(m => m.MbNodeId == copyInfo.MbNodeId &&
                                                                                                     m.OfficialMb == copyInfo.OfficialMb);
                                if (targetTablePackageItem != null && !string.IsNullOrEmpty(targetTablePackageItem.MbFolderName))
                                {
                                    // An existing target folder is reused only if node id,
                                    // OfficialMb flag and name all match.
                                    var targetFolder = toUnitProjectFolders.Find(m =>
                                        m.MbNodeId == targetTablePackageItem.MbNodeId
                                        && m.OfficialMb == targetTablePackageItem.OfficialMb
                                        && m.Name == targetTablePackageItem.MbFolderName);
                                    if (targetFolder != null)
                                    {
                                        folderId = targetFolder.Id;
                                    }
                                    else
                                    {
                                        // The new folder's sort number is one past the highest
                                        // among target folders that share the node id, whatever
                                        // their flag or name. For example, with sort numbers 2 and
                                        // 5 the new folder gets 6; with none it gets 1.
                                        var maxSortNo = 1;
                                        var sortNoFolders = toUnitProjectFolders.XFindAll(m =>
                                            m.MbNodeId == targetTablePackageItem.MbNodeId);
                                        if (sortNoFolders?.Count > 0)
                                        {
                                            maxSortNo = sortNoFolders.Max(m => m.SortNo) + 1;
                                        }

                                        var newFolder = _commandSender.SendAndGetResult<FolderModel, CreateFolderCommand>(
                                            new CreateFolderCommand
                                            {
                                                MbNode = pricingUniteMbNode,
                                                SortNo = maxSortNo,
                                                UnitProjectId = unitProjectId,
                                                Name = targetTablePackageItem.MbFolderName
                                            }, m => m.ReturnFolder);
                                        folderId = newFolder?.Id;

                                        // Adding the new folder to the cached list lets later
                                        // items of the same run, and later packages, reuse it
                                        // instead of creating a second folder with the same name.
                                        toUnitProjectFolders.Add(newFolder);
                                    }
                                }
                                else
                                {
                                    folderId = null;
                                }

                                // Title, serial number and sort number are carried over from the
                                // source info. The package position comes from the package item,
                                // and the three sheets are the edited bytes built above.
                                var newInfo = _commandSender.SendAndGetResult<InfoModel, CreateInfoCommand>(
                                    new CreateInfoCommand
                                    {
                                        MbNode = pricingUniteMbNode,
                                        FolderId = folderId,
                                        Title = copyInfo.Title,
                                        UnitProjectId = unitProjectId,
                                        SerialNumber = copyInfo.SerialNumber,
                                        SortNo = copyInfo.SortNo,
                                        BaoYanCellData = byBaoYanContent,
                                        YuanShiCellData = byYuanShiContent,
                                        TableCellData = tableNewData,
                                        InfoPackageId = newPackageId,
                                        InfoPackageSortNo = nodeItem.SortNo
                                    }, m => m.ReturnInfo);

                            }

                            // Progress is counted per package, not per info. For example, after
                            // the second of four packages the label shows "2/4".
                            current++;
                            var percentage = NumberUtils.GetPercentage(current, total);
                            progressReport.Invoke(percentage, $"{current}/{total}");
                            // Cancellation is checked only after a whole package has been copied.
                            // Returning here skips the final 100 report, while the finally block
                            // still releases the cell.
                            if (checkCancel.Invoke())
                            {
                                return;
                            }
                        }
                    }
                    finally
                    {
                        CellUtils.Release(axCell);
                    }

                    progressReport.Invoke(100, null);
                }, f => { }, null, null, _log, 500);
        }

        /// <summary>
        /// Sorts info nodes in place. Each node's Tag must be an InfoModel, and a node that has a
        /// FolderId must have a parent whose Tag is a FolderModel.
        /// </summary>
        private void SortInfoTreeNode(List<TreeNode> nodes)
        {
            nodes.Sort((xNode, yNode) =>
            {
                var xInfo = xNode.Tag as InfoModel;
                var yInfo = yNode.Tag as InfoModel;

                // Two infos in the same folder, or both without one, are ordered by their own
                // SortNo.
                if ((xInfo.FolderId == null && yInfo.FolderId == null) ||
                    (xInfo.FolderId != null && yInfo.FolderId != null && xInfo.FolderId.Value == yInfo.FolderId.Value))
                {
                    return xInfo.SortNo - yInfo.SortNo;
                }
                else if (xInfo.FolderId != null && yInfo.FolderId != null)
                {
                    // Infos in different folders are ordered by their parent folders' SortNo. For
                    // example, a folder at 3 against a folder at 1 gives 2, so the second node
                    // comes first.
                    var xFolder = xNode.Parent.Tag as FolderModel;
                    var yFolder = yNode.Parent.Tag as FolderModel;
                    return xFolder.SortNo - yFolder.SortNo;
                }
                else if (xInfo.FolderId != null)
                {
                    // An info in a folder sorts before one with no folder, in either argument
                    // order.
                    return -1;
                }
                else if (yInfo.FolderId != null)
                {
                    return 1;
                }

                return 0;
            });
        }

        /// <summary>
        /// Sorts package nodes in place, using numbers stored as text in ToolTipText. The parent
        /// node's number is the main key and the node's own number breaks ties; every node needs a
        /// parent.
        /// </summary>
        private void SortPackageTreeNode(List<TreeNode> nodes)
        {
            nodes.Sort((xNode, yNode) =>
            {
                // Empty tooltip text counts as 0. Text that is not an integer makes
                // Convert.ToInt32 throw a FormatException, which would end the sort.
                var xInfoPackageNodeOrder = string.IsNullOrEmpty(xNode.ToolTipText) ? 0 : Convert.ToInt32(xNode.ToolTipText);
                var yInfoPackageNodeOrder = string.IsNullOrEmpty(yNode.ToolTipText) ? 0 : Convert.ToInt32(yNode.ToolTipText);
                var xTablePackageNodeOrder = string.IsNullOrEmpty(xNode.Parent.ToolTipText) ? 0 : Convert.ToInt32(xNode.Parent.ToolTipText);
                var yTablePackageNodeOrder = string.IsNullOrEmpty(yNode.Parent.ToolTipText) ? 0 : Convert.ToInt32(yNode.Parent.ToolTipText);
                // For example, parents "2" and "1" put the second node first whatever their own
                // numbers; parents both "1" with own numbers "4" and "3" also put the second
                // first.
                if (xTablePackageNodeOrder == yTablePackageNodeOrder)
                {
                    return xInfoPackageNodeOrder - yInfoPackageNodeOrder;
                }
                else
                {
                    return xTablePackageNodeOrder - yTablePackageNodeOrder;
                }
            });
        }

        #region 单元数据加载及保存

        /// <summary>
        /// Sends the bytes to be stored as the info's BaoYan sheet; the YuanShi and table savers
        /// below differ only in the file type they send.
        /// </summary>
        private void SaveBaoYanCell(InfoModel info, byte[] cellData)
        {
            _commandSender.Send<SaveFileDataCommand>(new SaveFileDataCommand
            {
                InfoId = info.Id,
                FileData = cellData,
                CellFileType = InfoCellFileType.BaoYan
            });
        }

        private void SaveYuanShiCell(InfoModel info, byte[] cellData)
        {
            _commandSender.Send<SaveFileDataCommand>(new SaveFileDataCommand
            {
                InfoId = info.Id,
                FileData = cellData,
                CellFileType = InfoCellFileType.YuanShi
            });
        }

        private void SaveTableCell(InfoModel info, byte[] cellData)
        {
            _commandSender.Send<SaveFileDataCommand>(new SaveFileDataCommand
            {
                InfoId = info.Id,
                FileData = cellData,
                CellFileType = InfoCellFileType.Table
            });
        }

        /// <summary>
        /// Returns whatever the command returns for the given info and file type, with no null
        /// check.
        /// </summary>
        private byte[] GetFileData(long infoId, InfoCellFileType cellFileType)
        {
            byte[] data = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                new GetInfoCellDataCommand
                {
                    InfoId = infoId,
                    CellFileType = cellFileType
                }, m => m.ReturnCellData);
            return data;
        }

        /// <summary>
        /// Tries the GetXmlTemplateCommand imported by the using directives first. Only a null
        /// result triggers the Apis.Mb fetch.
        /// </summary>
        private string GetMbXmlTemplate(long templateId)
        {
            string xmlTemplate =
                 _commandSender.SendAndGetResult<string, GetXmlTemplateCommand>(new GetXmlTemplateCommand()
                     {
                         TemplateId = templateId
                     }, m => m.ReturnTemplate);

            if (xmlTemplate == null)
            {
                xmlTemplate =
                    _commandSender.SendAndGetResult<string, GarroRa.Commands.Apis.Mb.GetXmlTemplateCommand>(
                          new GarroRa.Commands.Apis.Mb.GetXmlTemplateCommand()
                          {
                              TemplateId = templateId
                          }, m => m.ReturnTemplate);

                // The fetched template is saved with SaveXmlTemplateCommand, so a later call for
                // the same id can be answered by the first command.
                _commandSender.Send(new SaveXmlTemplateCommand()
                {
                    TemplateId = templateId,
                    Template = xmlTemplate
                });
            }
            return xmlTemplate;
        }

        #endregion

        #region 获取数据

        /// <summary>
        /// 获取指定工卷的编号
        /// </summary>
        private int GetInfoSerialNumber(long infoId)
        {
            // Reads the infos of the form's current unit project, not a project given by the
            // caller.
            var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                  new GetOrLoadInfosCommand
                  {
                      UnitProjectId = _unitProject.Id
                  }, m => m.ReturnInfos);

            var snInfo = infos.XFind(m => m.Id == infoId);
            if (snInfo == null)
            {
                // Returns 0 when the id is not found, so callers cannot tell a missing info from
                // one whose serial number is 0.
                return 0;
            }
            return snInfo.SerialNumber;
        }

        #endregion
    }
}
