/*
 * Recomputes a Jian form's dependent cells in an AxCell control after an edit and fills its
 * original-record areas with generated numbers. A capacity edit goes through ChangeCapacity, which
 * picks a BuildRange and runs BuildProjectData over the projects, while an edit to a project's
 * check, record, pass, total or minimum cell goes to the matching Change method. Texts come from
 * templates whose {总数}, {合格率}, {不合格数} and {合格数} placeholders receive the count, pass rate, failed
 * and passed figures. Copy sheets shift every project's RandomArea sheet indexes, so
 * BuildProjectData queues figures and creates copies before any numbers are written. The static
 * precision fields affect every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SyroRex;
using SyroRex.Bus;
using BraroRia.Commands.Jians;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.Extensions;
using BraroRia.Jians.JianUnity;
using BraroRia.Jians.JianDatas;
using BraroRia.Links;
using NortaNia;
using System.Threading;
using AxCELL50LibU;
using NortaNia.Models;
using System.Drawing;
using SyroRex.Delegates;
using AppContext = SyroRex.AppContext;
using BraroRia.Utils;
using BraroRia.Formulas;

namespace BraroRia.Handlers
{
    /// <summary>
    /// Handles the cell-change command and the two precision commands. Instance state is limited to
    /// the container. All sheet work goes through static helpers or through instance methods that
    /// read no instance fields, so the working state lives in the cell, its string variables, the
    /// Project objects and the two static precision fields.
    /// </summary>
    public class JianV41CommandHanlders :
    ICommandHandler<JianV4CellChangeCommand>,
    ICommandHandler<ChangePercisionCommand>,
    ICommandHandler<InitialDecimalPoint>
    {
        /// <summary>
        /// Chooses which projects BuildProjectData rewrites. Full takes every project except slash
        /// projects. HasContext takes projects whose total, minimum or check cell holds a number,
        /// or whose only filled cell is the result cell. Selected takes projects whose record cell
        /// lies inside the current selection.
        /// </summary>
        internal enum BuildRange
        {
            Full,
            HasContext,
            Selected
        }
        /// <summary>
        /// Argument bundle for the ClearBg, SetBg, ClearFontColor and SetFontColor callbacks, which
        /// take a single object so they fit WaitCallback. Icon is read only by SetBg.
        /// </summary>
        private class ActionState
        {
            public AxCell Cell { get; set; }

            public CellPosition Position { get; set; }

            public RandomFailNumberIconType Icon { get; set; }
        }

        /// <summary>
        /// Keys of the dictionaries built by ParseJianCheckRecordAllCapacityFormat and
        /// GenerateJianCheckAllCapacityData. Those methods fill MiniCheckAmount, CheckAmount,
        /// CheckRecord and CheckResult.
        /// </summary>
        private enum JianCheckDataType
        {
            TotalAmount, MiniCheckAmount, CheckAmount, CheckRecord, CheckResult
        }

        /// <summary>
        /// Keys of the dictionary returned by GenerateQualifiedNumber: the total sample count, the
        /// passed count, the failed count and the pass rate in percent, for example 94 for 94%.
        /// </summary>
        private enum QualifiedNumType
        {
            TotalCheckAmount,
            Qualified,
            Unqualified,
            QualifiedRatePercentage
        }

        /// <summary>
        /// Numeric format string for every pass-rate percentage written here. With its matching
        /// _saveNumber, "0" prints 6/7 as "86" and "0.0" prints it as "85.7". The field is static,
        /// so a precision command handled by any instance changes the output of all of them.
        /// </summary>
        private static string _decimalpoint = "0";
        /// <summary>
        /// Number of decimal places passed to Math.Round on the pass ratio before it is multiplied
        /// by 100, so it is the displayed decimals plus two. With "0.0" it is 3: 6/7 = 0.857142…
        /// rounds to 0.857, giving 85.7.
        /// </summary>
        private static int _saveNumber = 2;
        /// <summary>
        /// Prefix of the string variable that marks a sheet as a generated original-record copy.
        /// The sheet label is appended to it, so the marker follows the label rather than the sheet
        /// index and still matches after other sheets are inserted or deleted.
        /// </summary>
        private const string OriginalRecordAttachmentMarkerPrefix = "NYApp.OriginalRecordAttachment.";
        /// <summary>
        /// Start of the marker value. IsMarkedOriginalRecordAttachment checks only this prefix; the
        /// source label and batch id after it are not read back here.
        /// </summary>
        private const string OriginalRecordAttachmentMarkerValuePrefix = "OriginalRecordAttachment|";
        /// <summary>
        /// Prefix of the string variable checked by IsMarkedGeneratedYuanPage. The sheet label is
        /// appended to it, and the value must be exactly "BuildYuan".
        /// </summary>
        private const string GeneratedYuanPageMarkerPrefix = "NYApp.JianV41.GeneratedYuanPage.";

        /// <summary>
        /// Resolved from the container on every access rather than cached.
        /// </summary>
        private ICommandSender _commandSender => _container.GetObject<ICommandSender>();

        /// <summary>
        /// Each access resolves the log factory and creates a new logger.
        /// </summary>
        private ILog _log => _container.GetObject<ILogFactory>().Create<JianV41CommandHanlders>();

        /// <summary>
        /// Set once in the constructor from AppContext.Container.
        /// </summary>
        private IContainer _container;
        /// <summary>
        /// Rebuilds the cells of the chosen projects from the capacity cell and the per-part amount
        /// settings, then fills their original records. Each project takes one of three paths: an
        /// unchecked result, a whole-capacity sample when both its total and check settings contain
        /// a Full entry, or per-part amounts. Random original-record figures are only queued in the
        /// loop; copy sheets are made after it and filled in a second pass, so projects sharing a
        /// source sheet see the same copies. An exception from a format parse leaves the cells of
        /// earlier projects already written.
        /// </summary>
        internal static void BuildProjectData(BuildRange range, AxCell cell, Jian jian, bool random,
XFunc<int> getPassPercentFunc,
string recordFormat,
int randomPrecision,
int randomLess2Precision,
bool unPassRandomNumberShowTag,
RandomFailNumberIconType randomFailNumberIconType,
string jianCheckRecordAllCapacityFormat,
string jianCheckResultFormat,
string primaryCheckRecordAllFormat,
string generalCheckRecordAllFormat,
string primaryCheckResultAllFormat,
string generalCheckResultAllFormat,
string primaryCheckRecordFormat,
string generalCheckRecordFormat,
string primaryCheckResultFormat,
string generalCheckResultFormat,
string primaryUnCheckResult,
string generalUnCheckResult,
bool isCopySourceTable = true,
bool skipUnconfiguredProjects = false)
        {
            // The capacity cell is read with GetCellStringInEditing, so it sees the text being
            // typed. The result maps part names to amounts, and the code treats a single
            // empty-string key as one unnamed amount.
            string capacityText = CellUtils.GetCellStringInEditing(cell, jian.CapacityPosition);
            Dictionary<string, double> capacityAmounts = Utils.JianUtils.GenerateCapacityAmounts(capacityText);
            // An unparsable capacity ends the build before anything is written, including the
            // JianData save and the removal of old copy sheets.
            if (capacityAmounts == null)
                return;

            // Only the Selected range needs the selection; for the other ranges selectedArea stays
            // null and is never read.
            CellArea selectedArea = null;
            if (range == BuildRange.Selected)
            {
                selectedArea = CellUtils.GetSelectedArea(cell);
            }

            // 获取或创建 JianData（用于保存多部位抽样数据）
            JianData jianData = JianDataUtils.GetJianData(cell);
            if (jianData == null)
            {
                // A missing JianData starts empty. It is saved at the end of a build that
                // completes, so such a build leaves a JianData in the cell.
                jianData = new JianData();
            }
            if (jianData.CheckAmounts == null)
            {
                jianData.CheckAmounts = new List<CheckAmount>();
            }

            // Collects the figures of every project whose original record is deferred. The list is
            // consumed after the loop by EnsureOriginalRecordPagesForBuild and by the value pass.
            var deferredOriginalRecords = new List<DeferredOriginalRecordData>();
            // Runs before any project is examined. It deletes copy sheets left by earlier builds
            // and drops their RandomItems, so the page creation below starts from the source pages
            // only and copy numbering restarts at 1.
            PrepareOriginalRecordPages(cell, jian.Projects);

            foreach (Project project in jian.Projects)
            {
                // With skipUnconfiguredProjects, which ChangeCapacity passes as true, a project
                // whose check settings have no non-null entry is skipped entirely: none of its
                // cells are written or cleared.
                if (skipUnconfiguredProjects && !CollectionUtils.Any(project.PartCheckAmountSettings,
                    m => m.Value != null))
                    continue;

                // Running sample total for the project. The whole-capacity paths add every
                // capacity amount to it.
                double checkAmounts = 0;

                bool isBuild;
                switch (range)
                {
                    case BuildRange.Full:
                        isBuild = true;
                        break;
                    case BuildRange.HasContext:
                        // HasContext rebuilds a project when any of its total, minimum or check
                        // cells parses as a number. For example, a check cell holding "12"
                        // qualifies, and one holding "全" or "/" does not.
                        if (CheckPositionIsNumber(cell, project.TotalPosition) ||
                            CheckPositionIsNumber(cell, project.MinCheckAmountPosition) ||
                            CheckPositionIsNumber(cell, project.CheckAmountPosition))
                        {
                            isBuild = true;
                        }
                        else
                        {
                            // Otherwise a project is rebuilt only when those three cells are all
                            // blank and the result cell has text. A project with "/" in its total
                            // cell is therefore left alone.
                            if (!CheckPositionHasContext(cell, project.TotalPosition) &&
                             !CheckPositionHasContext(cell, project.MinCheckAmountPosition) &&
                             !CheckPositionHasContext(cell, project.CheckAmountPosition) &&
                             CheckPositionHasContext(cell, project.ResultPosition))
                            {
                                isBuild = true;
                            }
                            else
                            {
                                isBuild = false;
                            }
                        }
                        break;
                    case BuildRange.Selected:
                        // A project without a record position never matches a selection.
                        if (project.RecordPosition != null && CellUtils.CheckAreaIncludePostion(selectedArea, project.RecordPosition))
                        {
                            isBuild = true;
                        }
                        else
                        {
                            isBuild = false;
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("range");
                }

                // In Full range a project marked with "/" is not rebuilt. It falls into the branch
                // below, which clears its original record but leaves its other cells as they are.
                if (range == BuildRange.Full && IsSlashProject(cell, project))
                {
                    isBuild = false;
                }

                // Unbuilt projects lose their generated numbers, but their total, minimum, check,
                // record and result cells keep their text.
                if (!isBuild)
                {
                    ClearOriginalRecord(cell, project);
                    continue;
                }

                // Both texts pass through ClearSpaceAndMore and stay null when the project lacks
                // the position. The condition below dereferences each one only after testing the
                // matching position.
                string minCheckAmountText = project.MinCheckAmountPosition != null ? StringUtils.ClearSpaceAndMore(CellUtils.GetCellString(cell, project.MinCheckAmountPosition)) : null;
                string recordText = project.RecordPosition != null ? StringUtils.ClearSpaceAndMore(CellUtils.GetCellString(cell, project.RecordPosition)) : null;

                // Unchecked case. When the minimum cell is empty or holds only slashes and the
                // record cell has text other than slashes, the result receives the primary or
                // general unchecked text and nothing else changes. For example, minimum "/" with
                // record "√" takes this path, while minimum "/" with record "/" does not.
                if (project.ResultPosition != null && project.MinCheckAmountPosition != null && string.IsNullOrEmpty(minCheckAmountText.Trim('/')) &&
                    project.RecordPosition != null && !string.IsNullOrEmpty(recordText.Trim('/')))
                {
                    //不作检查
                    string unCheckContent = project.IsPrimary ? primaryUnCheckResult : generalUnCheckResult;
                    // The original record and the other cells are left untouched on this path.
                    CellUtils.SetCellString(cell, project.ResultPosition, unCheckContent);
                    continue;
                }

                //part
                if (CollectionUtils.Any(project.PartTotalAmountSettings, m => m.Value != null && m.Value.Type == AmountSettingType.Full) &&
                    CollectionUtils.Any(project.PartCheckAmountSettings, m => m.Value != null && m.Value.Type == AmountSettingType.Full))
                {
                    {
                        // Reached when some part's total setting and some part's check setting are
                        // both Full; they need not be the same part. Every capacity amount is then
                        // summed, whatever its part, so capacities A 10 and B 5 give 15.
                        foreach (double capacityAmountValue in capacityAmounts.Values)
                        {
                            checkAmounts += capacityAmountValue;
                        }
                        // The cast truncates a fractional sum, so 15.6 becomes 15.
                        Dictionary<QualifiedNumType, double> qualifiedNumData = GenerateQualifiedNumber((int)checkAmounts, project, getPassPercentFunc);
                        Dictionary<JianCheckDataType, string> jianCheckData = GenerateJianCheckAllCapacityData(qualifiedNumData, jianCheckRecordAllCapacityFormat, project.IsPrimary, primaryCheckRecordAllFormat,
                        primaryCheckResultAllFormat, generalCheckRecordAllFormat, generalCheckResultAllFormat);
                        string minCheckAmount = jianCheckData[JianCheckDataType.MiniCheckAmount];
                        string checkAmount = jianCheckData[JianCheckDataType.CheckAmount];
                        string recordContent = jianCheckData[JianCheckDataType.CheckRecord];
                        string resultContent = jianCheckData[JianCheckDataType.CheckResult];
                        // The passed count comes from the same GenerateQualifiedNumber call as the
                        // record text, so the pass-amount cell matches the figures written into
                        // the record and result.
                        string passAmount = ((int)qualifiedNumData[QualifiedNumType.Qualified]).ToString();
                        if (project.TotalPosition != null)
                        {
                            // The total, minimum, check, record, result and pass-amount cells are
                            // each written only when the project defines that position.
                            CellUtils.SetCellString(cell, project.TotalPosition, "全");
                        }

                        if (project.MinCheckAmountPosition != null)
                        {
                            CellUtils.SetCellString(cell, project.MinCheckAmountPosition, minCheckAmount);
                        }

                        if (project.CheckAmountPosition != null)
                        {
                            // Whole-capacity sampling replaces any per-part sample counts saved
                            // for this check cell, so the JianData entry for it is dropped.
                            CellUtils.SetCellString(cell, project.CheckAmountPosition, checkAmount);

                            // 移除多部位数据
                            jianData.CheckAmounts.RemoveAll(m => m.Position?.EqualPosition(project.CheckAmountPosition) ?? false);
                        }

                        if (project.RecordPosition != null)
                        {
                            CellUtils.SetCellString(cell, project.RecordPosition, recordContent);
                        }

                        if (project.ResultPosition != null)
                        {
                            CellUtils.SetCellString(cell, project.ResultPosition, resultContent);
                        }

                        if (project.PassAmountPosition != null)
                        {
                            CellUtils.SetCellString(cell, project.PassAmountPosition, passAmount);
                        }
                    }
                }
                else
                {
                    //variable
                    if (project.TotalPosition != null)
                    {
                        // Stays null when no setting applies, and that null is then written to the
                        // total cell.
                        string totalCapacityResult = null;
                        //如果容量只有一样物品 则在部位进去计算
                        if (capacityAmounts.Count == 1 && capacityAmounts.ContainsKey(string.Empty))
                        {
                            //如果存在总数部位
                            if ((project.PartTotalAmountSettings?.ContainsKey(string.Empty) ?? false))
                            {
                                //获取容量数值
                                double capacityAmount = capacityAmounts[string.Empty];

                                // The unnamed part's total setting decides the total cell. Amount,
                                // Multiple and Tally also set checkAmounts, while Full and Between
                                // leave it at 0.
                                AmountSetting amountSetting = project.PartTotalAmountSettings[string.Empty];

                                switch (amountSetting.Type)
                                {
                                    case AmountSettingType.Full:
                                        totalCapacityResult = "全";
                                        break;
                                    case AmountSettingType.Amount:
                                        // Amount.Value, Multiple.Value and Amount2.Value are read
                                        // without a HasValue test, so a setting of those types
                                        // must carry its value; otherwise Nullable.Value throws
                                        // InvalidOperationException.
                                        totalCapacityResult = amountSetting.Amount.Value.ToString();
                                        checkAmounts = amountSetting.Amount.Value;
                                        break;
                                    case AmountSettingType.Multiple:
                                        // Capacity times the multiple, raised to MinAmount when
                                        // one is set. For example, capacity 50 with multiple 0.1
                                        // gives 5, and a MinAmount of 10 lifts it to 10. The total
                                        // is not rounded here.
                                        double amount = capacityAmount * amountSetting.Multiple.Value;
                                        if (amountSetting.MinAmount.HasValue &&
                                            amount < amountSetting.MinAmount.Value)
                                        {
                                            amount = amountSetting.MinAmount.Value;
                                        }
                                        // double.ToString uses the current culture, printing 12.5
                                        // as "12.5" and 10 as "10".
                                        totalCapacityResult = amount.ToString();
                                        checkAmounts = amount;
                                        break;
                                    case AmountSettingType.Tally:
                                        // Tally and Between derive the total from the capacity
                                        // through JianUtils helpers, and Between also uses
                                        // Amount2.
                                        int tallyAmount = Utils.JianUtils.GetTallyAmount(capacityAmount);
                                        totalCapacityResult = tallyAmount.ToString();
                                        checkAmounts = tallyAmount;
                                        break;

                                    case AmountSettingType.Between:
                                        totalCapacityResult = Utils.JianUtils.GetBetweenAmount(amountSetting.Amount2.Value, capacityAmount).ToString();
                                        break;
                                    default:
                                        throw new ArgumentOutOfRangeException("Type");
                                }
                            }
                        }

                        //如果容量有多件物品 则在容量里面进行逐个计算
                        else
                        {
                            // With several parts, only non-null settings whose part name appears
                            // in the capacity are used, so a part removed from the capacity stops
                            // counting.
                            List<KeyValuePair<string, AmountSetting>> totalAmountSettings = CollectionUtils.FindAll(project.PartTotalAmountSettings,
                                m => m.Value != null && capacityAmounts.ContainsKey(m.Key));

                            if (totalAmountSettings?.Count > 0)
                            {
                                // A single Full part makes the whole total "全", even when other
                                // parts have numeric settings.
                                if (CollectionUtils.Any(totalAmountSettings, m => m.Value.Type == AmountSettingType.Full))
                                {
                                    totalCapacityResult = "全";
                                }
                                else
                                {
                                    // Otherwise the per-part totals are summed. For example, A
                                    // with Amount 3 and B with Multiple 0.2 on capacity 20 give 3
                                    // + 4 = 7. A Between entry reaches the default branch of this
                                    // switch and throws ArgumentOutOfRangeException.
                                    double amount = 0;
                                    foreach (var totalAmountSetting in totalAmountSettings)
                                    {
                                        switch (totalAmountSetting.Value.Type)
                                        {
                                            case AmountSettingType.Amount:
                                                amount += totalAmountSetting.Value.Amount.Value;
                                                break;
                                            case AmountSettingType.Multiple:
                                                double partAmount = totalAmountSetting.Value.Multiple.Value * capacityAmounts[totalAmountSetting.Key];
                                                if (totalAmountSetting.Value.MinAmount.HasValue && partAmount < totalAmountSetting.Value.MinAmount)
                                                {
                                                    partAmount = totalAmountSetting.Value.MinAmount.Value;
                                                }
                                                amount += partAmount;
                                                break;
                                            case AmountSettingType.Tally:
                                                double originalAmount = capacityAmounts[totalAmountSetting.Key];
                                                int tmpAmount = Utils.JianUtils.GetTallyAmount(originalAmount);
                                                amount += tmpAmount;
                                                break;
                                            default:
                                                throw new ArgumentOutOfRangeException("Type");
                                        }
                                    }

                                    totalCapacityResult = amount.ToString();
                                }
                            }
                        }

                        // The total cell is written even when totalCapacityResult stayed null.
                        CellUtils.SetCellString(cell, project.TotalPosition, totalCapacityResult);
                    }

                    // When isCopySourceTable is false, only the total cell is updated. Minimum,
                    // check, record, result, pass amount and the original record keep their
                    // contents.
                    if (isCopySourceTable)
                    {
                        // Every branch below either assigns all five strings or throws, before the
                        // shared writes at the end.
                        string minCheckAmount;
                        string checkAmount;
                        string checkRecord;
                        string checkResult;
                        string passAmount;
                        //如果容量只有一样物品  则在部位进去计算
                        if (capacityAmounts.Count == 1 && capacityAmounts.ContainsKey(string.Empty))
                        {
                            //如果存在抽样设置
                            if ((project.PartCheckAmountSettings?.ContainsKey(string.Empty) ?? false))
                            {
                                //获取容量数值
                                double capacityAmount = capacityAmounts[string.Empty];

                                // The unnamed part's check setting chooses between the
                                // whole-capacity path and the computed-count path.
                                AmountSetting amountSetting = project.PartCheckAmountSettings[string.Empty];

                                //如果抽样为全的情况
                                if (amountSetting.Type == AmountSettingType.Full)
                                {
                                    {
                                        // Full on the unnamed part sums all capacity amounts into
                                        // checkAmounts and formats them as on the whole-capacity
                                        // path.
                                        foreach (var capacityAmountValue in capacityAmounts.Values)
                                        {
                                            checkAmounts += capacityAmountValue;
                                        }

                                        Dictionary<QualifiedNumType, double> qualifiedNumData = GenerateQualifiedNumber((int)checkAmounts, project, getPassPercentFunc);
                                        Dictionary<JianCheckDataType, string> jianCheckData = GenerateJianCheckAllCapacityData(qualifiedNumData,
                                        jianCheckRecordAllCapacityFormat, project.IsPrimary, primaryCheckRecordAllFormat,
                                        primaryCheckResultAllFormat, generalCheckRecordAllFormat, generalCheckResultAllFormat);
                                        minCheckAmount = jianCheckData[JianCheckDataType.MiniCheckAmount];
                                        checkAmount = jianCheckData[JianCheckDataType.CheckAmount];
                                        checkRecord = jianCheckData[JianCheckDataType.CheckRecord];
                                        checkResult = jianCheckData[JianCheckDataType.CheckResult];
                                        passAmount = ((int)qualifiedNumData[QualifiedNumType.Qualified]).ToString();
                                    }
                                }
                                //如果抽样不为全的情况
                                else if (amountSetting.Type == AmountSettingType.Amount ||
                                        amountSetting.Type == AmountSettingType.Multiple ||
                                        amountSetting.Type == AmountSettingType.Tally ||
                                        amountSetting.Type == AmountSettingType.Between)
                                {
                                    // The sample count is a whole number. Amount and Multiple are
                                    // rounded up, and Tally and Between come from JianUtils. For
                                    // example, multiple 0.05 on capacity 130 gives 6.5, rounded up
                                    // to 7, and a MinAmount of 10 then lifts it to 10.
                                    int autoCheckAmount;
                                    if (amountSetting.Type == AmountSettingType.Amount)
                                    {
                                        autoCheckAmount = Convert.ToInt32(Math.Ceiling(amountSetting.Amount.Value));
                                    }
                                    else if (amountSetting.Type == AmountSettingType.Tally)
                                    {
                                        autoCheckAmount = Utils.JianUtils.GetTallyAmount(capacityAmount);
                                    }
                                    else if (amountSetting.Type == AmountSettingType.Between)
                                    {
                                        autoCheckAmount = Utils.JianUtils.GetBetweenAmount(amountSetting.Amount2.Value, capacityAmount);
                                    }
                                    else
                                    {
                                        // MinAmount is compared with the already rounded count and
                                        // is itself rounded up when applied.
                                        autoCheckAmount = Convert.ToInt32(Math.Ceiling(amountSetting.Multiple.Value * capacityAmount));
                                        if (amountSetting.MinAmount.HasValue && autoCheckAmount < amountSetting.MinAmount.Value)
                                        {
                                            autoCheckAmount = Convert.ToInt32(Math.Ceiling(amountSetting.MinAmount.Value));
                                        }
                                    }

                                    // The minimum and check cells both receive the computed count.
                                    minCheckAmount = autoCheckAmount.ToString();
                                    checkAmount = autoCheckAmount.ToString();

                                    //判断是否开启随机数
                                    if (random)
                                    {
                                        // Pass figures for the random case. Primary projects
                                        // always pass in full at a rate of 100.
                                        double passRatePercentage;
                                        double passAmountNum;
                                        double noPassAmountNum;
                                        if (project.IsPrimary)
                                        {
                                            passAmountNum = autoCheckAmount;
                                            noPassAmountNum = 0.0;
                                            passRatePercentage = 100;
                                        }
                                        else
                                        {
                                            // General projects take the percent from
                                            // getPassPercentFunc and round the passed count up.
                                            // For example, 80 percent of 7 is 5.6, giving 6 passed
                                            // and 1 failed. 6/7 rounds to 0.86 with _saveNumber 2,
                                            // so the rate is 86.
                                            passAmountNum = Convert.ToInt32(Math.Ceiling(getPassPercentFunc.Invoke() * 1.0 * autoCheckAmount / 100.0));
                                            noPassAmountNum = autoCheckAmount - passAmountNum;
                                            // A zero count gives a rate of 0 instead of dividing
                                            // by zero. Multiplying the rounded ratio by 100 can
                                            // leave a binary tail, such as 28.999999999999996 for
                                            // 0.29; the _decimalpoint format hides it when the
                                            // rate is printed.
                                            passRatePercentage = autoCheckAmount == 0 ? 0.0 : Convert.ToDouble(Math.Round((passAmountNum / autoCheckAmount), _saveNumber, MidpointRounding.AwayFromZero) * 100);

                                        }

                                        // Primary and general projects have separate result
                                        // formats. An empty format falls back to "{合格率}", so the
                                        // result cell then shows only the rate, for example "86%".
                                        string passRateRecordContent = project.IsPrimary ? primaryCheckResultFormat : generalCheckResultFormat;
                                        string passRateDefaultRecordContent = !string.IsNullOrEmpty(passRateRecordContent) ? passRateRecordContent : "{合格率}";
                                        // The {合格率} placeholder receives the number followed by
                                        // "%". A template that writes "{合格率}%" would therefore
                                        // show two percent signs.
                                        checkResult = passRateDefaultRecordContent?.Replace("{总数}", autoCheckAmount.ToString())?.Replace("{合格率}", passRatePercentage.ToString(_decimalpoint) + "%")?.Replace("{不合格数}", noPassAmountNum.ToString())?.Replace("{合格数}", passAmountNum.ToString());

                                        string checkRecordRecordContent = project.IsPrimary ? primaryCheckRecordFormat : generalCheckRecordFormat;
                                        // Record formats fall back to the command's general
                                        // recordFormat when the format for the project's type is
                                        // empty.
                                        string contentDefaultRecordFormat = !string.IsNullOrEmpty(checkRecordRecordContent) ? checkRecordRecordContent : recordFormat;
                                        checkRecord = contentDefaultRecordFormat?.Replace("{总数}", autoCheckAmount.ToString())?.Replace("{合格率}", passRatePercentage.ToString(_decimalpoint) + "%")?.Replace("{不合格数}", noPassAmountNum.ToString())?.Replace("{合格数}", passAmountNum.ToString());

                                        // passAmountNum already holds a whole number here, either
                                        // from Convert.ToInt32 or equal to the integer count, so
                                        // the cast loses nothing.
                                        passAmount = ((int)passAmountNum).ToString();
                                        // With deferAttachmentPages true and the list supplied,
                                        // this call only queues the figures. The numbers are
                                        // written after the loop, once the copy sheets exist.
                                        BuildOriginalRecord(cell, project, autoCheckAmount, passAmountNum, noPassAmountNum, passRatePercentage.ToString(_decimalpoint) ?? "",
randomPrecision, randomLess2Precision, unPassRandomNumberShowTag, randomFailNumberIconType, jian.Projects, true, deferredOriginalRecords);
                                    }
                                    else
                                    {
                                        // Without random numbers, the result and pass-amount cells
                                        // are emptied and the record shows only the count; the
                                        // other placeholders become a single space. No
                                        // original-record numbers are written or cleared.
                                        checkResult = string.Empty;

                                        string checkRecordRecordContent = project.IsPrimary ? primaryCheckRecordFormat : generalCheckRecordFormat;
                                        string contentDefaultRecordFormat = !string.IsNullOrEmpty(checkRecordRecordContent) ? checkRecordRecordContent : recordFormat;
                                        checkRecord = contentDefaultRecordFormat?.Replace("{总数}", autoCheckAmount.ToString())?.Replace("{合格率}", " ")?.Replace("{不合格数}", " ")?.Replace("{合格数}", " ");
                                        passAmount = string.Empty;
                                    }
                                }
                                else
                                {
                                    throw new ArgumentOutOfRangeException("Type");
                                }
                            }
                            else
                            {
                                // With no check setting for the unnamed part, the five cells are
                                // written as null and the generated numbers are cleared.
                                minCheckAmount = null;
                                checkAmount = null;
                                checkRecord = null;
                                checkResult = null;
                                passAmount = null;
                                ClearOriginalRecord(cell, project);
                            }

                            // 移除多部位数据
                            jianData.CheckAmounts.RemoveAll(m => m.Position?.EqualPosition(project.CheckAmountPosition) ?? false);
                        }
                        //如果容量有多件物品 则在容量里面进行逐个计算
                        else
                        {
                            // Multi-part capacity: only the settings for parts present in the
                            // capacity count.
                            List<KeyValuePair<string, AmountSetting>> checkAmountSettings = CollectionUtils.FindAll(project.PartCheckAmountSettings,
                                m => m.Value != null && capacityAmounts.ContainsKey(m.Key));

                            if (checkAmountSettings?.Count > 0)
                            {
                                // 获取或创建 CheckAmount 对象
                                CheckAmount checkAmountObj = jianData.CheckAmounts.XFind(m => m.Position?.EqualPosition(project.CheckAmountPosition) ?? false);
                                // The per-part entry is found by its check position and created on
                                // first use, so repeated builds update one entry per check cell
                                // instead of adding another.
                                if (checkAmountObj == null)
                                {
                                    checkAmountObj = new CheckAmount
                                    {
                                        Position = project.CheckAmountPosition
                                    };
                                    jianData.CheckAmounts.Add(checkAmountObj);
                                }
                                // PartAmount maps each part name to that part's sample count; the
                                // counts are overwritten part by part below.
                                if (checkAmountObj.PartAmount == null)
                                {
                                    checkAmountObj.PartAmount = new Dictionary<string, int>();
                                }

                                //如果抽样为全的情况
                                if (CollectionUtils.Any(checkAmountSettings, m => m.Value.Type == AmountSettingType.Full))
                                {
                                    // When any part is Full, every listed part samples its whole
                                    // capacity, rounded up, and the counts are summed. Parts with
                                    // numeric settings are treated the same way. For example, A
                                    // 10.2 and B 5 give 11 + 5 = 16.
                                    int qualifiedNum = 0;
                                    foreach (var checkAmountSetting in checkAmountSettings)
                                    {
                                        string partName = checkAmountSetting.Key;
                                        if (capacityAmounts.ContainsKey(partName))
                                        {
                                            double capacityAmount = capacityAmounts[partName];
                                            int num = Convert.ToInt32(Math.Ceiling(capacityAmount));

                                            // 保存每个部位的抽样数
                                            if (checkAmountObj.PartAmount.ContainsKey(partName))
                                            {
                                                checkAmountObj.PartAmount[partName] = num;
                                            }
                                            else
                                            {
                                                checkAmountObj.PartAmount.Add(partName, num);
                                            }

                                            // Holds the summed sample count, which is passed to
                                            // GenerateQualifiedNumber as the total.
                                            qualifiedNum += num;
                                        }
                                    }

                                    Dictionary<QualifiedNumType, double> qualifiedNumData = GenerateQualifiedNumber(qualifiedNum, project, getPassPercentFunc);
                                    Dictionary<JianCheckDataType, string> jianCheckData = GenerateJianCheckAllCapacityData(qualifiedNumData,
                                    jianCheckRecordAllCapacityFormat, project.IsPrimary, primaryCheckRecordAllFormat,
                                    primaryCheckResultAllFormat, generalCheckRecordAllFormat, generalCheckResultAllFormat);
                                    minCheckAmount = jianCheckData[JianCheckDataType.MiniCheckAmount];
                                    checkAmount = jianCheckData[JianCheckDataType.CheckAmount];
                                    checkRecord = jianCheckData[JianCheckDataType.CheckRecord];
                                    checkResult = jianCheckData[JianCheckDataType.CheckResult];
                                    passAmount = ((int)qualifiedNumData[QualifiedNumType.Qualified]).ToString();

                                    // 部位按容量计算，checkAmount 是 "全"，移除多部位数据
                                    if (checkAmount == "全")
                                    {
                                        // Per-part counts are kept only when the check cell shows
                                        // a number. A check cell showing "全" leaves no per-part
                                        // breakdown in the JianData.
                                        jianData.CheckAmounts.RemoveAll(m => m.Position?.EqualPosition(project.CheckAmountPosition) ?? false);
                                    }
                                }
                                else
                                {
                                    // Otherwise each part's count is computed, rounded up
                                    // separately, stored and summed. For example, A with Amount
                                    // 2.5 and B with Multiple 0.1 on capacity 35 and MinAmount 5
                                    // give 3 + 5 = 8.
                                    int autoCheckAmounts = 0;
                                    foreach (var checkAmountSetting in checkAmountSettings)
                                    {
                                        double autoCheckAmountAmount;
                                        string partName = checkAmountSetting.Key;

                                        // A Full entry never arrives here because any Full entry
                                        // took the branch above. An unknown type throws.
                                        if (checkAmountSetting.Value.Type == AmountSettingType.Amount)
                                        {
                                            autoCheckAmountAmount = checkAmountSetting.Value.Amount.Value;
                                        }
                                        else if (checkAmountSetting.Value.Type == AmountSettingType.Tally)
                                        {
                                            double capacityAmount = capacityAmounts[partName];
                                            autoCheckAmountAmount = Utils.JianUtils.GetTallyAmount(capacityAmount);
                                        }
                                        else if (checkAmountSetting.Value.Type == AmountSettingType.Between)
                                        {
                                            double capacityAmount = capacityAmounts[partName];
                                            autoCheckAmountAmount = Utils.JianUtils.GetBetweenAmount(checkAmountSetting.Value.Amount2.Value, capacityAmount);
                                        }
                                        else if (checkAmountSetting.Value.Type == AmountSettingType.Multiple)
                                        {
                                            double capacityAmount = capacityAmounts[partName];
                                            // Unlike the single-part path, MinAmount is compared
                                            // before rounding.
                                            autoCheckAmountAmount = checkAmountSetting.Value.Multiple.Value * capacityAmount;
                                            if (checkAmountSetting.Value.MinAmount.HasValue && autoCheckAmountAmount < checkAmountSetting.Value.MinAmount.Value)
                                            {
                                                autoCheckAmountAmount = checkAmountSetting.Value.MinAmount.Value;
                                            }
                                        }
                                        else
                                        {
                                            throw new ArgumentOutOfRangeException("Type");
                                        }

                                        // 保存每个部位的抽样数
                                        int autoCheckAmount = Convert.ToInt32(Math.Ceiling(autoCheckAmountAmount));
                                        if (checkAmountObj.PartAmount.ContainsKey(partName))
                                        {
                                            checkAmountObj.PartAmount[partName] = autoCheckAmount;
                                        }
                                        else
                                        {
                                            checkAmountObj.PartAmount.Add(partName, autoCheckAmount);
                                        }

                                        autoCheckAmounts += autoCheckAmount;
                                    }

                                    {
                                        // The minimum and check cells both receive the summed
                                        // count.
                                        minCheckAmount = autoCheckAmounts.ToString();
                                        checkAmount = autoCheckAmounts.ToString();

                                        //判断是否开启随机数
                                        if (random)
                                        {
                                            // The same pass figures as on the single-part path,
                                            // computed on the summed count.
                                            double passRatePercentage;
                                            double passAmountNum;
                                            double noPassAmountNum;
                                            if (project.IsPrimary)
                                            {
                                                passAmountNum = autoCheckAmounts;
                                                noPassAmountNum = 0.0;
                                                passRatePercentage = 100;
                                            }
                                            else
                                            {
                                                passAmountNum = Convert.ToInt32(Math.Ceiling(getPassPercentFunc.Invoke() * 1.0 * autoCheckAmounts / 100.0));
                                                noPassAmountNum = autoCheckAmounts - passAmountNum;
                                                passRatePercentage = autoCheckAmounts == 0 ? 0.0 : Convert.ToDouble(Math.Round((passAmountNum / autoCheckAmounts), _saveNumber, MidpointRounding.AwayFromZero) * 100);

                                            }

                                            string passRateResultContent = project.IsPrimary ? primaryCheckResultFormat : generalCheckResultFormat;
                                            string passRateDefaultRecordFormat = !string.IsNullOrEmpty(passRateResultContent) ? passRateResultContent : "{合格率}";
                                            checkResult = passRateDefaultRecordFormat
                                                ?.Replace("{总数}", autoCheckAmounts.ToString())
                                                ?.Replace("{合格率}", passRatePercentage.ToString(_decimalpoint) + "%")
                                                ?.Replace("{不合格数}", noPassAmountNum.ToString())
                                                ?.Replace("{合格数}", passAmountNum.ToString());

                                            string checkRecordContent = project.IsPrimary ? primaryCheckRecordFormat : generalCheckRecordFormat;
                                            string contentDefaultFormat = !string.IsNullOrEmpty(checkRecordContent) ? checkRecordContent : recordFormat;
                                            checkRecord = contentDefaultFormat
                                                ?.Replace("{总数}", autoCheckAmounts.ToString())
                                                ?.Replace("{合格率}", passRatePercentage.ToString(_decimalpoint) + "%")
                                                ?.Replace("{不合格数}", noPassAmountNum.ToString())
                                                ?.Replace("{合格数}", passAmountNum.ToString());

                                            passAmount = ((int)passAmountNum).ToString();
                                            // Queued like the single-part call. The copy sheets
                                            // are later sized from this summed count.
                                            BuildOriginalRecord(cell, project, autoCheckAmounts, passAmountNum, noPassAmountNum, passRatePercentage.ToString(_decimalpoint) ?? "",
randomPrecision, randomLess2Precision, unPassRandomNumberShowTag, randomFailNumberIconType, jian.Projects, true, deferredOriginalRecords);
                                        }
                                        else
                                        {
                                            // As on the single-part path, the non-random case
                                            // leaves the original record as it was.
                                            checkResult = string.Empty;

                                            string checkRecordContent = project.IsPrimary ? primaryCheckRecordFormat : generalCheckRecordFormat;
                                            string contentDefaultFormat = !string.IsNullOrEmpty(checkRecordContent) ? checkRecordContent : recordFormat;
                                            checkRecord = contentDefaultFormat?.Replace("{总数}", autoCheckAmounts.ToString())?.Replace("{合格率}", " ")?.Replace("{不合格数}", " ")?.Replace("{合格数}", " ");
                                            passAmount = string.Empty;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no usable setting, the cells are nulled, the per-part entry
                                // is removed and the generated numbers are cleared.
                                minCheckAmount = null;
                                checkAmount = null;
                                checkRecord = null;
                                checkResult = null;
                                passAmount = null;

                                // 移除多部位数据
                                jianData.CheckAmounts.RemoveAll(m => m.Position?.EqualPosition(project.CheckAmountPosition) ?? false);
                                ClearOriginalRecord(cell, project);
                            }
                        }

                        // Both the single-part and the multi-part results share this write step.
                        // Null values are written as well.
                        if (project.MinCheckAmountPosition != null)
                            CellUtils.SetCellString(cell, project.MinCheckAmountPosition, minCheckAmount);
                        if (project.CheckAmountPosition != null)
                            CellUtils.SetCellString(cell, project.CheckAmountPosition, checkAmount);
                        if (project.RecordPosition != null)
                            CellUtils.SetCellString(cell, project.RecordPosition, checkRecord);
                        if (project.ResultPosition != null)
                            CellUtils.SetCellString(cell, project.ResultPosition, checkResult);
                        if (project.PassAmountPosition != null)
                            CellUtils.SetCellString(cell, project.PassAmountPosition, passAmount);
                    }
                }
            }

            // Copy sheets are created only now, once every project's amount is known. Each source
            // sheet gets one set of copies, sized for the largest amount queued against it.
            EnsureOriginalRecordPagesForBuild(cell, jian.Projects, deferredOriginalRecords);

            // Value pass. The copies now exist, so source and copy areas are filled together from
            // each project's saved amounts.
            foreach (DeferredOriginalRecordData data in deferredOriginalRecords)
            {
                // Passing deferAttachmentPages true with a null list skips both queuing and
                // EnsureOriginalRecordPages. The copies made above are therefore reused, and the
                // call writes page info and numbers into source and copy areas.
                BuildOriginalRecord(cell, data.Project, data.CheckAmount, data.PassAmount, data.NoPassAmount, data.PassRatePercentText,
                    randomPrecision, randomLess2Precision, unPassRandomNumberShowTag, randomFailNumberIconType, jian.Projects, true, null, false);
            }

            // Generated pages that no RandomItem points to any more are deleted last, after the
            // new copies have been registered.
            RemoveYuanGeneratedPagesAfterBuild(cell, jian.Projects);

            // 保存 JianData
            JianDataUtils.SaveJianData(cell, jianData);
        }

        /// <summary>
        /// Removes the image from the cell. Takes an ActionState and runs on a thread-pool thread,
        /// or on the calling thread where an area is cleared before values are written.
        /// </summary>
        private static void ClearBg(object state)
        {
            // The as-cast yields null for anything that is not an ActionState, and the next line
            // then throws NullReferenceException. On a thread-pool thread, such an exception goes
            // unhandled.
            ActionState actionState = state as ActionState;

            AxCell cell = actionState.Cell;
            CellPosition cellPosition = actionState.Position;
            cell.SetCellImage(cellPosition.Col, cellPosition.Row, cellPosition.Sheet, -1, 2, 2, 2);
        }

        /// <summary>
        /// Puts the configured icon image on the cell of an out-of-range number. An unknown icon
        /// throws ArgumentOutOfRangeException, which is unhandled on the worker thread, because
        /// this callback is only queued to the thread pool.
        /// </summary>
        private static void SetBg(object state)
        {
            ActionState actionState = state as ActionState;

            AxCell cell = actionState.Cell;
            CellPosition cellPosition = actionState.Position;
            var icon = actionState.Icon;
            switch (icon)
            {
                case RandomFailNumberIconType.ShanJiaoXing:
                    CellUtils.SetCellShangJiaoImage(cell, cellPosition);
                    break;
                case RandomFailNumberIconType.YuanXing:
                    CellUtils.SetCellYuanImage(cell, cellPosition);
                    break;
                case RandomFailNumberIconType.FangXing:
                    CellUtils.SetCellFangImage(cell, cellPosition);
                    break;
                case RandomFailNumberIconType.Kongbai:
                    CellUtils.SetCellKongBai(cell, cellPosition);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("icon");
            }
        }

        /// <summary>
        /// Resets the text to black. It is queued for in-range numbers and for cleared cells.
        /// </summary>
        private static void ClearFontColor(object state)
        {
            ActionState actionState = state as ActionState;

            AxCell cell = actionState.Cell;
            CellPosition cellPosition = actionState.Position;
            CellUtils.SetTextColor(cell, cellPosition.Sheet, cellPosition.Col, cellPosition.Row, Color.Black);
        }

        /// <summary>
        /// Colours the text red. It is queued only for numbers outside the allowed range, and only
        /// when tags are shown.
        /// </summary>
        private static void SetFontColor(object state)
        {
            ActionState actionState = state as ActionState;

            AxCell cell = actionState.Cell;
            CellPosition cellPosition = actionState.Position;
            CellUtils.SetTextColor(cell, cellPosition.Sheet, cellPosition.Col, cellPosition.Row, Color.Red);
        }

        /// <summary>
        /// Fallback grouping key built from the area bounds in the order sheet, start row, start
        /// column, end row, end column. For example, "2:5:1:9:8" is sheet 2, rows 5–9, columns 1–8.
        /// The key is empty for a null item or area.
        /// </summary>
        private static string GetRandomAreaGroupKey(RandomItem item)
        {
            if (item == null || item.RandomArea == null)
                return string.Empty;

            return $"{item.RandomArea.Sheet}:{item.RandomArea.StartRow}:{item.RandomArea.StartCol}:{item.RandomArea.EndRow}:{item.RandomArea.EndCol}";
        }

        /// <summary>
        /// True when the item carries its own limits: either limit flag is set, or either allowed
        /// bound is nonzero. An item whose bounds are both 0 with no flags counts as having none
        /// and falls back to the project's RandomSetting.
        /// </summary>
        private static bool HasRandomAreaSetting(RandomItem item)
        {
            return item != null &&
                (item.LimitedMinValue ||
                 item.LimitedMaxValue ||
                 item.AllowMinValue != 0 ||
                 item.AllowMaxValue != 0);
        }

        /// <summary>
        /// Collects the target cells for one piece of page info: the cell variable's position
        /// first, then every position linked by the link code. The list is empty when neither
        /// exists, and a cell reached both ways appears twice.
        /// </summary>
        private static List<CellPosition> GetJianInfoPositions(AxCell cell, string linkCode, string cellVarName)
        {
            var positions = new List<CellPosition>();

            if (!string.IsNullOrEmpty(cellVarName))
            {
                CellPosition cellVarPosition = CellUtils.GetCellPositionByCellVar(cell, cellVarName);
                if (cellVarPosition != null)
                {
                    positions.Add(cellVarPosition);
                }
            }

            var linkPositions = LinkUtils.GetLinkPositions(cell, linkCode);
            if (linkPositions != null && linkPositions.Count > 0)
            {
                positions.AddRange(linkPositions);
            }

            return positions;
        }

        /// <summary>
        /// Looks for a table number with at least six digits, in this order: the joined cells of
        /// the "检验批表格编号[]" area variable, each given position, a scan of the sheet header, then
        /// project.Number. It returns an empty string when none qualifies. For example, area cells
        /// "01", "0203" and "04" join to "01020304", which has eight digits and wins.
        /// </summary>
        private static string GetOriginalJianNumber(AxCell cell, Project project, List<CellPosition> positions)
        {
            string[] areaVarNames = { "检验批表格编号[]" };
            foreach (string varName in areaVarNames)
            {
                CellArea area = CellUtils.GetAreaVarArea(cell, varName);
                if (area == null)
                {
                    continue;
                }

                List<CellPosition> cellPositions = CellUtils.GetCellPositions(cell, area);
                StringBuilder combined = new StringBuilder();
                foreach (CellPosition pos in cellPositions)
                {
                    string content = CellUtils.GetCellString(cell, pos);
                    if (!StringUtils.IsNullOrWhiteSpace(content))
                    {
                        combined.Append(content.Trim());
                    }
                }

                if (IsFullJianTableNumber(combined.ToString()))
                {
                    return combined.ToString();
                }
            }

            if (positions != null)
            {
                foreach (CellPosition position in positions)
                {
                    string posContent = CellUtils.GetCellString(cell, position);
                    if (!StringUtils.IsNullOrWhiteSpace(posContent))
                    {
                        posContent = posContent.Trim();
                        if (IsFullJianTableNumber(posContent))
                        {
                            return posContent;
                        }
                    }
                }
            }

            string headerNumber = GetHeaderJianTableNumber(cell);
            if (!StringUtils.IsNullOrWhiteSpace(headerNumber))
            {
                return headerNumber;
            }

            return project != null && IsFullJianTableNumber(project.Number) ? project.Number : string.Empty;
        }

        /// <summary>
        /// Counts ASCII digits only. "A-12345" has five and fails, while "AB-123-456" has six and
        /// passes; full-width digits do not count.
        /// </summary>
        private static bool IsFullJianTableNumber(string content)
        {
            if (StringUtils.IsNullOrWhiteSpace(content))
            {
                return false;
            }

            int digitCount = 0;
            foreach (char ch in content)
            {
                if (ch >= '0' && ch <= '9')
                {
                    digitCount++;
                }
            }

            return digitCount >= 6;
        }

        /// <summary>
        /// Scans the first five rows and first 60 columns of sheet 0 for the first cell containing
        /// "编号", then joins the non-blank cells to its right. The first row whose joined text has
        /// six digits wins.
        /// </summary>
        private static string GetHeaderJianTableNumber(AxCell cell)
        {
            for (int row = 0; row <= 4; row++)
            {
                int labelCol = -1;
                for (int col = 0; col < 60; col++)
                {
                    string content = cell.GetCellString(col, row, 0);
                    if (!StringUtils.IsNullOrWhiteSpace(content) && content.IndexOf("编号") >= 0)
                    {
                        labelCol = col;
                        break;
                    }
                }

                if (labelCol < 0)
                {
                    continue;
                }

                StringBuilder combined = new StringBuilder();
                // A cell containing "共" or "页" ends the number, so page text placed after the
                // number on the same row is not appended.
                for (int col = labelCol + 1; col < 60; col++)
                {
                    string content = cell.GetCellString(col, row, 0);
                    if (StringUtils.IsNullOrWhiteSpace(content))
                    {
                        continue;
                    }

                    if (content.IndexOf("共") >= 0 || content.IndexOf("页") >= 0)
                    {
                        break;
                    }

                    combined.Append(content.Trim());
                }

                if (IsFullJianTableNumber(combined.ToString()))
                {
                    return combined.ToString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes the total page count, page number and table number on each record sheet. Sheets
        /// labelled exactly "检查记录-1" or "检查记录-2" count as source pages. Sheets whose label starts
        /// with either of those plus "-" are listed as copies but not counted. Pages are numbered
        /// 1, 2, … in sheet-index order.
        /// </summary>
        private static void WriteOriginalRecordPageInfo(AxCell cell, Project project, int checkAmount)
        {
            var originalPageSheets = new List<int>();
            int originalPageCount = 0;
            for (int sheet = 0; sheet < cell.GetTotalSheets(); sheet++)
            {
                string sheetName = cell.GetSheetLabel(sheet);
                if (sheetName == "检查记录-1" || sheetName == "检查记录-2")
                {
                    originalPageCount++;
                    originalPageSheets.Add(sheet);
                }
                else if (sheetName.StartsWith("检查记录-1-") || sheetName.StartsWith("检查记录-2-"))
                {
                    originalPageSheets.Add(sheet);
                }
            }

            // Nothing is written when no such sheet exists.
            if (originalPageSheets.Count == 0)
            {
                return;
            }

            // Total-page targets come from either of two cell variables plus their link code, and
            // page-number targets likewise. Only the targets' columns and rows are used, and they
            // are reused on every record sheet.
            var totalPositions = GetJianInfoPositions(cell, "e140212", "总共页[]");
            totalPositions.AddRange(GetJianInfoPositions(cell, "e140212", "共几页[]"));

            var pageNumberPositions = GetJianInfoPositions(cell, "e140213", "第几页[]");
            pageNumberPositions.AddRange(GetJianInfoPositions(cell, "e140213", "页码[]"));

            var batchPositions = GetJianInfoPositions(cell, "e140205", "检验批编号[]");
            string originalJianNumber = GetOriginalJianNumber(cell, project, batchPositions);
            // Page capacity is taken from the first source item on a source page that has at least
            // one cell.
            int randomUnitCapacity = 0;
            if (project != null && project.RandomAreas != null)
            {
                foreach (RandomItem randomItem in project.RandomAreas)
                {
                    if (randomItem.RandomArea == null || randomItem.RandomSampleOffset > 0)
                    {
                        continue;
                    }

                    string sheetName = cell.GetSheetLabel(randomItem.RandomArea.Sheet);
                    if (sheetName != "检查记录-1" && sheetName != "检查记录-2")
                    {
                        continue;
                    }

                    randomUnitCapacity = GetOriginalRecordPositions(cell, randomItem.RandomArea).Count;
                    if (randomUnitCapacity > 0)
                    {
                        break;
                    }
                }
            }

            int totalPages = originalPageSheets.Count;
            if (randomUnitCapacity > 0 && checkAmount > 0)
            {
                // Ceiling division of the amount by the page capacity. For example, 25 samples at
                // 10 per page need 3 pages. With one source page and no copies yet, totalPages
                // becomes max(1, 1 + 2) = 3, so the count is already right before the copies
                // exist.
                int pagesByAmount = (checkAmount + randomUnitCapacity - 1) / randomUnitCapacity;
                // When both source labels exist, originalPageCount is 2 and the extra copy pages
                // are added to it.
                totalPages = Math.Max(totalPages, originalPageCount + Math.Max(0, pagesByAmount - 1));
            }

            for (int i = 0; i < originalPageSheets.Count; i++)
            {
                int sheet = originalPageSheets[i];

                foreach (var totalPosition in totalPositions)
                {
                    CellUtils.SetCellString(cell,
                        new CellPosition { Sheet = sheet, Col = totalPosition.Col, Row = totalPosition.Row },
                        totalPages.ToString());
                }

                foreach (var pageNumberPosition in pageNumberPositions)
                {
                    // Page numbers are the 1-based positions of the sheets in originalPageSheets.
                    CellUtils.SetCellString(cell,
                        new CellPosition { Sheet = sheet, Col = pageNumberPosition.Col, Row = pageNumberPosition.Row },
                        (i + 1).ToString());
                }

                foreach (var batchPosition in batchPositions)
                {
                    CellPosition target = new CellPosition
                    {
                        Sheet = sheet,
                        Col = batchPosition.Col,
                        Row = batchPosition.Row
                    };
                    // The same table number is written on every record sheet.
                    CellUtils.SetCellString(cell, target, originalJianNumber);

                    // A thin border is drawn around the whole merged range of each table-number
                    // cell.
                    CellPosition end = CellUtils.GetMergeRangeEndPosition(cell, target.Sheet, target.Col, target.Row);
                    CellUtils.DrawGridLine(cell,
                        new CellArea { Sheet = target.Sheet, StartCol = target.Col, StartRow = target.Row, EndCol = end.Col, EndRow = end.Row },
                        GridLineBorderType.All, GridLineType.Thin);
                }
            }
        }

        /// <summary>
        /// Lists the writable cells of an area row by row. After each cell the column jumps to the
        /// end of its merge range, so a horizontally merged block counts once. For example, columns
        /// 0–5 with 0–1 and 2–3 merged give cells at columns 0, 2, 4 and 5. Rows are always stepped
        /// one by one. A null area gives an empty list.
        /// </summary>
        private static List<CellPosition> GetOriginalRecordPositions(AxCell cell, CellArea area)
        {
            var positions = new List<CellPosition>();
            if (area == null)
            {
                return positions;
            }

            for (int row = area.StartRow; row <= area.EndRow; row++)
            {
                for (int col = area.StartCol; col <= area.EndCol; col++)
                {
                    positions.Add(new CellPosition { Sheet = area.Sheet, Col = col, Row = row });
                    var end = CellUtils.GetMergeRangeEndPosition(cell, area.Sheet, col, row);
                    col = end.Col;
                }
            }

            return positions;
        }

        /// <summary>
        /// Returns how many cells a source page holds for this item's group. It uses the first
        /// source item (offset 0 or less) with the same non-empty group key, or, when the item has
        /// no key, the first one on the same sheet. Failing both, it uses the item's own area size.
        /// </summary>
        private static int GetOriginalRecordPageCapacity(AxCell cell, Project project, RandomItem item)
        {
            if (project == null || project.RandomAreas == null || item == null || item.RandomArea == null)
            {
                return 0;
            }

            string groupKey = item.RandomAreaGroupKey;
            foreach (RandomItem candidate in project.RandomAreas)
            {
                if (candidate == null || candidate.RandomArea == null || candidate.RandomSampleOffset > 0)
                {
                    continue;
                }

                bool sameGroup = !string.IsNullOrEmpty(groupKey) && candidate.RandomAreaGroupKey == groupKey;
                bool sameLegacySheet = string.IsNullOrEmpty(groupKey) &&
                    candidate.RandomArea.Sheet == item.RandomArea.Sheet;
                if (!sameGroup && !sameLegacySheet)
                {
                    continue;
                }

                var positions = GetOriginalRecordPositions(cell, candidate.RandomArea);
                if (positions.Count > 0)
                {
                    return positions.Count;
                }
            }

            return GetOriginalRecordPositions(cell, item.RandomArea).Count;
        }

        /// <summary>
        /// Trims the list in place to the page capacity, so copy items never take more cells than a
        /// source page holds. For example, a source page with 20 cells and a copy area of 24 keeps
        /// the first 20.
        /// </summary>
        private static void LimitOriginalRecordPositions(AxCell cell, Project project, RandomItem item, List<CellPosition> positions)
        {
            int pageCapacity = GetOriginalRecordPageCapacity(cell, project, item);
            if (pageCapacity > 0 && positions.Count > pageCapacity)
            {
                positions.RemoveRange(pageCapacity, positions.Count - pageCapacity);
            }
        }

        /// <summary>
        /// Blanks a copy area (offset above 0) before it is refilled; source areas are left alone.
        /// The clear calls run synchronously here, so they finish before the formatting for the new
        /// values is queued.
        /// </summary>
        private static void ClearOriginalRecordAttachmentArea(AxCell cell, RandomItem item)
        {
            if (item == null || item.RandomArea == null || item.RandomSampleOffset <= 0)
            {
                return;
            }

            var positions = GetOriginalRecordPositions(cell, item.RandomArea);
            foreach (CellPosition position in positions)
            {
                cell.S(position.Col, position.Row, position.Sheet, string.Empty);
                ClearBg(new ActionState
                {
                    Cell = cell,
                    Position = position
                });
                ClearFontColor(new ActionState
                {
                    Cell = cell,
                    Position = position
                });
            }
        }

        /// <summary>
        /// Marker name for a sheet label. A null label gives the bare prefix.
        /// </summary>
        private static string GetOriginalRecordAttachmentMarkerName(string label)
        {
            return OriginalRecordAttachmentMarkerPrefix + (label ?? string.Empty);
        }

        /// <summary>
        /// Stores "OriginalRecordAttachment|source=&lt;label&gt;|batch=&lt;id&gt;" under the
        /// label-keyed marker name. A sheet without a label gets no marker, so it is later found
        /// only through a RandomItem that points at it.
        /// </summary>
        private static void MarkOriginalRecordAttachment(AxCell cell, int sheet, string sourceLabel, string generationBatch)
        {
            string label = cell.GetSheetLabel(sheet);
            if (string.IsNullOrEmpty(label))
            {
                return;
            }

            cell.DefineStringVar(GetOriginalRecordAttachmentMarkerName(label),
                $"{OriginalRecordAttachmentMarkerValuePrefix}source={sourceLabel ?? string.Empty}|batch={generationBatch ?? string.Empty}");
        }

        /// <summary>
        /// True when the label-keyed variable exists and its value begins with the marker prefix,
        /// compared ordinally.
        /// </summary>
        private static bool IsMarkedOriginalRecordAttachment(AxCell cell, int sheet)
        {
            string label = cell.GetSheetLabel(sheet);
            if (string.IsNullOrEmpty(label))
            {
                return false;
            }

            string markerValue = string.Empty;
            if (!cell.GetStringVar(GetOriginalRecordAttachmentMarkerName(label), ref markerValue))
            {
                return false;
            }

            return markerValue != null && markerValue.StartsWith(OriginalRecordAttachmentMarkerValuePrefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// True only when the label-keyed variable exists and holds exactly "BuildYuan".
        /// </summary>
        private static bool IsMarkedGeneratedYuanPage(AxCell cell, int sheet)
        {
            string label = cell.GetSheetLabel(sheet);
            if (string.IsNullOrEmpty(label))
            {
                return false;
            }

            string markerValue = string.Empty;
            return cell.GetStringVar(GeneratedYuanPageMarkerPrefix + label, ref markerValue) &&
                   string.Equals(markerValue, "BuildYuan", StringComparison.Ordinal);
        }

        /// <summary>
        /// Deletes marked generated pages that no RandomItem of any project points at. It does so
        /// only when a "检查记录-1" or "检查记录-2" sheet exists.
        /// </summary>
        private static void RemoveYuanGeneratedPagesAfterBuild(AxCell cell, List<Project> projects)
        {
            bool hasOriginalPage1 = false;
            for (int sheet = 0; sheet < cell.GetTotalSheets(); sheet++)
            {
                string label = cell.GetSheetLabel(sheet);
                if (label == "检查记录-1" || label == "检查记录-2")
                {
                    hasOriginalPage1 = true;
                    break;
                }
            }
            if (!hasOriginalPage1)
            {
                return;
            }

            var sheetsToDelete = new List<int>();
            for (int sheet = 0; sheet < cell.GetTotalSheets(); sheet++)
            {
                if (!IsMarkedGeneratedYuanPage(cell, sheet))
                {
                    continue;
                }

                // A page referenced by any item of any project is kept.
                bool referenced = false;
                if (projects != null)
                {
                    foreach (Project project in projects)
                    {
                        if (project == null || project.RandomAreas == null)
                        {
                            continue;
                        }

                        foreach (RandomItem item in project.RandomAreas)
                        {
                            if (item != null && item.RandomArea != null && item.RandomArea.Sheet == sheet)
                            {
                                referenced = true;
                                break;
                            }
                        }
                        if (referenced)
                        {
                            break;
                        }
                    }
                }

                if (!referenced)
                {
                    sheetsToDelete.Add(sheet);
                }
            }

            if (sheetsToDelete.Count > 0)
            {
                RemoveSheetsAndFixRandomAreas(cell, projects, sheetsToDelete);
            }
        }

        /// <summary>
        /// Deletes sheets while keeping RandomItems consistent. Indexes are deleted from the
        /// highest down, so the lower ones in the list stay valid. Each sheet's markers are removed
        /// by label before it goes; then items on it are dropped and later ones move down. For
        /// example, deleting 3 and 5 removes 5 first, moving an item on 6 to 5, then removes 3,
        /// moving the items then on 4 and 5 to 3 and 4. Nothing is deleted when projects is null.
        /// </summary>
        private static void RemoveSheetsAndFixRandomAreas(AxCell cell, List<Project> projects, List<int> sheetIndexes)
        {
            if (projects == null || sheetIndexes == null || sheetIndexes.Count == 0)
            {
                return;
            }

            // Sorts the caller's list in place.
            sheetIndexes.Sort();
            for (int i = sheetIndexes.Count - 1; i >= 0; i--)
            {
                int deleteSheet = sheetIndexes[i];
                // The label is read before the deletion because both markers are keyed by it.
                string deleteLabel = cell.GetSheetLabel(deleteSheet);
                if (IsMarkedOriginalRecordAttachment(cell, deleteSheet))
                {
                    int markerIndex = cell.GetIndex(GetOriginalRecordAttachmentMarkerName(deleteLabel));
                    if (markerIndex >= 0)
                    {
                        cell.DeleteVar(markerIndex);
                    }
                }

                if (IsMarkedGeneratedYuanPage(cell, deleteSheet))
                {
                    int yuanMarkerIndex = cell.GetIndex(GeneratedYuanPageMarkerPrefix + deleteLabel);
                    if (yuanMarkerIndex >= 0)
                    {
                        cell.DeleteVar(yuanMarkerIndex);
                    }
                }

                CommonUtils.DeleteSheet(cell, deleteSheet);

                foreach (Project project in projects)
                {
                    if (project == null || project.RandomAreas == null)
                    {
                        continue;
                    }

                    for (int j = project.RandomAreas.Count - 1; j >= 0; j--)
                    {
                        RandomItem item = project.RandomAreas[j];
                        if (item.RandomArea == null)
                        {
                            continue;
                        }

                        if (item.RandomArea.Sheet == deleteSheet)
                        {
                            project.RandomAreas.RemoveAt(j);
                        }
                        else if (item.RandomArea.Sheet > deleteSheet)
                        {
                            item.RandomArea.Sheet--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the copy sheets of earlier builds. A sheet counts as a copy when a RandomItem
        /// with offset above 0 points at it, when its label matches such a sheet's label, or when
        /// it carries the attachment marker. The RandomItems on those sheets are removed along with
        /// them.
        /// </summary>
        private static void PrepareOriginalRecordPages(AxCell cell, List<Project> projects)
        {
            if (projects == null || projects.Count == 0)
            {
                return;
            }

            var oldSheets = new List<int>();
            var oldLabels = new List<string>();
            foreach (Project project in projects)
            {
                if (project == null || project.RandomAreas == null)
                {
                    continue;
                }

                foreach (RandomItem item in project.RandomAreas)
                {
                    if (item.RandomSampleOffset <= 0 || item.RandomArea == null)
                    {
                        continue;
                    }

                    // Out-of-range sheet indexes are ignored rather than used for deletion.
                    if (item.RandomArea.Sheet >= 0 && item.RandomArea.Sheet < cell.GetTotalSheets())
                    {
                        if (!oldSheets.Contains(item.RandomArea.Sheet))
                        {
                            oldSheets.Add(item.RandomArea.Sheet);
                        }

                        string oldLabel = cell.GetSheetLabel(item.RandomArea.Sheet);
                        if (!string.IsNullOrEmpty(oldLabel) && !oldLabels.Contains(oldLabel))
                        {
                            oldLabels.Add(oldLabel);
                        }
                    }
                }
            }

            var sheetsToDelete = new List<int>();
            for (int sheet = 0; sheet < cell.GetTotalSheets(); sheet++)
            {
                string label = cell.GetSheetLabel(sheet);
                bool matchedByReference = oldSheets.Contains(sheet) || oldLabels.Contains(label);
                bool matchedByMarker = IsMarkedOriginalRecordAttachment(cell, sheet);
                if (!matchedByMarker && !matchedByReference)
                {
                    continue;
                }

                sheetsToDelete.Add(sheet);
            }

            RemoveSheetsAndFixRandomAreas(cell, projects, sheetsToDelete);
        }

        /// <summary>
        /// Reads the page number after "检查记录-" up to the next dash. "检查记录-2-3" gives 2 and "检查记录-1"
        /// gives 1; any other or unparsable label gives 0.
        /// </summary>
        private static int GetOriginalRecordAttachmentPage(string label)
        {
            if (string.IsNullOrEmpty(label) || !label.StartsWith("检查记录-"))
            {
                return 0;
            }

            int start = "检查记录-".Length;
            int dash = label.IndexOf('-', start);
            string number = dash >= 0 ? label.Substring(start, dash - start) : label.Substring(start);
            int page;
            return int.TryParse(number, out page) ? page : 0;
        }

        /// <summary>
        /// Finds where a new copy of sourceSheet goes. By default it goes after the last source
        /// page, or after the last copy of this or an earlier page, but never after the first copy
        /// of a later page. For example, with sheets 1 "检查记录-1", 2 "检查记录-2", 3 "检查记录-1-1" and 4
        /// "检查记录-2-1", source page 1 gives an index of min(4, 4) = 4.
        /// </summary>
        private static int GetOriginalRecordAttachmentInsertSheet(AxCell cell, int sourceSheet)
        {
            int sourcePage = GetOriginalRecordAttachmentPage(cell.GetSheetLabel(sourceSheet));
            int insertSheet = cell.GetTotalSheets();
            int rootSheetMax = -1;
            int sourcePageMax = -1;
            int nextPageMin = -1;

            for (int sheet = 0; sheet < cell.GetTotalSheets(); sheet++)
            {
                string label = cell.GetSheetLabel(sheet);
                if (label == "检查记录-1" || label == "检查记录-2")
                {
                    rootSheetMax = Math.Max(rootSheetMax, sheet);
                    continue;
                }

                // Only labels with a second dash after "检查记录-" count as copies here.
                if (string.IsNullOrEmpty(label) || !label.StartsWith("检查记录-") || label.IndexOf('-', "检查记录-".Length) < 0)
                {
                    continue;
                }

                int page = GetOriginalRecordAttachmentPage(label);
                if (page > sourcePage && nextPageMin < 0)
                {
                    nextPageMin = sheet;
                }
                else if (page > 0 && page <= sourcePage)
                {
                    // Stores the index after the matching copy, which is where the next copy of
                    // this page would follow it.
                    sourcePageMax = sheet + 1;
                }
            }

            insertSheet = rootSheetMax >= 0 ? rootSheetMax + 1 : insertSheet;
            if (sourcePageMax >= 0)
            {
                insertSheet = sourcePageMax;
            }
            if (nextPageMin >= 0)
            {
                insertSheet = Math.Min(insertSheet, nextPageMin);
            }

            return insertSheet;
        }

        /// <summary>
        /// After a sheet is inserted at insertedSheet, moves every RandomArea at or beyond it up by
        /// one, so each still points at the same sheet. Callers shift before adding the items for
        /// the new sheet; otherwise those items would be moved off it.
        /// </summary>
        private static void ShiftRandomAreasForInsertedSheet(List<Project> projects, int insertedSheet)
        {
            if (projects == null)
            {
                return;
            }

            foreach (Project project in projects)
            {
                if (project == null || project.RandomAreas == null)
                {
                    continue;
                }

                foreach (RandomItem item in project.RandomAreas)
                {
                    if (item.RandomArea != null && item.RandomArea.Sheet >= insertedSheet)
                    {
                        item.RandomArea.Sheet++;
                    }
                }
            }
        }

        /// <summary>
        /// Non-deferred page creation, used when a single project's record is rebuilt. Source items
        /// (offset 0 or less) are grouped by sheet. When the amount exceeds a group's page
        /// capacity, one copy per extra page is inserted, labelled and marked, and each source item
        /// gets a clone on it with offset pageIndex × capacity. For example, 25 samples at capacity
        /// 10 give copies "-1" at offset 10 and "-2" at offset 20. Existing copy items are not
        /// grouped, so they spawn no pages themselves.
        /// </summary>
        private static void EnsureOriginalRecordPages(AxCell cell, Project project, int checkAmount, List<Project> allProjects = null)
        {
            if (project == null || project.RandomAreas == null || project.RandomAreas.Count == 0 || checkAmount <= 0)
            {
                return;
            }

            var originalItems = new List<RandomItem>(project.RandomAreas);
            var groups = new Dictionary<int, List<RandomItem>>();
            foreach (RandomItem item in originalItems)
            {
                if (item.RandomArea == null || item.RandomSampleOffset > 0)
                {
                    continue;
                }

                List<RandomItem> list;
                if (!groups.TryGetValue(item.RandomArea.Sheet, out list))
                {
                    list = new List<RandomItem>();
                    groups.Add(item.RandomArea.Sheet, list);
                }

                list.Add(item);
            }

            // One batch id is shared by all copies made in this call and stored in their markers.
            string generationBatch = Guid.NewGuid().ToString("N");

            foreach (var group in groups.Values)
            {
                if (group.Count == 0)
                {
                    continue;
                }

                RandomItem representative = group[0];
                int pageCapacity = GetOriginalRecordPositions(cell, representative.RandomArea).Count;
                // Capacity comes from the group's first item. Nothing is copied when it is zero or
                // when the amount fits on one page.
                if (pageCapacity <= 0 || checkAmount <= pageCapacity)
                {
                    continue;
                }

                int pageCount = (checkAmount + pageCapacity - 1) / pageCapacity;
                for (int pageIndex = 1; pageIndex < pageCount; pageIndex++)
                {
                    int sampleOffset = pageIndex * pageCapacity;
                    string sourceLabel = cell.GetSheetLabel(representative.RandomArea.Sheet);
                    int insertSheet = GetOriginalRecordAttachmentInsertSheet(cell, representative.RandomArea.Sheet);
                    CommonUtils.CopySheet(cell, representative.RandomArea.Sheet, insertSheet);
                    // A source without a label yields copies named "检查记录-1", "检查记录-2" and so on.
                    if (string.IsNullOrEmpty(sourceLabel))
                    {
                        sourceLabel = "检查记录";
                    }
                    cell.SetSheetLabel(insertSheet, $"{sourceLabel}-{pageIndex}");
                    MarkOriginalRecordAttachment(cell, insertSheet, sourceLabel, generationBatch);
                    // Without allProjects, only this project's areas are shifted.
                    List<Project> projectsForShift = allProjects;
                    if (allProjects == null)
                    {
                        projectsForShift = new List<Project>();
                        projectsForShift.Add(project);
                    }
                    ShiftRandomAreasForInsertedSheet(projectsForShift, insertSheet);

                    foreach (RandomItem originalItem in group)
                    {
                        // The source item gets the key "sheet:<index>" if it has none, and each
                        // clone copies it. The key ties the copies to their source in
                        // GetOriginalRecordPageCapacity and in the number-list key.
                        if (string.IsNullOrEmpty(originalItem.RandomAreaGroupKey))
                        {
                            originalItem.RandomAreaGroupKey = $"sheet:{representative.RandomArea.Sheet}";
                        }

                        project.RandomAreas.Add(new RandomItem
                        {
                            RandomArea = new CellArea
                            {
                                Sheet = insertSheet,
                                StartCol = originalItem.RandomArea.StartCol,
                                StartRow = originalItem.RandomArea.StartRow,
                                EndCol = originalItem.RandomArea.EndCol,
                                EndRow = originalItem.RandomArea.EndRow
                            },
                            LimitedMinValue = originalItem.LimitedMinValue,
                            AllowMinValue = originalItem.AllowMinValue,
                            AllowMaxValue = originalItem.AllowMaxValue,
                            LimitedMaxValue = originalItem.LimitedMaxValue,
                            RandomAreaGroupKey = originalItem.RandomAreaGroupKey,
                            RandomSampleOffset = sampleOffset,
                            PassNumberCellPosition = ClonePosition(originalItem.PassNumberCellPosition, insertSheet),
                            PassRateCellPosition = ClonePosition(originalItem.PassRateCellPosition, insertSheet),
                            CheckNumberCellPosition = ClonePosition(originalItem.CheckNumberCellPosition, insertSheet)
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Build-time page creation over all deferred projects. Source items are grouped by source
        /// sheet across projects. Each sheet gets as many copies as its largest amount needs, and
        /// those copies are shared by every project on it. For example, if A needs 25 and B needs
        /// 12 on a 10-cell page, there are 3 pages; on the third, offset 20 ≥ 12, so B gets no item
        /// there and its area stays blank.
        /// </summary>
        private static void EnsureOriginalRecordPagesForBuild(AxCell cell, List<Project> projects, List<DeferredOriginalRecordData> deferredRecords)
        {
            if (projects == null || deferredRecords == null || deferredRecords.Count == 0)
            {
                return;
            }

            var sourceGroups = new Dictionary<int, List<OriginalRecordSourceItem>>();
            foreach (DeferredOriginalRecordData data in deferredRecords)
            {
                Project project = data.Project;
                if (project == null || project.RandomAreas == null || data.CheckAmount <= 0)
                {
                    continue;
                }

                foreach (RandomItem item in project.RandomAreas)
                {
                    if (item == null || item.RandomArea == null || item.RandomSampleOffset > 0)
                    {
                        continue;
                    }

                    // Source items whose area has no cells are left out of the grouping.
                    int capacity = GetOriginalRecordPositions(cell, item.RandomArea).Count;
                    if (capacity <= 0)
                    {
                        continue;
                    }

                    List<OriginalRecordSourceItem> list;
                    if (!sourceGroups.TryGetValue(item.RandomArea.Sheet, out list))
                    {
                        list = new List<OriginalRecordSourceItem>();
                        sourceGroups.Add(item.RandomArea.Sheet, list);
                    }

                    list.Add(new OriginalRecordSourceItem
                    {
                        Project = project,
                        Item = item,
                        CheckAmount = data.CheckAmount,
                        Capacity = capacity
                    });
                }
            }

            string generationBatch = Guid.NewGuid().ToString("N");
            foreach (KeyValuePair<int, List<OriginalRecordSourceItem>> pair in sourceGroups)
            {
                int sourceSheet = pair.Key;
                List<OriginalRecordSourceItem> sourceItems = pair.Value;
                // pageCount ends as the maximum over the projects on this sheet; a value of 1
                // means no copies.
                int pageCount = 1;
                foreach (OriginalRecordSourceItem sourceItem in sourceItems)
                {
                    if (sourceItem.CheckAmount <= sourceItem.Capacity)
                    {
                        continue;
                    }

                    int needPages = (sourceItem.CheckAmount + sourceItem.Capacity - 1) / sourceItem.Capacity;
                    pageCount = Math.Max(pageCount, needPages);
                }

                if (pageCount <= 1)
                {
                    continue;
                }

                // The label is read once, so the copies are named label-1, label-2 and so on.
                string sourceLabel = cell.GetSheetLabel(sourceSheet);
                for (int pageIndex = 1; pageIndex < pageCount; pageIndex++)
                {
                    int insertSheet = GetOriginalRecordAttachmentInsertSheet(cell, sourceSheet);
                    CommonUtils.CopySheet(cell, sourceSheet, insertSheet);
                    if (string.IsNullOrEmpty(sourceLabel))
                    {
                        sourceLabel = "检查记录";
                    }
                    cell.SetSheetLabel(insertSheet, $"{sourceLabel}-{pageIndex}");
                    MarkOriginalRecordAttachment(cell, insertSheet, sourceLabel, generationBatch);

                    foreach (OriginalRecordSourceItem sourceItem in sourceItems)
                    {
                        CellArea pageArea = new CellArea
                        {
                            Sheet = insertSheet,
                            StartCol = sourceItem.Item.RandomArea.StartCol,
                            StartRow = sourceItem.Item.RandomArea.StartRow,
                            EndCol = sourceItem.Item.RandomArea.EndCol,
                            EndRow = sourceItem.Item.RandomArea.EndRow
                        };

                        // Every area of every source item on the new sheet is emptied, including
                        // values, images and colours, before the value pass. This includes the
                        // areas of projects that get no item on this page.
                        foreach (CellPosition position in GetOriginalRecordPositions(cell, pageArea))
                        {
                            cell.S(position.Col, position.Row, position.Sheet, string.Empty);
                            ClearBg(new ActionState
                            {
                                Cell = cell,
                                Position = position
                            });
                            ClearFontColor(new ActionState
                            {
                                Cell = cell,
                                Position = position
                            });
                        }
                    }

                    // All projects are shifted, since the areas of unrelated projects can lie past
                    // the insert point.
                    ShiftRandomAreasForInsertedSheet(projects, insertSheet);

                    foreach (OriginalRecordSourceItem sourceItem in sourceItems)
                    {
                        int pageSampleOffset = pageIndex * sourceItem.Capacity;
                        if (pageSampleOffset >= sourceItem.CheckAmount)
                        {
                            continue;
                        }

                        if (string.IsNullOrEmpty(sourceItem.Item.RandomAreaGroupKey))
                        {
                            sourceItem.Item.RandomAreaGroupKey = $"sheet:{sourceSheet}";
                        }

                        sourceItem.Project.RandomAreas.Add(new RandomItem
                        {
                            RandomArea = new CellArea
                            {
                                Sheet = insertSheet,
                                StartCol = sourceItem.Item.RandomArea.StartCol,
                                StartRow = sourceItem.Item.RandomArea.StartRow,
                                EndCol = sourceItem.Item.RandomArea.EndCol,
                                EndRow = sourceItem.Item.RandomArea.EndRow
                            },
                            LimitedMinValue = sourceItem.Item.LimitedMinValue,
                            AllowMinValue = sourceItem.Item.AllowMinValue,
                            AllowMaxValue = sourceItem.Item.AllowMaxValue,
                            LimitedMaxValue = sourceItem.Item.LimitedMaxValue,
                            RandomAreaGroupKey = sourceItem.Item.RandomAreaGroupKey,
                            RandomSampleOffset = pageSampleOffset,
                            PassNumberCellPosition = ClonePosition(sourceItem.Item.PassNumberCellPosition, insertSheet),
                            PassRateCellPosition = ClonePosition(sourceItem.Item.PassRateCellPosition, insertSheet),
                            CheckNumberCellPosition = ClonePosition(sourceItem.Item.CheckNumberCellPosition, insertSheet)
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Copies a position onto another sheet. Null stays null, so optional summary cells remain
        /// optional on the copies.
        /// </summary>
        private static CellPosition ClonePosition(CellPosition position, int sheet)
        {
            if (position == null)
            {
                return null;
            }

            return new CellPosition
            {
                Col = position.Col,
                Row = position.Row,
                Sheet = sheet
            };
        }

        /// <summary>
        /// Returns the cached list for the key, or builds it once, so create runs at most once per
        /// key within one BuildOriginalRecord call. A key stored with a different T would fail the
        /// cast.
        /// </summary>
        private static T GetOrCreateNumberList<T>(Dictionary<string, object> numberLists, string key, Func<T> create)
        {
            object cached;
            if (numberLists.TryGetValue(key, out cached))
            {
                return (T)cached;
            }

            T created = create();
            numberLists[key] = created;
            return created;
        }

        /// <summary>
        /// Figures queued by BuildOriginalRecord for the later value pass. PassRatePercentText is
        /// the formatted rate without "%".
        /// </summary>
        private class DeferredOriginalRecordData
        {
            public Project Project { get; set; }
            public int CheckAmount { get; set; }
            public double PassAmount { get; set; }
            public double NoPassAmount { get; set; }
            public string PassRatePercentText { get; set; }
        }

        /// <summary>
        /// One source-page item together with its project's queued amount and its cell count; these
        /// are grouped per source sheet.
        /// </summary>
        private class OriginalRecordSourceItem
        {
            public Project Project { get; set; }
            public RandomItem Item { get; set; }
            public int CheckAmount { get; set; }
            public int Capacity { get; set; }
        }

        /// <summary>
        /// Writes generated numbers into a project's record areas. With deferAttachmentPages and a
        /// list, it only queues figures; with deferAttachmentPages and a null list, it writes
        /// without creating pages. Otherwise EnsureOriginalRecordPages runs first, unless
        /// attachmentsOnly limits the write to copy items. Each area reads a number list shared by
        /// its group and bounds, starting at its RandomSampleOffset, so copies continue the
        /// source's sequence. Images and colours are queued to the thread pool and can land after
        /// the method returns.
        /// </summary>
        private static void BuildOriginalRecord(AxCell cell, Project project, int checkAmount, double passAmount, double noPassAmount, string passRatePercentText,
int randomPrecision, int randomLess2Precision, bool unPassRandomNumberShowTag, RandomFailNumberIconType randomFailNumberIconType, List<Project> allProjects = null,
bool deferAttachmentPages = false, List<DeferredOriginalRecordData> deferredOriginalRecords = null, bool attachmentsOnly = false)
        {
            if (project == null || project.RandomAreas == null || project.RandomAreas.Count <= 0)
            {
                return;
            }

            if (deferAttachmentPages)
            {
                if (deferredOriginalRecords != null)
                {
                    deferredOriginalRecords.Add(new DeferredOriginalRecordData
                    {
                        Project = project,
                        CheckAmount = checkAmount,
                        PassAmount = passAmount,
                        NoPassAmount = noPassAmount,
                        PassRatePercentText = passRatePercentText
                    });
                    return;
                }
            }
            else if (!attachmentsOnly)
            {
                EnsureOriginalRecordPages(cell, project, checkAmount, allProjects);
            }

            // Page info is rewritten on every call, so the page totals follow the current amount.
            WriteOriginalRecordPageInfo(cell, project, checkAmount);

            // Number lists live only for this call, so a later call generates new numbers.
            var numberLists = new Dictionary<string, object>();
            foreach (RandomItem item in project.RandomAreas)
            {
                // With attachmentsOnly, only attachment items are written. The source pages are
                // expected to be filled already.
                if (attachmentsOnly && item.RandomSampleOffset <= 0)
                {
                    continue;
                }

                // Copy areas are blanked before refilling, so a shorter list leaves no old values
                // there. Source areas are only overwritten cell by cell below.
                ClearOriginalRecordAttachmentArea(cell, item);

                // Items with neither a project setting nor limits of their own are left alone.
                if (project.RandomSetting == null && !HasRandomAreaSetting(item))
                {
                    continue;
                }

                // A missing project setting is replaced by a default one, so the item's own limits
                // still apply.
                RandomSetting randomSetting = project.RandomSetting ?? new RandomSetting();
                var positions = GetOriginalRecordPositions(cell, item.RandomArea);
                // Copy areas are kept to the source page size, so the offsets line up page by
                // page.
                LimitOriginalRecordPositions(cell, project, item, positions);
                if (positions.Count <= 0)
                {
                    continue;
                }

                bool hasAreaSetting = HasRandomAreaSetting(item);
                // The allowed range comes from the item's bounds when it has its own setting,
                // otherwise from the project's StartValue and EndValue. The limits come from the
                // item when its flags are set, otherwise from MinValue and MaxValue. Min and Max
                // order each pair, so bounds given in reverse still work.
                double allowMax = hasAreaSetting ? Math.Max(item.AllowMinValue, item.AllowMaxValue) : Math.Max(randomSetting.StartValue, randomSetting.EndValue);
                double allowMin = hasAreaSetting ? Math.Min(item.AllowMinValue, item.AllowMaxValue) : Math.Min(randomSetting.StartValue, randomSetting.EndValue);
                double maxValue = (hasAreaSetting && item.LimitedMaxValue) ? allowMax : Math.Max(randomSetting.MinValue, randomSetting.MaxValue);
                double minValue = (hasAreaSetting && item.LimitedMinValue) ? allowMin : Math.Min(randomSetting.MinValue, randomSetting.MaxValue);

                // The limits are widened to contain the allowed range. For example, an allowed
                // range of 5–10 with limits 6–12 gives limits of 5–12.
                if (maxValue < allowMax)
                {
                    maxValue = allowMax;
                }
                if (minValue > allowMin)
                {
                    minValue = allowMin;
                }

                // When the whole allowed range lies within -2 to 2, the smaller-value precision is
                // used: -1.5 to 1.5 uses randomLess2Precision, while -3 to 2 uses randomPrecision.
                int randomPercision = (allowMin >= -2 && allowMax <= 2) ? randomLess2Precision : randomPrecision;

                // The list is built once per area of a group, so the source page and its copies
                // index into the same list.
                string numberListKey = (string.IsNullOrEmpty(item.RandomAreaGroupKey) ? GetRandomAreaGroupKey(item) : item.RandomAreaGroupKey) +
                    $"|{item.RandomArea.StartRow}:{item.RandomArea.StartCol}:{item.RandomArea.EndRow}:{item.RandomArea.EndCol}";
                // Numbers are generated lazily from the check amount, the passed count truncated
                // to int, the precision and both ranges. The first area of a key to be reached
                // builds the list, whether it is a source or a copy. An example key is
                // "sheet:1|3:2:8:9".
                var numberList = GetOrCreateNumberList(numberLists, numberListKey,
                    () => CommonUtils.CreateRandomNumber(checkAmount, (int)passAmount, randomPercision, allowMin, allowMax, minValue, maxValue));

                // Records whether this area got at least one number; that decides the part text
                // below.
                bool hasGeneratedNumber = false;
                for (int i = 0; i < positions.Count; i++)
                {
                    CellPosition position = positions[i];
                    // The offset places copy cells further along the list: offset 20 with i 3
                    // reads entry 23.
                    int recordIndex = item.RandomSampleOffset + i;

                    // Cells past the end of the list are blanked and their formatting is cleared,
                    // so a smaller amount erases the surplus.
                    if (recordIndex < numberList.Count)
                    {
                        double number = numberList[recordIndex];
                        cell.D(position.Col, position.Row, position.Sheet, Convert.ToDouble(number));
                        hasGeneratedNumber = true;

                        // With tags shown, numbers outside the allowed range get the icon and red
                        // text, and the others are reset; without tags, every cell is reset. For
                        // example, with an allowed range of 5–10, 11.2 gets the icon and red text.
                        if (unPassRandomNumberShowTag)
                        {
                            bool isClearBg = true;
                            bool isSetFontColor = false;

                            if (number > allowMax || number < allowMin)
                            {
                                isClearBg = false;
                                isSetFontColor = true;
                            }

                            if (isClearBg)
                            {
                                // Formatting is queued to the thread pool. Each callback is queued
                                // separately, so their order among themselves is not fixed.
                                ThreadPool.QueueUserWorkItem(new WaitCallback(ClearBg), new ActionState
                                {
                                    Cell = cell,
                                    Position = position
                                });
                            }
                            else
                            {
                                ThreadPool.QueueUserWorkItem(new WaitCallback(SetBg), new ActionState
                                {
                                    Cell = cell,
                                    Position = position,
                                    Icon = randomFailNumberIconType
                                });
                            }

                            if (isSetFontColor)
                            {
                                ThreadPool.QueueUserWorkItem(new WaitCallback(SetFontColor), new ActionState
                                {
                                    Cell = cell,
                                    Position = position
                                });
                            }
                            else
                            {
                                ThreadPool.QueueUserWorkItem(new WaitCallback(ClearFontColor), new ActionState
                                {
                                    Cell = cell,
                                    Position = position
                                });
                            }
                        }
                        else
                        {
                            ThreadPool.QueueUserWorkItem(new WaitCallback(ClearBg), new ActionState
                            {
                                Cell = cell,
                                Position = position
                            });
                            ThreadPool.QueueUserWorkItem(new WaitCallback(ClearFontColor), new ActionState
                            {
                                Cell = cell,
                                Position = position
                            });
                        }
                    }
                    else
                    {
                        cell.S(position.Col, position.Row, position.Sheet, string.Empty);
                        ThreadPool.QueueUserWorkItem(new WaitCallback(ClearBg), new ActionState
                        {
                            Cell = cell,
                            Position = position
                        });
                        ThreadPool.QueueUserWorkItem(new WaitCallback(ClearFontColor), new ActionState
                        {
                            Cell = cell,
                            Position = position
                        });
                    }
                }

                // The summary cells are written for each item, copies included, with the full
                // amounts rather than the page's share.
                if (item.CheckNumberCellPosition != null)
                {
                    cell.S(item.CheckNumberCellPosition.Col, item.CheckNumberCellPosition.Row, item.CheckNumberCellPosition.Sheet, checkAmount.ToString());
                }

                if (item.PassNumberCellPosition != null)
                {
                    // passAmount is a double, so a whole value prints like "6".
                    cell.S(item.PassNumberCellPosition.Col, item.PassNumberCellPosition.Row, item.PassNumberCellPosition.Sheet, passAmount.ToString());
                }

                if (item.PassRateCellPosition != null)
                {
                    // The rate text carries no "%"; callers pass the formatted number only.
                    cell.S(item.PassRateCellPosition.Col, item.PassRateCellPosition.Row, item.PassRateCellPosition.Sheet, passRatePercentText);
                }

                if (item.PartPosition != null)
                {
                    // The part cell shows the first content linked by "e3" only when the area
                    // received numbers; otherwise it is emptied.
                    string partText = hasGeneratedNumber ? LinkUtils.GetFirstContentByLinkCode(cell, "e3") : string.Empty;
                    cell.S(item.PartPosition.Col, item.PartPosition.Row, item.PartPosition.Sheet, partText ?? string.Empty);
                }
            }
        }

        /// <summary>
        /// Erases the generated numbers of each item that has settings. It walks the cells as
        /// GetOriginalRecordPositions does and trims them to page size. The check, pass and rate
        /// summary cells are emptied, and the part cell is left as it is.
        /// </summary>
        private static void ClearOriginalRecord(AxCell cell, Project project)
        {
            if (project == null || project.RandomAreas == null || project.RandomAreas.Count <= 0)
            {
                return;
            }

            foreach (RandomItem item in project.RandomAreas)
            {
                if (project.RandomSetting == null && !HasRandomAreaSetting(item))
                {
                    continue;
                }

                List<CellPosition> positions = new List<CellPosition>();
                for (int row = item.RandomArea.StartRow; row <= item.RandomArea.EndRow; row++)
                {
                    for (int col = item.RandomArea.StartCol; col <= item.RandomArea.EndCol; col++)
                    {
                        int sheet = item.RandomArea.Sheet;
                        positions.Add(new CellPosition { Sheet = sheet, Col = col, Row = row });

                        var end = CellUtils.GetMergeRangeEndPosition(cell, sheet, col, row);
                        col = end.Col;
                    }
                }
                // An item whose trimmed list is empty ends the whole method, so the items after it
                // keep their numbers.
                LimitOriginalRecordPositions(cell, project, item, positions);
                if (positions.Count <= 0)
                {
                    return;
                }

                for (int i = 0; i < positions.Count; i++)
                {
                    CellPosition position = positions[i];

                    //如果某位置无内容 那么就后面的也可以结束
                    if (string.IsNullOrEmpty(cell.GetCellString(position.Col, position.Row, position.Sheet)))
                        break;

                    cell.S(position.Col, position.Row, position.Sheet, string.Empty);
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ClearBg), new ActionState
                    {
                        Cell = cell,
                        Position = position
                    });
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ClearFontColor), new ActionState
                    {
                        Cell = cell,
                        Position = position
                    });
                }

                if (item.CheckNumberCellPosition != null)
                {
                    cell.S(item.CheckNumberCellPosition.Col, item.CheckNumberCellPosition.Row, item.CheckNumberCellPosition.Sheet, string.Empty);
                }

                if (item.PassNumberCellPosition != null)
                {
                    cell.S(item.PassNumberCellPosition.Col, item.PassNumberCellPosition.Row, item.PassNumberCellPosition.Sheet, string.Empty);
                }

                if (item.PassRateCellPosition != null)
                {
                    cell.S(item.PassRateCellPosition.Col, item.PassRateCellPosition.Row, item.PassRateCellPosition.Sheet, string.Empty);
                }
            }
        }

        /// <summary>
        /// True only for a non-null position whose text is not whitespace.
        /// </summary>
        static bool CheckPositionHasContext(AxCell cell, CellPosition position)
        {
            if (position != null)
            {
                string content = CellUtils.GetCellString(cell, position);
                if (!StringUtils.IsNullOrWhiteSpace(content))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the text parses as a double under the current culture: "12" and "12.5" pass,
        /// while "全" and "/" fail.
        /// </summary>
        static bool CheckPositionIsNumber(AxCell cell, CellPosition position)
        {
            if (position != null)
            {
                var cellString = CellUtils.GetCellString(cell, position);

                if (!StringUtils.IsNullOrWhiteSpace(cellString))
                {
                    double number;

                    if (double.TryParse(cellString, out number))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when at least one of the total, minimum and check cells holds exactly "/"
        /// after ClearSpaceAndMore and none holds anything else; blanks and missing positions are
        /// ignored. For example, total "/" with minimum blank gives true, total "/" with check "5"
        /// gives false, and all blank gives false.
        /// </summary>
        static bool IsSlashProject(AxCell cell, Project project)
        {
            if (project == null)
            {
                return false;
            }

            bool hasPosition = false;
            CellPosition[] positions = new CellPosition[]
            {
                project.TotalPosition,
                project.MinCheckAmountPosition,
                project.CheckAmountPosition
            };

            foreach (CellPosition position in positions)
            {
                if (position == null)
                {
                    continue;
                }

                string content = StringUtils.ClearSpaceAndMore(CellUtils.GetCellString(cell, position));
                if (string.IsNullOrEmpty(content))
                {
                    continue;
                }

                if (content == "/")
                {
                    hasPosition = true;
                    continue;
                }

                return false;
            }

            return hasPosition;
        }

        /// <summary>
        /// Decides whether the capacity really changed. A blank on exactly one side counts as a
        /// change, and blanks on both sides do not. If either side fails to parse, the cleaned
        /// texts are compared ignoring case. Otherwise the part maps must have the same keys and
        /// exactly equal amounts, so {A:10, B:5} equals {B:5, A:10} but not {A:10, B:6}.
        /// </summary>
        static bool IsCapacityChanged(string originalCapacity, string capacityText)
        {
            if (StringUtils.IsNullOrWhiteSpace(originalCapacity) || StringUtils.IsNullOrWhiteSpace(capacityText))
            {
                return !StringUtils.IsNullOrWhiteSpace(originalCapacity) || !StringUtils.IsNullOrWhiteSpace(capacityText);
            }

            Dictionary<string, double> originalAmounts = Utils.JianUtils.AnayleCapacity(originalCapacity);
            Dictionary<string, double> currentAmounts = Utils.JianUtils.AnayleCapacity(capacityText);
            if (originalAmounts == null || currentAmounts == null)
            {
                return !string.Equals(
                    StringUtils.ClearSpaceAndMore(originalCapacity),
                    StringUtils.ClearSpaceAndMore(capacityText),
                    StringComparison.OrdinalIgnoreCase);
            }

            if (originalAmounts.Count != currentAmounts.Count)
            {
                return true;
            }

            foreach (var pair in originalAmounts)
            {
                double amount;
                if (!currentAmounts.TryGetValue(pair.Key, out amount) || amount != pair.Value)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Handles a capacity edit, and a blank capacity changes nothing. A real change first
        /// deletes old copy sheets and clears the JianData, then forces a Full build. An unchanged
        /// capacity on a sheet with data usually gives HasContext, and a sheet without total or
        /// minimum text gets Full. The build skips projects without check settings.
        /// </summary>
        void ChangeCapacity(AxCell cell, Jian jianV4, bool random, XFunc<int> getPassPercentFunc, string recordFormat, bool isCopySourceTable,
            string originalCapacity, string jianCheckResultFormat, string jianCheckRecordAllCapacityFormat, int randomPrecision, int randomLess2Precision,
            bool unPassRandomNumberShowTag, RandomFailNumberIconType randomFailNumberIconType, string primaryCheckRecordAllFormat, string generalCheckRecordAllFormat,
            string primaryCheckResultAllFormat, string generalCheckResultAllFormat, string primaryCheckRecordFormat, string generalCheckRecordFormat,
            string primaryCheckResultFormat, string generalCheckResultFormat, string primaryUnCheckResult, string generalUnCheckResult)
        {
            string capacityText = CellUtils.GetCellStringInEditing(cell, jianV4.CapacityPosition);
            if (StringUtils.IsNullOrWhiteSpace(capacityText))
                return;

            bool capacityChanged = IsCapacityChanged(originalCapacity, capacityText);
            if (capacityChanged)
            {
                PrepareOriginalRecordPages(cell, jianV4.Projects);
                JianDataUtils.ClearJianData(cell);
            }

            //判断工序中是否有数据
            bool hasData = false;
            // A project counts as having data when its total or minimum cell has text.
            foreach (Project project in jianV4.Projects)
            {
                if (CheckPositionHasContext(cell, project.TotalPosition))
                {
                    hasData = true;
                    break;
                }
                else if (CheckPositionHasContext(cell, project.MinCheckAmountPosition))
                {
                    hasData = true;
                    break;
                }
            }

            BuildRange range;
            if (capacityChanged)
            {
                range = BuildRange.Full;
            }
            else if (hasData)
            {
                Dictionary<string, double> capacityAmounts = Utils.JianUtils.AnayleCapacity(capacityText);
                // Reached only when capacityChanged is false. Named or multiple parts are checked
                // again against the old text, and unparsable old text, a different part count or a
                // new part name leads to Full.
                if (capacityAmounts != null && (capacityAmounts.Count > 1 || (capacityAmounts.Count == 1 && !capacityAmounts.ContainsKey(string.Empty))))
                {
                    if (string.IsNullOrEmpty(originalCapacity))
                    {
                        range = BuildRange.Full;
                    }
                    else
                    {
                        Dictionary<string, double> oldCapacityAmounts = Utils.JianUtils.AnayleCapacity(originalCapacity);
                        if (oldCapacityAmounts == null || oldCapacityAmounts.Count != capacityAmounts.Count)
                        {
                            range = BuildRange.Full;
                        }
                        else
                        {
                            range = BuildRange.HasContext;
                            // Texts that are equal apart from case keep HasContext without a key
                            // comparison.
                            if (!originalCapacity.Equals(capacityText, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (string key in capacityAmounts.Keys)
                                {
                                    if (!oldCapacityAmounts.ContainsKey(key))
                                    {
                                        range = BuildRange.Full;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A single unnamed amount rebuilds only the projects that already hold values.
                    range = BuildRange.HasContext;
                }
            }
            else
            {
                range = BuildRange.Full;
            }

            BuildProjectData(range, cell, jianV4, random, getPassPercentFunc, recordFormat, randomPrecision, randomLess2Precision, unPassRandomNumberShowTag,
                randomFailNumberIconType, jianCheckRecordAllCapacityFormat, jianCheckResultFormat, primaryCheckRecordAllFormat, generalCheckRecordAllFormat,
                primaryCheckResultAllFormat, generalCheckResultAllFormat, primaryCheckRecordFormat, generalCheckRecordFormat, primaryCheckResultFormat, generalCheckResultFormat, primaryUnCheckResult, generalUnCheckResult, isCopySourceTable, true);
        }

        /// <summary>
        /// Splits the custom whole-capacity format into exactly five "|"-separated fields, throwing
        /// for a blank format or any other count. Field 0 selects the mode and is read by the
        /// caller; fields 1–4 become the minimum, check, record and result texts. "{合格率}%" in the
        /// result collapses to "{合格率}" because the substitution adds its own "%". For example,
        /// "2|全|容量|√|{合格率}%" gives "全", "容量", "√" and "{合格率}".
        /// </summary>
        private static Dictionary<JianCheckDataType, string> ParseJianCheckRecordAllCapacityFormat(string jianCheckRecordAllCapacityFormat)
        {
            if (StringUtils.IsNullOrWhiteSpace(jianCheckRecordAllCapacityFormat))
                throw new Exception("自定义全量格式不存在");

            if (jianCheckRecordAllCapacityFormat.Split('|').Length != 5)
                throw new Exception("自定义全量格式解析有误");

            var texts = new List<string>(jianCheckRecordAllCapacityFormat.Split('|'));
            Dictionary<JianCheckDataType, string> result = new Dictionary<JianCheckDataType, string>();
            result[JianCheckDataType.MiniCheckAmount] = texts[1];
            result[JianCheckDataType.CheckAmount] = texts[2];
            result[JianCheckDataType.CheckRecord] = texts[3];
            result[JianCheckDataType.CheckResult] = texts[4]?.Replace("{合格率}%", "{合格率}");

            return result;
        }


        /// <summary>
        /// Builds the whole-capacity texts. When both the record and result formats for the
        /// project's type are set, minimum is "全", check is the total and both texts are filled.
        /// Otherwise a blank custom format gives "全", "全", "√" and "√". Otherwise the custom format
        /// is parsed: mode "2" replaces "容量" in the check text with the total and fills the
        /// placeholders, and any other mode returns the fields unfilled.
        /// </summary>
        private static Dictionary<JianCheckDataType, string> GenerateJianCheckAllCapacityData(Dictionary<QualifiedNumType, double> qualifiedNumData, string jianCheckRecordAllCapacityFormat,
bool isPrimary, string primaryCheckRecordAllFormat, string primaryCheckResultAllFormat, string generalCheckRecordAllFormat, string generalCheckResultAllFormat)
        {
            string checkRecordAllContent = isPrimary ? primaryCheckRecordAllFormat : generalCheckRecordAllFormat;
            string checkResultAllContent = isPrimary ? primaryCheckResultAllFormat : generalCheckResultAllFormat;
            if (!string.IsNullOrEmpty(checkRecordAllContent) && !string.IsNullOrEmpty(checkResultAllContent))
            {
                var result = new Dictionary<JianCheckDataType, string>();
                result[JianCheckDataType.MiniCheckAmount] = "全";
                // For example, a total of 16 with 15 passed, 1 failed and a rate of 94 turns
                // "{总数}/{合格数}" into "16/15" and "{合格率}" into "94%".
                result[JianCheckDataType.CheckAmount] = ((int)qualifiedNumData[QualifiedNumType.TotalCheckAmount]).ToString();
                result[JianCheckDataType.CheckRecord] = checkRecordAllContent?.Replace("{总数}", ((int)qualifiedNumData[QualifiedNumType.TotalCheckAmount]).ToString())?.Replace("{合格率}", qualifiedNumData[QualifiedNumType.QualifiedRatePercentage].ToString(_decimalpoint) + "%")?.Replace("{不合格数}", qualifiedNumData[QualifiedNumType.Unqualified].ToString())?.Replace("{合格数}", qualifiedNumData[QualifiedNumType.Qualified].ToString());
                result[JianCheckDataType.CheckResult] = checkResultAllContent?.Replace("{总数}", ((int)qualifiedNumData[QualifiedNumType.TotalCheckAmount]).ToString())?.Replace("{合格率}", qualifiedNumData[QualifiedNumType.QualifiedRatePercentage].ToString(_decimalpoint) + "%")?.Replace("{不合格数}", qualifiedNumData[QualifiedNumType.Unqualified].ToString())?.Replace("{合格数}", qualifiedNumData[QualifiedNumType.Qualified].ToString());
                return result;
            }
            else if (StringUtils.IsNullOrWhiteSpace(jianCheckRecordAllCapacityFormat))
            {
                var result = new Dictionary<JianCheckDataType, string>();
                result[JianCheckDataType.MiniCheckAmount] = "全";
                result[JianCheckDataType.CheckAmount] = "全";
                result[JianCheckDataType.CheckRecord] = "√";
                result[JianCheckDataType.CheckResult] = "√";
                return result;
            }
            else
            {
                // Parse errors throw and propagate out of BuildProjectData.
                string firstValue = jianCheckRecordAllCapacityFormat.Split('|')[0];
                Dictionary<JianCheckDataType, string> formatData = ParseJianCheckRecordAllCapacityFormat(jianCheckRecordAllCapacityFormat);
                switch (firstValue)
                {
                    case "0":
                        return formatData;
                    case "1":
                        return formatData;
                    case "2":
                        formatData[JianCheckDataType.CheckAmount] = formatData[JianCheckDataType.CheckAmount]?.Replace("容量", ((int)qualifiedNumData[QualifiedNumType.TotalCheckAmount]).ToString());
                        break;
                    default:
                        return formatData;
                }
                //当进行记录的格式带有占位符的情况，需要讲占位符进行替换
                formatData[JianCheckDataType.CheckRecord] = formatData[JianCheckDataType.CheckRecord]?.Replace("{总数}", ((int)qualifiedNumData[QualifiedNumType.TotalCheckAmount]).ToString())?.Replace("{合格率}", qualifiedNumData[QualifiedNumType.QualifiedRatePercentage].ToString(_decimalpoint) + "%")?.Replace("{不合格数}", qualifiedNumData[QualifiedNumType.Unqualified].ToString())?.Replace("{合格数}", qualifiedNumData[QualifiedNumType.Qualified].ToString());
                formatData[JianCheckDataType.CheckResult] = formatData[JianCheckDataType.CheckResult]?.Replace("{总数}", ((int)qualifiedNumData[QualifiedNumType.TotalCheckAmount]).ToString())?.Replace("{合格率}", qualifiedNumData[QualifiedNumType.QualifiedRatePercentage].ToString(_decimalpoint) + "%")?.Replace("{不合格数}", qualifiedNumData[QualifiedNumType.Unqualified].ToString())?.Replace("{合格数}", qualifiedNumData[QualifiedNumType.Qualified].ToString());

                return formatData;
            }
        }

        /// <summary>
        /// Computes the total, passed, failed and rate figures for a sample count. Primary projects
        /// pass in full at 100. General projects round the passed count up from
        /// getPassPercentFunc's percent: 16 samples at 90 give 14.4, so 15 passed and 1 failed, and
        /// 15/16 = 0.9375 rounds to 0.94, giving 94. Zero samples give a rate of 0. A percent above
        /// 100 yields more passed than sampled and a negative failed count.
        /// </summary>
        static Dictionary<QualifiedNumType, double> GenerateQualifiedNumber(int checkAmounts, Project project, XFunc<int> getPassPercentFunc)
        {
            Dictionary<QualifiedNumType, double> result = new Dictionary<QualifiedNumType, double>();
            double totalCheckAmountNum = checkAmounts;
            double passAmountNum;
            double noPassAmountNum;
            double passRatePercentage;
            if (project.IsPrimary)
            {
                passAmountNum = checkAmounts;
                noPassAmountNum = 0.0;
                passRatePercentage = 100;
            }
            else
            {
                passAmountNum = Convert.ToInt32(Math.Ceiling(getPassPercentFunc.Invoke() * 1.0 * checkAmounts / 100.0));
                noPassAmountNum = checkAmounts - passAmountNum;
                passRatePercentage = checkAmounts == 0 ? 0.0 : Convert.ToDouble(Math.Round((passAmountNum / checkAmounts), _saveNumber, MidpointRounding.AwayFromZero) * 100);
            }

            result[QualifiedNumType.TotalCheckAmount] = totalCheckAmountNum;
            result[QualifiedNumType.Qualified] = passAmountNum;
            result[QualifiedNumType.Unqualified] = noPassAmountNum;
            result[QualifiedNumType.QualifiedRatePercentage] = passRatePercentage;
            return result;
        }

        /// <summary>
        /// Rewrites the record and result after a check-amount edit; the edited text must parse as
        /// a number. When the minimum cell holds "全", the whole-capacity formats are used. With
        /// random on, the figures are computed as in GenerateQualifiedNumber and the original
        /// record is rebuilt without deferral, which can insert copy sheets and shifts only this
        /// project's areas. With random off, the record shows only the count and the result is
        /// emptied.
        /// </summary>
        void ChangeCheckAmount(AxCell cell, Project project, bool random, XFunc<int> getPassPercentFunc, string recordFormat,
                string primaryRecordFormat, string primaryResultFormat, string primaryRecordFormatAll, string primaryResultFormatAll,
string generalRecordFormat, string generalResultFormat, string generalRecordFormatAll, string generalResultFormatAll, int randomPrecision, int randomLess2Precision, bool unPassRandomNumberShowTag,
RandomFailNumberIconType randomFailNumberIconType
            )
        {
            // A project with neither a record cell nor a result cell has nothing to update.
            if (project.ResultPosition == null && project.RecordPosition == null)
                return;

            string checkAmountText = CellUtils.GetCellStringInEditing(cell, project.CheckAmountPosition);
            if (StringUtils.IsNullOrWhiteSpace(checkAmountText))
                return;

            double checkAmounts;
            if (!double.TryParse(checkAmountText, out checkAmounts))
                return;

            var isAllCheckNum = project.MinCheckAmountPosition != null && CellUtils.GetCellString(cell, project.MinCheckAmountPosition)?.Trim() == "全";

            string checkRecordContent;
            string checkResultContent;
            if (project.IsPrimary)
            {
                checkRecordContent = isAllCheckNum ? primaryRecordFormatAll : primaryRecordFormat;
                checkResultContent = isAllCheckNum ? primaryResultFormatAll : primaryResultFormat;
            }
            else
            {
                checkRecordContent = isAllCheckNum ? generalRecordFormatAll : generalRecordFormat;
                checkResultContent = isAllCheckNum ? generalResultFormatAll : generalResultFormat;
            }
            string resultContentDefaultFormat = !string.IsNullOrEmpty(checkResultContent) ? checkResultContent : "{合格率}";
            string checkRecordDefaultFormat = !string.IsNullOrEmpty(checkRecordContent) ? checkRecordContent : recordFormat;

            string newRecordContent;
            string newResultContent;

            if (random)
            {
                double passRatePercentage;
                double passAmountNum;
                double noPassAmountNum;
                if (project.IsPrimary)
                {
                    passAmountNum = checkAmounts;
                    noPassAmountNum = 0.0;
                    passRatePercentage = 100;
                }
                else
                {
                    // A fractional count is used as typed in the texts but truncated to int for
                    // the original record, so 12.7 writes "12.7" in the text and generates 12
                    // numbers.
                    passAmountNum = Convert.ToInt32(Math.Ceiling(checkAmounts * getPassPercentFunc.Invoke() / 100));
                    noPassAmountNum = checkAmounts - passAmountNum;
                    passRatePercentage = checkAmounts == 0.0 ? 0.0 : Convert.ToDouble(Math.Round((passAmountNum / checkAmounts), _saveNumber, MidpointRounding.AwayFromZero) * 100);
                }
                newResultContent = resultContentDefaultFormat
                        ?.Replace("{总数}", checkAmounts.ToString())
                        ?.Replace("{合格率}", passRatePercentage.ToString(_decimalpoint) + "%")
                        ?.Replace("{不合格数}", noPassAmountNum.ToString())
                        ?.Replace("{合格数}", passAmountNum.ToString());

                newRecordContent = checkRecordDefaultFormat
                        ?.Replace("{总数}", checkAmounts.ToString())
                        ?.Replace("{合格率}", passRatePercentage.ToString(_decimalpoint) + "%")
                        ?.Replace("{不合格数}", noPassAmountNum.ToString())
                        ?.Replace("{合格数}", passAmountNum.ToString());

                BuildOriginalRecord(cell, project, (int)checkAmounts, passAmountNum, noPassAmountNum, passRatePercentage.ToString(_decimalpoint) ?? "",
randomPrecision, randomLess2Precision, unPassRandomNumberShowTag, randomFailNumberIconType, null);
            }
            else
            {
                newResultContent = string.Empty;

                newRecordContent = checkRecordDefaultFormat
                        ?.Replace("{总数}", checkAmounts.ToString())
                        ?.Replace("{合格率}", " ")
                        ?.Replace("{不合格数}", " ")
                        ?.Replace("{合格数}", " ");
            }

            if (project.RecordPosition != null)
                CellUtils.SetCellString(cell, project.RecordPosition, newRecordContent);
            if (project.ResultPosition != null)
                CellUtils.SetCellString(cell, project.ResultPosition, newResultContent);
        }

        /// <summary>
        /// Recomputes the result after a record edit by reading numbers back out of the typed text
        /// through the record format. When both the total and passed counts are found, the rate is
        /// recalculated, the result rewritten and the original record rebuilt. When only a rate is
        /// found, the result becomes that rate with "%". Otherwise nothing changes.
        /// </summary>
        void ChangeRecord(AxCell cell, Project project, bool random, string recordFormat,
            string primaryRecordFormat, string primaryResultFormat, string primaryRecordFormatAll, string primaryResultFormatAll,
string generalRecordFormat, string generalResultFormat, string generalRecordFormatAll, string generalResultFormatAll, int randomPrecision, int randomLess2Precision, bool unPassRandomNumberShowTag,
RandomFailNumberIconType randomFailNumberIconType)
        {
            string contentText = CellUtils.GetCellStringInEditing(cell, project.RecordPosition);
            if (StringUtils.IsNullOrWhiteSpace(contentText))
                return;

            // Without a result cell there is nothing to derive.
            if (project.ResultPosition == null)
                return;

            var isAllCheckNum = project.MinCheckAmountPosition != null && CellUtils.GetCellString(cell, project.MinCheckAmountPosition)?.Trim() == "全";

            string checkRecordContent;
            string checkResultContent;
            if (project.IsPrimary)
            {
                checkRecordContent = isAllCheckNum ? primaryRecordFormatAll : primaryRecordFormat;
                checkResultContent = isAllCheckNum ? primaryResultFormatAll : primaryResultFormat;
            }
            else
            {
                checkRecordContent = isAllCheckNum ? generalRecordFormatAll : generalRecordFormat;
                checkResultContent = isAllCheckNum ? generalResultFormatAll : generalResultFormat;
            }

            string passRateDefaultFormat = !string.IsNullOrEmpty(checkResultContent) ? checkResultContent : "{合格率}";
            string checkRecordDefaultFormat = !string.IsNullOrEmpty(checkRecordContent) ? checkRecordContent : recordFormat;

            double? totalCheckAmountNum;
            double? passAmountNum;
            double? noPassAmountNum;
            int? passRatePercentage;

            JianCheckResultUtils.GetNumberFromContent(checkRecordDefaultFormat, contentText, out totalCheckAmountNum, out passAmountNum, out noPassAmountNum, out passRatePercentage);

            if (totalCheckAmountNum.HasValue && passAmountNum.HasValue)
            {
                // The rate is recomputed from the two counts rather than taken from the text, so a
                // typed rate that disagrees is overridden.
                double passRatePercentageNum = (totalCheckAmountNum.Value == 0) ? 0 : Math.Round(passAmountNum.Value / totalCheckAmountNum.Value, _saveNumber, MidpointRounding.AwayFromZero) * 100;

                // The counts are nullable, so an absent failed count turns "{不合格数}" into empty
                // text.
                string newContent =
                    passRateDefaultFormat
                    ?.Replace("{总数}", totalCheckAmountNum.ToString())
                    ?.Replace("{合格率}", passRatePercentageNum.ToString(_decimalpoint) + "%")
                    ?.Replace("{不合格数}", noPassAmountNum.ToString())
                    ?.Replace("{合格数}", passAmountNum.ToString());

                CellUtils.SetCellString(cell, project.ResultPosition, newContent);
                // The failed count for the original record is derived as total minus passed, not
                // read from the text.
                BuildOriginalRecord(cell, project, (int)totalCheckAmountNum.Value, passAmountNum.Value, totalCheckAmountNum.Value - passAmountNum.Value, passRatePercentageNum.ToString(_decimalpoint) ?? "",
randomPrecision, randomLess2Precision, unPassRandomNumberShowTag, randomFailNumberIconType, null);
            }
            else if (passRatePercentage.HasValue)
            {
                // Only a rate was found, so it is written directly without the result format.
                CellUtils.SetCellString(cell, project.ResultPosition, $"{passRatePercentage.Value}%");
            }
        }

        /// <summary>
        /// Recomputes the record and result after a pass-amount edit; both the check cell and the
        /// pass cell must parse as numbers. With random on, failed = check − passed, the rate
        /// follows, and the original record is rebuilt. For example, 20 checked and 17 passed give
        /// 3 failed and 85%.
        /// </summary>
        void ChangePassAmount(AxCell cell, Project project, bool random, string recordFormat,
            string primaryRecordFormat, string primaryResultFormat, string primaryRecordFormatAll, string primaryResultFormatAll,
string generalRecordFormat, string generalResultFormat, string generalRecordFormatAll, string generalResultFormatAll, int randomPrecision, int randomLess2Precision, bool unPassRandomNumberShowTag,
RandomFailNumberIconType randomFailNumberIconType)
        {
            string checkAmountText = CellUtils.GetCellStringInEditing(cell, project.CheckAmountPosition);
            if (StringUtils.IsNullOrWhiteSpace(checkAmountText))
                return;

            double checkAmounts;
            if (!double.TryParse(checkAmountText, out checkAmounts))
                return;

            string passAmountText = CellUtils.GetCellStringInEditing(cell, project.PassAmountPosition);
            if (StringUtils.IsNullOrWhiteSpace(passAmountText))
                return;

            double passAmount;
            if (!double.TryParse(passAmountText, out passAmount))
                return;

            var isAllCheckNum = project.MinCheckAmountPosition != null && CellUtils.GetCellString(cell, project.MinCheckAmountPosition)?.Trim() == "全";

            string checkRecordContent;
            string checkResultContent;
            if (project.IsPrimary)
            {
                checkRecordContent = isAllCheckNum ? primaryRecordFormatAll : primaryRecordFormat;
                checkResultContent = isAllCheckNum ? primaryResultFormatAll : primaryResultFormat;
            }
            else
            {
                checkRecordContent = isAllCheckNum ? generalRecordFormatAll : generalRecordFormat;
                checkResultContent = isAllCheckNum ? generalResultFormatAll : generalResultFormat;
            }

            string passRateDefaultFormat = !string.IsNullOrEmpty(checkResultContent) ? checkResultContent : "{合格率}";
            string checkRecordDefaultFormat = !string.IsNullOrEmpty(checkRecordContent) ? checkRecordContent : recordFormat;


            string newRecordContent;
            string newResultContent;
            if (random)
            {
                double noPassAmountNum = checkAmounts - passAmount;
                double passRatePercentage = checkAmounts == 0 ? 0.0 : Convert.ToDouble(Math.Round((passAmount / checkAmounts), _saveNumber, MidpointRounding.AwayFromZero) * 100);

                newResultContent = passRateDefaultFormat
                    ?.Replace("{总数}", checkAmounts.ToString())
                    ?.Replace("{合格率}", passRatePercentage.ToString(_decimalpoint) + "%")
                    ?.Replace("{不合格数}", noPassAmountNum.ToString())
                    ?.Replace("{合格数}", passAmount.ToString());

                newRecordContent = checkRecordDefaultFormat
                        ?.Replace("{总数}", checkAmounts.ToString())
                        ?.Replace("{合格率}", passRatePercentage.ToString(_decimalpoint) + "%")
                        ?.Replace("{不合格数}", noPassAmountNum.ToString())
                        ?.Replace("{合格数}", passAmount.ToString());

                BuildOriginalRecord(cell, project, (int)checkAmounts, passAmount, noPassAmountNum, passRatePercentage.ToString(_decimalpoint) ?? "",
randomPrecision, randomLess2Precision, unPassRandomNumberShowTag, randomFailNumberIconType, null);
            }
            else
            {
                // With random off, the typed pass amount is not used; only the count appears in
                // the record.
                newResultContent = string.Empty;

                newRecordContent = checkRecordDefaultFormat
                        ?.Replace("{总数}", checkAmounts.ToString())
                        ?.Replace("{合格率}", " ")
                        ?.Replace("{不合格数}", " ")
                        ?.Replace("{合格数}", " ");
            }

            if (project.RecordPosition != null)
                CellUtils.SetCellString(cell, project.RecordPosition, newRecordContent);
            if (project.ResultPosition != null)
                CellUtils.SetCellString(cell, project.ResultPosition, newResultContent);
        }

        /// <summary>
        /// Typing "/" into a total cell writes "/" into the minimum, check, record and result
        /// cells. Any other text changes nothing.
        /// </summary>
        void ChangeTotalAmount(AxCell cell, Project project)
        {
            if (project.TotalPosition == null)
                return;

            string capacityText = CellUtils.GetCellStringInEditing(cell, project.TotalPosition);
            if (StringUtils.IsNullOrWhiteSpace(capacityText))
                return;

            if (capacityText.Trim() == "/")
            {
                CellUtils.SetCellString(cell, project.MinCheckAmountPosition, "/");
                CellUtils.SetCellString(cell, project.CheckAmountPosition, "/");
                CellUtils.SetCellString(cell, project.RecordPosition, "/");
                CellUtils.SetCellString(cell, project.ResultPosition, "/");
            }
        }

        /// <summary>
        /// Typing "/" into a minimum cell writes "/" into the total cell when it exists, and into
        /// the check, record and result cells.
        /// </summary>
        void ChangeMinCheckAmount(AxCell cell, Project project)
        {
            if (project.MinCheckAmountPosition == null)
                return;

            string contentText = CellUtils.GetCellStringInEditing(cell, project.MinCheckAmountPosition);
            if (StringUtils.IsNullOrWhiteSpace(contentText))
                return;

            if (contentText.Trim() == "/")
            {
                if (project.TotalPosition != null)
                {
                    CellUtils.SetCellString(cell, project.TotalPosition, "/");
                }
                CellUtils.SetCellString(cell, project.CheckAmountPosition, "/");
                CellUtils.SetCellString(cell, project.RecordPosition, "/");
                CellUtils.SetCellString(cell, project.ResultPosition, "/");
            }
        }

        /// <summary>
        /// The container is taken from the application context at construction time.
        /// </summary>
        public JianV41CommandHanlders()
        {
            _container = AppContext.Container;
        }

        /// <summary>
        /// Routes a cell change, ending early when the Jian, its capacity position or its projects
        /// are missing. A capacity edit triggers a rebuild. Any other edit is compared with each
        /// project's five positions, and every matching project and position is handled, so a cell
        /// shared by several projects updates each of them.
        /// </summary>
        public void Handle(JianV4CellChangeCommand command)
        {
            Jian jianV4 = Jians.JianUnity.JianUtils.GetJian(command.Cell);
            if (jianV4 == null)
                return;

            if (jianV4.CapacityPosition == null)
                return;

            if (jianV4.Projects == null || jianV4.Projects.Count == 0)
                return;

            CellPosition changePosition = command.ChangePosition;

            if (jianV4.CapacityPosition.EqualPosition(changePosition))
            {
                ChangeCapacity(command.Cell, jianV4, command.BuildRandom, command.GetPassPercentFunc, command.CheckRecordFormatContent, command.IsCopySourceTable, command.OriginalCapacity,
                    command.JianCheckResultFormatContent, command.JianCheckRecordAllCapacityFormat, command.RandomPrecision, command.RandomLess2Precision, command.UnPassRandomNumberShowTag,
                    command.RandomFailNumberIcon, command.PrimaryCheckRecordAllFormat, command.GeneralCheckRecordAllFormat, command.PrimaryCheckResultAllFormat, command.GeneralCheckResultAllFormat,
                    command.PrimaryCheckRecordFormat, command.GeneralCheckRecordFormat, command.PrimaryCheckResultFormat, command.GeneralCheckResultFormat, command.PrimaryUnCheckResult, command.GeneralUnCheckResult);
            }
            else
            {
                foreach (Project project in jianV4.Projects)
                {
                    if (changePosition.EqualPosition(project.CheckAmountPosition))
                    {
                        ChangeCheckAmount(command.Cell, project, command.BuildRandom, command.GetPassPercentFunc, command.CheckRecordFormatContent,
                            command.PrimaryCheckRecordFormat, command.PrimaryCheckResultFormat, command.PrimaryCheckRecordAllFormat, command.PrimaryCheckResultAllFormat,
                            command.GeneralCheckRecordFormat, command.GeneralCheckResultFormat, command.GeneralCheckRecordAllFormat, command.GeneralCheckResultAllFormat, command.RandomPrecision,
                            command.RandomLess2Precision, command.UnPassRandomNumberShowTag, command.RandomFailNumberIcon);
                    }

                    if (changePosition.EqualPosition(project.RecordPosition))
                    {
                        ChangeRecord(command.Cell, project, command.BuildRandom, command.CheckRecordFormatContent,
                            command.PrimaryCheckRecordFormat, command.PrimaryCheckResultFormat, command.PrimaryCheckRecordAllFormat, command.PrimaryCheckResultAllFormat,
                            command.GeneralCheckRecordFormat, command.GeneralCheckResultFormat, command.GeneralCheckRecordAllFormat, command.GeneralCheckResultAllFormat,
                            command.RandomPrecision, command.RandomLess2Precision, command.UnPassRandomNumberShowTag, command.RandomFailNumberIcon);
                    }

                    if (changePosition.EqualPosition(project.PassAmountPosition))
                    {
                        ChangePassAmount(command.Cell, project, command.BuildRandom, command.CheckRecordFormatContent,
                            command.PrimaryCheckRecordFormat, command.PrimaryCheckResultFormat, command.PrimaryCheckRecordAllFormat, command.PrimaryCheckResultAllFormat,
                            command.GeneralCheckRecordFormat, command.GeneralCheckResultFormat, command.GeneralCheckRecordAllFormat, command.GeneralCheckResultAllFormat,
                            command.RandomPrecision, command.RandomLess2Precision, command.UnPassRandomNumberShowTag, command.RandomFailNumberIcon);
                    }

                    if (changePosition.EqualPosition(project.TotalPosition))
                    {
                        ChangeTotalAmount(command.Cell, project);
                    }

                    if (changePosition.EqualPosition(project.MinCheckAmountPosition))
                    {
                        ChangeMinCheckAmount(command.Cell, project);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the rate format and the rounding places. "0.0", "0.00" and "0.000" give 3, 4 and 5
        /// places, while "0" or any other value keeps the previous _saveNumber.
        /// </summary>
        public void Handle(ChangePercisionCommand command)
        {
            string decimalpoint = command.Decimalpoint;

            _decimalpoint = decimalpoint;

            if (decimalpoint == "0.0")
            {
                _saveNumber = 3;
            }
            else if (decimalpoint == "0.00")
            {
                _saveNumber = 4;
            }
            else if (decimalpoint == "0.000")
            {
                _saveNumber = 5;
            }
        }

        /// <summary>
        /// Maps a decimal count of 0–3 to the formats "0" through "0.000" and sets _saveNumber to
        /// the count plus 2. Any other count gets "0" but still sets _saveNumber to count + 2, so 5
        /// gives 7. A count below -2 makes _saveNumber negative, and Math.Round then throws when a
        /// rate is next computed.
        /// </summary>
        public void Handle(InitialDecimalPoint command)
        {
            int number = command.DecimalPoint;
            if (number == 0)
            {
                _decimalpoint = "0";
            }
            else if (number == 1)
            {
                _decimalpoint = "0.0";
            }
            else if (number == 2)
            {
                _decimalpoint = "0.00";
            }
            else if (number == 3)
            {
                _decimalpoint = "0.000";
            }
            else
            {
                _decimalpoint = "0";
            }
            _saveNumber = number + 2;
        }
    }
}
