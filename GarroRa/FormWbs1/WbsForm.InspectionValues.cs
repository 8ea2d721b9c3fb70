/*
 * Turns grouped cell ranges from workbook sheets into per-cell value maps, sorts measured rows
 * into kinds, and builds the WBS tree shown on the form. BuildProjectValuesTwo walks each sheet's
 * groups and stores non-empty cell text under "sheet_row_col" keys. On sheets after sheet 0, it
 * filters rows by point number or copies a design column, depending on the search title. The
 * attached-sheet variant runs that first and then rebuilds every sheet with a positive index
 * straight from the AxCell grid, following merged areas and rows past each group's end. Small text
 * helpers normalize and parse cell text for the row-kind checks. LoadWbsTree parses the user's
 * node filter, then LoadWbsTreeNode recurses through _wbs, pruning branches with
 * HasMatchedNodeInSubTree and building nodes with the Create*Node helpers, whose Name keys carry a
 * wbs, part or info prefix.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.WinForm.UserControls;
using NPOI.Util.Collections;
using SyroRex.Utils;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using static GarroRa.Utils.InspectionGroupingUtils;
using NPOI.SS.Formula.Functions;
using AxCELL50LibU;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Serialization;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm
        : Form,
            ICommandHandler<RefreshCommand>,
            ICommandHandler<SearchCommand>,
            ICommandHandler<PrintCommand>,
            ICommandHandler<GetQrCodeContentCommand>,
            ICommandHandler<ShowWbstwoSelectorCommand>,
            ICommandHandler<ShowWbsthreeSelectorCommand>,
            ICommandHandler<ExportSummaryCommand>,
            ICommandHandler<ExportCommand>,
            ICommandHandler<OpenUnitProjectInfoCommand>,
            IEventHandler<UpdateInfoStateEvent>
    {

        

        /// <summary>
        /// Builds, for each sheet index in dic_result, a map from "sheet_row_col" to a
        /// ProjectValueModel holding that cell's text plus its group's range, number, type and
        /// deviation. getCellString is called as (col, row, sheet). Sheet 0 always reads every cell
        /// of each group's range. Other sheets pick one of three readings by searchtitle, tested in
        /// this order: equal to searchresult (point-number filter), "设计值" (first column copied
        /// across), or anything else (plain read). Empty values are never stored.
        /// </summary>
        private Dictionary<int, Dictionary<string, ProjectValueModel>> BuildProjectValuesTwo(
            Dictionary<int, Dictionary<string, Group>> dic_result,
            Func<int, int, int, string> getCellString,
            string searchtitle,
            string[] searchvalues,
            string searchresult = "",
            AxCell cell = null
        )
        {

            // Every key of dic_result gets exactly one entry here, so the result has the same
            // sheet indexes, each possibly with an empty inner map.
            var dicValues = new Dictionary<int, Dictionary<string, ProjectValueModel>>();

            foreach (var item in dic_result)
            {
                var index = item.Key;
                // Sheet 0 ignores searchtitle and searchvalues entirely and takes every non-empty
                // cell of every group.
                if (index == 0)
                {
                    // 质量评定表 嵌套工程质量检验评定表
                    // 取名称相等的具体值
                    var t5_0 = item.Value;

                    var dicValues_t5_0 = new Dictionary<string, ProjectValueModel>();

                    foreach (var row_0 in t5_0)
                    {
                        // 从行号开始 查询值
                        var p_0 = row_0.Value.Results.FirstOrDefault().Value;
                        // Only the first entry of the group's Results supplies the rectangle. Rows
                        // run startrow..endrow and columns startcol..endcol, both inclusive, so
                        // rows 4..5 by columns 2..3 read four cells.
                        for (int i = p_0.startrow; i <= p_0.endrow; i++)
                        {
                            for (int j = p_0.startcol; j <= p_0.endcol; j++)
                            {
                                var model_t5_0 = new ProjectValueModel();
                                model_t5_0.sheet = index;
                                model_t5_0.number = p_0.number;
                                model_t5_0.type = p_0.type;
                                model_t5_0.row = i;
                                model_t5_0.col = j;
                                model_t5_0.startrow = p_0.startrow;
                                model_t5_0.endrow = p_0.endrow;
                                model_t5_0.startcol = p_0.startcol;
                                model_t5_0.endcol = p_0.endcol;
                                model_t5_0.deviation = p_0.deviation;
                                // Arguments go column first, then row, then sheet, the order used
                                // for getCellString throughout this file.
                                var value = getCellString(j, i, index);
                                model_t5_0.value = value;
                                // 存储
                                if (!string.IsNullOrEmpty(value))
                                {
                                    // The key is built only from sheet, row and column, so
                                    // Dictionary.Add throws ArgumentException if two groups on the
                                    // same sheet cover the same non-empty cell.
                                    dicValues_t5_0.Add(
                                        index.ToString() + "_" + i.ToString() + "_" + j.ToString(),
                                        model_t5_0
                                    );
                                }
                            }
                        }
                    }

                    dicValues.Add(index, dicValues_t5_0);
                }
                else
                {
                    // 取名称和检测段落相等的具体值
                    var t5_t = item.Value;

                    var dicValues_t5_t = new Dictionary<string, ProjectValueModel>();

                    // With the default searchresult of "", an empty searchtitle also takes this
                    // branch. It is tested before "设计值", so a call passing "设计值" as both title and
                    // result lands here too.
                    if (searchtitle == searchresult)
                    {
                        foreach (var row_t in t5_t)
                        {
                            // 从行号开始 查询值
                            var p_1 = row_t.Value.Results.FirstOrDefault().Value;
                            // Maps row number to the point number read from the column just right
                            // of the group range (endcol + 1), with spaces stripped. Rows whose
                            // point cell is empty get no entry.
                            var rowValueMap = new Dictionary<int, string>();
                            // Every non-empty point-number cell in the range is recorded, so any
                            // row of the group can pass the filter below.
                            for (int i = p_1.startrow; i <= p_1.endrow; i++)
                            {
                                if (rowValueMap.ContainsKey(i))
                                    continue;
                                // The ?. chain keeps a null cell from throwing: Trim and Replace
                                // are skipped, and ?? turns the result into an empty string.
                                var currentRowValue = getCellString(p_1.endcol + 1, i, index)?.Trim()
                                    .Replace(" ", "") ?? string.Empty;
                                if (!string.IsNullOrEmpty(currentRowValue))
                                {
                                    rowValueMap[i] = currentRowValue;
                                }
                            }

                            var selected = false;
                            // The length check keeps searchvalues[0] from throwing. With no search
                            // values nothing is selected, the loop below matches no row, and the
                            // sheet's map stays empty.
                            if (searchvalues.Length > 0)
                            {
                                foreach (var value in rowValueMap.Values)
                                {
                                    if (value == searchvalues[0])
                                    {
                                        selected = true;
                                        break;
                                    }
                                }
                            }

                            // Rows without a recorded point number are skipped.
                            for (int i = p_1.startrow; i <= p_1.endrow; i++)
                            {
                                rowValueMap.TryGetValue(i, out var rowValueText);
                                if (string.IsNullOrEmpty(rowValueText))
                                {
                                    continue;
                                }

                                // When the group holds searchvalues[0], only that first value is
                                // kept, even if other search values also appear. Example: point
                                // cells "A1","A2","A1" on rows 10–12 with searchvalues {"A2","A1"}
                                // keep only row 11. With {"B","A1"} the first value is absent, so
                                // rows 10 and 12 pass. Search values are compared as given,
                                // without the space stripping applied to the cells.
                                var isMatch = selected ? rowValueText == searchvalues[0] : false;
                                if (!selected)
                                {
                                    foreach (var item_ca in searchvalues)
                                    {
                                        if (rowValueText == item_ca)
                                        {
                                            isMatch = true;
                                            break;
                                        }
                                    }
                                }

                                if (!isMatch)
                                {
                                    continue;
                                }
                                // For a matching row every column of the group range is read; the
                                // point-number column itself lies outside that range and is not
                                // stored.
                                for (int j = p_1.startcol; j <= p_1.endcol; j++)
                                {
                                    var model_t5_t = new ProjectValueModel();
                                    model_t5_t.sheet = index;
                                    model_t5_t.number = p_1.number;
                                    model_t5_t.type = p_1.type;
                                    model_t5_t.row = i;
                                    model_t5_t.col = j;
                                    model_t5_t.startrow = p_1.startrow;
                                    model_t5_t.endrow = p_1.endrow;
                                    model_t5_t.startcol = p_1.startcol;
                                    model_t5_t.endcol = p_1.endcol;
                                    model_t5_t.deviation = p_1.deviation;
                                    var value = getCellString(j, i, index);
                                    model_t5_t.value = value;
                                    // 存储
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        dicValues_t5_t.Add(
                                            index.ToString() + "_" + i.ToString() + "_" + j.ToString(),
                                            model_t5_t
                                        );
                                    }
                                }
                            }
                        }

                        dicValues.Add(index, dicValues_t5_t);
                    }
                    // 取名称相等的具体值 边坡平整度检测（单结） 检测段落
                    else if (searchtitle == "设计值")
                    {
                        foreach (var row_0 in t5_t)
                        {
                            // 检测段落相等的点
                            // 从行号开始 查询值
                            var p_0 = row_0.Value.Results.FirstOrDefault().Value;
                            for (int i = p_0.startrow; i <= p_0.endrow; i++)
                            {
                                for (int j = p_0.startcol; j <= p_0.endcol; j++)
                                {
                                    // 检测段落相等的列 只存设计值

                                    var model_t5_0 = new ProjectValueModel();
                                    model_t5_0.sheet = index;
                                    model_t5_0.number = p_0.number;
                                    model_t5_0.type = p_0.type;
                                    model_t5_0.row = i;
                                    model_t5_0.col = j;
                                    model_t5_0.startrow = p_0.startrow;
                                    model_t5_0.endrow = p_0.endrow;
                                    model_t5_0.startcol = p_0.startcol;
                                    model_t5_0.endcol = p_0.endcol;
                                    model_t5_0.deviation = p_0.deviation;
                                    var value = "";
                                    // If reading the first column throws, the cell's own column is
                                    // read instead. An exception from that fallback is not caught
                                    // and leaves the method.
                                    try
                                    {
                                        value = getCellString(p_0.startcol, i, index);
                                        model_t5_0.value = value;
                                    }
                                    catch
                                    {
                                        value = getCellString(j, i, index);
                                        model_t5_0.value = value;
                                    }
                                    // 存储
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        dicValues_t5_t.Add(
                                            index.ToString() + "_" + i.ToString() + "_" + j.ToString(), model_t5_0);
                                    }
                                }
                            }
                        }

                        dicValues.Add(index, dicValues_t5_t);
                    }
                    else
                    {
                        // 普通取值
                        foreach (var row_t in t5_t)
                        {
                            // 从行号开始 查询值
                            var p_1 = row_t.Value.Results.FirstOrDefault().Value;
                            // The same full-rectangle read as sheet 0, used when searchtitle
                            // matches neither special case.
                            for (int i = p_1.startrow; i <= p_1.endrow; i++)
                            {
                                for (int j = p_1.startcol; j <= p_1.endcol; j++)
                                {
                                    var model_t5_t = new ProjectValueModel();
                                    model_t5_t.sheet = index;
                                    model_t5_t.number = p_1.number;
                                    model_t5_t.type = p_1.type;
                                    model_t5_t.row = i;
                                    model_t5_t.col = j;
                                    model_t5_t.startrow = p_1.startrow;
                                    model_t5_t.endrow = p_1.endrow;
                                    model_t5_t.startcol = p_1.startcol;
                                    model_t5_t.endcol = p_1.endcol;
                                    model_t5_t.deviation = p_1.deviation;
                                    var value = getCellString(j, i, index);
                                    model_t5_t.value = value;
                                    // 存储
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        dicValues_t5_t.Add(
                                            index.ToString() + "_" + i.ToString() + "_" + j.ToString(),
                                            model_t5_t
                                        );
                                    }
                                }
                            }
                        }

                        dicValues.Add(index, dicValues_t5_t);
                    }
                }
            }

            return dicValues;
        }

        /// <summary>
        /// Runs BuildProjectValuesTwo first. Then, only when an AxCell grid is given and
        /// searchtitle is "设计值" or equals searchresult, it replaces the map of every sheet with a
        /// positive index with one read directly from the grid. Unlike the base method, rows are
        /// scanned from a group's startrow to the sheet's row count, so records that run past the
        /// group's endrow are picked up. Merged areas are resolved to their top-left cell.
        /// </summary>
        private Dictionary<int, Dictionary<string, ProjectValueModel>> BuildProjectValuesTwoForG1G2AttachedSheets(
            Dictionary<int, Dictionary<string, Group>> dic_result,
            Func<int, int, int, string> getCellString,
            string searchtitle,
            string[] searchvalues,
            string searchresult = "",
            AxCell cell = null
        )
        {
            // The base call supplies sheet 0, which the loop below never touches. It also supplies
            // every sheet when the condition below fails.
            var dicValues = BuildProjectValuesTwo(dic_result, getCellString, searchtitle, searchvalues, searchresult, cell);
            // 附表处理
            if (cell != null && (searchtitle == "设计值" || searchtitle == searchresult))
            {
                foreach (var item in dic_result)
                {
                    var index = item.Key;
                    // Skips sheet 0 and any negative keys, so only their base results remain.
                    if (index <= 0)
                    {
                        continue;
                    }

                    var t5_t = item.Value;
                    // Entries below are written with the indexer rather than Add, so a cell
                    // reached by two groups keeps the last model instead of throwing.
                    var dicValues_t5_t = new Dictionary<string, ProjectValueModel>(StringComparer.OrdinalIgnoreCase);
                    foreach (var row_t in t5_t)
                    {
                        var p_1 = row_t.Value.Results.FirstOrDefault().Value;
                        // Groups whose first result value is null are skipped here and add nothing
                        // to the sheet.
                        if (p_1 == null)
                        {
                            continue;
                        }

                        if (searchtitle == searchresult)
                        {
                            // The point-number column is the one just right of the group range, as
                            // in the base method.
                            int realnumberCol = p_1.endcol + 1;
                            // GetRows bounds the scan, and the loop runs up to and including that
                            // number.
                            int sheetRows = cell.GetRows(index);
                            var rowValueMap = new Dictionary<int, string>();
                            // 只取测点列里等于所选点的行，避免同一个点的下一个测点被带进来。
                            for (int i = p_1.startrow; i <= sheetRows; i++)
                            {
                                var currentValue = (getCellString(realnumberCol, i, index) ?? string.Empty).Trim().Replace(" ", string.Empty);
                                if (string.IsNullOrEmpty(currentValue))
                                {
                                    // When the point cell reads empty, it may sit inside a merged
                                    // area, so the top-left cell of the area at this position is
                                    // read instead. Any exception from that lookup is swallowed
                                    // and the row stays empty.
                                    try
                                    {
                                        var areaModel = NortaNia.CellUtils.GetAreaOnPostion(cell, new NortaNia.Models.CellPosition()
                                        {
                                            Sheet = index,
                                            Col = realnumberCol,
                                            Row = i,
                                        });
                                        currentValue = (getCellString(areaModel.StartCol, areaModel.StartRow, areaModel.Sheet) ?? string.Empty)
                                            .Trim()
                                            .Replace(" ", string.Empty);
                                    }
                                    catch
                                    {
                                    }
                                }

                                var isMatch = false;
                                foreach (var value_ca in searchvalues)
                                {
                                    // Unlike the base method, each search value is trimmed and
                                    // stripped of spaces before comparing, and a null search value
                                    // is treated as an empty string.
                                    if (currentValue == (value_ca ?? string.Empty).Trim().Replace(" ", string.Empty))
                                    {
                                        isMatch = true;
                                        break;
                                    }
                                }

                                // Non-matching rows inside the group range are passed over. Once
                                // the scan is past endrow, the first non-matching row after any
                                // match ends it. Example: group rows 5–6 hold "P1" and "P2" with
                                // searchvalues {"P3"}; rows 7 and 8 holding "P3" are recorded, and
                                // a "P4" on row 9 stops the scan. If no row ever matches, the scan
                                // runs to the last sheet row.
                                if (isMatch)
                                {
                                    rowValueMap[i] = currentValue;
                                }
                                else if (i > p_1.endrow && rowValueMap.Count > 0)
                                {
                                    break;
                                }
                            }

                            // Same first-value preference as the base method: if the normalized
                            // searchvalues[0] is among the recorded rows, rows holding other
                            // search values are dropped below.
                            var selected = false;
                            if (searchvalues.Length > 0)
                            {
                                var selectedValue = (searchvalues[0] ?? string.Empty).Trim().Replace(" ", string.Empty);
                                foreach (var value in rowValueMap.Values)
                                {
                                    if (value == selectedValue)
                                    {
                                        selected = true;
                                        break;
                                    }
                                }
                            }

                            foreach (var rowItem in rowValueMap)
                            {
                                var rowValueText = rowItem.Value;
                                if (selected && searchvalues.Length > 0 && rowValueText != (searchvalues[0] ?? string.Empty).Trim().Replace(" ", string.Empty))
                                {
                                    continue;
                                }

                                var rowIndex = rowItem.Key;
                                for (int j = p_1.startcol; j <= p_1.endcol; j++)
                                {
                                    // Empty cells are skipped before a model is built, so no entry
                                    // exists for them.
                                    var value = getCellString(j, rowIndex, index);
                                    if (string.IsNullOrEmpty(value))
                                    {
                                        continue;
                                    }

                                    var model_t5_t = new ProjectValueModel();
                                    model_t5_t.sheet = index;
                                    model_t5_t.number = p_1.number;
                                    model_t5_t.type = p_1.type;
                                    model_t5_t.row = rowIndex;
                                    model_t5_t.col = j;
                                    model_t5_t.startrow = p_1.startrow;
                                    // endrow grows to the matched row when that row lies below the
                                    // group range, so the model's range covers the row actually
                                    // read. startrow stays the group's.
                                    model_t5_t.endrow = Math.Max(p_1.endrow, rowIndex);
                                    model_t5_t.startcol = p_1.startcol;
                                    model_t5_t.endcol = p_1.endcol;
                                    model_t5_t.deviation = p_1.deviation;
                                    model_t5_t.value = value;
                                    dicValues_t5_t[index.ToString() + "_" + rowIndex.ToString() + "_" + j.ToString()] = model_t5_t;
                                }
                            }
                        }
                        else
                        {
                            // 取名称和检测段落相等的具体值
                            int sheetRows = cell.GetRows(index);
                            // 从行号开始 查询值
                            for (int i = p_1.startrow; i <= sheetRows; i++)
                            {
                                // This is the "设计值" case. Each row from startrow to the sheet's
                                // last row is read, and every column gets the first column's text,
                                // as in the base method's design-value branch.
                                for (int j = p_1.startcol; j <= p_1.endcol; j++)
                                {
                                    var model_t5_t = new ProjectValueModel();
                                    model_t5_t.sheet = index;
                                    model_t5_t.number = p_1.number;
                                    model_t5_t.type = p_1.type;
                                    model_t5_t.row = i;
                                    model_t5_t.col = j;
                                    model_t5_t.startrow = p_1.startrow;
                                    model_t5_t.endrow = p_1.endrow;
                                    model_t5_t.startcol = p_1.startcol;
                                    model_t5_t.endcol = p_1.endcol;
                                    model_t5_t.deviation = p_1.deviation;
                                    string value = string.Empty;
                                    try
                                    {
                                        value = getCellString(p_1.startcol, i, index);
                                        // If the first-column cell is part of a merged area, the
                                        // area's top-left text is used and the model's startrow
                                        // and endrow take the area's rows. For example, a design
                                        // value merged over rows 6–9 gives rows 6 through 9 the
                                        // same text and the range 6–9. A null area keeps the plain
                                        // first-column text.
                                        var areaModel = NortaNia.CellUtils.GetAreaOnPostion(cell, new NortaNia.Models.CellPosition()
                                        {
                                            Sheet = index,
                                            Col = p_1.startcol,
                                            Row = i,
                                        });
                                        if (areaModel != null)
                                        {
                                            model_t5_t.startrow = areaModel.StartRow;
                                            model_t5_t.endrow = areaModel.EndRow;
                                            value = getCellString(areaModel.StartCol, areaModel.StartRow, areaModel.Sheet);
                                        }
                                    }
                                    catch
                                    {
                                        // Any exception in the reads or the area lookup falls back
                                        // to the cell's own text. An exception from this fallback
                                        // propagates.
                                        value = getCellString(j, i, index);
                                    }
                                    model_t5_t.value = value;
                                    // 存储
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        dicValues_t5_t[index.ToString() + "_" + i.ToString() + "_" + j.ToString()] = model_t5_t;
                                    }
                                }
                            }
                        }
                    }

                    // The whole sheet map is replaced, so the base results for this sheet are
                    // discarded even when the rebuilt map is empty.
                    dicValues[index] = dicValues_t5_t;
                }
            }

            return dicValues;
        }

        /// <summary>
        /// Turns null into an empty string and strips spaces, CR, LF, tabs and the 宽/长 labels. "宽:"
        /// is removed before "宽" so the colon goes with it; for example, "宽: 1.5\r\n" becomes
        /// "1.5".
        /// </summary>
        private static string NormalizeInspectionText(string text)
        {
            return (text ?? string.Empty)
                .Replace(" ", string.Empty)
                .Replace("\r", string.Empty)
                .Replace("\n", string.Empty)
                .Replace("\t", string.Empty)
                .Replace("宽:", string.Empty)
                .Replace("宽", string.Empty)
                .Replace("长:", string.Empty)
                .Replace("长", string.Empty);
        }

        /// <summary>
        /// Parses the normalized text with double.TryParse under the current culture. "长:2.0"
        /// yields 2.0; a blank or label-only cell yields false with value 0.
        /// </summary>
        private static bool TryParseInspectionNumber(string text, out double value)
        {
            return double.TryParse(NormalizeInspectionText(text), out value);
        }

        /// <summary>
        /// An inclusive absolute-difference test. With the default tolerance 0.0001, 2.5 and
        /// 2.50005 count as close, while 2.5 and 2.5002 do not.
        /// </summary>
        private static bool IsCloseTo(double left, double right, double tolerance = 0.0001)
        {
            return Math.Abs(left - right) <= tolerance;
        }

        /// <summary>
        /// Returns true when the normalized text holds a sign or comparison mark (±, +, -, ≤, ≥, or
        /// the full-width ＜ and ＞), so "±5" and "+3" count while "3.2" and an empty cell do not.
        /// Text without those marks counts only if it parses as a negative number.
        /// </summary>
        private static bool LooksLikeDeviationValue(string text)
        {
            string s = NormalizeInspectionText(text);
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }

            if (s.Contains("±") || s.Contains("+") || s.Contains("-") ||
                s.Contains("≤") || s.Contains("≥") || s.Contains("＜") ||
                s.Contains("＞"))
            {
                return true;
            }

            double value;
            if (double.TryParse(s, out value))
            {
                return value < 0;
            }

            return false;
        }

        /// <summary>
        /// Finds the first group whose RowInfo has an entry keyed by measured.number and reads its
        /// value as ';'-separated "a,b" pairs. Each pair's second number is a row; if measured.row
        /// lies below any of them, the result is Math.Max(measured.type, 1), otherwise 0. Example:
        /// "3,10;11,20" with row 15 and type 0 gives 1, and with row 8 gives 0. Null groupRows or
        /// no matching entry also gives 0.
        /// </summary>
        private int ResolveSheet0RowVariantIndex(ProjectValueModel measured, Dictionary<string, Group> groupRows)
        {
            if (groupRows == null)
            {
                return 0;
            }

            foreach (var rowGroup in groupRows.Values)
            {
                if (rowGroup?.RowInfo == null || rowGroup.RowInfo.Count == 0)
                {
                    continue;
                }

                foreach (var item in rowGroup.RowInfo)
                {
                    if (item.Key != measured.number)
                    {
                        continue;
                    }

                    // Pairs that do not have exactly two parts are skipped, and a non-integer
                    // second part is ignored. The first part is never read.
                    var rowRanges = item.Value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    var variantIndex = 0;
                    foreach (var range in rowRanges)
                    {
                        var pair = range.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (pair.Length != 2)
                        {
                            continue;
                        }

                        int detectedRow;
                        if (int.TryParse(pair[1], out detectedRow))
                        {
                            if (measured.row > detectedRow)
                            {
                                variantIndex = Math.Max(measured.type, 1);
                            }
                        }
                    }

                    // The search stops at the first group holding the number, even when its result
                    // is 0, so later groups with the same number are not consulted.
                    return variantIndex;
                }
            }

            return 0;
        }

        /// <summary>
        /// Decides whether a measured cell belongs to a deviation row or a measured-value row. With
        /// a grid, the nearest non-empty cell up to six columns left of the range start, in the
        /// same row and sheet, is taken as the row header. A header containing "偏差" gives
        /// Deviation; this is tested before "实测", which gives Measured. Without a deciding header,
        /// a value that looks like a deviation gives Deviation when the previous row has text;
        /// anything else is Unknown.
        /// </summary>
        private InspectionResultRowKind ResolveInspectionRowKind(AxCell cell, ProjectValueModel measured, string designText, string previousRowValue)
        {
            if (cell != null)
            {
                try
                {
                    string realHeader = string.Empty;
                    // Example: startcol 2 checks only columns 1 and 0, because the loop stops
                    // before a negative column.
                    for (int step = 1; step <= 6; step++)
                    {
                        int realCol = measured.startcol - step;
                        if (realCol < 0)
                        {
                            break;
                        }

                        // Reads through cell.GetCellString directly. Any exception in this block
                        // is swallowed, and the value-based check below decides.
                        var headerText = NormalizeInspectionText(cell.GetCellString(realCol, measured.row, measured.sheet));
                        if (!string.IsNullOrEmpty(headerText))
                        {
                            realHeader = headerText;
                            break;
                        }
                    }

                    // Only the nearest non-empty header is tested, so a header holding neither
                    // word falls through to the value check instead of searching further left.
                    if (realHeader.Contains("偏差"))
                    {
                        return InspectionResultRowKind.Deviation;
                    }

                    if (realHeader.Contains("实测"))
                    {
                        return InspectionResultRowKind.Measured;
                    }
                }
                catch
                {
                }
            }

            if (LooksLikeDeviationValue(measured.value) && !string.IsNullOrEmpty(previousRowValue))
            {
                double currentValue;
                double designValue;
                double previousValue;
                if (TryParseInspectionNumber(measured.value, out currentValue) &&
                    TryParseInspectionNumber(designText, out designValue) &&
                    TryParseInspectionNumber(previousRowValue, out previousValue) &&
                    IsCloseTo(previousValue - designValue, currentValue))
                {
                    return InspectionResultRowKind.Deviation;
                }

                return InspectionResultRowKind.Deviation;
            }

            // Reached when no header decides and either the value has no deviation marks or the
            // previous row is empty.
            return InspectionResultRowKind.Unknown;
        }

        /// <summary>
        /// Picks the tree image key. A non-empty ProcessCode gives "Process"; otherwise a code in
        /// _wbsUnitProjectSettings gives "UnitProject", a code in _mbDataSet.WbsProcesses gives
        /// "Process", and anything else gives "Folder". The unit-project lookup comes first, so a
        /// code in both lists shows as a unit project.
        /// </summary>
        private string GetWbsNodeImage(WbsNodeModel model)
        {
            if (!string.IsNullOrEmpty(model.ProcessCode))
            {
                return "Process";
            }
            else
            {
                if (_wbsUnitProjectSettings.ContainsKey(model.Code))
                {
                    return "UnitProject";
                }
                else
                {
                    if (_mbDataSet.WbsProcesses.ContainsKey(model.Code))
                    {
                        return "Process";
                    }
                }

                return "Folder";
            }
        }

        /// <summary>
        /// Text reads "[TypeName] Name" when a type name exists, else just the name. The Name key
        /// is "wbs" plus the code, which is what key-based TreeNodeCollection lookups such as Find
        /// match against.
        /// </summary>
        private TreeNode CreateWbsNode(WbsNodeModel model)
        {
            var name = string.Empty;
            if (!string.IsNullOrEmpty(model.TypeName))
            {
                name = $"[{model.TypeName}] {model.Name}";
            }
            else
            {
                name = $"{model.Name}";
            }

            return new TreeNode()
            {
                Text = name,
                Tag = model,
                Name = GetWbsNodeId(model),
                ImageKey = GetWbsNodeImage(model),
                SelectedImageKey = GetWbsNodeImage(model),
            };
        }

        /// <summary>
        /// The "part", "info" and "wbs" prefixes keep keys of different node kinds apart in one
        /// tree; part 7 and info 7 become "part7" and "info7".
        /// </summary>
        private string GetPartNodeId(PartModel part)
        {
            return $"part{part.Id}";
        }

        private string GetInfoNodeId(InfoModel info)
        {
            return GetInfoNodeId(info.Id);
        }

        /// <summary>
        /// Overload that builds an info node key from a raw id, so no InfoModel is needed.
        /// </summary>
        private string GetInfoNodeId(long infoId)
        {
            return $"info{infoId}";
        }

        private string GetWbsNodeId(WbsNodeModel model)
        {
            return GetWbsNodeId(model.Code);
        }

        /// <summary>
        /// Overload that builds a WBS node key from a bare code, so no WbsNodeModel is needed.
        /// </summary>
        private string GetWbsNodeId(string code)
        {
            return $"wbs{code}";
        }

        /// <summary>
        /// The title is "第{SerialNumber}批", followed by PilePart in parentheses when set, or else
        /// by Pile. Serial 3 with PilePart "A" gives "第3批(A)"; with neither set it is just "第3批".
        /// </summary>
        private string GetPartNodeTitle(PartModel part)
        {
            var pileNumber=string.Format("第{0}批",part.SerialNumber);
            if (!string.IsNullOrEmpty(part.PilePart))
            {
                pileNumber = $"{pileNumber}({part.PilePart})";
            }
            else if (!string.IsNullOrEmpty(part.Pile))
            {
                pileNumber = $"{pileNumber}({part.Pile})";
            }
            return pileNumber;
        }

        private TreeNode CreatePartNode(PartModel part)
        {
            return new TreeNode()
            {
                Text = GetPartNodeTitle(part),
                Tag = part,
                Name = GetPartNodeId(part),
                ImageKey = "Part",
                SelectedImageKey = "Part",
            };
        }

        /// <summary>
        /// Folder keys use the plain folder name with no prefix, so two folders with the same name
        /// share a key.
        /// </summary>
        private TreeNode CreateFolderNode(WbsNodeFolder folder)
        {
            return new TreeNode()
            {
                Text = folder.Name,
                Tag = folder,
                Name = folder.Name,
                ImageKey = "Folder",
                SelectedImageKey = "Folder",
            };
        }

        /// <summary>
        /// mbNode may be null; the ?. then leaves its title part empty, giving
        /// "[state]-SortNo【Title】", where state is the text from GetDisplay.
        /// </summary>
        private string GetInfoNodeTitle(InfoModel info, UniteMbNodeModel mbNode)
        {
            return $"[{info.State.GetDisplay()}]{mbNode?.Title}-{info.SortNo}【{info.Title}】";
        }

        /// <summary>
        /// Looks up the template node for the info through _commandSender, using the info's
        /// OfficialMb and MbNodeId and taking ReturnInfo from the result; this lookup runs once per
        /// info node created. The returned NodeType names the image key, and "Shi" is used when no
        /// template node comes back.
        /// </summary>
        private TreeNode CreateInfoNode(InfoModel info)
        {
            var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                new GetUniteMbNodeCommand()
                {
                    OfficialMb = info.OfficialMb,
                    MbNodeId = info.MbNodeId,
                },
                f => f.ReturnInfo
            );
            var node = new TreeNode()
            {
                Text = GetInfoNodeTitle(info, mbNode),
                Tag = info,
                Name = GetInfoNodeId(info),
            };
            // The font is chosen from the info id alone and applied before the node is added to
            // any collection.
            ApplyInfoNodeFont(node, info.Id);
            node.ImageKey = mbNode?.NodeType.ToString() ?? "Shi";
            // The selected image matches the normal one, so the icon does not change when the node
            // is selected.
            node.SelectedImageKey = node.ImageKey;
            return node;
        }

        /// <summary>
        /// 判断当前 WBS 节点子树中是否存在满足筛选条件的节点。
        /// 用于“只显示匹配节点或其子树”时避免把无关 BOQ 分部一并带出来。
        /// </summary>
        private bool HasMatchedNodeInSubTree(
            WbsNodeModel wbs,
            System.Collections.Generic.HashSet<string> filterCodes,
            Dictionary<WbsNodeModel, bool> cache
        )
        {
            // A null node counts as non-matching and is not cached.
            if (wbs == null)
            {
                return false;
            }

            bool cachedValue;
            // Results are memoized per node object, so the repeated calls LoadWbsTreeNode makes at
            // each level reuse the answers for nodes already visited.
            if (cache.TryGetValue(wbs, out cachedValue))
            {
                return cachedValue;
            }

            var isMatched = filterCodes.Contains(wbs.Code);

            // Children are searched only until the first match; siblings after it are neither
            // visited nor cached by this call.
            if (!isMatched && wbs.Children?.Count > 0)
            {
                foreach (var childWbs in wbs.Children)
                {
                    if (HasMatchedNodeInSubTree(childWbs, filterCodes, cache))
                    {
                        isMatched = true;
                        break;
                    }
                }
            }

            cache[wbs] = isMatched;
            return isMatched;
        }

        /// <summary>
        /// Adds wbs under nodeCollection and recurses into its children; top-level nodes are level
        /// 1. When filtering, a node is kept if it matches, has a matching descendant, or sits
        /// under a matched node (forceShowAllChildren); otherwise it and its whole subtree are
        /// skipped. Example: filter {"B"} on A→B→C and A→D keeps A (matching descendant), B (match)
        /// and C (under B), and drops D.
        /// </summary>
        private void LoadWbsTreeNode(
            TreeNodeCollection nodeCollection,
            WbsNodeModel wbs,
            int level,
            bool shouldFilter,
            System.Collections.Generic.HashSet<string> filterCodes,
            Dictionary<WbsNodeModel, bool> matchCache,
            bool forceShowAllChildren
        )
        {
            var isMatchedNode = shouldFilter && filterCodes.Contains(wbs.Code);
            // With no filter, every node counts as having a match, so nothing is pruned.
            var hasMatchedSubTree = !shouldFilter || HasMatchedNodeInSubTree(wbs, filterCodes, matchCache);

            // 如果当前节点及其子树都不匹配，则直接剪枝，不再往树里生成无意义分部节点。
            if (shouldFilter && !forceShowAllChildren && !isMatchedNode && !hasMatchedSubTree)
            {
                return;
            }

            // The node is created and added inside this.Invoke. The returned node's Nodes
            // collection becomes the parent collection for the children below.
            var node = this.Invoke(() =>
            {
                var tempNode = CreateWbsNode(wbs);
                nodeCollection.Add(tempNode);
                return tempNode;
            });

            /*
                * forceShowAllChildren 的含义：
                * - 当前节点本身是匹配节点；
                * - 或者其父链上已经有节点被标记为“整棵子树都要展开”；
                *
                * 一旦某个父节点命中在选择层级，它下面的所有子树都应保持完整展示，
                * 这里直接向下透传并继续放开剪枝限制。
                */
            var shouldShowAllChildren = forceShowAllChildren || isMatchedNode;
            if (wbs.Children?.Count > 0)
            {
                foreach (var model in wbs.Children)
                {
                    LoadWbsTreeNode(node.Nodes, model, level + 1, shouldFilter, filterCodes, matchCache, shouldShowAllChildren);
                }
            }

            // Expansion happens after all children are added. With _defaultExpandLevel 2, for
            // instance, nodes on levels 1 and 2 are expanded and deeper ones stay collapsed.
            if (_defaultExpandLevel >= level)
            {
                this.Invoke(() =>
                {
                    node.Expand();
                });
            }
        }

        /// <summary>
        /// Fills WbsTreeView from _wbs, optionally limited to the codes listed in
        /// _WbsUserProjectUserNodes.NodeIds and their subtrees.
        /// </summary>
        private void LoadWbsTree()
        {
            var filterCodes = new System.Collections.Generic.HashSet<string>();
            if (_WbsUserProjectUserNodes != null && !string.IsNullOrEmpty(_WbsUserProjectUserNodes.NodeIds))
            {
                // Splits on ASCII and full-width commas and semicolons and on line breaks, then
                // trims each part; "01, 02；03" gives {"01","02","03"}. The HashSet drops
                // duplicates and compares codes case-sensitively.
                var codes = _WbsUserProjectUserNodes.NodeIds.Split(new[] { ',', '，', ';', '；', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var code in codes)
                {
                    var trimmedCode = code?.Trim();
                    if (!string.IsNullOrEmpty(trimmedCode))
                    {
                        filterCodes.Add(trimmedCode);
                    }
                }
            }

            // 是否存在“只展示某棵子树”的筛选条件。
            var shouldFilter = filterCodes.Count > 0;
            // One cache is shared by all top-level calls, so no node's match result is computed
            // twice during this load.
            var matchCache = new Dictionary<WbsNodeModel, bool>();

            /*
                * shouldFilter 的顶层遍历策略：
                * - 如果当前顶层节点自身匹配，则整棵子树展示；
                * - 如果当前顶层节点不匹配但其子树命中，则只展示父链和命中分支；
                * - 这样既可以保留父子结构，又不会把无关 BOQ 分部整支挂上来。
                */
            foreach (var wbs in _wbs)
            {
                // Top-level nodes start at level 1 and are never forced, so the pruning rule
                // applies to them as well.
                LoadWbsTreeNode(WbsTreeView.Nodes, wbs, 1, shouldFilter, filterCodes, matchCache, false);
            }
        }
    }
}
