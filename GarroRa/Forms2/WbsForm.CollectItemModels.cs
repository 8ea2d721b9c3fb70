/*
 * Nested models inside WbsForm that turn project info records and template nodes into the item
 * models consumed by XiangCollectCommand and BuZiCollectCommand. JianItemModel wraps one InfoModel
 * and fetches its table cell data through the command sender only when a part name, capacity or
 * pass rate is first requested, then keeps those values. ZiItemModel and XiangItemModel describe
 * higher-level groups: counts come from delegates passed in by the caller, and pass rates are
 * averaged over the JianItemModel list their delegate returns. All values are exposed as
 * delegates, so no command is sent until the collector invokes one.
 */
using AxCELL50LibU;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Delegates;
using BraroRia.Commands.Collects;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianUnity;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using NYCCPApp.Properties;
using System.Collections.Generic;
using System.Windows.Forms;
using GarroRa.Commands2.WbsForms;
using AxWMPLib;
using System.Web;
using CreateInfoCommand = GarroRa.Commands2.WbsForms.CreateInfoCommand;

namespace GarroRa.Forms2
{
    public partial class WbsForm : Form
        , ICommandHandler<ShowCurrentNodePropertyEditCommand>
        , ICommandHandler<CreateInfoCommand>
        , ICommandHandler<ShowBuildBaoYanCommand>
        , ICommandHandler<ShowBuildYuanShiCommand>
        , ICommandHandler<ShowBuildCollectionCommand>
        , ICommandHandler<GetQrCodeContentCommand>
        , ICommandHandler<ShowWbsSelectorCommand>
        , ICommandHandler<ShowUnitProjectSelectCommand>
        , ICommandHandler<PrintCommand>
        , ICommandHandler<OpenUnitProjectInfoCommand>
        , ICommandHandler<ReplacePrimaryTableCellContentCommand>
        , IEventHandler<ChangeUnitProjectEvent>
        , IEventHandler<UpdateInfoStateEvent>
    {
        private partial class JianItemModel : XiangCollectCommand.JianItemModel
        {
            /// <summary>
            /// Only the InfoModel is stored eagerly; the three lambdas capture the command sender
            /// and info so that each command runs only when its delegate is invoked.
            /// </summary>
            public JianItemModel(ICommandSender commandSender, InfoModel info)
            {
                _info = info;
                // Requests the info's Table cell file; a null result is handled in
                // LoadCellDataIfNot by leaving every loaded value at its default.
                _getCellContent = () =>
                {
                    return commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                    {
                        InfoId = info.Id,
                        CellFileType = InfoCellFileType.Table
                    }, m => m.ReturnCellData);
                };
                // Each invocation sends a fresh GetUniteMbNodeCommand with nothing cached, and the
                // null-conditional yields a null name when no template node is returned. The
                // table-number lambda below works the same way.
                _getInfoTableNameFunc = () =>
                {
                    return commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                    {
                        OfficialMb = info.OfficialMb,
                        MbNodeId = info.MbNodeId
                    }, m => m.ReturnInfo)?.TableName;
                };
                _getInfoTableNumberFunc = () =>
                {
                    return commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                    {
                        OfficialMb = info.OfficialMb,
                        MbNodeId = info.MbNodeId
                    }, m => m.ReturnInfo)?.TableNumber;
                };
            }

            /// <summary>
            /// Shared by the part-name, capacity and pass-rate getters, so whichever is called
            /// first pays for a single fetch and parse and the others reuse the stored fields.
            /// </summary>
            private void LoadCellDataIfNot()
            {
                if (_cellDataLoaded)
                {
                    return;
                }
                // The flag is set before the fetch, so a null result or an exception later in this
                // method is never retried: later calls return at once with whatever fields were
                // already set.
                _cellDataLoaded = true;
                var data = _getCellContent();
                if (data == null)
                {
                    return;
                }
                AxCell cell = CellUtils.GetCell(data);
                // The two layouts are tested in order, and a cell matching the first is never
                // tested against the second. If neither matches, or no CapacityPosition is
                // defined, capacity keeps its default.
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
                // Part name and pass rate are read for every non-null cell, whichever layout it
                // matched.
                _partName = GetPartName(cell);

                _passRate = GetAveragePassRateOnCell(cell);

                // Called only after every read from the cell is finished, because nothing below
                // uses the cell again.
                CellUtils.Release(cell);
            }

            public override int SortNo
            {
                get
                {
                    return _info.SortNo;
                }
            }
            public override int SerialNumber
            {
                get
                {
                    return _info.SerialNumber;
                }
            }
            public override XFunc<string> GetPartNameFunc
            {
                get
                {
                    return () =>
                    {
                        LoadCellDataIfNot();
                        // An empty or missing part name from the cell falls back to the info's
                        // title, so this delegate returns null only when the title is null too.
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
                        // Each call to the name or number delegate sends a new command instead of
                        // reusing an earlier result.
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
            public override string CheckResult
            {
                get
                {
                    // The same fixed string is returned whatever the loaded data contains; the Zi
                    // and Xiang models below do the same.
                    return "合格";
                }
            }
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
            /// Returns whatever GetAveragePassRateOnCell produced during the single load, which may
            /// be null; the group averages skip null values.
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

        /// <summary>
        /// Group model whose template node supplies only the name. Counts are passed straight
        /// through from the caller's delegates, and the pass rate is derived from the Jian list
        /// delegate.
        /// </summary>
        private class ZiItemModel : BuZiCollectCommand.ZiItemModel
        {
            private UniteMbNodeModel _ziMbNode;
            private ICommandSender _commandSender;
            private XFunc<List<JianItemModel>> _getJianListFunc;
            private XFunc<int> _getJianAmountFunc;
            private XFunc<int?> _getXiangAmountFunc;

            public ZiItemModel(ICommandSender commandSender, UniteMbNodeModel ziMbNode, XFunc<int> getJianAmountFunc, XFunc<int?> getXiangAmountFunc, XFunc<List<JianItemModel>> getJianListFunc)
            {
                _commandSender = commandSender;
                _ziMbNode = ziMbNode;
                _getJianListFunc = getJianListFunc;
                _getJianAmountFunc = getJianAmountFunc;
                _getXiangAmountFunc = getXiangAmountFunc;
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
            /// The delegate instance given to the constructor is returned unchanged, so whoever
            /// built it decides how and when the count is computed.
            /// </summary>
            public override XFunc<int> GetJianAmountFunc
            {
                get
                {
                    return _getJianAmountFunc;
                }
            }
            public override XFunc<int?> GetXiangAmountFunc
            {
                get
                {
                    return _getXiangAmountFunc;
                }
            }
            public override XFunc<double?> GetPassRateFunc
            {
                get
                {
                    return GetAveragePassRate;
                }
            }
            public override string CheckResult
            {
                get
                {
                    return "合格";
                }
            }

            /// <summary>
            /// Re-reads the Jian list and every item's rate on each call, which may trigger the
            /// one-time cell load of any item not yet loaded. Example: rates 90, null, 80 give (90
            /// + 80) / 2 = 85.
            /// </summary>
            private double? GetAveragePassRate()
            {
                double sum = 0;
                int count = 0;
                foreach (var m in _getJianListFunc())
                {
                    var v = m.GetPassRateFunc();
                    if (v != null)
                    {
                        sum += v.Value;
                        count++;
                    }
                }
                // An empty list, or one whose rates are all null, yields 0 rather than null.
                return count > 0 ? sum / count : 0;
            }
        }

        /// <summary>
        /// Same averaging scheme as ZiItemModel, but it carries both its own template node and its
        /// parent Zi node, and has no Xiang count.
        /// </summary>
        private class XiangItemModel : BuZiCollectCommand.XiangItemModel
        {
            private UniteMbNodeModel _ziMb;
            private UniteMbNodeModel _xiangMb;
            private XFunc<int> _getJianAmountFunc;
            private ICommandSender _commandSender;
            private XFunc<List<JianItemModel>> _getJianListFunc;

            public XiangItemModel(ICommandSender commandSender, UniteMbNodeModel ziMb, UniteMbNodeModel xiangMb, XFunc<int> getJianAmountFunc, XFunc<List<JianItemModel>> getJianListFunc)
            {
                _commandSender = commandSender;
                _ziMb = ziMb;
                _xiangMb = xiangMb;
                _getJianAmountFunc = getJianAmountFunc;
                _getJianListFunc = getJianListFunc;
            }

            public override XFunc<string> GetZiFbfxNameFunc
            {
                get
                {
                    return () =>
                    {
                        // The Zi node may be null here, and the name then comes back null instead
                        // of throwing.
                        return _ziMb?.TableName;
                    };
                }
            }
            public override XFunc<string> GetFbfxNameFunc
            {
                get
                {
                    return () =>
                    {
                        // Unlike the Zi node above, the Xiang node is dereferenced directly, so it
                        // must be non-null when this delegate runs.
                        return _xiangMb.TableName;
                    };
                }
            }
            public override XFunc<int> GetJianAmountFunc
            {
                get
                {
                    return _getJianAmountFunc;
                }
            }
            public override XFunc<double?> GetPassRateFunc
            {
                get
                {
                    return GetAveragePassRate;
                }
            }
            public override string CheckResult
            {
                get
                {
                    return "合格";
                }
            }

            private double? GetAveragePassRate()
            {
                double sum = 0;
                int count = 0;
                foreach (var m in _getJianListFunc())
                {
                    var v = m.GetPassRateFunc();
                    if (v != null)
                    {
                        sum += v.Value;
                        count++;
                    }
                }
                // As in ZiItemModel, a list with no non-null rates averages to 0, not null.
                return count > 0 ? sum / count : 0;
            }
        }
    }
}
