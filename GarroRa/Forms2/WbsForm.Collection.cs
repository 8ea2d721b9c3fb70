/*
 * Builds the summary table for a WBS tree node in the open unit project. Collection loads the
 * node's info record and template node, then loads the table cell data. It fills default and
 * primary-table info into the cell, then runs CollectionXiang for Xiang templates and
 * CollectionBuZi for other types, saves the cell bytes back and invokes the callback. The finder
 * helpers walk the unit project's WBS list by parent id, in SortNo then Id order, to find infos
 * whose template node id and official flag match. All data access goes through _commandSender, and
 * the WBS lookups use _currentUnitProject.Id, so a unit project must be open.
 */
using AxCELL50LibU;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using BraroRia.Commands.Collects;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.WbsForms;
using GarroRa.Events2.Projects;
using GarroRa.Events2.InfoDatas;
using GarroRa.Forms;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using GarroRa.Utils;
using SyroRex.Bus;
using SyroRex.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using IRow = NPOI.SS.UserModel.IRow;
using String = System.String;
using CreateInfoCommand = GarroRa.Commands2.WbsForms.CreateInfoCommand;

namespace GarroRa.Forms2
{
    public partial class WbsForm : Form,
        SyroRex.Bus.ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        SyroRex.Bus.ICommandHandler<CreateInfoCommand>,
        SyroRex.Bus.ICommandHandler<ShowBuildBaoYanCommand>,
        SyroRex.Bus.ICommandHandler<ShowBuildYuanShiCommand>,
        SyroRex.Bus.ICommandHandler<ShowBuildCollectionCommand>,
        SyroRex.Bus.ICommandHandler<GetQrCodeContentCommand>,
        SyroRex.Bus.ICommandHandler<ShowWbsSelectorCommand>,
        SyroRex.Bus.ICommandHandler<ShowUnitProjectSelectCommand>,
        SyroRex.Bus.ICommandHandler<PrintCommand>,
        SyroRex.Bus.ICommandHandler<OpenUnitProjectInfoCommand>,
        SyroRex.Bus.ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        SyroRex.Bus.IEventHandler<ChangeUnitProjectEvent>,
        SyroRex.Bus.IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// Only a missing unit project throws. A null node, a non-WbsModel tag, a node without
        /// InfoId or a non-static-table template returns silently without saving or calling back.
        /// </summary>
        private void Collection(TreeNode node, Action<TreeNode> buildedCallback)
        {
            if (_currentUnitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            if (node == null || !(node.Tag is WbsModel))
            {
                return;
            }

            WbsModel wbsNode = node.Tag as WbsModel;
            if (!wbsNode.InfoId.HasValue)
            {
                return;
            }

            InfoModel info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                new GetInfoCommand { InfoId = wbsNode.InfoId.Value },
                m => m.ReturnInfo);

            var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb },
                m => m.ReturnInfo);

            // A missing template node reaches IsStaticTable as a null type, so that helper decides
            // whether to skip; only static tables go on to be filled and saved.
            if (!MbNodeUtils.IsStaticTable(mbNode?.NodeType))
            {
                return;
            }

            byte[] cellData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = InfoCellFileType.Table },
                m => m.ReturnCellData);

            // The cell object is created from the stored bytes and must be released at the end of
            // this method once its content has been read back.
            AxCell cell = NortaNia.CellUtils.GetCell(cellData);

            // Default info is filled into the cell before the primary-table command writes project
            // and template info into the same cell.
            CellFillDefaultInfo(cell, true);

            // The name, number and sub-item name are passed as delegates, so the sub-item name
            // lookup is only sent if the command invokes it.
            _commandSender.Send(new BraroRia.Commands.Common.FillInfoForCreatePrimaryTableCommand
            {
                Cell = cell,
                PartName = null,
                GetProjectInfoFbfxName = () => mbNode.TableName,
                GetProjectInfoFbfxNumber = () => mbNode.TableNumber,
                GetProjectInfoFbfxBuZiName = () => _commandSender.SendAndGetResult<string, GetFbfxNameCommand>(
                    new GetFbfxNameCommand { MbNodeId = mbNode.Id, OfficialMb = mbNode.OfficialMb },
                    m => m.ReturnName),
            });

            // Xiang templates gather their child Jian tables; every other static-table type goes
            // to CollectionBuZi.
            if (mbNode.NodeType == MbNodeType.Xiang)
            {
                CollectionXiang(cell, wbsNode);
            }
            else
            {
                CollectionBuZi(cell, wbsNode);
            }

            // The content is read out before Release, because the cell cannot be used afterwards;
            // the save sends only the byte array.
            cellData = NortaNia.CellUtils.GetContent(cell);
            NortaNia.CellUtils.Release(cell);
            _commandSender.Send(new SaveFileDataCommand
            {
                InfoId = info.Id,
                FileData = cellData,
                CellFileType = InfoCellFileType.Table
            });
            // The callback runs only after the save command has been sent and may be null.
            buildedCallback?.Invoke(node);
        }

        /// <summary>
        /// 查找与指定分项相同的表
        /// </summary>
        private List<InfoModel> FindSameMbInfos(long? parentWbsNodeId, bool officialMb, List<long> mbNodeIds)
        {
            // A null or empty id list returns null rather than an empty list.
            if (!(mbNodeIds?.Count > 0))
            {
                return null;
            }

            // Each matching WBS node is turned into its info by a separate GetInfoCommand, in the
            // order the recursive search found them.
            return FindSameMbInfoWbsNodes(parentWbsNodeId, officialMb, mbNodeIds).Mapping(
                m => _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                    new GetInfoCommand { InfoId = m.InfoId.Value },
                    m2 => m2.ReturnInfo));
        }

        /// <summary>
        /// 查找与指定分项相同的表
        /// </summary>
        private List<WbsModel> FindSameMbInfoWbsNodes(long? parentWbsNodeId, bool officialMb, List<long> mbNodeIds)
        {
            if (!(mbNodeIds?.Count > 0))
            {
                return null;
            }

            // The full WBS list of the current unit project is fetched once here and handed to the
            // recursion, which filters it by parent id at each level.
            List<WbsModel> wbsNodes = _commandSender.SendAndGetResult<List<WbsModel>, GetOrLoadWbsCommand>(
                new GetOrLoadWbsCommand { UnitProjectId = _currentUnitProject.Id }, m => m.ReturnList);

            List<WbsModel> result = RecursionFindSameMbInfoWbsNodes(wbsNodes, parentWbsNodeId, officialMb, mbNodeIds);
            return result;
        }

        /// <summary>
        /// 递归查找与指定分项相同的表
        /// </summary>
        private List<WbsModel> RecursionFindSameMbInfoWbsNodes(List<WbsModel> source, long? parentWbsNodeId, bool officialMb, List<long> mbNodeIds)
        {
            List<WbsModel> result = new List<WbsModel>();
            // Equals also matches a null parent id, so passing null searches the root level.
            // Siblings are visited by SortNo, with ties broken by Id.
            var nodes = source
                .XFindAll(m => Equals(m.ParentId, parentWbsNodeId))
                .OrderBy(m => m.SortNo, true, m => m.Id, true);

            foreach (var item in nodes)
            {
                if (!item.IsFolder)
                {
                    var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                        new GetInfoCommand { InfoId = item.InfoId.Value },
                        m => m.ReturnInfo);

                    // Leaf nodes whose info cannot be loaded are skipped instead of failing the
                    // search.
                    if (info != null)
                    {
                        // Both the official flag and the template id must match. For example, with
                        // officialMb true and ids {5, 7}, an official info on template 7 is kept,
                        // while a non-official one on template 7 is skipped.
                        if (info.OfficialMb == officialMb && mbNodeIds.Contains(info.MbNodeId))
                        {
                            result.Add(item);
                        }
                    }
                }
                else
                {
                    // Folders are searched depth-first, so matches inside a folder appear at the
                    // folder's position in the sibling order.
                    var items = RecursionFindSameMbInfoWbsNodes(source, item.Id, officialMb, mbNodeIds);
                    if (items.Count > 0)
                    {
                        result.AddRange(items);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 查找第一个官方样表
        /// </summary>
        private InfoModel FindFirstOfficialMbInfo(long? parentNodeId, long officialMbId)
        {
            // Only the direct children of parentNodeId are checked, without descending into
            // folders. The first official leaf in SortNo/Id order whose template id equals
            // officialMbId is returned, or null if none matches.
            List<WbsModel> wbsNodes = _commandSender.SendAndGetResult<List<WbsModel>, GetOrLoadWbsCommand>(
                new GetOrLoadWbsCommand { UnitProjectId = _currentUnitProject.Id }, m => m.ReturnList);

            var nodes = wbsNodes
                .XFindAll(m => Equals(m.ParentId, parentNodeId))
                .OrderBy(m => m.SortNo, true, m => m.Id, true);

            foreach (var item in nodes)
            {
                if (!item.IsFolder)
                {
                    var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                        new GetInfoCommand { InfoId = item.InfoId.Value },
                        m => m.ReturnInfo);

                    if (info.OfficialMb && info.MbNodeId == officialMbId)
                    {
                        return info;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 向下整编
        /// </summary>
        private void CollectionXiang(AxCell cell, WbsModel xianWbsNode)
        {
            // The Xiang node's own info must be official, because its template node is then looked
            // up with OfficialMb fixed to true.
            InfoModel xianInfo = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                new GetInfoCommand { InfoId = xianWbsNode.InfoId.Value }, m => m.ReturnInfo);

            if (!xianInfo.OfficialMb)
            {
                throw new SyroRex.Exceptions.BizException("非官方分项");
            }

            UniteMbNodeModel xiangMbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                new GetUniteMbNodeCommand { OfficialMb = true, MbNodeId = xianInfo.MbNodeId }, m => m.ReturnInfo);

            // The Jian tables to collect are searched under the Xiang node's parent, including
            // nested folders, so sibling branches of that parent are covered.
            long? collectionNodeId = xianWbsNode.ParentId;

            // The settings supply the pass-rate decimal digits and decimal point that the collect
            // command uses when it formats averages.
            var setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(
            new GetSettingsCommand(), m => m.ReturnSetting);

            var xiangCollectCommand = new XiangCollectCommand
            {
                Cell = cell,
                GetFbfxNameFunc = (() => xiangMbNode.TableName),
                GetFbfxNumberFunc = (() => xiangMbNode.TableNumber),
                GetFbfxBuZiNameFunc = (() => _commandSender.SendAndGetResult<string, GetFbfxNameCommand>(
                    new GetFbfxNameCommand { MbNodeId = xiangMbNode.Id, OfficialMb = xiangMbNode.OfficialMb },
                    m => m.ReturnName)),
                GetJianListFunc = () =>
                {
                    // This list is only built when the collect command calls GetJianListFunc, so
                    // the lookups happen during Send.
                    List<XiangCollectCommand.JianItemModel> result = new List<XiangCollectCommand.JianItemModel>();
                    var nodes = _commandSender.SendAndGetResult<List<MbNodeModel>, GetNextLevelNodesCommand>(
                        new GetNextLevelNodesCommand { NodeId = xiangMbNode.Id }, m => m.ReturnNodes);
                    // Only next-level template nodes of type Jian count. Other child types under
                    // the Xiang template are ignored.
                    var jianNodes = nodes.XFindAll(m => m.NodeType == MbNodeType.Jian);
                    // With no Jian templates, an empty list is returned, so FindSameMbInfos is
                    // never called with an empty id list.
                    if (!(jianNodes?.Count > 0))
                    {
                        return result;
                    }

                    // For example, if the Xiang template has Jian children 11 and 12, every
                    // official info on template 11 or 12 under the parent folder is collected, in
                    // tree order.
                    List<InfoModel> infos = FindSameMbInfos(collectionNodeId, true, jianNodes.Mapping(m => m.Id));
                    foreach (var info in infos)
                    {
                        result.Add(new JianItemModel(_commandSender, info));
                    }


                    return result;
                },
                PassRateDecimalDigits = setting.AveragePassRateDecimalDigits,
                DecimalPoint = setting.PassRateDecimalPoint,
            };
            // Sending the command runs the collection against the same cell, and Collection then
            // saves that cell.
            _commandSender.Send(xiangCollectCommand);
        }
    }
}
