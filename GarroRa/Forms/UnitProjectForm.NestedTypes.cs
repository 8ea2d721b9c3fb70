/*
 * Nested helper types for the unit project form. The item models wrap info records and template
 * nodes as the item types of the collect commands, so a summary report can read part names,
 * capacities, counts and pass rates. The Jian items read each info's cell content lazily and parse
 * it at most once; the Zi and Xiang items get their Jian items from a delegate and average their
 * pass rates. The three link helpers each take the first line of the text returned by
 * GetLinkContent. The remaining classes are id constants, a package/WBS pair, and a WebSocket
 * request model plus a response model that serializes itself to JSON.
 */
using Newtonsoft.Json;
using NPOI.XWPF.UserModel;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using BraroRia.Commands.Jians;
using BraroRia.Jians.JianGD;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianUnity;
using GarroRa.Commands.Mains;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AxCELL50LibU;
using SyroRex.WinForm.Forms;
using NLog;
using NortaNia;
using BraroRia.Commands.Collects;
using PdfiumViewer;
using System.Web;
using AxWMPLib;
using System.Xml.Serialization;
using RefreshDataCommand = GarroRa.Commands.UnitProjects.RefreshDataCommand;
using JianUtils = BraroRia.Jians.JianUnity.JianUtils;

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
        #region 体积耗比报告内相关辅助方法
        // Adapts one InfoModel to the collect command's Jian item. Sort order and serial number
        // come straight from the info. Table name and number come from caller delegates. Capacity,
        // part name and pass rate are parsed from the info's cell content on first use.
        private class JianItemModel : XiangCollectCommand.JianItemModel
        {
            private InfoModel _info;
            /// <summary>
            /// Supplies the raw cell bytes. Only LoadCellDataIfNot calls it, and only once per
            /// instance, so a slow or costly fetch happens at most once.
            /// </summary>
            private XFunc<byte[]> _getCellContent;
            /// <summary>
            /// Both table delegates run again on every call of the returned funcs; their results
            /// are not cached here.
            /// </summary>
            private XFunc<string> _getInfoTableNameFunc;
            private XFunc<string> _getInfoTableNumberFunc;

            /// <summary>
            /// Filled by LoadCellDataIfNot. Each stays null when there is no cell content or the
            /// cell does not hold the value.
            /// </summary>
            private string _capacity;
            private double? _passRate;

            /// <summary>
            /// Stores the arguments without checking them. The cell is not read until one of the
            /// lazy funcs is called.
            /// </summary>
            public JianItemModel(
                InfoModel info,
                XFunc<byte[]> getCellContent,
                XFunc<string> getInfoTableNameFunc,
                XFunc<string> getInfoTableNumberFunc)
            {
                _info = info;
                _getCellContent = getCellContent;
                _getInfoTableNameFunc = getInfoTableNameFunc;
                _getInfoTableNumberFunc = getInfoTableNumberFunc;
            }

            /// <summary>
            /// Reads up to three cell variables in a fixed order and returns the first one that
            /// parses. Each string is trimmed and loses its trailing '%', so "95.5%" becomes 95.5:
            /// a percentage number, not a fraction. A missing variable yields null through the ?.
            /// chain, and TryParse then fails. The method returns null only if none of the three
            /// parses.
            /// </summary>
            private double? GetAveragePassRateOnCell(AxCell cell)
            {
                string str1 = CellUtils.GetCellStringByCellVar(cell, "平均合格率[]")?
                    .Trim()?
                    .TrimEnd('%');
                {
                    // Each attempt sits in its own block so the same local name can be declared
                    // again for the next variable.
                    double result;

                    if (double.TryParse(str1, out result))
                    {
                        return result;
                    }
                }

                string str2 = CellUtils.GetCellStringByCellVar(cell, "平均合格率[位置标记]")?
                    .Trim()?
                    .TrimEnd('%');
                {
                    double result;

                    if (double.TryParse(str2, out result))
                    {
                        return result;
                    }
                }

                string str3 = CellUtils.GetCellStringByCellVar(cell, "平均合格率位置[0]")?
                    .Trim()?
                    .TrimEnd('%');
                {
                    double result;

                    if (double.TryParse(str3, out result))
                    {
                        return result;
                    }
                }

                return null;
            }

            /// <summary>
            /// Scans the cell's link models in order and returns the cell text at the first link
            /// whose Note is "e3". Returns null when no link matches.
            /// </summary>
            private string GetPartName(AxCell cell)
            {
                List<BraroRia.Links.LinkModel> linkModels = BraroRia.Links.LinkUtils.GetCellLinkModels(cell);
                foreach (BraroRia.Links.LinkModel linkModel in linkModels)
                {
                    if (linkModel.Note == "e3")
                    {
                        string partName = CellUtils.GetCellString(cell, linkModel.GetPosition());
                        return partName;
                    }
                }

                return null;
            }

            /// <summary>
            /// Guards the one-time parse. It is shared by the part name, capacity and pass rate
            /// funcs, so whichever runs first does the work for all three.
            /// </summary>
            private bool _cellDataLoaded = false;
            private string _partName;
            private void LoadCellDataIfNot()
            {
                if (_cellDataLoaded)
                {
                    return;
                }

                // The flag is set before any work. A null cell content, or a failure later in this
                // method, is not retried on later calls; the fields keep whatever was set by then.
                _cellDataLoaded = true;

                var cellContent = _getCellContent();
                if (cellContent == null)
                {
                    return;
                }

                // The cell is built from the bytes and released at the end, once all reads from it
                // are done.
                var cell = CellUtils.GetCell(cellContent);

                // The three Jian formats are tried in order and only the first match is used, and
                // only to read the capacity. If none matches, capacity stays null, but part name
                // and pass rate are still read below.
                if (JianUtils.IsJian(cell))
                {
                    Jian jian = JianUtils.GetJian(cell);
                    if (jian.CapacityPosition != null)
                    {
                        _capacity = CellUtils.GetCellString(cell, jian.CapacityPosition);
                    }
                }
                else if (JianTFUtils.IsJian(cell))
                {
                    JianTF jian = JianTFUtils.GetJian(cell);
                    if (jian.CapacityPosition != null)
                    {
                        _capacity = CellUtils.GetCellString(cell, jian.CapacityPosition);
                    }
                }
                else if (JianGDUtils.IsJian(cell))
                {
                    JianGD jian = JianGDUtils.GetJian(cell);
                    if (jian.CapacityPosition != null)
                    {
                        _capacity = CellUtils.GetCellString(cell, jian.CapacityPosition);
                    }
                }

                _partName = GetPartName(cell);
                _passRate = GetAveragePassRateOnCell(cell);

                CellUtils.Release(cell);
            }

            public override int SortNo => _info.SortNo;
            public override int SerialNumber => _info.SerialNumber;
            /// <summary>
            /// Triggers the lazy load. Falls back to the info's Title when no "e3" link was found
            /// or its text is empty.
            /// </summary>
            public override XFunc<string> GetPartNameFunc
            {
                get
                {
                    return () =>
                    {
                        LoadCellDataIfNot();

                        if (string.IsNullOrEmpty(_partName))
                        {
                            return _info.Title;
                        }

                        return _partName;
                    };
                }
            }
            public override XFunc<string> GetFbfxNameFunc
            {
                get
                {
                    return () =>
                    {
                        return _getInfoTableNameFunc();
                    };
                }
            }
            public override XFunc<string> GetFbfxNumberFunc
            {
                get
                {
                    return () =>
                    {
                        return _getInfoTableNumberFunc();
                    };
                }
            }
            /// <summary>
            /// Every item reports this fixed result; it is not derived from the cell.
            /// </summary>
            public override string CheckResult => "合格";
            /// <summary>
            /// Triggers the lazy load and returns the capacity string as it appears in the cell, or
            /// null.
            /// </summary>
            public override XFunc<string> GetCapacityFunc
            {
                get
                {
                    return () =>
                    {
                        LoadCellDataIfNot();

                        return _capacity;
                    };
                }
            }
            /// <summary>
            /// Triggers the lazy load and returns the parsed average pass rate, or null when none
            /// of the cell variables parsed.
            /// </summary>
            public override XFunc<double?> GetPassRateFunc
            {
                get
                {
                    return () =>
                    {
                        LoadCellDataIfNot();

                        return _passRate;
                    };
                }
            }
        }

        // Summary item for a Zi template node. Counts are computed by sending GetChildMbsCommand
        // through the command sender each time a func runs. The pass rate averages the Jian items
        // that the delegate returns for this node.
        private class ZiItemModel : BuZiCollectCommand.ZiItemModel
        {
            private UniteMbNodeModel _ziMbNode;
            private List<InfoModel> _infos;
            private ICommandSender _commandSender;
            /// <summary>
            /// Maps a template node to its Jian items. The pass-rate funcs call it with their own
            /// node on every evaluation.
            /// </summary>
            private XFunc<List<JianItemModel>, UniteMbNodeModel> _getJianListFunc;

            public ZiItemModel(
                ICommandSender commandSender,
                UniteMbNodeModel ziMbNode,
                List<InfoModel> infos,
                XFunc<List<JianItemModel>, UniteMbNodeModel> getJianListFunc)
            {
                _commandSender = commandSender;
                _ziMbNode = ziMbNode;
                _infos = infos;
                _getJianListFunc = getJianListFunc;
            }

            public override XFunc<string> GetFbfxNameFunc
            {
                get
                {
                    return () =>
                    {
                        return _ziMbNode.TableName;
                    };
                }
            }
            /// <summary>
            /// Walks two levels: Zi children filtered to Xiang nodes, then each Xiang's children
            /// filtered to Jian nodes. It adds the number of infos whose MbNodeId equals each Jian
            /// id. Example: one Xiang with two Jian nodes holding 3 and 1 infos gives 4. Each call
            /// sends one command plus one per Xiang node.
            /// </summary>
            public override XFunc<int> GetJianAmountFunc
            {
                get
                {
                    return () =>
                    {
                        int jianCount = 0;
                        List<UniteMbNodeModel> mbNodes = _commandSender.SendAndGetResult<List<UniteMbNodeModel>, GetChildMbsCommand>(
                            new GetChildMbsCommand()
                            {
                                MbNodeId = _ziMbNode.Id,
                                OfficialMb = _ziMbNode.OfficialMb,
                            },
                            m => m.ReturnChildNodes);
                        // A null child list from the command becomes an empty list, so the result
                        // is 0.
                        List<UniteMbNodeModel> xiangMbNodes = mbNodes?.XFindAll(m => m.NodeType == MbNodeType.Xiang) ?? new List<UniteMbNodeModel>();
                        foreach (UniteMbNodeModel xiangMb in xiangMbNodes)
                        {
                            var childMbNodes = _commandSender.SendAndGetResult<List<UniteMbNodeModel>, GetChildMbsCommand>(
                                new GetChildMbsCommand()
                                {
                                    MbNodeId = xiangMb.Id,
                                    OfficialMb = xiangMb.OfficialMb,
                                },
                                m => m.ReturnChildNodes);
                            List<UniteMbNodeModel> jianMbNodes = childMbNodes.XFindAll(m => m.NodeType == MbNodeType.Jian) ?? new List<UniteMbNodeModel>();

                            foreach (UniteMbNodeModel jian in jianMbNodes)
                            {
                                // A null _infos adds 0 for each Jian node.
                                jianCount += _infos?.FindAll(m => m.MbNodeId == jian.Id)?.Count ?? 0;
                            }
                        }

                        return jianCount;
                    };
                }
            }
            /// <summary>
            /// Walks the same two levels but counts Xiang nodes, not infos. A Xiang node adds 1
            /// when at least one of its Jian children has an info. Example: three Xiang nodes, two
            /// of them with infos, gives 2.
            /// </summary>
            public override XFunc<int?> GetXiangAmountFunc
            {
                get
                {
                    return () =>
                    {
                        int jianCount = 0;
                        List<UniteMbNodeModel> mbNodes = _commandSender.SendAndGetResult<List<UniteMbNodeModel>, GetChildMbsCommand>(
                            new GetChildMbsCommand()
                            {
                                MbNodeId = _ziMbNode.Id,
                                OfficialMb = _ziMbNode.OfficialMb,
                            },
                            m => m.ReturnChildNodes);
                        List<UniteMbNodeModel> xiangMbNodes = mbNodes?.XFindAll(m => m.NodeType == MbNodeType.Xiang) ?? new List<UniteMbNodeModel>();
                        foreach (UniteMbNodeModel xiangMb in xiangMbNodes)
                        {
                            var childMbNodes = _commandSender.SendAndGetResult<List<UniteMbNodeModel>, GetChildMbsCommand>(
                                new GetChildMbsCommand()
                                {
                                    MbNodeId = xiangMb.Id,
                                    OfficialMb = xiangMb.OfficialMb,
                                },
                                m => m.ReturnChildNodes);
                            List<UniteMbNodeModel> jianMbNodes = childMbNodes.XFindAll(m => m.NodeType == MbNodeType.Jian) ?? new List<UniteMbNodeModel>();

                            bool hasJianTable = false;
                            foreach (UniteMbNodeModel jian in jianMbNodes)
                            {
                                // Find stops at the first info for this Jian, and break skips the
                                // remaining Jian nodes, because one hit is enough for this Xiang
                                // node.
                                if ((_infos?.Find(m => m.MbNodeId == jian.Id)) != null)
                                {
                                    hasJianTable = true;
                                    break;
                                }
                            }

                            if (hasJianTable)
                            {
                                jianCount += 1;
                            }
                        }

                        return jianCount;
                    };
                }
            }
            /// <summary>
            /// Arithmetic mean of the non-null pass rates of this node's Jian items. Items without
            /// a rate are skipped, not counted as zero. Example: 90, null and 96 give (90+96)/2 =
            /// 93. Returns 0, not null, when no item has a rate. Calling each item's func may
            /// trigger that item's one-time cell parse.
            /// </summary>
            public override XFunc<double?> GetPassRateFunc
            {
                get
                {
                    return () =>
                    {
                        double total = 0;
                        int count = 0;
                        foreach (var jian in _getJianListFunc(_ziMbNode))
                        {
                            var passRate = jian.GetPassRateFunc();
                            if (passRate != null)
                            {
                                total += passRate.Value;
                                count++;
                            }
                        }

                        return count > 0 ? total / count : 0;
                    };
                }
            }
            public override string CheckResult => "合格";
        }

        // Summary item for a Xiang template node. It mirrors the Zi item, with its count taken
        // from the direct children and the parent Zi node's name looked up through a command.
        private class XiangItemModel : BuZiCollectCommand.XiangItemModel
        {
            private UniteMbNodeModel _xiangMb;
            private List<InfoModel> _infos;
            private ICommandSender _commandSender;
            private XFunc<List<JianItemModel>, UniteMbNodeModel> _getJianListFunc;

            public XiangItemModel(
                ICommandSender commandSender,
                UniteMbNodeModel xiangMb,
                List<InfoModel> infos,
                XFunc<List<JianItemModel>, UniteMbNodeModel> getJianListFunc)
            {
                _commandSender = commandSender;
                _xiangMb = xiangMb;
                _infos = infos;
                _getJianListFunc = getJianListFunc;
            }

            /// <summary>
            /// Looks up the parent Zi node through GetUniteMbNodeCommand and returns its table
            /// name. ParentNodeId.Value must be set, or the lambda throws. The result is null when
            /// the command returns no node.
            /// </summary>
            public override XFunc<string> GetZiFbfxNameFunc
            {
                get
                {
                    return () =>
                    {
                        UniteMbNodeModel ziMb = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                            new GetUniteMbNodeCommand()
                            {
                                MbNodeId = _xiangMb.ParentNodeId.Value,
                                OfficialMb = _xiangMb.OfficialMb,
                            },
                            m => m.ReturnInfo);

                        return ziMb?.TableName;
                    };
                }
            }
            public override XFunc<string> GetFbfxNameFunc
            {
                get
                {
                    return () =>
                    {
                        return _xiangMb.TableName;
                    };
                }
            }
            /// <summary>
            /// Counts the infos attached to each direct child of this Xiang node; the children are
            /// not filtered by node type. Example: children holding 2, 0 and 5 infos give 7.
            /// </summary>
            public override XFunc<int> GetJianAmountFunc
            {
                get
                {
                    return () =>
                    {
                        int jianCount = 0;
                        List<UniteMbNodeModel> childMbNodes = _commandSender.SendAndGetResult<List<UniteMbNodeModel>, GetChildMbsCommand>(
                            new GetChildMbsCommand()
                            {
                                MbNodeId = _xiangMb.Id,
                                OfficialMb = _xiangMb.OfficialMb,
                            },
                            m => m.ReturnChildNodes);

                        foreach (UniteMbNodeModel jian in childMbNodes)
                        {
                            jianCount += _infos?.FindAll(m => m.MbNodeId == jian.Id)?.Count ?? 0;
                        }


                        return jianCount;
                    };
                }
            }
            /// <summary>
            /// Same averaging as the Zi item, over the Jian items the delegate returns for this
            /// Xiang node. Returns 0 when no item has a rate.
            /// </summary>
            public override XFunc<double?> GetPassRateFunc
            {
                get
                {
                    return () =>
                    {
                        double total = 0;
                        int count = 0;
                        foreach (var jian in _getJianListFunc(_xiangMb))
                        {
                            var passRate = jian.GetPassRateFunc();
                            if (passRate != null)
                            {
                                total += passRate.Value;
                                count++;
                            }
                        }

                        return count > 0 ? total / count : 0;
                    };
                }
            }
            public override string CheckResult => "合格";
        }
        #endregion

        #region 链接链接内容相关

        // Returns the first non-empty line of the link content. Splitting on both '\r' and '\n'
        // with empty entries removed means "\r\nA\r\nB" gives "A". The result is null when the
        // content is null.
        private string bat(string linkCode)
        {
            string linkContent = GetLinkContent(linkCode);
            string linkId = linkContent?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)?.GetFirstOrDefault();
            return linkId;
        }

        // Returns the text before the first '\n' of the link content. Empty entries are kept here,
        // so the result is an empty string when the content starts with '\n'. It is null when the
        // content is null.
        private string bck(string linkId)
        {
            string linkContent = GetLinkContent(linkId);
            string linkCode = linkContent?.Split('\n')?.GetFirstOrDefault();
            return linkCode;
        }

        // Same steps as bck: the text before the first '\n' of the link content.
        private string bcm(string linkId)
        {
            string linkContent = GetLinkContent(linkId);
            string linkCode = linkContent?.Split('\n')?.GetFirstOrDefault();
            return linkCode;
        }

        // String ids for categories of center info. Each constant's meaning is given by its own
        // summary.
        private class CenterInfoIds
        {
            /// <summary>
            /// 检测报告
            /// </summary>
            public const string Table = "table";
            /// <summary>
            /// 原始记录
            /// </summary>
            public const string YuanShi = "yuanShi";
            /// <summary>
            /// 隐蔽工程检查记录
            /// </summary>
            public const string HiddenEngineering = "hiddenEngineering";
            /// <summary>
            /// 报验申请表
            /// </summary>
            public const string BaoYan = "baoYan";
            /// <summary>
            /// 施工依据性文件
            /// </summary>
            public const string Page = "page";
            /// <summary>
            /// 复核表中的详图
            /// </summary>
            public const string Detail = "detail";
            /// <summary>
            /// 成果附件
            /// </summary>
            public const string ResultAttachment = "resultAttachment";
        }

        // Pairs an info package with its WBS information so the two travel together as one value.
        private class Wbs1InfoPackageModel
        {
            public InfoPackageModel InfoPackage { get; set; }
            public InfoPackageWbsModel WbsInfo { get; set; }
        }
        #endregion

        #region 请求、响应内容类型定义
        /// <summary>
        ///  添加表格请求内容模型
        /// </summary>
        public class AddTableWebSocketRequest
        {
            /// <summary>
            /// 操作类型
            /// </summary>
            public string option { get; set; }

            /// <summary>
            /// 表格id
            /// </summary>
            public long? tableId { get; set; }

            /// <summary>
            /// 单位工程id
            /// </summary>
            public long? unitProjectId { get; set; }

            /// <summary>
            /// 工程id
            /// </summary>
            public long? packageId { get; set; }

            /// <summary>
            /// 表格部分
            /// </summary>
            public List<string> parts { get; set; }

            /// <summary>
            /// 是否填充端头
            /// </summary>
            public bool fillAllProjectInfo { get; set; }

            /// <summary>
            /// 文件夹id
            /// </summary>
            public long? folderId { get; set; }

            /// <summary>
            /// 表格信息
            /// </summary>
            public InfoModel info { get; set; }
        }

        /// <summary>
        /// 响应结果
        /// </summary>
        public class WebSocketResponse
        {
            /// <summary>
            /// 操作类型
            /// </summary>
            public string option { get; set; }

            /// <summary>
            /// 成功
            /// </summary>
            public bool success { get; set; }

            /// <summary>
            /// Free-text outcome supplied by the caller of Success or Failure.
            /// </summary>
            public string message { get; set; }

            /// <summary>
            /// Any payload object; Json.NET serializes it according to its runtime type. Failure
            /// leaves it null.
            /// </summary>
            public object data { get; set; }

            /// <summary>
            /// 成功响应
            /// </summary>
            /// <param name="option"></param>
            /// <param name="message"></param>
            /// <param name="data"></param>
            /// <returns></returns>
            public static string Success(string option, string message, object data = null)
            {
                // Property names are written as declared, since no naming settings are passed.
                // Example: Success("add", "ok") gives
                // {"option":"add","success":true,"message":"ok","data":null}; null values are kept
                // by Json.NET's default settings.
                return JsonConvert.SerializeObject(new WebSocketResponse()
                {
                    option = option,
                    success = true,
                    message = message,
                    data = data,
                });
            }

            /// <summary>
            /// 失败响应
            /// </summary>
            /// <param name="option"></param>
            /// <param name="message"></param>
            /// <returns></returns>
            public static string Failure(string option, string message)
            {
                // data is not set, so the JSON carries "data":null and success false, next to the
                // given option and message.
                return JsonConvert.SerializeObject(new WebSocketResponse()
                {
                    option = option,
                    success = false,
                    message = message,
                });
            }
        }
        #endregion
    }
}
