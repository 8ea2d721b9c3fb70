/*
 * Handles edits to special cells of an AxCell sheet, each handler choosing itself either by the
 * LinkModel note of the edited cell or by the cell's place in a project layout. A handler returns
 * false when the cell is not its concern and true once it has taken the edit, so a caller can try
 * several in turn. Most handlers read the cell text first, then inside ThreadUtils.Execute write
 * that text back, call SaveEdit and, where a dialog applies, open it through form.Invoke. They
 * then store the dialog's result with the cell and send a command over the ICommandSender to
 * refill or regenerate dependent content. The link-content handler opens its dialog directly and
 * keeps its choice list in IUnitProjectSettingAccess, and a factory builds a delegate that sends a
 * material-info request.
 */
using AxCELL50LibU;
using NPOI.OpenXmlFormats.Dml.Chart;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Forms.Common;
using BraroRia.BaoYan;
using BraroRia.Commands.Common;
using BraroRia.Commands.Jians;
using BraroRia.Commands.JianGDs;
using BraroRia.Jians.JianDatas;
using BraroRia.Jians.JianGD;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianUnity;
using BraroRia.Links;
using BraroRia.MergeLinks;
using BraroRia.Models;
using BraroRia.Utils;
using BraroRia;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Links;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mbs;
using GarroRa.Forms.Common.BaoYanDataSettings;
using GarroRa.Forms.Common.BaoYans;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Utils;
using GarroRa;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GarroRa.Utils
{
    internal partial class InfoCellUtils
    {

        /// <summary>
        /// True only for the three node types Bu, Zhi and Xiang; the table-name handler uses it to
        /// leave the part name empty for those nodes.
        /// </summary>
        private static bool IsBuZhiXiang(MbNodeType mbNodeType) => mbNodeType == MbNodeType.Bu || mbNodeType == MbNodeType.Zhi || mbNodeType == MbNodeType.Xiang;

        /// <summary>
        /// Does no editing of its own: for a matching note it commits the cell's current text and
        /// asks for the node property editor to be shown.
        /// </summary>
        private static bool HandlerCellEditForPart(Form form, ICommandSender commandSender, AxCell cell, CellPosition position, LinkModel linkModel, ILog log = null)
        {
            // Both notes are compared with OrdinalIgnoreCase, so "E3" or "e12" match too; any
            // other note, including null, returns false and leaves the edit to other handlers.
            if (!"e3".Equals(linkModel.Note, StringComparison.OrdinalIgnoreCase) && !"e12".Equals(linkModel.Note, StringComparison.OrdinalIgnoreCase))
                return false;

            // Read before Execute so the callback writes back exactly the text the cell held when
            // the handler was entered.
            var originalText = CellUtils.GetCellString(cell, position);
            ThreadUtils.Execute(form, log, commandSender,
                    () =>
                    {
                        // Writing the captured text back and calling SaveEdit records it as a
                        // saved edit before the two commands run.
                        CellUtils.SetCellString(cell, position, originalText);
                        cell.SaveEdit();
                        commandSender.Send(new SaveCellIfOpenCommand());//避免没保存
                        commandSender.Send(new ShowCurrentNodePropertyEditCommand());
                    });
            return true;
        }

        /// <summary>
        /// 处理监理项目细项合计日期编辑请求内容
        /// </summary>
        private static bool HandlerJianProjectAmountEdit(Form form, ICommandSender commandSender, Jian jian, JianTF jianTF, JianGD jianGD, AxCell cell, CellPosition position, string originalText, ILog log = null)
        {
            #region 获取部位列表

            // Exactly one of jian, jianTF and jianGD is read, tested in that order, so if more
            // than one is non-null jian wins, then jianTF.
            CellPosition capacityPosition;   //6.17 添加类型判断   
            Dictionary<string, string> param;
            if (jian != null)
            {
                capacityPosition = jian.CapacityPosition;
                param = jian.PartAndUnits;
            }
            else if (jianTF != null)
            {
                capacityPosition = jianTF.CapacityPosition;
                param = jianTF.PartAndUnits;
            }
            else if (jianGD != null)
            {
                capacityPosition = jianGD.CapacityPosition;
                param = jianGD.PartAndUnits;
            }
            else
            {
                // A caller must pass at least one of the three layouts; with all three null this
                // throws rather than returning false.
                throw new InvalidOperationException();
            }

            if (capacityPosition == null)   //项目不带容量
                return false;

            // Null or a single entry both fail the check: null?.Count > 1 is false, so the
            // negation returns false, and a Count of 1 also returns false, since one part has
            // nothing to split.
            if (!(param?.Count > 1))      //单部位时，无法输入部位合计日期
                return false;

            // The capacity cell's text is parsed into amount-and-unit entries keyed by part, and
            // those keys become the parts offered in the dialog.
            var strCapacityCell = CellUtils.GetCellString(cell, capacityPosition);
            var capacityAmount1s = BraroRia.Utils.CommonUtils.AnayleCapacityAmountAndUnit(strCapacityCell);
            // Passes a key selector and a non-empty-key predicate, so an entry parsed with an
            // empty or null key is not offered as a part.
            var inputedParts = CollectionUtils.Mapping2(capacityAmount1s, m => m.Key, m => !string.IsNullOrEmpty(m.Key));
            // As with the part list, a null or empty result returns false; the existing comment
            // notes that the null key would otherwise be counted.
            if (!(inputedParts?.Count > 0))// 6.17 去除 "总部位"才有 (设置为NULL时会计入进去)       
                return false;

            // The edited cell qualifies only if some project's CheckAmountPosition equals it;
            // projects without that position are skipped by the ?? false.
            bool isPartAmountCell;
            if (jian != null)
                isPartAmountCell = jian.Projects?.XAny(m => m.CheckAmountPosition?.EqualPosition(position) ?? false) == true;
            else if (jianTF != null)
                isPartAmountCell = jianTF.Projects?.XAny(m => m.CheckAmountPosition?.EqualPosition(position) ?? false) == true;
            else if (jianGD != null)
                isPartAmountCell = jianGD.Projects?.XAny(m => m.CheckAmountPosition?.EqualPosition(position) ?? false) == true;
            else
                isPartAmountCell = false;

            // Every earlier false return leaves the edit untouched, so other handlers still get a
            // chance at this cell.
            if (!isPartAmountCell)
                return false;
            #endregion

            // The stored JianData is looked up before Execute so the dialog can be opened with the
            // amounts already saved for this exact position.
            var jianData = JianDataUtils.GetJianData(cell);
            // Null when nothing is stored or no CheckAmount has this position; the dialog then
            // receives a null PartAmount.
            var currentPartAmounts = jianData?.CheckAmounts?.XFind(m => m.Position?.EqualPosition(position) ?? false);
            // All work after the checks runs in this callback, so the method returns true without
            // waiting for the dialog.
            ThreadUtils.Execute(form, log, commandSender,
                () =>
                {
                    CellUtils.SetCellString(cell, position, originalText);//暂存作为 再编
                    // SaveEdit runs after the text is written back and before the dialog opens, so
                    // the cell's text as it was is saved first.
                    cell.SaveEdit();//记录一次
                    // The dialog is opened through form.Invoke and owned by form, centred on it.
                    form.Invoke(() =>
                    {
                        // The third argument is read after the write-back, so the dialog gets the
                        // cell's current text.
                        using (var dialog = new EditCheckAmountForm(inputedParts, currentPartAmounts?.PartAmount, CellUtils.GetCellString(cell, position)))
                        {
                            dialog.StartPosition = FormStartPosition.CenterParent;
                            dialog.ShowDialog(form);
                            // Cancelling leaves JianData, the cell text and the project data
                            // unchanged; only the earlier write-back and SaveEdit stand.
                            if (dialog.DialogResult == DialogResult.OK)
                            {
                                var result = dialog.GetAmoutResult();
                                // JianData and its list are created on demand, so a sheet with no
                                // stored data can still save its first split.
                                if (jianData == null)
                                    jianData = new JianData();
                                if (jianData.CheckAmounts == null)
                                    jianData.CheckAmounts = new List<CheckAmount>();
                                // Two outcomes: a full result clears the split, and a partial one
                                // saves it and writes its total into the cell.
                                string setAmountString;
                                if (result.IsFull)   //全时
                                {
                                    // For a full result the cell gets this literal and every
                                    // stored entry for the position is removed, so nothing stale
                                    // remains.
                                    setAmountString = "全";
                                    jianData.CheckAmounts.RemoveAll(m => m.Position?.EqualPosition(position) ?? false);
                                }
                                else
                                {
                                    // The cell shows the sum of the part amounts; for parts with
                                    // values 3 and 5 the text becomes "8".
                                    setAmountString = result.PartsAmount.Sum(m => m.Value).ToString();
                                    // An existing entry for the position is updated in place
                                    // rather than added again, keeping at most one entry per
                                    // position.
                                    var _item = jianData.CheckAmounts.XFind(m => m.Position?.EqualPosition(position) ?? false);
                                    if (_item != null)
                                        _item.PartAmount = result.PartsAmount;
                                    else
                                        jianData.CheckAmounts.Add(new CheckAmount() { Position = position, PartAmount = result.PartsAmount });
                                }

                                // Stored before the cell text changes, so the data written with
                                // the cell already holds the new split.
                                JianDataUtils.SaveJianData(cell, jianData);

                                ///更改部位单体设置
                                CellUtils.SetCellString(cell, position, setAmountString);
                                // Records the new total as an edit before the settings are read
                                // and the regeneration command is sent.
                                cell.SaveEdit();
                                ///自动随机数据
                                var appSetting = commandSender.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting);

                                // The branch follows the same layout precedence as above, and each
                                // layout sends its own command type with its own subset of
                                // settings.
                                if (jian != null)
                                {
                                    // Each call of GetPassPercentFunc makes a new random value
                                    // with the end bound widened by one so it is included: a range
                                    // of 80 to 95 calls Next(80, 96) and yields 80 through 95.
                                    commandSender.Send(new JianV4CellChangeCommand()
                                    {
                                        Cell = cell,
                                        BuildRandom = appSetting.AutoFillRandom,
                                        CheckRecordFormatContent = null,
                                        JianCheckResultFormatContent = null,
                                        JianCheckRecordAllCapacityFormat = null,
                                        GetPassPercentFunc = () => RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1),
                                        ChangePosition = position,
                                        RandomPrecision = appSetting.RandomDecimalDigits,
                                        RandomLess2Precision = appSetting.RandomLess2DecimalDigits,

                                        PrimaryCheckRecordAllFormat = appSetting.JianPrimaryProjectCheckRecordFormatAll,
                                        PrimaryCheckResultAllFormat = appSetting.JianPrimaryProjectCheckResultFormatAll,
                                        GeneralCheckRecordAllFormat = appSetting.JianGeneralProjectCheckRecordFormatAll,
                                        GeneralCheckResultAllFormat = appSetting.JianGeneralProjectCheckResultFormatAll,

                                        PrimaryCheckRecordFormat = appSetting.JianPrimaryProjectCheckRecordFormat,
                                        PrimaryCheckResultFormat = appSetting.JianPrimaryProjectCheckResultFormat,
                                        GeneralCheckRecordFormat = appSetting.JianGeneralProjectCheckRecordFormat,
                                        GeneralCheckResultFormat = appSetting.JianGeneralProjectCheckResultFormat,
                                        PrimaryUnCheckResult = appSetting.JianPrimaryProjectUnCheckResult,
                                        GeneralUnCheckResult = appSetting.JianGeneralProjectUnCheckResult
                                    });
                                }

                                else if (jianTF != null)
                                {
                                    // Main and common project percentages are drawn from separate
                                    // ranges, each with its end bound included by the same plus
                                    // one.
                                    commandSender.Send(new JianTFCellChangeCommand()
                                    {
                                        Cell = cell,
                                        BuildRandom = appSetting.AutoFillRandom,
                                        CheckRecordFormatContent = appSetting.JianTFCheckRecordFormat,
                                        ChangePosition = position,
                                        GetPrimaryProjectQualifiedPercentFunc = () => RandomUtils.CreateRandom().Next(appSetting.TFPrimaryProjectRandomQualifiedPercentStart, appSetting.TFPrimaryProjectRandomQualifiedPercentEnd + 1),
                                        GetCommonProjectQualifiedPercentFunc = () => RandomUtils.CreateRandom().Next(appSetting.TFCommonProjectRandomQualifiedPercentStart, appSetting.TFCommonProjectRandomQualifiedPercentEnd + 1)
                                    });
                                }

                                else if (jianGD != null)
                                {
                                    // Uses the same pass-percent range as the jian branch and adds
                                    // the decimal point setting for the pass rate.
                                    commandSender.Send(new BuildProjectDataCommand()
                                    {
                                        Cell = cell,
                                        ChangePosition = position,
                                        BuildPassPercent = appSetting.AutoFillRandom,
                                        GetPassPercentFunc = () => RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1),
                                        PassDecimalPoint = appSetting.PassRateDecimalPoint,
                                        PrimaryCheckResultAllFormat = appSetting.JianPrimaryProjectCheckResultFormatAll,
                                        GeneralCheckResultAllFormat = appSetting.JianGeneralProjectCheckResultFormatAll,
                                        PrimaryCheckResultFormat = appSetting.JianPrimaryProjectCheckResultFormat,
                                        GeneralCheckResultFormat = appSetting.JianGeneralProjectCheckResultFormat,
                                        GeneralCheckRecordAllFormat = appSetting.JianGeneralProjectCheckRecordFormatAll,
                                        GeneralCheckRecordFormat = appSetting.JianGeneralProjectCheckRecordFormat,
                                        PrimaryCheckRecordAllFormat = appSetting.JianPrimaryProjectCheckRecordFormatAll,
                                        PrimaryCheckRecordFormat = appSetting.JianPrimaryProjectCheckRecordFormat,
                                    });
                                }

                            }
                        }
                    });



                });
            // True is returned even when the dialog is later cancelled, because the edit has been
            // taken over.
            return true;
        }

        /// <summary>
        /// 处理表名称编辑请求内容
        /// </summary>
        private static bool HandlerCellEditForBaoYuanTableName2(Form form, ICommandSender _commandSender, XFunc<string> getTableNameFunc, XFunc<string> getPartNameFunc, AxCell cell, CellPosition position, LinkModel linkModel, ILog log = null)
        {
            // The note is compared case-sensitively here, unlike the Ordinal ignore-case check of
            // the part handler.
            if (linkModel.Note != "e901")
                return false;
            // Captured before Execute and written back first inside it, so the saved cell text
            // stays as the handler found it.
            var originalText = CellUtils.GetCellString(cell, position);
            ThreadUtils.Execute(form, log, _commandSender,
                    () =>
                    {
                        CellUtils.SetCellString(cell, position, originalText);
                        cell.SaveEdit();
                        // Both delegates may be null; the null-conditional calls then give null
                        // names to the default-settings command.
                        var infoFbfxName = getTableNameFunc?.Invoke();
                        var infoPartName = getPartNameFunc?.Invoke();

                        // Settings stored with the cell take precedence; defaults are built from
                        // the cell and the two names only when none are stored.
                        var bydTableNameDataSettings = BydTableNameDataSettings.GetBaoYanSettingFromCell(cell);//获取保存数据
                        #region 信息不完整则获取
                        if (bydTableNameDataSettings == null)
                        {
                            var createResult = _commandSender.SendAndGetResult(new CreateBydDefaultDataSettingsViaDataCommand()
                            {
                                ParamModel = new CreateBydDefaultDataSettingsViaDataCommand.DefaultDataFromParm()
                                {
                                    Cell = cell,
                                    PartNameFromInfo = infoPartName,
                                    FbfxNameFromInfo = infoFbfxName
                                }
                            }, m => m.ReturnResult);

                            // The command's result must be non-null here; if it carries no
                            // settings the local stays null and the handler ends without a dialog.
                            if (createResult.BydTableNameDataSettings != null)
                            {
                                bydTableNameDataSettings = createResult.BydTableNameDataSettings;
                            }
                        }

                        #endregion



                        // Stays null unless the dialog exists and closes with OK, which decides
                        // whether anything is written back to the cell.
                        BydTableNameDataSettings bydTableNameDataSettingsAfterForm = null;
                        if (bydTableNameDataSettings != null)
                        {
                            // A dialog is shown only for the TableNameSettingsWithTableNameAndAdditionalContentForm form type; other form types
                            // do nothing after the cell text is restored.
                            if (bydTableNameDataSettings.FormType == TableNameSettingFormType.TableNameSettingsWithTableNameAndAdditionalContentForm)
                            {
                                // The dialog runs through form.Invoke, and the result is set
                                // inside that call, so it is known once Invoke returns.
                                form.Invoke(() =>
                                {
                                    using (var dialog = new TableNameSettingsWithTableNameAndAdditionalContentForm(bydTableNameDataSettings))
                                    {
                                        dialog.StartPosition = FormStartPosition.CenterParent;

                                        if (dialog.ShowDialog(form) == DialogResult.OK)
                                        {
                                            bydTableNameDataSettingsAfterForm = dialog.Result;
                                        }
                                    }
                                });

                                // Only an OK result is saved back to the cell; the fill command
                                // then uses that result or, on cancel, the stored or default
                                // settings.
                                bydTableNameDataSettingsAfterForm?.ResaveThisBaoYanSettings2Cell(cell);
                                _commandSender.Send(new FillBydInfoCommand()
                                {
                                    Cell = cell,
                                    BydTableNameDataSettingsModel = bydTableNameDataSettingsAfterForm ?? bydTableNameDataSettings,
                                    FillTableTitle = false//5.8 导致调换表头后保存被替代
                                });
                            }
                        }
                    });
            // True does not mean a dialog was shown; a matching note alone is enough.
            return true;
        }

        /// <summary>
        /// 处理专业名称编辑请求内容
        /// </summary>
        private static bool HandlerCellEditForBaoYuanWorkName2(Form form, ICommandSender commandSender, XFunc<string> getTableNameFunc, XFunc<string> getPartNameFunc, AxCell cell, CellPosition position, LinkModel linkModel, ILog log = null)
        {
            // Same flow as the table-name variant, but keyed on note "e902" and using work-name
            // settings with three possible dialogs.
            if (linkModel.Note != "e902")   // 专业名称
                return false;
            var originalText = CellUtils.GetCellString(cell, position);
            ThreadUtils.Execute(form, log, commandSender,
                    () =>
                    {
                        CellUtils.SetCellString(cell, position, originalText);
                        cell.SaveEdit();
                        var infoFbfxName = getTableNameFunc?.Invoke();
                        var infoPartName = getPartNameFunc?.Invoke();

                        // Stored settings are used first; defaults come from the same command the
                        // table-name variant sends, read from its work-name result.
                        var bydWorkNameDataSettings = BydWorkNameDataSettings.GetBaoYanSettingFromCell(cell);//获取保存数据
                        #region 信息不完整则获取
                        if (bydWorkNameDataSettings == null)
                        {
                            var createResult = commandSender.SendAndGetResult(new CreateBydDefaultDataSettingsViaDataCommand()
                            {
                                ParamModel = new CreateBydDefaultDataSettingsViaDataCommand.DefaultDataFromParm()
                                {
                                    Cell = cell,
                                    PartNameFromInfo = infoPartName,
                                    FbfxNameFromInfo = infoFbfxName
                                }
                            }, m => m.ReturnResult);

                            if (createResult.BydWorkNameDataSettings != null)
                            {
                                bydWorkNameDataSettings = createResult.BydWorkNameDataSettings;
                            }
                        }
                        #endregion

                        BydWorkNameDataSettings bydWorkNameDataSettingsAfterForm = null;



                        if (bydWorkNameDataSettings != null)
                        {
                            // Each of the three form types opens its own dialog with the same
                            // settings object; any other value opens none and leaves the result
                            // null.
                            switch (bydWorkNameDataSettings.formType)
                            {
                                case WorkNameSettingFormType.WorkNameSettingsWithAllForm:
                                    form.Invoke(() =>
                                    {
                                        using (var dialog = new WorkNameSettingsWithAllForm(bydWorkNameDataSettings))
                                        {
                                            dialog.StartPosition = FormStartPosition.CenterParent;

                                            if (dialog.ShowDialog(form) == DialogResult.OK)
                                            {
                                                bydWorkNameDataSettingsAfterForm = dialog.Result;
                                            }
                                        }
                                    });
                                    break;
                                case WorkNameSettingFormType.WorkNameSettingsWithPartNameAndAdditionalContentForm:
                                    form.Invoke(() =>
                                    {
                                        using (var dialog = new WorkNameSettingsWithPartNameAndAdditionalContentForm(bydWorkNameDataSettings))
                                        {
                                            dialog.StartPosition = FormStartPosition.CenterParent;
                                            if (dialog.ShowDialog(form) == DialogResult.OK)
                                            {
                                                bydWorkNameDataSettingsAfterForm = dialog.Result;
                                            }
                                        }
                                    });
                                    break;
                                case WorkNameSettingFormType.WorkNameSettingsWithTableNameAndAdditionalContentForm:
                                    form.Invoke(() =>
                                    {
                                        using (var dialog = new WorkNameSettingsWithTableNameAndAdditionalContentForm(bydWorkNameDataSettings))
                                        {
                                            dialog.StartPosition = FormStartPosition.CenterParent;

                                            if (dialog.ShowDialog(form) == DialogResult.OK)
                                            {
                                                bydWorkNameDataSettingsAfterForm = dialog.Result;
                                            }
                                        }
                                    });
                                    break;
                            }
                        }

                        // Only an OK result is saved back to the cell.
                        bydWorkNameDataSettingsAfterForm?.ResaveThisBaoYanSettings2Cell(cell);
                        // The fill command is sent even when no dialog ran or it was cancelled;
                        // its model is then null, as there is no fallback to the loaded settings
                        // here.
                        commandSender.Send(new FillBydInfoCommand()
                        {
                            Cell = cell,
                            BydWorkNameDataSettingsModel = bydWorkNameDataSettingsAfterForm,
                            FillTableTitle = false
                        });

                    });
            return true;
        }

        /// <summary>
        /// 获取保修表名称编辑请求内容，并设置
        /// </summary>
        /// <returns></returns>
        private static bool HandlerCellEditForBaoYuanTableName(Form form, ICommandSender commandSender, InfoModel info, AxCell cell, CellPosition position, LinkModel linkModel, ILog log = null)
        {
            if (linkModel.Note != "e901")
                return false;

            var originalText = CellUtils.GetCellString(cell, position);
            ThreadUtils.Execute(form, log, commandSender,
                    () =>
                    {
                        CellUtils.SetCellString(cell, position, originalText);
                        cell.SaveEdit();

                        // The node's table name becomes the suggested table name, and its node
                        // type decides whether the info title is used as the part name.
                        var unityMb = commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                        {
                            MbNodeId = info.MbNodeId,
                            OfficialMb = info.OfficialMb
                        }, m => m.ReturnInfo);

                        var infoFbfxName = unityMb?.TableName;
                        // For Bu, Zhi and Xiang nodes the part name is empty; for any other type
                        // it is the info title.
                        var infoPartName = IsBuZhiXiang(unityMb.NodeType) ? string.Empty : info.Title;

                        // When the cell has no stored settings a new BaoYanModel supplies
                        // defaults, so the dialog always gets a settings object.
                        var baoYanSetting = BaoYanModel.GetBaoYanSetting(cell) ?? new BaoYanModel();
                        form.Invoke(() =>
                        {
                            // With auto-fill on, the dialog gets null as its initial text;
                            // otherwise it gets the cell's current text.
                            using (var dialog = new TableNameSettingForm(infoFbfxName, baoYanSetting.TableNameAutoFill, baoYanSetting.TableNameAutoFillSubffix,
                                baoYanSetting.TableNameAutoFill ? null : CellUtils.GetCellString(cell, position)))
                            {
                                dialog.StartPosition = FormStartPosition.CenterParent;
                                if (dialog.ShowDialog(form) == DialogResult.OK)
                                {
                                    // The dialog text is written into the cell only when auto-fill
                                    // is turned off; with auto-fill on, the cell is left for the
                                    // fill command.
                                    if (!dialog.Result.AutoFill)
                                    {
                                        CellUtils.SetCellString(cell, position, dialog.Result.Text);
                                    }
                                    // The auto-fill flag and its suffix are saved on every OK,
                                    // whichever way auto-fill was set.
                                    BaoYanModel.SaveTableNameSetting(cell, dialog.Result.AutoFill, dialog.Result.AutoFillSubFixx);
                                    // The delegates return the names captured before the dialog,
                                    // so the fill uses the names found when the handler ran.
                                    commandSender.Send(new FillBaoYanInfoCommand()
                                    {
                                        Cell = cell,
                                        GetPartFunc = () => infoPartName,
                                        GetTableNameFunc = () => infoFbfxName
                                    });
                                }
                            }
                        });

                    });

            // True once the note matched, whether or not the dialog was confirmed.
            return true;
        }

        /// <summary>
        /// 为链接单元格设置单元格内容时，使用此接口处理；SetCellContent
        /// </summary>
        private static bool HandlerCellForLinkContentSelect(Form form, IUnitProjectSettingAccess unitProjectSettingAccess, ICommandSender _commandSender, AxCell cell, CellPosition position, LinkModel varContent)
        {
            // A null model or an empty note means the cell has no link to resolve, so the edit is
            // left to others.
            if (string.IsNullOrEmpty(varContent?.Note))
            {
                return false;
            }

            // Resolves the link id to a path string, which is passed to the dialog; the cell's
            // current text is given as the prior input.
            var pathString = _commandSender.SendAndGetResult(new GetLinkPathStringCommand() { LinkId = varContent.Note }, m => m.ReturnPathString);
            var inputedContent = CellUtils.GetCellString(cell, position);

            // Stays false, so the dialog's last argument is always true.
            var allowManayInput = false;
            using (var dialog = new LinkContentSelectDialog(pathString, getSettingLinks: () =>
            {
                var lianjiedilist = unitProjectSettingAccess?.GetItem(varContent.Note);   // 规范改造，连接删除
                // Splits on each newline character with empties removed, so "a\r\nb" gives two
                // items, not three, and a null setting gives a null array.
                return lianjiedilist?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            },
            inputedContent, saveSettingLinks: (newSettingValues) =>
            {
                // Saving needs the settings store; without it the callback throws a BizException,
                // while loading simply returns null.
                if (unitProjectSettingAccess == null)
                    throw new BizException("无法保存，unitProjectAccess为空");

                // A null list is saved as an empty string; otherwise items are joined with
                // Environment.NewLine, the form that loading splits again.
                var save = newSettingValues == null ? string.Empty : string.Join(Environment.NewLine, newSettingValues);
                unitProjectSettingAccess.SaveItem(varContent.Note, save);
            },
            !allowManayInput))
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                if (dialog.ShowDialog(form) == DialogResult.OK)
                {
                    // A merge position is tried first; the plain cell is written only when that
                    // attempt returns false, and SaveEdit runs in either case.
                    if (!MergeLinkUtils.TrySetCellStringToMergePosition(cell, position, dialog.ReturnContent))
                        CellUtils.SetCellString(cell, position, dialog.ReturnContent);
                    cell.SaveEdit();
                }
            }
            return true;
        }

        /// <summary>
        /// 获取产生 发送命令 给服务器 的请求 方法；在服务端获取信息宝原材料的建议值
        /// </summary>
        private static XAction<string, string> CreateYunNanMaterialInfoAction(ICommandSender _commandSender, IUnitProjectSettingAccess unitProjectSettingAccess)
        {
            return (appraiseUnitName, buildUnitName) =>
            {
                // The settings value and the GetItem callback are taken from
                // unitProjectSettingAccess when the delegate runs, so the store is read only on
                // each call.
                _commandSender.SendAndGetResult(new GetYnMaterialInfoCommand.GetYnMaterialInfoCommandData()
                {
                    AppraiseUnitName = appraiseUnitName,
                    BuildUnitName = buildUnitName,
                    AppraiseUnitSettingProjectMever = unitProjectSettingAccess.GetItem(GarroRa.Utils.Settings.SettingItems.ANTHORYCZZZS_CCJSJYJ),
                    ServerGetUnitSettingCallback = unitProjectSettingAccess.GetItem
                }, m => m.ReturnInfo);
            };
        }
    }
}
