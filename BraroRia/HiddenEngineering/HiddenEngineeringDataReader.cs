/*
 * Pulls hidden-engineering project values out of a spreadsheet control, as an extraction config
 * directs, and returns them as sorted primary and general lists. Read first checks that every
 * active project points at an existing sheet whose label is unchanged. It then maps sheets
 * labelled 第N页 to page numbers and, when there is more than one such page, checks that they run
 * 1..N and that each has configured projects. Each project is filtered by its optional checkbox
 * and by whether its key cell yields text, with cells read by letter-and-digit addresses. Records
 * end up ordered by page, row and sort number, or by sort number alone when there is a single
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NortaNia;
using NortaNia.Models;

namespace BraroRia.HiddenEngineering
{
    public static class HiddenEngineeringDataReader
    {
        /// <summary>
        /// Matches a whole address such as "B12" or "ab3": group 1 is the column letters and group
        /// 2 the row digits. Anything else, including a range like "B3:C4", fails to match.
        /// </summary>
        private static readonly Regex CellAddressRegex = new Regex(
            "^([A-Za-z]+)([0-9]+)$",
            RegexOptions.Compiled);

        public static HiddenEngineeringData Read(
            AxCELL50LibU.AxCell cell,
            HiddenEngineeringExtractionConfig config)
        {
            if (cell == null) throw new ArgumentNullException(nameof(cell));
            if (config == null) throw new ArgumentNullException(nameof(config));

            // Runs before any cell is read, so a missing or relabelled sheet fails the whole read
            // instead of yielding partial data.
            ValidateProjectSheets(cell, config);
            var result = new HiddenEngineeringData();
            var pages = GetPages(cell);
            // Multi-page checks and page-ordered sorting apply only when at least two sheets carry
            // a 第N页 label; with zero or one such sheet the sort below uses SortNo alone.
            if (pages.Count > 1)
                ValidatePages(config, pages);

            if (config.PrimaryProjects != null)
            {
                foreach (var item in config.PrimaryProjects)
                {
                    // A primary project is active only if it names a check-result cell;
                    // ValidateProjectSheets and ValidatePages use the same test, so inactive items
                    // escape the sheet checks.
                    if (item?.CheckResultPosition == null ||
                        string.IsNullOrWhiteSpace(item.CheckResultPosition.Cell))
                        continue;
                    if (!IsSelected(cell, item))
                        continue;

                    // An empty check result drops the project even when its checkbox is ticked.
                    var checkResult = ReadPosition(cell, item.CheckResultPosition);
                    if (string.IsNullOrEmpty(checkResult))
                        continue;

                    // CheckBasis may come from several cells that ReadPositions joins with
                    // newlines; RemoveLineBreaks then strips those newlines, so the pieces run
                    // together with no separator.
                    result.PrimaryProjects.Add(new HiddenPrimaryProjectData
                    {
                        ProjectName = JoinProjectName(item.ProjectName, item.SubProjectName),
                        CheckBasis = RemoveLineBreaks(ReadPositions(cell, item.CheckBasisPositions)),
                        CheckResult = checkResult,
                        MeasurementContent = ReadPositionText(cell, item.MeasurementRange, item.Sheet),
                        SortNo = item.SortNo,
                        SourceSheet = item.Sheet,
                        SourceRow = item.SourceRow,
                        SourcePage = cell.GetSheetLabel(item.Sheet)
                    });
                }
            }

            if (config.GeneralProjects != null)
            {
                foreach (var item in config.GeneralProjects)
                {
                    // A general project is active only when it names a measurement range, and an
                    // empty reading of that range drops it, just as an empty check result drops a
                    // primary project.
                    if (item == null || string.IsNullOrWhiteSpace(item.MeasurementRange))
                        continue;
                    if (!IsSelected(cell, item))
                        continue;

                    var measurementContent = ReadPositionText(cell, item.MeasurementRange, item.Sheet);
                    if (string.IsNullOrEmpty(measurementContent))
                        continue;

                    // The display name falls back to MeasurementProject when ProjectName is empty;
                    // unlike primary projects, no sub-project name is appended.
                    result.GeneralProjects.Add(new HiddenGeneralProjectData
                    {
                        ProjectName = string.IsNullOrEmpty(item.ProjectName)
                            ? item.MeasurementProject
                            : item.ProjectName,
                        AllowableDeviation = RemoveLineBreaks(
                            ReadPosition(cell, item.AllowableDeviationPosition)),
                        MeasurementContent = measurementContent,
                        SortNo = item.SortNo,
                        SourceSheet = item.Sheet,
                        SourceRow = item.SourceRow,
                        SourcePage = cell.GetSheetLabel(item.Sheet)
                    });
                }
            }

            if (pages.Count > 1)
            {
                // ValidatePages has already required every active project's sheet to be a
                // recognised page, which the pages lookup inside CompareSource depends on.
                result.PrimaryProjects.Sort((a, b) => CompareSource(a.SourceSheet, a.SourceRow, a.SortNo, b.SourceSheet, b.SourceRow, b.SortNo, pages));
                result.GeneralProjects.Sort((a, b) => CompareSource(a.SourceSheet, a.SourceRow, a.SortNo, b.SourceSheet, b.SourceRow, b.SortNo, pages));
            }
            else
            {
                result.PrimaryProjects.Sort((a, b) => a.SortNo.CompareTo(b.SortNo));
                result.GeneralProjects.Sort((a, b) => a.SortNo.CompareTo(b.SortNo));
            }

            return result;
        }

        /// <summary>
        /// Returns true when no checkbox position is configured, so such projects are always read.
        /// A configured checkbox must be a valid address on the project's own sheet, lie inside the
        /// sheet's reported rows and columns, and be of checkbox type. Otherwise the whole read
        /// fails with an error instead of skipping the project. The box's check state then decides
        /// inclusion.
        /// </summary>
        private static bool IsSelected(AxCELL50LibU.AxCell cell, HiddenProjectConfig item)
        {
            var position = item.CheckBoxPosition;
            if (position == null || string.IsNullOrWhiteSpace(position.Cell))
                return true;

            var match = CellAddressRegex.Match(position.Cell.Trim());
            int row;
            if (!match.Success || !int.TryParse(match.Groups[2].Value, out row) ||
                row <= 0 || position.Sheet != item.Sheet ||
                position.Sheet < 0 || position.Sheet >= cell.GetTotalSheets())
                throw new InvalidOperationException("项目“" + item.ProjectName + "”的复选框位置无效，请重新配置。");
            var column = ExcelColumnToNumber(match.Groups[1].Value);
            // Bounds are exclusive: a column or row equal to the count that GetCols or GetRows
            // reports for the sheet is rejected.
            if (column <= 0 || column >= cell.GetCols(position.Sheet) ||
                row >= cell.GetRows(position.Sheet) || CellUtils.GetCellType(cell, column, row, position.Sheet) != CellType.CheckBox)
                throw new InvalidOperationException("项目“" + item.ProjectName + "”配置的位置不是有效复选框，请重新配置。");

            return CellUtils.GetCheckStatus(cell, column, row, position.Sheet);
        }

        /// <summary>
        /// Validates only active projects, using the same activity tests as Read, so an entry with
        /// no key cell cannot block the read.
        /// </summary>
        private static void ValidateProjectSheets(AxCELL50LibU.AxCell cell, HiddenEngineeringExtractionConfig config)
        {
            if (config.PrimaryProjects != null)
            {
                foreach (var item in config.PrimaryProjects)
                    if (item != null && item.CheckResultPosition != null && !string.IsNullOrWhiteSpace(item.CheckResultPosition.Cell))
                        ValidateProjectSheet(cell, item);
            }
            if (config.GeneralProjects != null)
            {
                foreach (var item in config.GeneralProjects)
                    if (item != null && !string.IsNullOrWhiteSpace(item.MeasurementRange))
                        ValidateProjectSheet(cell, item);
            }
        }

        private static void ValidateProjectSheet(AxCELL50LibU.AxCell cell, HiddenProjectConfig item)
        {
            // Sheet indexes are zero-based, so valid values run from 0 to GetTotalSheets() - 1.
            if (item.Sheet < 0 || item.Sheet >= cell.GetTotalSheets())
                throw new InvalidOperationException("项目“" + item.ProjectName + "”的工作页不存在。");
            // A stored PageName acts as a guard: if the sheet at that index now has a different
            // label, the config is treated as out of date. An empty PageName skips this check.
            if (!string.IsNullOrEmpty(item.PageName) && item.PageName != cell.GetSheetLabel(item.Sheet))
                throw new InvalidOperationException("项目“" + item.ProjectName + "”的工作页已更改，请重新配置。");
        }

        /// <summary>
        /// Maps sheet index to page number for every sheet labelled 第N页, where N is a positive
        /// integer with no leading zero; other sheets are left out. With labels 第1页, Summary and
        /// 第2页 on sheets 0 to 2, the result is {0→1, 2→2}. The numbers dictionary is the reverse
        /// map and is kept only to reject two sheets that claim the same page number.
        /// </summary>
        private static Dictionary<int, int> GetPages(AxCELL50LibU.AxCell cell)
        {
            var pages = new Dictionary<int, int>();
            var numbers = new Dictionary<int, int>();
            for (var sheet = 0; sheet < cell.GetTotalSheets(); sheet++)
            {
                var label = cell.GetSheetLabel(sheet) ?? string.Empty;
                var match = Regex.Match(label, "^第([1-9][0-9]*)页$");
                int pageNumber;
                // int.TryParse rejects a digit run too long for int, which the regex alone would
                // accept.
                if (!match.Success || !int.TryParse(match.Groups[1].Value, out pageNumber))
                    continue;
                if (numbers.ContainsKey(pageNumber))
                    throw new InvalidOperationException("页面编号重复：" + label);
                numbers.Add(pageNumber, sheet);
                pages.Add(sheet, pageNumber);
            }

            return pages;
        }

        /// <summary>
        /// Called only when there are two or more recognised pages. Every recognised page sheet
        /// needs at least one non-null project on it, whether or not that project is active.
        /// </summary>
        private static void ValidatePages(HiddenEngineeringExtractionConfig config, Dictionary<int, int> pages)
        {
            var hasFirst = false;
            var maxPage = 0;
            foreach (var page in pages)
            {
                if (page.Value == 1) hasFirst = true;
                if (page.Value > maxPage) maxPage = page.Value;

                var hasProject = false;
                if (config.PrimaryProjects != null)
                {
                    foreach (var item in config.PrimaryProjects)
                        if (item != null && item.Sheet == page.Key) hasProject = true;
                }
                if (config.GeneralProjects != null)
                {
                    foreach (var item in config.GeneralProjects)
                        if (item != null && item.Sheet == page.Key) hasProject = true;
                }

                if (!hasProject)
                    throw new InvalidOperationException("第" + page.Value + "页缺少隐蔽工程项目配置，请先配置该页。");
            }
            // Page numbers are distinct positive integers, so having page 1 and a maximum equal to
            // the count means they are exactly 1..N. Pages 1 and 3 give a count of 2 but a maximum
            // of 3, so the read fails.
            if (!hasFirst) throw new InvalidOperationException("未找到第1页，无法合并多页数据。");
            if (maxPage != pages.Count) throw new InvalidOperationException("页面编号不连续，请检查页签。");
            // In the other direction, every active project must sit on a recognised page, because
            // the multi-page sort looks up each project's sheet in pages.
            if (config.PrimaryProjects != null)
            {
                foreach (var project in config.PrimaryProjects)
                {
                    if (project != null && project.CheckResultPosition != null && !string.IsNullOrWhiteSpace(project.CheckResultPosition.Cell) && !pages.ContainsKey(project.Sheet))
                        throw new InvalidOperationException("项目“" + project.ProjectName + "”所在工作页不是可识别的第N页。");
                }
            }
            if (config.GeneralProjects != null)
            {
                foreach (var project in config.GeneralProjects)
                {
                    if (project != null && !string.IsNullOrWhiteSpace(project.MeasurementRange) && !pages.ContainsKey(project.Sheet))
                        throw new InvalidOperationException("项目“" + project.ProjectName + "”所在工作页不是可识别的第N页。");
                }
            }
        }

        /// <summary>
        /// Compares by page number, then source row, then SortNo, so a record on 第2页 follows every
        /// record on 第1页 whatever its row or sort number.
        /// </summary>
        private static int CompareSource(int sheetA, int rowA, int sortA, int sheetB, int rowB, int sortB, Dictionary<int,int> pages)
        {
            int pageA;
            int pageB;
            if (!pages.TryGetValue(sheetA, out pageA) || !pages.TryGetValue(sheetB, out pageB))
                throw new InvalidOperationException("项目所在工作页不是可识别的第N页。");

            var page = pageA.CompareTo(pageB);
            if (page != 0) return page;
            var row = rowA.CompareTo(rowB);
            return row != 0 ? row : sortA.CompareTo(sortB);
        }

        /// <summary>
        /// Concatenates with no separator; either part may be missing, and two null names give an
        /// empty string.
        /// </summary>
        private static string JoinProjectName(string projectName, string subProjectName)
        {
            if (string.IsNullOrEmpty(projectName)) return subProjectName ?? string.Empty;
            if (string.IsNullOrEmpty(subProjectName)) return projectName;
            return projectName + subProjectName;
        }

        /// <summary>
        /// Reads each position on its own sheet, skips null positions and blank cells, and joins
        /// the rest with Environment.NewLine; a null or empty list gives an empty string.
        /// </summary>
        private static string ReadPositions(AxCELL50LibU.AxCell cell, List<HiddenCellPosition> positions)
        {
            var values = new List<string>();
            if (positions != null)
            {
                foreach (var position in positions)
                {
                    if (position == null)
                        continue;
                    AddNonEmpty(values, ReadAddress(cell, position.Cell, position.Sheet));
                }
            }

            return string.Join(Environment.NewLine, values.ToArray());
        }

        private static string ReadPosition(AxCELL50LibU.AxCell cell, HiddenCellPosition position)
        {
            return position == null ? string.Empty : ReadPositionText(cell, position.Cell, position.Sheet);
        }

        /// <summary>
        /// Treats positionText as a list of addresses on one sheet, separated by ASCII commas,
        /// full-width commas or semicolons. For "B3，C4;D5" it reads B3, C4 and D5, drops blank
        /// values and joins the rest with newlines. Empty tokens between repeated separators are
        /// discarded.
        /// </summary>
        private static string ReadPositionText(AxCELL50LibU.AxCell cell, string positionText, int sheet)
        {
            if (string.IsNullOrEmpty(positionText)) return string.Empty;
            var values = new List<string>();
            var parts = positionText.Replace('，', ',').Replace(';', ',').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var value in parts)
            {
                AddNonEmpty(values, ReadAddress(cell, value.Trim(), sheet));
            }
            return string.Join(Environment.NewLine, values.ToArray());
        }

        private static string RemoveLineBreaks(string value)
        {
            return (value ?? string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty);
        }

        private static void AddNonEmpty(List<string> values, string value)
        {
            if (!string.IsNullOrEmpty(value)) values.Add(value);
        }

        /// <summary>
        /// Turns one address into the trimmed text of that cell, or into an empty string for a
        /// null, blank or malformed address or a null cell value. Unlike IsSelected, it never
        /// throws on a bad address and checks no upper bound on the row or column.
        /// </summary>
        private static string ReadAddress(AxCELL50LibU.AxCell cell, string address, int sheet)
        {
            if (string.IsNullOrEmpty(address)) return string.Empty;
            var match = CellAddressRegex.Match(address.Trim());
            if (!match.Success) return string.Empty;

            var column = ExcelColumnToNumber(match.Groups[1].Value);
            int row;
            if (column <= 0 || !int.TryParse(match.Groups[2].Value, out row) || row <= 0)
            {
                return string.Empty;
            }

            var value = NortaNia.CellUtils.GetCellString(cell, new NortaNia.Models.CellPosition
            {
                Col = column,
                Row = row,
                Sheet = sheet
            });

            return value == null ? string.Empty : value.Trim();
        }

        /// <summary>
        /// Converts column letters to a 1-based number in base 26 with no zero digit: A→1, Z→26,
        /// AA→1×26+1=27, AB→28. Any non-letter gives 0, which callers treat as invalid.
        /// </summary>
        private static int ExcelColumnToNumber(string value)
        {
            var result = 0;
            for (var i = 0; i < value.Length; i++)
            {
                var ch = char.ToUpperInvariant(value[i]);
                if (ch < 'A' || ch > 'Z')
                {
                    return 0;
                }
                result = result * 26 + (ch - 'A' + 1);
            }
            return result;
        }
    }
}
