/*
 * Handles three commands against an AxCell sheet control. The batch build reads per-part sample
 * counts from the capacity cell and computes each project's total and check amount from its
 * per-part settings. It writes those amounts, result text and record text into the project's row,
 * stores the per-part check amounts in the JianData kept on the cell, and returns the names of the
 * projects it built. The single-project build reacts to one edited cell in a project row, either
 * spreading "/" across the row or rebuilding the result and record text from a typed check amount.
 * The random-value build reads each project's check amount and the percentage in its result text,
 * so it depends on result text that the other two handlers (or the user) have already put there.
 * It then fills the record area with pass and fail values, and moves any list that does not fit
 * into attachment sheets built from a template page.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Utils;
using BraroRia.Commands.JianGDs;
using BraroRia.Formulas;
using BraroRia.Jians.JianGD;
using BraroRia.Jians.JianDatas;
using BraroRia.Models.Jians;
using BraroRia.Utils;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BraroRia.Handlers
{
    /// <summary>
    /// Keeps no fields; every handler reads and writes only the cell control carried by its
    /// command, so the three handlers share state only through the sheet contents and the saved
    /// JianData.
    /// </summary>
    public class JianGDHandlers : ICommandHandler<BuildProjectsDataCommand>,
        ICommandHandler<BuildProjectDataCommand>, ICommandHandler<BuildProjectsRandomValueCommand>
    {
        /// <summary>
        /// 检查数据列是否位置上有内容
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        private static bool CheckPositionHasContext(AxCell cell, CellPosition position)
        {
            if (position != null)
            {
                var cellString = CellUtils.GetCellString(cell, position);
                if (!StringUtils.IsNullOrWhiteSpace(cellString))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Maps the configured pass-rate decimals 0 to 3 to a numeric format string; any other
        /// value, such as 4 or -1, falls back to two decimals. Callers round the rate to
        /// PassDecimalPoint + 2 digits first, then this format shows PassDecimalPoint digits: with
        /// 1 decimal, 19 of 21 gives 90.476 and is shown as "90.5".
        /// </summary>
        private string GetPassDecimalPointStringFormat(int passDecimalPoint)
        {
            switch (passDecimalPoint)
            {
                case 0:
                    return "0";
                case 1:
                    return "0.0";
                case 2:
                    return "0.00";
                case 3:
                    return "0.000";
                default:
                    return "0.00";
            }
        }

        /// <summary>
        /// Internal counterpart of RandomFillingRangeType that decides which projects the batch
        /// build regenerates: every project, only those whose total or minimum-check cell already
        /// holds text, or only those whose check-amount cell lies inside the current selection.
        /// </summary>
        internal enum BuildRange
        {
            /// <summary>
            /// 全部
            /// </summary>
            Full = 0,
            /// <summary>
            /// 已有数据
            /// </summary>
            HasContext = 1,
            /// <summary>
            /// 选中部分
            /// </summary>
            Selected = 2
        }
        /// <summary>
        /// 生成顶表数据
        /// </summary>
        /// <param name="command"></param>
        public void Handle(BuildProjectsDataCommand command)
        {
            // Batch build for every project in the configuration. It does nothing, and leaves
            // ReturnResult unset, when there is no configuration, when the capacity cell is blank,
            // or when its text cannot be turned into sample counts.
            var cell = command.Cell;

            var jian = JianGDUtils.GetJian(cell);
            if (jian == null)
            {
                return;
            }
            //获取抽样数，以","为分隔符
            var sampleContent = CellUtils.GetCellStringInEditing(cell, jian.CapacityPosition);
            // The capacity cell is read through GetCellStringInEditing, and a blank value stops
            // the build before any cell is written.
            if (StringUtils.IsNullOrWhiteSpace(sampleContent))
            {
                return;
            }

            // Each entry pairs a part name (Key) with its sample count (Value); both amount loops
            // below walk these entries and look each part up in the project's settings.
            var amounts = JianUtils.GenerateCapacityAmounts(sampleContent);
            if (amounts == null)
            {
                return;
            }

            BuildRange buildRange;
            // An explicit range from the command is mapped one to one, and any
            // RandomFillingRangeType value not handled here throws ArgumentOutOfRangeException.
            if (command.BuildRange != null)
            {
                switch (command.BuildRange)
                {
                    case RandomFillingRangeType.HasValueCells:
                        buildRange = BuildRange.HasContext;
                        break;
                    case RandomFillingRangeType.All:
                        buildRange = BuildRange.Full;
                        break;
                    case RandomFillingRangeType.SelectedCells:
                        buildRange = BuildRange.Selected;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("BuildRange");
                }
            }
            else
            {
                // With no explicit range, the mode is chosen automatically. If any project already
                // has text in its total or minimum-check cell, only such projects are refreshed;
                // otherwise every project is filled.
                var has = false;
                foreach (var project in jian.Projects)
                {
                    if (CheckPositionHasContext(cell, project.TotalPosition))
                    {
                        has = true;
                        break;
                    }
                    if (CheckPositionHasContext(cell, project.MinCheckAmountPosition))
                    {
                        has = true;
                        break;
                    }
                }
                if (!has)
                {
                    buildRange = BuildRange.Full;
                }
                else
                {
                    buildRange = BuildRange.HasContext;
                }
            }

            // A missing JianData or CheckAmounts list is created here, so the lookup-or-add step
            // further down can always add to the list.
            var data = JianDataUtils.GetJianData(cell);
            if (data == null)
            {
                data = new JianData();
            }
            if (data.CheckAmounts == null)
            {
                data.CheckAmounts = new List<CheckAmount>();
            }
            CellArea selectedArea = null;
            // The selection is read only in Selected mode; in the other modes selectedArea stays
            // null and is never used.
            if (buildRange == BuildRange.Selected)
            {
                selectedArea = CellUtils.GetSelectedArea(cell);
            }
            var buildProjectNames = new List<string>();
            foreach (var project in jian.Projects)
            {
                // In automatic mode, a project is skipped unless at least one of its per-part
                // check-amount settings has a value. When an explicit range is given, this filter
                // is not applied.
                if (command.BuildRange == null && !project.PartCheckAmountSettings.XAny(m => m.Value != null))
                {
                    continue;
                }
                // The check-amount cell is required: it is the key under which per-part amounts
                // are stored in JianData, and the cell that receives the computed check amount.
                if (project.CheckAmountPosition == null)
                {
                    continue;
                }
                bool hasValue;
                // Uses the same test as the automatic mode detection: text in either the total
                // cell or the minimum-check cell.
                if (CheckPositionHasContext(cell, project.TotalPosition))
                {
                    hasValue = true;
                }
                else if (CheckPositionHasContext(cell, project.MinCheckAmountPosition))
                {
                    hasValue = true;
                }
                else
                {
                    hasValue = false;
                }

                if (buildRange == BuildRange.HasContext && !hasValue)
                {
                    continue;
                }
                // Applies the chosen range. HasContext drops projects with empty cells; Selected
                // keeps a project only if its check-amount cell is inside the selected area; Full
                // keeps every project.
                switch (buildRange)
                {
                    case BuildRange.HasContext:
                        if (!hasValue)
                        {
                            continue; //非生成范围内的，不生成
                        }
                        break;
                    case BuildRange.Selected:
                        if (project.CheckAmountPosition == null || !CellUtils.CheckAreaIncludePostion(selectedArea, project.CheckAmountPosition))
                        {
                            continue; //不在选中范围的不生成
                        }
                        break;
                    case BuildRange.Full:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("buildRange");
                }

                // A "/" in the minimum-check cell, after ClearSpaceAndMore, marks the project as
                // not applicable. It is skipped before any cell or JianData entry is touched, and
                // its name is not returned.
                var cellContent = project.MinCheckAmountPosition != null ? CellUtils.GetCellString(cell, project.MinCheckAmountPosition).ClearSpaceAndMore() : null;
                if (cellContent == "/")
                {
                    continue;
                }

                var total = 0;

                //是否存在全部判断
                var existFullTotal = project.PartTotalAmountSettings.XAny(m => m.Value.Type == AmountSettingType.Full);

                if (project.PartTotalAmountSettings != null)
                {
                    // Parts present in the sample but missing from the settings add nothing.
                    // Multiple multiplies the sample count and raises the result to MinAmount when
                    // one is set; Amount adds a fixed value; Full adds the sample count itself;
                    // Tally and Between are derived in JianUtils. For samples A=10 and B=3, with A
                    // set to Multiple 0.15 and B set to Full, the sum is 1.5 + 3 = 4.5.
                    double sum = 0;

                    foreach (var amount in amounts)
                    {
                        var part = amount.Key;
                        var sampleCount = amount.Value;

                        if (!project.PartTotalAmountSettings.TryGetValue(part, out var setting))
                        {
                            continue;
                        }

                        double itemAmount;
                        switch (setting.Type)
                        {
                            case AmountSettingType.Multiple:
                                itemAmount = sampleCount * setting.Multiple.Value;
                                if (setting.MinAmount != null && itemAmount < setting.MinAmount)
                                {
                                    itemAmount = setting.MinAmount.Value;
                                }
                                break;
                            case AmountSettingType.Amount:
                                itemAmount = setting.Amount.Value;
                                break;
                            case AmountSettingType.Full:
                                itemAmount = sampleCount;
                                break;
                            case AmountSettingType.Tally:
                                itemAmount = JianUtils.GetTallyAmount(sampleCount);
                                break;
                            case AmountSettingType.Between:
                                itemAmount = JianUtils.GetBetweenAmount(setting.BetweenAmount.Value, sampleCount);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("Type");
                        }
                        sum += itemAmount;
                    }
                    // Rounding up happens once, on the summed value, so fractions from several
                    // parts add up before ceiling: 4.5 becomes a total of 5.
                    total = sum.Ceiling();
                }

                var check = 0;

                // Plays the same role for the minimum-check cell and for choosing the "All" result
                // and record formats as existFullTotal does for the total cell.
                var existFullCheck = project.PartCheckAmountSettings.XAny(m => m.Value.Type == AmountSettingType.Full);

                // JianData entries are matched by position, so entries belonging to other projects
                // and to skipped projects survive the rebuild, and a project gets a new entry the
                // first time it is built.
                var foundData = data.CheckAmounts.XFind(m => m.Position.EqualPosition(project.CheckAmountPosition));
                if (foundData == null)
                {
                    foundData = new CheckAmount
                    {
                        Position = project.CheckAmountPosition,
                        PartAmount = new Dictionary<string, int>()
                    };
                    data.CheckAmounts.Add(foundData);
                }
                // The per-part map is replaced on every build, so parts dropped from the settings
                // or the sample do not linger from an earlier build.
                foundData.PartAmount = new Dictionary<string, int>();
                if (project.PartCheckAmountSettings != null)
                {
                    // Same per-part calculation as the total above, but driven by the check-amount
                    // settings; each part's value is also stored for later use.
                    double sum = 0;
                    foreach (var amount in amounts)
                    {
                        var part = amount.Key;
                        var sampleCount = amount.Value;

                        if (!project.PartCheckAmountSettings.TryGetValue(part, out var setting))
                        {
                            continue;
                        }

                        double itemAmount;
                        switch (setting.Type)
                        {
                            case AmountSettingType.Multiple:
                                itemAmount = sampleCount * setting.Multiple.Value;
                                if (setting.MinAmount != null && itemAmount < setting.MinAmount)
                                {
                                    itemAmount = setting.MinAmount.Value;
                                }
                                break;
                            case AmountSettingType.Amount:
                                itemAmount = setting.Amount.Value;
                                break;
                            case AmountSettingType.Full:
                                itemAmount = sampleCount;
                                break;
                            case AmountSettingType.Tally:
                                itemAmount = JianUtils.GetTallyAmount(sampleCount);
                                break;
                            case AmountSettingType.Between:
                                itemAmount = JianUtils.GetBetweenAmount(setting.BetweenAmount.Value, sampleCount);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("Type");
                        }
                        sum += itemAmount;
                        // Each stored part amount is floored, while the project check amount is
                        // the ceiling of the unrounded sum. Parts of 1.5 and 1.5 are stored as 1
                        // and 1, yet the check is 3. An empty part name still counts toward the
                        // sum but is not stored.
                        if (!string.IsNullOrEmpty(part))
                        {
                            foundData.PartAmount.Add(part, itemAmount.Floor());
                        }
                    }
                    check = sum.Ceiling();
                }

                int passAmount;
                double passPercent;
                // Primary projects pass every checked point. Others pass ceil(check × rate / 100):
                // with check 21 and a rate of 90, 18.9 becomes 19. GetPassPercentFunc is invoked
                // once for each non-primary project.
                if (project.IsPrimary)
                {
                    passAmount = check;
                    passPercent = 100;
                }
                else
                {
                    passAmount = (1.0 * check * command.GetPassPercentFunc() / 100).Ceiling();
                    // A zero check amount yields a rate of 0 instead of a division by zero.
                    passPercent = check == 0 ? 0 : Math.Round(100.0 * passAmount / check, command.PassDecimalPoint + 2, MidpointRounding.AwayFromZero);
                }

                // The total cell gets "全", the positive total, or is cleared when the total is 0.
                if (project.TotalPosition != null)
                {
                    if (existFullTotal)
                    {
                        CellUtils.SetCellString(cell, project.TotalPosition, "全");
                    }
                    else
                    {
                        if (total > 0)
                        {
                            CellUtils.SetCellString(cell, project.TotalPosition, total.ToString());
                        }
                        else
                        {
                            CellUtils.SetCellString(cell, project.TotalPosition, string.Empty);
                        }
                    }
                }
                // The minimum-check cell follows the same rule, using existFullCheck and the check
                // amount.
                if (project.MinCheckAmountPosition != null)
                {
                    if (existFullCheck)
                    {
                        CellUtils.SetCellString(cell, project.MinCheckAmountPosition, "全");
                    }
                    else
                    {
                        if (check > 0)
                        {
                            CellUtils.SetCellString(cell, project.MinCheckAmountPosition, check.ToString());
                        }
                        else
                        {
                            CellUtils.SetCellString(cell, project.MinCheckAmountPosition, string.Empty);
                        }
                    }
                }
                // The check-amount cell always gets the number (or is cleared when it is 0), never
                // "全"; the single-project handler and the random-value handler read it as a
                // number.
                if (project.CheckAmountPosition != null)
                {
                    if (check > 0)
                    {
                        CellUtils.SetCellString(cell, project.CheckAmountPosition, check.ToString());
                    }
                    else
                    {
                        CellUtils.SetCellString(cell, project.CheckAmountPosition, string.Empty);
                    }
                }
                if (project.ResultPosition != null)
                {
                    // Result text is built only when pass rates are enabled and something is
                    // checked; otherwise the primary or general "unchecked" text is written.
                    if (command.BuildPassPercent)
                    {
                        if (check > 0)
                        {
                            string format;

                            if (project.IsPrimary)
                            {
                                // Formats are chosen by primary versus general and by whether any
                                // part is Full. Placeholders {总数}, {合格率}, {不合格数} and {合格数} become
                                // check, the formatted rate plus "%", check − passAmount, and
                                // passAmount. For example, check 21 with 19 passing at one decimal
                                // gives 21, "90.5%", 2 and 19.
                                format = existFullCheck ? command.PrimaryCheckResultAllFormat : command.PrimaryCheckResultFormat;
                            }
                            else
                            {
                                format = existFullCheck ? command.GeneralCheckResultAllFormat : command.GeneralCheckResultFormat;
                            }
                            var unPassAmount = check - passAmount;
                            var append = format
                                ?.Replace("{总数}", check.ToString())
                                ?.Replace("{合格率}", passPercent.ToString(GetPassDecimalPointStringFormat(command.PassDecimalPoint)) + "%")
                                ?.Replace("{不合格数}", unPassAmount.ToString())
                                ?.Replace("{合格数}", passAmount.ToString());
                            CellUtils.SetCellString(cell, project.ResultPosition, append);
                        }
                        else
                        {
                            var defaultValue = project.IsPrimary ? command.PrimaryUnCheckResult : command.GeneralUnCheckResult;
                            CellUtils.SetCellString(cell, project.ResultPosition, defaultValue);
                        }
                    }
                    else
                    {
                        var defaultValue = project.IsPrimary ? command.PrimaryUnCheckResult : command.GeneralUnCheckResult;
                        CellUtils.SetCellString(cell, project.ResultPosition, defaultValue);
                    }
                }
                // Projects with a formula, a single random setting or multiple random settings
                // keep their record area for the values written by the random-value handler, so
                // record text is written only for projects with none of these.
                if (project.FormulaSetting == null && project.RandomSetting == null && (project.MultipleRandomSettings == null || project.MultipleRandomSettings.Count == 0))
                {
                    if (project.RecordArea != null)
                    {
                        // When check is 0, the record area is left exactly as it was; it is
                        // neither merged nor cleared.
                        if (check > 0)
                        {
                            string append;
                            if (command.BuildPassPercent)
                            {
                                string format;
                                if (project.IsPrimary)
                                {
                                    format = existFullCheck ? command.PrimaryCheckRecordAllFormat : command.PrimaryCheckRecordFormat;
                                }
                                else
                                {
                                    format = existFullCheck ? command.GeneralCheckRecordAllFormat : command.GeneralCheckRecordFormat;
                                }
                                var unPassAmount = check - passAmount;

                                append = format?.Replace("{总数}", check.ToString())
                                    ?.Replace("{合格率}", passPercent.ToString(GetPassDecimalPointStringFormat(command.PassDecimalPoint)) + "%")
                                    ?.Replace("{不合格数}", unPassAmount.ToString())
                                    ?.Replace("{合格数}", passAmount.ToString());
                            }
                            else
                            {
                                // With pass rates disabled, the merged record cell is emptied.
                                append = string.Empty;
                            }

                            // The record area is merged into one cell and the text goes into the
                            // position MergeCells returns.
                            var mergePosition = CellUtils.MergeCells(cell, project.RecordArea);
                            CellUtils.SetCellString(cell, mergePosition, append);
                        }
                    }
                }

                // Only projects that passed every skip rule above are reported, in configuration
                // order.
                buildProjectNames.Add(project.Name);
            }
            // JianData is saved once, after the loop, so all of this run's per-part changes are
            // stored together.
            JianDataUtils.SaveJianData(cell, data);
            command.ReturnResult = new BuildProjectsDataCommand.ResultModel
            {
                BuildedProjectNames = buildProjectNames
            };
        }
        /// <summary>
        /// 构建项目数据
        /// </summary>
        /// <param name="command"></param>
        public void Handle(BuildProjectDataCommand command)
        {
            // Reacts to one edited cell. The project is the first one whose check-amount cell is
            // on the same sheet and row as the edit, so the edit can fall in any column of that
            // row.
            var cell = command.Cell;

            var changePosition = command.ChangePosition;
            var jian = JianGDUtils.GetJian(cell);
            if (jian == null)
            {
                return;
            }
            var project = jian.Projects.Find(p => p.CheckAmountPosition != null && changePosition.Sheet == p.CheckAmountPosition.Sheet && changePosition.Row == p.CheckAmountPosition.Row);
            if (project == null)
            {
                return;
            }
            // An edit to the total or minimum-check cell acts only when the new text is "/", which
            // marks the whole row as not applicable. Numeric edits there are not recalculated by
            // this handler.
            if (changePosition.EqualPosition(project.TotalPosition) || changePosition.EqualPosition(project.MinCheckAmountPosition))
            {
                var changeValue = CellUtils.GetCellStringInEditing(cell, changePosition);

                if (StringUtils.IsNullOrWhiteSpace(changeValue))
                {
                    return;
                }

                if (changeValue.Trim() == "/")
                {
                    if (project.MinCheckAmountPosition != null)
                    {
                        CellUtils.SetCellString(cell, project.MinCheckAmountPosition, "/");
                    }
                    if (project.CheckAmountPosition != null)
                    {
                        CellUtils.SetCellString(cell, project.CheckAmountPosition, "/");
                    }
                    if (project.ResultPosition != null)
                    {
                        CellUtils.SetCellString(cell, project.ResultPosition, "/");
                    }
                    if (project.TotalPosition != null)
                    {
                        CellUtils.SetCellString(cell, project.TotalPosition, "/");
                    }
                }
            }
            else if (changePosition.EqualPosition(project.CheckAmountPosition))
            {
                // An edit to the check-amount cell needs both a result cell and a record area;
                // without either, nothing is written.
                if (project.ResultPosition == null
                    || project.RecordArea == null)
                {
                    return;
                }
                var changeValue = CellUtils.GetCellStringInEditing(cell, changePosition);

                // Clearing the check amount clears only the result cell; the record area is left
                // as it is.
                if (StringUtils.IsNullOrWhiteSpace(changeValue))
                {
                    CellUtils.SetCellString(cell, project.ResultPosition, "");
                }
                else if (changeValue.Trim() == "/")
                {
                    CellUtils.SetCellString(cell, project.ResultPosition, "/");
                }
                else
                {
                    // double.TryParse uses the current culture; text that does not parse leaves
                    // both cells unchanged.
                    if (!double.TryParse(changeValue, out var checkAmount))
                    {
                        return;
                    }
                    string append, recordAppend;
                    if (command.BuildPassPercent)
                    {
                        // Unlike the batch build, which knows the part settings, this handler
                        // detects the "All" case from the sheet, by checking whether the
                        // minimum-check cell reads "全".
                        var allData = project.MinCheckAmountPosition != null && CellUtils.GetCellString(cell, project.MinCheckAmountPosition)?.Trim() == "全";
                        string format, recordFormat;
                        if (project.IsPrimary)
                        {
                            format = allData ? command.PrimaryCheckResultAllFormat : command.PrimaryCheckResultFormat;
                            recordFormat = allData ? command.PrimaryCheckRecordAllFormat : command.PrimaryCheckRecordFormat;
                        }
                        else
                        {
                            format = allData ? command.GeneralCheckResultAllFormat : command.GeneralCheckResultFormat;
                            recordFormat = allData ? command.GeneralCheckRecordAllFormat : command.GeneralCheckRecordFormat;
                        }

                        // Same pass arithmetic as the batch build, but applied to the typed amount
                        // as a double. For a general project with 20 checked and a rate of 90,
                        // passcheck is 18, unpasscheck is 2 and the rate is 90, shown as "90.00%"
                        // with two decimals. A primary project gets 0 failures and 100%.
                        double passBfb, passcheck, unpasscheck;

                        if (project.IsPrimary)
                        {
                            passcheck = checkAmount;
                            unpasscheck = 0;
                            passBfb = 100;
                        }
                        else
                        {
                            passcheck = Convert.ToInt32(Math.Ceiling(1.0 * checkAmount * command.GetPassPercentFunc() / 100));
                            unpasscheck = checkAmount - passcheck;
                            passBfb = checkAmount == 0 ? 0 : Math.Round(100.0 * passcheck / checkAmount, command.PassDecimalPoint + 2, MidpointRounding.AwayFromZero);
                        }


                        // The result text and the record text use the same four placeholders and
                        // values and differ only in the format they start from.
                        append = format?.Replace("{总数}", checkAmount.ToString())
                            ?.Replace("{合格率}", passBfb.ToString(GetPassDecimalPointStringFormat(command.PassDecimalPoint)) + "%")
                            ?.Replace("{不合格数}", unpasscheck.ToString())
                            ?.Replace("{合格数}", passcheck.ToString());

                        recordAppend = recordFormat?.Replace("{总数}", checkAmount.ToString())
                            ?.Replace("{合格率}", passBfb.ToString(GetPassDecimalPointStringFormat(command.PassDecimalPoint)) + "%")
                            ?.Replace("{不合格数}", unpasscheck.ToString())
                            ?.Replace("{合格数}", passcheck.ToString());
                    }
                    else
                    {
                        append = string.Empty;
                        recordAppend = string.Empty;
                    }

                    CellUtils.SetCellString(cell, project.ResultPosition, append);
                    // Record text is written only for items without formula or random settings, so
                    // generated values are not overwritten.
                    if (project.FormulaSetting == null && project.RandomSetting == null && (project.MultipleRandomSettings == null || project.MultipleRandomSettings.Count == 0))
                    {
                        // The record area is merged into one cell before the text is written, as
                        // in the batch build.
                        var mergePosition = CellUtils.MergeCells(cell, project.RecordArea);
                        CellUtils.SetCellString(cell, mergePosition, recordAppend);
                    }
                }
            }
        }

        /// <summary>
        /// 构建随机数
        /// </summary>
        /// <param name="command"></param>
        public void Handle(BuildProjectsRandomValueCommand command)
        {
            // Fills record areas with random values for each eligible project, then rebuilds the
            // attachment sheets for lists too long for their record area.
            var cell = command.Cell;

            var jian = JianGDUtils.GetJian(cell);
            if (jian == null)
            {
                return;
            }

            var data = JianDataUtils.GetJianData(cell);
            // Each entry is the value list of a project that did not fit. Its index + 1 is both
            // the "第N条" reference written in the record area and the serial number shown in the
            // attachment.
            var randomWarnings = new List<List<RandomValue>>();

            CellUtils.SetDefaultImage(cell);

            foreach (var project in jian.Projects)
            {
                // A null ProjectNames processes every project; otherwise only the named ones are
                // processed.
                if (command.ProjectNames != null && !command.ProjectNames.Contains(project.Name))
                {
                    continue;
                }
                if (project.CheckAmountPosition == null)
                {
                    continue;
                }
                if (project.ResultPosition == null)
                {
                    continue;
                }
                if (project.RecordArea == null)
                {
                    continue;
                }
                var checkAmountValue = CellUtils.GetCellString(cell, project.CheckAmountPosition);
                var resultValue = CellUtils.GetCellString(cell, project.ResultPosition);

                // A project needs both a check amount and result text; the pass rate is read back
                // out of the result text.
                if (StringUtils.IsNullOrWhiteSpace(checkAmountValue)
                    || StringUtils.IsNullOrWhiteSpace(resultValue))
                {
                    continue;
                }
                #region 从结果中取合格率
                // The rate is the first number directly followed by "%", so result text reading
                // "... 90.00%" yields 90. Formats without a percentage, and a rate of 0, skip the
                // project.
                var dotMatch = new Regex("(\\d+(\\.\\d+)?%)").Match(resultValue);

                if (!dotMatch.Success)
                {
                    continue;
                }

                if (!double.TryParse(dotMatch.Value.Replace("%", ""), out var passPercent)) continue;
                if (passPercent <= 0) continue;

                #endregion

                // The check amount must parse as a positive number.
                if (!double.TryParse(checkAmountValue, out var checkAmount) || checkAmount <= 0) continue;

                var total = checkAmount.Ceiling();
                // Math.Round with no mode rounds a midpoint to the even neighbour: a total of 5 at
                // 90% gives 4.5, which becomes 4; 21 at 90.476% gives 18.99996, which becomes 19.
                var passAmount = Math.Round(1.0 * total * passPercent / 100).Ceiling();

                // The project's own random setting is the default; the formula branch or a checked
                // multiple setting replaces it.
                RandomSetting settings = project.RandomSetting; //项目的随机数设置

                // Formula variables are looked up by name among the sheet variables and read as
                // numbers from their cells. A missing variable, a missing position, or a value
                // that is unparsable, NaN or infinite throws FormatException, which the catch
                // below reports.
                if (project.FormulaSetting != null && !StringUtils.IsNullOrWhiteSpace(project.FormulaSetting.Formula))
                {
                    try
                    {
                        var variables = JianGDFormula.GetVariables(cell);

                        var result = JianGDFormula.Calculate(project.FormulaSetting, name =>
                        {
                            var variable = variables.Find(v => v.Name == name);
                            if (variable == null || variable.Position == null)
                                throw new FormatException("未找到变量：" + name);

                            return double.TryParse(CellUtils.GetCellString(cell, variable.Position), out var value) &&
                                   !double.IsNaN(value) && !double.IsInfinity(value)
                                ? value
                                : throw new FormatException("变量值无效：" + name);
                        });

                        // A formula range gives no way to produce failing values, so it only works
                        // when every point passes, that is when passAmount equals total.
                        if (passAmount != total)
                            throw new FormatException("公式项目尚未设置不合格扩展范围，请使用100%合格率。");

                        // Decimal digits use RandomLess2DecimalDigits for a range of exactly 0 to
                        // 2 and RandomDecimalDigits otherwise, and are then raised to at least
                        // what GetDigLength returns for either bound.
                        var digitCount = result.Minimum == 0 && result.Maximum == 2 ? command.RandomLess2DecimalDigits : command.RandomDecimalDigits;
                        digitCount = Math.Max(digitCount, Math.Max(CommonUtils.GetDigLength(result.Minimum), CommonUtils.GetDigLength(result.Maximum)));
                        var increment = Math.Pow(10, -digitCount);
                        // Excluded bounds are moved inward by one step of 10^-digits. With
                        // digitCount 1, a range of 0 to 5 excluding the minimum becomes 0.1 to 5;
                        // a range of 1 to 1.1 excluding both ends gives 1.1 to 1.0, which is
                        // rejected below.
                        var startValue = result.Minimum + (result.ExcludeMinimum ? increment : 0);
                        var endValue = result.Maximum - (result.ExcludeMaximum ? increment : 0);

                        if (startValue > endValue)
                            throw new FormatException("按当前精度没有满足公式的可用数值。");

                        //项目随机数范围由公式计算得出
                        settings = new RandomSetting
                        {
                            StartValue = startValue,
                            EndValue = endValue,
                            MinValue = startValue,
                            MaxValue = endValue
                        };
                    }
                    catch (Exception ex)
                    {
                        // Any error in the formula stage shows a message and ends the whole
                        // command. Record areas already written for earlier projects stay, and the
                        // sheet cleanup and attachment steps do not run.
                        MessageBox.Show($"项目“{project.Name}”公式计算失败：{ex.Message}");
                        return;
                    }

                }
                else if (project.MultipleRandomSettings?.Count > 0)
                {
                    // For each multiple setting in order, the code scans upward in its column,
                    // from its own row, to the nearest checkbox cell. If that box is checked, the
                    // setting is used and the search ends. If it is unchecked, or no checkbox is
                    // found, the next setting is tried. If none is checked, the project's own
                    // setting remains.
                    var found = false;

                    foreach (var v in project.MultipleRandomSettings)
                    {
                        for (var r = v.Position.Row; r >= 00; r--)
                        {
                            var checkPosition = new CellPosition
                            {
                                Sheet = v.Position.Sheet,
                                Row = r,
                                Col = v.Position.Col
                            };
                            if (CellUtils.GetCellType(cell, checkPosition) != CellType.CheckBox)
                            {
                                continue;
                            }
                            if (CellUtils.GetCheckStatus(cell, checkPosition))
                            {
                                settings = v;
                                found = true;
                            }
                            break;
                        }
                        if (found)
                        {
                            break;
                        }
                    }
                }   
                
                // A project with no range from any source is skipped and its record area is left
                // untouched.
                if (settings == null)
                {
                    continue;
                }

                // Same digit rule as in the formula branch, but without raising it to match the
                // bounds.
                var randomDecimalDigits = settings.StartValue == 0 && settings.EndValue == 2 ? command.RandomLess2DecimalDigits : command.RandomDecimalDigits;

                #region 生成检批里的本项目数据

                // passAmount values are generated as passing and total − passAmount as failing, so
                // the list holds total values. The result of Intermingle replaces the list before
                // placement.
                var array = new List<RandomValue>();
                for (var i = 0; i < passAmount; i++)
                {
                    var checkValue = CommonUtils.CreateRandomNumber(true, randomDecimalDigits, settings.StartValue, settings.EndValue, settings.MinValue, settings.MaxValue);
                    array.Add(new RandomValue { Value = checkValue, IsPass = true });
                }
                for (var i = 0; i < total - passAmount; i++)
                {
                    var checkValue = CommonUtils.CreateRandomNumber(false, randomDecimalDigits, settings.StartValue, settings.EndValue, settings.MinValue, settings.MaxValue);
                    array.Add(new RandomValue { Value = checkValue, IsPass = false });
                }
                array = array.Intermingle();

                // Images and text are cleared while the area may still be merged. The positions
                // are read again after UnMergeCells, so that the values are placed into individual
                // cells.
                foreach (var p in CellUtils.GetCellPositions(cell, project.RecordArea))
                {
                    CellUtils.DeleteImage(cell, p);
                    CellUtils.SetCellString(cell, p, string.Empty);
                }

                CellUtils.UnMergeCells(cell, project.RecordArea);
                var checkPositions = CellUtils.GetCellPositions(cell, project.RecordArea);
                foreach (var checkPosition in checkPositions)
                {
                    CellUtils.SetCellString(cell, checkPosition, string.Empty);
                }
                // When the area has at least as many cells as values, the values go in cell order.
                // A failing value gets the icon chosen in RandomFailNumberIcon; ShanJiaoXing and
                // MoRen produce the same image.
                if (checkPositions.Count >= array.Count)
                {
                    for (var j = 0; j < array.Count; j++)
                    {
                        var value = array[j];
                        var position = checkPositions[j];

                        if (!value.IsPass)
                        {
                            switch (command.RandomFailNumberIcon)
                            {
                                case RandomFailNumberIconType.ShanJiaoXing:
                                case RandomFailNumberIconType.MoRen:
                                    CellUtils.SetCellShangJiaoImage(cell, position);
                                    break;
                                case RandomFailNumberIconType.YuanXing:
                                    CellUtils.SetCellYuanImage(cell, position);
                                    break;
                                case RandomFailNumberIconType.FangXing:
                                    CellUtils.SetCellFangImage(cell, position);
                                    break;
                                case RandomFailNumberIconType.Kongbai:
                                    CellUtils.SetCellKongBai(cell, position);
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException("RandomFailNumberIcon");
                            }
                        }

                        CellUtils.SetCellString(cell, position, value.Value.ToString());
                    }
                }
                else
                {
                    // When the values do not fit, the list is queued for the attachment, and the
                    // merged record area points to it by its position in the queue: the third such
                    // project reads 第3条.
                    randomWarnings.Add(array);
                    var mergePosition = CellUtils.MergeCells(cell, project.RecordArea);
                    CellUtils.SetCellString(cell, mergePosition, $"见附表评定：第{randomWarnings.Count}条");
                }
                #endregion
            }

            // max is the number of sheets used by the form itself: the highest sheet holding a
            // check-amount cell, plus 1, with a null position counting as sheet 0. Sheets past
            // that are deleted from the last one down, before attachment sheets are appended.
            var max = jian.Projects.XMax(m => (m.CheckAmountPosition?.Sheet ?? 0)) + 1;

            while (true)
            {
                var maxSheet = CellUtils.GetSheetCount(cell) - 1;
                if (maxSheet > max - 1)
                {
                    CommonUtils.DeleteSheet(cell, maxSheet);
                }
                else
                {
                    break;
                }
            }

            // Without overflowing lists, the command ends after this sheet cleanup.
            if (randomWarnings.Count == 0)
            {
                return;
            }

            // The attachment template comes from a callback; a missing callback or null bytes
            // skips the attachment while the record areas keep their 第N条 references.
            var pageBytes = command.GetAttachmentPageCellFunc?.Invoke();
            if (pageBytes == null)
            {
                return;
            }
            var pageCell = CellUtils.GetCellFromPool(pageBytes);
            try
            {
                // The template is described by named areas. The serial-number and record areas are
                // required, the amount, pass-count and pass-rate areas are optional, and every
                // area present must span the same rows as the serial-number area, or a
                // BizException leaves the handler.
                var xuhaoArea = CellUtils.GetAreaVarArea(pageCell, "序号[]");
                var checkRecordArea = CellUtils.GetAreaVarArea(pageCell, "检查记录[]");
                var checkAmountArea = CellUtils.GetAreaVarArea(pageCell, "抽样数量[]");
                var passAmountArea = CellUtils.GetAreaVarArea(pageCell, "合格点数[]");
                var passRateArea = CellUtils.GetAreaVarArea(pageCell, "合格率[]");
                var nameArea = CellUtils.GetCellPositionByCellVar(pageCell, "检验批名称");
                if (xuhaoArea == null)
                {
                    throw new BizException("序号区域未设置");
                }

                if (checkRecordArea == null)
                {
                    throw new BizException("检验记录区域未设置");
                }

                var startRow = xuhaoArea.StartRow;
                var endRow = xuhaoArea.EndRow;
                if (checkRecordArea.StartRow != startRow)
                {
                    throw new BizException("检验记录区域StartRow未对齐");
                }

                if (checkRecordArea.EndRow != endRow)
                {
                    throw new BizException("检验记录区域EndRow未对齐");
                }

                if (checkAmountArea != null)
                {
                    if (checkAmountArea.StartRow != startRow)
                    {
                        throw new BizException("抽样数区域StartRow未对齐");
                    }

                    if (checkAmountArea.EndRow != endRow)
                    {
                        throw new BizException("抽样数区域EndRow未对齐");
                    }
                }

                if (passAmountArea != null)
                {
                    if (passAmountArea.StartRow != startRow)
                    {
                        throw new BizException("合格数区域StartRow未对齐");
                    }

                    if (passAmountArea.EndRow != endRow)
                    {
                        throw new BizException("合格数区域EndRow未对齐");
                    }
                }

                if (passRateArea != null)
                {
                    if (passRateArea.StartRow != startRow)
                    {
                        throw new BizException("合格率区域StartRow未对齐");
                    }

                    if (passRateArea.EndRow != endRow)
                    {
                        throw new BizException("合格率区域EndRow未对齐");
                    }
                }

                if (nameArea != null)
                {
                    // The title callback's text, with the fixed suffix, fills the template's name
                    // cell when that cell exists.
                    var name = command.GetJianTitleFunc?.Invoke() + "检验批质量验收记录";
                    CellUtils.SetCellString(pageCell, nameArea, name);
                }
                var outputRandoms = new List<OutputRandomRow>();
                // perRows is the width of the record area in columns, that is the number of values
                // per attachment row; perSheetRows is the number of rows per attachment sheet.
                var perRows = checkRecordArea.EndCol - checkRecordArea.StartCol + 1;
                var perSheetRows = checkRecordArea.EndRow - checkRecordArea.StartRow + 1;

                // Each list takes ceil(count / perRows) consecutive rows. A running row number is
                // split into sheet = floor(rowNo / perSheetRows) and row = rowNo % perSheetRows.
                // With 10 columns and 20 rows, lists of 25 and 180 values take rows 0–2 and 3–20,
                // so the last row lands on sheet 1, row 0.
                var rowIndex = 0;
                foreach (var randomList in randomWarnings)
                {
                    var groupCheckAmount = randomList.Count;
                    var groupRows = (1.0 * groupCheckAmount / perRows).Ceiling();

                    // The attachment's pass count and rate are recounted from the flags in the
                    // list. IndexOf compares list references, so each list finds its own position.
                    var groupPassAmount =
                        randomList.XCount(m => m.IsPass);

                    var group = new OutputRandomGroup
                    {
                        CheckAmount = groupCheckAmount,
                        QualifiedAmount = groupPassAmount,
                        QualifiedRate = groupPassAmount == 0 ? 0 :
                            Math.Round(100.0 * groupPassAmount / groupCheckAmount, command.PassDecimalPoint + 2, MidpointRounding.AwayFromZero),
                        SerialNo = randomWarnings.IndexOf(randomList) + 1
                    };

                    for (var groupRowNo = 0; groupRowNo < groupRows; groupRowNo++)
                    {
                        var rowNo = rowIndex + groupRowNo;

                        var outputRow = new OutputRandomRow
                        {
                            Sheet = (rowNo * 1.0 / perSheetRows).Floor(),
                            Row = rowNo % perSheetRows,
                            Group = group,
                            Values = new List<RandomValue>()
                        };

                        // Row groupRowNo takes values groupRowNo × perRows up to the next
                        // multiple; the last row of a list may be partly filled.
                        for (var col = groupRowNo * perRows; col < (groupRowNo + 1) * perRows; col++)
                        {
                            if (col >= groupCheckAmount)
                            {
                                break;
                            }

                            outputRow.Values.Add(randomList[col]);
                        }

                        outputRandoms.Add(outputRow);
                    }



                    rowIndex += groupRows;
                }

                // The total number of attachment sheets; it is used only to decide whether sheet
                // labels are numbered.
                var sheetCount = (1.0 * rowIndex / perSheetRows).Ceiling();

                // A linked list is used so each row can look at the row before it when deciding
                // whether to merge.
                for (var outputRow = new LinkedList<OutputRandomRow>(outputRandoms).First; outputRow != null; outputRow = outputRow.Next)
                {
                    var randomValue = outputRow.Value;
                    // Attachment sheet numbers are relative and are shifted past the form's own
                    // sheets by max.
                    var sheet = randomValue.Sheet + max;

                    //实际表数量
                    var curSheetCount = CellUtils.GetSheetCount(cell);

                    // Rows arrive in increasing sheet order, so the template is merged in when a
                    // row first needs a sheet beyond the current count.
                    if (sheet >= curSheetCount)
                    {
                        CellUtils.MergeSheet(cell, pageCell);
                    }

                    var sheetLabel = sheetCount > 1 ? $"评定附表{randomValue.Sheet + 1}" : "评定附表";
                    CellUtils.SetSheetLabel(cell, sheet, sheetLabel);

                    // Each row's sheet is made current before it is written; sheet 0 is made
                    // current again once all rows are done.
                    CellUtils.SetCurrentSheet(cell, sheet);
                    var startInsertSheet = randomValue.Sheet + max;
                    var startInsertRow = xuhaoArea.StartRow + randomValue.Row;

                    // A row continues the previous one only if it is not the first row of a sheet,
                    // is on the same sheet, and belongs to the same group (compared by reference).
                    // Continuing rows extend the merged serial and statistic cells; a group that
                    // moves onto a new sheet gets its serial number and statistics written again
                    // at row 0.
                    var lastAvailable = outputRow.Value.Row > 0 && outputRow.Previous != null && outputRow.Previous.Value.Sheet == outputRow.Value.Sheet &&
                                        outputRow.Previous.Value.Group == randomValue.Group;

                    var xuhaoPosition = new CellPosition
                    {
                        Sheet = startInsertSheet,
                        Row = startInsertRow,
                        Col = xuhaoArea.StartCol//开始列
                    };
                    if (lastAvailable)
                    {
                        // The position above comes from GetNextPosition, and the merge runs from
                        // its row down to this row, so the merged block grows by one row for each
                        // continuing row.
                        var mergeStartPosition = CellUtils.GetNextPosition(cell, xuhaoPosition, CellUtils.NextPositionDirection.Top);
                        CellUtils.MergeCells(cell, new CellArea
                        {
                            Sheet = startInsertSheet,
                            StartRow = mergeStartPosition.Row,
                            EndRow = xuhaoPosition.Row,
                            StartCol = xuhaoArea.StartCol,
                            EndCol = xuhaoArea.EndCol
                        });
                    }
                    else
                    {
                        CellUtils.SetCellString(cell, xuhaoPosition, randomValue.Group.SerialNo.ToString());
                    }

                    // Values are written left to right from the record area's first column, and
                    // failing ones get the same icons as in the form's record area.
                    for (var j = 0; j < randomValue.Values.Count; j++)
                    {
                        var value = randomValue.Values[j];
                        var resultPosition = new CellPosition
                        {
                            Sheet = startInsertSheet,
                            Row = startInsertRow,
                            Col = checkRecordArea.StartCol + j//开始列
                        };

                        if (!value.IsPass)
                        {
                            switch (command.RandomFailNumberIcon)
                            {
                                case RandomFailNumberIconType.ShanJiaoXing:
                                case RandomFailNumberIconType.MoRen:
                                    CellUtils.SetCellShangJiaoImage(cell, resultPosition);
                                    break;
                                case RandomFailNumberIconType.YuanXing:
                                    CellUtils.SetCellYuanImage(cell, resultPosition);
                                    break;
                                case RandomFailNumberIconType.FangXing:
                                    CellUtils.SetCellFangImage(cell, resultPosition);
                                    break;
                                case RandomFailNumberIconType.Kongbai:
                                    CellUtils.SetCellKongBai(cell, resultPosition);
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException("RandomFailNumberIcon");
                            }
                        }

                        CellUtils.SetCellString(cell, resultPosition, value.Value.ToString());
                    }


                    // The optional columns follow the same rule: merge upward on a continuing row,
                    // or write the group's figure on its first row.
                    if (checkAmountArea != null)
                    {
                        var checkAmountPosition = new CellPosition
                        {
                            Sheet = startInsertSheet,
                            Row = startInsertRow,
                            Col = checkAmountArea.StartCol//开始列
                        };
                        if (lastAvailable)
                        {
                            var mergeStartPosition = CellUtils.GetNextPosition(cell, checkAmountPosition, CellUtils.NextPositionDirection.Top);
                            CellUtils.MergeCells(cell, new CellArea
                            {
                                Sheet = startInsertSheet,
                                StartRow = mergeStartPosition.Row,
                                EndRow = checkAmountPosition.Row,
                                StartCol = checkAmountArea.StartCol,
                                EndCol = checkAmountArea.EndCol
                            });
                        }
                        else
                        {
                            CellUtils.SetCellString(cell, checkAmountPosition, randomValue.Group.CheckAmount.ToString());
                        }
                    }

                    if (passAmountArea != null)
                    {
                        var qualifiedAmountPosition = new CellPosition
                        {
                            Sheet = startInsertSheet,
                            Row = startInsertRow,
                            Col = passAmountArea.StartCol//开始列
                        };
                        if (lastAvailable)
                        {
                            var mergeStartPosition = CellUtils.GetNextPosition(cell, qualifiedAmountPosition, CellUtils.NextPositionDirection.Top);
                            CellUtils.MergeCells(cell, new CellArea
                            {
                                Sheet = startInsertSheet,
                                StartRow = mergeStartPosition.Row,
                                EndRow = qualifiedAmountPosition.Row,
                                StartCol = passAmountArea.StartCol,
                                EndCol = passAmountArea.EndCol
                            });
                        }
                        else
                        {
                            CellUtils.SetCellString(cell, qualifiedAmountPosition, randomValue.Group.QualifiedAmount.ToString());
                        }
                    }

                    if (passRateArea != null)
                    {
                        var passRatePosition = new CellPosition
                        {
                            Sheet = startInsertSheet,
                            Row = startInsertRow,
                            Col = passRateArea.StartCol//开始列
                        };
                        if (lastAvailable)
                        {
                            var mergeStartPosition = CellUtils.GetNextPosition(cell, passRatePosition, CellUtils.NextPositionDirection.Top);
                            CellUtils.MergeCells(cell, new CellArea
                            {
                                Sheet = startInsertSheet,
                                StartRow = mergeStartPosition.Row,
                                EndRow = passRatePosition.Row,
                                StartCol = passRateArea.StartCol,
                                EndCol = passRateArea.EndCol
                            });
                        }
                        else
                        {
                            // The rate uses the same decimal format as the form, followed by "%".
                            CellUtils.SetCellString(cell, passRatePosition, randomValue.Group.QualifiedRate.ToString(GetPassDecimalPointStringFormat(command.PassDecimalPoint)) + "%");
                        }
                    }
                }

                CellUtils.SetCurrentSheet(cell, 0);
            }
            finally
            {
                // The pooled template cell is returned in every case, including when an area check
                // throws.
                CellUtils.ReleaseCellToPool(pageCell);
            }
        }

        /// <summary>
        /// One generated value, together with whether it was generated as passing; the flag decides
        /// whether a fail icon is drawn and is counted for the attachment's pass figures.
        /// </summary>
        struct RandomValue
        {
            public double Value { get; set; }

            public bool IsPass { get; set; }
        }
        /// <summary>
        /// Figures for one overflowing list, shared by all of its attachment rows. The merge test
        /// compares instances of this class by reference, so rows of different lists never merge.
        /// </summary>
        private class OutputRandomGroup
        {
            public int SerialNo { get; set; }
            public int CheckAmount { get; set; }

            public int QualifiedAmount { get; set; }

            public double QualifiedRate { get; set; }
        }
        /// <summary>
        /// One attachment row. Sheet is relative to the first attachment sheet, Row is relative to
        /// the start of the serial-number area, and Values holds at most perRows values.
        /// </summary>
        private class OutputRandomRow
        {
            public int Sheet { get; set; }
            public int Row { get; set; }
            public OutputRandomGroup Group { get; set; }

            public List<RandomValue> Values { get; set; }
        }

    }

}
