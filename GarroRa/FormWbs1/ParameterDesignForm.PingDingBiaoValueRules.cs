/*
 * ProcessValueByRule turns one raw value string into output records chosen by a split rule, and
 * GetCellTitle finds the cell positions of title texts on the current sheet. ProcessValueByRule
 * either queues the whole value as a text-cell model or picks a splitting path from rule.Mode. The
 * split helpers produce tokens, which AddNumericValues then appends to report_list. Both output
 * lists belong to the caller and only ever grow here. The ref flag isRead is cleared whenever a
 * known mode handles the value, so the caller can tell handled values from skipped ones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;

namespace GarroRa.FormWbs1
{
    public partial class ParameterDesignForm : Form
    {
        public partial class PingDingBiaoWebBrowserScriptExecuter : GarroRa.Utils.CommonWebBrowserScriptObject
        {
            /// <summary>
            /// Every exit before a mode handles the value leaves isRead and both output lists
            /// unchanged. This covers a null rule, a null value and an unrecognised Mode.
            /// </summary>
            private void ProcessValueByRule(
                MbSplitRuleConfig rule,
                string mbTitle,
                string number,
                GarroRa.Utils.InspectionGroupingUtils.ProjectDesignValueModel valueModel,
                GarroRa.Models.InfoModel info,
                int type,
                List<BraroRia.GongLus.UserDatas.BaoGaoDangValueDataModel.ValueModel> report_list,
                List<BraroRia.Commands.GongLus.HandlePingDingBiaoCommand.ValueCellTextModel> valueCellTextModels,
                BraroRia.GongLus.PingDingBiaoProject pingDingBiao,
                ref bool isRead,
                BaoGaoDangInfoModel baoGaoDangInfo = null)
            {
                if (rule == null) return;
                var originalValue = valueModel.value;
                if (originalValue == null) return;

                // valueArea stays null unless baoGaoDangInfo has a Setting whose Projects contain
                // an entry with the same Number. Every numeric path passes this value on to
                // AddNumericValues.
                BraroRia.GongLus.BaoGaoDangValueAreaType? valueArea = null;
                if (baoGaoDangInfo?.Setting != null)
                {
                    var matchedProject = baoGaoDangInfo.Setting.Projects?.Find(p => p.Number == number);
                    if (matchedProject != null) valueArea = matchedProject.ValueAreaType;
                }

                // Both the flag and the mode string must agree here. With Mode "TextModel" but
                // UseTextModel false, control reaches the switch, falls to default, and nothing is
                // recorded.
                if (rule.UseTextModel && rule.Mode == "TextModel")
                {
                    // The whole unsplit value becomes a single text cell. The design value falls
                    // back to 0 when TryParseDesign returns null, and Zhubiao is fixed at 0.
                    var model = new BraroRia.Commands.GongLus.HandlePingDingBiaoCommand.ValueCellTextModel
                    {
                        Number = number,
                        Value = originalValue,
                        DesignValue = GarroRa.Utils.InspectionGroupingUtils.TryParseDesign(valueModel.valueDesign) ?? 0,
                        MbId = info.MbNodeId,
                        TypeId = type,
                        Zhubiao = 0
                    };
                    // Contains compares with the model's Equals. Unless ValueCellTextModel
                    // overrides it, a freshly built instance is never found, so the duplicate
                    // check only works with value equality.
                    if (!valueCellTextModels.Contains(model)) valueCellTextModels.Add(model);
                    isRead = false;
                    return;
                }

                var valueText = originalValue;
                // Each non-empty entry is replaced with a comma in array order, so later entries
                // see the earlier results. For example, entries {";", "、"} turn "1;2、3" into
                // "1,2,3". Null or empty entries are skipped because string.Replace rejects an
                // empty search string.
                if (rule.ReplaceToComma != null && rule.ReplaceToComma.Length > 0)
                {
                    for (int i = 0; i < rule.ReplaceToComma.Length; i++)
                    {
                        var sep = rule.ReplaceToComma[i];
                        if (!string.IsNullOrEmpty(sep)) valueText = valueText.Replace(sep, ",");
                    }
                }

                // Each case below builds a token sequence and hands it to AddNumericValues with
                // the same arguments. The cases differ only in how they split the text. An
                // unmatched mode falls to default and leaves isRead set.
                switch (rule.Mode)
                {
                    case "SplitSpaceOrStar":
                        {
                            var tokens = SplitByPrimaryAndFallback(valueText, rule);
                            AddNumericValues(report_list, number, valueModel, tokens, false, pingDingBiao, valueArea);
                            isRead = false;
                            break;
                        }
                    case "Split330Pattern":
                        {
                            List<string> tokens;
                            // Multi-line text is split into lines and empty lines are dropped,
                            // with no further splitting inside a line. Single-line text goes
                            // through the primary/fallback splitter instead.
                            if (valueText.Contains("\r") || valueText.Contains("\n"))
                            {
                                var lines = SplitLines(valueText, true);
                                tokens = new List<string>();
                                if (lines != null)
                                {
                                    for (int i = 0; i < lines.Length; i++) if (!string.IsNullOrEmpty(lines[i])) tokens.Add(lines[i]);
                                }
                            }
                            else tokens = SplitByPrimaryAndFallback(valueText, rule);
                            AddNumericValues(report_list, number, valueModel, tokens, false, pingDingBiao, valueArea);
                            isRead = false;
                            break;
                        }
                    case "SplitReplaceTwoLevel":
                        {
                            // This is a two-stage split: the text is cut on FirstLevelSeparators,
                            // then every piece is cut again on SecondLevelSeparators.
                            var firstTokens = SplitBySeparators(valueText, rule.FirstLevelSeparators);
                            var tokens = SplitTokensBySeparators(firstTokens, rule.SecondLevelSeparators);
                            AddNumericValues(report_list, number, valueModel, tokens, false, pingDingBiao, valueArea);
                            isRead = false;
                            break;
                        }
                    case "Split375Pattern":
                        {
                            string[] tokens;
                            // The slash separator is used only when it actually occurs in the
                            // text. The star separator is used whenever it is configured, even if
                            // absent from the text. With neither, the whole text is one token. For
                            // example, slash "/" with "5/6" gives ["5","6"].
                            if (!string.IsNullOrEmpty(rule.SlashSeparator) && valueText.Contains(rule.SlashSeparator))
                                tokens = SplitBySeparators(valueText, new[] { rule.SlashSeparator });
                            else if (!string.IsNullOrEmpty(rule.StarSeparator))
                                tokens = SplitBySeparators(valueText, new[] { rule.StarSeparator });
                            else
                                tokens = new[] { valueText };
                            AddNumericValues(report_list, number, valueModel, tokens, false, pingDingBiao, valueArea);
                            isRead = false;
                            break;
                        }
                    case "Split327Pattern":
                        {
                            var firstTokens = SplitBySeparators(valueText, rule.FirstLevelSeparators);
                            var tokens = SplitTokensBySeparators(firstTokens, rule.SecondLevelSeparators);
                            AddNumericValues(report_list, number, valueModel, tokens, false, pingDingBiao, valueArea);
                            isRead = false;
                            break;
                        }
                    case "SplitSpaceOrStarZeroFallback":
                        {
                            var tokens = new List<string>();
                            // The fallback separator is tried only when the primary is unset or
                            // its split produced no tokens at all.
                            if (!string.IsNullOrEmpty(rule.PrimarySeparator)) tokens.AddRange(SplitBySeparators(valueText, new[] { rule.PrimarySeparator }));
                            if (tokens.Count == 0 && !string.IsNullOrEmpty(rule.FallbackSeparator)) tokens.AddRange(SplitBySeparators(valueText, new[] { rule.FallbackSeparator }));
                            AddNumericValues(report_list, number, valueModel, tokens, false, pingDingBiao, valueArea);
                            isRead = false;
                            break;
                        }
                    case "Split67Pattern":
                        {
                            var primaryTokens = new List<string>();
                            if (!string.IsNullOrEmpty(rule.PrimarySeparator)) primaryTokens.AddRange(SplitBySeparators(valueText, new[] { rule.PrimarySeparator }));
                            if (primaryTokens.Count == 0 && !string.IsNullOrEmpty(rule.FallbackSeparator)) primaryTokens.AddRange(SplitBySeparators(valueText, new[] { rule.FallbackSeparator }));
                            // Tokens are handled one by one, so a single value can yield both text
                            // cells and numeric entries. For example, with marker "~" and tokens
                            // ["1.2", "3~4"], "1.2" goes to AddNumericValues and "3~4" becomes a
                            // text cell.
                            for (int i = 0; i < primaryTokens.Count; i++)
                            {
                                var t = primaryTokens[i];
                                if (!string.IsNullOrEmpty(rule.TokenContainsForTextModel) && t.Contains(rule.TokenContainsForTextModel))
                                {
                                    var valueCellTextModel = new BraroRia.Commands.GongLus.HandlePingDingBiaoCommand.ValueCellTextModel
                                    {
                                        Number = number,
                                        Value = rule.UseOriginalValueForTextModel ? valueText : t,
                                        DesignValue = GarroRa.Utils.InspectionGroupingUtils.TryParseDesign(valueModel.valueDesign) ?? 0,
                                        MbId = info.MbNodeId,
                                        TypeId = type,
                                        Zhubiao = 0
                                    };
                                    if (!valueCellTextModels.Contains(valueCellTextModel)) valueCellTextModels.Add(valueCellTextModel);
                                    continue;
                                }
                                // Non-marker tokens are sent one at a time as single-element
                                // arrays rather than as one batch.
                                AddNumericValues(report_list, number, valueModel, new[] { t }, false, pingDingBiao, valueArea);
                            }
                            isRead = false;
                            break;
                        }
                    case "SplitLinesThenSpace":
                        {
                            // Lines are split only by FirstLevelSeparators here.
                            // SecondLevelSeparators are not consulted in this mode.
                            var firstTokens = SplitLines(valueText, true);
                            var tokens = SplitTokensBySeparators(firstTokens, rule.FirstLevelSeparators);
                            AddNumericValues(report_list, number, valueModel, tokens, false, pingDingBiao, valueArea);
                            isRead = false;
                            break;
                        }
                    case "SplitLinesThenDelimiter":
                        {
                            // This path is identical to SplitLinesThenSpace; only the configured
                            // separators differ.
                            var firstTokens = SplitLines(valueText, true);
                            var tokens = SplitTokensBySeparators(firstTokens, rule.FirstLevelSeparators);
                            AddNumericValues(report_list, number, valueModel, tokens, false, pingDingBiao, valueArea);
                            isRead = false;
                            break;
                        }
                    case "SplitDelimiterThenSlash":
                        {
                            // The two-level split here has the same steps as SplitReplaceTwoLevel
                            // and Split327Pattern.
                            var firstTokens = SplitBySeparators(valueText, rule.FirstLevelSeparators);
                            var tokens = SplitTokensBySeparators(firstTokens, rule.SecondLevelSeparators);
                            AddNumericValues(report_list, number, valueModel, tokens, false, pingDingBiao, valueArea);
                            isRead = false;
                            break;
                        }
                    case "Split300Pattern":
                        {
                            List<string> tokens;
                            // Line breaks add an extra first stage: lines, then first-level, then
                            // second-level separators. Without line breaks only the two separator
                            // levels apply.
                            if (valueText.Contains("\r") || valueText.Contains("\n"))
                            {
                                var lines = SplitLines(valueText, true);
                                var firstTokens = SplitTokensBySeparators(lines, rule.FirstLevelSeparators);
                                tokens = SplitTokensBySeparators(firstTokens, rule.SecondLevelSeparators);
                            }
                            else
                            {
                                var firstTokens = SplitBySeparators(valueText, rule.FirstLevelSeparators);
                                tokens = SplitTokensBySeparators(firstTokens, rule.SecondLevelSeparators);
                            }
                            AddNumericValues(report_list, number, valueModel, tokens, false, pingDingBiao, valueArea);
                            isRead = false;
                            break;
                        }
                    default:
                        break;
                }
            }

            /// <summary>
            /// The result has one entry per title, in the same order, holding whatever
            /// FindFirstCellByText returned. An empty titles list gives an empty result.
            /// </summary>
            private List<CellPosition> GetCellTitle(AxCell cell, List<string> titles)
            {
                List<CellPosition> arr = new List<CellPosition>();
                foreach (var item in titles)
                {
                    // The sheet index is read on every iteration, so each search runs on whichever
                    // sheet is current at that moment.
                    var sheetIndex = cell.GetCurSheet();
                    var ceil = CellUtils.FindFirstCellByText(cell, item, true, sheetIndex);
                    arr.Add(ceil);
                }

                return arr;
            }
        }
    }
}
