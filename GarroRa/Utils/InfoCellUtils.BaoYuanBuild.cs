/*
 * Builds and clears the inspection-request (BaoYan) and original-record (YuanShi) cell files for a
 * set of tree nodes, and wires checkbox behaviour into spreadsheet cells. Everything goes through
 * an ICommandSender: info, template and cell data are fetched by command, changed in an AxCell,
 * then saved or removed by command. The bulk operations run inside ProgressTaskForm and report a
 * running "current/total" count. They reach tree nodes only through invokeForm.Invoke, and they
 * hand the last node of the list to a completion callback. One AxCell is reused as scratch space
 * for several loads in a row, so each step reloads the content it needs before reading from the
 * cell.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroRex.WinForm.Forms;
using System.Linq;
using NortaNia;
using AxCELL50LibU;
using BraroRia.Links;
using SyroRex.Utils;
using BraroRia.Formulas;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianUnity;
using SyroRex.Bus;
using SyroRex.Logging;
using SyroRex.Delegates;
using GarroRa.Commands2.Mbs;
using GarroRa.Models;
using NortaNia.Models;
using GarroRa.Commands2.InfoDatas;
using BraroRia.Commands.Common;
using Newtonsoft.Json;
using System.IO;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Forms.Common;
using WelvoZo.Models;
using BraroRia.Commands.Yuans;
using SyroRex.Exceptions;
using GarroRa.Commands.Apis.Axis;
using GarroRa.Commands2.Commons;

namespace GarroRa.Utils
{
    internal partial class InfoCellUtils
    {
        /// <summary>
        /// Returns a handler for checkbox changes, keyed on the cell note. "ck_e1501" fills random
        /// results across the whole table. "ck_e1502" stores the checkbox column as each project's
        /// multi-random setting position. Both act only when the box is checked; unchecking does
        /// nothing. The static JianPcz is reset to "" when the handler is created, so a value left
        /// over from an earlier sheet does not carry into this one.
        /// </summary>
        public static XAction<AxCell, CellPosition> CreateCellCheckboxChangeAction(Form form, ICommandSender _commandSender)
        {
            JianUtils.JianPcz = "";

            return (cell, position) =>
            {
                // Changes to any cell that is not a checkbox are ignored, so other edits pass
                // through without extra work.
                if (CellUtils.GetCellType(cell, position) != CellType.CheckBox)
                    return;

                var linkName = CellUtils.GetCellNote(cell, position);

                if (linkName == "ck_e1501")
                {
                    if (CellUtils.GetCheckStatusInEditing(cell, position))
                    {
                        // On a JianUnity or JianTF sheet, JianPcz is taken from the cell directly
                        // below the checkbox (same sheet and column, row + 1).
                        if (BraroRia.Jians.JianUnity.JianUtils.IsJian(cell) || JianTFUtils.IsJian(cell))
                            JianUtils.JianPcz = CellUtils.GetCellString(cell, new CellPosition { Sheet = position.Sheet, Col = position.Col, Row = position.Row + 1 });

                        var appSetting = _commandSender.SendAndGetResult(new GarroRa.Commands.AppSettings.GetSettingsCommand(), m => m.ReturnSetting);
                        // Picks one fail-number icon from the configured set and passes it to the
                        // fill command as `f`.
                        var f = BizUtils.GetRandomFailNumberIcon(appSetting.FailNumberIcon);
                        // Each range delegate calls Next(start, end + 1) because Random.Next
                        // excludes its upper bound. For example, a start of 85 and an end of 95
                        // gives Next(85, 96), which returns 85 to 95 inclusive. The eighth
                        // argument is true only when the pass-percent start is above zero.
                        _commandSender.Send(new FillRandomCommand(
                            cell,
                            RandomFillingRangeType.All,
                            () => RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1),
                            appSetting.RandomDecimalDigits,
                            appSetting.RandomLess2DecimalDigits,
                            appSetting.AveragePassRateDecimalDigits,
                            null,
                            appSetting.RandomPassPercentStart > 0,
                            appSetting.JianTFCheckRecordFormat,
                            () => RandomUtils.CreateRandom().Next(appSetting.TFPrimaryProjectRandomQualifiedPercentStart, appSetting.TFPrimaryProjectRandomQualifiedPercentEnd + 1),
                            () => RandomUtils.CreateRandom().Next(appSetting.TFCommonProjectRandomQualifiedPercentStart, appSetting.TFCommonProjectRandomQualifiedPercentEnd + 1),
                            null,
                            null,
                            appSetting.JianPrimaryProjectCheckRecordFormatAll,
                            appSetting.JianGeneralProjectCheckRecordFormatAll,
                            appSetting.JianPrimaryProjectCheckResultFormatAll,
                            appSetting.JianGeneralProjectCheckResultFormatAll,
                            appSetting.JianPrimaryProjectCheckRecordFormat,
                            appSetting.JianGeneralProjectCheckRecordFormat,
                            appSetting.JianPrimaryProjectCheckResultFormat,
                            appSetting.JianGeneralProjectCheckResultFormat,
                            appSetting.JianPrimaryProjectUnCheckResult,
                            appSetting.JianGeneralProjectUnCheckResult,
                            f,
                            appSetting.NoPassMultiple)
                        {
                            // The checkbox's own position is handed to the command as the
                            // multiple-judgement position.
                            MultiplePingDingPosition = position
                        });

                        // Runs after the random fill, so it works on the values that were just
                        // written.
                        _commandSender.Send(new UpdatePZHGLCommand(cell, 2));

                        // Recalculates every formula so totals and rates that depend on the filled
                        // cells are up to date before the user sees them.
                        cell.CalculateAll();
                    }
                }
                else if (linkName == "ck_e1502")
                {
                    if (CellUtils.GetCheckStatusInEditing(cell, position))
                    {
                        // Only JianUnity sheets are handled here; a JianTF-only sheet is left
                        // unchanged.
                        if (BraroRia.Jians.JianUnity.JianUtils.IsJian(cell))
                        {
                            var jian = BraroRia.Jians.JianUnity.JianUtils.GetJian(cell);
                            if (jian != null)
                            {
                                // The row comes from the first position that exists:
                                // TotalPosition, then CheckAmountPosition, then
                                // MinCheckAmountPosition. For example, a checkbox in column 7 and
                                // a project with no total row but a check-amount row of 12 gives
                                // (sheet, 7, 12).
                                foreach (var p in jian.Projects)
                                    p.MultiRandomSettingPosition = new CellPosition { Sheet = position.Sheet, Col = position.Col, Row = p.TotalPosition?.Row ?? p.CheckAmountPosition?.Row ?? p.MinCheckAmountPosition.Row };

                                // Writes the changed project settings back into the cell; without
                                // this the new positions would be lost.
                                BraroRia.Jians.JianUnity.JianUtils.SaveJian(cell, jian);
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Looks up the inspection date for an info. It first reads the date from the Table file.
        /// Only if that yields no date does it try the BaoYan file. Both loads go into one
        /// temporary cell, which is released before the method returns. The result is null when
        /// neither file exists or neither holds a date.
        /// </summary>
        public static DateTime? GetBaoYanDate(ICommandSender commandSender, long infoId)
        {
            DateTime? result = null;

            var cell = CellUtils.GetCell();
            var cellData = commandSender.SendAndGetResult(new GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand()
            {
                InfoId = infoId,
                CellFileType = InfoCellFileType.Table
            }, m => m.ReturnCellData);
            if (cellData != null)
            {
                CellUtils.SetContent(cell, cellData);
                result = LinkUtils.GetBaoYanDate(cell);
            }

            // Falls back to the BaoYan file only when the Table file was missing or had no date in
            // it.
            if (!result.HasValue)
            {
                var cellData2 = commandSender.SendAndGetResult(new GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand()
                {
                    InfoId = infoId,
                    CellFileType = InfoCellFileType.BaoYan
                }, m => m.ReturnCellData);
                if (cellData2 != null)
                {
                    CellUtils.SetContent(cell, cellData2);
                    result = LinkUtils.GetBaoYanDate(cell);
                }
            }

            CellUtils.Release(cell);

            return result;
        }

        #region 辅助方法

        /// <summary>
        /// Loads the info's Table file into the cell the caller passes in, replacing whatever it
        /// held, and reads the date from it. Returns null when there is no Table content. Callers
        /// must reload the cell afterwards before using its previous content.
        /// </summary>
        private static DateTime? GetPrimaryDate(ICommandSender _commandSender, InfoModel info, AxCell cell)
        {
            var cellContent = _commandSender.SendAndGetResult(new GetInfoCellDataCommand
            {
                InfoId = info.Id,
                CellFileType = InfoCellFileType.Table
            }, m => m.ReturnCellData);
            if (cellContent != null)
            {
                CellUtils.SetContent(cell, cellContent);
                return LinkUtils.GetDate(cell);
            }

            return null;
        }

        #endregion

        /// <summary>
        /// 生成WBS 工点下的报验单
        /// </summary>
        public static void CreateBaoForWbs(Form invokeForm, ICommandSender commandSender, ILogFactory logFactory,
            long unitProjectId, List<TreeNode> nodes, Action<TreeNode> buildedCallback, IUnitProjectSettingAccess unitProjectSettingAccess)
        {
            // An empty list also throws ArgumentNullException, not only a null one.
            if (!(nodes?.Count > 0))
                throw new ArgumentNullException(nameof(nodes));
            var firstNode = nodes.FirstOrDefault();
            // The first node's Tag must be a WbsModel whose InfoId has a value; otherwise the cast
            // or .Value throws.
            Models.Wbs.WbsModel wbs = (Models.Wbs.WbsModel)firstNode.Tag;
            var primaryInfo = commandSender.SendAndGetResult(new GarroRa.Commands2.InfoDatas.GetInfoCommand()
            {
                InfoId = wbs.InfoId.Value
            }, m => m.ReturnInfo);
            // The template node and the title come from the first node's info, and they are used
            // for every node in the batch.
            var mbNode = commandSender.SendAndGetResult(new GarroRa.Commands2.Mbs.GetUniteMbNodeCommand()
            {
                MbNodeId = primaryInfo.MbNodeId,
                OfficialMb = primaryInfo.OfficialMb
            }, m => m.ReturnInfo);
            // Each node's info is fetched by its own WBS InfoId when the builder asks for it.
            CreateBao(invokeForm, commandSender, logFactory, nodes, node =>
            {
                Models.Wbs.WbsModel nodeWbs = (Models.Wbs.WbsModel)node.Tag;
                var info = commandSender.SendAndGetResult(new GarroRa.Commands2.InfoDatas.GetInfoCommand()
                {
                    InfoId = nodeWbs.InfoId.Value
                }, m => m.ReturnInfo);
                return info;
            }, buildedCallback, unitProjectSettingAccess, mbNode, primaryInfo.Title, null);
        }

        /// <summary>
        /// Same as the WBS version, except each node's Tag is already the InfoModel. The template
        /// node and title come from the first node.
        /// </summary>
        public static void CreateBao(Form invokeForm, ICommandSender commandSender, ILogFactory logFactory,
            List<TreeNode> nodes, Action<TreeNode> buildedCallback, IUnitProjectSettingAccess unitProjectSettingAccess)
        {
            if (!(nodes?.Count > 0))
                throw new ArgumentNullException(nameof(nodes));
            var firstNode = nodes.FirstOrDefault();
            var firstInfo = (InfoModel)firstNode.Tag;
            var mbNode = commandSender.SendAndGetResult(new GarroRa.Commands2.Mbs.GetUniteMbNodeCommand()
            {
                MbNodeId = firstInfo.MbNodeId,
                OfficialMb = firstInfo.OfficialMb
            }, m => m.ReturnInfo);
            // primaryDate is never assigned, so the builder always receives null for it from this
            // path.
            DateTime? primaryDate = null;
            CreateBao(invokeForm, commandSender, logFactory, nodes, node => (InfoModel)node.Tag,
                buildedCallback, unitProjectSettingAccess, mbNode, firstInfo.Title, primaryDate);
        }

        /// <summary>
        /// Removes the BaoYan file of each node that has one, inside a progress task. Nodes without
        /// a BaoYan file are only counted. The callback gets the last node in the list whether or
        /// not that node was cleared.
        /// </summary>
        public static void ClearBao(Form invokeForm,
            ICommandSender commandSender,
            ILogFactory logFactory,
            List<TreeNode> nodes,
            XFunc<InfoModel, TreeNode> getNodeInfoFunc,
            Action<TreeNode> clearedCallback)
        {
            if (!(nodes?.Count > 0))
                throw new ArgumentNullException(nameof(nodes));
            ProgressTaskForm.Start(
                "清除报验单",
                true,
                (progressReport, checkCancel, form2) =>
                {
                    // Reports -1 before any work begins; the same call opens the other progress
                    // loops in this class.
                    progressReport(-1, "");
                    int current = 0;
                    int total = nodes.Count;
                    foreach (var node in nodes)
                    {
                        InfoModel info = getNodeInfoFunc(node);

                        if (info.BaoYanCellFileId.HasValue)
                        {
                            commandSender.Send(new RemoveInfoCellDataCommand
                            {
                                InfoId = info.Id,
                                CellFileType = InfoCellFileType.BaoYan
                            });
                            // Control.Invoke runs the EnsureVisible call on the thread that owns
                            // the form, which is where the tree nodes belong.
                            invokeForm.Invoke((Action)(() =>
                            {
                                node.EnsureVisible();
                            }));
                        }

                        current++;
                        progressReport(NumberUtils.GetPercentage(current, total),
                            $"{current}/{total}");
                    }

                    // Runs after the loop finishes; nodes is known to be non-empty here, so the
                    // index is valid.
                    clearedCallback?.Invoke(nodes[nodes.Count - 1]);
                    progressReport(100, "");
                }
                , null, null, null,
                logFactory?.Create("ClearBao"), 500);
        }

        /// <summary>
        /// Runs the original-record build inside a progress task. The task body is the private
        /// overload below, which receives the progress and cancel delegates. The completion
        /// callback is empty.
        /// </summary>
        public static void CreateYuan(Form invokeForm,
            ICommandSender _commandSender,
            ILogFactory _logFactory,
            XFunc<string, string> GetLinkContent,
            long _unitProjectId,
            List<TreeNode> nodes,
            XFunc<InfoModel, TreeNode> getNodeInfoFunc,
            Action<TreeNode> eachNodeBuildedCallback)
        {
            if (!(nodes?.Count > 0))
                throw new ArgumentNullException(nameof(nodes));
            ProgressTaskForm.Start(
                "生成原始记录",
                true,
                (progressReport, checkCancel, form2) =>
                {
                    CreateYuan(invokeForm, _commandSender, _logFactory, GetLinkContent, _unitProjectId, nodes, getNodeInfoFunc, eachNodeBuildedCallback, progressReport, checkCancel);
                }
                , taskForm =>
                {
                }
                , null, null,
                _logFactory?.Create("CreateYuan"), 500);
        }

        /// <summary>
        /// 生成原始记录：选择原始记录表后，为每个检验批项按其表格生成原始记录并保存
        /// </summary>
        private static void CreateYuan(Form invokeForm,
            ICommandSender _commandSender,
            ILogFactory _logFactory,
            XFunc<string, string> GetLinkContent,
            long _unitProjectId,
            List<TreeNode> nodes,
            XFunc<InfoModel, TreeNode> getNodeInfoFunc,
            Action<TreeNode> eachNodeBuildedCallback,
            XAction<int, string> progressReport,
            XFunc<bool> checkCancel)
        {
            // Reports -1 before the first command is sent.
            progressReport.Invoke(-1, null);

            //读取第一项的表格，获取容量类型
            var firstInfo = getNodeInfoFunc.Invoke(nodes[0]);
            // The first node's Table file supplies the capacity types offered in the selection
            // dialog, so the method stops with BizException if that file is missing.
            var firstCellContent = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
            {
                InfoId = firstInfo.Id,
                CellFileType = InfoCellFileType.Table
            }, m => m.ReturnCellData);
            if (firstCellContent == null)
            {
                throw new BizException("表格内容找不到");
            }
            List<string> capacityTypes;
            var firstCell = CellUtils.GetCell(firstCellContent);
            try
            {
                var jian = BraroRia.Jians.JianUnity.JianUtils.GetJian(firstCell);
                // Both settings are read. JianUnity is used when present, JianTF otherwise, and if
                // neither is set the method throws.
                var jianTF = JianTFUtils.GetJian(firstCell);
                if (jian == null && jianTF == null)
                {
                    throw new BizException("表格的检验批设置为空");
                }
                var partAndUnits = jian != null ? jian.PartAndUnits : jianTF.PartAndUnits;
                // Only keys whose value is non-null become capacity types. Null PartAndUnits gives
                // a null list, which reaches the dialog as a null array.
                capacityTypes = partAndUnits?.Where(m => m.Value != null).Select(m => m.Key).ToList();
            }
            finally
            {
                // Releases the temporary cell even when one of the throws above fires.
                CellUtils.Release(firstCell);
            }

            //选择原始记录信息
            var baoYanDate = GetBaoYanDate(_commandSender, firstInfo.Id);
            var yuanTables = _commandSender.SendAndGetResult(new GetDbDataCommand(), m => m.ReturnData).YuanShiTables;
            var appSetting = _commandSender.SendAndGetResult(new GarroRa.Commands.AppSettings.GetSettingsCommand(), m => m.ReturnSetting);
            // The dialog is built and shown on invokeForm's thread. Its result is returned only
            // when the user confirms with OK; any other outcome gives null.
            var selectResult = SyroRex.Extensions.FormExtensions.Invoke(invokeForm, () =>
            {
                using (var f = new SelectOriginalRecordInfoForm(_logFactory, yuanTables.Select(m => new SelectTableModel()
                {
                    Id = m.Title,
                    IsFolder = false,
                    ParentId = null,
                    Title = m.Title,
                    GetCellFunc = () => _commandSender.SendAndGetResult(new GetMbCellDataCommand()
                    {
                        CellInfoId = m.CellInfoId
                    }, m2 => m2.ReturnCellData)
                }).ToList(), capacityTypes?.ToArray(), appSetting.AutoFillRandom, appSetting.OriginalRecordNumberCellSplited, appSetting.OriginalRecordSameProjectOutputMode, baoYanDate, appSetting.OriginalRecordTable, () =>
                {
                    // 轴线管理直接通过命令保存到单位工程
                    return new GarroRa.Forms.Common.AxesManageForm4CloudEdition(() =>
                    {
                        var axes = _commandSender.SendAndGetResult(new GetAxesCommand()
                        {
                            UnitProjectId = _unitProjectId
                        }, m => m.ReturnAxisModelList);
                        return axes?.Select(axis => new GarroRa.Forms.Common.AxesManageForm4CloudEdition.AxisModel4CloudEdition()
                        {
                            AxisId = axis.Id,
                            AxisName = axis.Name,
                            AxisItems = axis.AxisItems
                        }).ToList();
                    }, arg => _commandSender.Send(new DeleteAxisCommand()
                    {
                        AxisId = arg.AxisId
                    }), arg =>
                    {
                        arg.ReturnAxisId = _commandSender.SendAndGetResult(new AddAxisCommand()
                        {
                            UnitProjectId = _unitProjectId,
                            AxisName = arg.AxisName
                        }, m => m.ReturnId);
                    }, arg => _commandSender.Send(new UpdateAxisItemsCommand()
                    {
                        AxisId = arg.AxisId,
                        AxisItemNames = arg.AxisItemNames
                    }));
                }))
                {
                    f.StartPosition = FormStartPosition.CenterParent;
                    return f.ShowDialog(invokeForm) == DialogResult.OK ? f.ReturnResult : null;
                }
            });
            // On cancel, nothing is saved and no node is touched.
            if (selectResult == null)
            {
                return;
            }

            //保存设置
            _commandSender.Send(new GarroRa.Commands.AppSettings.SaveSettingsCommand()
            {
                OriginalRecordTable = selectResult.TableName,
                OriginalRecordNumberCellSplited = selectResult.NumberCellSplited,
                OriginalRecordSameProjectOutputMode = selectResult.SameProjectOutputMode
            });

            //处理原始记录表格：填充链接与报验日期
            var originalRecordCell = CellUtils.GetCell(selectResult.CellContent);
            // Each link is filled with the first non-empty line of its content. Splitting "A\r\nB"
            // on '\r' and '\n' with RemoveEmptyEntries gives ["A", "B"], so "A" is used. Null
            // content gives null.
            _commandSender.Send(new FillLinkDefaultContentCommand()
            {
                Cell = originalRecordCell,
                AllFill = true,
                GetLinkFirstValueFunc = linkCode => GetLinkContent(linkCode)?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)?.FirstOrDefault()
            });
            if (selectResult.FillDateTime.HasValue)
            {
                _commandSender.Send(new FillBaoYanDateTimeCommand()
                {
                    Cell = originalRecordCell,
                    DateTime = selectResult.FillDateTime.Value
                });
            }
            // Takes a snapshot of the prepared template before the loop starts. From here the cell
            // is reused as scratch space for every node, so the snapshot is passed as
            // YuanCellContent each time.
            var originalRecordData = CellUtils.GetContent(originalRecordCell);

            //处理检验批
            var totalCount = nodes.Count;
            var handledCount = 0;
            foreach (var node in nodes)
            {
                // On cancel, the loop stops, but the cell is still released and the callback still
                // receives the last node.
                if (checkCancel.Invoke())
                {
                    break;
                }

                var nodeInfo = getNodeInfoFunc.Invoke(node);
                var mb = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                {
                    MbNodeId = nodeInfo.MbNodeId,
                    OfficialMb = nodeInfo.OfficialMb
                }, m => m.ReturnInfo);
                // 只有检验批生成原始记录
                if (mb?.NodeType != MbNodeType.Jian)
                {
                    continue;
                }
                var mbCellContent = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                {
                    InfoId = nodeInfo.Id,
                    CellFileType = InfoCellFileType.Table
                }, m => m.ReturnCellData);

                var capaCityName = string.Empty;
                // Loads the node's Table file into the scratch cell so its capacity can be read
                // before BuildYuan replaces the content.
                CellUtils.SetContent(originalRecordCell, mbCellContent);
                var jian = BraroRia.Jians.JianUnity.JianUtils.GetJian(originalRecordCell);
                if (jian != null)
                {
                    // The capacity name comes from JianUnity's CapacityPosition when present, with
                    // JianTF as the fallback; otherwise it stays empty.
                    capaCityName = CellUtils.GetCellString(originalRecordCell, jian.CapacityPosition);
                }
                else
                {
                    var jianTF = JianTFUtils.GetJian(originalRecordCell);
                    if (jianTF != null)
                    {
                        capaCityName = CellUtils.GetCellString(originalRecordCell, jianTF.CapacityPosition);
                    }
                }

                // Builds the node's original record from the template snapshot, the node's Table
                // content and the settings. When YuanCheckSituationUseDefaultValue is on, fixed
                // default texts replace the configured check-situation values.
                var yuanCellData = _commandSender.SendAndGetResult(new BuildYuanCommand()
                {
                    Cell = originalRecordCell,
                    ProjectInfoName = nodeInfo.Title,
                    ProjectInfoSerialNumber = nodeInfo.SerialNumber,
                    ProjectInfoCellContent = mbCellContent,
                    AutoFillRandom = selectResult.Random,
                    Less2RandomDecimalDigits = appSetting.RandomLess2DecimalDigits,
                    RandomDecimalDigits = appSetting.RandomDecimalDigits,
                    JianPrimaryCheckRecordFormat = appSetting.JianPrimaryProjectCheckRecordFormat,
                    JianGeneralCheckRecordFormat = appSetting.JianGeneralProjectCheckRecordFormat,
                    JianPrimaryCheckRecordFormatAll = appSetting.JianPrimaryProjectCheckRecordFormatAll,
                    JianGeneralCheckRecordFormatAll = appSetting.JianGeneralProjectCheckRecordFormatAll,
                    JianTFCheckRecordFormatContent = appSetting.JianTFCheckRecordFormat,
                    GetProjectInfoFbfxBuZiName = () => _commandSender.SendAndGetResult(new GetFbfxNameCommand()
                    {
                        MbNodeId = mb.Id,
                        OfficialMb = mb.OfficialMb
                    }, m => m.ReturnName),
                    GetProjectInfoFbfxName = () => mb.TableName,
                    GetProjectInfoFbfxNumber = () => mb.TableNumber,
                    CapacityAndPartes = selectResult.CapacityAndPartNames,
                    YuanName = selectResult.TableName,
                    YuanCellContent = originalRecordData,
                    PrimaryProjectCheckSituation = appSetting.YuanCheckSituationUseDefaultValue ? "符合要求" : appSetting.YuanPrimaryProjectCheckSituation,
                    GeneralProjectCheckSituation = appSetting.YuanCheckSituationUseDefaultValue ? "合格" : appSetting.YuanGeneralProjectCheckSituation,
                    SameProjectOutputMode = selectResult.SameProjectOutputMode,
                    SplitCell = selectResult.NumberCellSplited,
                    AutoFillTableNumber = appSetting.AutoFillTableNumber
                }, m => m.ReturnCellContent);
                // The built record becomes the cell's content; the part, capacity and font steps
                // below edit it before it is saved.
                CellUtils.SetContent(originalRecordCell, yuanCellData);
                _commandSender.Send(new FillPartNameCommand()
                {
                    Cell = originalRecordCell,
                    PartName = nodeInfo.Title
                });
                if (!string.IsNullOrEmpty(capaCityName))
                {
                    // Runs only when a capacity was found, so a blank capacity never overwrites
                    // what BuildYuan produced.
                    _commandSender.Send(new FillCapacityCommand()
                    {
                        Cell = originalRecordCell,
                        Capacity = capaCityName
                    });
                }
                // Runs when either font setting is non-empty.
                if (!string.IsNullOrEmpty(appSetting.TableFont) || !string.IsNullOrEmpty(appSetting.UserFont))
                {
                    BizUtils.UpdateCellFont(originalRecordCell, appSetting.TableFont, appSetting.UserFont);
                }

                //保存到原始记录
                _commandSender.Send(new GarroRa.Commands.InfoChangedCells.SaveFileDataCommand()
                {
                    InfoId = nodeInfo.Id,
                    FileData = CellUtils.GetContent(originalRecordCell),
                    CellFileType = InfoCellFileType.YuanShi
                });

                // 已有原始记录时，按主表日期更新原始记录的报验日期
                if (nodeInfo.YuanShiCellFileId != null)
                {
                    // Overwrites the scratch cell with the Table content. The YuanShi file is
                    // reloaded below before it is edited.
                    var primaryDate = GetPrimaryDate(_commandSender, nodeInfo, originalRecordCell);
                    var yuanShiCellData = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                    {
                        InfoId = nodeInfo.Id,
                        CellFileType = InfoCellFileType.YuanShi
                    }, m => m.ReturnCellData);
                    if (primaryDate != null && yuanShiCellData != null)
                    {
                        CellUtils.SetContent(originalRecordCell, yuanShiCellData);
                        var fillAmount = _commandSender.SendAndGetResult(new FillBaoYanDateTimeCommand()
                        {
                            Cell = originalRecordCell,
                            DateTime = primaryDate
                        }, m => m.ReturnFillAmount);
                        // The record is saved again only if at least one date cell was filled,
                        // which avoids writing an unchanged file.
                        if (fillAmount > 0)
                        {
                            _commandSender.Send(new GarroRa.Commands.InfoChangedCells.SaveFileDataCommand()
                            {
                                InfoId = nodeInfo.Id,
                                FileData = CellUtils.GetContent(originalRecordCell),
                                CellFileType = InfoCellFileType.YuanShi
                            });
                        }
                    }
                }

                invokeForm.Invoke((Action)(() => node.EnsureVisible()));
                handledCount++;
                progressReport.Invoke(NumberUtils.GetPercentage(handledCount, totalCount), $"{handledCount}/{totalCount}");
            }
            // Released once, after the loop, because the same cell served every node.
            CellUtils.Release(originalRecordCell);

            // Receives the last node of the list even if that node was skipped or the loop was
            // cancelled.
            eachNodeBuildedCallback?.Invoke(nodes[nodes.Count - 1]);
        }

        /// <summary>
        /// Removes the YuanShi file of each node that has one, inside a progress task. Nodes
        /// without one are only counted, and the callback gets the last node in the list.
        /// </summary>
        public static void ClearYuan(Form invokeForm,
            ICommandSender _commandSender,
            ILogFactory _logFactory,
            List<TreeNode> nodes,
            XFunc<InfoModel, TreeNode> getNodeInfoFunc,
            Action<TreeNode> clearedCallback)
        {
            if (!(nodes?.Count > 0))
                throw new ArgumentNullException(nameof(nodes));
            // Sent before the progress task starts, so it runs ahead of any removal.
            _commandSender.Send(new SaveCellIfOpenCommand());
            ProgressTaskForm.Start(
                "清除原始记录",
                true,
                (progressReport, checkCancel, form2) =>
                {
                    progressReport(-1, "");
                    int current = 0;
                    int total = nodes.Count;
                    foreach (var node in nodes)
                    {
                        InfoModel info = getNodeInfoFunc(node);

                        if (info.YuanShiCellFileId.HasValue)
                        {
                            _commandSender.Send(new RemoveInfoCellDataCommand
                            {
                                InfoId = info.Id,
                                CellFileType = InfoCellFileType.YuanShi
                            });

                            // Control.Invoke runs the EnsureVisible call on the form's thread.
                            invokeForm.Invoke((Action)(() =>
                            {
                                node.EnsureVisible();
                            }));
                        }

                        current++;
                        progressReport(NumberUtils.GetPercentage(current, total),
                            $"{current}/{total}");
                    }

                    // The list is non-empty, so this index always exists.
                    clearedCallback?.Invoke(nodes[nodes.Count - 1]);
                    progressReport(100, "");
                }
                , null, null, null,
                _logFactory?.Create("ClearYuan"), 500);
        }

        /// <summary>
        /// Fills the cell's link defaults. Each link's first value is looked up through
        /// LinkFirstValueStorage for the unit project and link name, and fillAll is passed straight
        /// through as AllFill.
        /// </summary>
        public static void CellFillDefaultInfo(ICommandSender _commandSender, long unitProjectId, AxCell cell, bool fillAll)
        {

            _commandSender.Send(new FillLinkDefaultContentCommand
            {
                Cell = cell,
                AllFill = fillAll,
                GetLinkFirstValueFunc = linkName =>
                {
                    return LinkFirstValueStorage.GetFileName(_commandSender, unitProjectId, linkName);
                }
            });
        }
    }
}
