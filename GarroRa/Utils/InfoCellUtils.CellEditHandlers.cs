/*
 * Handlers for edits to a spreadsheet-style cell, each in the partial InfoCellUtils class. Each
 * handler checks the cell's link note or position and returns true when it takes over the edit, or
 * false when the cell is not its concern. A handler takes over by showing a modal dialog, a date
 * picker, a capacity editor or a work-name form, or by sending commands through the ICommandSender
 * bus. Several handlers fetch the template node of the InfoModel with GetUniteMbNodeCommand to get
 * table names and numbers for those dialogs. SetCellDefaultContent fills empty linked cells from
 * the unit-project settings.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using BraroRia.BaoYan;
using BraroRia.Commands.Common;
using BraroRia.Commands.Jians;
using BraroRia.Commands.JianGDs;
using BraroRia.Commands.Links;
using BraroRia.Jians.JianGD;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianUnity;
using BraroRia.Links;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.Mbs;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarroRa.Utils
{
    /// <summary>
    /// 单元格相关功能
    /// </summary>
    partial class InfoCellUtils
    {
        #region 处理单元格上的资料编号

        /// <summary>
        /// 处理单元格上的资料编号 - 资料提取资料编号
        /// </summary>
        /// <param name="form">窗体</param>
        /// <param name="unitProjectSettingAccess">指定单位工程信息的接口</param>
        /// <param name="_commandSender">命令总线</param>
        /// <param name="info">信息模型</param>
        /// <param name="cell">单元格</param>
        /// <param name="position">单元格位置</param>
        /// <param name="varContent">变量表格内容</param>
        /// <param name="log">日志对象</param>
        /// <returns></returns>
        private static bool HandlerCellForInfoNumber(Form form, IUnitProjectSettingAccess unitProjectSettingAccess, ICommandSender _commandSender, InfoModel info, AxCell cell, CellPosition position, LinkModel varContent, ILog log = null)
        {
            // Both values are null when unitProjectSettingAccess is null, and they reach the
            // dialogs as they are.
            var unitCode = unitProjectSettingAccess?.GetItem(_yunNanCodeLink);
            var unitProject = unitProjectSettingAccess?.GetItem(_yunNanProjectLink);
            // Pads the sort number to three digits, so SortNo 7 gives "007" and 1234 stays "1234".
            var sortNo = info.SortNo.ToString("D3");

            // Looks up the template node of this info record; fbCode below is null when no node
            // comes back.
            var fromMbData = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb }, m => m.ReturnInfo);
            var fbCode = fromMbData?.TableNumber;

            Form dialog;
            // Built once before the switch and passed only to the dialogs whose constructors take
            // it.
            var fillMaterialFunc = CreateYunNanMaterialInfoAction(_commandSender, unitProjectSettingAccess);
            // varContent must be non-null here, because Note is read without a null check; the
            // comparison is exact and case-sensitive.
            switch (varContent.Note)
            {
                case "e70402": //北京市房建
                    dialog = new WelvoZo.Forms.NumberSelectors.BeiJingFangJian.ShiNumberDialog(cell, position, sortNo);
                    break;
                case "e70502": //北京市政
                    dialog = new WelvoZo.Forms.NumberSelectors.BeiJingShiZheng.ShiNumberDialog(cell, position, sortNo);
                    break;
                case "e70302": //河北市政报原
                    dialog = new WelvoZo.Forms.NumberSelectors.HeBeiShiZheng.CommonNumberDialog(cell, position, sortNo);
                    break;
                case "e70303": //河北市政建
                    dialog = new WelvoZo.Forms.NumberSelectors.HeBeiShiZheng.JianNumberDialog(cell, position, sortNo);
                    break;
                case "e70101": //分部
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.FenBuNumberDialog(cell, position, fbCode, sortNo, unitCode, unitProject, fillMaterialFunc);
                    break;
                case "e70102": //子分部
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.ZhiFenBuNumberDialog(cell, position, fbCode, sortNo, unitProject, fillMaterialFunc);
                    break;
                case "e70103": //分项
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.FenXiangNumberDialog(cell, position, fbCode, sortNo, unitProject, fillMaterialFunc);
                    break;
                case "e70114": //试
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.Shi2NumberDialog(cell, position, sortNo, unitCode, fillMaterialFunc);
                    break;
                case "e70113": //试
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.Shi1NumberDialog(cell, position, sortNo, unitCode, unitProject, fillMaterialFunc);
                    break;
                case "e70105": //监理
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.JianLi1NumberDialog(cell, position, sortNo, unitCode, unitProject, fillMaterialFunc);
                    break;
                case "e70106": //监理
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.JianLi2NumberDialog(cell, position, sortNo, unitCode, unitProject, fillMaterialFunc);
                    break;
                case "e70107": //质
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.ShiWithWord2NumberDialog("质", cell, position, sortNo, unitCode, fillMaterialFunc);
                    break;
                case "e70108": //技
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.ShiWithWord2NumberDialog("技", cell, position, sortNo, unitCode, fillMaterialFunc);
                    break;
                case "e70109": //测
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.ShiWithWord1NumberDialog("测", cell, position, sortNo, unitCode, unitProject, fillMaterialFunc);
                    break;
                case "e70110": //物
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.ShiWithWord1NumberDialog("物", cell, position, sortNo, unitCode, unitProject, fillMaterialFunc);
                    break;
                case "e70111": //记
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.ShiWithWord1NumberDialog("记", cell, position, sortNo, unitCode, unitProject, fillMaterialFunc);
                    break;
                case "e70112": //试
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.ShiWithWord1NumberDialog("试", cell, position, sortNo, unitCode, unitProject, fillMaterialFunc);
                    break;
                case "e70104": //民工
                    // Climbs the template tree from the info record's node, one
                    // GetUniteMbNodeCommand per level, until it reaches a node of type Bu or a
                    // node with no parent.
                    var fromMbData2 = fromMbData;
                    var subTableName = string.Empty;

                    while (fromMbData2 != null && fromMbData2.NodeType != MbNodeType.Bu && fromMbData2.ParentNodeId != null)
                    {
                        fromMbData2 = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = fromMbData2.ParentNodeId.Value, OfficialMb = true }, m => m.ReturnInfo);
                        // Parent lookups always ask for the official template. The name left here
                        // is the TableName of the last node fetched, so it stays empty when the
                        // starting node is already Bu or has no parent, and it becomes null if a
                        // lookup returns nothing.
                        subTableName = fromMbData2?.TableName;
                    }

                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.JianNumberDialog(cell, position, fbCode, sortNo, subTableName, unitProject, fillMaterialFunc);
                    break;
                case "e70701": //一年后修改后的
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.Shi1Number2021Dialog(cell, position, unitProject, sortNo, fillMaterialFunc);
                    break;
                case "e70702": //一年后修改后的
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.YanShouNumber2021Dialog(cell, position, unitProject, fbCode, fillMaterialFunc);
                    break;
                case "e70703": //一年后修改后的
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.FenBuNumber2021Dialog(cell, position, unitProject, fbCode, fillMaterialFunc);
                    break;
                case "e70704": //一年后修改后的
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.ZiFenBuNumber2021Dialog(cell, position, unitProject, fbCode, fillMaterialFunc);
                    break;
                case "e70705": //一年后修改后的
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.FenXiangNumber2021Dialog(cell, position, unitProject, fbCode, fillMaterialFunc);
                    break;
                case "e70706": //一年后修改后的
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.JianNumber2021Dialog(cell, position, unitProject, fbCode, sortNo, fillMaterialFunc);
                    break;
                case "e70707": //一年后修改后的
                    dialog = new WelvoZo.Forms.NumberSelectors.YunNanFangJian.YuanShiNumber2021Dialog(cell, position, unitProject, fbCode, sortNo, fillMaterialFunc);
                    break;
                case "e70801": //青海房建
                    dialog = new WelvoZo.Forms.NumberSelectors.QingHaiFangJian.ShiNumberDialog(cell, position, sortNo);
                    break;
                case "e71101":
                case "e71102":
                    // e71101 and e71102 share one dialog and differ only in padding: SerialNumber
                    // 5 gives "05" for e71101 and "005" for e71102.
                    var nn = string.Empty;
                    if (varContent.Note == "e71101")
                    {
                        nn = info.SerialNumber.ToString("D2");
                    }
                    else
                    {
                        nn = info.SerialNumber.ToString("D3");
                    }
                    dialog = new WelvoZo.Forms.NumberSelectors.VelnoRen.NumberDialog(cell, position, nn);
                    break;
                // Unknown notes produce no dialog, so the method returns false and the caller can
                // try other handling.
                default:
                    dialog = null;
                    break;
            }

            // The dialog is modal over form and writes to the cell itself. The result is true
            // whether the user confirmed or cancelled.
            if (dialog != null)
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.ShowDialog(form);
                dialog.Dispose();
                return true;
            }
            return false;
        }

        #endregion

        #region 处理单元格编辑的日期选择

        /// <summary>
        /// 处理单元格编辑的日期选择
        /// </summary>
        /// <param name="form">窗体</param>
        /// <param name="_commandSender">命令总线</param>
        /// <param name="cell">单元格</param>
        /// <param name="position">单元格位置</param>
        /// <param name="varContent">变量表格内容</param>
        /// <param name="log">日志对象</param>
        /// <returns></returns>
        private static bool HandlerCellEditForDate(Form form, ICommandSender _commandSender, AxCell cell, CellPosition position, LinkModel varContent, ILog log = null)
        {
            // A null varContent skips the note checks but still reaches the date-style check
            // below.
            if (varContent != null)
            {
                // Note codes are compared ordinal and case-insensitive, so "E1" also matches.
                if ("e1".Equals(varContent.Note, StringComparison.OrdinalIgnoreCase))
                {
                    //日期选择-签证
                    CellUtils.ShowDateSet(cell, position);
                    return true;
                }
                else if ("e13".Equals(varContent.Note, StringComparison.OrdinalIgnoreCase))
                {
                    //日期选择-现场会议纪要
                    var result = CellUtils.ShowAndReturnDateSet(cell, position);

                    return true;
                }
                else if ("edw001001001001".Equals(varContent.Note, StringComparison.OrdinalIgnoreCase))
                {
                    //日期选择-定位图片上传
                    var result = CellUtils.ShowAndReturnDateSet(cell, position);

                    return true;
                }
                else if (BraroRia.LinkCodes.SpecialSNotes.IsStructuredDate(varContent.Note))
                {
                    //日期选择-结构化开工申请/超设计文件说明/施工记录/旁站/环保巡查
                    CellUtils.ShowDateSet(cell, position);
                    return true;
                }
            }

            // Cells without a matching note still get the date picker when their date style is 12.
            if (cell.GetCellDateStyle(position.Col, position.Row, position.Sheet) == 12)
            {
                CellUtils.ShowDateSet(cell, position);
                return true;
            }

            // Neither a known note nor date style 12, so the edit is left to other handling.
            return false;
        }

        #endregion

        #region 处理建（工登/批量容量录入）

        /// <summary>
        /// 工登样表中可能单元格公式值不是公式中配置的，这里确保读取到准确的值
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="commandSender"></param>
        /// <param name="cell"></param>
        /// <returns></returns>
        static bool EnsureJianGDVariableValues(Form owner, ICommandSender commandSender, AxCell cell)
        {
            // Returns true at once when every formula variable has a position and a non-blank cell
            // value, including when there are no variables.
            var variables = JianGDFormula.GetVariables(cell);
            if (!variables.Exists(v => v.Position == null || StringUtils.IsNullOrWhiteSpace(CellUtils.GetCellString(cell, v.Position))))
            {
                return true;
            }

            // The permission only decides whether the settings form opens with manager rights; a
            // null permission counts as not a manager.
            var permission = commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);
            // The form's return value becomes this method's result, and the capacity handler stops
            // before writing when it is false.
            return WelvoZo.Forms.CellSetting.JianGDSettingForm.ShowFormulaVariables(cell, permission != null && permission.IsManager, owner);
        }

        private static bool HandlerJianMutipleCapacity(Form form, ICommandSender commandSender, Jian jian, JianTF jianTF, JianGD jianGD, AxCell cell, CellPosition position, XFunc<UniteMbNodeModel> getInfoMbInfoFunc, ILog log = null)
        {
            // The first non-null of jian, jianTF and jianGD, in that order, supplies the capacity
            // cell and the part/unit map. Passing all three as null throws.
            CellPosition capacityPosition;
            Dictionary<string, string> partAndUnits;
            if (jian != null)
            {
                capacityPosition = jian.CapacityPosition;
                partAndUnits = jian.PartAndUnits;
            }
            else if (jianTF != null)
            {
                capacityPosition = jianTF.CapacityPosition;
                partAndUnits = jianTF.PartAndUnits;
            }
            else if (jianGD != null)
            {
                capacityPosition = jianGD.CapacityPosition;
                partAndUnits = jianGD.PartAndUnits;
            }
            else throw new InvalidOperationException();

            // Only an edit of the capacity cell itself, with a non-empty part/unit map, is
            // handled; a null map counts as empty.
            if (!position.EqualPosition(capacityPosition) || !(partAndUnits?.Count > 0))
            {
                return false;
            }

            // Copies the map without entries whose key is null or empty, since the edit form gets
            // only named parts.
            var unitsToEdit = new Dictionary<string, string>();
            foreach (var pu in partAndUnits)
            {
                if (!string.IsNullOrEmpty(pu.Key))
                {
                    if (!unitsToEdit.ContainsKey(pu.Key))
                    {
                        unitsToEdit.Add(pu.Key, pu.Value);
                    }
                }
            }

            // A map holding only blank keys leaves nothing to edit, so the edit is not handled.
            if (unitsToEdit.Count == 0)
            {
                return false;
            }

            // The form starts from the cell's current text and is disposed by the using block.
            using (var frm = new WelvoZo.Forms.Common.EditCapacitiesForm(unitsToEdit, CellUtils.GetCellString(cell, position)))
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowDialog(form);

                // Cancelling the form changes nothing but still returns true, because the edit was
                // taken over.
                if (frm.DialogResult == DialogResult.OK)
                {
                    // For jianGD the formula variables must be readable first. If the user
                    // declines the variables form, the method returns true without writing the new
                    // capacity.
                    if (jianGD != null)
                    {
                        if (!EnsureJianGDVariableValues(form, commandSender, cell))
                        {
                            return true;
                        }
                    }
                    // Commits any in-progress edit so the text read next is the cell's real
                    // content. That text is then sent as OriginalCapacity.
                    cell.SaveEdit();

                    var originalText = CellUtils.GetCellString(cell, position);
                    // Writes the capacity text built by the form before any recalculation command
                    // runs, so those commands see the new value.
                    CellUtils.SetCellString(cell, position, frm.GetCapacityText);

                    // The application settings give every formatting, random and precision value
                    // used by the three recalculation paths below.
                    var appSetting = commandSender.SendAndGetResult<GarroRa.Commands.AppSettings.GetSettingsCommand.Setting, GarroRa.Commands.AppSettings.GetSettingsCommand>(new GarroRa.Commands.AppSettings.GetSettingsCommand(), m => m.ReturnSetting);
                    // True when the cell's "Source" variable content is null or empty.
                    var jianCopySource = string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "Source"));
                    // Which command follows depends on the same jian, jianTF, jianGD precedence
                    // used above.
                    if (jian != null)
                    {
                        // The pass-percent function gives an inclusive range because Random.Next
                        // excludes its upper bound: start 90 and end 100 call Next(90, 101) and
                        // give 90 to 100. A non-zero start sets the tag that shows non-passing
                        // random numbers.
                        commandSender.Send(new JianV4CellChangeCommand
                        {
                            Cell = cell,
                            BuildRandom = appSetting.AutoFillRandom,
                            CheckRecordFormatContent = null,
                            JianCheckResultFormatContent = null,
                            JianCheckRecordAllCapacityFormat = null,
                            UnPassRandomNumberShowTag = appSetting.RandomPassPercentStart > 0,
                            GetPassPercentFunc = () => RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1),
                            RandomFailNumberIcon = BizUtils.GetRandomFailNumberIcon(appSetting.FailNumberIcon),

                            RandomPrecision = appSetting.RandomDecimalDigits,
                            RandomLess2Precision = appSetting.RandomLess2DecimalDigits,

                            IsCopySourceTable = jianCopySource,

                            PrimaryCheckRecordAllFormat = appSetting.JianPrimaryProjectCheckRecordFormatAll,
                            PrimaryCheckResultAllFormat = appSetting.JianPrimaryProjectCheckResultFormatAll,

                            GeneralCheckRecordAllFormat = appSetting.JianGeneralProjectCheckRecordFormatAll,
                            GeneralCheckResultAllFormat = appSetting.JianGeneralProjectCheckResultFormatAll,

                            PrimaryCheckRecordFormat = appSetting.JianPrimaryProjectCheckRecordFormat,
                            PrimaryCheckResultFormat = appSetting.JianPrimaryProjectCheckResultFormat,

                            GeneralCheckRecordFormat = appSetting.JianGeneralProjectCheckRecordFormat,
                            GeneralCheckResultFormat = appSetting.JianGeneralProjectCheckResultFormat,

                            PrimaryUnCheckResult = appSetting.JianPrimaryProjectUnCheckResult,
                            GeneralUnCheckResult = appSetting.JianGeneralProjectUnCheckResult,

                            ChangePosition = position,
                            OriginalCapacity = originalText
                        });
                    }
                    else if (jianTF != null)
                    {
                        // Main and common project qualified percentages each use their own
                        // inclusive start and end range, with the same +1 on the exclusive upper
                        // bound.
                        commandSender.Send(new JianTFCellChangeCommand
                        {
                            Cell = cell,
                            BuildRandom = appSetting.AutoFillRandom,
                            GetPrimaryProjectQualifiedPercentFunc = () => RandomUtils.CreateRandom().Next(appSetting.TFPrimaryProjectRandomQualifiedPercentStart, appSetting.TFPrimaryProjectRandomQualifiedPercentEnd + 1),
                            GetCommonProjectQualifiedPercentFunc = () => RandomUtils.CreateRandom().Next(appSetting.TFCommonProjectRandomQualifiedPercentStart, appSetting.TFCommonProjectRandomQualifiedPercentEnd + 1),

                            CheckRecordFormatContent = appSetting.JianTFCheckRecordFormat,

                            ChangePosition = position,
                            OriginalCapacity = originalText
                        });
                    }
                    else if (jianGD != null)
                    {
                        // Rebuilds the project data first. Its result lists the project names that
                        // the random fill step below works on.
                        var result = commandSender.SendAndGetResult<BuildProjectsDataCommand.ResultModel, BuildProjectsDataCommand>(new BuildProjectsDataCommand
                        {
                            Cell = cell,
                            BuildPassPercent = appSetting.AutoFillRandom,
                            GetPassPercentFunc = () => RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1),
                            PassDecimalPoint = appSetting.PassRateDecimalPoint,
                            PrimaryCheckResultAllFormat = appSetting.JianPrimaryProjectCheckResultFormatAll,
                            GeneralCheckResultAllFormat = appSetting.JianGeneralProjectCheckResultFormatAll,

                            PrimaryCheckResultFormat = appSetting.JianPrimaryProjectCheckResultFormat,
                            GeneralCheckResultFormat = appSetting.JianGeneralProjectCheckResultFormat,

                            PrimaryUnCheckResult = appSetting.JianPrimaryProjectUnCheckResult,
                            GeneralUnCheckResult = appSetting.JianGeneralProjectUnCheckResult,

                            GeneralCheckRecordAllFormat = appSetting.JianGeneralProjectCheckRecordFormatAll,
                            GeneralCheckRecordFormat = appSetting.JianGeneralProjectCheckRecordFormat,
                            PrimaryCheckRecordAllFormat = appSetting.JianPrimaryProjectCheckRecordFormatAll,
                            PrimaryCheckRecordFormat = appSetting.JianPrimaryProjectCheckRecordFormat
                        }, m => m.ReturnResult);

                        // Random values are filled only when AutoFillRandom is on. A null build
                        // result sends a null name list.
                        if (appSetting.AutoFillRandom)
                        {
                            // The title and attachment are read lazily through functions, from the
                            // fixed 2018 positions of the built-in tables.
                            commandSender.Send(new BuildProjectsRandomValueCommand
                            {
                                Cell = cell,
                                ProjectNames = result?.BuildedProjectNames,
                                RandomFailNumberIcon = BizUtils.GetRandomFailNumberIcon(appSetting.FailNumberIcon),
                                RandomPassPercentStart = appSetting.RandomPassPercentStart,
                                RandomPassPercentEnd = appSetting.RandomPassPercentEnd,
                                RandomDecimalDigits = appSetting.RandomDecimalDigits,
                                RandomLess2DecimalDigits = appSetting.RandomLess2DecimalDigits,
                                PassDecimalPoint = appSetting.PassRateDecimalPoint,
                                GetJianTitleFunc = () => CellUtils.GetCellString(cell, BuiltinTables.GetPositionOfJianTitle2018()),
                                GetAttachmentPageCellFunc = () => CellUtils.GetCellDataStream(cell, BuiltinTables.GetPositionOfCommonAttachment2018())
                            });

                        }
                    }
                }
            }

            // Reached for both confirmed and cancelled edits of the capacity cell.
            return true;
        }
        #endregion

        #region 启用自动填写区域的处理

        /// <summary>
        /// Guards cells whose link note is one of the auto-fill tag ids. It undoes the user's
        /// typing and offers to remove the link.
        /// </summary>
        private static bool HandlerCellEditForAutoFillLink(Form form, ICommandSender _commandSender, AxCell cell, CellPosition position, LinkModel linkModel, ILog log = null)
        {
            // Any other note means the cell is not auto-filled, so the edit is not handled.
            if (!BraroRia.LinkCodes.AutoFillTagIds.Contains(linkModel.Note)) return false;

            // The current text is captured before the work is handed off, so it can be put back
            // after the user types.
            var originalText = CellUtils.GetCellString(cell, position);
            // The handler returns true right after handing this action to ThreadUtils.Execute. All
            // dialogs inside the action go through form.Invoke.
            ThreadUtils.Execute(form, log, _commandSender, () =>
            {
                // Restores the captured text and commits it, which throws away whatever the user
                // typed into the auto-filled cell.
                CellUtils.SetCellString(cell, position, originalText);
                cell.SaveEdit();

                // Button code "2" acknowledges and is bound to Escape. Code "1" cancels auto-fill.
                var msg = form.Invoke(() => MessageDialog.ShowMessageAndGetResultCode(form, "该区域为软件自动填写！", new MessageDialog.ButtonItem { Code = "2", Text = "知道了", Key = System.Windows.Forms.Keys.Escape }, new MessageDialog.ButtonItem { Code = "1", Text = "取消自动填写" }));
                // Only code "1" changes anything; any other result keeps the link and the restored
                // text.
                if (msg == "1")
                {
                    // Clears the link for the whole area that contains the position, not just this
                    // one cell.
                    _commandSender.Send(new ClearLinkToCellCommand
                    {
                        Cell = cell,
                        Area = CellUtils.GetAreaOnPostion(cell, position)
                    });
                    // Reopens editing at the same cell, so the user can type now that the area is
                    // no longer auto-filled.
                    cell.StartEdit(position.Col, position.Row);
                }
            });
            return true;
        }

        #endregion

        #region 工作名称的处理

        /// <summary>
        /// Handles the work-name cell with note "e902". It restores the typed text, lets the user
        /// choose between auto-fill and manual text, then saves that choice and refills the BaoYan
        /// information.
        /// </summary>
        private static bool HandlerCellEditForBaoYuanWorkName(Form form, ICommandSender _commandSender, InfoModel info, AxCell cell, CellPosition position, LinkModel linkModel, ILog log = null)
        {
            // Exact, case-sensitive match; other notes are left to other handling.
            if (linkModel.Note != "e902") return false;

            // The text is captured before the action runs and put back first, like the auto-fill
            // handler does.
            var originalText = CellUtils.GetCellString(cell, position);
            ThreadUtils.Execute(form, log, _commandSender, () =>
            {
                CellUtils.SetCellString(cell, position, originalText);
                cell.SaveEdit();

                // A cell without saved BaoYan settings falls back to a new default BaoYanModel.
                var baoYanSetting = BaoYanModel.GetBaoYanSetting(cell) ?? new BaoYanModel();
                var fromMbData = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb }, m => m.ReturnInfo);
                var infoFbfxName = fromMbData?.TableName;
                // The part name is empty when IsBuZhiXiang is true for the node type, and
                // otherwise comes from the info title. That choice decides which of the three
                // forms opens.
                var infoPartName = IsBuZhiXiang(fromMbData.NodeType) ? string.Empty : info.Title;

                // These stay null unless a form returns OK, so a cancelled form leaves the cell
                // and the settings untouched.
                bool? autoFill = null;
                string autoFillSubffix = null;
                string text = null;

                // With a part name, the form depends on whether a table name exists. Without one,
                // only the table name is offered.
                if (!string.IsNullOrEmpty(infoPartName))
                {
                    if (!string.IsNullOrEmpty(infoFbfxName))
                    {
                        form.Invoke(() =>
                        {
                            // Existing cell text is passed as the manual starting text only when
                            // auto-fill is off; with auto-fill on, the form gets null.
                            using (var frm = new GarroRa.Forms.Common.BaoYans.WorkNameWithPartSettingForm(infoPartName, infoFbfxName, baoYanSetting.WorkNameAutoFill, baoYanSetting.WorkNameAutoFillSubffix, baoYanSetting.WorkNameAutoFill ? null : CellUtils.GetCellString(cell, position)))
                            {
                                frm.StartPosition = FormStartPosition.CenterParent;
                                if (frm.ShowDialog(form) == DialogResult.OK)
                                {
                                    autoFill = frm.Result.AutoFill;
                                    autoFillSubffix = frm.Result.AutoFillSubFixx;
                                    text = frm.Result.Text;
                                }
                            }
                        }
                        );
                    }
                    else
                    {
                        // Same flow as above, for a part name with no table name from the template
                        // node.
                        form.Invoke(() =>
                        {
                            using (var frm = new GarroRa.Forms.Common.BaoYans.WorkNameWithPartWithoutTableNameSettingForm(infoPartName, baoYanSetting.WorkNameAutoFill, baoYanSetting.WorkNameAutoFillSubffix, baoYanSetting.WorkNameAutoFill ? null : CellUtils.GetCellString(cell, position)))
                            {
                                frm.StartPosition = FormStartPosition.CenterParent;
                                if (frm.ShowDialog(form) == DialogResult.OK)
                                {
                                    autoFill = frm.Result.AutoFill;
                                    autoFillSubffix = frm.Result.AutoFillSubFixx;
                                    text = frm.Result.Text;
                                }
                            }
                        }
                        );
                    }
                }
                else
                {
                    // No part name, so the form works from the table name alone, which may be
                    // null.
                    form.Invoke(() =>
                    {
                        using (var frm = new GarroRa.Forms.Common.BaoYans.WorkNameSettingForm(infoFbfxName, baoYanSetting.WorkNameAutoFill, baoYanSetting.WorkNameAutoFillSubffix, baoYanSetting.WorkNameAutoFill ? null : CellUtils.GetCellString(cell, position)))
                        {
                            frm.StartPosition = FormStartPosition.CenterParent;
                            if (frm.ShowDialog(form) == DialogResult.OK)
                            {
                                autoFill = frm.Result.AutoFill;
                                autoFillSubffix = frm.Result.AutoFillSubFixx;
                                text = frm.Result.Text;
                            }
                        }
                    }
                    );
                }


                // A null value here means the user cancelled, and nothing is saved.
                if (autoFill != null)
                {
                    // Manual text is written only when auto-fill is off; with auto-fill on, the
                    // fill command below produces the text.
                    if (autoFill.Value == false)
                    {
                        CellUtils.SetCellString(cell, position, text);
                    }

                    // The auto-fill flag and suffix are stored on the cell before the fill
                    // command, so the command reads the new setting.
                    BaoYanModel.SaveWorkNameSetting(cell, autoFill.Value, autoFillSubffix);

                    // The functions return the part and table names captured above, so the fill
                    // uses the same values the form showed.
                    _commandSender.Send(new FillBaoYanInfoCommand
                    {
                        Cell = cell,
                        GetPartFunc = () => infoPartName,
                        GetTableNameFunc = () => infoFbfxName
                    });
                }
            });

            // The handler returns true as soon as the work is handed off, without waiting for the
            // dialog result.
            return true;
        }

        #endregion
        #region 设置单元格默认内容
        /// <summary>
        /// 设置单元格默认内容
        /// </summary>
        /// <param name="_commandSender"></param>
        /// <param name="unitProjectSettingAccess"></param>
        /// <param name="cell"></param>
        /// <param name="linkId"></param>
        private static void SetCellDefaultContent(ICommandSender _commandSender, IUnitProjectSettingAccess unitProjectSettingAccess, AxCell cell, string linkId)
        {
            // Takes only the first line of the unit-project setting. The split is on each newline
            // character, so "A\r\nB" gives "A", and a value that starts with a newline gives an
            // empty first line and fills nothing.
            var defaultContent = unitProjectSettingAccess?.GetItem(linkId)?.Split(Environment.NewLine.ToCharArray())?.FirstOrDefault();
            // A null accessor, a missing setting or an empty first line leaves every linked cell
            // as it is.
            if (!string.IsNullOrEmpty(defaultContent))
            {
                foreach (var position in LinkUtils.GetLinkPositions(cell, linkId))
                {
                    // Only empty linked cells are filled, so text already entered is never
                    // overwritten.
                    if (string.IsNullOrEmpty(CellUtils.GetCellString(cell, position)))
                    {
                        CellUtils.SetCellString(cell, position, defaultContent);
                    }
                }
            }
        }
        #endregion
    }
}
