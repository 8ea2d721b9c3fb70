/*
 * Builds and sends one BuZiCollectCommand for a Bu or Zhi node, handing it the target cell, two
 * pass-rate decimal settings and four callbacks instead of precomputed data. The two Amount
 * callbacks walk the node's children through GetChildMbsCommand. They count Zhi or Xiang nodes
 * that are in the GetMbIdsCommand id list and have a listed Jian below them. The two List
 * callbacks wrap Zhi or Xiang nodes in item models whose Jian builder gathers each Jian node's
 * info records, folder contents first, and attaches loaders for their table cell data. All
 * callbacks share the node, the settings and the id list fetched before sending.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxCELL50LibU;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using BraroRia.Commands.Collects;
using GarroRa.Models;

namespace GarroRa.Forms
{
    public partial class UnitProjectForm : Form
    {
        // 补章节数据收集
        private void CollectionBuZi(AxCell cell, UniteMbNodeModel mbNode)
        {
            // Only Bu and Zhi nodes are collected here; any other type is treated as a programming
            // error and stops before anything is sent.
            if (mbNode.NodeType != MbNodeType.Bu && mbNode.NodeType != MbNodeType.Zhi)
                throw new InvalidProgramException();

            // Settings are read up front only for the two decimal-format values assigned at the
            // end of the initializer.
            var b = _commandSender.SendAndGetResult(new Commands.AppSettings.GetSettingsCommand(),
                m => m.ReturnSetting);

            #region 章

            // The id list is fetched once and captured by every callback below, which test node
            // membership against it with XAny.
            var mbs = _commandSender.SendAndGetResult(new Commands.Mbs.GetMbIdsCommand(), m => m.ReturnNodes);

            // 章
            var c = new BuZiCollectCommand()
            {
                Cell = cell,
                GetZiAmountFunc = () =>
                {
                    // Counts Zhi-level entries for a Bu node; for a Zhi node the branch is skipped
                    // and the result is 0.
                    var zhangs = 0;
                    if (mbNode.NodeType == MbNodeType.Bu)
                    {
                        // A null child list makes the ?. chains below yield null, so the Count
                        // checks fail and the counter stays 0.
                        var buChildMbNodes = _commandSender.SendAndGetResult(
                            new Commands.Mbs.GetChildMbsCommand() { MbNodeId = mbNode.Id, OfficialMb = mbNode.OfficialMb },
                            m => m.ReturnChildNodes);
                        var bu_zhiNodes = buChildMbNodes?.XFindAll(m => m.NodeType == MbNodeType.Zhi);
                        // If the Bu has Zhi children, each listed Zhi is counted when some listed
                        // Jian lies beneath it. Only when it has no Zhi children are its direct
                        // Xiang children counted instead, so the two rules never mix for one Bu.
                        if (bu_zhiNodes?.Count > 0)
                        {
                            foreach (var zi in bu_zhiNodes)
                            {
                                // A Zhi is considered only when its own Id is in the id list.
                                if (mbs.XAny(m => m == zi.Id))
                                {
                                    // Reset for each Zhi, so zhangs rises at most once per Zhi
                                    // however many listed Jian nodes lie below it.
                                    var isExistJian = false;
                                    var zhang_shiNodes = _commandSender.SendAndGetResult(
                                        new Commands.Mbs.GetChildMbsCommand() { MbNodeId = zi.Id, OfficialMb = mbNode.OfficialMb },
                                        m => m.ReturnChildNodes);
                                    if (zhang_shiNodes?.Count > 0)
                                    {
                                        foreach (var xiang in zhang_shiNodes)
                                        {
                                            // A listed Jian directly under the Zhi settles this
                                            // Zhi at once.
                                            if (xiang.NodeType == MbNodeType.Jian && mbs.XAny(m => m == xiang.Id))
                                            {
                                                isExistJian = true;
                                                break;
                                            }
                                            // Otherwise this child is searched one level deeper
                                            // for a listed Jian. For example, Zhi > Xiang > Jian
                                            // with only the Zhi and Jian ids in the list still
                                            // counts the Zhi, because the middle node is not
                                            // checked against the list.
                                            var shiChildNodes = _commandSender.SendAndGetResult(
                                                new Commands.Mbs.GetChildMbsCommand() { MbNodeId = xiang.Id, OfficialMb = mbNode.OfficialMb },
                                                m => m.ReturnChildNodes);
                                            if (shiChildNodes?.Count > 0)
                                            {
                                                foreach (var jian in shiChildNodes)
                                                {
                                                    if (jian.NodeType == MbNodeType.Jian)
                                                    {
                                                        if (mbs.XAny(m => m == jian.Id))
                                                        {
                                                            isExistJian = true;
                                                            // This break leaves only the inner loop; the
                                                            // remaining children of the Zhi are still scanned,
                                                            // but the flag is already set, so the count is the
                                                            // same.
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (isExistJian)
                                        zhangs++;
                                }
                            }
                            return zhangs;
                        }
                        else
                        {
                            //变更  增加下级为项的补丁
                            var bu_xiangtNodes = buChildMbNodes?.XFindAll(m => m.NodeType == MbNodeType.Xiang);
                            // A Bu without Zhi children counts each listed Xiang child that
                            // IsExistJian accepts.
                            if (bu_xiangtNodes?.Count > 0)
                            {
                                foreach (var xiang in bu_xiangtNodes)
                                {
                                    if (mbs.XAny(m => m == xiang.Id))
                                    {
                                        if (IsExistJian(xiang, mbNode, mbs))
                                            zhangs++;
                                    }
                                }
                                return zhangs;
                            }
                        }
                    }
                    // Reached for a Zhi node, or when a Bu has neither Zhi nor Xiang children,
                    // giving 0.
                    return zhangs;
                },

                GetXiangAmountFunc = () =>
                {
                    // Counts listed Xiang nodes that IsExistJian accepts; which Xiang nodes are
                    // examined depends on the node type and, for a Bu, on whether it has Zhi
                    // children.
                    var shis = 0;
                    // For a Zhi node only its direct Xiang children are examined.
                    if (mbNode.NodeType == MbNodeType.Zhi)
                    {

                        var buChildNodes = _commandSender.SendAndGetResult(new Commands.Mbs.GetChildMbsCommand() { MbNodeId = mbNode.Id, OfficialMb = mbNode.OfficialMb }, m => m.ReturnChildNodes);
                        var childShiNode = buChildNodes?.XFindAll(m => m.NodeType == MbNodeType.Xiang);
                        if (childShiNode?.Count > 0)
                        {
                            foreach (var xiang in childShiNode)
                            {
                                if (mbs.XAny(m => m == xiang.Id))
                                {
                                    // IsExistJian is always given the collected node, not the
                                    // Xiang's own parent, as its second argument.
                                    if (IsExistJian(xiang, mbNode, mbs))
                                        shis++;
                                }
                            }
                        }
                        return shis;
                    }

                    // For a Bu with Zhi children, Xiang nodes are taken from under each Zhi, and
                    // the Zhi itself is not tested against the id list, unlike in GetZiAmountFunc.
                    var shisChildMbNodes = _commandSender.SendAndGetResult(new Commands.Mbs.GetChildMbsCommand() { MbNodeId = mbNode.Id, OfficialMb = mbNode.OfficialMb }, m => m.ReturnChildNodes);
                    var childZhangNode = shisChildMbNodes?.XFindAll(m => m.NodeType == MbNodeType.Zhi);

                    if (childZhangNode?.Count > 0)
                    {
                        foreach (var zhang in childZhangNode)
                        {
                            // Children of each Zhi are requested with that Zhi's own OfficialMb,
                            // while the other child queries in this callback use the collected
                            // node's OfficialMb.
                            var zhang_shiNodes = _commandSender.SendAndGetResult(new Commands.Mbs.GetChildMbsCommand() { MbNodeId = zhang.Id, OfficialMb = zhang.OfficialMb }, m => m.ReturnChildNodes);
                            var shiChildNode = zhang_shiNodes?.XFindAll(m => m.NodeType == MbNodeType.Xiang);
                            if (shiChildNode?.Count > 0)
                            {
                                foreach (var xiang in shiChildNode)
                                {
                                    if (mbs.XAny(m => m == xiang.Id))
                                    {
                                        if (IsExistJian(xiang, mbNode, mbs))
                                            shis++;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A Bu without Zhi children falls back to its direct Xiang children, the
                        // same rule as the Zhi branch. For example, three Xiang children, two
                        // listed and one of those accepted by IsExistJian, give 1.
                        var buNodes = _commandSender.SendAndGetResult(
                            new Commands.Mbs.GetChildMbsCommand() {MbNodeId = mbNode.Id, OfficialMb = mbNode.OfficialMb},
                            m => m.ReturnChildNodes);
                        var zhang = buNodes?.XFindAll(m => m.NodeType == MbNodeType.Xiang);
                        if (zhang?.Count > 0)
                        {
                            foreach (var xiang in zhang)
                            {
                                if (mbs.XAny(m => m == xiang.Id))
                                {
                                    if (IsExistJian(xiang, mbNode, mbs))
                                        shis++;
                                }
                            }
                        }
                    }
                    return shis;
                },
                GetZiListFunc = () =>
                {
                    // Stays null for a Zhi node; a Bu node always gets a list, empty when it has
                    // no Zhi children.
                    List<BuZiCollectCommand.ZiItemModel> unitZiNames = null;

                    if (mbNode.NodeType == MbNodeType.Bu)
                    {
                        unitZiNames = new List<BuZiCollectCommand.ZiItemModel>();
                        var zhiChildItems = _commandSender.SendAndGetResult(
                            new Commands.Mbs.GetChildMbsCommand() { MbNodeId = mbNode.Id, OfficialMb = mbNode.OfficialMb },
                            m => m.ReturnChildNodes)?.XFindAll(m => m.NodeType == MbNodeType.Zhi);

                        // Infos and folders for _unitProject are loaded only when there is at
                        // least one Zhi to wrap, and are shared by every ZiItemModel built below.
                        if (zhiChildItems?.Count > 0)
                        {
                            // 读取信息信息
                            var unitProjectInfos = _commandSender.SendAndGetResult(new Commands2.InfoDatas.GetOrLoadInfosCommand() { UnitProjectId = _unitProject.Id }, m => m.ReturnInfos);
                            // 读取文件夹
                            var unitProjectFolders = _commandSender.SendAndGetResult(new Commands2.InfoDatas.GetOrLoadFoldersCommand() { UnitProjectId = _unitProject.Id }, m => m.ReturnFolders);

                            // Every Zhi child is wrapped whether or not its Id is in the id list,
                            // unlike in the counting callbacks.
                            foreach (var zhi in zhiChildItems) // 章
                            {
                                // The ZiItemModel receives a function from a Zhi node to its Jian
                                // item models rather than a ready list.
                                unitZiNames.Add(new ZiItemModel(_commandSender, zhi, unitProjectInfos, zi =>
                                {
                                    var jianModels = new List<JianItemModel>();
                                    // Only Xiang children of the Zhi are followed; a null child
                                    // list becomes empty, so the loop does nothing.
                                    var childItems = _commandSender.SendAndGetResult(
                                        new Commands.Mbs.GetChildMbsCommand() { MbNodeId = zi.Id, OfficialMb = zi.OfficialMb },
                                        m => m.ReturnChildNodes)?.XFindAll(m => m.NodeType == MbNodeType.Xiang) ?? new List<UniteMbNodeModel>();

                                    foreach (var item in childItems) // 节
                                    {
                                        // Every child of each Xiang is treated as a Jian node
                                        // here, with no type or id-list filter.
                                        var jianMbNodes = _commandSender.SendAndGetResult(
                                                new Commands.Mbs.GetChildMbsCommand() { MbNodeId = item.Id, OfficialMb = item.OfficialMb },
                                                m => m.ReturnChildNodes) ?? new List<UniteMbNodeModel>();

                                        foreach (var jianMbNode in jianMbNodes)
                                        {
                                            // Infos are gathered per Jian in a fixed order:
                                            // folders by SortNo, each folder's infos by SortNo,
                                            // then the infos with no FolderId by SortNo. For
                                            // example, folders A(1) and B(2) plus a loose info L
                                            // give A's infos, then B's, then L.
                                            var infos = new List<InfoModel>();
                                            // 清单文件夹
                                            var folders = unitProjectFolders.XFindAll(m => m.MbNodeId == jianMbNode.Id)?.OrderByAsc(m => m.SortNo) ?? new List<FolderModel>();
                                            foreach (var jianFolder in folders) // 节里的文件夹
                                            {
                                                var v = unitProjectInfos?.XFindAll(m => m.MbNodeId == jianMbNode.Id && jianFolder.Id == m.FolderId)
                                                    .OrderByAsc(m => m.SortNo);
                                                foreach (var info in v)
                                                {
                                                    infos.Add(info);
                                                }
                                            }
                                            // 清单下的文件
                                            var q = unitProjectInfos?.XFindAll(m => m.MbNodeId == jianMbNode.Id && !m.FolderId.HasValue)
                                                .OrderByAsc(m => m.SortNo);
                                            foreach (var info in q)
                                            {
                                                infos.Add(info);
                                            }
                                            foreach (var jianInfo in infos) // 每个信息点
                                            {
                                                // Each info becomes one JianItemModel. The foreach
                                                // variables jianInfo and jianMbNode are fresh on
                                                // each iteration, so each lambda reads its own
                                                // info's cell data and its own Jian node's TableName
                                                // and TableNumber.
                                                jianModels.Add(new JianItemModel(jianInfo,
                                                    () =>
                                                    {
                                                        // Cell data is requested through the command sender
                                                        // each time this loader is invoked, always with the
                                                        // Table file type.
                                                        return _commandSender.SendAndGetResult(
                                                            new Commands2.InfoDatas.GetInfoCellDataCommand
                                                            {
                                                                InfoId = jianInfo.Id,
                                                                CellFileType = InfoCellFileType.Table,
                                                            }, m => m.ReturnCellData);
                                                    }, () => jianMbNode.TableName, () => 
                                                    jianMbNode.TableNumber));
                                            }
                                        }
                                    }
                                    // The result is flat: all Jian models of all Xiang nodes under
                                    // this Zhi, in child order.
                                    return jianModels;
                                }));
                            }
                        }
                    }

                    return unitZiNames;
                },
                GetXiangListFunc = () =>
                {
                    List<BuZiCollectCommand.XiangItemModel> unitShiZiNames = null;

                    List<UniteMbNodeModel> ids;
                    // The Xiang nodes to list come from GetWithTableXiangByZhi or
                    // GetWithTableXiangByBu by node type; because the method admits only Bu and
                    // Zhi, the else branch handles Bu.
                    if (mbNode.NodeType == MbNodeType.Zhi)
                    {
                        ids = GetWithTableXiangByZhi(mbNode);
                    }
                    else
                    {
                        ids = GetWithTableXiangByBu(mbNode);
                    }

                    // 读取信息信息
                    var unitProjectInfos = _commandSender.SendAndGetResult(new Commands2.InfoDatas.GetOrLoadInfosCommand() { UnitProjectId = _unitProject.Id }, m => m.ReturnInfos);
                    // 读取文件夹
                    var unitProjectFolders = _commandSender.SendAndGetResult(new Commands2.InfoDatas.GetOrLoadFoldersCommand() { UnitProjectId = _unitProject.Id }, m => m.ReturnFolders);

                    // Each Xiang node maps to one XiangItemModel. Its Jian builder matches the one
                    // in GetZiListFunc, except that it starts from the Xiang's own children.
                    // Unlike GetZiListFunc, infos and folders are loaded here even when there are
                    // no Xiang nodes to map.
                    var itemModels = ids.Mapping<UniteMbNodeModel, BuZiCollectCommand.XiangItemModel>(model => new XiangItemModel(_commandSender, model, unitProjectInfos,
                        xiang =>
                        {
                            var jianModels = new List<JianItemModel>();
                            var jianMbNodes = _commandSender.SendAndGetResult(
                                    new Commands.Mbs.GetChildMbsCommand() { MbNodeId = xiang.Id, OfficialMb = xiang.OfficialMb },
                                    m => m.ReturnChildNodes) ?? new List<UniteMbNodeModel>();

                            // Every child of the Xiang is treated as a Jian node, with no type or
                            // id-list filter.
                            foreach (var jianMbNode in jianMbNodes)
                            {
                                var infos = new List<InfoModel>();
                                // 清单文件夹
                                var folders = unitProjectFolders.XFindAll(m => m.MbNodeId == jianMbNode.Id)?.OrderByAsc(m => m.SortNo) ?? new List<FolderModel>();
                                foreach (var jianFolder in folders) // 节里的文件夹
                                {
                                    var v = unitProjectInfos?.XFindAll(m => m.MbNodeId == jianMbNode.Id && jianFolder.Id == m.FolderId)
                                        .OrderByAsc(m => m.SortNo);
                                    foreach (var info in v)
                                    {
                                        infos.Add(info);
                                    }
                                }
                                // 清单下的文件
                                var q = unitProjectInfos?.XFindAll(m => m.MbNodeId == jianMbNode.Id && !m.FolderId.HasValue)
                                    .OrderByAsc(m => m.SortNo);
                                foreach (var info in q)
                                {
                                    infos.Add(info);
                                }
                                // Infos are already ordered as folder contents by folder SortNo,
                                // then loose infos, so the Jian models keep that order.
                                foreach (var jianInfo in infos) // 每个信息点
                                {
                                    jianModels.Add(new JianItemModel(jianInfo,() =>
                                    {
                                        return _commandSender.SendAndGetResult(
                                            new Commands2.InfoDatas.GetInfoCellDataCommand
                                            {
                                                InfoId = jianInfo.Id,
                                                CellFileType = InfoCellFileType.Table
                                            }, m => m.ReturnCellData);
                                    }, () => jianMbNode.TableName, () => jianMbNode.TableNumber));
                                }
                            }
                            return jianModels;
                        }));
                    unitShiZiNames = itemModels;
                    return unitShiZiNames;
                },
                PassRateDecimalDigits = b.AveragePassRateDecimalDigits,
                DecimalPoint = b.PassRateDecimalPoint
            };

            // Sending is the only step that hands over the cell and callbacks; none of the
            // callbacks above has been invoked at this point.
            _commandSender.Send(c);

            #endregion
        }
    }
}
