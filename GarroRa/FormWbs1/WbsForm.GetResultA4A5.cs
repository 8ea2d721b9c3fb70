/*
 * Reads the inspection table attached to the selected tree node and pulls measured, design and
 * allowed-deviation cells out of every sheet. It then pairs each measured cell with a design value
 * and a deviation rule, and saves the result as a report for that node. The workbook is fetched
 * once through the command sender and shared by every lookup, and an optional pdconfig.json
 * supplies the header names. Per-item deviation rule lists come from sheet 0's row groups, and
 * each row's type is set by indexing into them. The extracted values and the design models are
 * sent as JSON in an add or an update command, depending on whether a report already exists.
 */
using AxCELL50LibU;
using Newtonsoft.Json;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Extensions;
using GarroRa.Commands.Apis.InfoReport;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;
using GarroRa.Utils;
using BraroRia.GongLus;
using GongLuUtils = BraroRia.GongLus.GongLuUtils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm : Form, ICommandHandler<RefreshCommand>, ICommandHandler<SearchCommand>, ICommandHandler<PrintCommand>,
        ICommandHandler<GetQrCodeContentCommand>,ICommandHandler<ShowWbstwoSelectorCommand>,
        ICommandHandler<ShowWbsthreeSelectorCommand>,ICommandHandler<ExportSummaryCommand>,
        ICommandHandler<ExportCommand>,ICommandHandler<OpenUnitProjectInfoCommand>,
        IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// Handles the toolbar click. It does nothing unless the current tree node exists and is
        /// tagged with an InfoModel. It saves nothing and shows no toast when no measured values
        /// are extracted.
        /// </summary>
        private void ToolGetResult_Click(object sender, EventArgs e)
        {
            #region
            var node = WbsTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }
            if (node.Tag is InfoModel model)
            {
                // Requests the Table-type cell file for this info record as raw bytes. CellUtils
                // turns these bytes into the workbook object that every later column, row and
                // cell-string lookup reads from.
                byte[] tableBytes = _commandSender.SendAndGetResult(new GetInfoCellDataCommand
                {
                    InfoId = model.Id,
                    CellFileType = InfoCellFileType.Table
                }, m => m.ReturnCellData);
                var cell = CellUtils.GetCell(tableBytes);


                // The only grouping header passed to the column grouping: a single entry, the
                // item-number header.
                List<string> groupCondition = new List<string>();
                groupCondition.Add("项次");
                int sheetCount = cell.GetTotalSheets();
                // groupsBySheet holds the row groups, but only for sheets whose column grouping
                // found something. groupsBySheetsone holds the column groups of every sheet.
                // groupsBySheetstwo, groupsBySheetfour and groupsBySheetthree are replaced below
                // by the row/column results for the measured, design and allowed-deviation
                // columns.
                var groupsBySheet = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                var groupsBySheetsone = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                var groupsBySheetstwo = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                var groupsBySheetthree = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                var groupsBySheetfour = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();


                var pdConfigPath = Path.Combine(
                    Application.StartupPath,
                    Path.Combine("Html", Path.Combine("gonglu","pdconfig.json"))
                );

                var dataPdConfigPath = Path.Combine(
                    Application.StartupPath,
                    Path.Combine("data", Path.Combine("Html", Path.Combine("gonglu", "pdconfig.json")))
                );

                // A copy under data\Html\gonglu takes precedence over the one under Html\gonglu.
                // When neither exists, configContent stays empty, pdConfig becomes null and every
                // setting below falls back to its built-in default.
                var selectedPdConfigPath = File.Exists(dataPdConfigPath) ? dataPdConfigPath : pdConfigPath;
                var configContent = string.Empty;
                if (File.Exists(selectedPdConfigPath))
                {
                    // Reads the file as UTF-8 with BOM detection. If the decoded text contains any
                    // U+FFFD replacement character, the bytes were not valid UTF-8. The file is
                    // then read again as GB18030, and that text replaces the first.
                    using (var reader = new StreamReader(selectedPdConfigPath, System.Text.Encoding.UTF8, true))
                    {
                        configContent = reader.ReadToEnd();
                    }

                    if (configContent.IndexOf('\uFFFD') >= 0)
                    {
                        configContent = File.ReadAllText(selectedPdConfigPath, System.Text.Encoding.GetEncoding("GB18030"));
                    }
                }

                var pdConfig = string.IsNullOrEmpty(configContent)
                    ? null
                    : JsonConvert.DeserializeObject<PdConfigModel>(configContent);
                // Header text of the measured-result column. It names the column for the grouping
                // and for the measured-value extraction.
                string valueResultName = pdConfig?.PdSetting?.ResultName ?? "检验结果";
                // Each sheet gets an entry in groupsBySheetsone, even when its grouping is empty.
                for (int sht = 0; sht < sheetCount; sht++)
                {

                    var groups = InspectionGroupingUtils.GroupByCols(cell, sht, groupCondition, valueResultName);
                    groupsBySheetsone.Add(sht, groups);

                    if (groups.XAny())
                    {
                        // Row grouping starts at the startrow of the first result of the first
                        // column group. A sheet with no column groups is left out of
                        // groupsBySheet, so later TryGetValue calls for it yield null.
                        Dictionary<string, GarroRa.Utils.InspectionGroupingUtils.Group> groupstwo = InspectionGroupingUtils.GroupByRows(cell, sht,
                           groups.FirstOrDefault().Value.Results.FirstOrDefault().Value.startrow);
                        groupsBySheet.Add(sht, groupstwo);
                    }

                }
                // Header texts accepted as measured values. Without a configured list, the two
                // defaults are used.
                var valueOneNames = pdConfig?.PdSetting?.ValueOne?.List;
                if (valueOneNames == null)
                {
                    valueOneNames = new List<string>();
                    valueOneNames.Add("偏差值");
                    valueOneNames.Add("实测值");
                }
                string[] arrValueOneNames = valueOneNames.ToArray();
                // Each of the three extractions first builds row/column results for one column
                // name, then reads cell strings through the lambda. The measured extraction passes
                // the result name again and the workbook. The design extraction passes an empty
                // name and the workbook. The allowed-deviation extraction passes an empty name and
                // null.
                groupsBySheetstwo = BuildRowColResult(groupsBySheet, groupsBySheetsone, valueResultName);

                var groupsBySheetsonaTwo = BuildProjectValues(
                    groupsBySheetstwo,
                    (col, row, sheet) => cell.GetCellString(col, row, sheet),
                    valueResultName,
                    arrValueOneNames,
                    valueResultName,
                    cell
                    );

                // Design-value column name and accepted headers. Each falls back to its single
                // default when the config lacks it.
                var projectTwoResultName = pdConfig?.PdSetting?.ValueTwo?.Name ?? "设计值";
                var valueTwoNames = pdConfig?.PdSetting?.ValueTwo?.List;
                if (valueTwoNames == null)
                {
                    valueTwoNames = new List<string>();
                    valueTwoNames.Add("设计值");
                }
                string[] arrProjectTwoNames = valueTwoNames.ToArray();

                groupsBySheetfour = BuildRowColResult(groupsBySheet, groupsBySheetsone, projectTwoResultName);

                var groupsBySheet2 = BuildProjectValues(
                    groupsBySheetfour,
                    (col, row, sheet) => cell.GetCellString(col, row, sheet),
                    projectTwoResultName,
                    arrProjectTwoNames,
                    "",
                    cell
                    );

                // Allowed-deviation column name and accepted headers, with the same default
                // handling as the design column.
                var projectThreeResultName = pdConfig?.PdSetting?.ValueThree?.Name ?? "规定值或允许偏差";
                var valueThreeNames = pdConfig?.PdSetting?.ValueThree?.List;
                if (valueThreeNames == null)
                {
                    valueThreeNames = new List<string>();
                    valueThreeNames.Add("规定值或允许偏差");
                }
                string[] arrProjectThreeNames = valueThreeNames.ToArray();
                groupsBySheetthree = BuildRowColResult(groupsBySheet, groupsBySheetsone, projectThreeResultName);
                var groupsBySheet34 = BuildProjectValues(
                    groupsBySheetthree,
                    (col, row, sheet) => cell.GetCellString(col, row, sheet),
                    projectThreeResultName,
                    arrProjectThreeNames,
                    "",
                    null
                    );


                // Everything below, including the save, runs only when at least one sheet yielded
                // measured values.
                if (groupsBySheetsonaTwo.Count > 0)
                {
                    // designvalue collects, per sheet, one design model for each kept measured
                    // entry. deviationRulesBySheet maps sheet 0 to a table from item number to an
                    // ordered list of non-empty deviation rule texts.
                    Dictionary<int, Dictionary<string, GarroRa.Utils.InspectionGroupingUtils.ProjectDesignValueModel>> designvalue = new Dictionary<int, Dictionary<string, GarroRa.Utils.InspectionGroupingUtils.ProjectDesignValueModel>>();
                    Dictionary<int, Dictionary<int, List<string>>> deviationRulesBySheet = new Dictionary<int, Dictionary<int, List<string>>>();

                    // Report-document structure, read only when the workbook passes
                    // CheckIsBaoGaoDang. Only the sheet 0 branch consults it, to decide whether
                    // off-stride rows are kept.
                    var baoGaoDang=GongLuUtils.CheckIsBaoGaoDang(cell)? GongLuUtils.GetBaoGaoDang(cell, true) : null;
                    foreach (var sheetone in groupsBySheetsonaTwo)
                    {
                        var groupbyone1 = sheetone.Key;
                        
                        Dictionary<string, InspectionGroupingUtils.Group> group1;
                        // group1 is this sheet's row grouping, or null for a sheet that had no
                        // column groups. Both branches read per-item row ranges and rule lists
                        // from it.
                        groupsBySheet.TryGetValue(groupbyone1, out group1);
                        // Rules are gathered only while visiting sheet 0, so any sheet the
                        // dictionary enumerates before sheet 0 finds no rules. Example:
                        // ListResults {3: [±5, empty, ±10]} gives rules {3: [±5, ±10]}. An item
                        // whose deviations are all empty still gets an empty list.
                        if (group1 != null && groupbyone1 == 0)
                        {
                            foreach (var ghxx in group1)
                            {
                                if (ghxx.Value.ListResults.Count > 0)
                                {
                                    var listratioone = ghxx.Value.ListResults;
                                    if (!deviationRulesBySheet.TryGetValue(groupbyone1, out var dicPanduans))
                                    {
                                        dicPanduans = new Dictionary<int, List<string>>();
                                    }
                                    foreach (var PanduanValues in listratioone)
                                    {
                                        foreach (var panduan in PanduanValues.Value)
                                        {

                                            if (dicPanduans.ContainsKey(PanduanValues.Key) == false)
                                            {
                                                var elist = new List<string>();
                                                if (!string.IsNullOrEmpty(panduan.Deviation))
                                                {
                                                    elist.Add(panduan.Deviation);
                                                }

                                                dicPanduans.Add(PanduanValues.Key, elist);
                                            }
                                            else
                                            {
                                                if (!string.IsNullOrEmpty(panduan.Deviation))
                                                {
                                                    dicPanduans[PanduanValues.Key].Add(panduan.Deviation);
                                                }

                                            }

                                        }
                                    }


                                    // If several groups on sheet 0 have results, their rules
                                    // are collected together by item number.
                                    deviationRulesBySheet[groupbyone1] = dicPanduans;
                                }
                            }
                        }
                        // Sheets after 0 take this simpler path. Sheet 0 goes through the else
                        // branch with its stride and counter logic.
                        if (groupbyone1 > 0)
                        {
                            Dictionary<string, InspectionGroupingUtils.ProjectValueModel> resultone;
                            groupsBySheet2.TryGetValue(groupbyone1, out resultone);

                            Dictionary<string, InspectionGroupingUtils.ProjectValueModel> resulttwo;
                            groupsBySheet34.TryGetValue(groupbyone1, out resulttwo);
                            Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel> designValues = new Dictionary<string, GarroRa.Utils.InspectionGroupingUtils.ProjectDesignValueModel>(StringComparer.OrdinalIgnoreCase);
                            // count is the rule index written into each model's type. The
                            // lastMatched trio carries the last resolved rule forward to later
                            // rows of the same item that have no rule of their own.
                            var callIndex = 1;
                            var rowRouct = 0;
                            var count = 0;

                            int lastMatchedNumber = -1;
                            int lastMatchedCount = 0;
                            string lastMatchedDeviation = "";

                            foreach (var rowVal in sheetone.Value)
                            {
                                string rowPrefix;
                                string rowPrefixtwo;
                                KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? targetItem;
                                string deviationText;

                                InspectionGroupingUtils.ProjectValueModel measured = rowVal.Value;
                                // A cell holding only a slash has no value and produces no design
                                // model.
                                if (string.Equals(measured.value, "/"))
                                {
                                    continue;
                                }
                                if (rowRouct == 0) rowRouct = measured.startrow;
                                if (callIndex > 1)
                                {
                                    if ((measured.row - rowRouct) % callIndex != 0)
                                    {
                                        continue;
                                    }
                                }

                                // Entries are keyed with a sheet_row_ prefix followed by column
                                // data, so prefix matching finds a design entry on the same sheet
                                // and row. rowPrefix anchors at the start row of the measured
                                // span; rowPrefixtwo anchors at the measured row itself.
                                rowPrefix = $"{groupbyone1}_{Convert.ToInt32(measured.startrow)}_";
                                rowPrefixtwo = $"{groupbyone1}_{Convert.ToInt32(measured.row)}_";

                                // First guess: any design entry on the span's start row. Second
                                // guess: the design entry on the measured row whose column part
                                // begins with the column just right of the measured span (endcol +
                                // 1). XFind signals a miss with a null key.
                                targetItem = resultone?.XFind(kv => kv.Key != null && kv.Key.StartsWith(rowPrefix));
                                var targetItemtwo = resultone?.XFind(kv => kv.Key != null && kv.Key.StartsWith(rowPrefixtwo.ToString() + (measured.endcol + 1)));

                                // When the start-row guess ends at or before the measured span's
                                // last column, the row lookup is redone with that guess's column
                                // instead. Any exception here leaves the earlier second guess in
                                // place.
                                try
                                {
                                    if (targetItem != null && targetItem.Value.Value.endcol <= measured.endcol)
                                    {
                                        targetItemtwo = resultone?.XFind(kv => kv.Key != null && kv.Key.StartsWith(rowPrefixtwo.ToString() + targetItem.Value.Value.col));
                                    }
                                }
                                catch 
                                {
                                   
                                }
                                // A hit on the measured row outranks the start-row guess.
                                if (targetItemtwo != null && targetItemtwo.Value.Key != null)
                                {
                                    targetItem = targetItemtwo;
                                }
                                KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? targetItemrow = null;
                                if (resulttwo != null)
                                {
                                    // Walks upward from the measured row to its span's start row
                                    // and takes the first allowed-deviation entry found, so the
                                    // nearest one at or above the row wins. Example: row 12,
                                    // startrow 10, entries on rows 10 and 11 gives the row 11
                                    // entry.
                                    for (int ix = measured.row; ix >= measured.startrow; ix--)
                                    {
                                        string rPrefix = groupbyone1.ToString() + "_" + ix.ToString() + "_";
                                        var foundItem = resulttwo.XFind(kv => kv.Key.StartsWith(rPrefix));
                                        if (foundItem.Key != null)
                                        {
                                            targetItemrow = foundItem;
                                            break;
                                        }
                                    }
                                }

                                // An empty design text makes the numeric step below skip, leaving
                                // the deviation and measured fields empty.
                                string designText = targetItem?.Value?.value ?? string.Empty;
                                deviationText = string.Empty;
                                // Rule choice for an item that has a sheet-0 rule list, in
                                // priority order: the measured entry's own deviation text; the
                                // allowed-deviation cell found above; the previous row's choice
                                // when it had the same item number; the rule at position
                                // measured.type; and finally the first rule. count becomes the
                                // chosen text's index when it is found in the list.
                                if (deviationRulesBySheet != null && deviationRulesBySheet.TryGetValue(0, out var levelRules))
                                {
                                    if (levelRules != null && levelRules.TryGetValue(measured.number, out var numberRules))
                                    {
                                        if (!string.IsNullOrEmpty(measured.deviation))
                                        {
                                            // A '|' separates variants of a deviation.
                                            // variantIndex stays 0 unless a row range recorded for
                                            // this item in group1's RowInfo ends before the
                                            // measured row, in which case measured.type picks the
                                            // variant. Example: '±5|±10', RowInfo '3,8;', row 9,
                                            // type 1 gives '±10'.
                                            if (measured.deviation.Contains("|"))
                                            {
                                                string[] deviationParts = measured.deviation.Split('|');
                                                int variantIndex = 0;
                                                if (group1 != null)
                                                {
                                                    foreach (var groupItem in group1)
                                                    {
                                                        if (groupItem.Value.RowInfo.Count > 0)
                                                        {
                                                            foreach (var rowInfo in groupItem.Value.RowInfo)
                                                            {
                                                                if (rowInfo.Key == measured.number)
                                                                {
                                                                    // RowInfo values are semicolon-separated 'start,end'
                                                                    // pairs. Only pairs with exactly two parts are
                                                                    // checked, and only their second number is compared
                                                                    // with the measured row.
                                                                    var rowRanges = rowInfo.Value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                                                    foreach (var rowRange in rowRanges)
                                                                    {
                                                                        var rangeParts = rowRange.Split(',');
                                                                        if (rangeParts.Length == 2)
                                                                        {
                                                                            if (measured.row > Convert.ToInt32(rangeParts[1]))
                                                                            {
                                                                                variantIndex = measured.type;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // If variantIndex is beyond the number of parts, no
                                                // part matches and deviationText stays empty. That
                                                // leaves the choice to the fallback after this
                                                // block.
                                                int partIndex = 0;
                                                foreach (var deviationTextone in deviationParts)
                                                {
                                                    if (partIndex == variantIndex)
                                                    {
                                                        deviationText = deviationTextone;
                                                        int indexone = numberRules.FindIndex(x => x == deviationTextone);
                                                        if (indexone >= 0)
                                                        {
                                                            count = indexone;
                                                        }
                                                        break;
                                                    }
                                                    partIndex++;
                                                }
                                            }
                                            else
                                            {
                                                deviationText = measured.deviation;
                                                int indexone = numberRules.FindIndex(x => x == deviationText);
                                                if (indexone >= 0)
                                                {
                                                    count = indexone;
                                                }
                                            }
                                        }
                                        else if (targetItemrow.HasValue)
                                        {
                                            deviationText = targetItemrow.Value.Value.value;
                                            int indexone = numberRules.FindIndex(x => x == deviationText);
                                            if (indexone >= 0)
                                            {
                                                count = indexone;
                                            }
                                        }
                                        else if (measured.number == lastMatchedNumber && !string.IsNullOrEmpty(lastMatchedDeviation))
                                        {
                                            count = lastMatchedCount;
                                            deviationText = lastMatchedDeviation;
                                        }
                                        else if (numberRules.Count > measured.type)
                                        {
                                            count = measured.type;
                                            deviationText = numberRules[measured.type];
                                        }
                                        else if (numberRules.Count > 0)
                                        {
                                            count = 0;
                                            deviationText = numberRules[0];
                                        }
                                    }
                                }

                                // Fallback when no rule was picked but an allowed-deviation cell
                                // exists: its text is used. count becomes the text's position
                                // among the item's rules that contain ±, ≤, ≥ or a full-width < or
                                // >, counting only those rules. Only the first group holding the
                                // item is searched. Example: rules [±5, text, ±10] and cell '±10'
                                // give count 1.
                                if (string.IsNullOrEmpty(deviationText) && targetItemrow.HasValue)
                                {
                                    deviationText = targetItemrow.Value.Value.value;
                                    if (group1 != null)
                                    {
                                        foreach (var groupValue in group1.Values)
                                        {
                                            if (groupValue.ListResults != null && groupValue.ListResults.TryGetValue(measured.number, out var titles))
                                            {
                                                for (int ruleIndex = 0, titleIndex = 0; titleIndex < titles.Count; titleIndex++)
                                                {
                                                    string ruleDeviation = titles[titleIndex].Deviation;
                                                    if (!string.IsNullOrEmpty(ruleDeviation)
                                                        && (ruleDeviation.Contains("±") || ruleDeviation.Contains("≤") || ruleDeviation.Contains("≥") || ruleDeviation.Contains("＜") || ruleDeviation.Contains("＞")))
                                                    {
                                                        if (ruleDeviation == deviationText)
                                                        {
                                                            count = ruleIndex;
                                                            break;
                                                        }
                                                        ruleIndex++;
                                                    }
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Remembered so a following row of the same item without its own
                                // rule reuses this text and index.
                                if (!string.IsNullOrEmpty(deviationText))
                                {
                                    lastMatchedNumber = measured.number;
                                    lastMatchedCount = count;
                                    lastMatchedDeviation = deviationText;
                                }

                                // Width and length marker characters are stripped from both the
                                // measured and the design text. type carries the rule index count.
                                // The two computed fields start empty and are filled only when
                                // both texts parse as numbers.
                                var projectDesignModel = new GarroRa.Utils.InspectionGroupingUtils.ProjectDesignValueModel
                                {
                                    sheet = measured.sheet,
                                    number = measured.number,
                                    type = count,
                                    row = measured.row,
                                    col = measured.col,
                                    value = measured.value.Replace("宽", "").Replace("长", ""),
                                    valueMinMaxDeviation = deviationText,
                                    valueDesign = designText.Replace("宽", "").Replace("长", ""),
                                    valueDeviation = string.Empty,
                                    valueMeasured = string.Empty
                                };


                                // 计算数值偏差与实测值(假设都是数值)
                                if (double.TryParse(measured.value, out double mValue)
                                    && double.TryParse(designText, out double dValue))
                                {

                                    // With m ≥ d, the deviation is m − d (12 against 10 gives 2).
                                    // With m < d, the measured text itself is kept as the
                                    // deviation when the gap is at least |d| (−3 against 2: 25 ≥
                                    // 4) or larger than m (3 against 10: 7 > 3). Otherwise the
                                    // deviation is m − d (8 against 10 gives −2).
                                    if (mValue >= dValue)
                                    {
                                        // 如果 mValue >= dValue，则差值为正
                                        projectDesignModel.valueDeviation = (mValue - dValue).ToString();
                                    }
                                    else
                                    {
                                        // 如果 mValue < dValue，则先计算差值
                                        double diff = (mValue - dValue) * (mValue - dValue);
                                        if (diff >= dValue * dValue)
                                        {
                                            // 如果差值大于 dValue，则保留原始值为负
                                            projectDesignModel.valueDeviation = measured.value;
                                        }
                                        else if ((dValue - mValue) > mValue)
                                        {
                                            // 如果 dValue - mValue 差值大于mValue
                                            projectDesignModel.valueDeviation = measured.value;
                                        }
                                        else
                                        {
                                            // 否则，取差值作为偏差
                                            projectDesignModel.valueDeviation = (mValue - dValue).ToString();
                                        }
                                    }

                                    // When the deviation text equals the measured number's string
                                    // form, the cell is taken as a deviation and the actual value
                                    // is rebuilt as m + d (3 against 10 gives 13). Otherwise the
                                    // measured text is the measured value. The comparison is
                                    // textual, so it depends on how the number prints.
                                    if (mValue.ToString() == projectDesignModel.valueDeviation)
                                    {
                                        projectDesignModel.valueMeasured = (mValue + dValue).ToString();
                                    }
                                    else
                                    {
                                        projectDesignModel.valueMeasured = measured.value;
                                    }
                                }


                                // One model per kept measured entry, under the same key as that
                                // entry. The dictionary ignores key case.
                                designValues[rowVal.Key] = projectDesignModel;
                            }



                            designvalue[groupbyone1] = designValues;
                        }
                        else
                        {
                            // Sheet 0 path. Besides picking design and deviation texts, it infers
                            // a row stride (callIndex) from the values and keeps a running
                            // counter, count, that becomes each model's type.
                            Dictionary<string, InspectionGroupingUtils.ProjectValueModel> resultone;
                            groupsBySheet2.TryGetValue(groupbyone1, out resultone);

                            Dictionary<string, InspectionGroupingUtils.ProjectValueModel> resulttwo;
                            groupsBySheet34.TryGetValue(groupbyone1, out resulttwo);

                            Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel> designValues = new Dictionary<string, GarroRa.Utils.InspectionGroupingUtils.ProjectDesignValueModel>(StringComparer.OrdinalIgnoreCase);
                            InspectionGroupingUtils.ProjectValueModel beforvalue = null;
                            var callIndex = 1;
                            var rowRouct = 0;
                            var count = 0;
                            var listRatios = new List<string>();
                            string beforvalueone = "";
                            string beforDeviation = "";
                            string beforvalueall = "";
                            List<int> gonglunumbers = new List<int>();
                            // Row state carried across the loop. beforvalue is the anchor row and
                            // beforvalueone its deviation text. beforDeviation and beforvalueall
                            // are the previous emitted row's deviation and cleaned design text.
                            // listRatios holds the distinct row-level deviation texts,
                            // gonglunumbers the item number being counted, and reportValueLookup
                            // earlier measured values per item and column.
                            Dictionary<string, string> reportValueLookup = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                            foreach (var rowVal in sheetone.Value)
                            {
                                string rowPrefix;
                                string rowPrefixtwo;
                                KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? targetItem;
                                string deviationText;
                                InspectionGroupingUtils.ProjectValueModel measured = rowVal.Value;
                                // Runs before any row is skipped. Trace for numbers 3, 3, 4, 4:
                                // the first 3 is added to the empty list; the second 3 is found,
                                // so count becomes 1. The first 4 is not found, so the list is
                                // cleared and count reset without adding 4; the next 4 is then
                                // added.
                                if (gonglunumbers.Contains(rowVal.Value.number) == true)
                                {
                                    count++;
                                }
                                else
                                {
                                    if (gonglunumbers.Count > 0)
                                    {
                                        gonglunumbers.Clear();
                                        count = 0;
                                    }
                                    else
                                    {
                                        gonglunumbers.Add(rowVal.Value.number);
                                    }

                                }
                                // The slash and the two reference placeholder texts carry no
                                // value, so those rows produce no model.
                                if (string.Equals(measured.value, "/") || string.Equals(measured.value, "见附表") || string.Equals(measured.value, "见测表11"))
                                {
                                    continue;
                                }
                                if (rowRouct == 0) rowRouct = measured.startrow;
                                // Once a stride above 1 is found, a row whose distance from
                                // rowRouct is not a multiple of it is dropped. The exception is
                                // when the report document lists this item (its No without △
                                // equals the item number) with value area type
                                // MeasuredDeviationValue or DesignMeasuredDeviationValue. Example:
                                // stride 2, rowRouct 10, row 13 gives 3 % 2 = 1, so the row is
                                // dropped.
                                if (callIndex > 1)
                                {
                                    if ((measured.row - rowRouct) % callIndex != 0)
                                    {
                                        var keepSpanTableRow = false;
                                        var reportProject = baoGaoDang?.Projects?.Find(p => p.No.Replace("△", "") == measured.number.ToString());
                                        if (reportProject != null)
                                        {
                                            var valueAreaType = reportProject.ValueAreaType;
                                            if (valueAreaType == BaoGaoDangValueAreaType.MeasuredDeviationValue || valueAreaType == BaoGaoDangValueAreaType.DesignMeasuredDeviationValue)
                                            {
                                                keepSpanTableRow = true;
                                            }
                                        }
                                        if (!keepSpanTableRow)
                                        {
                                            continue;
                                        }
                                    }
                                }
                                // Design lookup by start-row prefix. The measured row's own entry
                                // replaces it whenever that entry has a non-null value.
                                rowPrefix = groupbyone1.ToString()+"_"+ measured.startrow.ToString()+"_";
                                rowPrefixtwo = groupbyone1.ToString() + "_" + measured.row.ToString() + "_";
                                targetItem = resultone?.XFind(kv => kv.Key.StartsWith(rowPrefix));
                                var targetItemtwo = resultone?.XFind(kv => kv.Key.StartsWith(rowPrefixtwo));
                                if (targetItemtwo != null && targetItemtwo.Value.Value != null)
                                {
                                    targetItem = targetItemtwo;
                                }
                                KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? targetItemrow1 = null;
                                KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? targetItemrow2 = null;
                                // Same upward search as on other sheets. The first hit sets row2
                                // when it lies on the measured row and row1 when it lies on the
                                // start row, then fills whichever is still empty, so after any hit
                                // both point at that one entry. Only when the walk finds nothing
                                // is the start-row prefix tried for row1.
                                if (resulttwo != null)
                                {
                                    for (int ix = measured.row; ix >= measured.startrow; ix--)
                                    {
                                        string rPrefix = groupbyone1.ToString() + "_" + ix.ToString() + "_";
                                        var foundItem = resulttwo.XFind(kv => kv.Key.StartsWith(rPrefix));
                                        if (foundItem.Key != null)
                                        {
                                            if (ix == measured.row)
                                            {
                                                targetItemrow2 = foundItem;
                                            }
                                            if (ix == measured.startrow)
                                            {
                                                targetItemrow1 = foundItem;
                                            }
                                            if (targetItemrow2 == null)
                                            {
                                                targetItemrow2 = foundItem;
                                            }
                                            if (targetItemrow1 == null)
                                            {
                                                targetItemrow1 = foundItem;
                                            }
                                            break;
                                        }
                                    }
                                    if(targetItemrow1 == null)
                                    {
                                        var foundItem = resulttwo.XFind(kv => kv.Key.StartsWith(rowPrefix));
                                        if(foundItem.Key!=null) targetItemrow1 = foundItem;
                                    }

                                }

                                // Full-width commas and all line breaks become ASCII commas, so a
                                // design cell holding several values can be split. The measured
                                // cell's column offset in its span picks the segment, clamped to
                                // the valid range. Example: '10，12\n14' with offset 1 gives '12';
                                // offset 5 gives '14'; a negative offset gives '10'.
                                string normalizedTargetValue = targetItem?.Value?.value ?? string.Empty;
                                normalizedTargetValue = normalizedTargetValue.Replace("，", ",").Replace("\r\n", ",").Replace("\r", ",").Replace("\n", ",");

                                if (!string.IsNullOrEmpty(normalizedTargetValue) && normalizedTargetValue.Contains(","))
                                {
                                    string[] targetSegments = normalizedTargetValue.Split(',');
                                    int segmentIndex = Math.Max(measured.col - measured.startcol, 0);
                                    segmentIndex = Math.Min(segmentIndex, targetSegments.Length - 1);
                                    normalizedTargetValue = targetSegments[segmentIndex].Trim();
                                }
                                // deviationText starts from the start-row allowed deviation and
                                // deviationText1 from the measured-row one. Both are empty when
                                // nothing was found.
                                deviationText = targetItemrow1?.Value?.value ?? string.Empty;
                                var deviationText1 = targetItemrow2?.Value?.value ?? string.Empty;
                                // rowVariantIndex feeds the rule fallback below. itemRowKind
                                // decides how the deviation and measured fields are filled.
                                // previousReportValue is the measured text last stored for this
                                // item and column, or null on first sight.
                                var rowVariantIndex = ResolveSheet0RowVariantIndex(measured, group1);
                                var rowValueKey = measured.number.ToString() + "_" + measured.col.ToString();
                                reportValueLookup.TryGetValue(rowValueKey, out var previousReportValue);
                                var itemRowKind = ResolveInspectionRowKind(cell, measured, normalizedTargetValue, previousReportValue);
                                // A non-empty row-level deviation text that differs from the
                                // start-row one replaces it. count becomes its 1-based position in
                                // listRatios by first appearance. Example: '±5' and then '±10' on
                                // later rows give count 1 and then 2.
                                if (!string.IsNullOrEmpty(deviationText1) && deviationText1 != deviationText)
                                {
                                    deviationText = deviationText1;
                                    if (listRatios.Contains(deviationText) != true)
                                    {
                                        listRatios.Add(deviationText);
                                    }
                                    count = listRatios.Count;
                                }

                                // Stride 2 detection. On the row right after the anchor, inside
                                // its span and in the same column, the row is skipped when anchor
                                // ± |current| equals the design value, because the row is read as
                                // a step from the anchor. Example: anchor 10, current 2, design 12
                                // matches, so the stride becomes 2.
                                if (beforvalue != null && measured.row == beforvalue.row + 1 && measured.row <= beforvalue.endrow)
                                {
                                    if (double.TryParse(beforvalue.value, out double previousValue)
                                        && double.TryParse(measured.value, out double stepValue)
                                        && double.TryParse(normalizedTargetValue, out double targetValue)
                                        && measured.col == beforvalue.col)
                                    {
                                        var stepSize = Math.Abs(stepValue);
                                        if (previousValue + stepSize == targetValue || previousValue - stepSize == targetValue)
                                        {
                                            callIndex = 2;
                                            continue;
                                        }

                                    }
                                    
                                }
                                // Stride 3 detection. Two rows below the anchor and still within
                                // its span, a measured value equal to the design value sets the
                                // stride to 3 and skips the row. Neither detection resets the
                                // stride for later rows of this sheet.
                                if (beforvalue != null && measured.row == beforvalue.row + 2 && measured.row <= beforvalue.endrow)
                                {
                                    if (double.TryParse(measured.value, out double measuredValue)
                                        && double.TryParse(normalizedTargetValue, out double designValue))
                                    {
                                        if(measuredValue == designValue)
                                        {
                                            callIndex = 3;
                                            continue;
                                        }

                                    }
                                }


                                // On the row one stride after the anchor, several cases apply. A
                                // changed deviation for the same item advances count; the step is
                                // undone when gonglunumbers holds the item, and an empty deviation
                                // then inherits the anchor's. A different item restarts count at
                                // 0. The same item under a held counter steps count back when the
                                // design text equals the previous row's. The row then becomes the
                                // anchor.
                                if (beforvalue != null && measured.row == beforvalue.row + callIndex)
                                {
                                    if (measured.sheet == 0 && beforvalue.number == measured.number && deviationText != beforvalueone)
                                    {
                                        count++;
                                        bool priorGroupMatchesBoundary = gonglunumbers.Count > 0 && gonglunumbers.Contains(measured.number);
                                        if (priorGroupMatchesBoundary)
                                        {
                                            count--;
                                            if (string.IsNullOrEmpty(deviationText))
                                            {
                                                deviationText = beforvalueone;
                                            }
                                        }
                                    }
                                    else if (beforvalue.number != measured.number)
                                    {
                                        count = 0;
                                    }
                                    else if (gonglunumbers.Count > 0 && gonglunumbers.Contains(measured.number) && count > 0)
                                    {
                                        if (beforvalueall == normalizedTargetValue)
                                        {
                                            count--;
                                        }
                                    }

                                    beforvalue = measured;
                                }
                                else if (beforvalue != null && measured.row > beforvalue.endrow)
                                {
                                    // Past the anchor's span, the row becomes the new anchor.
                                    // count and listRatios reset only when no item number is held.
                                    beforvalue = measured;
                                    beforvalueone = deviationText;
                                    if (gonglunumbers.Count == 0)
                                    {
                                        count = 0;
                                        listRatios.Clear();
                                    }
                                }
                                else if (beforvalue == null)
                                {
                                    beforvalue = measured;
                                    beforvalueone = deviationText;
                                }
                                else if (gonglunumbers.Count > 0 && gonglunumbers.Contains(measured.number) && count > 0)
                                {                                
                                    // Inside the span but off the stride, with a held item and
                                    // positive count, count steps back first. It is restored when
                                    // the deviation differs from the previous row's for the
                                    // anchor's item; an empty deviation on the anchor's own row
                                    // then inherits the anchor's. With an unchanged deviation and
                                    // collected ratios, count becomes the size of listRatios,
                                    // which is cleared on the span's last row.
                                    count--;
                                    if (!string.IsNullOrEmpty(beforvalueone) && beforDeviation != deviationText && beforvalue.number == measured.number)
                                    {
                                        
                                        count++;
                                        if(measured.row== beforvalue.row)
                                        {
                                            if (string.IsNullOrEmpty(deviationText))
                                            {
                                                deviationText = beforvalueone;
                                            }
                                        }
                                    }
                                    else if (listRatios.Count >0&& beforDeviation == deviationText && beforvalue.number == measured.number)
                                    {
                                        count = listRatios.Count;
                                        if(measured.row== beforvalue.endrow)
                                        {
                                            listRatios.Clear();
                                        }
                                    }                                    
                                }
                                // The sheet-0 rules have the final say on count. The deviation
                                // text's index wins unless the next rule has the same text and
                                // either the design text changed from the previous row or the row
                                // equals the anchor row; then the earlier count stands. Without a
                                // usable index, deviation rows use rowVariantIndex when it is in
                                // range. Example: rules [±5, ±5, ±10], text '±5', new design:
                                // index 0 is ignored.
                                if (deviationRulesBySheet.TryGetValue(0, out var levelRules) && levelRules != null && levelRules.TryGetValue(measured.number, out var numberRules))
                                {

                                    var indexone = numberRules.FindIndex(x => x == deviationText);
                                    bool hasDuplicateDeviation = false;

                                    // 只有 index 是有效的有效索引时才检查
                                    if (indexone >= 0 && indexone < numberRules.Count - 1)
                                    {
                                        if (numberRules[indexone] == numberRules[indexone + 1] && normalizedTargetValue != beforvalueall)
                                        {
                                            hasDuplicateDeviation = true;
                                        }
                                        else if (numberRules[indexone] == numberRules[indexone + 1] && normalizedTargetValue == beforvalueall)
                                        {
                                            if (measured.row == beforvalue.row)
                                            {
                                                hasDuplicateDeviation = true;
                                            }
                                        }
                                    }
                                    if (indexone >= 0 && !hasDuplicateDeviation)
                                    {
                                        count = indexone;
                                    }
                                    else if (itemRowKind == InspectionResultRowKind.Deviation && rowVariantIndex < numberRules.Count && !hasDuplicateDeviation)
                                    {
                                        count = rowVariantIndex;
                                    }

                                }

                                // Measured text cleanup. Width and length markers, with or without
                                // a colon, and tabs are always removed. Lists joined by '、' get
                                // their line feeds turned into '、'. Text with ' /' loses its
                                // slashes and line breaks, text with CRLF keeps its line breaks,
                                // and anything else loses them.
                                var numberone = "";
                                if (measured.value.Contains("、")) 
                                {
                                    numberone = measured.value.Replace("\n", "、").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else if (measured.value.Contains(" /"))
                                {
                                    numberone = measured.value.Replace("/", "").Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else if (measured.value.Contains("\r\n"))
                                {
                                    numberone = measured.value.Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else
                                {
                                    numberone = measured.value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }

                                // Design text gets the same cleanup, except that slashes become
                                // spaces. The branch that keeps line breaks is taken when the
                                // measured text contains CRLF. The result is kept in beforvalueall
                                // for comparison with the next row.
                                var numbertwo = "";
                                if (normalizedTargetValue.Contains("、"))
                                {
                                    numbertwo = normalizedTargetValue.Replace("\n", "、").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else if (normalizedTargetValue.Contains(" /"))
                                {
                                    numbertwo = normalizedTargetValue.Replace("/", " ").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else if (measured.value.Contains("\r\n"))
                                {
                                    numbertwo = normalizedTargetValue.Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else
                                {
                                    numbertwo = normalizedTargetValue.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                beforvalueall = numbertwo;

                                var projectDesignModel = new InspectionGroupingUtils.ProjectDesignValueModel
                                {
                                    sheet = measured.sheet,
                                    number = measured.number,
                                    type = count,
                                    row = measured.row,
                                    col = measured.col,
                                    value = numberone,
                                    valueMinMaxDeviation = deviationText,
                                    valueDesign = numbertwo,
                                    valueDeviation = string.Empty,
                                    valueMeasured = string.Empty
                                };
                                // Recorded after the model is built, so the next row compares
                                // against this row's final deviation text.
                                beforDeviation = deviationText;



                                // 计算数值偏差与实测值(假设都是数值)
                                if (itemRowKind == InspectionResultRowKind.Deviation)
                                {
                                    // Deviation rows store the normalized measured text as the
                                    // deviation. valueMeasured stays empty unless the numeric
                                    // fallback below fills it.
                                    projectDesignModel.valueDeviation = NormalizeInspectionText(measured.value);
                                }

                                // A row of a known, non-deviation kind with two numeric texts gets
                                // its deviation from the same gap rule as other sheets, minus the
                                // case where the gap exceeds m. Examples: 3 against 10 gives −7, 8
                                // against 10 gives −2, −3 against 2 gives −3. The measured text is
                                // stored as the measured value.
                                if (itemRowKind != InspectionResultRowKind.Deviation
                                    && itemRowKind != InspectionResultRowKind.Unknown
                                    && double.TryParse(measured.value, out double mValue)
                                    && double.TryParse(normalizedTargetValue, out double dValue))
                                {

                                    if (mValue >= dValue)
                                    {
                                        // 如果 mValue >= dValue，则差值为正
                                        projectDesignModel.valueDeviation = (mValue - dValue).ToString();
                                    }
                                    else
                                    {
                                        // 如果 mValue < dValue，则先计算差值
                                        double diff = (mValue - dValue) * (mValue - dValue);
                                        if (diff >= dValue * dValue)
                                        {
                                            // 如果差值大于 dValue，则保留原始值为负
                                            projectDesignModel.valueDeviation = measured.value;
                                        }
                                        else
                                        {
                                            projectDesignModel.valueDeviation = (mValue - dValue).ToString();
                                        }
                                    }

                                    projectDesignModel.valueMeasured = measured.value;
                                }
                                else if (double.TryParse(measured.value, out mValue) && double.TryParse(normalizedTargetValue, out dValue))
                                {
                                    // A deviation row or a row of unknown kind with two numeric
                                    // texts has its measured value rebuilt. It is kept when m ≥ d,
                                    // and otherwise becomes m + d (−2 against 10 gives 8).
                                    if (mValue >= dValue)
                                    {
                                        projectDesignModel.valueMeasured = measured.value;
                                    }
                                    else
                                    {
                                        projectDesignModel.valueMeasured = (mValue + dValue).ToString();
                                    }
                                }

                                // Stored after use, so the next row with the same item and column
                                // passes this value to ResolveInspectionRowKind.
                                reportValueLookup[rowValueKey] = measured.value;


                                // One model per kept measured entry, keyed like the entry. Rows
                                // skipped by a stride or a placeholder have no model.
                                designValues[rowVal.Key] = projectDesignModel;
                            }

                            designvalue[groupbyone1] = designValues;
                        }

                    }
                    // Asks for existing reports of this single info id. The answer decides between
                    // the update and the add below.
                    List<long> set = new List<long>();
                    set.Add(model.Id);
                    var reports = _commandSender.SendAndGetResult(new GetInfoReportCommand()
                    {
                        InfoIds = set
                    }, m => m.ReturnInfoReports);
                    // Both commands carry the node's MbNodeId, the measured extraction as Content
                    // and the per-sheet design models as DesingValue, all serialized with
                    // Json.NET. Each is followed by a success toast whose text differs between
                    // update and add.
                    if (reports.Count > 0)
                    {
                        _commandSender.Send(new UpdateInfoReportCommand
                        {
                            InfoId = model.Id,
                            MbId = model.MbNodeId,
                            Content = JsonConvert.SerializeObject(groupsBySheetsonaTwo),
                            DesingValue = JsonConvert.SerializeObject(designvalue),
                        });
                        _commandSender.Send(new ShowNotifyCommand
                        {
                            Content = "更新成功",
                            IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Success
                        });
                    }
                    else
                    {
                        _commandSender.Send(new AddInfoReportCommand
                        {
                            InfoId = model.Id,
                            MbId = model.MbNodeId,
                            Content = JsonConvert.SerializeObject(groupsBySheetsonaTwo),
                            DesingValue = JsonConvert.SerializeObject(designvalue),
                        });
                        _commandSender.Send(new ShowNotifyCommand
                        {
                            Content = "提取成功",
                            IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Success
                        });
                    }
                }
                #endregion

            }
        }
    }
}
