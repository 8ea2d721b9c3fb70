using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Utils;
using Newtonsoft.Json;
using BraroRia.Commands.GongLus;
using BraroRia.GongLus;
using BraroRia.GongLus.UserDatas;
using BraroRia.Links;
using BraroRia.Models;
using BraroRia.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;

namespace BraroRia.Handlers
{
    /// <summary>
    /// One instance can serve all five command types; apart from the lazily cached column-span
    /// list, every Handle call keeps its working state in locals and parameters.
    /// </summary>
    public class GongLuHandlers : ICommandHandler<ComputeProjectPointCommand>,
        ICommandHandler<BuildProjectValueCommand>,
        ICommandHandler<HandleBaoGaoDangCommand>,
        ICommandHandler<HandlePingDingBiaoCommand>,
        ICommandHandler<HandlePingDingBiaoTwoCommand>
    {
        /// <summary>
        /// Written to a BaoGaoDang project's design value cell and merged value area when its
        /// values move to the sub-pages; HandleNoValueCell also lists it among the texts that make
        /// it leave an existing value area unchanged.
        /// </summary>
        private const string BaoGaoDangMainPageSeeDetails = "见附表";
        /// <summary>
        /// Record text for PingDingBiao main pages: {0} receives the detected point count and {1}
        /// the passing count, so 20 points with 18 passing fills in 20 and 18; one branch passes a
        /// single space for {1} when no pass count is computed.
        /// </summary>
        private const string PingDingBiaoMainPageSeeDetailsTemplate = "实测{0}点，合格{1}点，数据详见附表。";
        private const string PassText = "合格";
        /// <summary>
        /// Placeholder written wherever a PingDingBiao or BaoGaoDang cell has nothing to show, such
        /// as an empty average, pass rate, record or value area.
        /// </summary>
        private const string NoText = "/";
        /// <summary>
        /// Looked up under a "data" folder beside the application base directory, the assembly and
        /// the current directory, in that order, by LoadPingDingBiaoTwoColSpanConfigs.
        /// </summary>
        private const string PingDingBiaoTwoColsConfigFileName = "colsconfig.json";
        /// <summary>
        /// Null until the first call to GetPingDingBiaoTwoColSpanConfigs; after that it holds
        /// either the file's list or the built-in defaults for the life of this handler instance.
        /// </summary>
        private List<PingDingBiaoTwoColSpanConfig> _pingDingBiaoTwoColSpanConfigs;
        /// <summary>
        /// One block of rows written on a PingDingBiaoTwo sub-page; after all projects are placed,
        /// blocks on the same sheet with equal Name, Guide and ItemNo whose rows touch are merged
        /// into one block in the info columns.
        /// </summary>
        private class RowEntry
        {
            public int Sheet { get; set; }
            public int StartRow { get; set; }
            public int EndRow { get; set; }
            public string Name { get; set; }
            public string Guide { get; set; }
            public string ItemNo { get; set; }
        }
        /// <summary>
        /// One cell's worth of text for the result grid; ColSpan is how many result columns it
        /// occupies, and OverProof adds the fail icon after the text is written.
        /// </summary>
        private class PingDingBiaoTwoWriteItem
        {
            public string Text { get; set; }

            public bool OverProof { get; set; }

            public int ColSpan { get; set; } = 1;
        }
        /// <summary>
        /// Totals read from free-text conclusions, added to the numeric point counts before the
        /// record text and pass rate are written.
        /// </summary>
        private class PingDingBiaoTextSummaryCount
        {
            public int DetectCount { get; set; }

            public int PassCount { get; set; }
        }
        /// <summary>
        /// Reads point counts out of free-text conclusions: each text adds the sum of its numbers
        /// in patterns like 检测(5)处 as detected and 合格(4)处 as passed, so "检测(5)处，合格(4)处" adds 5 and
        /// 4. A text without a parsable detect count counts as one point, and a missing pass count
        /// falls back to the detect count, then to 1.
        /// </summary>
        private static PingDingBiaoTextSummaryCount SumTextSummaryCounts(List<HandlePingDingBiaoTwoCommand.ValueCellTextModel> textModels)
        {
            var result = new PingDingBiaoTextSummaryCount();
            // A null or empty list gives zero detected and zero passed.
            if (!(textModels?.Count > 0))
            {
                return result;
            }

            foreach (var model in textModels)
            {
                if (model == null || string.IsNullOrEmpty(model.Value))
                {
                    continue;
                }

                var rawText = model.Value;
                var detectCount = 0;
                // Accepts ASCII or full-width parentheses, optional spaces around the number and
                // the units 处, mm or MM; every match in one text is added, so two 检测 clauses of 3
                // and 2 give 5.
                var detectMatches = Regex.Matches(rawText, @"检测[（(]\s*(\d+)\s*[）)](?:处|mm|MM)");
                foreach (Match match in detectMatches)
                {
                    if (match.Success && int.TryParse(match.Groups[1].Value, out var count))
                    {
                        detectCount += count;
                    }
                }

                // A text with no match still counts as one detected point, so a plain conclusion
                // such as 合格 adds 1.
                result.DetectCount += detectCount > 0 ? detectCount : 1;

                var passCount = 0;
                var passMatches = Regex.Matches(rawText, @"合格[（(]\s*(\d+)\s*[）)](?:处|mm|MM)");
                foreach (Match match in passMatches)
                {
                    if (match.Success && int.TryParse(match.Groups[1].Value, out var count))
                    {
                        passCount += count;
                    }
                }

                // Fallback chain: an explicit pass count wins, else every detected point is
                // treated as passing, else 1; e.g. "检测(6)处" alone adds 6 to both totals.
                result.PassCount += passCount > 0 ? passCount : detectCount > 0 ? detectCount : 1 ;

            }

            return result;
        }

        /// <summary>
        /// Removes the △ marker and outer spaces so that "△3 " and "3" compare as the same project
        /// No; null becomes an empty string.
        /// </summary>
        private static string NormalizePingDingProjectNo(string no)
        {
            return (no ?? string.Empty).Replace("△", string.Empty).Trim();
        }

        /// <summary>
        /// Collects the distinct non-empty Numbers of every project whose normalized No equals the
        /// normalized groupNo, in settings order; the PingDingBiaoTwo handler sums the text
        /// conclusions of these projects together.
        /// </summary>
        private static List<string> GetGroupedProjectNumbers(List<PingDingBiaoProject> projects, string groupNo)
        {
            var numbers = new List<string>();
            if (!(projects?.Count > 0))
            {
                return numbers;
            }

            foreach (var project in projects)
            {
                if (NormalizePingDingProjectNo(project.No) != NormalizePingDingProjectNo(groupNo))
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(project.Number) && !numbers.Contains(project.Number))
                {
                    numbers.Add(project.Number);
                }
            }

            return numbers;
        }

        /// <summary>
        /// Counts value cells of the projects listed in groupedNumbers; with nonNullOnly only cells
        /// holding a value count, otherwise every cell does. Null entries and projects without
        /// cells add nothing, and null or empty inputs give 0.
        /// </summary>
        private static int SumGroupedValueCellCount(List<HandlePingDingBiaoTwoCommand.ProjectValuesModel> projectValues, List<string> groupedNumbers,bool nonNullOnly)
        {
            var total = 0;
            if (!(projectValues?.Count > 0) || !(groupedNumbers?.Count > 0))
            {
                return total;
            }

            foreach (var projectValue in projectValues)
            {
                if (projectValue == null || !groupedNumbers.Contains(projectValue.Number))
                {
                    continue;
                }

                if (!(projectValue.ValueCells?.Count > 0))
                {
                    continue;
                }

                total += nonNullOnly ? projectValue.ValueCells.XFindAll(m => m.Value.HasValue).Count : projectValue.ValueCells.Count;
            }

            return total;
        }

        /// <summary>
        /// Counts, across the listed projects, cells that hold a value and are not OverProof; empty
        /// cells count neither as passing nor as failing.
        /// </summary>
        private static int SumGroupedPassCount(List<HandlePingDingBiaoTwoCommand.ProjectValuesModel> projectValues, List<string> groupedNumbers)
        {
            var total = 0;
            if (!(projectValues?.Count > 0) || !(groupedNumbers?.Count > 0))
            {
                return total;
            }

            foreach (var projectValue in projectValues)
            {
                if (projectValue == null || !groupedNumbers.Contains(projectValue.Number))
                {
                    continue;
                }

                if (!(projectValue.ValueCells?.Count > 0))
                {
                    continue;
                }

                total += projectValue.ValueCells.XFindAll(m => m.Value.HasValue && !m.OverProof).Count;
            }

            return total;
        }

        /// <summary>
        /// Strips spaces, carriage returns and line feeds so a keyword still matches when cell text
        /// is wrapped or spaced differently, e.g. "符合 设计\r\n要求" matches "符合设计要求".
        /// </summary>
        private string NormalizePingDingBiaoTwoText(string text)
        {
            return (text ?? string.Empty)
                .Replace(" ", string.Empty)
                .Replace("\r", string.Empty)
                .Replace("\n", string.Empty)
                .Trim();
        }

        /// <summary>
        /// Used when no config file yields a non-empty list: texts containing any phrase of the
        /// first group span 3 result columns and texts containing 超声 span 15, both later clamped to
        /// the page width.
        /// </summary>
        private List<PingDingBiaoTwoColSpanConfig> CreateDefaultPingDingBiaoTwoColSpanConfigs()
        {
            return new List<PingDingBiaoTwoColSpanConfig>
            {
                new PingDingBiaoTwoColSpanConfig
                {
                    Keywords = new List<string> { "满足设计要求", "符合设计要求", "三维检测报告", "符合设计及规范要求" },
                    ColSpan = 3
                },
                new PingDingBiaoTwoColSpanConfig
                {
                    Keywords = new List<string> { "超声" },
                    ColSpan = 15
                }
            };
        }

        /// <summary>
        /// Tries each candidate path in order and returns the first file that deserializes to a
        /// non-empty list; a missing file, an exception while reading or parsing, or an empty list
        /// moves on to the next path, and the built-in defaults are returned when none succeeds.
        /// </summary>
        private List<PingDingBiaoTwoColSpanConfig> LoadPingDingBiaoTwoColSpanConfigs()
        {
            var candidatePaths = new List<string>();
            candidatePaths.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", PingDingBiaoTwoColsConfigFileName));

            // The assembly folder is added as a candidate only when a directory can be derived
            // from the assembly's location.
            var assemblyPath = Path.GetDirectoryName(typeof(GongLuHandlers).Assembly.Location);
            if (!string.IsNullOrEmpty(assemblyPath))
            {
                candidatePaths.Add(Path.Combine(assemblyPath, "data", PingDingBiaoTwoColsConfigFileName));
            }

            candidatePaths.Add(Path.Combine(Directory.GetCurrentDirectory(), "data", PingDingBiaoTwoColsConfigFileName));

            foreach (var path in candidatePaths)
            {
                if (!File.Exists(path))
                {
                    continue;
                }

                try
                {
                    var json = File.ReadAllText(path);
                    var configs = JsonConvert.DeserializeObject<List<PingDingBiaoTwoColSpanConfig>>(json);
                    if (configs?.Count > 0)
                    {
                        return configs;
                    }
                }
                catch
                {
                }
            }

            return CreateDefaultPingDingBiaoTwoColSpanConfigs();
        }

        /// <summary>
        /// Loads the configuration at most once per handler instance; later calls return the cached
        /// list, so edits to the file are not seen by this instance.
        /// </summary>
        private List<PingDingBiaoTwoColSpanConfig> GetPingDingBiaoTwoColSpanConfigs()
        {
            if (_pingDingBiaoTwoColSpanConfigs == null)
            {
                _pingDingBiaoTwoColSpanConfigs = LoadPingDingBiaoTwoColSpanConfigs();
            }

            return _pingDingBiaoTwoColSpanConfigs;
        }

        /// <summary>
        /// Keeps a span between 1 and the page width, treating a width below 1 as 1: span 15 on a
        /// 10-column page becomes 10, and span 0 becomes 1.
        /// </summary>
        private int ClampPingDingBiaoTwoColSpan(int colSpan, int totalCols)
        {
            return Math.Min(Math.Max(colSpan, 1), Math.Max(totalCols, 1));
        }

        /// <summary>
        /// Returns the span of the first configuration, in list order, whose normalized keyword
        /// occurs in the normalized text, checking keywords in their listed order; text that
        /// matches nothing spans a single column.
        /// </summary>
        private int GetPingDingBiaoTwoColSpan(string text, int totalCols)
        {
            var normalizedText = NormalizePingDingBiaoTwoText(text);
            foreach (var config in GetPingDingBiaoTwoColSpanConfigs())
            {
                // Null entries and entries without keywords are skipped.
                if (!(config?.Keywords?.Count > 0))
                {
                    continue;
                }

                foreach (var keyword in config.Keywords)
                {
                    var normalizedKeyword = NormalizePingDingBiaoTwoText(keyword);
                    // Empty keywords are ignored because every string contains the empty string
                    // and would match any text.
                    if (!string.IsNullOrEmpty(normalizedKeyword) && normalizedText.Contains(normalizedKeyword))
                    {
                        return ClampPingDingBiaoTwoColSpan(config.ColSpan, totalCols);
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// Builds the flow of cells for one project: text conclusions first, each with its
        /// keyword-based span, then numeric values at span 1 carrying their OverProof flag. Text
        /// models with empty text and value cells without a value are dropped, and the list order
        /// is the order items are placed on the page.
        /// </summary>
        private List<PingDingBiaoTwoWriteItem> CreatePingDingBiaoTwoWriteItems(List<HandlePingDingBiaoTwoCommand.ValueCellTextModel> textValues, List<HandlePingDingBiaoTwoCommand.ValueCellModel> valueCells, int totalCols)
        {
            var items = new List<PingDingBiaoTwoWriteItem>();
            if (textValues != null)
            {
                foreach (var textModel in textValues)
                {
                    if (textModel == null || string.IsNullOrEmpty(textModel.Value))
                    {
                        continue;
                    }

                    items.Add(new PingDingBiaoTwoWriteItem
                    {
                        Text = textModel.Value,
                        ColSpan = GetPingDingBiaoTwoColSpan(textModel.Value, totalCols)
                    });
                }
            }

            if (valueCells != null)
            {
                foreach (var valueCell in valueCells)
                {
                    if (valueCell == null || !valueCell.Value.HasValue)
                    {
                        continue;
                    }

                    // Numeric values use the default double formatting, so no fixed number of
                    // decimals is applied on the sub-page.
                    items.Add(new PingDingBiaoTwoWriteItem
                    {
                        Text = valueCell.Value.Value.ToString(),
                        OverProof = valueCell.OverProof,
                        ColSpan = 1
                    });
                }
            }

            return items;
        }

        /// <summary>
        /// Dry run of the wrapping that WritePingDingBiaoTwoWriteItems performs, used to know how
        /// many rows an item run needs and where it stops. Returns the rows used and sets nextIndex
        /// to the first item that did not fit. With 10 columns, 5 free rows and spans 3,3,3,3,1,
        /// the first three fill columns 0–8, the fourth wraps to a new row and the last follows it,
        /// giving 2 rows and nextIndex 5.
        /// </summary>
        private int GetPingDingBiaoTwoRowsForPage(List<PingDingBiaoTwoWriteItem> items, int startIndex, int maxRows, int totalCols, out int nextIndex)
        {
            nextIndex = startIndex;
            // No items left, no free rows or no columns: zero rows, and nextIndex stays at
            // startIndex.
            if (!(items?.Count > 0) || startIndex >= items.Count || maxRows <= 0 || totalCols <= 0)
            {
                return 0;
            }

            var usedRows = 0;
            var col = 0;
            while (nextIndex < items.Count && usedRows < maxRows)
            {
                // Spans are clamped to the page width exactly as in the writer, so a wide item
                // never needs more than one row.
                var colSpan = Math.Min(Math.Max(items[nextIndex].ColSpan, 1), totalCols);
                // An item that does not fit the rest of a partly filled row closes that row; if
                // that used the last free row, the item is left for the next page.
                if (col > 0 && col + colSpan > totalCols)
                {
                    usedRows++;
                    col = 0;
                    if (usedRows >= maxRows)
                    {
                        break;
                    }
                }

                col += colSpan;
                nextIndex++;
                // A row filled exactly to the width closes immediately, so the next item starts at
                // column 0.
                if (col >= totalCols)
                {
                    usedRows++;
                    col = 0;
                }
            }

            // A partly filled last row counts as one more used row.
            return usedRows + (col > 0 ? 1 : 0);
        }

        /// <summary>
        /// After a row's items are written, walks that row in blocks of colSpan columns from
        /// startCol and merges every block whose cells are all empty. With 10 columns and span 3
        /// the blocks are columns 0–2, 3–5 and 6–8; column 9 is left alone because a full block no
        /// longer fits.
        /// </summary>
        private void MergePingDingBiaoTwoEmptyCellsByColSpan(AxCell cell, int sheet, int row, int startCol, int totalCols, int colSpan)
        {
            // A span of 1 has nothing to merge, and a width of 0 has no blocks.
            if (colSpan <= 1 || totalCols <= 0)
            {
                return;
            }

            for (var localCol = 0; localCol + colSpan <= totalCols; localCol += colSpan)
            {
                var allEmpty = true;
                for (var offset = 0; offset < colSpan; offset++)
                {
                    var cellText = CellUtils.GetCellString(cell, new CellPosition
                    {
                        Sheet = sheet,
                        Row = row,
                        Col = startCol + localCol + offset
                    });
                    if (!string.IsNullOrEmpty(cellText))
                    {
                        allEmpty = false;
                        break;
                    }
                }

                if (!allEmpty)
                {
                    continue;
                }

                CellUtils.MergeCells(cell, new CellArea
                {
                    Sheet = sheet,
                    StartRow = row,
                    EndRow = row,
                    StartCol = startCol + localCol,
                    EndCol = startCol + localCol + colSpan - 1
                });
            }
        }

        /// <summary>
        /// Writes items startIndex to endIndex-1 from the top-left of the result area, wrapping
        /// with the same rules as GetPingDingBiaoTwoRowsForPage; the two must stay in step or the
        /// info rows filled for the block will not line up with the rows written here. Wide items
        /// are merged across their columns before the text is set, and OverProof items get the fail
        /// icon.
        /// </summary>
        private void WritePingDingBiaoTwoWriteItems(AxCell cell, List<PingDingBiaoTwoWriteItem> items, int startIndex, int endIndex, int sheet, int startRow, int startCol, int totalCols, FailNumberIconType failNumberIconType)
        {
            var offsetRow = 0;
            var offsetCol = 0;
            var colSpanOffsetRows = new List<int>();
            for (var index = startIndex; index < endIndex; index++)
            {
                var item = items[index];
                var colSpan = Math.Min(Math.Max(item.ColSpan, 1), totalCols);
                // Wrap before placing an item that would overrun the row; the row it leaves keeps
                // its unused trailing cells.
                if (offsetCol > 0 && offsetCol + colSpan > totalCols)
                {
                    offsetRow++;
                    offsetCol = 0;
                }
                var position = new CellPosition
                {
                    Sheet = sheet,
                    Row = startRow + offsetRow,
                    Col = startCol + offsetCol
                };

                if (colSpan > 1)
                {
                    CellUtils.MergeCells(cell, new CellArea
                    {
                        Sheet = position.Sheet,
                        StartRow = position.Row,
                        EndRow = position.Row,
                        StartCol = position.Col,
                        EndCol = position.Col + colSpan - 1
                    });
                }

                // Rows holding a 3-column item are remembered so their leftover empty cells can
                // also be merged into 3-column blocks.
                if (colSpan == 3 && !colSpanOffsetRows.Contains(offsetRow))
                {
                    colSpanOffsetRows.Add(offsetRow);
                }

                CellUtils.SetCellString(cell, position, item.Text ?? string.Empty);

                if (item.OverProof)
                {
                    SetFailImage(cell, position, failNumberIconType);
                }

                offsetCol += colSpan;
                // Close the row as soon as it is full so the next item starts a fresh row.
                if (offsetCol >= totalCols)
                {
                    offsetRow++;
                    offsetCol = 0;
                }
            }

            // Done after every item is written so the emptiness check merges only cells that
            // really stayed blank.
            foreach (var rowOffset in colSpanOffsetRows)
            {
                MergePingDingBiaoTwoEmptyCellsByColSpan(cell, sheet, startRow + rowOffset, startCol, totalCols, 3);
            }
        }

        /// <summary>
        /// Picks the guide text for a project's sub-page rows: the main-page cell at
        /// RandomTextPosition if it has text, else the design value with two decimals (12.5 becomes
        /// "12.50"), else the project's RandomText, else an empty string.
        /// </summary>
        private string GetPingDingBiaoTwoGuideText(AxCell mainCell, PingDingBiaoProject project, HandlePingDingBiaoTwoCommand.ProjectValuesModel projectValue)
        {
            string guidingText = null;
            // 如果当前子页导引值为空，尝试读取主表定位单元格（如存在）
            if (string.IsNullOrEmpty(guidingText) && project.RandomTextPosition != null)
            {
                guidingText = CellUtils.GetCellString(mainCell, project.RandomTextPosition);
            }

            // 回退到传入的 projectValue 信息（设计值或随机文本）
            if (string.IsNullOrEmpty(guidingText))
            {
                if (projectValue?.DesignValue.HasValue == true)
                {
                    guidingText = projectValue.DesignValue.Value.ToString("0.00");
                }
                else if (!string.IsNullOrEmpty(projectValue?.RandomText))
                {
                    guidingText = projectValue.RandomText;
                }
            }

            return guidingText ?? string.Empty;
        }

        /// <summary>
        /// Fills the 项次, 检查项目 and 规定值 columns for rowCount rows starting startRowOffset rows below
        /// each area's top, then merges each of the three columns over the block and records the
        /// block as a RowEntry for the later cross-project merge. The block's row range is taken
        /// from the 检查项目 area and is later merged in all three areas, so the three areas are
        /// expected to start on the same row.
        /// </summary>
        private void FillPingDingBiaoTwoProjectInfoRows(AxCell subCell, int sheet, int startRowOffset, int rowCount, PingDingBiaoProject project, string guidingText, CellArea xiangci, CellArea xiangmu, CellArea guidingvalue, List<RowEntry> rowEntries)
        {
            // Zero or negative rows write nothing and add no RowEntry.
            if (rowCount <= 0)
            {
                return;
            }

            for (int offset = 0; offset < rowCount; offset++)
            {
                CellUtils.SetCellString(
                    subCell,
                    new CellPosition
                    {
                        Sheet = sheet,
                        Row = xiangci.StartRow + startRowOffset + offset,
                        Col = xiangci.StartCol,
                    },
                    project.No);
                CellUtils.SetCellString(
                    subCell,
                    new CellPosition
                    {
                        Sheet = sheet,
                        Row = xiangmu.StartRow + startRowOffset + offset,
                        Col = xiangmu.StartCol,
                    },
                    project.Name);
                CellUtils.SetCellString(
                    subCell,
                    new CellPosition
                    {
                        Sheet = sheet,
                        Row = guidingvalue.StartRow + startRowOffset + offset,
                        Col = guidingvalue.StartCol,
                    },
                    guidingText);
            }

            var blockStartRow = xiangmu.StartRow + startRowOffset;
            var blockEndRow = xiangmu.StartRow + startRowOffset + rowCount - 1;
            CellUtils.MergeCells(subCell, new CellArea
            {
                Sheet = sheet,
                StartCol = xiangmu.StartCol,
                EndCol = xiangmu.EndCol,
                StartRow = blockStartRow,
                EndRow = blockEndRow
            });
            CellUtils.MergeCells(subCell, new CellArea
            {
                Sheet = sheet,
                StartCol = guidingvalue.StartCol,
                EndCol = guidingvalue.EndCol,
                StartRow = blockStartRow,
                EndRow = blockEndRow
            });
            CellUtils.MergeCells(subCell, new CellArea
            {
                Sheet = sheet,
                StartCol = xiangci.StartCol,
                EndCol = xiangci.EndCol,
                StartRow = blockStartRow,
                EndRow = blockEndRow
            });
            // Inside a multi-row block the upper edge of rows 2..n and the lower edge of rows
            // 1..n-1 are redrawn with GridLineType.WhiteTwoRect, which touches only the lines
            // between the block's own rows; a one-row block has no inner line.
            if (blockEndRow > blockStartRow)
            {
                CellUtils.DrawGridLine(subCell, new CellArea { Sheet = sheet, StartCol = xiangmu.StartCol, EndCol = xiangmu.EndCol, StartRow = blockStartRow + 1, EndRow = blockEndRow },
                    GridLineBorderType.Up, GridLineType.WhiteTwoRect);
                CellUtils.DrawGridLine(subCell, new CellArea { Sheet = sheet, StartCol = guidingvalue.StartCol, EndCol = guidingvalue.EndCol, StartRow = blockStartRow + 1, EndRow = blockEndRow },
                    GridLineBorderType.Up, GridLineType.WhiteTwoRect);
                CellUtils.DrawGridLine(subCell, new CellArea { Sheet = sheet, StartCol = xiangci.StartCol, EndCol = xiangci.EndCol, StartRow = blockStartRow + 1, EndRow = blockEndRow },
                    GridLineBorderType.Up, GridLineType.WhiteTwoRect);

                CellUtils.DrawGridLine(subCell, new CellArea { Sheet = sheet, StartCol = xiangmu.StartCol, EndCol = xiangmu.EndCol, StartRow = blockStartRow, EndRow = blockEndRow - 1 },
                    GridLineBorderType.Down, GridLineType.WhiteTwoRect);
                CellUtils.DrawGridLine(subCell, new CellArea { Sheet = sheet, StartCol = guidingvalue.StartCol, EndCol = guidingvalue.EndCol, StartRow = blockStartRow, EndRow = blockEndRow - 1 },
                    GridLineBorderType.Down, GridLineType.WhiteTwoRect);
                CellUtils.DrawGridLine(subCell, new CellArea { Sheet = sheet, StartCol = xiangci.StartCol, EndCol = xiangci.EndCol, StartRow = blockStartRow, EndRow = blockEndRow - 1 },
                    GridLineBorderType.Down, GridLineType.WhiteTwoRect);
            }

            // Null name, guide or number are stored as empty strings, so the equality test in the
            // merge pass treats two missing values as equal.
            rowEntries.Add(new RowEntry
            {
                Sheet = sheet,
                StartRow = blockStartRow,
                EndRow = blockEndRow,
                Name = project.Name ?? string.Empty,
                Guide = guidingText ?? string.Empty,
                ItemNo = project.No ?? string.Empty
            });
        }

        /// <summary>
        /// Places one project's items across as many sub-page sheets as needed. tableId, count and
        /// isAddTable are shared with the caller by ref, so the next project continues on the same
        /// sheet right below this one. Each pass fits as many items as the remaining rows allow,
        /// fills the info columns for exactly those rows, writes the items and advances writeIndex.
        /// </summary>
        private void WritePingDingBiaoTwoProjectToSubPages(AxCell mainCell, AxCell subCell, HandlePingDingBiaoTwoCommand command, PingDingBiaoProject project, HandlePingDingBiaoTwoCommand.ProjectValuesModel projectValue, List<PingDingBiaoTwoWriteItem> writeItems, CellArea xiangci, CellArea xiangmu, CellArea guidingvalue, CellArea jianyanjieguo, int totalRows, int totalCols, ref int tableId, ref int count, ref bool isAddTable, List<RowEntry> rowEntries)
        {
            var writeIndex = 0;
            // The guide text is computed once per project, so a project split over two sheets
            // shows the same guide on both.
            var guidingText = GetPingDingBiaoTwoGuideText(mainCell, project, projectValue);
            while (writeIndex < writeItems.Count)
            {
                // A new sheet is opened when the previous pass filled the page or asked for one:
                // sheet 0 is the untouched template, copied with its link variables into the new
                // sheet and labelled 附表 plus its number.
                if (isAddTable || count >= totalRows)
                {
                    tableId++;
                    subCell.InsertSheet(tableId, 1);
                    subCell.CopySheet(tableId, 0);
                    LinkUtils.CopySheetVar(subCell, 0, tableId);
                    subCell.SetSheetLabel(tableId, "附表" + tableId);
                    count = 0;
                    isAddTable = false;
                }

                // Rows still free on the current sheet; count is the number already used by
                // earlier blocks.
                var remainingRows = totalRows - count;
                var nextIndex = writeIndex;
                var rowsToFill = GetPingDingBiaoTwoRowsForPage(writeItems, writeIndex, remainingRows, totalCols, out nextIndex);
                // When nothing is placed on what remains, the next pass opens a fresh sheet and
                // tries again.
                if (rowsToFill <= 0 || nextIndex <= writeIndex)
                {
                    isAddTable = true;
                    continue;
                }

                // The block starts right below the rows already used, both in the info columns and
                // in the result area.
                var startRowOffset = count;
                FillPingDingBiaoTwoProjectInfoRows(subCell, tableId, startRowOffset, rowsToFill, project, guidingText, xiangci, xiangmu, guidingvalue, rowEntries);
                WritePingDingBiaoTwoWriteItems(subCell, writeItems, writeIndex, nextIndex, tableId, jianyanjieguo.StartRow + startRowOffset, jianyanjieguo.StartCol, totalCols, command.FailNumberIconType);

                writeIndex = nextIndex;
                count += rowsToFill;

                // A page filled exactly is reset here so the next item, or the next project, opens
                // a new sheet.
                if (count >= totalRows)
                {
                    count = 0;
                    isAddTable = true;
                }
            }
        }

        /// <summary>
        /// Converts one capacity value into a point count. Amount returns the fixed amount;
        /// Multiple multiplies the capacity, lifts it to MinAmount and rounds up, so 2.3 × 3 = 6.9
        /// gives 7, or 10 when MinAmount is 10; Expression evaluates a formula over all capacities.
        /// Any other type throws.
        /// </summary>
        private int ComputePointByCapacity(double capacityValue, AmountSetting setting, Dictionary<string, double?> capacityAmounts)
        {
            switch (setting.Type)
            {
                case AmountSettingType.Amount:
                    return Convert.ToInt32(setting.Amount.Value);

                case AmountSettingType.Multiple:
                    {
                        var amount = capacityValue * setting.Multiple.Value;
                        if (setting.MinAmount != null && amount < setting.MinAmount.Value)
                        {
                            amount = setting.MinAmount.Value;
                        }

                        return Convert.ToInt32(Math.Ceiling(amount));
                    }

                case AmountSettingType.Expression:
                    {
                        var expression = setting.Expression;
                        // Every {key} placeholder is replaced by that capacity; null and values
                        // below 1 become 1, so "{A}*2+{B}" with A = 3 and B = null evaluates
                        // "3*2+1" = 7.
                        foreach (var pair in capacityAmounts)
                        {
                            var v = pair.Value ?? 0;
                            if (v < 1)
                            {
                                v = 1;
                            }

                            expression = expression.Replace("{" + pair.Key + "}", v.ToString());
                        }

                        // DataTable.Compute evaluates the substituted text as a data-column
                        // expression; as in the Multiple case, the result is raised to MinAmount
                        // and then rounded up.
                        var amount = Convert.ToDouble(new DataTable().Compute(expression, null));
                        if (setting.MinAmount != null && amount < setting.MinAmount.Value)
                        {
                            amount = setting.MinAmount.Value;
                        }

                        return Convert.ToInt32(Math.Ceiling(amount));
                    }

                default:
                    throw new ArgumentOutOfRangeException(nameof(setting.Type));
            }
        }

        /// <summary>
        /// Turns an area into a row-by-column grid of cell positions, ordered by row then column,
        /// for the main-page writers to index as [row, col]. Returns null when the area has no
        /// positions or when rows differ in their number of positions; a single position becomes a
        /// 1×1 grid.
        /// </summary>
        private CellPosition[,] GetMainPageValueAreaPositions(AxCell cell, CellArea area)
        {
            var positions = cell.GetCellPositions(area);
            if (!(positions?.Count > 0))
            {
                return null;
            }
            else if (positions.Count == 1)
            {
                return new[,] { { positions[0] } };
            }

            var rows = new List<List<CellPosition>>();
            // Distinct row numbers in ascending order; each becomes one grid row holding that
            // row's positions sorted by column.
            var cellRows = positions.Mapping(m => m.Row).XDistinct().OrderByAsc(m => m);
            foreach (var row in cellRows)
            {
                var rowPositions = positions.XFindAll(m => m.Row == row).OrderByAsc(m => m.Col);
                rows.Add(rowPositions);
            }

            var cols = rows[0].Count;
            // A ragged grid cannot be indexed as [row, col]; HandleMainPageValueArea treats the
            // null result as a value area that cannot take the values, so they go to the
            // sub-pages.
            if (rows.XAny(m => m.Count != cols))
            {
                return null;
            }
            else
            {
                var resut = new CellPosition[rows.Count, rows[0].Count];
                for (int i = 0; i < resut.GetLength(0); i++)
                {
                    for (int j = 0; j < resut.GetLength(1); j++)
                    {
                        resut[i, j] = rows[i][j];
                    }
                }

                return resut;
            }
        }

        /// <summary>
        /// Writes actual values (design value plus stored deviation) into the grid row by row and
        /// returns one ValueModel per written cell. A cell's own DesignValue replaces the running
        /// design value and keeps applying to the cells after it; with no design value or no value
        /// the cell is cleared. The caller has checked that the grid has at least as many positions
        /// as there are values.
        /// </summary>
        private void MainPageWriteMeasuredValues(AxCell cell, CellPosition[,] valuePositions, HandleBaoGaoDangCommand.ProjectDataModel projectData, ref List<BaoGaoDangValueDataModel.ValueModel> valueModels)
        {
            var userValues = new List<BaoGaoDangValueDataModel.ValueModel>();
            var designValue = projectData.DesignValue;
            var cols = valuePositions.GetLength(1);
            for (var i = 0; i < projectData.ValueCells.Count; i++)
            {
                var item = projectData.ValueCells[i];
                var val = item.Value;
                if (item.DesignValue.HasValue)
                {
                    designValue = item.DesignValue;
                }

                double? actual = (val.HasValue && designValue.HasValue) ? designValue.Value + val.Value : null;

                // 将当前单元格的行/列计算出来并写入（与 MainPageWriteDeviationValues 相同逻辑）
                int rowIdx = i / cols;
                // Row-major placement: with 5 columns, value 7 goes to grid row 1, column 2.
                int colIdx = i % cols;
                var pos = valuePositions[rowIdx, colIdx];
                CellUtils.SetCellString(cell, pos, actual != null ? actual.ToString() : null);

                // The saved model keeps the project-level design value, not the running one used
                // for the displayed sum.
                userValues.Add(new BaoGaoDangValueDataModel.ValueModel { Sheet = pos.Sheet, Row = pos.Row, Col = pos.Col, Value = actual, Number = projectData.Number, DesignValue = projectData.DesignValue.GetValueOrDefault(), OverProof = item.OverProof });
            }

            valueModels = userValues;
        }

        /// <summary>
        /// Writes the stored deviation values unchanged, row by row, and marks OverProof cells with
        /// the fail icon; the returned models carry the deviation as Value.
        /// </summary>
        private void MainPageWriteDeviationValues(AxCell cell, CellPosition[,] valuePositions, HandleBaoGaoDangCommand.ProjectDataModel projectData, FailNumberIconType failNumberIconType, ref List<BaoGaoDangValueDataModel.ValueModel> valueModels)
        {
            var userValues = new List<BaoGaoDangValueDataModel.ValueModel>();
            var designValue = projectData.DesignValue;
            var cols = valuePositions.GetLength(1);
            for (var i = 0; i < projectData.ValueCells.Count; i++)
            {
                var item = projectData.ValueCells[i];
                var val = item.Value;

                double? actual = (val.HasValue && designValue.HasValue) ? designValue.Value + val.Value : null;
                var row = i / cols; // 行索引
                var col = i % cols; // 列索引

                // 当前单元格写入偏差值
                var currentPos = valuePositions[row, col];
                CellUtils.SetCellString(cell, currentPos, val != null ? val.ToString() : null);
                if (item.OverProof)
                {
                    SetFailImage(cell, currentPos, failNumberIconType);
                }

                userValues.Add(new BaoGaoDangValueDataModel.ValueModel { Sheet = currentPos.Sheet, Row = currentPos.Row, Col = currentPos.Col, Value = val, Number = projectData.Number, DesignValue = projectData.DesignValue.GetValueOrDefault(), OverProof = item.OverProof });
            }

            valueModels = userValues;
        }

        /// <summary>
        /// Draws the fail marker chosen by the command at one cell. The default pictures are set
        /// first when the cell holds fewer than three; an icon type without a case draws nothing.
        /// </summary>
        private void SetFailImage(AxCell cell, CellPosition position, FailNumberIconType failNumberIconType)
        {
            if (cell.GetPictureCount() < 3)
            {
                // 本函数是调用表头图片显示，为了提性能没用使用XClose 中的 DefaultPictureDatas
                CellUtils.SetDefaultImage(cell);
            }

            switch (failNumberIconType)
            {
                case FailNumberIconType.ShanJiaoXing:
                    CellUtils.SetCellShangJiaoImage(cell, position);
                    break;

                case FailNumberIconType.FangXing:
                    CellUtils.SetCellFangImage(cell, position);
                    break;

                case FailNumberIconType.YuanXing:
                    CellUtils.SetCellYuanImage(cell, position);
                    break;

                case FailNumberIconType.Kongbai:
                    CellUtils.SetCellKongBai(cell, position);
                    break;
            }
        }

        /// <summary>
        /// Writes each value as a pair of grid rows: actual value in row 2r and deviation in row
        /// 2r+1 of the same column. With 4 columns, value 5 sits at r = 1, c = 1, so in grid rows 2
        /// and 3. The running design value carries forward as in MainPageWriteMeasuredValues, and
        /// the caller has checked for an even row count and at least two positions per value.
        /// </summary>
        private void MainPageWriteMeasuredDeviationValues(AxCell cell, CellPosition[,] valuePositions, HandleBaoGaoDangCommand.ProjectDataModel projectData, FailNumberIconType failNumberIconType, ref List<BaoGaoDangValueDataModel.ValueModel> valueModels)
        {
            var userValues = new List<BaoGaoDangValueDataModel.ValueModel>();
            var designValue = projectData.DesignValue;
            var rows = valuePositions.GetLength(0);
            var cols = valuePositions.GetLength(1);
            for (var i = 0; i < projectData.ValueCells.Count; i++)
            {
                var item = projectData.ValueCells[i];
                var val = item.Value;
                if (item.DesignValue.HasValue)
                {
                    designValue = item.DesignValue;
                }

                double? actual = (val.HasValue && designValue.HasValue) ? designValue.Value + val.Value : null;
                var row = i / cols;
                var col = i % cols;

                // 实测值行
                var firstPos = valuePositions[row * 2, col];
                CellUtils.SetCellString(cell, firstPos, actual != null ? actual.ToString() : null);

                // Any icon left on the actual-value cell is removed; only the deviation row gets a
                // fail marker.
                CellUtils.DeleteImage(cell, firstPos);
                userValues.Add(new BaoGaoDangValueDataModel.ValueModel { Sheet = firstPos.Sheet, Row = firstPos.Row, Col = firstPos.Col, Value = actual, Number = projectData.Number, DesignValue = projectData.DesignValue.GetValueOrDefault(), OverProof = item.OverProof });

                // 偏差值在下一行
                var secondPos = valuePositions[row * 2 + 1, col];
                CellUtils.SetCellString(cell, secondPos, val != null ? val.ToString() : null);
                if (item.OverProof)
                {
                    SetFailImage(cell, secondPos, failNumberIconType);
                }

                userValues.Add(new BaoGaoDangValueDataModel.ValueModel { Sheet = secondPos.Sheet, Row = secondPos.Row, Col = secondPos.Col, Value = val, Number = projectData.Number, DesignValue = projectData.DesignValue.GetValueOrDefault(), OverProof = item.OverProof });
            }

            valueModels = userValues;
        }

        /// <summary>
        /// Writes each value as three grid rows: design value in row 3r, actual in 3r+1 and
        /// deviation in 3r+2. Each cell uses its own design value or else the project's, without
        /// carrying it on to later cells, and the returned list holds three models per value.
        /// </summary>
        private void MainPageWriteDesignMeasuredDeviationValues(AxCell cell, CellPosition[,] valuePositions, HandleBaoGaoDangCommand.ProjectDataModel projectData, FailNumberIconType failNumberIconType, ref List<BaoGaoDangValueDataModel.ValueModel> valueModels)
        {
            var userValues = new List<BaoGaoDangValueDataModel.ValueModel>();
            var cols = valuePositions.GetLength(1);
            for (var i = 0; i < projectData.ValueCells.Count; i++)
            {
                var item = projectData.ValueCells[i];
                var design = item.DesignValue ?? projectData.DesignValue;
                var val = item.Value;
                double? actual = (val.HasValue && design.HasValue) ? design.Value + val.Value : null;
                var row = i / cols;
                var col = i % cols;

                // 设计值
                var designPos = valuePositions[row * 3, col];
                CellUtils.SetCellString(cell, designPos, design != null ? design.ToString() : null);
                userValues.Add(new BaoGaoDangValueDataModel.ValueModel { Sheet = designPos.Sheet, Row = designPos.Row, Col = designPos.Col, Value = design, Number = projectData.Number, DesignValue = projectData.DesignValue.GetValueOrDefault(), OverProof = item.OverProof });

                // 实测值
                var actualPos = valuePositions[row * 3 + 1, col];
                CellUtils.SetCellString(cell, actualPos, actual != null ? actual.ToString() : null);
                userValues.Add(new BaoGaoDangValueDataModel.ValueModel { Sheet = actualPos.Sheet, Row = actualPos.Row, Col = actualPos.Col, Value = actual, Number = projectData.Number, DesignValue = projectData.DesignValue.GetValueOrDefault(), OverProof = item.OverProof });

                // 偏差值
                var devPos = valuePositions[row * 3 + 2, col];
                CellUtils.SetCellString(cell, devPos, val != null ? val.ToString() : null);
                if (item.OverProof)
                {
                    SetFailImage(cell, devPos, failNumberIconType);
                }
                userValues.Add(new BaoGaoDangValueDataModel.ValueModel { Sheet = devPos.Sheet, Row = devPos.Row, Col = devPos.Col, Value = val, Number = projectData.Number, DesignValue = projectData.DesignValue.GetValueOrDefault(), OverProof = item.OverProof });
            }

            valueModels = userValues;
        }

        /// <summary>
        /// Lays out BaoGaoDang values that did not fit the main page onto a one-sheet template. It
        /// validates the named area variables, plans every project's rows as flat indices from 0,
        /// creates as many copies of the template sheet as the total rows need, then writes labels
        /// and values, mapping flat row r to sheet r / pageRowCount and row area.StartRow + r %
        /// pageRowCount. Written value positions are appended to projectPosistions for saving as
        /// user data.
        /// </summary>
        private void HandleSubPage(AxCell cell, List<SubPageModels.ProjectModel> projectDatas, FailNumberIconType failNumberIconType, ref List<SubPageModels.ValueCellModel> projectPosistions)
        {
            // Extra pages are produced by copying sheet 0, so the template must hold exactly one
            // sheet.
            if (cell.GetSheetCount() != 1)
            {
                throw new BizException("附表模板表页数不为1");
            }

            var jianyanjieguoArea = cell.GetAreaVarArea("检验结果[]");
            var xiangciArea = cell.GetAreaVarArea("项次[]");
            var xiangmuArea = cell.GetAreaVarArea("检查项目[]");
            var guidingvalueArea = cell.GetAreaVarArea("规定值或允许偏差[]");
            var sheijizhiArea = cell.GetAreaVarArea("设计值[]");
            var shicezhiyupianchaArea = cell.GetAreaVarArea("实测值与偏差值[]");
            // Only the result, item name and value-type label areas are required; the 项次, 规定值 and
            // 设计值 areas are written only when present.
            if (jianyanjieguoArea == null)
            {
                throw new BizException("检查结果区域为空");
            }

            if (xiangmuArea == null)
            {
                throw new BizException("项目名称区域为空");
            }

            if (shicezhiyupianchaArea == null)
            {
                throw new BizException("实测值与偏差值区域为空");
            }

            // Every present area must cover the same rows, because one flat row index is mapped
            // through the same page height in each column area.
            var areas = new List<CellArea>() { jianyanjieguoArea, xiangciArea, xiangmuArea, guidingvalueArea, sheijizhiArea, shicezhiyupianchaArea }.XFindAll(m => m != null);
            if (areas.Mapping(m => m.StartRow).XDistinct().Count > 1)
            {
                throw new BizException("区域变量起始行不一致");
            }
            if (areas.Mapping(m => m.EndRow).XDistinct().Count > 1)
            {
                throw new BizException("区域变量结束行不一致");
            }

            // Template merges are removed so each block can later be merged to its own row span.
            foreach (var area in areas)
            {
                cell.UnMergeCells(area);
            }

            // Page height and width come from the result area, e.g. 20 rows by 10 columns.
            var pageRowCount = jianyanjieguoArea.EndRow - jianyanjieguoArea.StartRow + 1;
            var pageColCount = jianyanjieguoArea.EndCol - jianyanjieguoArea.StartCol + 1;

            var xiangmus = new List<SubPageModels.RowTextModel>();
            var guidingvalues = new List<SubPageModels.RowTextModel>();
            var xiangcis = new List<SubPageModels.RowTextModel>();
            var sheijizhis = new List<SubPageModels.RowTextModel>();
            var shicezhiyupiancha = new List<SubPageModels.RowTextModel>();
            var jianyanjieguos = new List<SubPageModels.PositionTextModel>();
            var rowindex = 0;
            foreach (var project in projectDatas)
            {
                var startRowIndex = rowindex;
                // Rows needed if the values were packed without grouping, e.g. 23 values on 10
                // columns need 3 rows.
                var projectRows = (project.ValueCells.Count * 1.0 / pageColCount).CellingValue();
                // Values are grouped by their design value text, the cell's own or else the
                // project's; each group starts on a fresh row and gets its own 设计值 label.
                var valueAreaGroups = project.ValueCells
                    .XGroup(
                    m => string.Format("{0}", m.DesignValue == null ? project.DesignValue : m.DesignValue))
                    .OrderBy(m => m.Key, asc1: true);
                var valueAreaRowCounts = new List<Dictionary<string, int>>();
                var valueAreaRowCount = 0;
                foreach (var valueAreaGroup in valueAreaGroups)
                {
                    // 一个数组一行
                    var valueCount = (valueAreaGroup.List.Count * 1.0 / pageColCount).CellingValue();
                    valueAreaRowCount += valueCount;
                    valueAreaRowCounts.Add(
                        new Dictionary<string, int>() { { valueAreaGroup.Key, valueCount } }
                        );
                }

                // Grouping can need more rows than plain packing: groups of 11 and 1 on 10 columns
                // need 2 + 1 = 3 rows against 2 for 12 packed values, so the larger count is used.
                if (valueAreaRowCount > projectRows)
                {
                    projectRows = valueAreaRowCount;
                }

                switch (project.Setting.ValueAreaType)
                {
                    // One result row per row of values: DeviationValue writes the stored deviation
                    // with its OverProof flag, while MeasuredValue writes design plus deviation
                    // and never shows a fail marker.
                    case BaoGaoDangValueAreaType.MeasuredValue:
                    case BaoGaoDangValueAreaType.DeviationValue:
                        {
                            var valueRowOffset = 0;
                            foreach (var valueAreaGroup in valueAreaGroups)
                            {
                                var valueCount = (valueAreaGroup.List.Count * 1.0 / pageColCount).CellingValue();
                                var valueRowIndex = 0;
                                foreach (var value in valueAreaGroup.List)
                                {
                                    var valueCell = value;
                                    var val = valueCell.Value;
                                    var design = valueCell.DesignValue ?? project.DesignValue;
                                    double? actual = (val != null && design != null) ? design + val : null;
                                    // Position within the group: value k lands at row k / width
                                    // and column k % width below the group's first row.
                                    var index = valueRowIndex / pageColCount;
                                    var colIndex = valueRowIndex % pageColCount;
                                    if (project.Setting.ValueAreaType == BaoGaoDangValueAreaType.DeviationValue)
                                    {
                                        jianyanjieguos.Add(
                                            new SubPageModels.PositionTextModel { Text = val != null ? val.ToString() : null, ColIndex = colIndex, RowIndex = rowindex + valueRowOffset + index, OverProof = valueCell.OverProof, Number = project.Setting.Number, DesignValue = design }
                                            );
                                    }
                                    else
                                    {
                                        jianyanjieguos.Add(
                                            new SubPageModels.PositionTextModel { Text = actual != null ? actual.ToString() : null, ColIndex = colIndex, RowIndex = rowindex + valueRowOffset + index, OverProof = false, Number = project.Setting.Number, DesignValue = design }
                                            );
                                    }

                                    valueRowIndex++;
                                }

                                // Each group's label covers exactly the rows its values use.
                                shicezhiyupiancha.Add(
                                    new SubPageModels.RowTextModel { Text = project.Setting.ValueAreaType == BaoGaoDangValueAreaType.DeviationValue ? "偏差值" : "实测值", StartRowIndex = rowindex + valueRowOffset, EndRowIndex = rowindex + valueRowOffset + valueCount - 1 }
                                    );
                                sheijizhis.Add(
                                    new SubPageModels.RowTextModel { Type = project.Setting.Number, Count = valueAreaGroup.List.Count, MaxText = valueAreaGroup.Key, Text = valueAreaGroup.Key, StartRowIndex = rowindex + valueRowOffset, EndRowIndex = rowindex + valueRowOffset + valueCount - 1 }
                                    );
                                valueRowOffset += valueCount;
                            }

                            // projectRows is at least the sum of the group rows, so the next
                            // project starts below this project's last group.
                            rowindex += projectRows;
                        }
                        break;

                    // Two result rows per row of values: actuals on even offsets and deviations on
                    // odd ones, each row labelled separately, so a group of 12 values on 10
                    // columns spans 4 rows.
                    case BaoGaoDangValueAreaType.MeasuredDeviationValue:
                        {
                            var valueRowOffset = 0;
                            foreach (var valueAreaGroup in valueAreaGroups)
                            {
                                var valueCount = (valueAreaGroup.List.Count * 1.0 / pageColCount).CellingValue();
                                var valueRowIndex = 0;
                                for (; valueRowIndex < valueAreaGroup.List.Count; valueRowIndex++)
                                {
                                    var valueCell = valueAreaGroup.List[valueRowIndex];
                                    var val = valueCell.Value;
                                    var design = valueCell.DesignValue ?? project.DesignValue;
                                    double? actual = (val != null && design != null) ? design + val : null;
                                    var row = valueRowIndex / pageColCount;
                                    var col = valueRowIndex % pageColCount;
                                    jianyanjieguos.Add(
                                        new SubPageModels.PositionTextModel { Text = actual != null ? actual.ToString() : null, ColIndex = col, RowIndex = rowindex + valueRowOffset + row * 2, Number = project.Setting.Number, DesignValue = design }
                                       );
                                    jianyanjieguos.Add(
                                        new SubPageModels.PositionTextModel { Text = val != null ? val.ToString() : null, ColIndex = col, RowIndex = rowindex + valueRowOffset + row * 2 + 1, OverProof = valueCell.OverProof, Number = project.Setting.Number, DesignValue = design }
                                        );
                                }

                                for (var i = 0; i < valueCount; i++)
                                {
                                    shicezhiyupiancha.Add(
                                        new SubPageModels.RowTextModel { Text = "实测值", StartRowIndex = rowindex + valueRowOffset + i * 2, EndRowIndex = rowindex + valueRowOffset + i * 2 }
                                    );
                                    shicezhiyupiancha.Add(
                                        new SubPageModels.RowTextModel { Text = "偏差值", StartRowIndex = rowindex + valueRowOffset + (i * 2 + 1), EndRowIndex = rowindex + valueRowOffset + (i * 2 + 1) }
                                    );
                                }

                                sheijizhis.Add(
                                    new SubPageModels.RowTextModel { Type = project.Setting.Number, Count = valueAreaGroup.List.Count, MaxText = valueAreaGroup.Key, Text = valueAreaGroup.Key, StartRowIndex = rowindex + valueRowOffset, EndRowIndex = rowindex + valueRowOffset + valueCount * 2 - 1 }
                                    );
                                valueRowOffset += valueCount * 2;
                            }

                            // Each planned row becomes two, matching the pairs written above.
                            rowindex += projectRows * 2;
                        }

                        break;

                    // Three result rows per row of values: design, actual and deviation, each
                    // labelled; a group of 5 values on 10 columns spans 3 rows.
                    case BaoGaoDangValueAreaType.DesignMeasuredDeviationValue:
                        {
                            var valueRowOffset = 0;
                            foreach (var valueAreaGroup in valueAreaGroups)
                            {
                                var valueCount = (valueAreaGroup.List.Count * 1.0 / pageColCount).CellingValue();
                                var valueRowIndex = 0;
                                for (; valueRowIndex < valueAreaGroup.List.Count; valueRowIndex++)
                                {
                                    var valueCell = valueAreaGroup.List[valueRowIndex];
                                    var val = valueCell.Value;
                                    var design = valueCell.DesignValue ?? project.DesignValue;
                                    double? actual = (val != null && design != null) ? design + val : null;
                                    var row = valueRowIndex / pageColCount;
                                    var col = valueRowIndex % pageColCount;
                                    jianyanjieguos.Add(
                                        new SubPageModels.PositionTextModel { Text = design != null ? design.ToString() : null, ColIndex = col, RowIndex = rowindex + valueRowOffset + row * 3, Number = project.Setting.Number, DesignValue = design }
                                        );
                                    jianyanjieguos.Add(
                                        new SubPageModels.PositionTextModel { Text = actual != null ? actual.ToString() : null, ColIndex = col, RowIndex = rowindex + valueRowOffset + row * 3 + 1, Number = project.Setting.Number, DesignValue = design }
                                        );
                                    jianyanjieguos.Add(
                                        new SubPageModels.PositionTextModel { Text = val != null ? val.ToString() : null, ColIndex = col, RowIndex = rowindex + valueRowOffset + row * 3 + 2, OverProof = valueCell.OverProof, Number = project.Setting.Number, DesignValue = design }
                                        );
                                }

                                for (var i = 0; i < valueCount; i++)
                                {
                                    shicezhiyupiancha.Add(
                                        new SubPageModels.RowTextModel { Text = "设计值", StartRowIndex = rowindex + valueRowOffset + i * 3, EndRowIndex = rowindex + valueRowOffset + i * 3 }
                                    );
                                    shicezhiyupiancha.Add(
                                        new SubPageModels.RowTextModel { Text = "实测值", StartRowIndex = rowindex + valueRowOffset + (i * 3 + 1), EndRowIndex = rowindex + valueRowOffset + (i * 3 + 1) }
                                    );
                                    shicezhiyupiancha.Add(
                                        new SubPageModels.RowTextModel { Text = "偏差值", StartRowIndex = rowindex + valueRowOffset + (i * 3 + 2), EndRowIndex = rowindex + valueRowOffset + (i * 3 + 2) }
                                    );
                                }

                                sheijizhis.Add(
                                    new SubPageModels.RowTextModel { Type = project.Setting.Number, Count = valueAreaGroup.List.Count, MaxText = valueAreaGroup.Key, Text = valueAreaGroup.Key, StartRowIndex = rowindex + valueRowOffset, EndRowIndex = rowindex + valueRowOffset + valueCount * 3 - 1 }
                                    );
                                valueRowOffset += valueCount * 3;
                            }

                            rowindex += projectRows * 3;
                        }

                        break;

                    default:
                        throw new ArgumentOutOfRangeException(nameof(project.Setting.ValueAreaType));
                }

                // Projects reach this method with at least one value, so the block spans at least
                // one row and endRowIndex is not below startRowIndex.
                var endRowIndex = rowindex - 1;

                // The guide column shows ValueDescription when it is set, otherwise
                // UserRandomText.
                guidingvalues.Add(
                    new SubPageModels.RowTextModel { Text = string.IsNullOrEmpty(project.Setting.ValueDescription) ? project.UserRandomText : project.Setting.ValueDescription, StartRowIndex = startRowIndex, EndRowIndex = endRowIndex }
                    );
                xiangcis.Add(
                    new SubPageModels.RowTextModel { Text = project.Setting.No, StartRowIndex = startRowIndex, EndRowIndex = endRowIndex }
                );
                // The item name carries the user's name suffix.
                xiangmus.Add(
                    new SubPageModels.RowTextModel { Text = project.Setting.Name + project.NameSuffix, StartRowIndex = startRowIndex, EndRowIndex = endRowIndex }
                );
            }

            // Pages needed for all planned rows, e.g. 45 rows on a 20-row page give 3 sheets.
            var pageCount = (rowindex * 1.0 / pageRowCount).CellingValue();
            cell.SetSheetLabel(0, "附表1");
            if (pageCount > 1)
            {
                // New sheets are inserted after the template and each is copied from it, link
                // variables included, so the header repeats on every 附表 page.
                cell.InsertSheet(1, pageCount - 1);
                for (var i = 1; i < pageCount; i++)
                {
                    cell.CopySheet(i, 0);
                    LinkUtils.CopySheetVar(cell, 0, i);
                    cell.SetSheetLabel(i, string.Format("附表{0}", i + 1));
                }
            }

            // Labels are written after all pages exist because a block may cross a page boundary
            // and is then split by SubPageWriteAreaCellText.
            if (xiangciArea != null)
            {
                foreach (var text in xiangcis)
                {
                    SubPageWriteAreaCellText(cell, xiangciArea, text, pageRowCount);
                }
            }

            if (xiangmuArea != null)
            {
                foreach (var text in xiangmus)
                {
                    SubPageWriteAreaCellText(cell, xiangmuArea, text, pageRowCount);
                }
            }

            if (guidingvalueArea != null)
            {
                foreach (var text in guidingvalues)
                {
                    SubPageWriteAreaCellText(cell, guidingvalueArea, text, pageRowCount);
                }
            }

            if (sheijizhiArea != null)
            {
                foreach (var text in sheijizhis)
                {
                    // Only the text and row range are passed on to the writer.
                    var model = new SubPageModels.RowTextModel { Text = text.Text, StartRowIndex = text.StartRowIndex, EndRowIndex = text.EndRowIndex };
                    SubPageWriteAreaCellText(cell, sheijizhiArea, model, pageRowCount);
                }
            }

            if (shicezhiyupianchaArea != null)
            {
                foreach (var text in shicezhiyupiancha)
                {
                    SubPageWriteAreaCellText(cell, shicezhiyupianchaArea, text, pageRowCount);
                }
            }

            // Each value is written, and its final sheet, row and column are recorded with its
            // value, flags, design value and project number.
            foreach (var jianyanjieguo in jianyanjieguos)
            {
                var position = new CellPosition();
                var projectPosistion = new SubPageModels.ValueCellModel();
                SubPageWriteValue(cell, jianyanjieguoArea, jianyanjieguo, pageRowCount, failNumberIconType, ref position);
                // The stored sheet index is one above the sub-page sheet the value was written to.
                projectPosistion.Sheet = position.Sheet + 1;
                projectPosistion.Row = position.Row;
                projectPosistion.Col = position.Col;
                // The value is read back from the text just written, so blank text gives null.
                projectPosistion.Value = !string.IsNullOrEmpty(jianyanjieguo.Text?.Trim()) ? Convert.ToDouble(jianyanjieguo.Text) : (double?)null;
                projectPosistion.OverProof = jianyanjieguo.OverProof;
                projectPosistion.DesignValue = jianyanjieguo.DesignValue;
                projectPosistion.Number = jianyanjieguo.Number;
                projectPosistions.Add(projectPosistion);
            }
        }

        /// <summary>
        /// Maps a flat row index to its page: with 20 rows per page, RowIndex 27 and ColIndex 3 go
        /// to sheet 1, row StartRow + 7, column StartCol + 3. The position used is returned through
        /// cellPosition.
        /// </summary>
        private void SubPageWriteValue(AxCell cell, CellArea area, SubPageModels.PositionTextModel positionText, int pageRowCount, FailNumberIconType failNumberIconType, ref CellPosition cellPosition)
        {
            var index = positionText.RowIndex / pageRowCount;
            var col = area.StartCol + positionText.ColIndex;
            var row = area.StartRow + positionText.RowIndex % pageRowCount;
            var position = new CellPosition { Sheet = index, Row = row, Col = col };
            CellUtils.SetCellString(cell, position, positionText.Text);
            if (positionText.OverProof)
            {
                SetFailImage(cell, position, failNumberIconType);
            }

            cellPosition = position;
        }

        /// <summary>
        /// Writes one label over a flat row range, splitting it at page boundaries: each page gets
        /// its own merged slice with the text repeated. With 20 rows per page, rows 15–42 become
        /// sheet 0 offsets 15–19, sheet 1 offsets 0–19 and sheet 2 offsets 0–2.
        /// </summary>
        private void SubPageWriteAreaCellText(AxCell cell, CellArea area, SubPageModels.RowTextModel rowText, int pageRowCount)
        {
            // An inverted range describes a block with no rows and is rejected.
            if (rowText.StartRowIndex > rowText.EndRowIndex)
            {
                throw new InvalidOperationException();
            }

            var startIndex = rowText.StartRowIndex / pageRowCount;
            var endIndex = rowText.EndRowIndex / pageRowCount;
            for (var sheetIndex = startIndex; sheetIndex <= endIndex; sheetIndex++)
            {
                int startRowstartOffset;
                if (sheetIndex == startIndex)
                {
                    startRowstartOffset = rowText.StartRowIndex % pageRowCount;
                }
                else
                {
                    startRowstartOffset = 0;
                }

                int endRowstartOffset;
                if (sheetIndex == endIndex)
                {
                    endRowstartOffset = rowText.EndRowIndex % pageRowCount;
                }
                else
                {
                    endRowstartOffset = pageRowCount - 1;
                }

                var mergeArea = new CellArea
                {
                    Sheet = sheetIndex,
                    StartRow = area.StartRow + startRowstartOffset,
                    EndRow = area.StartRow + endRowstartOffset,
                    StartCol = area.StartCol,
                    EndCol = area.EndCol
                };
                // The text is written at the position returned by the merge.
                var position = cell.MergeCells(mergeArea);
                CellUtils.SetCellString(cell, position, rowText.Text);
            }
        }

        #region ICommandHandler<ComputeProjectPointCommand> Members

        /// <summary>
        /// Computes a point count per project: for each capacity type configured on the project, a
        /// non-null, non-negative capacity value from the command is converted by
        /// ComputePointByCapacity and the results are added. The result maps each project Number to
        /// its total.
        /// </summary>
        public void Handle(ComputeProjectPointCommand command)
        {
            if (!(command.CapacityValues?.Count > 0))
            {
                throw new ArgumentNullException(nameof(command.CapacityValues));
            }

            if (!(command.BaoGaoDangProjects?.Count > 0) && !(command.PingDingBiaoProjects?.Count > 0))
            {
                throw new ArgumentException("BaoGaoDangProjects and PingDingBiaoProjects is empty");
            }

            // BaoGaoDang projects take precedence; PingDingBiao projects are used only when the
            // BaoGaoDang list is null or empty.
            Dictionary<string, Dictionary<string, AmountSetting>> baoGaoDangProjectCapacityAmountSettings;
            if (command.BaoGaoDangProjects?.Count > 0)
            {
                baoGaoDangProjectCapacityAmountSettings = command.BaoGaoDangProjects.MappingDictionary(m => m.Number, m => m.CapacityAmountSettings);
            }
            else if (command.PingDingBiaoProjects?.Count > 0)
            {
                baoGaoDangProjectCapacityAmountSettings = command.PingDingBiaoProjects.MappingDictionary(m => m.Number, m => m.CapacityAmountSettings);
            }
            else
            {
                throw new InvalidOperationException();
            }

            var projectPoints = new Dictionary<string, int>();
            foreach (var baoGaoDangProjectCapacityAmountSettingPair in baoGaoDangProjectCapacityAmountSettings)
            {
                var projectNumber = baoGaoDangProjectCapacityAmountSettingPair.Key;
                var capacityAmountSettings = baoGaoDangProjectCapacityAmountSettingPair.Value;

                var point = 0;
                // 可能找不到设置项的配置，这种情况有可能是构建项检测时返回默认点数了
                if (capacityAmountSettings?.Count > 0)
                {
                    foreach (var capacityAmountSettingPair in capacityAmountSettings)
                    {
                        var capacityType = capacityAmountSettingPair.Key;
                        var amountSetting = capacityAmountSettingPair.Value;

                        // 没有容量值的配置项会被忽略
                        if (command.CapacityValues.TryGetValue(capacityType, out var capacityValue))
                        {
                            // A null or negative capacity is skipped, so it adds nothing rather
                            // than lowering the total.
                            if (capacityValue != null && capacityValue >= 0)
                            {
                                point += ComputePointByCapacity(capacityValue.Value, amountSetting, command.CapacityValues);
                            }
                        }
                    }
                }

                // A project without settings, or whose capacity types have no usable value, is
                // still listed with 0 points.
                projectPoints.Add(projectNumber, point);
            }

            command.ReturnProjectPoints = projectPoints;
        }

        #endregion ICommandHandler<ComputeProjectPointCommand> Members

        #region ICommandHandler<BuildProjectValueCommand> Members

        /// <summary>
        /// Builds the point values for each project. With a random setting and Config.FillRandom, a
        /// share of points is chosen to pass, pass and fail flags are shuffled, and a random value
        /// is drawn for each point in its passing or failing range; otherwise every point gets an
        /// empty value. Every project must have Point above 0 and exactly Point design values, read
        /// by point index.
        /// </summary>
        public void Handle(BuildProjectValueCommand command)
        {
            if (!(command.ProjectInfos?.Count > 0))
            {
                throw new ArgumentNullException(nameof(command.ProjectInfos));
            }

            // A non-positive point count is rejected with an ArgumentNullException named Point.
            if (command.ProjectInfos.XAny(m => m.Value.Point <= 0))
            {
                throw new ArgumentNullException("Point");
            }

            if (command.Config == null)
            {
                throw new ArgumentNullException(nameof(command.Config));
            }

            // Design values are read by point index below, so their count must match Point
            // exactly.
            if (command.ProjectInfos.XAny(m => m.Value.Point != m.Value.DesignValues?.Count))
            {
                throw new BizException("应测点数与设计值数组数量不一致");
            }

            var returnValue = new Dictionary<string, List<BuildProjectValueCommand.ValueModel>>();
            foreach (var projectInfo in command.ProjectInfos)
            {
                var number = projectInfo.Key;
                var info = projectInfo.Value;

                var point = info.Point;
                var randomSetting = info.RandomSetting;
                var valueModels = new List<BuildProjectValueCommand.ValueModel>();
                for (int i = 0; i < valueModels.Count; i++)
                {
                    valueModels[i].DesignValue = info.DesignValues[i];
                }

                if (randomSetting != null && command.Config.FillRandom)
                {
                    // 合格点数百分比
                    int passPercent;
                    // When the random range [MinValue, MaxValue] lies inside the threshold
                    // [StartValue, EndValue], every drawn value would pass, so all points are
                    // marked passing.
                    if (randomSetting.MaxValue <= randomSetting.EndValue && randomSetting.MinValue >= randomSetting.StartValue)
                    {
                        // 随机数范围完全再阈值范围内的情况下，合格数点占100%
                        passPercent = 100;
                    }
                    else
                    {
                        // 点数越少，合格率越高
                        // 这么设置的原因是：点数越少时，概率会非常小，扔随机个数时必然会超界，导致所有点都失败
                        var p1 = (point - 1) * 1.0 / point * 100;
                        if (p1 < command.Config.RandomPassPercentStart)
                        {
                            passPercent = 100;
                        }
                        else
                        {
                            passPercent = RandomUtils.CreateRandom().Next(command.Config.RandomPassPercentStart, command.Config.RandomPassPercentEnd + 1);
                        }
                    }

                    // 合格点数
                    var passPointCount = (1.0 * point * passPercent / 100).CellingValue();
                    // 不合格点数
                    var noPassPointCount = point - passPointCount;

                    // Passing points are rounded up: 7 points at 85 percent is 5.95, so 6 true
                    // flags and 1 false flag, one flag per point.
                    var noPassRand = new List<bool>();
                    for (var i = 0; i < passPointCount; i++)
                    {
                        noPassRand.Add(true);
                    }

                    for (var i = 0; i < noPassPointCount; i++)
                    {
                        noPassRand.Add(false);
                    }

                    // 打乱合格与不合格点顺序
                    noPassRand = CollectionUtils.Intermingle(noPassRand);

                    // The chosen number of decimals is passed to CreateRandomNumber for every
                    // point of the project.
                    int decmalDigital;
                    if (randomSetting.StartValue == 0 && randomSetting.EndValue == 2)
                    {
                        // 0-2随机设置时，小数位由客户端设置
                        decmalDigital = command.Config.Less2RandomDecimalDigits;
                    }
                    else
                    {
                        decmalDigital = command.Config.RandomDecimalDigits;
                    }

                    for (int i = 0; i < noPassRand.Count; i++)
                    {
                        // false代表不合格点，true代表合格点
                        bool overproof = !noPassRand[i];
                        // Flag i pairs with design value i, so the shuffle decides which design
                        // values receive failing points.
                        var designValue = info.DesignValues[i];

                        double startValue, endValue, minValue, maxValue;
                        // Percent settings scale all four bounds by the point's design value:
                        // design 50 with StartValue -10 gives a bound of -5.
                        if (randomSetting.IsPercenty)
                        {
                            // 百分制
                            startValue = designValue * randomSetting.StartValue / 100;
                            endValue = designValue * randomSetting.EndValue / 100;
                            minValue = designValue * randomSetting.MinValue / 100;
                            maxValue = designValue * randomSetting.MaxValue / 100;
                        }
                        else
                        {
                            startValue = randomSetting.StartValue;
                            endValue = randomSetting.EndValue;
                            minValue = randomSetting.MinValue;
                            maxValue = randomSetting.MaxValue;
                        }

                        // 按合格与否生成随机数
                        double randomValue;
                        // The first argument is true for passing points and false for failing
                        // ones; the same four bounds are passed either way.
                        if (overproof)
                        {
                            randomValue = CommonUtils.CreateRandomNumber(false, decmalDigital, startValue, endValue, minValue, maxValue);
                        }
                        else
                        {
                            randomValue = CommonUtils.CreateRandomNumber(true, decmalDigital, startValue, endValue, minValue, maxValue);
                        }

                        valueModels.Add(new BuildProjectValueCommand.ValueModel
                        {
                            Value = randomValue,
                            DesignValue = designValue,
                            OverProof = overproof
                        });
                    }
                }
                else
                {
                    // Without random filling every point still gets an entry, holding its design
                    // value and no measured value, so later steps see the full point count.
                    for (int i = 0; i < point; i++)
                    {
                        valueModels.Add(new BuildProjectValueCommand.ValueModel
                        {
                            Value = null,
                            OverProof = false,
                            DesignValue = info.DesignValues[i]
                        });
                    }
                }

                returnValue.Add(number, valueModels);
            }

            command.ReturnProjectValues = returnValue;
        }

        #endregion ICommandHandler<BuildProjectValueCommand> Members

        #region ICommandHandler<HandleBaoGaoDangCommand> Members

        /// <summary>
        /// Fills a BaoGaoDang workbook. Each setting is paired with its data by Number; per project
        /// the design value, average, random text and name suffix cells are written, then values go
        /// into the main-page value area when they fit, else are queued for the sub-pages, and
        /// projects without values go to HandleNoValueCell. Sheets beyond the highest setting sheet
        /// are removed, queued projects are laid out on a pooled sub-page cell merged in after the
        /// main sheets, and finally link cells for sheet counts, sheet numbers, table name and
        /// table number are refreshed.
        /// </summary>
        public void Handle(HandleBaoGaoDangCommand command)
        {
            if (!(command.ProjectDatas?.Count > 0))
            {
                throw new ArgumentNullException(nameof(command.ProjectDatas));
            }

            if (command.SubPageCellTemplate == null)
            {
                throw new ArgumentNullException(nameof(command.SubPageCellTemplate));
            }

            if (command.Cell == null)
            {
                throw new ArgumentNullException(nameof(command.Cell));
            }

            var xCell = command.Cell;
            var baoGaoDang = command.Cell.GetBaoGaoDang(true);
            if (!(baoGaoDang?.Projects?.Count > 0))
            {
                throw new BizException("报告单项设置为空");
            }

            // Later lookups by Number expect a single setting per Number, so duplicates are
            // rejected before anything is written.
            if (baoGaoDang.Projects.XGroup(m => m.Number).XAny(m => m.List.Count > 1))
            {
                throw new BizException("报告单存在编号相同的项");
            }

            var projectDatas = new List<HandleBaoGaoDangCommand.ProjectDataModel>();
            foreach (var projectSetting in baoGaoDang.Projects)
            {
                // A setting without matching data gets an empty entry, so every setting is
                // processed and receives its placeholder text.
                var projectData = command.ProjectDatas.XFind(m => m.Number == projectSetting.Number);
                if (projectData == null)
                {
                    // 随机超出阈值的项可能走不到这里，这种情况下创建空项
                    projectData = new HandleBaoGaoDangCommand.ProjectDataModel { Number = projectSetting.Number, DesignValue = null, ValueCells = null };
                }

                projectDatas.Add(projectData);
            }

            var subPageProjectModels = new List<SubPageModels.ProjectModel>();

            // 按设置项循环填充
            foreach (var projectData in projectDatas)
            {
                var projectSetting = baoGaoDang.Projects.XFind(m => m.Number == projectData.Number);
                // command.UserData.ProjectDatas is read without a null check, so it must be set; a
                // project missing from it gets a null suffix and random text.
                var userProject = command.UserData.ProjectDatas.XFind(m => m.Number == projectData.Number);
                // 有设计值位置则填写
                if (projectSetting.DesignValuePosition != null)
                {
                    // A missing design value writes null, clearing the cell.
                    CellUtils.SetCellString(xCell, projectSetting.DesignValuePosition, projectData.DesignValue.HasValue ? projectData.DesignValue.Value.ToString() : null);
                }

                // 检验结果保留位数
                if (projectSetting.AverageValuePosition != null)
                {
                    HandleAverage(command, projectData, projectSetting);
                }

                if (projectSetting.RandomTextPosition != null)
                {
                    CellUtils.SetCellString(xCell, projectSetting.RandomTextPosition, userProject?.UserRandomText);
                }

                if (projectSetting.NameSuffixPosition != null)
                {
                    CellUtils.SetCellString(xCell, projectSetting.NameSuffixPosition, userProject?.NameSuffix);
                }

                // Projects without values go to HandleNoValueCell; otherwise the main page is
                // tried first and the sub-pages take the values only when the main-page area
                // cannot hold them.
                if (!(projectData.ValueCells?.Count > 0))
                {
                    HandleNoValueCell(xCell, projectSetting);
                }
                else
                {
                    if (!HandleMainPageValueArea(command, xCell, projectSetting, projectData))
                    {
                        HandleSubPageValueArea(command, subPageProjectModels, projectData, projectSetting, userProject);
                    }
                }
            }

            // 转为单页格式
            var maxWriteMainValueAreaSheet = CollectionUtils.Max(baoGaoDang.Projects.Mapping(m => m.Position.Sheet).XDistinct());
            // Sheets after the last sheet that holds a project position are removed together with
            // their link models, so the main workbook ends at that sheet before the sub-pages are
            // appended.
            var sheetCount = xCell.GetTotalSheets();
            if (sheetCount > maxWriteMainValueAreaSheet + 1)
            {
                var removeSheetCount = sheetCount - (maxWriteMainValueAreaSheet + 1);
                // Links on the sheets to be removed are deleted first; links on kept sheets stay.
                foreach (var linkModel in LinkUtils.GetCellLinkModels(xCell))
                {
                    if (linkModel.Sheet <= maxWriteMainValueAreaSheet)
                    {
                        continue;
                    }

                    LinkUtils.DeleteCellLinkModel(xCell, linkModel.Position);
                }

                xCell.DeleteSheet(maxWriteMainValueAreaSheet + 1, removeSheetCount);
            }

            // 子页数据
            if (subPageProjectModels.Count > 0)
            {
                // The sub-page cell is a pooled copy of the template; SubPageFillInfoAction, if
                // given, fills its header before HandleSubPage copies the sheet.
                var subCell = CellUtils.GetCellFromPool(command.SubPageCellTemplate);
                command.SubPageFillInfoAction?.Invoke(subCell);
                var valueCells = new List<SubPageModels.ValueCellModel>();
                HandleSubPage(subCell, subPageProjectModels, command.FailNumberIconType, ref valueCells);
                var userValues = new List<BaoGaoDangValueDataModel.ValueModel>();
                foreach (var item in valueCells)
                {
                    userValues.Add(new BaoGaoDangValueDataModel.ValueModel
                    {
                        Number = item.Number,
                        Sheet = item.Sheet,
                        Row = item.Row,
                        Col = item.Col,
                        Value = item.Value,
                        DesignValue = item.DesignValue.GetValueOrDefault(),
                        OverProof = item.OverProof
                    });
                }

                // Value positions are saved into the main cell before the sub-page sheets are
                // merged in.
                GongLuUtils.SaveBaoGaoDangUserValuePostionData(xCell, userValues);
                // 合并子页到主页中
                var oldSheetCount = xCell.GetSheetCount(); // 当前主表的表页数量
                CellUtils.MergeSheet(xCell, subCell);
                // Each sub-page link is set again in the main cell with its sheet shifted by the
                // main sheet count taken before merging, e.g. sub sheet 1 after 3 main sheets
                // becomes sheet 4.
                for (var i = subCell.GetSheetCount() - 1; i >= 0; i--)
                {
                    foreach (var linkModel in LinkUtils.GetCellLinkModels(subCell))
                    {
                        if (linkModel.Sheet == i)
                        {
                            // 修正链接指向的表页
                            var newModel = LinkUtils.ChangeLinkModelSheet(linkModel, linkModel.Sheet + oldSheetCount);
                            LinkUtils.SetLinkModel(xCell, newModel.Position, newModel);
                        }
                    }
                }

                // 释放附表模板
                CellUtils.ReleaseCellToPool(subCell);
            }

            // 上面步骤中，表页删除和添加会导致动态链接错乱，这里手动修正一次总表页动态链接
            var sheetCount1 = xCell.GetSheetCount();
            // Both delegates are optional; a null or empty result leaves the matching link cells
            // unchanged.
            var tableName = command.GetTableNameFunc?.Invoke();
            var tableNumber = command.GetTableNumberFunc?.Invoke();
            var cellLinkModels = xCell.GetCellLinkModels();
            // Link cells are recognised by their note codes: e50302 and e50102 receive the last
            // sheet index, e50301 and e50101 their own sheet index, e50303 and e50403 the table
            // name with the （附表） suffix, and e50304 and e50404 the table number.
            foreach (var cellLinkModel in cellLinkModels)
            {
                if (!string.IsNullOrEmpty(cellLinkModel.Note))
                {
                    if (cellLinkModel.Note == "e50302" || cellLinkModel.Note == "e50102")
                    {
                        // With five sheets this writes 4, the index of the last one.
                        xCell.SetCellString(cellLinkModel.Position, (sheetCount1 - 1).ToString());
                    }

                    if (cellLinkModel.Note == "e50301" || cellLinkModel.Note == "e50101")
                    {
                        xCell.SetCellString(cellLinkModel.Position, cellLinkModel.Position.Sheet.ToString());
                    }

                    if (!string.IsNullOrEmpty(tableName))
                    {
                        if (cellLinkModel.Note == "e50303")
                        {
                            xCell.SetCellString(cellLinkModel.Position, tableName + "（附表）");
                        }
                    }

                    if (!string.IsNullOrEmpty(tableNumber))
                    {
                        if (cellLinkModel.Note == "e50304")
                        {
                            xCell.SetCellString(cellLinkModel.Position, tableNumber);
                        }
                    }

                    if (!string.IsNullOrEmpty(tableName))
                    {
                        if (cellLinkModel.Note == "e50403")
                        {
                            xCell.SetCellString(cellLinkModel.Position, tableName + "（附表）");
                        }
                    }

                    if (!string.IsNullOrEmpty(tableNumber))
                    {
                        if (cellLinkModel.Note == "e50404")
                        {
                            xCell.SetCellString(cellLinkModel.Position, tableNumber);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 删除单页
        /// </summary>
        /// <param name="cell">XCell实例</param>
        /// <param name="sheet">表页</param>
        public void DeleteSheet(AxCell cell, int sheet)
        {
            // 修正负索引
            if (sheet < 0)
            {
                return;
            }

            // totalSheets is the last valid sheet index; an index beyond it, like a negative one,
            // is ignored.
            var totalSheets = cell.GetTotalSheets() - 1;
            // 超出表页数量
            if (sheet > totalSheets)
            {
                return;
            }

            // 清理表页相关动态链接
            LinkUtils.ClearSheetLink(cell, sheet);
            // 将该表页后面的动态链接向前移动
            if (totalSheets > sheet)
            {
                // Done before the sheet is deleted so the moved variables match the following
                // sheets' indices after renumbering.
                LinkUtils.MoveSheetLinkVarForward(cell, sheet + 1, totalSheets);
            }

            // 删除单页
            cell.DeleteSheet(sheet, 1);
        }

        /// <summary>
        /// Tries to write a project's values into its main-page value area and returns true only if
        /// it did. The area becomes a position grid, is cleared of text and images, and is written
        /// when it is large enough for the layout and every value shares one design value;
        /// otherwise it returns false, leaving the area cleared, and the caller moves the values to
        /// the sub-pages.
        /// </summary>
        private bool HandleMainPageValueArea(HandleBaoGaoDangCommand command, AxCell cell, BaoGaoDangProject projectSetting, HandleBaoGaoDangCommand.ProjectDataModel projectData)
        {
            var writed = false;
            if (projectSetting.RandomArea != null)
            {
                var positions = GetMainPageValueAreaPositions(cell, projectSetting.RandomArea);
                // A 1×1 grid means the whole area reads as one cell; it is unmerged and, when a
                // template cell from GetMbCellFunc has exactly the same area, that template's
                // merged sub-areas are merged again so the grid follows the template layout.
                if (positions != null && positions.GetLength(0) == 1 && positions.GetLength(1) == 1)
                {
                    // 当值区为1x1时，需要将旁自动合并取消掉
                    var originValueArea = CellUtils.UnMergeCells(cell, positions[0, 0]);
                    var mbCell = command.GetMbCellFunc?.Invoke();
                    if (mbCell != null)
                    {
                        // 尝试读取模板的值区，如果值区未被合并过，则源值区会与模板的值区一致
                        var mbProject = mbCell.GetBaoGaoDang(true)?.Projects?.Find(m => m.Number == projectSetting.Number);
                        var mbArea = mbProject?.RandomArea;
                        // The template's area is used only when its sheet and bounds match
                        // exactly; otherwise the area stays unmerged.
                        if (mbArea != null && mbArea.Sheet == projectSetting.RandomArea.Sheet && mbArea.StartRow == projectSetting.RandomArea.StartRow && mbArea.EndRow == projectSetting.RandomArea.EndRow && mbArea.StartCol == projectSetting.RandomArea.StartCol && mbArea.EndCol == projectSetting.RandomArea.EndCol)
                        {
                            var mbPositions = mbCell.GetCellPositions(mbArea);
                            foreach (var mbArePosition in mbPositions)
                            {
                                var mbCellArea = mbCell.GetAreaOnPostion(mbArePosition);
                                if (mbCellArea.EndRow > mbCellArea.StartRow || mbCellArea.EndCol > mbCellArea.StartCol)
                                {
                                    // 尝试合并值区
                                    cell.MergeCells(mbCellArea);
                                }
                            }
                        }
                    }

                    // 重新计算单元格位置
                    positions = GetMainPageValueAreaPositions(cell, originValueArea);
                }

                // Every position is cleared of text and image first, so old values and markers
                // never remain beside the new ones.
                if (positions?.Length > 0)
                {
                    var upper = positions.GetUpperBound(0);
                    var cols = positions.GetUpperBound(1);
                    for (var row = positions.GetLowerBound(0); row <= upper; row++)
                    {
                        for (var col = positions.GetLowerBound(1); col <= cols; col++)
                        {
                            var position1 = positions[row, col];
                            CellUtils.DeleteImage(cell, position1);
                            CellUtils.SetCellString(cell, position1, string.Empty);
                        }
                    }

                    // count is the number of positions; the stacked layouts divide it by rows per
                    // value, e.g. 6 rows by 2 columns give 12 positions, holding 12 / 3 = 4 values
                    // as design, actual and deviation triples.
                    var count = positions.Length;
                    var rows = positions.GetLength(0);
                    var cols2 = positions.GetLength(1);
                    var userValues = new List<BaoGaoDangValueDataModel.ValueModel>();
                    switch (projectSetting.ValueAreaType)
                    {
                        // Single-row layouts need one position per value and a single distinct
                        // design value among the values, with all-null counting as one; otherwise
                        // nothing is written and the values go to the sub-pages.
                        case BaoGaoDangValueAreaType.MeasuredValue:
                        case BaoGaoDangValueAreaType.DeviationValue:
                            // 检查服务器返回的设计值是否一致
                            if ((count >= projectData.ValueCells.Count) && (projectData.ValueCells.Mapping(m => m.DesignValue).XDistinct().Count == 1))
                            {
                                if (projectSetting.ValueAreaType == BaoGaoDangValueAreaType.DeviationValue)
                                {
                                    var values = new List<BaoGaoDangValueDataModel.ValueModel>();
                                    MainPageWriteDeviationValues(command.Cell, positions, projectData, command.FailNumberIconType, ref values);
                                    userValues.AddRange(values);

                                }
                                else if (projectSetting.ValueAreaType == BaoGaoDangValueAreaType.MeasuredValue)
                                {
                                    var values = new List<BaoGaoDangValueDataModel.ValueModel>();
                                    MainPageWriteMeasuredValues(command.Cell, positions, projectData, ref values);
                                    userValues.AddRange(values);
                                }
                                else
                                {
                                    throw new InvalidOperationException();
                                }

                                writed = true;
                            }

                            break;

                        case BaoGaoDangValueAreaType.DesignMeasuredDeviationValue:
                            // Triple rows need a row count divisible by 3 and count / 3 at least
                            // the value count, e.g. 6 rows by 4 columns hold 8 values.
                            if ((rows >= 3) && ((rows % 3) == 0))
                            {
                                if ((count / 3 >= projectData.ValueCells.Count) && (projectData.ValueCells.Mapping(m => m.DesignValue).XDistinct().Count == 1))
                                {
                                    var values = new List<BaoGaoDangValueDataModel.ValueModel>();
                                    MainPageWriteDesignMeasuredDeviationValues(command.Cell, positions, projectData, command.FailNumberIconType, ref values);
                                    userValues.AddRange(values);
                                    writed = true;
                                }
                            }

                            break;

                        case BaoGaoDangValueAreaType.MeasuredDeviationValue:
                            // Paired rows need an even row count and count / 2 at least the value
                            // count, e.g. 4 rows by 5 columns hold 10 values.
                            if ((rows >= 2) && ((rows % 2) == 0))
                            {
                                if ((count / 2 >= projectData.ValueCells.Count) && (projectData.ValueCells.Mapping(m => m.DesignValue).XDistinct().Count == 1))
                                {
                                    var values = new List<BaoGaoDangValueDataModel.ValueModel>();
                                    MainPageWriteMeasuredDeviationValues(command.Cell, positions, projectData, command.FailNumberIconType, ref values);
                                    userValues.AddRange(values);
                                    writed = true;
                                }
                            }

                            break;

                        default:
                            throw new ArgumentOutOfRangeException(nameof(projectSetting.ValueAreaType));
                    }

                    // 保存主页用户数据
                    if (userValues.Count > 0)
                    {
                        // Main-page positions are saved only when something was written.
                        GongLuUtils.SaveBaoGaoDangUserValuePostionData(cell, userValues);
                    }
                }
            }

            return writed;
        }

        /// <summary>
        /// Queues a project for the sub-pages and marks the main page: the design value cell and
        /// the merged value area both get BaoGaoDangMainPageSeeDetails, and any icon on the area is
        /// removed. For DesignMeasuredDeviationValue the queued project carries no common design
        /// value when any cell's design differs from the project's. UserRandomText joins
        /// ValueDescription and the user's text, and null parts add nothing to it.
        /// </summary>
        private void HandleSubPageValueArea(HandleBaoGaoDangCommand command, List<SubPageModels.ProjectModel> subPageProjectModels, HandleBaoGaoDangCommand.ProjectDataModel projectData, BaoGaoDangProject projectSetting, BaoGaoDangDataModel.ProjectDataModel userProject)
        {
            if (projectData.ValueCells?.Count > 0)
            {
                CellUtils.SetCellString(command.Cell, projectSetting.DesignValuePosition, BaoGaoDangMainPageSeeDetails);
            }

            double? subPageDesignValue;
            if (projectSetting.ValueAreaType == BaoGaoDangValueAreaType.DesignMeasuredDeviationValue && projectData.ValueCells.XAny(m =>
            {
                var v1 = m.DesignValue;
                var designValue = projectData.DesignValue;
                // Both the numbers and their presence are compared, so a null design on one side
                // and a value on the other count as different.
                return v1.GetValueOrDefault() != designValue.GetValueOrDefault() || v1.HasValue != designValue.HasValue;
            }))
            {
                subPageDesignValue = null;
            }
            else
            {
                subPageDesignValue = projectData.DesignValue;
            }

            subPageProjectModels.Add(
                new SubPageModels.ProjectModel
                {
                    DesignValue = subPageDesignValue,
                    ValueCells = projectData.ValueCells.Mapping(m => new SubPageModels.ValueCellModel
                    {
                        Value = m.Value,
                        OverProof = m.OverProof,
                        DesignValue = m.DesignValue,
                    }),
                    Setting = projectSetting,
                    NameSuffix = userProject?.NameSuffix,
                    UserRandomText = projectSetting.ValueDescription + userProject?.UserRandomText
                }
            );
            if (projectSetting.RandomArea != null)
            {
                // The area becomes one merged cell holding the see-details text.
                var mergePosition = command.Cell.MergeCells(projectSetting.RandomArea);
                CellUtils.SetCellString(command.Cell, mergePosition, BaoGaoDangMainPageSeeDetails);
                CellUtils.DeleteImage(command.Cell, mergePosition);
            }
        }

        /// <summary>
        /// For a project without values, merges its value area and writes NoText there unless the
        /// existing text contains one of the listed phrases, in which case the template text is
        /// kept. Because short entries such as 类 and 无 are matched as substrings, any text
        /// containing them is kept.
        /// </summary>
        private void HandleNoValueCell(AxCell cell, BaoGaoDangProject projectSetting)
        {
            if (projectSetting.RandomArea != null)
            {
                var mergePosition = CellUtils.MergeCells(cell, projectSetting.RandomArea);
                // This cell API takes column, row and sheet in that order.
                var text = cell.GetCellString(mergePosition.Col, mergePosition.Row, mergePosition.Sheet);
                var validTexts = new List<string>() {
                    "超声",
                    "射线",
                    "类",
                    "无空洞",
                    "无杂物",
                    "符合要求",
                    "详见施工记录",
                    "符合设计要求",
                    "见测表",
                    "三维检测报告",
                    "无",
                    "检验合格",
                    "详见",
                    BaoGaoDangMainPageSeeDetails,
                    "密实"
                };
                var valid = true;
                foreach (var validText in validTexts)
                {
                    if (text.Contains(validText))
                    {
                        valid = false;
                    }
                }

                if (valid)
                {
                    // 删除值区文字和删除对号或叉
                    CellUtils.DeleteImage(cell, mergePosition);
                    CellUtils.SetCellString(cell, mergePosition, NoText);
                }
            }
        }

        /// <summary>
        /// Writes a project's average when IsAverage is set. MeasuredValue averages design plus
        /// value, other types average the stored values. Missing values count as 0 but stay in the
        /// divisor: 2, null and 4 give 6 / 3 = 2. The result is also stored in AverageValue and
        /// formatted with 0 to 3 decimals from AverageDecimalDigits, other settings giving whole
        /// numbers; without values or without IsAverage the cell gets NoText.
        /// </summary>
        private void HandleAverage(HandleBaoGaoDangCommand command, HandleBaoGaoDangCommand.ProjectDataModel projectData, BaoGaoDangProject projectSetting)
        {
            List<double?> valueCells = new List<double?>();
            var hasValue = projectData.ValueCells != null && projectData.ValueCells.Count > 0;
            if (hasValue) // 无值时不需要计算平均值
            {
                switch (projectSetting.ValueAreaType)
                {
                    case BaoGaoDangValueAreaType.MeasuredValue:
                        foreach (var v in projectData.ValueCells)
                        {
                            var design = v.DesignValue ?? projectData.DesignValue;
                            var value = v.Value;
                            // A missing design or value makes actual null, which then counts as 0
                            // in the average.
                            var actual = design + value;
                            valueCells.Add(actual);
                        }

                        break;
                    default:
                        foreach (var v in projectData.ValueCells)
                        {
                            valueCells.Add(v.Value);
                        }

                        break;
                }
            }

            if (projectSetting.IsAverage)
            {
                if (valueCells.Count > 0)
                {
                    double? avgValue = valueCells.XSum(x => x ?? 0) / valueCells.Count;
                    projectData.AverageValue = avgValue;
                    string format;
                    switch (command.AverageDecimalDigits)
                    {
                        case 0:
                            {
                                format = "0";
                            }
                            break;

                        case 1:
                            {
                                format = "0.0";
                            }
                            break;

                        case 2:
                            {
                                format = "0.00";
                            }
                            break;

                        case 3:
                            {
                                format = "0.000";
                            }
                            break;

                        default:
                            format = "0";
                            break;
                    }

                    CellUtils.SetCellString(command.Cell, projectSetting.AverageValuePosition, avgValue.HasValue ? avgValue.Value.ToString(format) : string.Empty);
                }
                else
                {
                    CellUtils.SetCellString(command.Cell, projectSetting.AverageValuePosition, NoText);
                }
            }
            else
            {
                CellUtils.SetCellString(command.Cell, projectSetting.AverageValuePosition, NoText);
            }
        }

        #endregion ICommandHandler<HandleBaoGaoDangCommand> Members

        #region ICommandHandler<HandlePingDingBiaoCommand> Members
        /// <summary>
        /// Fills a PingDingBiao workbook. Main-page cells for each project get record text,
        /// average, pass rate and pass description, from numeric values or, for projects without
        /// values, from their text models. The sheets holding value areas then act as sub-page
        /// templates: values are chunked by the number of cells in each area, extra pages are
        /// copied from the templates after them, and values and fail markers are written page by
        /// page.
        /// </summary>
        public void Handle(HandlePingDingBiaoCommand command)
        {
            // Either numeric values or text models must be supplied.
            if (!(command.ProjectValues?.Count > 0) && !(command.ValueCellTextModels?.Count > 0))
            {
                throw new ArgumentNullException(nameof(command.ProjectValues));
            }

            if (command.Cell == null)
            {
                throw new ArgumentNullException(nameof(command.Cell));
            }

            var xCell = command.Cell;
            var setting = command.Cell.GetPingDingBiao(true);
            if (!(setting?.Projects?.Count > 0))
            {
                throw new BizException("评定表项设置为空");
            }

            if (setting.Projects.XGroup(m => m.Number).XAny(m => m.List.Count > 1))
            {
                throw new BizException("评定表存在编号相同的项");
            }

            // 确保所有项都存在
            var projectValues = new List<HandlePingDingBiaoCommand.ProjectValuesModel>();
            // Each setting gets an entry, so settings without data still have their main-page
            // cells written.
            foreach (var projectSetting in setting.Projects)
            {
                var projectValue = command.ProjectValues?.Find(m => m.Number == projectSetting.Number);
                if (projectValue != null)
                {
                    projectValues.Add(projectValue);
                }
                else
                {
                    projectValues.Add(new HandlePingDingBiaoCommand.ProjectValuesModel { Number = projectSetting.Number });
                }
            }

            // 首先循环填充主表
            // 找到所有附表面板项目
            var subPanelProjects = new Dictionary<string, List<CellPosition>>();

            foreach (var projectValue in projectValues)
            {
                var projectSetting = setting.Projects.XFind(m => m.Number == projectValue.Number);
                if (!(projectValue.ValueCells?.Count > 0))
                {
                    // 空项
                    if (projectSetting.RecordPosition != null)
                    {
                        // Text models with Zhubiao 0 stand in for values: n of them give a record
                        // of n detected and n passed, a 100.00 pass rate and PassText.
                        var valueTexts = command.ValueCellTextModels.XFindAll(x => x.Number == projectValue.Number && x.Zhubiao == 0);

                        if (valueTexts != null && valueTexts.Count > 0)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.RecordPosition, string.Format(PingDingBiaoMainPageSeeDetailsTemplate, valueTexts.Count, valueTexts.Count));
                        }
                        else
                        {
                            CellUtils.SetCellString(xCell, projectSetting.RecordPosition, NoText);
                        }
                    }

                    if (projectSetting.AverageValuePosition != null)
                    {
                        CellUtils.SetCellString(xCell, projectSetting.AverageValuePosition, string.Empty);
                    }

                    if (projectSetting.PassRatePosition != null)
                    {
                        var validValueTexts = command.ValueCellTextModels.XFindAll(x => x.Number == projectValue.Number && x.Zhubiao == 0);
                        if (validValueTexts != null && validValueTexts.Count > 0)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.PassRatePosition, "100.00");
                        }
                        else
                        {
                            CellUtils.SetCellString(xCell, projectSetting.PassRatePosition, string.Empty);
                        }
                    }

                    if (projectSetting.PassDescriptionPosition != null)
                    {
                        var validValueTexts = command.ValueCellTextModels.XFindAll(x => x.Number == projectValue.Number && x.Zhubiao == 0);
                        if (validValueTexts != null && validValueTexts.Count > 0)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.PassDescriptionPosition, PassText);
                        }
                        else
                        {
                            CellUtils.SetCellString(xCell, projectSetting.PassDescriptionPosition, string.Empty);
                        }
                    }

                    if (projectSetting.NameSuffixPosition != null)
                    {
                        CellUtils.SetCellString(xCell, projectSetting.NameSuffixPosition, string.Empty);
                    }

                    if (projectSetting.RandomTextPosition != null)
                    {
                        CellUtils.SetCellString(xCell, projectSetting.RandomTextPosition, string.Empty);
                    }
                }
                else
                {
                    // Any empty point leaves the average and pass rate unknown, so those cells are
                    // cleared and the record shows the total with a blank pass count.
                    if (projectValue.ValueCells.XAny(m => !m.Value.HasValue))
                    {
                        var totalCells = projectValue.ValueCells.Count;

                        if (projectSetting.RecordPosition != null && totalCells > 0)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.RecordPosition, string.Format(PingDingBiaoMainPageSeeDetailsTemplate, totalCells, " "));
                        }
                        else if (projectSetting.RecordPosition != null && totalCells > 0)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.RecordPosition, string.Format(PingDingBiaoMainPageSeeDetailsTemplate, totalCells, " "));
                        }

                        if (projectSetting.AverageValuePosition != null)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.AverageValuePosition, string.Empty);
                        }

                        if (projectSetting.PassRatePosition != null)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.PassRatePosition, string.Empty);
                        }

                        if (projectSetting.PassDescriptionPosition != null)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.PassDescriptionPosition, PassText);
                        }
                    }
                    else
                    {
                        // 所有点都填了
                        var totalCells = projectValue.ValueCells.Count;
                        // With every point filled, a point passes unless OverProof; e.g. 9 of 10
                        // passing gives a pass rate of 90.00.
                        var passCount = projectValue.ValueCells.XFindAll(m => !m.OverProof).Count;
                        // Percent projects average value × 100 / design value: values 9.5 and 10.5
                        // with design 10 give 95 and 105, averaging 100.00.
                        var average = projectValue.ValueCells.XAverage(m =>
                        {
                            if (projectValue.IsPercentyRandom)
                            {
                                return (m.Value.Value * 100) / m.DesignValue;
                            }
                            else
                            {
                                return m.Value.Value;
                            }
                        });
                        string averageStr;
                        if (projectValue.IsPercentyRandom)
                        {
                            averageStr = average.ToString("0.00");
                        }
                        else
                        {
                            averageStr = average.ToString("0.00");
                        }

                        var passRate = passCount * 1.0 / totalCells * 100;

                        if (projectSetting.RecordPosition != null)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.RecordPosition, string.Format(PingDingBiaoMainPageSeeDetailsTemplate, totalCells, passCount));
                        }

                        if (projectSetting.AverageValuePosition != null)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.AverageValuePosition, averageStr);
                        }

                        if (projectSetting.PassRatePosition != null)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.PassRatePosition, passRate.ToString("0.00"));
                        }

                        if (projectSetting.PassDescriptionPosition != null)
                        {
                            CellUtils.SetCellString(xCell, projectSetting.PassDescriptionPosition, PassText);
                        }
                    }

                    if (projectSetting.NameSuffixPosition != null)
                    {
                        CellUtils.SetCellString(xCell, projectSetting.NameSuffixPosition, projectValue.NameSuffix);
                    }

                    if (projectSetting.RandomTextPosition != null)
                    {
                        CellUtils.SetCellString(xCell, projectSetting.RandomTextPosition, projectValue.RandomText);
                    }
                }
            }

            // Each project's RandomArea positions are looked up once and kept by Number; projects
            // without an area map to null.
            foreach (var projectSetting in setting.Projects)
            {
                if (projectSetting.RandomArea != null)
                {
                    var positions = CellUtils.GetCellPositions(xCell, projectSetting.RandomArea);
                    subPanelProjects.Add(projectSetting.Number, positions);
                }
                else
                {
                    subPanelProjects.Add(projectSetting.Number, null);
                }
            }

            // 获取所有附表的页数
            var sheets = setting.Projects.XFindAll(m => m.RandomArea != null).Mapping(m => m.RandomArea.Sheet).XDistinct().OrderByAsc(m => m);
            // 没有附表不需要处理附表
            if (!(sheets?.Count > 0))
            {
                return;
            }

            // 获取附表总页数以及表的范围
            var sheetEndIndex = sheets.XMax(m => m);
            // The template sheets must form a consecutive run, e.g. 2, 3 and 4; sheets 2 and 4
            // alone are rejected.
            var sheetStartIndex = sheets.XMin(m => m);
            // 附表页数大于实际值
            if (sheetEndIndex - sheetStartIndex + 1 != sheets.Count)
            {
                throw new BizException("附表页面不连续");
            }

            // 如果总表页数大于附表的最大范围,需要删除多余的附表之后的表页
            var sheetCount = xCell.GetSheetCount();
            // Everything after the last template sheet is deleted; extra sub-pages are added after
            // it.
            if (sheetCount - 1 > sheetEndIndex)
            {
                xCell.DeleteSheet(sheetEndIndex + 1, sheetCount - 1 - sheetEndIndex);
            }

            // 修改附表信息
            foreach (var project in setting.Projects)
            {
                // Template areas are emptied of text and icons before any copy is made, so every
                // copy starts blank.
                if (project.RandomArea != null)
                {
                    var positions = CellUtils.GetCellPositions(xCell, project.RandomArea);
                    foreach (var position in positions)
                    {
                        // 清空该位置内容
                        CellUtils.SetCellString(xCell, position, string.Empty);
                        // 清空该位置图片
                        CellUtils.DeleteImage(xCell, position);
                    }
                }

                var nameSuffix = projectValues.Find(m => m.Number == project.Number)?.NameSuffix;
                var randomText = projectValues.Find(m => m.Number == project.Number)?.RandomText;
                // Written on the template sheet, so the copies made below repeat it on every page.
                if (project.SubPageNameSuffixPosition != null)
                {
                    CellUtils.SetCellString(xCell, project.SubPageNameSuffixPosition, nameSuffix);
                }

                if (project.SubPageRandomTextPosition != null)
                {
                    CellUtils.SetCellString(xCell, project.SubPageRandomTextPosition, randomText);
                }
            }

            // 构建附表数据页
            var sheetModels = new Dictionary<int, List<PingDingSubPageModel>>();
            // 构建每页的附表文字项区模板
            foreach (var sheet in sheets)
            {
                // Each template sheet starts with one page model that stands for the template
                // sheet itself.
                var page = new List<PingDingSubPageModel>() { new PingDingSubPageModel { TemplateSheet = sheet, ProjectValues = new Dictionary<string, List<PingDingSubPageModel.ValueModel>>() } };
                sheetModels.Add(sheet, page);
            }

            foreach (var projectValue in projectValues)
            {
                var positions = subPanelProjects[projectValue.Number];
                var textCells = command.ValueCellTextModels.XFindAll(x => x.Number == projectValue.Number && x.Zhubiao == 0);
                // A project with text models is filled from them, and its numeric values are then
                // not placed on the sub-pages.
                if (textCells.Count > 0)
                {
                    // positions comes from the project's RandomArea, so a project with text models
                    // must have one.
                    var startSheet = positions[0].Sheet;
                    var cellsPerPage = positions.Count;
                    // Pages for the text: 25 texts on a 10-cell area need 3 pages holding 10, 10
                    // and 5.
                    var projectPageCount = (textCells.Count * 1.0 / cellsPerPage).CellingValue();
                    var pageModels = sheetModels[startSheet];
                    if (pageModels.Count < projectPageCount)
                    {
                        var addCount = projectPageCount - pageModels.Count;
                        for (var i = 0; i < addCount; i++)
                        {
                            // Added pages take their layout from the same template sheet.
                            pageModels.Add(new PingDingSubPageModel { TemplateSheet = startSheet, Sheet = null, ProjectValues = new Dictionary<string, List<PingDingSubPageModel.ValueModel>>(), ProjectTextValues = new Dictionary<string, List<PingDingSubPageModel.ValueTextModel>>() });
                        }
                    }

                    // 将总点数平均分配到每页中
                    for (var pageIndex = 0; pageIndex < projectPageCount; pageIndex++)
                    {
                        int itemCount;
                        if (pageIndex < projectPageCount - 1)
                        {
                            itemCount = cellsPerPage;
                        }
                        else
                        {
                            if (textCells.Count % cellsPerPage == 0)
                            {
                                itemCount = cellsPerPage;
                            }
                            else
                            {
                                itemCount = textCells.Count % cellsPerPage;
                            }
                        }

                        var tempValueCells = textCells.GetRange(pageIndex * cellsPerPage, itemCount);
                        // 直接设置文本值
                        if (pageModels[pageIndex].ProjectTextValues == null)
                        {
                            pageModels[pageIndex].ProjectTextValues = new Dictionary<string, List<PingDingSubPageModel.ValueTextModel>>();
                        }
                        pageModels[pageIndex].ProjectTextValues.Add(projectValue.Number, tempValueCells.Mapping(m => new PingDingSubPageModel.ValueTextModel { Value = m.Value }));
                    }

                    continue;
                }

                // Projects without values or without an area are not placed on the sub-pages.
                if (!(projectValue.ValueCells?.Count > 0) || !(positions?.Count > 0))
                {
                    continue;
                }

                // 计算出总页数
                var startSheet1 = positions[0].Sheet;
                var value = positions.Count;
                // Same chunking for numeric values: 23 values on a 10-cell area give pages of 10,
                // 10 and 3.
                var projectPageCount1 = (projectValue.ValueCells.Count * 1.0 / value).CellingValue();
                var pageModels1 = sheetModels[startSheet1];
                if (pageModels1.Count < projectPageCount1)
                {
                    var addCount = projectPageCount1 - pageModels1.Count;
                    for (var i = 0; i < addCount; i++)
                    {
                        pageModels1.Add(new PingDingSubPageModel { TemplateSheet = startSheet1, Sheet = null, ProjectValues = new Dictionary<string, List<PingDingSubPageModel.ValueModel>>() });
                    }
                }

                // 将总点数平均分配到每页中
                for (var pageIndex = 0; pageIndex < projectPageCount1; pageIndex++)
                {
                    int itemCount;
                    if (pageIndex < projectPageCount1 - 1)
                    {
                        itemCount = value;
                    }
                    else
                    {
                        if (projectValue.ValueCells.Count % value == 0)
                        {
                            itemCount = value;
                        }
                        else
                        {
                            itemCount = projectValue.ValueCells.Count % value;
                        }
                    }

                    var tempValueCells = projectValue.ValueCells.GetRange(pageIndex * value, itemCount);
                    pageModels1[pageIndex].ProjectValues.Add(projectValue.Number, tempValueCells.Mapping(m => new PingDingSubPageModel.ValueModel { DesignValue = m.DesignValue, IsPercentyRandom = projectValue.IsPercentyRandom, Value = m.Value, OverProof = m.OverProof }));
                }
            }

            // 将每页的附表文字项区模板复制足够的页数
            var subPageModels = new List<PingDingSubPageModel>();
            var workSheet = sheets.XMin(m => m);
            // Pages are numbered by rounds: round j takes the j-th page of each template in turn
            // and assigns consecutive sheets from the first template. With templates 2 and 3
            // enumerated in that order and holding 2 and 1 pages, round 0 keeps sheets 2 and 3 and
            // round 1 puts template 2's second page on sheet 4; labels run 附表1 to 附表3.
            var maxSubPage = sheetModels.XMax(m => m.Value.Count);
            for (int i = 0, j = 0; j < maxSubPage; j++)
            {
                foreach (var pair in sheetModels)
                {
                    var list = pair.Value;
                    if (list.Count > j)
                    {
                        var subPage = list[j];
                        subPage.Sheet = workSheet + i;
                        subPage.PageIndex = i;
                        subPageModels.Add(subPage);
                        i++;
                    }
                }
            }

            // 填充附表数据
            foreach (var subPageModel in subPageModels)
            {
                // Pages that landed on their own template sheet are left as they are; others get
                // their sheet created if it lies past the end and then copied from the template
                // with its link variables.
                if (subPageModel.TemplateSheet != subPageModel.Sheet)
                {
                    // 获取当前工作表总页数
                    var sheetCount2 = CellUtils.GetSheetCount(xCell);
                    var lastSheetIndex = sheetCount2 - 1;
                    if (subPageModel.Sheet > lastSheetIndex)
                    {
                        // Inserts enough sheets to make the target index exist, e.g. last index 3
                        // and target 5 inserts 2.
                        xCell.InsertSheet(lastSheetIndex + 1, subPageModel.Sheet.Value - lastSheetIndex);
                    }

                    // 复制附表模板
                    xCell.CopySheet(subPageModel.Sheet.Value, subPageModel.TemplateSheet);
                    // 修正动态链接
                    LinkUtils.CopySheetVar(xCell, subPageModel.TemplateSheet, subPageModel.Sheet.Value);
                }

                // 修正附表页标签
                xCell.SetSheetLabel(subPageModel.Sheet.Value, $"附表{subPageModel.PageIndex + 1}");
            }

            foreach (var subPageModel in subPageModels)
            {
                // 填充附表信息
                foreach (var projectValuePair in subPageModel.ProjectValues)
                {
                    var projectNumber = projectValuePair.Key;
                    var valueCells = projectValuePair.Value;
                    var positions = subPanelProjects[projectNumber];
                    // 最大填充到文本项的数量
                    var fillCount = Math.Min(positions.Count, valueCells.Count);
                    // At most as many values as the area has cells are written on one page.
                    for (var fillIndex = 0; fillIndex < fillCount; fillIndex++)
                    {
                        var valueCell = valueCells[fillIndex];
                        var position = positions[fillIndex];
                        // The area's positions are reused for every page with only the sheet
                        // changed, so each page has the same layout.
                        position.Sheet = subPageModel.Sheet.Value;
                        // Percent values are shown as value × 100 / design with default double
                        // formatting; a missing value writes an empty string.
                        var value = valueCell.Value.HasValue ? valueCell.IsPercentyRandom ? ((valueCell.Value.Value * 100) / valueCell.DesignValue).ToString() : valueCell.Value.Value.ToString() : string.Empty;
                        CellUtils.SetCellString(xCell, position, value);
                        if (valueCell.OverProof)
                        {
                            SetFailImage(xCell, position, command.FailNumberIconType);
                        }
                    }
                }

                if (subPageModel.ProjectTextValues != null)
                {
                    foreach (var projectValuePair in subPageModel.ProjectTextValues)
                    {
                        var projectNumber = projectValuePair.Key;
                        var valueCells = projectValuePair.Value;
                        var positions = subPanelProjects[projectNumber];
                        // 最大填充到文本项的数量
                        var fillCount = Math.Min(positions.Count, valueCells.Count);
                        for (var fillIndex = 0; fillIndex < fillCount; fillIndex++)
                        {
                            var valueCell = valueCells[fillIndex];
                            var position = positions[fillIndex];
                            position.Sheet = subPageModel.Sheet.Value;
                            var value = !string.IsNullOrEmpty(valueCell.Value) ? valueCell.Value : string.Empty;
                            CellUtils.SetCellString(xCell, position, value);
                            // Text models built above set only Value, so OverProof is false here
                            // and no icon is drawn.
                            if (valueCell.OverProof)
                            {
                                SetFailImage(xCell, position, command.FailNumberIconType);
                            }
                        }
                    }
                }
            }

            // 更新动态链接
            if (!string.IsNullOrEmpty("") || !string.IsNullOrEmpty(""))
            {
                var linkModels = LinkUtils.GetCellLinkModels(xCell);
                var subPageCount = subPageModels.Count;
                foreach (var linkModel in linkModels)
                {
                    if (!string.IsNullOrEmpty(linkModel.Note))
                    {
                        if (linkModel.Note == "")
                        {
                            CellUtils.SetCellString(xCell, linkModel.Position, subPageCount.ToString());
                        }

                        if (linkModel.Note == "")
                        {
                            var b = linkModel.Position.Sheet + 1;
                            CellUtils.SetCellString(xCell, linkModel.Position, b.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One sub-page's content: the template sheet it copies, the sheet it is written to, its
        /// 0-based page number for the label, and the values or texts to write per project Number.
        /// </summary>
        private class PingDingSubPageModel
        {
            /// <summary>
            /// 填充值模板表页
            /// </summary>
            public int TemplateSheet { get; set; }

            /// <summary>
            /// 要填充到的表页
            /// </summary>
            public int? Sheet { get; set; }

            /// <summary>
            /// 页码索引（从0开始）
            /// </summary>
            public int? PageIndex { get; set; }

            /// <summary>
            /// 每页填充的内容
            /// </summary>
            public Dictionary<string, List<ValueModel>> ProjectValues { get; set; }

            /// <summary>
            /// 每页填充的内容
            /// </summary>
            public Dictionary<string, List<ValueTextModel>> ProjectTextValues { get; set; }

            /// <summary>
            /// A numeric value to write, with the design value and flag needed to turn it into a
            /// percentage, and its OverProof flag for the fail marker.
            /// </summary>
            public class ValueModel
            {
                public double? Value { get; set; }

                public bool OverProof { get; set; }

                public double DesignValue { get; set; }

                public bool IsPercentyRandom { get; set; }
            }
            public class ValueTextModel
            {
                public string Value { get; set; }

                public bool OverProof { get; set; }

                public double DesignValue { get; set; }

                public bool IsPercentyRandom { get; set; }
            }
        }
        #endregion ICommandHandler<HandlePingDingBiaoCommand> Members

        #region 连续监管表 Handle 方法

        /// <summary>
        /// 连续监管表处理方法
        /// </summary>
        public void Handle(HandlePingDingBiaoTwoCommand command)
        {
            // Fills a PingDingBiaoTwo workbook. Main-page cells are written per project, combining
            // the project's own values with point counts read from the text conclusions of every
            // project sharing its normalized No; every main sheet except the first is then
            // deleted. Sub-pages are built in a pooled template cell: each project's texts and
            // values flow across the result columns, filling sheets in order and adding one when
            // full, after which matching adjacent info blocks are merged, the template sheet is
            // dropped and the sheets are merged into the main cell.
            if (!(command.ProjectValues?.Count > 0) && !(command.ValueCellTextModels?.Count > 0))
            {
                throw new ArgumentNullException(nameof(command.ProjectValues));
            }

            if (command.Cell == null)
            {
                throw new ArgumentNullException(nameof(command.Cell));
            }

            var mainCell = command.Cell;
            var setting = command.Cell.GetPingDingBiao(true);
            if (!(setting?.Projects?.Count > 0))
            {
                throw new BizException("评定表项设置为空");
            }

            if (setting.Projects.XGroup(m => m.Number).XAny(m => m.List.Count > 1))
            {
                throw new BizException("评定表存在编号相同的项");
            }

            // 确保所有项都存在
            var projectValues = new List<HandlePingDingBiaoTwoCommand.ProjectValuesModel>();
            foreach (var projectSetting in setting.Projects)
            {
                var projectValue = command.ProjectValues?.Find(m => m.Number == projectSetting.Number);
                if (projectValue != null)
                {
                    projectValues.Add(projectValue);
                }
                else
                {
                    projectValues.Add(new HandlePingDingBiaoTwoCommand.ProjectValuesModel { Number = projectSetting.Number });
                }
            }

            // TypeId_zhubiao numbers projects sharing a normalized No as they appear: for
            // consecutive projects with the same No it runs 0, 1, 2, and a new No resets it to 0.
            var NoCount = new List<string>();
            int TypeId_zhubiao = 0;
            foreach (var projectValue in projectValues)
            {
                var projectSetting = setting.Projects.XFind(m => m.Number == projectValue.Number);
                var projectNoClear = NormalizePingDingProjectNo(projectSetting.No);
                var groupedProjectNumbers = GetGroupedProjectNumbers(setting.Projects, projectNoClear);
                // 汇总同一项次下所有检测项的文本结论
                var valueTexts = command.ValueCellTextModels.XFindAll(x => groupedProjectNumbers.Contains(x.Number) && x.Value != null);
                // The texts cover every project in the group, so each project in it shows the same
                // text-based counts.
                var valueTextCounts = SumTextSummaryCounts(valueTexts);

                // 只有当前子项 TypeId为0时是主项（如果检测结论多行合并会导致TypeId不为0）
                if (NoCount.Contains(projectNoClear))
                {
                    TypeId_zhubiao = TypeId_zhubiao + 1;
                }
                else
                {                  
                    NoCount.Add(projectNoClear);
                    TypeId_zhubiao = 0;
                }

                if (!(projectValue.ValueCells?.Count > 0))
                {
                    // 空项
                    if (projectSetting.RecordPosition != null)
                    {
                        // Example: texts "检测(6)处合格(6)处" and "符合设计要求" in one group give a record of
                        // 7 detected and 7 passed.
                        if (valueTexts != null && valueTexts.Count > 0)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.RecordPosition, string.Format(PingDingBiaoMainPageSeeDetailsTemplate, valueTextCounts.DetectCount, valueTextCounts.PassCount));
                        }
                        else
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.RecordPosition, NoText);
                        }
                    }

                    if (projectSetting.AverageValuePosition != null)
                    {
                        // Only numeric text models of this project with the current TypeId are
                        // averaged; percent projects divide by the model's design value when it
                        // has one.
                        var numberValueItems = command.ValueCellTextModels.XFindAll(x => x.Number == projectValue.Number && x.TypeId == TypeId_zhubiao && x.Value.IsNumeric());
                        if (numberValueItems != null && numberValueItems.Count > 0 && numberValueItems.XAny(x => x.Value != null))
                        {
                            double avg1 = 0;

                            avg1 = numberValueItems.XFindAll(x => x.Value != null && double.TryParse(x.Value, out _)).XAverage(m =>
                            {
                                if (projectValue.IsPercentyRandom)
                                {
                                    if (m.DesignValue.HasValue)
                                    {
                                        return (Convert.ToDouble(m.Value) * 100) / m.DesignValue.Value;
                                    }
                                    else
                                    {
                                        return Convert.ToDouble(m.Value);
                                    }                                    
                                }
                                else
                                {
                                    return Convert.ToDouble(m.Value);
                                }
                            });
                            CellUtils.SetCellString(mainCell, projectSetting.AverageValuePosition, avg1.ToString("0.00"));
                        }
                        else
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.AverageValuePosition, NoText);
                        }
                    }

                    if (projectSetting.PassRatePosition != null)
                    {
                        // Any non-null text for this project gives a 100.00 pass rate; the
                        // description below uses the same test.
                        var validValueTexts = command.ValueCellTextModels.XFindAll(x => x.Number == projectValue.Number);
                        if (validValueTexts != null && validValueTexts.Count > 0
                        && validValueTexts.XAny(x => x.Value != null))
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.PassRatePosition, "100.00");
                        }
                        else
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.PassRatePosition, NoText);
                        }
                    }

                    if (projectSetting.PassDescriptionPosition != null)
                    {
                        var validValueTexts = command.ValueCellTextModels.XFindAll(x => x.Number == projectValue.Number);
                        if (validValueTexts != null && validValueTexts.Count > 0
                        && validValueTexts.XAny(x => x.Value != null))
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.PassDescriptionPosition, PassText);
                        }
                        else
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.PassDescriptionPosition, NoText);
                        }
                    }

                    if (projectSetting.NameSuffixPosition != null)
                    {
                        CellUtils.SetCellString(mainCell, projectSetting.NameSuffixPosition, NoText);
                    }

                    if (projectSetting.RandomTextPosition != null)
                    {
                        // Text already in the cell is kept; NoText only fills an empty cell.
                        var cellText = CellUtils.GetCellString(mainCell, projectSetting.RandomTextPosition);
                        if (string.IsNullOrEmpty(cellText))
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.RandomTextPosition, NoText);
                        }
                    }
                }
                else
                {
                    // currentNumbers keeps only this project's own Number from the group, so
                    // numeric counts come from this project while text counts come from the whole
                    // group.
                    var currentNumbers = groupedProjectNumbers.XFindAll(x => x == projectValue.Number);
                    if (projectValue.ValueCells.XAny(m => !m.Value.HasValue))
                    {
                        // With empty points, only filled points count, e.g. 10 points with 2 empty
                        // plus 3 detected in texts give 11.
                        var totalCells = SumGroupedValueCellCount(projectValues, currentNumbers, true) + valueTextCounts.DetectCount;
                        if (projectSetting.RecordPosition != null && totalCells > 0)
                        {
                            // Passing total: filled points that are not OverProof plus the text
                            // pass count.
                            var totalFailCount = SumGroupedPassCount(projectValues, currentNumbers) + valueTextCounts.PassCount;
                            CellUtils.SetCellString(mainCell, projectSetting.RecordPosition, string.Format(PingDingBiaoMainPageSeeDetailsTemplate, totalCells, totalFailCount));
                        }
                        else if (projectSetting.RecordPosition != null && totalCells == 0)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.RecordPosition, NoText);
                        }

                        if (projectSetting.AverageValuePosition != null && totalCells > 0)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.AverageValuePosition, NoText);
                        }
                        else if (projectSetting.AverageValuePosition != null && totalCells ==0)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.AverageValuePosition, NoText);
                        }

                        if (projectSetting.PassRatePosition != null && totalCells > 0)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.PassRatePosition, NoText);
                        }
                        else if (projectSetting.PassRatePosition != null && totalCells == 0)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.PassRatePosition, NoText);
                        }

                        if (projectSetting.PassDescriptionPosition != null && totalCells > 0)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.PassDescriptionPosition, PassText);
                        }
                        else if (projectSetting.PassDescriptionPosition != null && totalCells == 0)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.PassDescriptionPosition, NoText);
                        }
                    }
                    else
                    {
                        // Example: 8 filled points with 7 passing and a text "检测(4)处合格(4)处" give
                        // 12 points and 11 passing, a pass rate of 91.67.
                        var totalCells = SumGroupedValueCellCount(projectValues, currentNumbers, false) + valueTextCounts.DetectCount;
                        var totalPassCount = SumGroupedPassCount(projectValues, currentNumbers) + valueTextCounts.PassCount;
                    
                        var value1 = projectValue.ValueCells.XAverage(m =>
                        {
                            if (projectValue.IsPercentyRandom)
                            {
                                return (m.Value.Value * 100) / m.DesignValue;
                            }
                            else
                            {
                                return m.Value.Value;
                            }
                        });
                        // value2 averages numeric text models of this project of any TypeId, as
                        // percentages when the project is percent-based and the model has a design
                        // value.
                        double value2 = 0;
                        // 计算文本数值的平均值
                        if (command.ValueCellTextModels.XFindAll(x => x.Number == projectValue.Number && x.Value != null && double.TryParse(x.Value, out _)).Count > 0)
                        {
                            value2 = command.ValueCellTextModels.XFindAll(x => x.Number == projectValue.Number && x.Value != null && double.TryParse(x.Value, out _)).XAverage(m =>
                            {
                                if (projectValue.IsPercentyRandom)
                                {
                                    if (m.DesignValue != null)
                                    {
                                        return (Convert.ToDouble(m.Value) * 100) / m.DesignValue.Value;
                                    }
                                    else
                                    {
                                        return Convert.ToDouble(m.Value);
                                    }                                    
                                    
                                }
                                else
                                {
                                    return Convert.ToDouble(m.Value);
                                }
                            });
                        }

                        // The two averages are combined only when value2 is above zero: value1 10
                        // and value2 12 give 11, while a zero or negative text average leaves
                        // value1.
                        double avg = 0;
                        // 存在文本数值时取两者的平均值
                        if (value2 > 0)
                        {
                            avg = (value1 + value2) / 2;
                        }
                        else
                        {
                            avg = value1;
                        }
                        string avgStr;
                        if (projectValue.IsPercentyRandom)
                        {
                            avgStr = avg.ToString("0.00");
                        }
                        else
                        {
                            avgStr = avg.ToString("0.00");
                        }

                        var passRate = totalPassCount * 1.0 / totalCells * 100;

                        if (projectSetting.RecordPosition != null)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.RecordPosition, string.Format(PingDingBiaoMainPageSeeDetailsTemplate, totalCells, totalPassCount));
                        }

                        if (projectSetting.AverageValuePosition != null)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.AverageValuePosition, avgStr);
                        }

                        if (projectSetting.PassRatePosition != null)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.PassRatePosition, passRate.ToString("0.00"));
                        }

                        if (projectSetting.PassDescriptionPosition != null)
                        {
                            CellUtils.SetCellString(mainCell, projectSetting.PassDescriptionPosition, PassText);
                        }
                    }

                    if (projectSetting.NameSuffixPosition != null)
                    {
                        CellUtils.SetCellString(mainCell, projectSetting.NameSuffixPosition, projectValue.NameSuffix);
                    }

                    if (projectSetting.RandomTextPosition != null)
                    {
                        // Random text is written only into an empty cell, so existing text wins.
                        var cellText = CellUtils.GetCellString(mainCell, projectSetting.RandomTextPosition);
                        if (string.IsNullOrEmpty(cellText))
                        {
                            if (!string.IsNullOrEmpty(projectValue.RandomText))
                            {
                                CellUtils.SetCellString(mainCell, projectSetting.RandomTextPosition,
                                    projectValue.RandomText);
                            }

                        }
                    }
                }
            }
            
            // 删除多余的表页
            var sheetCount = CellUtils.GetSheetCount(mainCell);
            // Sheets are deleted from the last down to 1 through DeleteSheet, which also clears
            // and shifts their link variables; sheet 0 stays.
            if (sheetCount > 1)
            {
                int i = sheetCount - 1;
                for (; i >= 1; i--)
                {
                    DeleteSheet(mainCell, i);
                }
            }

            var subCell = CellUtils.GetCellFromPool(command.SubPageCellTemplate);
            // FillInfoAction is invoked without a null check, so it must be provided; it fills the
            // template sheet before any copy is made.
            command.FillInfoAction(subCell);
            var tableName = command.tableName;
            var tableNumber = command.tableNumber;
            subCell.SetSheetLabel(0, "附表");

            //新建附表页面
            subCell.InsertSheet(1, 1);
            subCell.CopySheet(1, 0);
            LinkUtils.CopySheetVar(subCell, 0, 1);
            subCell.SetSheetLabel(1, "附表" + 1);
            int tableId = 1;

            // The area variables are read from the template; the result area is dereferenced
            // directly, so it must exist.
            var xiangci = subCell.GetAreaVarArea("项次[]");
            var xiangmu = subCell.GetAreaVarArea("检查项目[]");
            var guidingvalue = subCell.GetAreaVarArea("规定值或允许偏差[]");
            var jianyanjieguo = subCell.GetAreaVarArea("检验结果[]");
            // The result area sets the page size, e.g. 20 rows by 10 columns.
            var totalRows = jianyanjieguo.EndRow - jianyanjieguo.StartRow + 1;
            var totalCols = jianyanjieguo.EndCol - jianyanjieguo.StartCol + 1;
            // count, tableId and isAddTable carry the fill state from one project to the next, so
            // projects stack on the same sheet.
            int count = 0;

            bool isAddTable = false;
            var rowEntries = new List<RowEntry>();
            var TypeTitles = new List<string>();
            // TypeId follows the same per-No numbering as on the main page but compares the raw
            // No, so "△3" and "3" are counted separately here.
            int TypeId = 0;

            foreach (var project in setting.Projects)
            {
                // Empty value cells are filtered out below, so only filled points become result
                // cells.
                var projectValue = projectValues.XFind(x => x.Number == project.Number);
                //过滤null值区
                var valueCells = projectValue?.ValueCells != null? projectValue.ValueCells.XFindAll(c => c.Value != null): new List<HandlePingDingBiaoTwoCommand.ValueCellModel>();
                // 同一项次的子项按出现顺序编号
                if (TypeTitles.Contains(project.No))
                {
                    TypeId = TypeId + 1;
                }
                else
                {
                    TypeTitles.Add(project.No);
                    TypeId = 0;
                }
                // Only texts of this project with the current TypeId are placed on the sub-pages.
                var valueTexts = command.ValueCellTextModels.XFindAll(
                    x => x.Number == project.Number && x.TypeId == TypeId && !string.IsNullOrEmpty(x.Value));

                var writeItems = CreatePingDingBiaoTwoWriteItems(valueTexts, valueCells, totalCols);
                var writeCount = writeItems.Count;

                // A project with nothing to write gets no rows and no RowEntry.
                if (writeCount <= 0)
                {
                    continue;
                }

                WritePingDingBiaoTwoProjectToSubPages(
                    mainCell,
                    subCell,
                    command,
                    project,
                    projectValue,
                    writeItems,
                    xiangci,
                    xiangmu,
                    guidingvalue,
                    jianyanjieguo,
                    totalRows,
                    totalCols,
                    ref tableId,
                    ref count,
                    ref isAddTable,
                    rowEntries);
            }

            // Entries are grouped by sheet so merging never crosses a page.
            var entriesBySheet = new Dictionary<int, List<RowEntry>>();
            foreach (var e in rowEntries)
            {
                var s = e.Sheet;
                if (!entriesBySheet.ContainsKey(s))
                    entriesBySheet[s] = new List<RowEntry>();
                entriesBySheet[s].Add(e);
            }

            foreach (var kv in entriesBySheet)
            {
                var sheet = kv.Key;
                var list = kv.Value;
                // Within a sheet, entries sorted by start row are joined when they have equal
                // name, guide and number and the next starts right after the previous ends: rows
                // 3–4 and 5–6 become one block 3–6.
                list.Sort((a, b) => a.StartRow.CompareTo(b.StartRow));
                if (list.Count == 0) continue;
                var groupStart = list[0].StartRow;
                var groupEnd = list[0].EndRow;
                var groupName = list[0].Name;
                var groupGuide = list[0].Guide;
                var groupItemNo = list[0].ItemNo;

                // Merges the 检查项目, 规定值 and 项次 columns over one finished run.
                Action<int, int> mergeGroup = (startRow, endRow) =>
                {
                    if (endRow < startRow) return;
                    CellUtils.MergeCells(subCell, new CellArea { Sheet = sheet, StartCol = xiangmu.StartCol, EndCol = xiangmu.EndCol, StartRow = startRow, EndRow = endRow });
                    CellUtils.MergeCells(subCell, new CellArea { Sheet = sheet, StartCol = guidingvalue.StartCol, EndCol = guidingvalue.EndCol, StartRow = startRow, EndRow = endRow });
                    CellUtils.MergeCells(subCell, new CellArea { Sheet = sheet, StartCol = xiangci.StartCol, EndCol = xiangci.EndCol, StartRow = startRow, EndRow = endRow });
                };

                for (int i = 1; i < list.Count; i++)
                {
                    var cur = list[i];
                    bool sameContent = string.Equals(cur.Name, groupName) && string.Equals(cur.Guide, groupGuide) && string.Equals(cur.ItemNo, groupItemNo);
                    bool contiguous = cur.StartRow == groupEnd + 1;
                    if (sameContent && contiguous)
                    {
                        groupEnd = cur.EndRow;
                        continue;
                    }
                    else
                    {
                        mergeGroup(groupStart, groupEnd);
                        groupStart = cur.StartRow;
                        groupEnd = cur.EndRow;
                        groupName = cur.Name;
                        groupGuide = cur.Guide;
                        groupItemNo = cur.ItemNo;
                    }
                }

                mergeGroup(groupStart, groupEnd);
            }

            // Removing template sheet 0 moves the working pages down by one, so 附表1 becomes sheet
            // 0.
            subCell.DeleteSheet(0, 1);
            subCell.DeleteVar(1);
            // Link cells noted e50403 receive the table name with the （附表） suffix and e50404 the
            // table number, when those are set.
            var linkModels1 = subCell.GetCellLinkModels();
            foreach (var cellLinkModel in linkModels1)
            {
                if (!string.IsNullOrEmpty(cellLinkModel.Note))
                {
                    if (!string.IsNullOrEmpty(tableName))
                    {
                        if (cellLinkModel.Note == "e50403")
                        {
                            subCell.SetCellString(cellLinkModel.Position, tableName + "（附表）");
                        }
                    }

                    if (!string.IsNullOrEmpty(tableNumber))
                    {
                        if (cellLinkModel.Note == "e50404")
                        {
                            subCell.SetCellString(cellLinkModel.Position, tableNumber);
                        }
                    }
                }
            }

            // total1 is the main sheet count before merging, used to shift each sub-page link to
            // its new sheet, e.g. sub sheet 0 after 1 main sheet becomes sheet 1.
            var total1 = CellUtils.GetSheetCount(mainCell);
            CellUtils.MergeSheet(mainCell, subCell);
            for (int j = subCell.GetSheetCount() - 1; j >= 0; j--)
            {
                foreach (var linkModel in LinkUtils.GetCellLinkModels(subCell))
                {
                    if (linkModel.Sheet == j)
                    {
                        // 修正链接指向的表页
                        var newModel = LinkUtils.ChangeLinkModelSheet(linkModel, linkModel.Sheet + total1);
                        LinkUtils.SetLinkModel(mainCell, newModel.Position, newModel);
                    }
                }
            }

            // 释放附表模板            
            CellUtils.ReleaseCellToPool(subCell);
        }

        #endregion 连续监管表 Handle 方法

        #region 自定义类

        /// <summary>
        /// Models for the BaoGaoDang sub-page layout, whose row indices run flat across pages.
        /// </summary>
        private class SubPageModels
        {
            /// <summary>
            /// A value written on a sub-page with its final position, used to save user value data.
            /// </summary>
            public class ValueCellModel
            {
                public string Number { get; set; }

                public int? Sheet { get; set; }

                public int? Col { get; set; }

                public int? Row { get; set; }

                public double? Value { get; set; }

                public double? DesignValue { get; set; }

                public bool OverProof { get; set; }
            }

            /// <summary>
            /// A project queued for the sub-pages with its setting, user texts and values.
            /// </summary>
            public class ProjectModel
            {
                public BaoGaoDangProject Setting { get; set; }

                public string NameSuffix { get; set; }

                public string UserRandomText { get; set; }

                public double? DesignValue { get; set; }

                public List<ValueCellModel> ValueCells { get; set; }
            }

            /// <summary>
            /// A text label over flat rows StartRowIndex to EndRowIndex, both inclusive.
            /// </summary>
            public class RowTextModel
            {
                public string Type { get; set; }

                public int Count { get; set; }

                public string MaxText { get; set; }

                public string Text { get; set; }

                public int StartRowIndex { get; set; }

                public int EndRowIndex { get; set; }
            }

            /// <summary>
            /// A single value at a flat row index and a column within the result area.
            /// </summary>
            public class PositionTextModel
            {
                public string Text { get; set; }

                public int RowIndex { get; set; }

                public int ColIndex { get; set; }

                public bool OverProof { get; set; }

                public string Number { get; set; }

                public double? DesignValue { get; set; }
            }
        }

        /// <summary>
        /// One entry of the column-span configuration: text containing any keyword spans ColSpan
        /// result columns, clamped to the page width.
        /// </summary>
        private class PingDingBiaoTwoColSpanConfig
        {
            public List<string> Keywords { get; set; }

            public int ColSpan { get; set; }
        }

        #endregion 自定义类
    }
}
