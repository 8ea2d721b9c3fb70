/*
 * Builds and sends a collect command that summarises a Bu or Zhi template node, and copies WBS
 * tree nodes recursively. CollectionBuZi checks the info behind a WBS node and reads the settings.
 * It then fills a BuZiCollectCommand with callbacks that walk the template tree level by level and
 * look up matching infos under the WBS node's parent. The handler calls these callbacks as it
 * needs them. RecursionCopyNode copies a folder or info node depth-first under a target node. It
 * creates each copy through commands and adds it to the tree on the form's thread. It checks for
 * cancellation between steps and lets the user abort, retry or ignore a failed node.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Windows.Forms;
using AxCELL50LibU;
using Newtonsoft.Json;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using BraroRia;
using BraroRia.Commands.Collects;
using GarroRa.Commands;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.WbsForms;
using GarroRa.Events;
using GarroRa.Events2;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Models.Wbs;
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
                                              IEventHandler<ChangeUnitProjectEvent>,
                                              ICommandHandler<ShowUnitProjectSelectCommand>,
                                              ICommandHandler<PrintCommand>,
                                              ICommandHandler<OpenUnitProjectInfoCommand>,
                                              ICommandHandler<ReplacePrimaryTableCellContentCommand>,
                                              IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// 执行部子汇总
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="buWbsNode"></param>
        private void CollectionBuZi(AxCell cell, WbsModel buWbsNode)
        {
            //1 通过wbs 找到 mbnode
            var info = _commandSender.SendAndGetResult(new GetInfoCommand { InfoId = buWbsNode.InfoId.Value }, m => m.ReturnInfo);
            // The template node is loaded before the official check, always asking the official
            // template source for the info's MbNodeId.
            var buMbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand { OfficialMb = true, MbNodeId = info.MbNodeId }, m => m.ReturnInfo);
            // Only infos built from an official template can be summarised this way; anything else
            // becomes a BizException.
            if (!info.OfficialMb)
            {
                throw new BizException("非官方汇总表");
            }
            // The walk below treats a Bu node as having zi children and a Zhi node as being the zi
            // level itself; any other node type is an error in the program.
            if (buMbNode.NodeType != MbNodeType.Bu && buMbNode.NodeType != MbNodeType.Zhi)
            {
                throw new InvalidProgramException();
            }
            //子目录Id
            var collectionWbsNodeId = buWbsNode.ParentId;
            // The settings supply the decimal digits and decimal point the command uses for pass
            // rates.
            var assissSettings = _commandSender.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting);
            // The callbacks are lambdas, so nothing below queries anything here; each query runs
            // again every time the command's handler invokes the callback.
            var cmd = new BuZiCollectCommand
            {
                Cell = cell,
                GetZiAmountFunc = () =>
                {
                    // For a Bu node the zi count is the number of infos under the parent WBS node
                    // whose template is a direct child of the Bu node, for example two infos for
                    // Z1 and one for Z2 gives 3.
                    if (buMbNode.NodeType == MbNodeType.Bu)
                    {
                        //最大子数量
                        var children = _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = buMbNode.Id }, m => m.ReturnNodes);
                        var infos = FindSameMbInfos(collectionWbsNodeId, true, children.Mapping(m => m.Id));
                        return infos.Count;
                    }
                    else
                    {
                        // A Zhi node has no separate zi level, so its zi count is zero.
                        return 0;
                    }
                },
                GetXiangAmountFunc = () =>
                {
                    // Counts xiang templates that have at least one matching info among their jian
                    // children, for example X1 with two infos and X2 with none gives 1.
                    var result = 0;
                    List<UniteMbNodeModel> maxZiList;
                    if (buMbNode.NodeType == MbNodeType.Bu)
                    {
                        //最大子项
                        var zis = _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = buMbNode.Id }, m => m.ReturnNodes);
                        maxZiList = zis.Mapping(m => UniteMbNodeModel.FromOfficialMbNode(m)) ?? new List<UniteMbNodeModel>();
                    }
                    else
                    {
                        // For a Zhi node the node itself stands in as the only zi, so the loop
                        // starts one level lower than for Bu.
                        var ziMbNode = buMbNode;
                        maxZiList = new List<UniteMbNodeModel> { ziMbNode };
                    }
                    foreach (var ziMbNode in maxZiList)
                    {
                        var maxXiangs = _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = ziMbNode.Id }, m => m.ReturnNodes);
                        foreach (var maxXiangMbNode in maxXiangs)
                        {
                            //最大件
                            var children = _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = maxXiangMbNode.Id }, m => m.ReturnNodes);
                            var infos = FindSameMbInfos(collectionWbsNodeId, true, children.Mapping(m => m.Id));
                            if (infos.Count > 0)
                            {
                                result++;
                            }
                        }
                    }
                    return result;
                },
                GetZiListFunc = () =>
                {
                    // Only a Bu node produces zi items; a Zhi node gets null instead of an empty
                    // list.
                    if (buMbNode.NodeType == MbNodeType.Bu)
                    {
                        var items = new List<BuZiCollectCommand.ZiItemModel>();


                        //最大子
                        var zis = _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = buMbNode.Id }, m => m.ReturnNodes);
                        // Each foreach iteration has its own ziMbNode variable, so every item's
                        // callbacks query their own zi node, not the last one.
                        foreach (var ziMbNode in zis)
                        {
                            var item = new ZiItemModel
                            (
                                commandSender: _commandSender,
                                ziMbNode: UniteMbNodeModel.FromOfficialMbNode(ziMbNode),
                                getXiangAmountFunc: () =>
                                {
                                    //下级数量
                                    var result = 0;
                                    // Sums the info counts over all xiang children of this zi, for
                                    // example xiangs with 2 and 3 matching infos give 5.
                                    var ziNodes = _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = ziMbNode.Id }, m => m.ReturnNodes);
                                    foreach (var xiangNode in ziNodes)
                                    {
                                        var xiangInfos = FindSameMbInfos
                                        (
                                           parentWbsNodeId: collectionWbsNodeId, officialMb: true,
                                            mbNodeIds: _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = xiangNode.Id }, m => m.ReturnNodes).Mapping(m => m.Id)
                                        );
                                        result += xiangInfos?.Count ?? 0;
                                    }
                                    return result;
                                },
                                getJianAmountFunc: () =>
                                {
                                    //下级件数量
                                    var jianInfos = FindSameMbInfos
                                    (
                                        parentWbsNodeId: collectionWbsNodeId, officialMb: true,
                                        mbNodeIds: _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = ziMbNode.Id }, m => m.ReturnNodes).Mapping(m => m.Id)
                                    );
                                    // Counts infos whose template is a direct child of this zi,
                                    // not a grandchild as in the xiang count above.
                                    return jianInfos?.Count ?? 0;
                                },
                                getJianListFunc: () =>
                                {
                                    //下级件list
                                    var result = new List<JianItemModel>();
                                    // Collects the jian items in xiang order, wrapping every info
                                    // matched under each xiang's children.
                                    var ziNodes = _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = ziMbNode.Id }, m => m.ReturnNodes);
                                    foreach (var xiangNode in ziNodes)
                                    {
                                        var xiangInfos = FindSameMbInfos
                                            (
                                               parentWbsNodeId: collectionWbsNodeId, officialMb: true,
                                               mbNodeIds: _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = xiangNode.Id }, m => m.ReturnNodes).Mapping(m => m.Id)
                                            ) ?? new List<InfoModel>();
                                        foreach (var xiangInfo in xiangInfos)
                                        {
                                            result.Add(new JianItemModel(_commandSender, xiangInfo));
                                        }
                                    }
                                    return result;
                                }
                            );
                            items.Add(item);
                        }
                        return items;
                    }
                    return null;
                },
                GetXiangListFunc = () =>
                {
                    // Builds one xiang item for each xiang template that has matching infos,
                    // walking the same Bu or Zhi levels as the xiang count.
                    var result = new List<BuZiCollectCommand.XiangItemModel>();
                    List<UniteMbNodeModel> maxZiList;
                    if (buMbNode.NodeType == MbNodeType.Bu)
                    {
                        //最大子
                        var zis = _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = buMbNode.Id }, m => m.ReturnNodes);
                        maxZiList = zis.Mapping(m => UniteMbNodeModel.FromOfficialMbNode(m)) ?? new List<UniteMbNodeModel>();
                    }
                    else
                    {
                        var ziMbNode = buMbNode;
                        maxZiList = new List<UniteMbNodeModel> { ziMbNode };
                    }
                    foreach (var ziMbNode in maxZiList)
                    {
                        //最大项
                        var maxXiangs = _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = ziMbNode.Id }, m => m.ReturnNodes);
                        foreach (var maxXiangMbNode in maxXiangs)
                        {
                            //最大件
                            var children = _commandSender.SendAndGetResult(new GetNextLevelNodesCommand { NodeId = maxXiangMbNode.Id }, m => m.ReturnNodes);
                            // The infos found here are captured by the item's callbacks below, so
                            // the item's jian count and list reflect this search and are not
                            // queried again.
                            var jianInfos = FindSameMbInfos(collectionWbsNodeId, true, children.Mapping(m => m.Id));
                            // Xiang templates with no matching info produce no item.
                            if (jianInfos?.Count > 0)
                            {
                                var item = new XiangItemModel
                                (
                                     commandSender: this._commandSender,
                                     ziMb: ziMbNode,
                                     xiangMb: UniteMbNodeModel.FromOfficialMbNode(maxXiangMbNode),
                                     getJianAmountFunc: () =>
                                     {
                                         // Returns the count of the search captured when the list
                                         // was built.
                                         return jianInfos?.Count ?? 0;
                                     },
                                     getJianListFunc: () =>
                                     {
                                         var items = new List<JianItemModel>();
                                         foreach (var jianInfo in jianInfos)
                                         {
                                             items.Add(new JianItemModel(_commandSender, jianInfo));
                                         }
                                         return items;
                                     }
                                );
                                result.Add(item);
                            }
                        }
                    }
                    return result;
                },
                PassRateDecimalDigits = assissSettings.AveragePassRateDecimalDigits,
                DecimalPoint = assissSettings.PassRateDecimalPoint
            };
            // The summary work happens in whatever handles this command, which calls the callbacks
            // above.
            _commandSender.Send(cmd);
        }



        /// <summary>
        /// Copies sourceNode under toNode and returns false if the copy was cancelled or aborted,
        /// true if it finished or the user chose Ignore; addedCallAction runs once per created
        /// node.
        /// </summary>
        private bool RecursionCopyNode(Form form, TreeNode sourceNode, TreeNode toNode, XAction addedCallAction, XFunc<bool> checkCancel)
        {
            // The loop exists so Retry can run the whole attempt for this node again from the top.
            while (true)
            {
                try
                {
                    // Cancellation is checked before any command is sent for this node.
                    if (checkCancel())
                    {
                        return false;
                    }
                    var sourceWbs = sourceNode.Tag as WbsModel;
                    long? parentWbsId;
                    // Copying onto the unit project root gives a top-level node with no parent id;
                    // copying onto a WBS node uses its Id.
                    if (toNode.Tag is UnitProjectModel unitProject)
                    {
                        parentWbsId = null;
                    }
                    else if (toNode.Tag is WbsModel wbsNode)
                    {
                        parentWbsId = wbsNode.Id;
                    }
                    else
                    {
                        // This throw is inside the try, so it ends in the abort, retry or ignore
                        // dialog below.
                        throw new InvalidOperationException();
                    }
                    //复制wbs
                    if (sourceWbs.IsFolder)
                    {
                        //文件夹
                        var newWbsNode = _commandSender.SendAndGetResult(new CreateWbsFolderCommand
                        {
                            Name = sourceWbs.Name,
                            UnitProjectId = _currentUnitProject.Id,
                            ParentNodeId = parentWbsId
                        }, m => m.ReturnNode);

                        // Tree edits go through Invoke on the form's thread; the returned tree
                        // node is kept as the target for the folder's children.
                        var parentNode = this.Invoke(() =>
                        {
                            var addedNode = CreateWbsTreeNode(newWbsNode).AddTo(toNode);
                            if (!toNode.IsExpanded)
                            {
                                toNode.Expand();
                            }
                            return addedNode;
                        });
                        // For a folder this runs before its children are copied, so the callback
                        // sees the parent before its contents.
                        addedCallAction();
                        // Children are copied depth-first; the first false from a child stops the
                        // copy and returns false, and nodes already copied stay in place.
                        if (sourceNode.Nodes?.Count > 0)
                        {
                            foreach (TreeNode subNode in sourceNode.Nodes)
                            {
                                // A child's own failure is handled by its own dialog inside this
                                // call; if the user ignores it the child returns true and the next
                                // sibling is copied.
                                var flag = RecursionCopyNode(form, subNode, parentNode, addedCallAction, checkCancel);
                                if (!flag)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    else
                    {
                        //info
                        var info = _commandSender.SendAndGetResult(new GetInfoCommand { InfoId = sourceWbs.InfoId.Value }, m => m.ReturnInfo);
                        // A cancel check comes after each server call, so cancelling stops the
                        // copy before the next request.
                        if (checkCancel())
                        {
                            return false;
                        }
                        if (checkCancel())
                        {
                            return false;
                        }
                        // The info's three cell files (Table, BaoYan and YuanShi) are each read so
                        // the new info starts with the same content.
                        var tableCellData = _commandSender.SendAndGetResult(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = InfoCellFileType.Table }, m => m.ReturnCellData);
                        if (checkCancel())
                        {
                            return false;
                        }
                        var baoyenCellData = _commandSender.SendAndGetResult(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = InfoCellFileType.BaoYan }, m => m.ReturnCellData);
                        if (checkCancel())
                        {
                            return false;
                        }
                        var yuanshiCellData = _commandSender.SendAndGetResult(new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = InfoCellFileType.YuanShi }, m => m.ReturnCellData);
                        if (checkCancel())
                        {
                            return false;
                        }
                        // The copy keeps the template, official flag, serial number, sort number
                        // and title. It is always created in the current unit project under the
                        // chosen parent.
                        var newWbsNode = _commandSender.SendAndGetResult(new CreateWbsInfoCommand
                        {
                            MbNodeId = info.MbNodeId,
                            OfficialMb = info.OfficialMb,
                            SerialNumber = info.SerialNumber,
                            SortNo = info.SortNo,
                            Title = info.Title,
                            UnitProjectId = _currentUnitProject.Id,
                            TableCellData = tableCellData,
                            BaoYanCellData = baoyenCellData,
                            YuanShiCellData = yuanshiCellData,
                            ParentWbsNodeId = parentWbsId
                        }, m => m.ReturnWbs);
                        // An info node is a leaf, so the added tree node is not kept.
                        this.Invoke(() =>
                        {
                            CreateWbsTreeNode(newWbsNode).AddTo(toNode);
                            if (!toNode.IsExpanded)
                            {
                                toNode.Expand();
                            }
                        });
                        addedCallAction();
                    }
                    // Reached only when this node and, for a folder, all of its children were
                    // copied.
                    return true;
                }
                catch (Exception ex)
                {
                    // The dialog names the source node and the exception message, and is shown on
                    // the form's thread.
                    var result = form.Invoke(() => MessageBoxDialog.Show(form, $"复制“{sourceNode.Text}” 出现异常 {ex.Message}", "提示", buttons: MessageBoxButtons.AbortRetryIgnore));
                    switch (result)
                    {
                        case DialogResult.Abort: return false;
                        // Retry goes back to the top of the loop and repeats every step for this
                        // node, including the create command.
                        case DialogResult.Retry: continue;
                        // Ignore leaves the switch; the break after it then leaves the loop.
                        case DialogResult.Ignore: break;
                        // Any result other than the three buttons throws.
                        default: throw new ArgumentOutOfRangeException("selectType");
                    }
                    // Exits the retry loop after Ignore, giving up on this node and, for a folder,
                    // on the children that were not yet copied.
                    break;
                }
            }
            // An ignored node counts as success so the caller goes on with the next sibling.
            return true;
        }
    }
}
