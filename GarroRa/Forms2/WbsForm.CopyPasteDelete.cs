/*
 * Carries out paste after copy, paste after cut, deletion and quick copy of nodes in the WBS tree
 * of this form. Each batch operation first reduces the chosen tree nodes to those that
 * CheckParentNode does not match against another chosen node. It then runs the work inside
 * ProgressTaskForm.Start, which supplies a progress callback, a cancel check and the progress
 * form. Server changes go through _commandSender, while TreeView changes are marshalled with
 * Invoke. The cut and quick-copy paths ask Abort/Retry/Ignore per failed item. The shared state
 * read here is _copyedWbsNodeIds, _cutedWbsNodeIds and _currentUnitProject.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Utils;
using GarroRa.Commands2;
using GarroRa.Commands2.Commons;
using GarroRa.Commands;
using GarroRa.Commands.Apis.Wbs;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.WbsForms;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using SyroRex.Extensions;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using CreateInfoCommand = GarroRa.Commands2.WbsForms.CreateInfoCommand;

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
        /// Pastes the nodes whose ids are in _copyedWbsNodeIds under toNode, copying each whole
        /// subtree through RecursionCopyNode; the copy list is left unchanged, so the same
        /// selection can be pasted again.
        /// </summary>
        private void PasteForCopy(TreeNode toNode)
        {
            var willCopyNodes = new List<TreeNode>();
            var selectedNodes = new List<TreeNode>();
            foreach (var wbsNodeId in this._copyedWbsNodeIds)
            {
                // Looks the node up by its key across the whole tree; ids with no matching node,
                // for example nodes deleted since copying, are silently dropped.
                var node = this.WbsTreeView.Nodes.Find(NodeNames.GetNode(wbsNodeId), true).FirstOrDefault();
                if (node != null)
                {
                    selectedNodes.Add(node);
                }
            }
            // Pairwise check over the selection: a node is kept only when CheckParentNode is false
            // against every other selected node, so a node nested inside another selected node is
            // not copied a second time on its own.
            foreach (var node in selectedNodes)
            {
                var have = false;
                foreach (var cmpNode in selectedNodes)
                {
                    if (node == cmpNode)
                    {
                        continue;
                    }
                    if (CheckParentNode(node, cmpNode))
                    {
                        have = true;
                        break;
                    }
                }
                if (!have)
                {
                    willCopyNodes.Add(node);
                }
            }
            // Going by the error text, CheckParentNode(toNode, x) is true when the target lies
            // under x, and pasting a subtree into itself is refused before any work starts.
            foreach (var copyedNode in willCopyNodes)
            {
                if (CheckParentNode(toNode, copyedNode))
                {
                    throw new BizException("不允许复制到下级节点");
                }
            }
            // The target itself being one of the copied nodes is a separate case, because the
            // parent check above skips a node compared with itself.
            if (willCopyNodes.Contains(toNode))
            {
                throw new BizException("不能复制到自己下面");
            }
            ProgressTaskForm.Start("正在粘贴复制的节点", true, (progressReport, checkCancel, form) =>
            {
                // Reports -1 first, before the totals have been counted.
                progressReport(-1, "");
                // Total counts every copied root plus all its descendants; for example two roots
                // with 3 and 0 descendants give 5, so the callback below reaches 5/5 when
                // everything is added.
                var nodeTotal = 0;
                foreach (var copyNode in willCopyNodes)
                {
                    nodeTotal += 1;
                    nodeTotal += new List<TreeNode>(GarroRa.Utils.TreeNodeUtils.GetChildNodes(copyNode)).Count;
                }
                var addTotal = 0;
                foreach (var copyNode in willCopyNodes)
                {
                    // The callback runs once per node that RecursionCopyNode adds; a false result
                    // (cancel or abort) ends the whole paste and skips the completion notice.
                    var isSuccess = RecursionCopyNode(form, copyNode, toNode, () =>
                    {
                        addTotal++;
                        progressReport(NumberUtils.GetPercentage(addTotal, nodeTotal), $"{addTotal}/{nodeTotal}");
                    }, checkCancel);
                    if (!isSuccess)
                    {
                        return;
                    }
                }
                this._commandSender.Send(new ShowNotifyCommand() { Content = "粘贴完成" });
            });
        }

        /// <summary>
        /// Moves the cut nodes under toNode, one server call per top-level node, and keeps only the
        /// still-unmoved ids in _cutedWbsNodeIds.
        /// </summary>
        private void PasteForCut(TreeNode toNode)
        {
            var willMoveNodes = new List<TreeNode>();
            var selectedNodes = new List<TreeNode>();
            foreach (var wbsNodeId in this._cutedWbsNodeIds)
            {
                var node = this.WbsTreeView.Nodes.Find(NodeNames.GetNode(wbsNodeId), true).FirstOrDefault();
                if (node != null)
                {
                    selectedNodes.Add(node);
                }
            }
            foreach (var node in selectedNodes)
            {
                var have = false;
                foreach (var cmpNode in selectedNodes)
                {
                    if (node == cmpNode)
                    {
                        continue;
                    }
                    if (CheckParentNode(node, cmpNode))
                    {
                        have = true;
                        break;
                    }
                }
                if (!have)
                {
                    willMoveNodes.Add(node);
                }
            }
            // The cut list is rewritten to the top-level ids only, so nested ids that move along
            // with their parents are not left behind in it.
            this._cutedWbsNodeIds = willMoveNodes.Mapping(node => (node.Tag as WbsModel).Id);

            // Same validation as for copy; it runs before any server call, so a refused paste
            // changes nothing.
            foreach (var copyedNode in willMoveNodes)
            {
                if (CheckParentNode(toNode, copyedNode))
                {
                    throw new BizException("不允许剪切到下级节点");
                }
            }
            if (willMoveNodes.Contains(toNode))
            {
                throw new BizException("不能复制到自己下面");
            }

            // A unit project root as the target means the nodes become top-level nodes (null
            // parent); any tag other than these two throws before the progress form opens.
            var toWbsNodeId = (long?)null;
            if (toNode.Tag is UnitProjectModel)
            {
                toWbsNodeId = null;
            }
            else if (toNode.Tag is WbsModel)
            {
                toWbsNodeId = (toNode.Tag as WbsModel).Id;
            }
            else
            {
                throw new InvalidOperationException();
            }

            ProgressTaskForm.Start("正在粘贴剪切的节点", true, (progressReport, checkCancel, form) =>
            {
                progressReport(-1, "");
                // Only the top-level nodes are counted, because their descendants move along with
                // them and are not reported separately.
                var total = willMoveNodes.Count;
                var current = 0;
                foreach (var moveNode in willMoveNodes)
                {
                    var nodeWbs = moveNode.Tag as WbsModel;
                    // Retries the same node until it succeeds, the user chooses Ignore or Abort,
                    // or the user cancels.
                    while (true)
                    {
                        try
                        {
                            if (checkCancel())
                            {
                                return;
                            }
                            // Only the first returned sort number is used, matching the single id
                            // sent.
                            var sortNo = this._commandSender.SendAndGetResult(new UpdateParentCommand()
                            {
                                UnitProjectId = this._currentUnitProject.Id,
                                ToParentId = toWbsNodeId,
                                Ids = new List<long> { nodeWbs.Id },
                            }, (UpdateParentCommand m) => m.ReturnNewSortNos).FirstOrDefault().Value;
                            // The id is removed only after the server accepted the move, so
                            // ignored or aborted nodes stay in the cut list for a later paste.
                            this._cutedWbsNodeIds.Remove(nodeWbs.Id);
                            // The local model is updated to match the server before the tree node
                            // is moved, keeping Tag in step with the new parent and order.
                            nodeWbs.SortNo = sortNo;
                            nodeWbs.ParentId = toWbsNodeId;
                            // Tree nodes belong to the UI thread, so detaching and re-attaching
                            // are marshalled through Invoke.
                            this.Invoke(() =>
                            {
                                moveNode.Remove();
                                moveNode.AddTo(toNode);
                                if (!toNode.IsExpanded)
                                {
                                    toNode.Expand();
                                }
                            });
                            current++;
                            progressReport(NumberUtils.GetPercentage(current, total), $"{current}/{total}");
                        }
                        catch (Exception exp)
                        {
                            // The dialog is shown on the progress form's thread, with the
                            // exception message and the node text.
                            var selectType = form.Invoke(() =>
                            {
                                return MessageBoxDialog.Show(form, $"处理“{moveNode.Text}” 出现异常 {exp.Message}", "提示", MessageBoxButtons.AbortRetryIgnore);
                            });
                            switch (selectType)
                            {
                                case DialogResult.Abort:
                                    return;
                                case DialogResult.Retry:
                                    continue;
                                case DialogResult.Ignore:
                                    // Ignore leaves the switch, and the break after the try exits
                                    // the retry loop, so the node is skipped without advancing the
                                    // progress count.
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException(nameof(selectType));
                            }
                        }
                        break;
                    }
                }
                // Reached only when the loop finishes; a cancel or abort returns earlier without
                // the notice.
                this._commandSender.Send(new ShowNotifyCommand { Content = "粘贴完成" });
            });
        }

        /// <summary>
        /// Deletes a subtree bottom-up: children first, then the node, so each server delete
        /// targets a node that has no children left; it returns false to stop the caller on cancel.
        /// </summary>
        private bool RecursionDeleteNode(TreeNode node, XAction doReport, XFunc<bool> checkCancel)
        {
            var nodeWbs = node.Tag as WbsModel;
            if (node.Nodes.Count > 0)
            {
                // The children are copied into a list first, because node.Remove in the recursion
                // changes the Nodes collection being iterated.
                var nodes = node.Nodes.Mapping(m => (TreeNode)m);
                foreach (var n in nodes)
                {
                    var isTure = this.RecursionDeleteNode(n, doReport, checkCancel);
                    if (!isTure)
                    {
                        return false;
                    }
                }
            }
            // Cancel is checked only after the children are done, so a cancel can leave a parent
            // whose children are already deleted.
            if (checkCancel())
            {
                return false;
            }
            // There is no retry here; an exception from the command propagates out of the progress
            // task.
            this._commandSender.Send(new DeleteWbsCommand
            {
                UnitProjectId = this._currentUnitProject.Id,
                WbsNodeId = nodeWbs.Id,
            });
            this.Invoke(() =>
            {
                node.Remove();
            });
            // Reported once per deleted node, including the subtree root.
            doReport();
            return true;
        }

        /// <summary>
        /// Deletes the given tree nodes and their subtrees on the server and in the tree, under a
        /// cancellable progress form.
        /// </summary>
        private void DeleteNodes(List<TreeNode> nodes)
        {
            var willDeleteNodes = new List<TreeNode>();
            // Only WBS nodes are eligible, so unit project root nodes in the selection are
            // ignored.
            nodes = nodes.XFindAll(m => m.Tag is WbsModel);
            foreach (var node in nodes)
            {
                var have = false;
                foreach (var cmpNode in nodes)
                {
                    if (node == cmpNode)
                    {
                        continue;
                    }
                    if (CheckParentNode(node, cmpNode))
                    {
                        have = true;
                        break;
                    }
                }
                if (!have)
                {
                    willDeleteNodes.Add(node);
                }
            }
            // Nothing to delete means no progress form is opened.
            if (willDeleteNodes.Count == 0)
            {
                return;
            }
            // The second callback passed to Start is empty, and the form's log is handed over for
            // the task.
            ProgressTaskForm.Start("删除", true, (progressReport, checkCancel, form2) =>
            {
                progressReport(-1, "");
                var total = 0;
                // The total is each root plus its descendants; for example one root with 4
                // descendants gives 5.
                foreach (var node in willDeleteNodes)
                {
                    var child = new List<TreeNode>(GarroRa.Utils.TreeNodeUtils.GetChildNodes(node));
                    total += child.Count;
                    total += 1;
                }
                var current = 0;
                var doReport = new XAction(() =>
                {
                    current++;
                    progressReport(NumberUtils.GetPercentage(current, total), $"{current}/{total}");
                });
                foreach (var node in willDeleteNodes)
                {
                    var isTrue = this.RecursionDeleteNode(node, doReport, checkCancel);
                    if (!isTrue)
                    {
                        return;
                    }
                    doReport();
                }
            }, (form) =>
            {

            }, log: this._log);
        }

        /// <summary>
        /// True for the Bu, Zhi and Xiang template node types, which block quick copy of a folder.
        /// </summary>
        private bool IsBuZiXiang(MbNodeType type)
        {
            return type == MbNodeType.Bu || type == MbNodeType.Zhi || type == MbNodeType.Xiang;
        }

        /// <summary>
        /// Decides whether a node qualifies for quick copy by looking up the template node behind
        /// its info. Anything that is not a WbsModel is refused.
        /// </summary>
        private bool CheckCanQuickyCopy(TreeNode node)
        {
            var returnValue = false;
            if (!(node.Tag is WbsModel))
            {
                return returnValue;
            }
            var wbsNode = node.Tag as WbsModel;
            // A non-folder qualifies when its info exists and its template node type is Jian or
            // Shi; a missing info or template node gives false.
            if (!wbsNode.IsFolder)
            {
                var info = this._commandSender.SendAndGetResult(new GetInfoCommand()
                {
                    InfoId = wbsNode.InfoId.Value
                }, m => m.ReturnInfo);
                if (info != null)
                {
                    var mb = this._commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                    {
                        MbNodeId = info.MbNodeId,
                        OfficialMb = info.OfficialMb,
                    }, m => m.ReturnInfo);
                    returnValue = mb?.NodeType == MbNodeType.Jian || mb?.NodeType == MbNodeType.Shi;
                }
                return returnValue;
            }
            // An empty folder never qualifies.
            if (node.Nodes.Count == 0)
            {
                return returnValue;
            }

            // Only direct non-folder children are examined, with one info lookup and one template
            // lookup per child; subfolders are not looked into.
            var infos = node.Nodes.Mapping(m => ((TreeNode)m).Tag as WbsModel).XFindAll(m => !m.IsFolder).Mapping(m => this._commandSender.SendAndGetResult(new GetInfoCommand()
            {
                InfoId = m.InfoId.Value
            }, m2 => m2.ReturnInfo));
            var mbs = infos.Mapping(m => this._commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
            {
                MbNodeId = m.MbNodeId,
                OfficialMb = m.OfficialMb,
            }, m2 => m2.ReturnInfo));
            // Qualifies when no child is Bu, Zhi or Xiang and at least one is Shi or Jian; for
            // example children Jian and Shi give true, while Jian and Xiang give false.
            returnValue = !mbs.XAny(m => IsBuZiXiang(m.NodeType)) && mbs.XAny(m => m.NodeType == MbNodeType.Shi || m.NodeType == MbNodeType.Jian);

            return returnValue;
        }

        /// <summary>
        /// Creates a folder named partName under toTreeNode and then copies each info into it. A
        /// false result means cancel or abort and tells the caller to stop. Choosing Ignore on
        /// folder creation returns true, so the caller continues but none of this folder's infos
        /// are copied.
        /// </summary>
        private bool QuickyCopyFolder(Form form, List<InfoModel> infos, string partName, TreeNode toTreeNode, CreateInfoSetting createInfoSetting, XFunc<bool> checkCancel)
        {
            if (checkCancel())
            {
                return false;
            }
            // A unit project root as the target maps to a null parent id; any other target is
            // assumed to carry a WbsModel.
            var parentId = (long?)null;
            if (toTreeNode.Tag is UnitProjectModel)
            {
                parentId = null;
            }
            else
            {
                parentId = (toTreeNode.Tag as WbsModel).Id;
            }
            TreeNode folderTreeNode;
            while (true)
            {
                if (checkCancel())
                {
                    return false;
                }
                try
                {
                    var folderWbsNode = this._commandSender.SendAndGetResult(new CreateWbsFolderCommand()
                    {
                        UnitProjectId = _currentUnitProject.Id,
                        ParentNodeId = parentId,
                        Name = partName
                    }, m => m.ReturnNode);

                    // The new tree node is created and attached on the UI thread and returned, so
                    // the infos below can be added under it.
                    folderTreeNode = this.Invoke(() =>
                    {
                        var treeNode = this.CreateWbsTreeNode(folderWbsNode).AddTo(toTreeNode);
                        if (!toTreeNode.IsExpanded)
                        {
                            toTreeNode.Expand();
                        }
                        return treeNode;
                    });
                }
                catch (Exception exp)
                {
                    var selectType = form.Invoke(() =>
                    {
                        return MessageBoxDialog.Show(form, $"新建目录“{partName}” 出现异常 {exp.Message}", "提示", MessageBoxButtons.AbortRetryIgnore);
                    });
                    switch (selectType)
                    {
                        case DialogResult.Abort:
                            return false;
                        case DialogResult.Retry:
                            continue;
                        case DialogResult.Ignore:
                            return true;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(selectType));
                    }
                }
                break;
            }
            // The infos get sort numbers 1, 2, 3 in list order inside the new folder, instead of
            // being derived from existing children.
            int i = 1;
            foreach (var info in infos)
            {
                var isTrue = this.QuickyCopyInfo(form, info, partName, folderTreeNode, createInfoSetting, checkCancel, i++);
                if (!isTrue)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates one WBS info under toTreeNode from an existing info, using the same template
        /// node and its table, YuanShi and BaoYan cell data. It returns false only on cancel or
        /// abort.
        /// </summary>
        private bool QuickyCopyInfo(Form form, InfoModel info, string partName, TreeNode toTreeNode, CreateInfoSetting createInfoSetting, XFunc<bool> checkCancel, int? sortNo = null)
        {
            if (checkCancel())
            {
                return false;
            }
            var parentId = (long?)null;
            if (toTreeNode.Tag is UnitProjectModel)
            {
                parentId = null;
            }
            else
            {
                parentId = (toTreeNode.Tag as WbsModel).Id;
            }
            // Without an explicit sortNo the node goes after the existing children; for example
            // children with SortNo 2 and 5 give 6.
            var sortNo1 = sortNo.HasValue ? sortNo.Value : toTreeNode.Nodes.Mapping(m => ((TreeNode)m).Tag as WbsModel).XMax(m => m.SortNo) + 1;
            WbsModel wbsNode;
            while (true)
            {
                if (checkCancel())
                {
                    return false;
                }
                try
                {
                    // The cell data is passed to CreateWbsInfo as three delegates, not fetched up
                    // front here, so a retry goes through CreateWbsInfo again with the same
                    // delegates.
                    wbsNode = this.CreateWbsInfo(info.MbNodeId, info.OfficialMb, parentId, partName, createInfoSetting, () =>
                    {
                        return this._commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.Table,
                        }, m => m.ReturnCellData);
                    }, () =>
                    {
                        return this._commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.YuanShi,
                        }, m => m.ReturnCellData);
                    }, () =>
                    {
                        return this._commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                        {
                            InfoId = info.Id,
                            CellFileType = InfoCellFileType.BaoYan,
                        }, m => m.ReturnCellData);
                    }, sortNo1);
                }
                catch (Exception exp)
                {
                    var selectType = form.Invoke(() =>
                    {
                        return MessageBoxDialog.Show(form, $"处理“{partName}” 出现异常 {exp.Message}", "提示", MessageBoxButtons.AbortRetryIgnore);
                    });
                    switch (selectType)
                    {
                        case DialogResult.Abort:
                            return false;
                        case DialogResult.Retry:
                            continue;
                        // Ignore skips this info and reports success, so the caller moves on to
                        // the next one.
                        case DialogResult.Ignore:
                            return true;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(selectType));
                    }
                }
                break;
            }
            // Reached only after CreateWbsInfo succeeded; the new node is attached under the
            // target on the UI thread, and the target is expanded so it is visible.
            var infoTreeNode = this.Invoke(() =>
            {
                var treeNode = this.CreateWbsTreeNode(wbsNode).AddTo(toTreeNode);
                if (!toTreeNode.IsExpanded)
                {
                    toTreeNode.Expand();
                }
                return treeNode;
            });

            return true;
        }
    }
}
