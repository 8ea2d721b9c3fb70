/*
 * Fills a summary sheet from data supplied by one of two command types, and both handlers follow
 * the same page pipeline. Each Handle reads the row areas and link positions from the template
 * sheet. It checks that every optional row area has as many cells as the numbering area, deletes
 * every sheet except the first, and blanks the template cells. It then copies the template once
 * per page needed and writes one list item per row. Last, it writes the same page-wide values,
 * such as counts and the average pass rate, to every page. The height of the numbering area is the
 * page size, so integer division and remainder place each item on a page and row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Exceptions;
using SyroRex.Utils;
using BraroRia.Commands;
using BraroRia.Commands.Collects;
using BraroRia.Models;
using BraroRia.Utils;

namespace BraroRia.Handlers
{
    /// <summary>
    /// Handler for both summary kinds. It keeps no fields, so all state lives in the locals of each
    /// Handle call and in the cell object carried by the command.
    /// </summary>
    public class CollectHandlers : ICommandHandler<BuZiCollectCommand>, ICommandHandler<XiangCollectCommand>
    {
        /// <summary>
        /// Collects the cells that should receive one page-wide value. The cell found by the named
        /// cell variable comes first, when a name is given and found, followed by every position
        /// registered under the link code. The two sources are joined without removing duplicates,
        /// so a cell reached both ways is written twice with the same text. The result is never
        /// null but may be empty.
        /// </summary>
        private List<CellPosition> GetLinkPositions(AxCell cell, string linkCode, string cellVarName)
        {
            var positions = new List<CellPosition>();
            if (!string.IsNullOrEmpty(cellVarName))
            {
                // A null here means the variable is not defined on the sheet, and it is skipped.
                var p = NortaNia.CellUtils.GetCellPositionByCellVar(cell, cellVarName);
                if (p != null)
                {
                    positions.Add(p);
                }
            }
            var positions2 = Links.LinkUtils.GetLinkPositions(cell, linkCode);
            // The null-conditional makes a null list compare as false, so null and empty are
            // handled alike.
            if (positions2?.Count > 0)
            {
                positions.AddRange(positions2);
            }
            return positions;
        }

        public void Handle(BuZiCollectCommand command)
        {
            // The cell object is changed in place: all sheets, labels and values below are written
            // through it.
            var cell = command.Cell;
            // Maps the per-row digit count to a format string. Only 0 to 3 get decimals and any
            // other value falls back to "0". Math.Round below uses the same count, so 5 digits
            // rounds to 5 places but still prints a whole number. A count outside 0 to 15 makes
            // Math.Round throw ArgumentOutOfRangeException.
            string decimalPointFormat = "0";
            if (command.DecimalPoint == 0)
                decimalPointFormat = "0";
            else if (command.DecimalPoint == 1)
                decimalPointFormat = "0.0";
            else if (command.DecimalPoint == 2)
                decimalPointFormat = "0.00";
            else if (command.DecimalPoint == 3)
                decimalPointFormat = "0.000";
            else
                decimalPointFormat = "0";

            // The same mapping for the average pass rate written at the end, driven by its own
            // setting so the average can show a different precision from the rows.
            string passRateDecimalDigitsFormat = "0";
            if (command.PassRateDecimalDigits == 0)
                passRateDecimalDigitsFormat = "0";
            else if (command.PassRateDecimalDigits == 1)
                passRateDecimalDigitsFormat = "0.0";
            else if (command.PassRateDecimalDigits == 2)
                passRateDecimalDigitsFormat = "0.00";
            else if (command.PassRateDecimalDigits == 3)
                passRateDecimalDigitsFormat = "0.000";
            else
                passRateDecimalDigitsFormat = "0";

            // Each area variable resolves to a list of positions on the template sheet. An area
            // the template does not define gives an empty list, which later means that column is
            // left out rather than an error.
            var xhCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.BuZiCollectionVars.AREAVAR_XH));
            var ziCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.BuZiCollectionVars.AREAVAR_ZI));
            var xiangCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.BuZiCollectionVars.AREAVAR_XIANG));
            var jianAmountCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.BuZiCollectionVars.AREAVAR_JIAN_AMOUNT));
            var xiangAmountCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.BuZiCollectionVars.AREAVAR_XIANG_AMOUNT));
            var checkResultCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.BuZiCollectionVars.AREAVAR_CHECK_RESULT));
            var passRateCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, "合格率[]"));
            var passRateWithoutPercentCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, "合格率不带百分号[]"));
            // Targets for page-wide values, each found both by link code and by a named cell
            // variable through GetLinkPositions.
            var xiangAmountLink = GetLinkPositions(cell, "e6020502", "分项工程数量[]");
            var ziAmountLink = GetLinkPositions(cell, "e6020501", "子分部工程数量[]");
            var avgPassRateLink = GetLinkPositions(cell, "e6030709", "汇总表平均合格率[]");
            var avgPassRateWithoutPercentLink = GetLinkPositions(cell, "e6030710", "汇总表平均合格率不带百分号[]");
            // An empty name means this value is found only through its link code.
            var jianAmountLink = GetLinkPositions(cell, "e6020503", string.Empty);

            // With no numbering area there is no page layout, so the handler returns before any
            // sheet is touched.
            if (xhCp.Count == 0)
            {
                return;
            }

            // The number of numbering cells is the page size. With 10 cells, items 0 to 9 go on
            // the first page, 10 to 19 on the second, and so on.
            int preCpCount = xhCp.Count;
            // Index of the template sheet. Every page is a copy of it, and page n lands on sheet +
            // n.
            int sheet = 0;
            if (xhCp.Count == 0)
            {
                throw new BizException("统计页未设置“序号[]”区域");
            }

            // At least one name column must exist, otherwise the rows would hold nothing but
            // numbers.
            if (ziCp.Count == 0 && xiangCp.Count == 0)
            {
                throw new BizException("统计页必须设置“子分部工程名称[]”或“分项工程名称[]”");
            }

            // Each optional column is either absent or exactly as tall as the numbering column,
            // because every list is indexed by the same positionIndex.
            if (ziCp.Count != 0)
            {
                if (ziCp.Count != preCpCount)
                {
                    throw new BizException("统计页“子分部工程名称[]”区域设定错误");
                }
            }
            if (xiangCp.Count != 0)
            {
                if (xiangCp.Count != preCpCount)
                {
                    throw new BizException("统计页“分项工程名称[]”区域设定错误");
                }
            }
            if (jianAmountCp.Count != 0)
            {
                if (jianAmountCp.Count != preCpCount)
                {
                    throw new BizException("统计页“检验批数量[]”区域设定错误");
                }
            }
            if (xiangAmountCp.Count != 0)
            {
                if (xiangAmountCp.Count != preCpCount)
                {
                    throw new BizException("统计页“分项工程数量[]”区域设定错误");
                }
            }
            if (checkResultCp.Count != 0)
            {
                if (checkResultCp.Count != preCpCount)
                {
                    throw new BizException("统计页“施工单位检查评定结果[]”区域设定错误");
                }
            }
            if (passRateCp.Count != 0)
            {
                if (passRateCp.Count != preCpCount)
                {
                    throw new BizException("统计页“合格率[]”区域设定错误");
                }
            }
            if (passRateWithoutPercentCp.Count != 0)
            {
                if (passRateWithoutPercentCp.Count != preCpCount)
                {
                    throw new BizException("统计页“合格率不带百分号[]”区域设定错误");
                }
            }

            // Assigned in both branches below, then used to bound every link-writing loop.
            int sheetCount;
            //删除所有的页
            while (true)
            {
                // Deletes the highest-index sheet until only the template is left. With 4 sheets
                // this removes sheets 3, 2 and 1, then stops when the count minus one reaches 0.
                // Deleting from the top keeps the lower indexes stable.
                int cellSheetCount = cell.GetTotalSheets() - 1;
                if (cellSheetCount >= sheet + 1)
                {
                    CommonUtils.DeleteSheet(cell, cellSheetCount);
                }
                else
                {
                    break;
                }
            }
            //清空数据
            var parts = new string[] {
                CellVars.BuZiCollectionVars.AREAVAR_CHECK_RESULT,
                CellVars.BuZiCollectionVars.AREAVAR_JIAN_AMOUNT,
                CellVars.BuZiCollectionVars.AREAVAR_XIANG_AMOUNT,
                CellVars.BuZiCollectionVars.AREAVAR_XIANG,
                CellVars.BuZiCollectionVars.AREAVAR_ZI,
                CellVars.BuZiCollectionVars.AREAVAR_XH,
                "合格率[]",
                "合格率不带百分号[]",
            };
            // Template cells are blanked before any page is copied. Every copy therefore starts
            // empty, and unused rows on the last page stay blank instead of showing data from an
            // earlier run.
            foreach (var part in parts)
            {
                var checkCellPositions = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, part));
                foreach (var cp in checkCellPositions)
                {
                    NortaNia.CellUtils.SetCellString(cell, cp, string.Empty);
                }
            }
            //清空链变量
            foreach (var part in new string[] {
                "分项工程数量[]",
                "子分部工程数量[]",
            })
            {
                // These link values are cleared through their cell variables. Positions found only
                // by link code are overwritten later, and only on the pages that get written.
                NortaNia.CellUtils.SetCellStringByCellVar(cell, part, string.Empty);
            }

            // Running sums for the average pass rate. Only items that have a rate are counted, so
            // a missing rate changes neither the total nor the divisor.
            double totalPassRatePercent = 0;
            int totalPassRateCount = 0;
            // Total of the per-row amounts. It grows only while a jianAmountCp area exists, so
            // without that area the page-wide count written at the end is 0.
            int allJianAmount = 0;
            // When the template has the per-item name column, rows list those items. Otherwise
            // rows list the sub-divisions from GetZiListFunc.
            if (xiangCp.Count > 0)
            {
                var xiangList = command.GetXiangListFunc();
                // Ceiling division: 25 items with a page size of 10 gives (25 + 9) / 10 = 3 pages.
                // An empty list gives 0, so the link loops at the end write to no sheet.
                sheetCount = (xiangList.Count + preCpCount - 1) / preCpCount;
                //复制页
                cell.SetSheetLabel(sheet, "第1页");
                if (sheetCount > 1)
                {
                    for (int i = 1; i < sheetCount; i++)
                    {
                        // Copies always come from the cleared template. They must be made after
                        // clearing and before any row is written.
                        CommonUtils.CopySheet(cell, sheet, sheet + i);
                        cell.SetSheetLabel(sheet + i, $"第{i + 1}页");
                    }
                }
                for (int i = 0; i < xiangList.Count; i++)
                {
                    var xiang = xiangList[i];
                    // Item 23 with a page size of 10 lands on page 2 at row 3, which is sheet
                    // sheet + 2.
                    int pageIndex = i / preCpCount;//当前的页码下标
                    int positionIndex = i % preCpCount;//当前页对应的的数量下标
                    int actualSheet = sheet + pageIndex;
                    // Always true here, because the early return leaves only a non-empty numbering
                    // area.
                    if (xhCp.Count > 0)
                    {
                        var cp = xhCp[positionIndex];
                        // The position object in the list is reused for every page, so its Sheet
                        // is retargeted before each write. After the loop it holds the last sheet
                        // used.
                        cp.Sheet = actualSheet;
                        // Numbering is one-based across all pages and does not restart on each
                        // page.
                        NortaNia.CellUtils.SetCellString(cell, cp, (i + 1).ToString());
                    }
                    if (ziCp.Count > 0)
                    {
                        var cp = ziCp[positionIndex];
                        cp.Sheet = actualSheet;
                        NortaNia.CellUtils.SetCellString(cell, cp, xiang.GetZiFbfxNameFunc());
                    }
                    if (xiangCp.Count > 0)
                    {
                        var cp = xiangCp[positionIndex];
                        cp.Sheet = actualSheet;
                        NortaNia.CellUtils.SetCellString(cell, cp, xiang.GetFbfxNameFunc());
                    }
                    if (jianAmountCp.Count > 0)
                    {
                        var cp = jianAmountCp[positionIndex];
                        cp.Sheet = actualSheet;
                        // The amount is read once and used for both the cell and the running
                        // total.
                        var jianAmount = xiang.GetJianAmountFunc();
                        allJianAmount += jianAmount;
                        NortaNia.CellUtils.SetCellString(cell, cp, jianAmount.ToString());
                    }
                    if (checkResultCp.Count > 0)
                    {
                        var cp = checkResultCp[positionIndex];
                        cp.Sheet = actualSheet;
                        NortaNia.CellUtils.SetCellString(cell, cp, xiang.CheckResult);
                    }
                    // Both pass-rate columns share one rate per row, and each is written only when
                    // its area exists.
                    if (passRateCp.Count > 0 || passRateWithoutPercentCp.Count > 0)
                    {
                        CellPosition passRateCp2 = null;
                        if (passRateCp.Count > 0)
                        {
                            passRateCp2 = passRateCp[positionIndex];
                            passRateCp2.Sheet = actualSheet;
                        }
                        CellPosition passRateWithoutPercentCp2 = null;
                        if (passRateWithoutPercentCp.Count > 0)
                        {
                            passRateWithoutPercentCp2 = passRateWithoutPercentCp[positionIndex];
                            passRateWithoutPercentCp2.Sheet = actualSheet;
                        }

                        // A missing rate blanks the cells and is left out of the average.
                        double? passRate = xiang.GetPassRateFunc();
                        if (passRate.HasValue)
                        {
                            totalPassRatePercent += passRate.Value;
                            totalPassRateCount++;

                            if (passRateCp2 != null)
                            {
                                // Rounds with the per-row digit count: 87.456 with 2 digits
                                // becomes 87.46, written as 87.46% here and 87.46 in the plain
                                // column. Math.Round rounds halves to even by default.
                                NortaNia.CellUtils.SetCellString(cell, passRateCp2, Math.Round(passRate.Value, command.DecimalPoint).ToString(decimalPointFormat) + "%");
                            }
                            if (passRateWithoutPercentCp2 != null)
                            {
                                NortaNia.CellUtils.SetCellString(cell, passRateWithoutPercentCp2, Math.Round(passRate.Value, command.DecimalPoint).ToString(decimalPointFormat));
                            }
                        }
                        else
                        {
                            if (passRateCp2 != null)
                            {
                                NortaNia.CellUtils.SetCellString(cell, passRateCp2, string.Empty);
                            }
                            if (passRateWithoutPercentCp2 != null)
                            {
                                NortaNia.CellUtils.SetCellString(cell, passRateWithoutPercentCp2, string.Empty);
                            }
                        }
                    }
                }
            }
            else
            {
                var ziList = command.GetZiListFunc();
                // Page count uses only the sub-divisions written below, leaving out skipped entries.
                sheetCount = (ziList.Count(z => z.GetJianAmountFunc() > 0) + preCpCount - 1) / preCpCount;
                //复制页
                cell.SetSheetLabel(sheet, "第1页");
                if (sheetCount > 1)
                {
                    for (int i = 1; i < sheetCount; i++)
                    {
                        CommonUtils.CopySheet(cell, sheet, sheet + i);
                        // The copy at sheet + i gets label number i + 1, so the first copy is page
                        // 2.
                        cell.SetSheetLabel(sheet + i, $"第{i + 1}页");
                    }
                }
                // Counts only the rows actually written, so numbering and page placement stay
                // contiguous when entries are skipped. With amounts 3, 0, 5, the third entry
                // becomes row number 2 at position 1.
                int jianAmountIndex = 0;
                for (int i = 0; i < ziList.Count; i++)
                {
                    var zi = ziList[i];
                    int jianAmount = zi.GetJianAmountFunc();
                    // A skipped entry adds no row and contributes neither its amount nor its pass
                    // rate to the totals.
                    if (jianAmount <= 0)
                    {
                        continue;
                    }
                    int pageIndex = jianAmountIndex / preCpCount;//当前的页码下标
                    int positionIndex = jianAmountIndex % preCpCount;//当前页对应的的数量下标
                    int actualSheet = sheet + pageIndex;
                    if (xhCp.Count > 0)
                    {
                        var cp = xhCp[positionIndex];
                        cp.Sheet = actualSheet;
                        // Uses the written-row counter rather than i, so skipped entries leave no
                        // gaps in the numbers.
                        NortaNia.CellUtils.SetCellString(cell, cp, (jianAmountIndex + 1).ToString());
                    }
                    if (ziCp.Count > 0)
                    {
                        var cp = ziCp[positionIndex];
                        cp.Sheet = actualSheet;
                        NortaNia.CellUtils.SetCellString(cell, cp, zi.GetFbfxNameFunc());
                    }
                    if (jianAmountCp.Count > 0)
                    {
                        var cp = jianAmountCp[positionIndex];
                        cp.Sheet = actualSheet;
                        // Reads the amount again; it is already known to be positive here.
                        var jianAmount2 = zi.GetJianAmountFunc();
                        allJianAmount += jianAmount2;
                        NortaNia.CellUtils.SetCellString(cell, cp, jianAmount2.ToString());
                    }
                    if (xiangAmountCp.Count > 0)
                    {
                        var cp = xiangAmountCp[positionIndex];
                        cp.Sheet = actualSheet;
                        // The null-conditional passes null through when the entry has no count.
                        NortaNia.CellUtils.SetCellString(cell, cp, (zi.GetXiangAmountFunc())?.ToString());
                    }
                    if (checkResultCp.Count > 0)
                    {
                        var cp = checkResultCp[positionIndex];
                        cp.Sheet = actualSheet;
                        NortaNia.CellUtils.SetCellString(cell, cp, zi.CheckResult);
                    }
                    if (passRateCp.Count > 0 || passRateWithoutPercentCp.Count > 0)
                    {
                        CellPosition passRateCp2 = null;
                        if (passRateCp.Count > 0)
                        {
                            passRateCp2 = passRateCp[positionIndex];
                            passRateCp2.Sheet = actualSheet;
                        }
                        CellPosition passRateWithoutPercentCp2 = null;
                        if (passRateWithoutPercentCp.Count > 0)
                        {
                            passRateWithoutPercentCp2 = passRateWithoutPercentCp[positionIndex];
                            passRateWithoutPercentCp2.Sheet = actualSheet;
                        }

                        double? passRate = zi.GetPassRateFunc();
                        if (passRate.HasValue)
                        {
                            totalPassRatePercent += passRate.Value;
                            totalPassRateCount++;
                            if (passRateCp2 != null)
                            {
                                NortaNia.CellUtils.SetCellString(cell, passRateCp2, Math.Round(passRate.Value, command.DecimalPoint).ToString(decimalPointFormat) + "%");
                            }
                            if (passRateWithoutPercentCp2 != null)
                            {
                                NortaNia.CellUtils.SetCellString(cell, passRateWithoutPercentCp2, Math.Round(passRate.Value, command.DecimalPoint).ToString(decimalPointFormat));
                            }
                        }
                        else
                        {
                            if (passRateCp2 != null)
                            {
                                NortaNia.CellUtils.SetCellString(cell, passRateCp2, string.Empty);
                            }
                            if (passRateWithoutPercentCp2 != null)
                            {
                                NortaNia.CellUtils.SetCellString(cell, passRateWithoutPercentCp2, string.Empty);
                            }
                        }
                    }

                    // Advanced only after a row is written, because the continue above bypasses
                    // it.
                    jianAmountIndex++;
                }
            }

            //设置链变量值
            if (xiangAmountLink?.Count > 0)
            {
                // One value for all pages, written to the same row and column on each created
                // sheet.
                var link = command.GetXiangAmountFunc().ToString();
                // Covers exactly the created sheets: the template plus sheetCount - 1 copies.
                for (int i = sheet; i < sheetCount + sheet; i++)
                {
                    foreach (var cp in xiangAmountLink)
                    {
                        // A new position is built for each sheet, so the link lists keep their
                        // template coordinates.
                        NortaNia.CellUtils.SetCellString(cell, new CellPosition
                        {
                            Sheet = i,
                            Row = cp.Row,
                            Col = cp.Col
                        }, link);
                    }
                }
            }
            if (ziAmountLink?.Count > 0)
            {
                int ziAmount = command.GetZiAmountFunc();
                // A count of zero or less is shown as "/" instead of a number.
                var link = ziAmount > 0 ? ziAmount.ToString() : "/";
                for (int i = sheet; i < sheetCount + sheet; i++)
                {
                    foreach (var cp in ziAmountLink)
                    {
                        NortaNia.CellUtils.SetCellString(cell, new CellPosition
                        {
                            Sheet = i,
                            Row = cp.Row,
                            Col = cp.Col
                        }, link);
                    }
                }
            }
            //设置平均合格率
            if (avgPassRateLink?.Count > 0 || avgPassRateWithoutPercentLink?.Count > 0)
            {
                // Mean of the rates that were present, rounded to the average digit count. Rates
                // 90 and 85 with one missing give 175 / 2 = 87.5, which rounds half to even to 88
                // with 0 digits. With no rates the text is empty.
                string avgPassRateText = totalPassRateCount > 0 ? Math.Round(totalPassRatePercent / totalPassRateCount, command.PassRateDecimalDigits).ToString(passRateDecimalDigitsFormat) : string.Empty;

                for (int i = sheet; i < sheetCount + sheet; i++)
                {
                    if (avgPassRateLink?.Count > 0)
                    {
                        foreach (var cp in avgPassRateLink)
                        {
                            // With an empty average, these cells receive only the percent sign.
                            NortaNia.CellUtils.SetCellString(cell, new CellPosition
                            {
                                Sheet = i,
                                Row = cp.Row,
                                Col = cp.Col
                            }, $"{avgPassRateText}%");
                        }
                    }

                    if (avgPassRateWithoutPercentLink?.Count > 0)
                    {
                        foreach (var cp in avgPassRateWithoutPercentLink)
                        {
                            NortaNia.CellUtils.SetCellString(cell, new CellPosition
                            {
                                Sheet = i,
                                Row = cp.Row,
                                Col = cp.Col
                            }, $"{avgPassRateText}");
                        }
                    }
                }
            }
            //设置检验批数量
            if (jianAmountLink.Count > 0)
            {
                // Written even when the total is 0, on every page.
                string jianAmountText = allJianAmount.ToString();
                for (int i = sheet; i < sheetCount + sheet; i++)
                {
                    foreach (var cp in jianAmountLink)
                    {
                        NortaNia.CellUtils.SetCellString(cell, new CellPosition
                        {
                            Sheet = i,
                            Row = cp.Row,
                            Col = cp.Col
                        }, jianAmountText);
                    }
                }
            }
        }

        public void Handle(XiangCollectCommand command)
        {
            // Uses the same page pipeline, but each row is one item from GetJianListFunc, and
            // there are two possible numbering columns.
            var cell = command.Cell;
            // Same digit-to-format mapping and the same out-of-range behaviour as the other
            // handler.
            string decimalPointFormat = "0";
            if (command.DecimalPoint == 0)
                decimalPointFormat = "0";
            else if (command.DecimalPoint == 1)
                decimalPointFormat = "0.0";
            else if (command.DecimalPoint == 2)
                decimalPointFormat = "0.00";
            else if (command.DecimalPoint == 3)
                decimalPointFormat = "0.000";
            else
                decimalPointFormat = "0";

            string passRateDecimalDigitsFormat = "0";
            if (command.PassRateDecimalDigits == 0)
                passRateDecimalDigitsFormat = "0";
            else if (command.PassRateDecimalDigits == 1)
                passRateDecimalDigitsFormat = "0.0";
            else if (command.PassRateDecimalDigits == 2)
                passRateDecimalDigitsFormat = "0.00";
            else if (command.PassRateDecimalDigits == 3)
                passRateDecimalDigitsFormat = "0.000";
            else
                passRateDecimalDigitsFormat = "0";

            var xhCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.XiangCollectionVars.AREAVAR_XH));
            // A second numbering column. When present it sets the page size and is filled with a
            // composed code rather than a plain counter.
            var gdxhCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.XiangCollectionVars.AREAVAR_GUANGDONG_FANGJIAN_XH));
            var jypmcCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.XiangCollectionVars.AREAVAR_JYPMC));
            var jyprlCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.XiangCollectionVars.AREAVAR_JYPRL));
            var partCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.XiangCollectionVars.AREAVAR_PART));
            var checkResult1Cp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.XiangCollectionVars.AREAVAR_CHECK_RESULT1));
            var checkResult2Cp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, CellVars.XiangCollectionVars.AREAVAR_CHECK_RESULT2));
            var passRateCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, "合格率[]"));
            var passRateWithoutPercentCp = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, "合格率不带百分号[]"));
            // Page-wide targets, each found by link code and by cell variable through
            // GetLinkPositions.
            var fbCode = GetLinkPositions(cell, "e6020601", "分部(子分部)工程名称[]");
            var cap = GetLinkPositions(cell, "e6020602", "分项工程工程量[]");
            var jianAmountLink = GetLinkPositions(cell, "e6020603", "检验批数量[]");
            var xh = GetLinkPositions(cell, "e6020604", "编号[]");
            var xh2 = GetLinkPositions(cell, "e6020605", "编号二[]");
            var avgPassRateLink = GetLinkPositions(cell, "e6030809", "汇总表平均合格率[]");
            var avgPassRateWithoutPercentLink = GetLinkPositions(cell, "e6030810", "汇总表平均合格率不带百分号[]");

            // With neither numbering area there is no page layout, so nothing is changed.
            if (xhCp.Count == 0 && gdxhCp.Count == 0)
            {
                return;
            }

            // The page size comes from gdxhCp when that area exists, otherwise from xhCp. The
            // columns below are checked against whichever one was chosen.
            int preCpCount = xhCp.Count;
            if (gdxhCp.Count > 0)
            {
                preCpCount = gdxhCp.Count;
            }
            int sheet = 0;
            if (xhCp.Count == 0 && gdxhCp.Count == 0)
            {
                throw new BizException("统计页未设置“序号[]”或“ 广东房建序号[]”区域");
            }

            // Optional columns must be absent or exactly page-size tall, since all of them are
            // indexed by the same positionIndex.
            if (jypmcCp.Count != 0)
            {
                if (jypmcCp.Count != preCpCount)
                {
                    throw new BizException("统计页“检验批名称[]”区域设定错误");
                }
            }
            if (jyprlCp.Count != 0)
            {
                if (jyprlCp.Count != preCpCount)
                {
                    throw new BizException("统计页“检验批容量[]”区域设定错误");
                }
            }
            if (partCp.Count != 0)
            {
                if (partCp.Count != preCpCount)
                {
                    throw new BizException("统计页“部位/区段[]”区域设定错误");
                }
            }
            if (checkResult1Cp.Count != 0)
            {
                if (checkResult1Cp.Count != preCpCount)
                {
                    throw new BizException("统计页“施工单位检查评定结果[]”区域设定错误");
                }
            }
            if (checkResult2Cp.Count != 0)
            {
                if (checkResult2Cp.Count != preCpCount)
                {
                    throw new BizException("统计页“施工单位检查结果[]”区域设定错误");
                }
            }
            if (passRateCp.Count != 0)
            {
                if (passRateCp.Count != preCpCount)
                {
                    throw new BizException("统计页“合格率[]”区域设定错误");
                }
            }
            if (passRateWithoutPercentCp.Count != 0)
            {
                if (passRateWithoutPercentCp.Count != preCpCount)
                {
                    throw new BizException("统计页“合格率不带百分号[]”区域设定错误");
                }
            }
            // The item list is fetched before any sheet is deleted or cleared, so an exception
            // from this call leaves the sheets as they were.
            var jianList = command.GetJianListFunc();
            //删除所有的页
            while (true)
            {
                // Deletes from the highest index down until only the template sheet is left.
                int cellSheetCount = cell.GetTotalSheets() - 1;
                if (cellSheetCount >= sheet + 1)
                {
                    CommonUtils.DeleteSheet(cell, cellSheetCount);
                }
                else
                {
                    break;
                }
            }
            //清空数据
            var parts = new string[] {
                CellVars.XiangCollectionVars.AREAVAR_CHECK_RESULT1,
                CellVars.XiangCollectionVars.AREAVAR_CHECK_RESULT2,
                CellVars.XiangCollectionVars.AREAVAR_JYPMC,
                CellVars.XiangCollectionVars.AREAVAR_JYPRL,
                CellVars.XiangCollectionVars.AREAVAR_PART,
                CellVars.XiangCollectionVars.AREAVAR_XH,
                CellVars.XiangCollectionVars.AREAVAR_GUANGDONG_FANGJIAN_XH,
                "合格率[]",
                "合格率不带百分号[]",
            };
            // Blanks every row column on the template before it is copied, so unused rows on the
            // last page stay empty.
            foreach (var part in parts)
            {
                var checkCellPositions = NortaNia.CellUtils.GetCellPositions(cell, NortaNia.CellUtils.GetAreaVarArea(cell, part));
                foreach (var cp in checkCellPositions)
                {
                    NortaNia.CellUtils.SetCellString(cell, cp, string.Empty);
                }
            }
            //清空链变量
            foreach (var part in new string[] {
                "分部(子分部)工程名称[]",
                "检验批数量[]",
                "分项工程工程量[]",
            })
            {
                // Clears the link values reached through these cell variables; the page loops
                // below write them again.
                NortaNia.CellUtils.SetCellStringByCellVar(cell, part, string.Empty);
            }

            // Ceiling division of items by page size: 21 items with 20 rows per page gives (21 +
            // 19) / 20 = 2 pages. An empty list gives 0, so the link loops write nothing.
            int sheetCount = (jianList.Count + preCpCount - 1) / preCpCount;
            //复制页
            cell.SetSheetLabel(sheet, "第1页");
            if (sheetCount > 1)
            {
                for (int i = 1; i < sheetCount; i++)
                {
                    // Each page is a copy of the cleared template, labeled one-based, so the copy
                    // at sheet + 1 is labeled as page 2.
                    CommonUtils.CopySheet(cell, sheet, sheet + i);
                    cell.SetSheetLabel(sheet + i, $"第{i + 1}页");
                }
            }
            //判断检验批是否分属多个分项
            var hasFb = CollectionUtils.GroupBy(jianList, m => m.GetFbfxNameFunc()).Count > 1;
            double totalPassRatePercent = 0;
            int totalPassRateCount = 0;
            for (int i = 0; i < jianList.Count; i++)
            {
                var jian = jianList[i];
                // Item 45 with a page size of 20 goes to page 2, row 5.
                int pageIndex = i / preCpCount;//当前的页码下标
                int positionIndex = i % preCpCount;//当前页对应的的数量下标
                int actualSheet = sheet + pageIndex;
                // The plain numbering column gets the one-based counter across all pages.
                if (xhCp.Count > 0)
                {
                    var cp = xhCp[positionIndex];
                    // Reuses the list's position object and moves it to the current page before
                    // writing.
                    cp.Sheet = actualSheet;
                    NortaNia.CellUtils.SetCellString(cell, cp, (i + 1).ToString());
                }
                if (gdxhCp.Count > 0)
                {
                    var cp = gdxhCp[positionIndex];
                    cp.Sheet = actualSheet;
                    NortaNia.CellUtils.SetCellString(cell, cp, (i + 1).ToString());
                    // This write replaces the value just written. The new code is the item's
                    // number followed by its serial padded to three digits: number "0102" with
                    // serial 7 gives "0102007". Serials longer than three digits keep all their
                    // digits.
                    NortaNia.CellUtils.SetCellString(cell, cp, jian.GetFbfxNumberFunc() + jian.SerialNumber.ToString().PadLeft(3, '0'));
                }
                if (jypmcCp.Count > 0)
                {
                    var cp = jypmcCp[positionIndex];
                    cp.Sheet = actualSheet;
                    NortaNia.CellUtils.SetCellString(cell, cp, jian.GetFbfxNameFunc());
                }
                if (jyprlCp.Count > 0)
                {
                    var cp = jyprlCp[positionIndex];
                    cp.Sheet = actualSheet;
                    NortaNia.CellUtils.SetCellString(cell, cp, jian.GetCapacityFunc());
                }
                if (partCp.Count > 0)
                {
                    var cp = partCp[positionIndex];
                    cp.Sheet = actualSheet;
                    string text;
                    // Null-conditional invoke: when no part delegate is set, tmp is null.
                    string tmp = jian.GetPartNameFunc?.Invoke();
                    // The name is appended in parentheses only when there is no separate name
                    // column and the items span several names. For example, part "A" with name "B"
                    // becomes "A(B)".
                    if (jypmcCp.Count == 0 & hasFb)
                    {
                        text = tmp + "(" + jian.GetFbfxNameFunc() + ")";
                    }
                    else
                    {
                        text = tmp;
                    }
                    NortaNia.CellUtils.SetCellString(cell, cp, text);
                    // Turns on automatic font shrinking for each part cell written so long text
                    // fits. The call takes column, row, then sheet.
                    cell.SetCellFontAutoZoom(cp.Col, cp.Row, cp.Sheet, (int)CellZOOM.CELLZOOM_ENABLE);//设置部位区段自动缩小字体
                }
                if (checkResult1Cp.Count > 0)
                {
                    var cp = checkResult1Cp[positionIndex];
                    cp.Sheet = actualSheet;
                    // Both result columns receive the same text, so a template may use either one.
                    NortaNia.CellUtils.SetCellString(cell, cp, jian.CheckResult);
                }
                if (checkResult2Cp.Count > 0)
                {
                    var cp = checkResult2Cp[positionIndex];
                    cp.Sheet = actualSheet;
                    NortaNia.CellUtils.SetCellString(cell, cp, jian.CheckResult);
                }
                if (passRateCp.Count > 0 || passRateWithoutPercentCp.Count > 0)
                {
                    CellPosition passRateCp2 = null;
                    if (passRateCp.Count > 0)
                    {
                        passRateCp2 = passRateCp[positionIndex];
                        passRateCp2.Sheet = actualSheet;
                    }
                    CellPosition passRateWithoutPercentCp2 = null;
                    if (passRateWithoutPercentCp.Count > 0)
                    {
                        passRateWithoutPercentCp2 = passRateWithoutPercentCp[positionIndex];
                        passRateWithoutPercentCp2.Sheet = actualSheet;
                    }
                    // A missing rate blanks both cells and is left out of the average.
                    double? passRate = jian.GetPassRateFunc();
                    if (passRate.HasValue)
                    {
                        totalPassRatePercent += passRate.Value;
                        totalPassRateCount++;
                        if (passRateCp2 != null)
                        {
                            // Same rounding as the other handler: 92.345 with 1 digit gives 92.3,
                            // written as 92.3% and 92.3.
                            NortaNia.CellUtils.SetCellString(cell, passRateCp2, Math.Round(passRate.Value, command.DecimalPoint).ToString(decimalPointFormat) + "%");
                        }
                        if (passRateWithoutPercentCp2 != null)
                        {
                            NortaNia.CellUtils.SetCellString(cell, passRateWithoutPercentCp2, Math.Round(passRate.Value, command.DecimalPoint).ToString(decimalPointFormat));
                        }
                    }
                    else
                    {
                        if (passRateCp2 != null)
                        {
                            NortaNia.CellUtils.SetCellString(cell, passRateCp2, string.Empty);
                        }
                        if (passRateWithoutPercentCp2 != null)
                        {
                            NortaNia.CellUtils.SetCellString(cell, passRateWithoutPercentCp2, string.Empty);
                        }
                    }
                }
            }

            //验评分项链变量
            //设置分部(子分部)工程名称
            if (fbCode?.Count > 0)
            {
                // The same text from the command goes to every page.
                var fbCodeText = command.GetFbfxBuZiNameFunc();
                for (int i = sheet; i < sheetCount + sheet; i++)
                {
                    foreach (var cp in fbCode)
                    {
                        NortaNia.CellUtils.SetCellString(cell, new CellPosition
                        {
                            Sheet = i,
                            Col = cp.Col,
                            Row = cp.Row,
                        }, fbCodeText);
                    }
                }
            }
            //设置分项工程工程量
            if (cap.Count > 0)
            {
                // Sums the number that CommonUtils.TotalNumberInString extracts from each item's
                // capacity text. Items for which it returns null are skipped.
                double total = 0;
                //先算出所有分项工程工程量之和
                foreach (var jian in jianList)
                {
                    double? dOpt = CommonUtils.TotalNumberInString(jian.GetCapacityFunc());
                    if (dOpt.HasValue)
                    {
                        total += dOpt.Value;
                    }
                }
                // A total of zero or less is shown as "/". Otherwise the double uses default
                // formatting, so 12.5 plus 7.5 prints as 20.
                string capText = total > 0 ? total.ToString() : "/";
                for (int i = sheet; i < sheetCount + sheet; i++)
                {
                    foreach (var cp in cap)
                    {
                        NortaNia.CellUtils.SetCellString(cell, new CellPosition
                        {
                            Sheet = i,
                            Row = cp.Row,
                            Col = cp.Col
                        }, capText);
                    }
                }
            }
            //设置检验批数量
            if (jianAmountLink.Count > 0)
            {
                // Counts every item in the list, whichever columns exist.
                string amountText = jianList.Count.ToString();
                for (int i = sheet; i < sheetCount + sheet; i++)
                {
                    foreach (var cp in jianAmountLink)
                    {
                        NortaNia.CellUtils.SetCellString(cell, new CellPosition
                        {
                            Sheet = i,
                            Row = cp.Row,
                            Col = cp.Col
                        }, amountText);
                    }
                }
            }
            //设置序号
            if (xh?.Count > 0)
            {
                // Taken from the command rather than from any item, and written to every page.
                var fbfxNumber = command.GetFbfxNumberFunc();
                string text;
                // StringUtils.Left is asked for 8 characters when the code has 10 or more, and 6
                // otherwise, so a 9-character code takes the 6 branch. A null code makes Length
                // throw NullReferenceException.
                if (fbfxNumber.Length >= 10)
                {
                    //前8位
                    text = StringUtils.Left(fbfxNumber, 8);
                }
                else
                {
                    //前6位
                    text = StringUtils.Left(fbfxNumber, 6);
                }
                for (int i = sheet; i < sheetCount + sheet; i++)
                {
                    foreach (var cp in xh)
                    {
                        NortaNia.CellUtils.SetCellString(cell, new CellPosition
                        {
                            Sheet = i,
                            Row = cp.Row,
                            Col = cp.Col
                        }, text);
                    }
                }
            }
            //设置序号二
            if (xh2?.Count > 0)
            {
                var fbfxNumber = command.GetFbfxNumberFunc();
                // The second number carries the full code without shortening.
                string text = fbfxNumber;
                for (int i = sheet; i < sheetCount + sheet; i++)
                {
                    foreach (var cp in xh2)
                    {
                        NortaNia.CellUtils.SetCellString(cell, new CellPosition
                        {
                            Sheet = i,
                            Row = cp.Row,
                            Col = cp.Col
                        }, text);
                    }
                }
            }
            //设置平均合格率
            if (avgPassRateLink?.Count > 0 || avgPassRateWithoutPercentLink?.Count > 0)
            {
                // Mean of the rates that were present, rounded to the average digit count. Rates
                // 80, 90 and 95 give 265 / 3 = 88.333..., which prints as 88.33 with 2 digits. The
                // text is empty when no item had a rate.
                string avgPassRateText = totalPassRateCount > 0 ? Math.Round(totalPassRatePercent / totalPassRateCount, command.PassRateDecimalDigits).ToString(passRateDecimalDigitsFormat) : string.Empty;
                for (int i = sheet; i < sheetCount + sheet; i++)
                {
                    if (avgPassRateLink?.Count > 0)
                    {
                        foreach (var cp in avgPassRateLink)
                        {
                            NortaNia.CellUtils.SetCellString(cell, new CellPosition
                            {
                                Sheet = i,
                                Row = cp.Row,
                                Col = cp.Col
                            }, $"{avgPassRateText}%");
                        }
                    }

                    // The plain column gets the bare number, or nothing when no rate was found.
                    if (avgPassRateWithoutPercentLink?.Count > 0)
                    {
                        foreach (var cp in avgPassRateWithoutPercentLink)
                        {
                            NortaNia.CellUtils.SetCellString(cell, new CellPosition
                            {
                                Sheet = i,
                                Row = cp.Row,
                                Col = cp.Col
                            }, $"{avgPassRateText}");
                        }
                    }
                }
            }
        }
    }
}
