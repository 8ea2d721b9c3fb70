/*
 * Menu actions of the unit-project form that change tree nodes and the models behind them:
 * deleting packages or their info items, taking items out of a package, renumbering, renaming, and
 * moving infos into folders. Each node's Tag holds its model, an InfoModel or an InfoPackageModel,
 * and the code updates that object in place after sending the matching command, so the tree and
 * the models agree without a reload. Most actions first send a CloseInfoCommand, then do their
 * work inside ProgressTaskForm.Start. Every tree change made inside that job goes through
 * this.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;

using BraroRia.Commands.Common;

using GarroRa.Commands.Apis.Info;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Events.UnitProjects;
using GarroRa.Models;

namespace GarroRa.Forms
{
    public partial class UnitProjectForm
    {
        #region DeletePackageNodes
        /// <summary>
        /// Deletes a mixed selection of package and info nodes after the user confirms, then tries
        /// to leave a sensible node selected. The focus node is worked out only on the last pass of
        /// the loop, from the last node in the list. With three selected nodes, forNum reaches 3 on
        /// the third pass, so only that node decides the focus.
        /// </summary>
        void DeletePackageNodes(List<TreeNode> nodes)
        {
            if (MessageBoxDialog.Show(this, "确定要删除选中项？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) != DialogResult.OK)
                return;
            _commandSender.Send(new WelvoZo.Commands.CenterForms.CloseInfoCommand());
            ProgressTaskForm.Start("删除", true, (progressReport, checkCancel, c) =>
            {
                progressReport(-1, string.Empty);
                #region 计算删除项子节点对应父节点焦点
                TreeNode lastNode = null;
                TreeNode focusNode = null;
                int forNum = 0;
                foreach (var node in nodes)
                {
                    lastNode = node;
                    forNum += 1;
                    if (node.Tag is InfoModel)
                    {
                        // The focus node is looked up before DeleteInfoNode runs, while the node
                        // is still in the tree.
                        if(forNum>= nodes.Count)
                        {
                            //当循环执行最后一次的时候
                            focusNode = GetFocusNodeForTablePackage(lastNode);
                        }
                        //删除表格包对应包信息
                        var parentnode = node.Parent;
                        // The parent's Tag is cast without a check, so an info node is expected to
                        // sit directly under a package node.
                        var tmpTablePackageModel = (InfoPackageModel)parentnode.Tag;
                        var tmpInfoModel = (InfoModel)node.Tag;
                        DeleteInfoNode(node);
                        // Once the node is deleted, the package model's Items also drops its entry
                        // for this info, matched by InfoId.
                        tmpTablePackageModel.Items.RemoveAll(m => m.InfoId == tmpInfoModel.Id);
                    }
                    else if (node.Tag is InfoPackageModel)
                    {
                        // As for info nodes, the focus is chosen before the package and its
                        // children are deleted.
                        if (forNum >= nodes.Count)
                        {
                            //当循环执行最后一次的时候
                            focusNode = GetInfoPackageFocusNode(lastNode);
                        }
                        #region 删除包对应表格
                        // The child info nodes are deleted one by one before the package node
                        // itself.
                        var nodeList = node.Nodes.Mapping(m => (TreeNode)m);
                        foreach (var infoNode in nodeList)
                        {
                            DeleteInfoNode(infoNode);
                        }
                        #endregion
                        #region 删除包节点
                        DeletePackageNode(node);
                        #endregion
                    }
                }  
                #endregion
                // No focus change is made when the last node's Tag was neither model type, because
                // focusNode then stays null.
                if (focusNode != null)
                    this.Invoke(() => { PackageTreeView.SetCurrentNode(focusNode, true); });

                progressReport(100, string.Empty);
            }, form =>
            {
                // The callback given after the job publishes the usage-count event for
                // _currentTablePackage, not for the packages that were deleted.
                _eventPublisher.Publish(new ChangeTablePackageUsedCountEvent() { PackageId = _currentTablePackage.Id });
            }, null, null, _log, jobDelay: 500);
        }
        #endregion
        #region RemovePackageItemNodes
        /// <summary>
        /// Unlike deletion, this runs without a confirmation prompt. Nodes whose Tag is not an
        /// InfoModel are skipped. The package id comes from the parent node's Tag, and the tree
        /// node is removed only after RemovePackageItem returns.
        /// </summary>
        void RemovePackageItemNodes(List<TreeNode> nodes)
        {
            _commandSender.Send(new WelvoZo.Commands.CenterForms.CloseInfoCommand());
            ProgressTaskForm.Start("表格移出工序", true, (progressReport, checkCancel, c) =>
            {
                progressReport(-1, string.Empty);
                foreach (var node in nodes)
                {
                    if (node.Tag is InfoModel)
                    {
                        var parentnode = node.Parent;
                        var tmpInfoPackageModel = (InfoPackageModel)parentnode.Tag;
                        var tmpInfoModel = (InfoModel)node.Tag;
                        RemovePackageItem(tmpInfoPackageModel.Id, tmpInfoModel.Id);
                        this.Invoke(() =>
                        {
                            node.Remove();
                        });
                    }
                }
                progressReport(100, string.Empty);
            }, null, null, null, _log, jobDelay: 500);
        }
        #endregion
        #region RenumberNodes
        /// <summary>
        /// Gives the nodes consecutive serial numbers in list order, starting at startNumber; with
        /// startNumber 5 and three nodes they get 5, 6 and 7. Every Tag is cast straight to
        /// InfoModel. For each info, the stored serial number is updated, and then the Table cell
        /// is loaded, filled with the number and saved. The BaoYan and YuanShi cells get the same
        /// treatment, but only when their file id has a value and the loaded data is not null.
        /// </summary>
        void RenumberNodes(List<TreeNode> nodes, int startNumber)
        {
            _commandSender.Send(new WelvoZo.Commands.CenterForms.CloseInfoCommand());
            ProgressTaskForm.Start("重新编号", true, (progressReport, checkCancel, c) =>
            {
                progressReport(-1, null);
                // A single cell is reused to load, fill and save every file of every node, and it
                // is released only after the loop.
                var cell = CellUtils.GetCell(null);
                var serialNumber = startNumber;
                foreach (var node in nodes)
                {
                    var info = (InfoModel)node.Tag;

                    _commandSender.Send(new UpdateInfoSerialNumberCommand { UnitProjectId = _unitProject.Id, InfoId = info.Id, SerialNumber = serialNumber });

                    var tablebuff = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = InfoCellFileType.Table }, m => m.ReturnCellData);
                    CellUtils.SetContent(cell, tablebuff);
                    _commandSender.Send(new FillSerialNumberCommand { Cell = cell, SerialNumber = serialNumber });
                    SaveTableCell(info, CellUtils.GetContent(cell));

                    if (info.BaoYanCellFileId.HasValue)
                    {
                        var baoyanbuff = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = InfoCellFileType.BaoYan }, m => m.ReturnCellData);
                        if (baoyanbuff != null)
                        {
                            CellUtils.SetContent(cell, baoyanbuff);
                            _commandSender.Send(new FillSerialNumberCommand { Cell = cell, SerialNumber = serialNumber });
                            SaveBaoYanCell(info, CellUtils.GetContent(cell));
                        }
                    }

                    if (info.YuanShiCellFileId.HasValue)
                    {
                        var yuanshibuff = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = InfoCellFileType.YuanShi }, m => m.ReturnCellData);
                        if (yuanshibuff != null)
                        {
                            CellUtils.SetContent(cell, yuanshibuff);
                            _commandSender.Send(new FillSerialNumberCommand { Cell = cell, SerialNumber = serialNumber });
                            SaveYuanShiCell(info, CellUtils.GetContent(cell));
                        }
                    }

                    // The model keeps the new number so later reads of the Tag match what was
                    // stored.
                    info.SerialNumber = serialNumber;

                    this.Invoke(() =>
                    {
                        // When the node is already current, it is cleared first, so the next
                        // SetCurrentNode call is a change of node rather than a repeat of the same
                        // one.
                        if (ReferenceEquals(InfoTreeView.CurrentNode, node))
                            InfoTreeView.SetCurrentNode(null, true);
                        InfoTreeView.SetCurrentNode(node, true);
                        if (!InfoTreeView.Focused)
                            InfoTreeView.Focus();
                    });
                    // The number advances once per info node, so no two nodes in the list share a
                    // number.
                    serialNumber++;
                    
                }
                CellUtils.Release(cell);
                progressReport(100, null);
            }, null, null, null, _log, jobDelay: 500);
        }
        #endregion
        #region RenumberPackageNodes
        /// <summary>
        /// Numbers the infos under each package the same way as RenumberNodes, but the counter
        /// advances once per package, not per info. Every info under one package gets the same
        /// number. Packages with no children are skipped and use up no number. With startNumber 1
        /// and packages holding 2, 0 and 3 infos, the first package's infos get 1 and the third's
        /// get 2.
        /// </summary>
        void RenumberPackageNodes(List<TreeNode> packageNodes, int startNumber)
        {
            _commandSender.Send(new WelvoZo.Commands.CenterForms.CloseInfoCommand());
            ProgressTaskForm.Start("重新编号", true, (progressReport, checkCancel, c) =>
            {
                progressReport(-1, null);
                var cell = CellUtils.GetCell(null);
                var serialNumber = startNumber;
                foreach (var packageNode in packageNodes)
                {
                    if (packageNode.Nodes.Count <= 0)
                        continue;
                    foreach (TreeNode infoNode in packageNode.Nodes)
                    {
                        var info = (InfoModel)infoNode.Tag;

                        _commandSender.Send(new UpdateInfoSerialNumberCommand { UnitProjectId = _unitProject.Id, InfoId = info.Id, SerialNumber = serialNumber });

                        var tablebuff = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = InfoCellFileType.Table }, m => m.ReturnCellData);
                        CellUtils.SetContent(cell, tablebuff);
                        _commandSender.Send(new FillSerialNumberCommand { Cell = cell, SerialNumber = serialNumber });
                        SaveTableCell(info, CellUtils.GetContent(cell));

                        if (info.BaoYanCellFileId.HasValue)
                        {
                            var baoyanbuff = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = InfoCellFileType.BaoYan }, m => m.ReturnCellData);
                            if (baoyanbuff != null)
                            {
                                CellUtils.SetContent(cell, baoyanbuff);
                                _commandSender.Send(new FillSerialNumberCommand { Cell = cell, SerialNumber = serialNumber });
                                SaveBaoYanCell(info, CellUtils.GetContent(cell));
                            }
                        }

                        if (info.YuanShiCellFileId.HasValue)
                        {
                            var yuanshibuff = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = InfoCellFileType.YuanShi }, m => m.ReturnCellData);
                            if (yuanshibuff != null)
                            {
                                CellUtils.SetContent(cell, yuanshibuff);
                                _commandSender.Send(new FillSerialNumberCommand { Cell = cell, SerialNumber = serialNumber });
                                SaveYuanShiCell(info, CellUtils.GetContent(cell));
                            }
                        }

                        info.SerialNumber = serialNumber;

                        this.Invoke(() =>
                        {
                            if (ReferenceEquals(PackageTreeView.CurrentNode, infoNode))
                                PackageTreeView.SetCurrentNode(null, true);
                            PackageTreeView.SetCurrentNode(infoNode, true);
                            if (!PackageTreeView.Focused)
                                PackageTreeView.Focus();
                        });
                    }
                    // Because of the continue above, an empty package never reaches this
                    // increment.
                    serialNumber++;
                }
                CellUtils.Release(cell);
                progressReport(100, null);
            }, null, null, null, _log, jobDelay: 500);
        }
        #endregion
        #region RenamePackageNode
        /// <summary>
        /// Renames a package only when the name actually changes. The new name is then also used as
        /// the title of every info under it, both in storage and in each InfoModel. Each child's
        /// node text and cell part name are refreshed as well. The work is not wrapped in a
        /// progress job, yet the node text is still set through Invoke.
        /// </summary>
        void RenamePackageNode(TreeNode node, string newName)
        {
            //数据库修改包名
            var tmpPackageModelValue = (InfoPackageModel)node.Tag;
            if (newName != tmpPackageModelValue.Name)
            {
                _commandSender.Send(new UpdatePackageNameCommand
                {
                    Id = tmpPackageModelValue.Id,
                    Name = newName
                });
                tmpPackageModelValue.Name = newName;
                // The node text is changed only after the command is sent and the model is
                // updated.
                this.Invoke(() => { node.Text = newName; });
                foreach (TreeNode infoNode in node.Nodes)
                {
                    //数据库修改表格名；
                    var info = (InfoModel)infoNode.Tag;
                    _commandSender.Send(new UpdateTitleCommand
                    {
                        Id = info.Id,
                        Title = newName
                    });
                    info.Title = newName;
                    this.Invoke(() => { ChangePackageViewModelInfoNodeText(infoNode, info); });
                    GarroRa.Utils.InfoCellUtils.RefreshCellPartName(_commandSender, _unitProject.Id, info);
                }
            }
        }
        #endregion
        #region RenamePackageInfoNode
        /// <summary>
        /// Renames one info node when the title differs. The stored title and the model are updated
        /// first, then the node text. The info view is closed before the cell part name is
        /// refreshed, and afterwards the node is selected again.
        /// </summary>
        void RenamePackageInfoNode(TreeNode node, string newTitle)
        {
            var info = (InfoModel)node.Tag;
            if (newTitle != info.Title)
            {
                _commandSender.Send(new UpdateTitleCommand
                {
                    Id = info.Id,
                    Title = newTitle
                });
                info.Title = newTitle;
                this.Invoke(() => { ChangePackageViewModelInfoNodeText(node, info); });
                _commandSender.Send(new WelvoZo.Commands.CenterForms.CloseInfoCommand());
                GarroRa.Utils.InfoCellUtils.RefreshCellPartName(_commandSender, _unitProject.Id, info);
                this.Invoke(() =>
                {
                    if (ReferenceEquals(PackageTreeView.CurrentNode, node))
                        PackageTreeView.SetCurrentNode(null, true);
                    PackageTreeView.SetCurrentNode(node, true);
                    if (!PackageTreeView.Focused)
                        PackageTreeView.Focus();
                });
            }
        }
        #endregion
        #region MoveSelectedInfoToFolder
        /// <summary>
        /// Moves the selected info nodes into the folder folderId, or to the top level of
        /// InfoTreeView when folderId is null. Nodes already in that folder are skipped. Each moved
        /// info gets a SortNo one above the highest among infos with the same mb node and
        /// OfficialMb in the target folder. If those hold SortNo 1 and 4, the moved info gets 5.
        /// </summary>
        void MoveSelectedInfoToFolder(long? folderId)
        {
            // Non-info nodes are filtered out, and the method does nothing when the selection is
            // null or has no info nodes.
            var selectInfoNodes = InfoTreeView.SelectedNodes?.FindAll(m => m.Tag is InfoModel);
            if (selectInfoNodes == null || selectInfoNodes.Count <= 0)
                return;

            // _currentMbNode is read once before the job starts, so every node in the job uses the
            // value from the time of the call.
            var mbNode = _currentMbNode;

            TreeNode folderNode;
            // The folder node is found by its key from GetFolderNodeId, searching only the top
            // level, and the first match is taken.
            if (folderId != null) folderNode =InfoTreeView.Nodes.Find(GetFolderNodeId(folderId.Value),false)[0];
            else folderNode = null;
            ProgressTaskForm.Start("移动到目录", true, (progressReport, checkCancel, form) =>
            {
                progressReport(-1, null);
                foreach (var node in selectInfoNodes)
                {
                    var info = (InfoModel)node.Tag;
                    if (info.FolderId == folderId)
                        continue;

                    // The infos list is fetched again for every node that is moved.
                    var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(new GetOrLoadInfosCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnInfos);
                    int lastSortNo;
                    // The two branches differ only in the folder filter; the null case matches
                    // infos that are in no folder.
                    if (folderId != null)
                        lastSortNo = CollectionUtils.Max(infos.FindAll(m => m.MbNodeId == mbNode.Id && m.OfficialMb == mbNode.OfficialMb && m.FolderId == folderId.Value), m => m.SortNo);
                    else
                        lastSortNo = CollectionUtils.Max(infos.FindAll(m => m.MbNodeId == mbNode.Id && m.OfficialMb == mbNode.OfficialMb && m.FolderId == null), m => m.SortNo);
                    var newSortNo = lastSortNo + 1;

                    _commandSender.Send(new MoveInfoCommand
                    {
                        Id = info.Id,
                        FolderId = folderId,
                        NewSortNo = newSortNo
                    });

                    // The model gets the new folder and sort number only after MoveInfoCommand is
                    // sent.
                    info.FolderId = folderId;
                    info.SortNo = newSortNo;
                    this.Invoke(() =>
                    {
                        // The node is detached and then added again, under the folder, which is
                        // expanded first if it is closed, or at the top level of the tree. The new
                        // place is the end of that node list, which matches the highest SortNo
                        // just given.
                        node.Remove();
                        if (folderNode != null)
                        {
                            if (!folderNode.IsExpanded) folderNode.Expand();
                            folderNode.Nodes.Add(node);
                        }
                        else
                        {
                            InfoTreeView.Nodes.Add(node);
                        }
                    });
                }
                progressReport(100, null);
            }, form =>
            {

            }, null, null, _log, jobDelay: 500);
        }
        #endregion
    }
}
