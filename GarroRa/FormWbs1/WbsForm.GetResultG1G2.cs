/*
 * Extracts inspection results from the table of the info node selected in the WBS tree and saves
 * them as an info report. The click handler loads the node's cell data and reads the column
 * headings from an optional pdconfig.json. It then groups every sheet by columns and rows and
 * builds three sheet-keyed value maps: results, design values and allowed deviations. Each
 * measured cell is then paired with its design value and deviation limit, and given a deviation
 * text and a variant index. On sheets after the first, the index is then reset from areas in the
 * report sheet. Both maps are serialized and sent as an add or update report command, followed by
 * a toast.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.SqlServer.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NPOI.SS.Formula.Functions;
using NPOI.Util;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Extensions;
using BraroRia.GongLus;
using GongLuUtils = BraroRia.GongLus.GongLuUtils;
using GarroRa.Commands.Apis.InfoReport;
using GarroRa.Commands2.Commons;
using GarroRa.Models;
using GarroRa.Utils;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm : Form,
     ICommandHandler<RefreshCommand>,
    ICommandHandler<SearchCommand>,
    ICommandHandler<PrintCommand>,
   ICommandHandler<GetQrCodeContentCommand>
    ,
    ICommandHandler<ShowWbstwoSelectorCommand>,
    ICommandHandler<ShowWbsthreeSelectorCommand>,
    ICommandHandler<ExportSummaryCommand>,
     ICommandHandler<ExportCommand>,
    ICommandHandler<OpenUnitProjectInfoCommand>,
     IEventHandler<GarroRa.Events2.InfoDatas.UpdateInfoStateEvent>
    {


        #region 提取结果
        /// <summary>
        /// Does nothing unless the tree has a current node whose Tag is an InfoModel. Every step
        /// below runs inside this handler, so an exception anywhere leaves the report unchanged,
        /// because the add or update command is sent only at the very end.
        /// </summary>
        private void ToolGetResult2_Click(object sender, EventArgs e)
        {
            var tree = WbsTreeView.CurrentNode;
            if (tree == null) return;
            if (tree.Tag is InfoModel)
            {
                var info = (InfoModel)tree.Tag;
                // Fetches the table-type cell data of the info through the command bus; the lambda
                // picks ReturnCellData out of the reply.
                var celldata = _commandSender.SendAndGetResult(new GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand { InfoId = info.Id, CellFileType = GarroRa.Models.InfoCellFileType.Table }, m => m.ReturnCellData);

                // Every later read of text, sheet count, rows, columns and merged areas goes
                // through this cell object.
                var cell = NortaNia.CellUtils.GetCell(celldata);

                //查询行列属性
                List<string> colNames = new List<string>() { "项次" };

                //按行列分
                int totalSheet = cell.GetTotalSheets();
                // All four maps are keyed by sheet index; colResult holds the column groups found
                // in each sheet.
                Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> colResult = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                // Filled only for sheets whose column grouping found something, so a later
                // TryGetValue can miss.
                Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> rowResult = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                // Reused: it first holds the combined groups for the result heading and is
                // overwritten later for the deviation heading.
                Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> colRowResult = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                // Holds the combined row and column groups for the design-value heading.
                Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> RowResult = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                //工程质量验表配置文件
                string defaultFilePath = Path.Combine(Application.StartupPath, Path.Combine("Html", Path.Combine("gonglu", "pdconfig.json")));
                // A config under the data folder takes precedence over the one shipped under Html;
                // if neither exists every heading below falls back to its built-in default.
                string pdfilePath = Path.Combine(Application.StartupPath, Path.Combine("data", Path.Combine("Html", Path.Combine("gonglu", "pdconfig.json"))));
                string filePath = File.Exists(pdfilePath) ? pdfilePath : defaultFilePath;
                string json = string.Empty;
                if (File.Exists(filePath))
                {
                    // Reads as UTF-8; the last argument lets a byte order mark switch the
                    // encoding.
                    using (StreamReader reader = new StreamReader(filePath, System.Text.Encoding.UTF8, true))
                    {
                        json = reader.ReadToEnd();
                    }
                    // U+FFFD is the replacement character that appears when bytes are not valid
                    // UTF-8, so the whole file is read again as GB18030, which covers GB2312.
                    if (json.IndexOf('�') >= 0) //检测到gb2312字符集
                    {
                        json = File.ReadAllText(filePath, Encoding.GetEncoding("GB18030"));
                    }

                }
                // An empty file or no file gives a null config; malformed JSON makes
                // DeserializeObject throw out of the handler before anything is saved.
                PdConfigModel pdjson = string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<PdConfigModel>(json);            
                // Heading text of the result column used to locate result groups, "检验结果" when the
                // config does not name one.
                string check_Result = pdjson?.PdSetting?.ResultName ?? "检验结果";
                for (int sheet = 0; sheet < totalSheet; sheet++)
                {
                    // Groups the sheet by the "项次" column plus the result heading.
                    Dictionary<string, InspectionGroupingUtils.Group> colgroup = InspectionGroupingUtils.GroupByCols(cell, sheet, colNames, check_Result);

                    // Every sheet gets a column entry, even an empty one, while row groups are
                    // only added below when columns were found.
                    colResult.Add(sheet, colgroup);
                    if (colgroup.XAny())
                    {
                        // Row grouping is anchored at the start row of the first result of the
                        // first column group in this sheet.
                        Dictionary<string, InspectionGroupingUtils.Group> rowgroup = InspectionGroupingUtils.GroupByRows(cell, sheet, colgroup.FirstOrDefault().Value.Results.FirstOrDefault().Value.startrow);
                        rowResult.Add(sheet, rowgroup);
                    }
                }
                // Header aliases for the result values; without a configured list they are the
                // deviation-value and measured-value headings.
                List<string> Check_ResultList = pdjson?.PdSetting?.ValueOne?.List;
                if (Check_ResultList == null)
                {
                    Check_ResultList = new List<string>();
                    Check_ResultList.Add("偏差值");
                    Check_ResultList.Add("实测值");

                }
                string[] check_ResultArray = Check_ResultList.ToArray();
                // Combines the row and column groups of each sheet for the result heading before
                // values are read from them.
                colRowResult = BuildRowColResult(rowResult, colResult, check_Result);
                // Reads result cells through a (col, row, sheet) delegate over the same cell
                // object. The heading string is passed twice here, whereas the design call below
                // passes an empty string in that place.
                var projectValues = BuildProjectValuesTwoForG1G2AttachedSheets(
                    colRowResult,
                    (col, row, sheet) => cell.GetCellString(col, row, sheet),
                    check_Result,
                    check_ResultArray,
                    check_Result,
                    cell);
                // Heading and aliases for design values, defaulting to "设计值".
                string check_designValue = pdjson?.PdSetting?.ValueTwo?.Name ?? "设计值";
                List<string> Design_List = pdjson?.PdSetting?.ValueTwo?.List;
                if (Design_List == null)
                {
                    Design_List = new List<string>();
                    Design_List.Add("设计值");
                }
                string[] Check_designArray = Design_List.ToArray();
                RowResult = BuildRowColResult(rowResult, colResult, check_designValue);

                // Resulting map is sheet → entries whose keys start with "sheet_row_", looked up
                // by row prefix later.
                var designvalues = BuildProjectValuesTwoForG1G2AttachedSheets(
                    RowResult,
                    (col, row, sheet) => cell.GetCellString(col, row, sheet),
                    check_designValue,
                    Check_designArray,
                    "",
                    cell);
                // Heading for the specified value or allowed deviation, defaulting to "规定值或允许偏差".
                string check_minmaxdeviationValue = pdjson?.PdSetting?.ValueThree?.Name ?? "规定值或允许偏差";

                List<string> Minmaxdeviation_List = pdjson?.PdSetting?.ValueThree?.List;
                if (Minmaxdeviation_List == null)
                {
                    Minmaxdeviation_List = new List<string>();
                    Minmaxdeviation_List.Add("规定值或允许偏差");
                }
                string[] Minmaxdeviation_Array = Minmaxdeviation_List.ToArray();
                // Overwrites colRowResult; its earlier contents were already consumed by the
                // projectValues call above.
                colRowResult = BuildRowColResult(rowResult, colResult, check_minmaxdeviationValue);
                // Deviation limits use BuildProjectValues, not the attached-sheet variant, and get
                // no cell object.
                var minmaxdeviationValues = BuildProjectValues(colRowResult, (col, row, sheet) => cell.GetCellString(col, row, sheet), check_minmaxdeviationValue, Minmaxdeviation_Array, "", null);
                // When no result values were found nothing is saved and no notification is shown.
                if (projectValues.Count > 0)
                {
                    // Output map, sheet → entry key → design model; it is serialized into the
                    // DesingValue field of the report.
                    Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel>> projectValuesDesignTwo = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel>>();
                    // Sheet → item number → limit texts in the order they appear; the position of
                    // a text in its list becomes a variant index.
                    Dictionary<int, Dictionary<int, List<string>>> deviationmap = new Dictionary<int, Dictionary<int, List<string>>>();

                    // Report-sheet layout, parsed only when the cell passes the check; it is used
                    // to keep stride-filtered rows and to assign indexes by area.
                    BaoGaoDangModel bgdAppendix = GongLuUtils.CheckIsBaoGaoDang(cell) ? GongLuUtils.GetBaoGaoDang(cell, true) : null;

                    //检验结果     
                    foreach (var datas in projectValues)
                    {
                        // The loop reads deviationmap[0], so a sheet finds it only if sheet 0 was
                        // handled earlier in this loop; it is filled only when sheet 0 has row
                        // groups.
                        int sheet_number = datas.Key;
                        rowResult.TryGetValue(sheet_number, out var resultslist);
                        // Only sheet 0 row groups supply the limit lists shared by all sheets.
                        if (resultslist != null && sheet_number == 0)
                        {
                            //按项次获取偏差值
                            foreach (var resultsnumber in resultslist)
                            {

                                // Row groups without list results add nothing to the map.
                                if (resultsnumber.Value.ListResults.Count > 0)
                                {
                                    var results = resultsnumber.Value.ListResults;
                                    // Reuses the list map built from earlier row groups so texts
                                    // accumulate across groups; it is stored back after each
                                    // group.
                                    if (!deviationmap.TryGetValue(sheet_number, out var deviations))
                                    {
                                        deviations = new Dictionary<int, List<string>>();
                                    }
                                    foreach (var res in results)
                                    {
                                        foreach (var set in res.Value)
                                        {
                                            // The first entry for an item number creates its list
                                            // even when the deviation is empty, so the key exists
                                            // with a possibly empty list; duplicates are kept
                                            // because positions matter.
                                            if (!deviations.ContainsKey(res.Key))
                                            {
                                                List<string> list = new List<string>();
                                                if (!string.IsNullOrEmpty(set.Deviation))
                                                {
                                                    list.Add(set.Deviation);
                                                }
                                                deviations.Add(res.Key, list);
                                            }
                                            else
                                            {
                                                if (!string.IsNullOrEmpty(set.Deviation))
                                                {
                                                    deviations[res.Key].Add(set.Deviation);
                                                }
                                            }
                                        }
                                    }
                                    deviationmap[sheet_number] = deviations;
                                }
                            }
                        }

                        // Sheets after the first are handled here; sheet 0 takes the longer branch
                        // below.
                        if (sheet_number > 0)
                        {
                            designvalues.TryGetValue(sheet_number, out var designList);//设计值
                            minmaxdeviationValues.TryGetValue(sheet_number, out var MeasuredList);//规定值或允许偏差
                            // Keys are compared ignoring case; an entry for an existing key
                            // replaces the earlier one.
                            Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel> measuredtobe = new Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel>(StringComparer.OrdinalIgnoreCase);
                            // typeIndex is not reset per item, so an item whose limit matches
                            // nothing keeps the previous item's index.
                            int typeIndex = 0;
                            // Together with lastTypeIndex and lastDeviationText, this lets later
                            // rows of the same item number reuse the limit found for an earlier
                            // row.
                            int lastNumber = -1;
                            int lastTypeIndex = 0;
                            string lastDeviationText = "";
                            foreach (var projectItem in datas.Value)
                            {
                                var measured = projectItem.Value;
                                //下列数据不处理
                                if (string.Equals(measured.value, "/"))
                                {
                                    continue;
                                }
                                // Design values are matched by key prefix. For example, sheet 2
                                // with startrow 5 and row 7 tries "2_5_" and "2_7_", and a
                                // non-null match on the row itself wins.
                                string rowPrefix = sheet_number.ToString() + "_" + measured.startrow.ToString() + "_";
                                string rowPrefixtwo = sheet_number.ToString() + "_" + measured.row.ToString() + "_";
                                var designValueEntry = designList?.XFind(kv => kv.Key.StartsWith(rowPrefix));
                                var designValueEntryTwo = designList?.XFind(kv => kv.Key.StartsWith(rowPrefixtwo));
                                if (designValueEntryTwo.HasValue && designValueEntryTwo.Value.Value != null)
                                {
                                    designValueEntry = designValueEntryTwo;
                                }
                                KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? deviationValueEntry = null;
                                if (MeasuredList != null)
                                {
                                    // Walks upward from the measured row to the group start row
                                    // and takes the nearest limit cell; for row 7 and start 5 it
                                    // tries "2_7_", "2_6_", then "2_5_".
                                    for (int maxrow = measured.row; maxrow >= measured.startrow; maxrow--)
                                    {
                                        string rPrefix = sheet_number.ToString() + "_" + maxrow.ToString() + "_";
                                        var container = MeasuredList.XFind(kv => kv.Key.StartsWith(rPrefix));
                                        // XFind gives a pair with a null Key when nothing matches,
                                        // which is how a miss is detected.
                                        if (container.Key != null)
                                        {
                                            deviationValueEntry = container;
                                            break;
                                        }
                                    }
                                }
                                // No design entry yields an empty design value, which later makes
                                // the numeric deviation step skip this row.
                                var designValue = designValueEntry?.Value?.value ?? string.Empty;
                                string deviationText = string.Empty;
                                // Limit lists come only from sheet 0 and are keyed by the item
                                // number of the measured cell.
                                if (deviationmap != null && deviationmap.TryGetValue(0, out var restwo))
                                {
                                    if (restwo != null && restwo.TryGetValue(measured.number, out var reheight))
                                    {
                                        if (!string.IsNullOrEmpty(measured.deviation))
                                        {
                                            // A "|" separated deviation holds alternatives, and
                                            // partIndex picks one of them.
                                            if (measured.deviation.Contains("|"))
                                            {
                                                string[] deviationParts = measured.deviation.Split('|');
                                                int partIndex = 0;
                                                if (resultslist != null)
                                                {
                                                    foreach (var rowGroup in resultslist)
                                                    {
                                                        if (rowGroup.Value.RowInfo.Count > 0)
                                                        {
                                                            foreach (var rowInfo in rowGroup.Value.RowInfo)
                                                            {
                                                                if (rowInfo.Key == measured.number)
                                                                {
                                                                    // RowInfo text is parsed as "a,b;c,d" ranges. For
                                                                    // "3,8;12,15" and row 10, 10 > 8 sets partIndex to
                                                                    // measured.type, while 10 > 15 does not.
                                                                    string[] ranges = rowInfo.Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                                                    foreach (string range in ranges)
                                                                    {
                                                                        string[] bounds = range.Split(',');
                                                                        if (bounds.Length == 2)
                                                                        {
                                                                            if (measured.row > Convert.ToInt32(bounds[1]))
                                                                            {
                                                                                partIndex = measured.type;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                int currentPart = 0;
                                                // Takes the partIndex-th alternative; when partIndex
                                                // exceeds the number of parts, deviationText stays
                                                // empty and the later fallback applies.
                                                foreach (string deviationTextone in deviationParts)
                                                {
                                                    if (currentPart == partIndex)
                                                    {
                                                        deviationText = deviationTextone;
                                                        // The index of the chosen text within the sheet 0
                                                        // limit list becomes the variant index; when the
                                                        // text is missing, the index keeps its earlier
                                                        // value.
                                                        int found = reheight.FindIndex(x => x == deviationTextone);
                                                        if (found >= 0)
                                                        {
                                                            typeIndex = found;
                                                        }
                                                        break;
                                                    }
                                                    currentPart++;
                                                }
                                            }
                                            else
                                            {
                                                // A single deviation text is used as is, and its
                                                // position in the limit list gives the index.
                                                deviationText = measured.deviation;
                                                int found = reheight.FindIndex(x => x == deviationText);
                                                if (found >= 0)
                                                {
                                                    typeIndex = found;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Without a deviation on the cell, the fallbacks are
                                            // tried in order: the nearest limit cell, the previous
                                            // row of the same item, the limit at measured.type,
                                            // then the first limit.
                                            if (deviationValueEntry.HasValue)
                                            {
                                                deviationText = deviationValueEntry.Value.Value.value;
                                                int found = reheight.FindIndex(x => x == deviationText);
                                                if (found >= 0)
                                                {
                                                    typeIndex = found;
                                                }
                                            }
                                            else if (measured.number == lastNumber && !string.IsNullOrEmpty(lastDeviationText))
                                            {
                                                typeIndex = lastTypeIndex;
                                                deviationText = lastDeviationText;
                                            }
                                            else if (reheight.Count > measured.type)
                                            {
                                                typeIndex = measured.type;
                                                deviationText = reheight[measured.type];
                                            }
                                            else if (reheight.Count > 0)
                                            {
                                                typeIndex = 0;
                                                deviationText = reheight[0];
                                            }
                                        }
                                    }
                                }
                                // Still no text but a limit cell exists: the index is found among
                                // titles holding a comparison sign. For titles "", "±5", "≤10" and
                                // text "≤10", only signed titles are counted, so the index is 1.
                                if (string.IsNullOrEmpty(deviationText) && deviationValueEntry.HasValue)
                                {
                                    deviationText = deviationValueEntry.Value.Value.value;
                                    if (resultslist != null)
                                    {
                                        foreach (var rowGroup in resultslist.Values)
                                        {
                                            if (rowGroup.ListResults != null && rowGroup.ListResults.TryGetValue(measured.number, out var titles))
                                            {
                                                for (int limitIndex = 0, i = 0; i < titles.Count; i++)
                                                {
                                                    string limitText = titles[i].Deviation;
                                                    if (!string.IsNullOrEmpty(limitText) &&
                                                        (limitText.Contains("±") || limitText.Contains("≤") || limitText.Contains("≥") || limitText.Contains("＜") || limitText.Contains("＞")))
                                                    {
                                                        if (limitText == deviationText)
                                                        {
                                                            typeIndex = limitIndex;
                                                            break;
                                                        }
                                                        limitIndex++;
                                                    }
                                                }
                                                // Only the first row group holding this item number
                                                // is searched.
                                                break;
                                            }
                                        }
                                    }
                                }
                                // Remembered only when a text was found, so an empty result never
                                // wipes the last good limit.
                                if (!string.IsNullOrEmpty(deviationText))
                                {
                                    lastNumber = measured.number;
                                    lastTypeIndex = typeIndex;
                                    lastDeviationText = deviationText;
                                }
                                var selectedResult = new InspectionGroupingUtils.ProjectDesignValueModel()
                                {
                                    sheet = measured.sheet,
                                    number = measured.number,
                                    type = typeIndex,
                                    row = measured.row,
                                    col = measured.col,
                                    value = measured.value.Replace("宽", "").Replace("长", ""),
                                    valueMinMaxDeviation = deviationText,
                                    valueDesign = designValue.Replace("宽", "").Replace("长", ""),
                                    valueDeviation = string.Empty
                                };
                                // Non-numeric values leave valueDeviation empty and valueMeasured
                                // unset.
                                if (double.TryParse(measured.value, out double measuredNumber) && double.TryParse(designValue, out double designNumber))
                                {
                                    // Measured 12 with design 10 gives deviation "2" and measured
                                    // "12".
                                    if (measuredNumber >= designNumber)
                                    {
                                        selectedResult.valueDeviation = (measuredNumber - designNumber).ToString();
                                    }
                                    else
                                    {
                                        // Measured 3 with design 10: 49 < 100, but 10 − 3 = 7 > 3,
                                        // so the cell is treated as a deviation and the measured
                                        // value becomes 13. Measured 8 gives "-2" and keeps 8.
                                        var deviationValue = (measuredNumber - designNumber) * (measuredNumber - designNumber);
                                        if (deviationValue >= designNumber * designNumber)
                                        {
                                            selectedResult.valueDeviation = measured.value;
                                        }
                                        else if (designNumber - measuredNumber > measuredNumber)
                                        {
                                            selectedResult.valueDeviation = measured.value;
                                        }
                                        else
                                        {
                                            selectedResult.valueDeviation = (measuredNumber - designNumber).ToString();
                                        }
                                    }
                                    // When the raw value was taken as the deviation, the measured
                                    // value is rebuilt as design plus that value.
                                    if (selectedResult.valueDeviation == measured.value)
                                    {
                                        selectedResult.valueMeasured = (measuredNumber + designNumber).ToString();
                                    }
                                    else
                                    {
                                        selectedResult.valueMeasured = measured.value;
                                    }
                                }
                                measuredtobe[projectItem.Key] = selectedResult;
                            }
                            // Attached sheets store their entries here; their types may still be
                            // replaced by the report-area pass further down.
                            projectValuesDesignTwo[sheet_number] = measuredtobe;
                        }
                        else
                        {
                            // Sheet 0 branch: the variant index comes from a running counter,
                            // topCounting, driven by row strides and item grouping rather than by
                            // lookup alone.
                            designvalues.TryGetValue(sheet_number, out var designList);//设计值
                            minmaxdeviationValues.TryGetValue(sheet_number, out var MeasuredList);//规定值或允许偏差
                            Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel> measuredtobe = new Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel>(StringComparer.OrdinalIgnoreCase);
                            // Anchor row of the current group; each row's position is compared
                            // against it for stride and span checks.
                            InspectionGroupingUtils.ProjectValueModel curProject = null;
                            // Row stride between measured rows: 1 means every row, while 2 or 3
                            // are set when deviation rows or design rows are found to be
                            // interleaved.
                            int degsign = 1;//设计值在实测值的几倍行后出现
                            int startrow = 0;
                            // Running variant index written into each output entry's type.
                            int topCounting = 0;
                            // Distinct row-level limit texts seen in the current group.
                            List<string> Set_Deviation = new List<string>();
                            // Limit text at the start of the current group; second below holds the
                            // cleaned design value of the previous row, and pre_Deviation its
                            // limit.
                            string first = "";
                            string pre_Deviation = "";
                            string second = "";
                            // Item numbers of the current run of rows.
                            List<int> inspectionGroupStack = new List<int>();
                            // Previous value per item and column, keyed "number_col", passed on to
                            // the row-kind check.
                            var previousValueMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                            double loe = 0, lof = 0;
                            foreach (var projectItem in datas.Value)
                            {
                                var measured = projectItem.Value;
                                // Runs before the skip checks, so skipped cells still count. For
                                // numbers 1,1,1,2,2: add 1, then count 1 and 2, then clear on 2
                                // with a reset to 0, then add 2.
                                if (inspectionGroupStack.Contains(measured.number))
                                {
                                    topCounting++;
                                }
                                else if (inspectionGroupStack.Count > 0 && !inspectionGroupStack.Contains(measured.number))
                                {
                                    inspectionGroupStack.Clear();
                                    topCounting = 0;
                                }
                                else
                                {
                                    inspectionGroupStack.Add(measured.number);
                                }
                                //下列数据不处理
                                if (string.Equals(measured.value, "/") || string.Equals(measured.value, "见附表") || string.Equals(measured.value, "见测表11"))
                                {
                                    continue;
                                }
                                // Stride origin is the start row of the first non-skipped cell on
                                // this sheet.
                                if (startrow == 0)
                                    startrow = measured.startrow;
                                if (degsign > 1)
                                {
                                    // With stride 2 and startrow 5, rows 6 and 8 are dropped
                                    // unless the report project for this item, matched after
                                    // removing "△", holds measured-deviation or
                                    // design-measured-deviation values.
                                    if ((measured.row - startrow) % degsign != 0)
                                    {
                                        bool keepRow = false;
                                        var bgProject = bgdAppendix?.Projects?.Find(p => p.No.Replace("△", "") == measured.number.ToString());
                                        if (bgProject != null)
                                        {
                                            var areaType = bgProject.ValueAreaType;
                                            if (areaType == BaoGaoDangValueAreaType.MeasuredDeviationValue || areaType == BaoGaoDangValueAreaType.DesignMeasuredDeviationValue)
                                            {
                                                keepRow = true;
                                            }
                                        }
                                        if (!keepRow)
                                        {
                                            continue;
                                        }
                                    }
                                }
                                string rowPrefix = sheet_number.ToString() + "_" + measured.startrow.ToString() + "_";
                                string rowPrefixtwo = sheet_number.ToString() + "_" + measured.row.ToString() + "_";
                                var designValueEntry = designList?.XFind(kv => kv.Key.StartsWith(rowPrefix));
                                var designValueEntryTwo = designList?.XFind(kv => kv.Key.StartsWith(rowPrefixtwo));
                                if (designValueEntryTwo.HasValue && designValueEntryTwo.Value.Value != null)
                                {
                                    designValueEntry = designValueEntryTwo;
                                }
                                KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? startDeviationEntry = null;
                                KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? rowDeviationEntry = null;
                                // The first limit cell found walking up is used for both the row
                                // and the start entry, whichever row it sat on.
                                if (MeasuredList != null)
                                {
                                    for (int maxrow = measured.row; maxrow >= measured.startrow; maxrow--)
                                    {
                                        string rPrefix = sheet_number.ToString() + "_" + maxrow.ToString() + "_";
                                        var container = MeasuredList.XFind(kv => kv.Key.StartsWith(rPrefix));
                                        if (container.Key != null)
                                        {
                                            if (maxrow == measured.row)
                                            {
                                                rowDeviationEntry = container;
                                            }
                                            if (maxrow == measured.startrow)
                                            {
                                                startDeviationEntry = container;
                                            }
                                            if (!rowDeviationEntry.HasValue)
                                            {
                                                rowDeviationEntry = container;
                                            }
                                            if (!startDeviationEntry.HasValue)
                                            {
                                                startDeviationEntry = container;
                                            }
                                            break;
                                        }
                                    }
                                    // If the upward walk found nothing, the start row prefix is
                                    // tried on its own.
                                    if (!startDeviationEntry.HasValue)
                                    {
                                        var startContainer = MeasuredList.XFind(kv => kv.Key.StartsWith(rowPrefix));
                                        if (startContainer.Key != null) startDeviationEntry = startContainer;
                                    }
                                }
                                var designValue = designValueEntry?.Value?.value ?? string.Empty;
                                // Full-width commas and line breaks become commas. "10，12\n14"
                                // becomes "10,12,14"; a column offset of 1 picks "12" and an
                                // offset of 5 is clamped to "14".
                                designValue = designValue.Replace("，", ",").Replace("\r\n", ",").Replace("\r", ",").Replace("\n", ",");
                                if (!string.IsNullOrEmpty(designValue) && designValue.Contains(","))
                                {
                                    var parts = designValue.Split(',');
                                    int position = Math.Max(measured.col - measured.startcol, 0);
                                    int index = Math.Min(position, parts.Length - 1);
                                    designValue = parts[index].Trim();
                                }
                                string deviationText = startDeviationEntry?.Value?.value ?? string.Empty;
                                string rowDeviationText = rowDeviationEntry?.Value?.value ?? string.Empty;
                                // Fallback index, used only when this row is classed as a
                                // deviation row and its limit text is not in the sheet 0 list.
                                int type = ResolveSheet0RowVariantIndex(measured, resultslist);
                                string colKey = measured.number.ToString() + "_" + measured.col.ToString();
                                previousValueMap.TryGetValue(colKey, out var previousValue);
                                // Row kind decides below whether the cell holds a deviation or a
                                // value to compare with the design value.
                                var rowKind = ResolveInspectionRowKind(cell, measured, designValue, previousValue);
                                if (!string.IsNullOrEmpty(rowDeviationText) && rowDeviationText != deviationText)
                                {
                                    deviationText = rowDeviationText;
                                    if (!Set_Deviation.Contains(deviationText))
                                    {
                                        Set_Deviation.Add(deviationText);
                                    }
                                    topCounting = Set_Deviation.Count;
                                }

                                // 判断位置只在同工序号的相邻行之间,判断与下一行相等.
                                if (curProject != null && measured.row == curProject.row + 1 && measured.row <= curProject.endrow)
                                {
                                    if (double.TryParse(curProject.value, out double curd) && double.TryParse(measured.value, out double currentd) && double.TryParse(designValue, out double designd) && measured.col == curProject.col)
                                    {
                                        if (curd + Math.Abs(currentd) == designd || curd - Math.Abs(currentd) == designd)
                                        {
                                            degsign = 2;
                                            continue;
                                        }
                                    }
                                }                                  
                                // Two rows below the anchor, a value equal to the design value
                                // marks an interleaved design row, so the stride becomes 3 and the
                                // row is skipped.
                                if (curProject != null && measured.row == curProject.row + 2 && measured.row <= curProject.endrow)
                                {
                                    if ((double.TryParse(measured.value, out double curd)) && (double.TryParse(designValue, out double currentd)))
                                    {
                                        if (curd == currentd)
                                        {
                                            degsign = 3;
                                            continue;
                                        }

                                    }
                                }

                                // Next row at the stride step from the anchor continues the
                                // current group and becomes the new anchor.
                                if (curProject != null && measured.row == curProject.row + degsign)
                                {
                                    // A changed limit within the same item on sheet 0 moves to the
                                    // next variant; inside a running item group the step is undone
                                    // and an empty limit borrows the group's first.
                                    if (measured.sheet == 0 && curProject.number == measured.number && deviationText != first)
                                    {
                                        topCounting++;
                                        if (inspectionGroupStack.Count > 0 && inspectionGroupStack.Contains(measured.number))
                                        {
                                            topCounting--;
                                            if (string.IsNullOrEmpty(deviationText))
                                            {
                                                deviationText = first;
                                            }
                                        }
                                    }
                                    else if (curProject.number != measured.number)
                                    {
                                        topCounting = 0;
                                    }
                                    else if (inspectionGroupStack.Count > 0 && inspectionGroupStack.Contains(measured.number) && topCounting > 0)
                                    {
                                        if (second == designValue)
                                        {
                                            topCounting--;
                                        }

                                    }
                                    curProject = measured;
                                }
                                else if (curProject != null && measured.row > curProject.endrow)
                                {
                                    curProject = measured;
                                    first = deviationText;
                                    if (inspectionGroupStack.Count == 0)
                                    {
                                        topCounting = 0;
                                        Set_Deviation.Clear();
                                    }
                                }
                                else if (curProject == null)
                                {
                                    curProject = measured;
                                    first = deviationText;
                                }
                                else if (inspectionGroupStack.Count > 0 && inspectionGroupStack.Contains(measured.number) && topCounting > 0)
                                {
                                    topCounting--;
                                    if (!string.IsNullOrEmpty(first) && pre_Deviation != deviationText && curProject.number == measured.number)
                                    {
                                        topCounting++;//增加一个当前的行，作为顶上的答案
                                        if (measured.row == curProject.row)
                                        {
                                            if (string.IsNullOrEmpty(deviationText))
                                            {
                                                deviationText = first;
                                            }
                                        }
                                    }
                                    else if (Set_Deviation.Count > 0 && pre_Deviation == deviationText && curProject.number == measured.number)
                                    {
                                        topCounting = Set_Deviation.Count;
                                        if (measured.row == curProject.endrow)
                                        {
                                            Set_Deviation.Clear();
                                        }
                                    }
                                }
                                // The position of the limit text in the sheet 0 list overrides the
                                // counter when found.
                                if (deviationmap.TryGetValue(0, out var restwo) && restwo != null && restwo.TryGetValue(measured.number, out var reheight))
                                {
                                    int index_measured = reheight.FindIndex(x => x == deviationText);
                                    bool stadol = false;
                                    if (index_measured < reheight.Count - 1 && index_measured >= 0)
                                    {
                                        //检验行为两条数据的时候：如果值相等，行的消耗只能是平分的
                                        if (reheight[index_measured] == reheight[index_measured + 1] && designValue != second)
                                        {
                                            stadol = true;
                                        }
                                        else if (reheight[index_measured] == reheight[index_measured + 1] && designValue == second
                                            && measured.row == curProject.row)
                                        {
                                            stadol = true;
                                        }                                                
                                    }                                            
                                    if (index_measured >= 0 && !stadol)
                                    {
                                        topCounting = index_measured;
                                    }
                                    else if (rowKind == InspectionResultRowKind.Deviation && type < reheight.Count && !stadol)
                                    {
                                        topCounting = type;
                                    }
                                }
                                // Cleans the measured text. "、" lists turn line breaks into "、", "
                                // /" drops slashes, CRLF text keeps its breaks, and all other
                                // breaks are removed; width and length labels go in every case, so
                                // "宽:1.2、长:3.4" becomes "1.2、3.4".
                                string oringin = string.Empty;
                                if (measured.value.Contains("、"))
                                {
                                    oringin = measured.value.Replace("\n", "、").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else if (measured.value.Contains(" /"))
                                {
                                    oringin = measured.value.Replace("/", "").Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else if (measured.value.Contains("\r\n"))
                                {
                                    oringin = measured.value.Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else
                                {
                                    oringin = measured.value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                // The design text is cleaned the same way, except that slashes
                                // become spaces; the third case depends on the measured text, not
                                // the design text.
                                string inspectionValue = string.Empty;
                                if (designValue.Contains("、"))
                                {
                                    inspectionValue = designValue.Replace("\n", "、").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else if (designValue.Contains(" /"))
                                {
                                    inspectionValue = designValue.Replace("/", " ").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else if (measured.value.Contains("\r\n"))
                                {
                                    inspectionValue = designValue.Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                else
                                {
                                    inspectionValue = designValue.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                }
                                // Compared with the next row's design value in the counter and
                                // duplicate-limit checks above.
                                second = inspectionValue;
                                var selectedResult = new InspectionGroupingUtils.ProjectDesignValueModel()
                                {
                                    sheet = measured.sheet,
                                    number = measured.number,
                                    type = topCounting,
                                    row = measured.row,
                                    col = measured.col,
                                    value = oringin,
                                    valueMinMaxDeviation = deviationText,
                                    valueDesign = inspectionValue,
                                    valueDeviation = string.Empty
                                };

                                pre_Deviation = deviationText;
                                // For deviation rows, the normalized cell text itself is the
                                // deviation.
                                if (rowKind == InspectionResultRowKind.Deviation)
                                {
                                    selectedResult.valueDeviation = NormalizeInspectionText(measured.value);
                                }
                                // Row kinds other than deviation and unknown, with both numbers
                                // parsed, compute the deviation. loe and lof are only assigned
                                // when the row-kind checks pass.
                                bool parsed = rowKind != InspectionResultRowKind.Deviation
                                    && rowKind != InspectionResultRowKind.Unknown
                                    && double.TryParse(measured.value, out loe)
                                    && double.TryParse(designValue, out lof);
                                if (parsed)
                                {
                                    if (loe >= lof)
                                    {
                                        selectedResult.valueDeviation = (loe - lof).ToString();
                                    }
                                    else
                                    {
                                        var deviationValue = (loe - lof) * (loe - lof);
                                        // 95 against 100 gives "-5"; 0 against 100 gives 10000 ≥
                                        // 10000, so the raw "0" is kept as the deviation.
                                        if (deviationValue >= lof * lof)
                                        {
                                            selectedResult.valueDeviation = measured.value;
                                        }
                                        else
                                        {
                                            selectedResult.valueDeviation = (loe - lof).ToString();
                                        }
                                    }
                                    selectedResult.valueMeasured = measured.value;
                                }
                                else if (double.TryParse(measured.value, out loe) && double.TryParse(designValue, out lof))
                                {
                                    if (loe >= lof)
                                    {
                                        selectedResult.valueMeasured = measured.value;
                                    }
                                    else
                                    {
                                        selectedResult.valueMeasured = (loe + lof).ToString();
                                    }
                                }
                                // Updated only for rows that reach this point; rows skipped by the
                                // stride checks leave the previous value in place.
                                previousValueMap[colKey] = measured.value;
                                measuredtobe[projectItem.Key] = selectedResult;
                            }
                            projectValuesDesignTwo[sheet_number] = measuredtobe;
                        }
                    }

                    var key = new List<long>() { info.Id };
                    // Existing reports for this info decide below whether the result is added or
                    // updated.
                    var inforeport = _commandSender.SendAndGetResult(new GarroRa.Commands.Apis.InfoReport.GetInfoReportCommand { InfoIds = key }, m => m.ReturnInfoReports);
                    var baoGaoDang = bgdAppendix;
                    var projects = baoGaoDang?.Projects ?? new List<BaoGaoDangProject>();

                    // Removes the triangle mark U+25B3 and all whitespace, and turns null into
                    // empty, so names from the report sheet and from cell text compare equal.
                    Func<string, string> NormalizeReportKey = text => System.Text.RegularExpressions.Regex.Replace((text ?? string.Empty).Replace("\u25b3", string.Empty), @"\s+", string.Empty);
                    // Next ordinal per item number.
                    var baoGaoDangSubItemCounter = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                    // Maps "No|Name" to that name's ordinal within its number, used as the variant
                    // index.
                    var baoGaoDangRowTypeMap = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

                    // 分项序号按页序+行首写入表格的顺序计算（与工程行顺序无关）
                    var sortedBaoGaoProjects = new List<BaoGaoDangProject>(projects);
                    // Orders by sheet, then row. Projects without a position sort as sheet 0 and
                    // row int.MaxValue; List.Sort is not stable, so equal positions may come out
                    // in any order.
                    sortedBaoGaoProjects.Sort((x, y) =>
                    {
                        var px = x != null && x.Position != null ? x.Position.Sheet : 0;
                        var py = y != null && y.Position != null ? y.Position.Sheet : 0;
                        if (px != py) return px.CompareTo(py);
                        var rx = x != null && x.Position != null ? x.Position.Row : int.MaxValue;
                        var ry = y != null && y.Position != null ? y.Position.Row : int.MaxValue;
                        return rx.CompareTo(ry);
                    });
                    // The first distinct name under a number gets 0 and the next gets 1. For
                    // "3|A", "3|B", "3|A", the entries are 0 and 1, and the repeat is ignored.
                    foreach (var bgProject in sortedBaoGaoProjects)
                    {
                        var normalizedNo = NormalizeReportKey(bgProject.No);
                        var normalizedName = NormalizeReportKey(bgProject.Name);
                        // Projects lacking a number or a name get no ordinal.
                        if (string.IsNullOrEmpty(normalizedNo) || string.IsNullOrEmpty(normalizedName)) continue;

                        int existingCount;
                        baoGaoDangSubItemCounter.TryGetValue(normalizedNo, out existingCount);

                        var nameKey = normalizedNo + "|" + normalizedName;
                        if (!baoGaoDangRowTypeMap.ContainsKey(nameKey))
                        {
                            baoGaoDangRowTypeMap.Add(nameKey, existingCount);
                            baoGaoDangSubItemCounter[normalizedNo] = existingCount + 1;
                        }
                    }

                    //根据项次和表格号和行号获取中间边界区域
                    Dictionary<string, List<CellArea>> baogaodangeMap = new Dictionary<string, List<CellArea>>(StringComparer.OrdinalIgnoreCase);                  
                    
                        // Every cell of every sheet is scanned once for each name, so the cost
                        // grows with rows × columns × names.
                        foreach (var kv in baoGaoDangRowTypeMap)
                        {
                            var parts = kv.Key.Split('|');
                        if (parts.Length < 2 || string.IsNullOrEmpty(parts[1])) continue;
                        var targetName = parts[1];

                            for (int sheet_number = 0; sheet_number < totalSheet; sheet_number++)
                            {
                                int rowsInSheet = cell.GetRows(sheet_number);
                                int colsInSheet = cell.GetCols(sheet_number);
                                for (int rowIndex = 0; rowIndex < rowsInSheet; rowIndex++)
                                {
                                    for (int colIndex = 0; colIndex < colsInSheet; colIndex++)
                                    {
                                        var cellText = NormalizeReportKey(cell.GetCellString(colIndex, rowIndex, sheet_number));
                                        if (cellText != targetName) continue;                                       

                                        // The area at the matching position is taken as the region
                                        // the name covers; cells with no area are skipped.
                                        var cellRange = NortaNia.CellUtils.GetAreaOnPostion(cell, new CellPosition { Sheet = sheet_number, Col = colIndex, Row = rowIndex });
                                        if (cellRange == null) continue;

                                        // Keyed "sheet_No|Name" so the same name on different
                                        // sheets keeps separate areas.
                                        var areaKey = sheet_number.ToString() + "_" + kv.Key;
                                        List<CellArea> cellRanges;
                                        if (!baogaodangeMap.TryGetValue(areaKey, out cellRanges))
                                        {
                                            cellRanges = new List<CellArea>();
                                            baogaodangeMap.Add(areaKey, cellRanges);
                                        }
                                        // The same merged area found through several of its cells
                                        // is stored once.
                                        bool exists = false;
                                        foreach (var existing in cellRanges)
                                        {
                                            if (existing.Sheet == cellRange.Sheet &&
                                                existing.StartRow == cellRange.StartRow &&
                                                existing.EndRow == cellRange.EndRow &&
                                                existing.StartCol == cellRange.StartCol &&
                                                existing.EndCol == cellRange.EndCol)
                                            {
                                                exists = true;
                                                break;
                                            }
                                        }
                                        if (!exists)
                                        {
                                            cellRanges.Add(cellRange);
                                        }
                                    }
                                }
                            }
                        }                    

                    //按报告单区域确定分项序号
                    foreach (var sheetValues in projectValuesDesignTwo)
                    {
                        // Only sheets after the first are re-indexed; sheet 0 keeps its
                        // counter-based types.
                        if (sheetValues.Key > 0)
                        {
                            var values = sheetValues.Value;
                            foreach (var valueItem in values)
                            {
                                // Entries without design text or with item number 0 or less keep
                                // the type they already have.
                                if (!string.IsNullOrEmpty(valueItem.Value.valueDesign) && valueItem.Value.number > 0)
                                {
                                    string numberText = valueItem.Value.number.ToString();
                                    bool matched = false;
                                    foreach (var rowType in baoGaoDangRowTypeMap)
                                    {
                                        var keyParts = rowType.Key.Split('|');
                                        if (keyParts.Length < 2 || keyParts[0] != numberText) continue;
                                        List<CellArea> areas;
                                        if (!baogaodangeMap.TryGetValue(valueItem.Value.sheet.ToString() + "_" + rowType.Key, out areas) || areas == null)
                                        {
                                            continue;
                                        }
                                        foreach (var area in areas)
                                        {
                                            // The first report row whose area on this sheet
                                            // contains the entry's row sets the type. Because the
                                            // models are objects, this changes the entries
                                            // serialized below.
                                            if (area.Sheet == sheetValues.Key && valueItem.Value.row >= area.StartRow && valueItem.Value.row <= area.EndRow)
                                            {
                                                valueItem.Value.type = rowType.Value;
                                                matched = true;
                                                break;
                                            }
                                        }
                                        if (matched)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // An existing report is updated and new ones are added; both carry the raw
                    // result values and the design map, then show a toast.
                    if (inforeport.Count > 0)
                    {
                        _commandSender.Send(new GarroRa.Commands.Apis.InfoReport.UpdateInfoReportCommand
                        {
                            InfoId = info.Id,
                            MbId = info.MbNodeId,
                            Content = JsonConvert.SerializeObject(projectValues),
                            DesingValue = JsonConvert.SerializeObject(projectValuesDesignTwo)
                        });

                        _commandSender.Send(new GarroRa.Commands2.Commons.ShowNotifyCommand { Content = "更新成功", IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Success });
                    }
                    else
                    {
                        _commandSender.Send(new GarroRa.Commands.Apis.InfoReport.AddInfoReportCommand
                        {
                            InfoId = info.Id,
                            MbId = info.MbNodeId,
                            Content = JsonConvert.SerializeObject(projectValues),
                            DesingValue = JsonConvert.SerializeObject(projectValuesDesignTwo)
                        });

                        _commandSender.Send(new GarroRa.Commands2.Commons.ShowNotifyCommand { Content = "提取成功", IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Success });
                    }
                }
            }
        }
        #endregion
    }
}
