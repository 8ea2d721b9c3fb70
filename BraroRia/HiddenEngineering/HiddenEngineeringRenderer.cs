/*
 * Fills a spreadsheet control with hidden-engineering project data by turning the primary and
 * general project lists into OutputRow sequences and drawing them into template areas found
 * through named area variables. Header text comes from a JSON file loaded on each call, using mode
 * "precheck" or else "inspection". AddSectionPages splits the rows into sheet-sized pages and
 * starts each section with a title row and a header row. Render fills three adjacent data columns
 * across numbered sheets. RenderPreInspection fills two side-by-side column pairs and stores its
 * continuation-sheet count in a string variable, which the next call checks. Lines of numbers are
 * spread one value per cell.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using AxCELL50LibU;
using BraroRia.HiddenEngineering;
using BraroRia.Utils;

namespace BraroRia.HiddenEngineering
{
    /// <summary>
    /// Stateless helper: every public call reloads the header configuration and re-derives layout
    /// from the workbook's area variables, so two calls share nothing except what they wrote into
    /// the cell control itself.
    /// </summary>
    public static class HiddenEngineeringRenderer
    {
        /// <summary>
        /// Argument checks run before any configuration or workbook access, so a null argument
        /// fails without touching the sheets.
        /// </summary>
        public static void Render(AxCell cell, HiddenEngineeringData data)
        {
            if (cell == null) throw new ArgumentNullException("cell");
            if (data == null) throw new ArgumentNullException("data");

            RenderVariableAreas(cell, data);
        }

        /// <summary>
        /// Lays out a content pair of columns (project and basis or deviation) above a result pair
        /// (project and result or measurements) on one sheet. Both halves are paged independently
        /// and drawn onto the same set of continuation sheets, and the number of continuation
        /// sheets is stored so the next call can reuse and clear them.
        /// </summary>
        public static void RenderPreInspection(AxCell cell, HiddenEngineeringData data)
        {
            if (cell == null) throw new ArgumentNullException("cell");
            if (data == null) throw new ArgumentNullException("data");
            // The configuration file is read on each call, so edits to the header file take effect
            // the next time this runs.
            var config = HiddenEngineeringHeaderConfig.LoadFromDataDirectory("hidden_engineering_headers.json");
            // A configuration without a "precheck" mode falls back to the "inspection" mode's
            // sections.
            var mode = config.FindMode("precheck") ?? config.FindMode("inspection");
            var primary = mode == null ? null : HiddenEngineeringHeaderConfigExtensions.FindSection(mode, "primary");
            var general = mode == null ? null : HiddenEngineeringHeaderConfigExtensions.FindSection(mode, "general");
            // At least three header columns are needed because RenderPreInspectionArea reads
            // Columns[2] for the result header and Columns[0] and Columns[1] for the content
            // header.
            if (primary == null || general == null || primary.Columns.Count < 3 || general.Columns.Count < 3)
                throw new InvalidOperationException("预检表头配置缺少主控项目或一般项目列定义。 ");

            // Indexes 0 and 1 form the content pair and indexes 2 and 3 the result pair; later
            // code depends on this order.
            string[] varNames = { "检测实测项目[]", "依据允许偏差[]", "检测实测项目2[]", "结果实测偏差[]" };
            var areas = new NortaNia.Models.CellArea[varNames.Length];
            for (int i = 0; i < areas.Length; i++)
            {
                areas[i] = NortaNia.CellUtils.GetAreaVarArea(cell, varNames[i]);
                if (areas[i] == null) throw new InvalidOperationException("目标表无法读取区域变量“" + varNames[i] + "”，请检查当前表格变量设置。 ");
            }
            // Runs for pair 0 and pair 2. Each right column must start one column after its left
            // column ends, for example left columns 1 to 3 with right columns 4 to 8. Three rows
            // are the minimum because a section with data needs a title row, a header row and one
            // data row on a page.
            for (int pair = 0; pair < 4; pair += 2)
            {
                if (areas[pair].Sheet != areas[pair + 1].Sheet || areas[pair].StartRow != areas[pair + 1].StartRow ||
                    areas[pair].EndRow != areas[pair + 1].EndRow || areas[pair].EndCol + 1 != areas[pair + 1].StartCol ||
                    areas[pair].EndCol < areas[pair].StartCol || areas[pair + 1].EndCol < areas[pair + 1].StartCol ||
                    areas[pair].EndRow - areas[pair].StartRow + 1 < 3)
                    throw new InvalidOperationException("预检区域的两列必须相邻、位于同页且起止行一致，至少需要三行。 ");
            }
            // The content block must end above the start row of the result block on the same
            // sheet, so both can be redrawn on every continuation sheet without overwriting each
            // other.
            if (areas[0].Sheet != areas[2].Sheet || areas[0].EndRow >= areas[2].StartRow)
                throw new InvalidOperationException("预检内容和检查情况必须位于同页且不能重叠。 ");

            // Capacity is the pair's row count and the value-column count is the right column's
            // width. For example, a right column spanning columns 4 to 8 gives five measurement
            // points per row in the result half.
            var contentPages = BuildPreInspectionPages(data, primary, general, areas[0].EndRow - areas[0].StartRow + 1, false, areas[1].EndCol - areas[1].StartCol + 1);
            var resultPages = BuildPreInspectionPages(data, primary, general, areas[2].EndRow - areas[2].StartRow + 1, true, areas[3].EndCol - areas[3].StartCol + 1);
            // Both halves share sheets, so the longer of the two page lists decides how many
            // sheets are needed; the shorter half gets null (cleared) on the extra sheets.
            var pageCount = Math.Max(contentPages.Count, resultPages.Count);
            int previousFillCount;
            // A missing or non-numeric variable leaves previousFillCount at 0, so a first run
            // treats the workbook as having no continuation sheets.
            int.TryParse(NortaNia.CellUtils.GetStringVarContent(cell, "global_preinspection_continuation_pages"), out previousFillCount);
            var firstPage = areas[0].Sheet;
            // The stored count must fit in the sheets after firstPage. For example, with 5 sheets
            // and firstPage 2, at most 2 continuation sheets can exist.
            if (previousFillCount < 0 || previousFillCount > cell.GetTotalSheets() - firstPage - 1)
                throw new InvalidOperationException("预检续页记录无效，请检查表格页签。 ");
            // Each recorded continuation sheet must still carry its numbered label in order, so
            // sheets are not overwritten after being renamed or moved.
            for (int page = 1; page <= previousFillCount; page++)
                if (cell.GetSheetLabel(firstPage + page) != "预检续页" + page)
                    throw new InvalidOperationException("预检续页顺序已更改，请先恢复后再加载。 ");
            // Only sheets beyond those already recorded are copied. For example, with 1 recorded
            // and pageCount 3, only continuation sheet 2 is created.
            for (var page = previousFillCount + 1; page < pageCount; page++)
            {
                CommonUtils.CopySheet(cell, firstPage, firstPage + page);
                cell.SetSheetLabel(firstPage + page, "预检续页" + page);
            }
            // Keeps earlier continuation sheets in the render loop so they get cleared. For
            // example, with 3 recorded and pageCount 2, sheetCount is 3, page 1 gets data and
            // pages 2 and 3 receive null rows and are emptied.
            var sheetCount = Math.Max(previousFillCount, pageCount - 1);
            for (var page = 0; page <= sheetCount; page++)
            {
                RenderPreInspectionArea(cell, areas[0], areas[1], firstPage + page, page < contentPages.Count ? contentPages[page] : null, false);
                RenderPreInspectionArea(cell, areas[2], areas[3], firstPage + page, page < resultPages.Count ? resultPages[page] : null, true);
            }
            // The stored count never shrinks below what already exists, which keeps the label
            // check above consistent with the sheets that remain.
            cell.DefineStringVar("global_preinspection_continuation_pages", sheetCount.ToString(CultureInfo.InvariantCulture));
            // Flags the document as changed after all sheets are written.
            cell.SetModified(1);
        }

        /// <summary>
        /// Starts with one empty page so the primary section begins on the first sheet, then
        /// appends the general section after it. The results flag picks the result or measurement
        /// field instead of the basis or deviation field for each project.
        /// </summary>
        private static List<List<OutputRow>> BuildPreInspectionPages(HiddenEngineeringData data, HiddenEngineeringSectionDefinition primary,
            HiddenEngineeringSectionDefinition general, int capacity, bool results, int valueColumns)
        {
            var pages = new List<List<OutputRow>> { new List<OutputRow>() };
            var primaryRows = new List<OutputRow>();
            // The project object is passed as the source so rows split from one project can be
            // merged back together by reference in RenderPreInspectionArea.
            foreach (var p in data.PrimaryProjects) AddPreInspectionRows(primaryRows, primary, p.ProjectName,
                results ? p.CheckResult : p.CheckBasis, results, valueColumns, p);
            AddSectionPages(pages, primary, primaryRows, capacity);
            var generalRows = new List<OutputRow>();
            foreach (var g in data.GeneralProjects) AddPreInspectionRows(generalRows, general, g.ProjectName,
                results ? g.MeasurementContent : g.AllowableDeviation, results, valueColumns, g);
            AddSectionPages(pages, general, generalRows, capacity);
            return pages;
        }

        /// <summary>
        /// In results mode, a value of two or more numeric lines is cut into rows of at most
        /// valueColumns points. For example, "1.2\n3\n4.5\n6" with 3 columns gives points [1.2, 3,
        /// 4.5] and [6]. A single number or any text stays as one row with the raw value in Second.
        /// </summary>
        private static void AddPreInspectionRows(List<OutputRow> rows, HiddenEngineeringSectionDefinition section, string project,
            string value, bool results, int valueColumns, object source)
        {
            string[] numbers;
            if (results && TryGetNumericMeasurements(value, out numbers) && numbers.Length > 1)
            {
                for (var offset = 0; offset < numbers.Length; offset += valueColumns)
                {
                    // The last chunk is shorter when the count is not a multiple of valueColumns,
                    // as in the [6] row above.
                    var points = new string[Math.Min(valueColumns, numbers.Length - offset)];
                    Array.Copy(numbers, offset, points, 0, points.Length);
                    rows.Add(new OutputRow { Kind = 2, Section = section, First = project, Points = points, Source = source });
                }
            }
            else rows.Add(new OutputRow { Kind = 2, Section = section, First = project, Second = value, Source = source });
        }

        /// <summary>
        /// Draws one page of a content or result half into the area spanning the left column's
        /// start to the right column's end. Null rows mean the half has no data on this sheet, so
        /// it is only cleared and given a top border.
        /// </summary>
        private static void RenderPreInspectionArea(AxCell cell, NortaNia.Models.CellArea left, NortaNia.Models.CellArea right,
            int sheet, IList<OutputRow> rows, bool results)
        {
            var area = new NortaNia.Models.CellArea { Sheet = sheet, StartRow = left.StartRow, EndRow = left.EndRow,
                StartCol = left.StartCol, EndCol = right.EndCol };
            // Unmerging, emptying and removing all borders first ensures that merges, text and
            // lines left by an earlier, longer render do not survive into this one.
            NortaNia.CellUtils.UnMergeCells(cell, area);
            ClearConfiguredArea(cell, area);
            NortaNia.CellUtils.DrawGridLine(cell, area, NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.None);
            if (rows == null)
            {
                DrawPreInspectionAreaTopBorder(cell, area);
                return;
            }
            for (var index = 0; index < rows.Count; index++)
            {
                // Page rows map one-to-one onto sheet rows from the left column's first row;
                // AddSectionPages keeps the list within the area's row count.
                var row = left.StartRow + index;
                var output = rows[index];
                if (output.Kind == 0)
                {
                    // Kind 0 is a section title: one merged, bold, left-aligned cell across both
                    // columns.
                    MergeAndSet(cell, sheet, left.StartCol, right.EndCol, row, row, output.Section.Title);
                    ApplyStyle(cell, sheet, left.StartCol, row, NortaNia.Model.Align.Left | NortaNia.Model.Align.VCenter);
                    NortaNia.CellUtils.SetFontStyle(cell, sheet, left.StartCol, row, NortaNia.Model.FontStyle.Bold);
                }
                else
                {
                    // Kind 1 rows take their text from the configured headers: column 0 on the
                    // left, and column 2 in results mode or column 1 otherwise on the right.
                    var newFirst = output.Kind == 1 ? output.Section.Columns[0].Header : output.First;
                    var newSecond = output.Kind == 1 ? output.Section.Columns[results ? 2 : 1].Header : output.Second;
                    MergeAndSet(cell, sheet, left.StartCol, left.EndCol, row, row, newFirst);
                    ApplyStyle(cell, sheet, left.StartCol, row, (output.Kind == 2 ? NortaNia.Model.Align.Left : NortaNia.Model.Align.HCenter) | NortaNia.Model.Align.VCenter);
                    // Split numeric results write one point per cell of the right column. Cells
                    // past the end of Points are blanked, so a short last chunk leaves empty
                    // bordered cells.
                    if (output.Kind == 2 && output.Points != null)
                    {
                        // The right column must be unmerged before per-cell writes, or each value
                        // would go to the merge anchor.
                        NortaNia.CellUtils.UnMergeCells(cell, new NortaNia.Models.CellArea { Sheet = sheet, StartRow = row,
                            EndRow = row, StartCol = right.StartCol, EndCol = right.EndCol });
                        for (int col = right.StartCol; col <= right.EndCol; col++)
                        {
                            var pointIndex = col - right.StartCol;
                            Set(cell, sheet, col, row, pointIndex < output.Points.Length ? output.Points[pointIndex] : string.Empty);
                            ApplyStyle(cell, sheet, col, row, NortaNia.Model.Align.HCenter | NortaNia.Model.Align.VCenter);
                            NortaNia.CellUtils.DrawGridLine(cell, new NortaNia.Models.CellArea {
                                Sheet = sheet, StartRow = row, EndRow = row,
                                StartCol = col, EndCol = col }, NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.Thin);
                        }
                    }
                    else
                    {
                        MergeAndSet(cell, sheet, right.StartCol, right.EndCol, row, row, newSecond);
                        ApplyStyle(cell, sheet, right.StartCol, row, NortaNia.Model.Align.HCenter | NortaNia.Model.Align.VCenter);
                    }
                    // Borders are drawn on all sides but the left for both columns, leaving the
                    // area's outer left edge as cleared.
                    NortaNia.CellUtils.DrawGridLine(cell, new NortaNia.Models.CellArea { Sheet = sheet, StartRow = row,
                        EndRow = row, StartCol = left.StartCol, EndCol = left.EndCol },
                        NortaNia.Models.GridLineBorderType.NOTLEFT, NortaNia.Models.GridLineType.Thin);
                    NortaNia.CellUtils.DrawGridLine(cell, new NortaNia.Models.CellArea { Sheet = sheet, StartRow = row,
                        EndRow = row, StartCol = right.StartCol, EndCol = right.EndCol },
                        NortaNia.Models.GridLineBorderType.NOTLEFT, NortaNia.Models.GridLineType.Thin);
                }
            }
            // Second pass: consecutive data rows with the same Source object, compared by
            // reference, come from one project split over several rows. Their left cells are
            // merged so the project name appears once. For example, rows 3 and 4 from the same
            // project become one merged cell spanning both rows.
            for (var index = 0; index < rows.Count; )
            {
                var output = rows[index];
                // Title, header and sourceless rows end a group and are never merged.
                if (output.Kind != 2 || output.Source == null) { index++; continue; }
                var end = index + 1;
                while (end < rows.Count && rows[end].Kind == 2 && rows[end].Source == output.Source) end++;
                if (end - index > 1)
                {
                    var itemArea = new NortaNia.Models.CellArea { Sheet = sheet, StartCol = left.StartCol, EndCol = left.EndCol,
                        StartRow = left.StartRow + index, EndRow = left.StartRow + end - 1 };
                    // The grouped cells were each merged and filled in the first pass, so they are
                    // unmerged and emptied before the larger merge.
                    NortaNia.CellUtils.UnMergeCells(cell, itemArea);
                    ClearConfiguredArea(cell, itemArea);
                    MergeAndSet(cell, sheet, itemArea.StartCol, itemArea.EndCol, itemArea.StartRow, itemArea.EndRow, output.First);
                    ApplyStyle(cell, sheet, itemArea.StartCol, itemArea.StartRow, NortaNia.Model.Align.Left | NortaNia.Model.Align.VCenter);
                    NortaNia.CellUtils.DrawGridLine(cell, itemArea, NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.None);
                    NortaNia.CellUtils.DrawGridLine(cell, itemArea, NortaNia.Models.GridLineBorderType.NOTLEFT, NortaNia.Models.GridLineType.Thin);
                }
                // Jumping to end skips the rows just grouped; a single-row group is left as drawn
                // in the first pass.
                index = end;
            }
            // Drawn last so the upper edge stays thin after the clearing and per-row borders
            // above.
            DrawPreInspectionAreaTopBorder(cell, area);
        }

        /// <summary>
        /// Thin line along the upper edge of the area's first row across the full combined width.
        /// </summary>
        private static void DrawPreInspectionAreaTopBorder(AxCell cell, NortaNia.Models.CellArea area)
        {
            NortaNia.CellUtils.DrawGridLine(cell, new NortaNia.Models.CellArea {
                Sheet = area.Sheet, StartRow = area.StartRow, EndRow = area.StartRow,
                StartCol = area.StartCol, EndCol = area.EndCol }, NortaNia.Models.GridLineBorderType.Up,
                NortaNia.Models.GridLineType.Thin);
        }

        /// <summary>
        /// Lays out three adjacent data columns (project, basis or deviation, result or
        /// measurements) found by area variables. All rows are paged first, extra sheets are
        /// created or reused with numbered labels, and every page is redrawn. Trailing sheets from
        /// a longer earlier run are then cleared.
        /// </summary>
        private static void RenderVariableAreas(AxCell cell, HiddenEngineeringData data)
        {
            var config = HiddenEngineeringHeaderConfig.LoadFromDataDirectory("hidden_engineering_headers.json");
            var mode = config.FindMode("precheck") ?? config.FindMode("inspection");
            if (mode == null) throw new InvalidOperationException("未找到隐蔽工程表头配置。");
            var primary = HiddenEngineeringHeaderConfigExtensions.FindSection(mode, "primary");
            var general = HiddenEngineeringHeaderConfigExtensions.FindSection(mode, "general");
            // Exactly three columns are required because RenderOutputRow reads headers by index 0
            // to 2 against the three area variables.
            if (primary == null || general == null || primary.Columns.Count != 3 || general.Columns.Count != 3)
                throw new InvalidOperationException("隐蔽工程表头配置必须包含主控项目和一般项目的三个数据列。");

            var columns = new[] { NortaNia.CellUtils.GetAreaVarArea(cell, "数据列一[]"),
                NortaNia.CellUtils.GetAreaVarArea(cell, "数据列二[]"), NortaNia.CellUtils.GetAreaVarArea(cell, "数据列三[]") };
            if (columns[0] == null || columns[1] == null || columns[2] == null)
                throw new InvalidOperationException("隐蔽工程模板缺少数据列一[]、数据列二[]或数据列三[]区域变量。");
            var template = columns[0];
            // The loop includes the template itself, so it also checks that the first column is
            // not inverted.
            foreach (var column in columns)
                if (column.Sheet != template.Sheet || column.StartRow != template.StartRow || column.EndRow != template.EndRow || column.EndCol < column.StartCol)
                    throw new InvalidOperationException("隐蔽工程三个数据列区域必须位于同一页且起止行一致。");
            if (columns[0].EndCol + 1 != columns[1].StartCol || columns[1].EndCol + 1 != columns[2].StartCol)
                throw new InvalidOperationException("隐蔽工程三个数据列区域必须按顺序相邻。");
            // The third column needs ten cells because RenderOutputRow writes a fixed ten points
            // per row there. For example, columns 8 to 17 is exactly ten.
            if (columns[2].EndCol - columns[2].StartCol + 1 < 10)
                throw new InvalidOperationException("隐蔽工程数据列三至少需要十个格子。");
            var rowsPerSheet = template.EndRow - template.StartRow + 1;
            // Three rows allow a title row, a header row and one data row, which AddSectionPages
            // needs to make progress.
            if (rowsPerSheet < 3) throw new InvalidOperationException("隐蔽工程数据区域至少需要三行。");

            var pages = new List<List<OutputRow>> { new List<OutputRow>() };
            var primaryRows = new List<OutputRow>();
            // Every project row is built before paging, so the page count is known before any
            // sheet is copied or relabeled.
            foreach (var p in data.PrimaryProjects) AddOutputRows(primaryRows, primary, p.ProjectName, p.CheckBasis, p.CheckResult);
            var generalRows = new List<OutputRow>();
            foreach (var g in data.GeneralProjects) AddOutputRows(generalRows, general, g.ProjectName, g.AllowableDeviation, g.MeasurementContent);
            // The primary section is paged first; the general section then continues on the last
            // page if at least three rows are free.
            AddSectionPages(pages, primary, primaryRows, rowsPerSheet);
            AddSectionPages(pages, general, generalRows, rowsPerSheet);

            // Page 0 is the template sheet itself; page n goes to the sheet n places after it. For
            // example, with the template on sheet 0 and three pages, sheets 1 and 2 get the labels
            // for pages 2 and 3.
            for (var page = 1; page < pages.Count; page++)
            {
                var target = template.Sheet + page;
                // An existing sheet after the template is reused only when it already reads 第N页.
                // Otherwise a copy of the template is inserted there.
                if (cell.GetTotalSheets() <= target || cell.GetSheetLabel(target) != "第" + (page + 1) + "页")
                    Utils.CommonUtils.CopySheet(cell, template.Sheet, target);
                cell.SetSheetLabel(target, "第" + (page + 1) + "页");
            }
            // Every page, including the template, is fully cleared and redrawn, so results never
            // depend on what the sheets held before.
            for (int page = 0; page < pages.Count; page++)
            {
                var sheet = template.Sheet + page;
                var pageArea = new NortaNia.Models.CellArea {
                    Sheet = sheet, StartRow = template.StartRow, EndRow = template.EndRow,
                    StartCol = template.StartCol, EndCol = columns[2].EndCol
                };
                NortaNia.CellUtils.UnMergeCells(cell, pageArea);
                ClearConfiguredArea(cell, pageArea);
                NortaNia.CellUtils.DrawGridLine(cell, pageArea, NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.None);
                for (int row = 0; row < pages[page].Count; row++) RenderOutputRow(cell, columns, sheet, template.StartRow + row, pages[page][row]);
                // Runs after all rows on the page are drawn, because it unmerges and replaces
                // cells that RenderOutputRow already merged.
                MergeRepeatedProjects(cell, columns, sheet, template.StartRow, pages[page]);
            }
            // Sheets after the last page are cleared only while their labels continue the numbered
            // sequence. For example, an earlier four-page run now cut to two has sheets 3 and 4
            // emptied but kept. The first sheet with a different label stops the scan.
            for (var page = template.Sheet + pages.Count; page < cell.GetTotalSheets(); page++)
            {
                if (cell.GetSheetLabel(page) != "第" + (page - template.Sheet + 1) + "页") return;
                var pageArea = new NortaNia.Models.CellArea { Sheet = page, StartRow = template.StartRow, EndRow = template.EndRow,
                    StartCol = template.StartCol, EndCol = columns[2].EndCol };
                NortaNia.CellUtils.UnMergeCells(cell, pageArea);
                ClearConfiguredArea(cell, pageArea);
                NortaNia.CellUtils.DrawGridLine(cell, pageArea, NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.None);
            }
        }

        /// <summary>
        /// Merges runs of consecutive data rows in the same section whose whitespace-stripped names
        /// and Second values match. Only the first two columns are merged, so each row keeps its
        /// own third-column value. Rows split by AddOutputRows into ten-point chunks form such
        /// runs, as do repeated projects in the data.
        /// </summary>
        private static void MergeRepeatedProjects(AxCell cell, NortaNia.Models.CellArea[] columns, int sheet, int startRow, IList<OutputRow> rows)
        {
            for (var index = 0; index < rows.Count; )
            {
                var row = rows[index];
                // Rows without a name never start a group, so blank project rows stay separate.
                if (row.Kind != 2 || string.IsNullOrEmpty(CleanProjectName(row.First))) { index++; continue; }
                var end = index + 1;
                // Second values compare with null treated as empty, so a null and an empty basis
                // still merge.
                while (end < rows.Count && rows[end].Kind == 2 && rows[end].Section == row.Section &&
                    string.Equals(CleanProjectName(rows[end].First), CleanProjectName(row.First), StringComparison.Ordinal) &&
                    string.Equals(rows[end].Second ?? string.Empty, row.Second ?? string.Empty, StringComparison.Ordinal)) end++;
                if (end - index > 1)
                {
                    for (var column = 0; column < 2; column++)
                    {
                        var area = new NortaNia.Models.CellArea { Sheet = sheet, StartCol = columns[column].StartCol, EndCol = columns[column].EndCol,
                            StartRow = startRow + index, EndRow = startRow + end - 1 };
                        NortaNia.CellUtils.UnMergeCells(cell, area);
                        // Every covered cell is emptied before merging so text from the per-row
                        // cells does not stay hidden under the merged cell.
                        for (int r = area.StartRow; r <= area.EndRow; r++)
                            for (int c = area.StartCol; c <= area.EndCol; c++) NortaNia.CellUtils.SetCellString(cell,
                                new NortaNia.Models.CellPosition { Sheet = sheet, Col = c, Row = r }, string.Empty);
                        MergeAndSet(cell, sheet, area.StartCol, area.EndCol, area.StartRow, area.EndRow, column == 0 ? CleanProjectName(row.First) : row.Second);
                        NortaNia.CellUtils.DrawGridLine(cell, area, NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.None);
                        NortaNia.CellUtils.DrawGridLine(cell, area, NortaNia.Models.GridLineBorderType.NOTLEFT, NortaNia.Models.GridLineType.Thin);
                        ApplyStyle(cell, sheet, area.StartCol, area.StartRow, column == 0 ? NortaNia.Model.Align.Left | NortaNia.Model.Align.VCenter : NortaNia.Model.Align.HCenter | NortaNia.Model.Align.VCenter);
                        // Removes bold in case a title row from an earlier render set it at this
                        // position, since clearing only empties text.
                        NortaNia.CellUtils.RemoveFontStyle(cell, sheet, area.StartCol, area.StartRow, NortaNia.Model.FontStyle.Bold);
                    }
                }
                index = end;
            }
        }

        /// <summary>
        /// When the third value is all numeric lines, even a single one, it becomes points in
        /// chunks of ten with name and basis repeated on each chunk. For example, 23 numbers give
        /// rows of 10, 10 and 3 points. Otherwise one row carries the text in Third.
        /// </summary>
        private static void AddOutputRows(List<OutputRow> rows, HiddenEngineeringSectionDefinition section, string first, string second, string third)
        {
            string[] numbers;
            if (TryGetNumericMeasurements(third, out numbers))
            {
                for (int offset = 0; offset < numbers.Length; offset += 10)
                {
                    var count = Math.Min(10, numbers.Length - offset);
                    var points = new string[count];
                    Array.Copy(numbers, offset, points, 0, count);
                    rows.Add(new OutputRow { Kind = 2, Section = section, First = first, Second = second, Points = points });
                }
            }
            else rows.Add(new OutputRow { Kind = 2, Section = section, First = first, Second = second, Third = third });
        }

        /// <summary>
        /// Adds one section to the page list. Each pass starts on the last page if it can hold the
        /// title, the header and one data row, or just the two headings for an empty section;
        /// otherwise it opens a new page. It then fills data up to capacity. A full page forces the
        /// next pass onto a new page, so the headings repeat on every continuation page.
        /// </summary>
        private static void AddSectionPages(List<List<OutputRow>> pages, HiddenEngineeringSectionDefinition section, List<OutputRow> rows, int capacity)
        {
            var index = 0;
            do
            {
                var page = pages[pages.Count - 1];
                // For example, capacity 10 with 8 rows used and 12 data rows: 2 free rows is fewer
                // than 3, so a new page gets the headings and 8 rows, then another gets the
                // headings and 4 rows. Capacity must be at least 3, as both callers check, so each
                // pass adds at least one data row.
                var required = rows.Count == 0 ? 2 : 3;
                if (capacity - page.Count < required) { page = new List<OutputRow>(); pages.Add(page); }
                page.Add(new OutputRow { Kind = 0, Section = section });
                page.Add(new OutputRow { Kind = 1, Section = section });
                while (index < rows.Count && page.Count < capacity) page.Add(rows[index++]);
            } while (index < rows.Count);
        }

        /// <summary>
        /// Draws one OutputRow across the three data columns. Kind 0 is a bold title merged across
        /// all three with only top and bottom lines. Kind 1 writes the configured headers. Kind 2
        /// writes the name, the second value and either text or split points.
        /// </summary>
        private static void RenderOutputRow(AxCell cell, NortaNia.Models.CellArea[] columns, int sheet, int row, OutputRow output)
        {
            if (output.Kind == 0)
            {
                var title = new NortaNia.Models.CellArea { Sheet = sheet, StartCol = columns[0].StartCol, EndCol = columns[2].EndCol, StartRow = row, EndRow = row };
                MergeAndSet(cell, sheet, title.StartCol, title.EndCol, row, row, output.Section.Title);
                // Clearing the title's side borders leaves it bounded only by the lines above and
                // below it.
                NortaNia.CellUtils.DrawGridLine(cell, title, NortaNia.Models.GridLineBorderType.LEFT, NortaNia.Models.GridLineType.None);
                NortaNia.CellUtils.DrawGridLine(cell, title, NortaNia.Models.GridLineBorderType.RIGHT, NortaNia.Models.GridLineType.None);
                NortaNia.CellUtils.DrawGridLine(cell, title, NortaNia.Models.GridLineBorderType.Up, NortaNia.Models.GridLineType.Thin);
                NortaNia.CellUtils.DrawGridLine(cell, title, NortaNia.Models.GridLineBorderType.Down, NortaNia.Models.GridLineType.Thin);
                ApplyStyle(cell, sheet, title.StartCol, row, NortaNia.Model.Align.Left | NortaNia.Model.Align.VCenter);
                NortaNia.CellUtils.SetFontStyle(cell, sheet, title.StartCol, row, NortaNia.Model.FontStyle.Bold);
                return;
            }
            for (var column = 0; column < columns.Length; column++)
            {
                var area = columns[column];
                var cellArea = new NortaNia.Models.CellArea { Sheet = sheet, StartCol = area.StartCol, EndCol = area.EndCol, StartRow = row, EndRow = row };
                if (output.Kind == 2 && column == 2 && output.Points != null)
                {
                    // Exactly ten cells are written; chunks from AddOutputRows never exceed ten,
                    // and shorter chunks leave blank bordered cells. Any width beyond ten was
                    // already emptied when the page was cleared.
                    for (int index = 0; index < 10; index++)
                    {
                        Set(cell, sheet, area.StartCol + index, row, index < output.Points.Length ? output.Points[index] : string.Empty);
                        ApplyStyle(cell, sheet, area.StartCol + index, row, NortaNia.Model.Align.HCenter | NortaNia.Model.Align.VCenter);
                        NortaNia.CellUtils.DrawGridLine(cell, new NortaNia.Models.CellArea { Sheet = sheet, StartCol = area.StartCol + index, EndCol = area.StartCol + index, StartRow = row, EndRow = row },
                            NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.Thin);
                    }
                }
                else
                {
                    // Headers are indexed by column position, which is why the configuration must
                    // have exactly three columns. Data rows use the whitespace-stripped name in
                    // column 0.
                    var value = output.Kind == 1 ? output.Section.Columns[column].Header :
                        column == 0 ? CleanProjectName(output.First) : column == 1 ? output.Second : output.Third;
                    MergeAndSet(cell, sheet, area.StartCol, area.EndCol, row, row, value);
                    ApplyStyle(cell, sheet, area.StartCol, row, output.Kind == 2 && column == 0 ?
                        NortaNia.Model.Align.Left | NortaNia.Model.Align.VCenter : NortaNia.Model.Align.HCenter | NortaNia.Model.Align.VCenter);
                    if (output.Kind == 2) NortaNia.CellUtils.RemoveFontStyle(cell, sheet, area.StartCol, row, NortaNia.Model.FontStyle.Bold);
                }
                // Each column also gets its right, top and bottom lines here, so the row's borders
                // depend on the column, not on the row kind.
                NortaNia.CellUtils.DrawGridLine(cell, cellArea, NortaNia.Models.GridLineBorderType.NOTLEFT, NortaNia.Models.GridLineType.Thin);
            }
        }
        /// <summary>
        /// Alternative layout driven by the configuration's content area and fixed per-section row
        /// numbers rather than area variables. The page count is the larger ceiling division of
        /// item count by section capacity. For example, 7 primary projects with capacity 3 give
        /// (7+2)/3 = 3 pages. A missing end row or end column defaults to row 25 or start column
        /// plus 26.
        /// </summary>
        private static void RenderLegacy(AxCell cell, HiddenEngineeringData data)
        {
            var config = HiddenEngineeringHeaderConfig.LoadFromDataDirectory("hidden_engineering_headers.json");
            var mode = config.FindMode("precheck") ?? config.FindMode("inspection");
            if (mode == null || config.ContentArea == null) return;
            var primary = HiddenEngineeringHeaderConfigExtensions.FindSection(mode, "primary");
            var general = HiddenEngineeringHeaderConfigExtensions.FindSection(mode, "general");
            if (primary == null && general == null) return;

            var sheet = config.ContentArea.Sheet;
            var block = new NortaNia.Models.CellArea
            {
                Sheet = sheet,
                StartRow = config.ContentArea.StartRow,
                EndRow = config.ContentArea.EndRow > 0 ? config.ContentArea.EndRow : 25,
                StartCol = config.ContentArea.StartColumn,
                EndCol = config.ContentArea.EndColumn > 0 ? config.ContentArea.EndColumn : config.ContentArea.StartColumn + 26
            };
            // Capacity is at least 1, which keeps the ceiling division below from dividing by zero
            // even with inverted row settings.
            var primaryCapacity = primary == null ? 0 : Math.Max(1, primary.DataEndRow - primary.DataStartRow + 1);
            var generalCapacity = general == null ? 0 : Math.Max(1, general.DataEndRow - general.DataStartRow + 1);
            var primaryPages = primary != null && data.PrimaryProjects != null ? Math.Max(1, (data.PrimaryProjects.Count + primaryCapacity - 1) / primaryCapacity) : 1;
            var generalPages = general != null && data.GeneralProjects != null ? Math.Max(1, (data.GeneralProjects.Count + generalCapacity - 1) / generalCapacity) : 1;
            var pages = Math.Max(primaryPages, generalPages);
            for (int page = 1; page < pages; page++)
            {
                var target = sheet + page;
                // A sheet is copied only when none exists at that index; an existing sheet there
                // is reused and relabeled whatever it held.
                if (cell.GetTotalSheets() <= target) Utils.CommonUtils.CopySheet(cell, sheet, target);
                cell.SetSheetLabel(target, "第" + (page + 1) + "页");
            }
            for (int page = 0; page < pages; page++)
            {
                var pageSheet = sheet + page;
                var pageBlock = new NortaNia.Models.CellArea
                {
                    Sheet = pageSheet,
                    StartRow = block.StartRow,
                    EndRow = block.EndRow,
                    StartCol = block.StartCol,
                    EndCol = block.EndCol
                };
                NortaNia.CellUtils.UnMergeCells(cell, pageBlock);
                ClearConfiguredArea(cell, pageBlock);
                // Each page takes the next capacity-sized slice of each list. For example,
                // capacity 3 on page 2 starts at item 6 and holds one item of 7.
                var primaryStart = page * primaryCapacity;
                var primaryCount = primary != null && data.PrimaryProjects != null && primaryStart < data.PrimaryProjects.Count
                    ? Math.Min(primaryCapacity, data.PrimaryProjects.Count - primaryStart) : 0;
                var generalStart = page * generalCapacity;
                var generalCount = general != null && data.GeneralProjects != null && generalStart < data.GeneralProjects.Count
                    ? Math.Min(generalCapacity, data.GeneralProjects.Count - generalStart) : 0;
                if (primary != null) BuildConfiguredPrimary(cell, pageBlock, primary, data.PrimaryProjects, primaryStart, primaryCount);
                if (general != null) BuildConfiguredGeneral(cell, pageBlock, general, data.GeneralProjects, generalStart, generalCount);
                // Borders for both sections are redrawn after both have been written, as the final
                // drawing steps for the page.
                if (primary != null) DrawConfiguredBorders(cell, pageBlock, primary, primaryCount);
                if (general != null) DrawConfiguredBorders(cell, pageBlock, general, generalCount);
                // Draws a thin bottom line on the row just above the block, giving the block a top
                // edge.
                NortaNia.CellUtils.DrawGridLine(cell, new NortaNia.Models.CellArea {
                    Sheet = pageBlock.Sheet, StartCol = pageBlock.StartCol, EndCol = pageBlock.EndCol,
                    StartRow = pageBlock.StartRow - 1, EndRow = pageBlock.StartRow - 1 }, NortaNia.Models.GridLineBorderType.Down, NortaNia.Models.GridLineType.Thin);
            }
        }

        /// <summary>
        /// Finds a section on sheet 0 by text: the first row containing the title, then whichever
        /// of the next five rows matches the most configured headers. Configured header and data
        /// rows override what was found. Without a configured end, the primary section ends just
        /// above the general-items title row if one follows, otherwise at the last sheet row.
        /// </summary>
        private static Layout FindLayout(AxCell cell, HiddenEngineeringSectionDefinition definition)
        {
            if (definition == null || definition.Columns == null || definition.Columns.Count == 0) return null;
            var rows = cell.GetRows(0);
            var cols = cell.GetCols(0);
            var titleRow = FindRow(cell, definition.Title, 0, rows, cols);
            if (titleRow < 0) return null;
            var headerRow = -1;
            var matches = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            var bestCount = 0;
            // Only up to five rows under the title are searched, clipped to the sheet's last row.
            for (int row = titleRow + 1; row <= Math.Min(rows - 1, titleRow + 5); row++)
            {
                var current = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                foreach (var definitionColumn in definition.Columns)
                {
                    var col = FindHeader(cell, row, cols, definitionColumn.Header);
                    if (col >= 0) current[definitionColumn.Field] = col;
                }
                // The strict comparison keeps the earliest row on a tie, and a row with no matches
                // is never chosen, so no match at all returns null.
                if (current.Count > bestCount)
                {
                    bestCount = current.Count;
                    headerRow = row;
                    matches = current;
                }
            }
            if (headerRow < 0) return null;
            var general = string.Equals(definition.Code, "primary", StringComparison.OrdinalIgnoreCase) ? FindRow(cell, "一般项目", headerRow + 1, rows, cols) : -1;
            return new Layout { Definition = definition,
                HeaderRow = definition.HeaderRow > 0 ? definition.HeaderRow : headerRow,
                DataStartRow = definition.DataStartRow > 0 ? definition.DataStartRow : headerRow + 1,
                DataEndRow = definition.DataEndRow > 0 ? definition.DataEndRow : general >= 0 ? general - 1 : rows - 1,
                Columns = matches };
        }

        /// <summary>
        /// Returns the first row, scanning top to bottom and left to right, whose normalized text
        /// contains the normalized target as a substring. An empty target returns -1.
        /// </summary>
        private static int FindRow(AxCell cell, string text, int start, int rows, int cols)
        {
            if (string.IsNullOrEmpty(text)) return -1;
            var expected = Normalize(text);
            for (int row = start; row < rows; row++)
                for (int col = 0; col < cols; col++)
                    if (Normalize(Text(cell, col, row)).IndexOf(expected, StringComparison.Ordinal) >= 0) return row;
            return -1;
        }

        /// <summary>
        /// An empty header never matches; without that check IndexOf with an empty string would
        /// match column 0 of every row.
        /// </summary>
        private static int FindHeader(AxCell cell, int row, int cols, string header)
        {
            var expected = Normalize(header);
            for (int col = 0; col < cols; col++)
                if (expected.Length > 0 && Normalize(Text(cell, col, row)).IndexOf(expected, StringComparison.Ordinal) >= 0) return col;
            return -1;
        }

        /// <summary>
        /// Clears the data rows, then writes one item per row from DataStartRow. Items that would
        /// fall past DataEndRow are dropped.
        /// </summary>
        private static void WritePrimary(AxCell cell, Layout layout, IList<HiddenPrimaryProjectData> items)
        {
            ClearRows(cell, layout, items == null ? 0 : items.Count);
            if (items == null) return;
            for (int index = 0; index < items.Count; index++)
            {
                var row = layout.DataStartRow + index;
                if (row > layout.DataEndRow) return;
                Write(cell, layout, "ProjectName", row, items[index].ProjectName);
                Write(cell, layout, "CheckBasis", row, items[index].CheckBasis);
                Write(cell, layout, "CheckResult", row, items[index].CheckResult);
            }
        }

        private static void WriteGeneral(AxCell cell, Layout layout, IList<HiddenGeneralProjectData> items)
        {
            ClearRows(cell, layout, items == null ? 0 : items.Count);
            if (items == null) return;
            for (int index = 0; index < items.Count; index++)
            {
                var row = layout.DataStartRow + index;
                if (row > layout.DataEndRow) return;
                Write(cell, layout, "ProjectName", row, items[index].ProjectName);
                Write(cell, layout, "AllowableDeviation", row, items[index].AllowableDeviation);
                Write(cell, layout, "MeasurementContent", row, items[index].MeasurementContent);
            }
        }

        /// <summary>
        /// Empties every mapped column from DataStartRow down to DataEndRow, or down to the row
        /// above a footer row found in that range, so signature rows are never wiped.
        /// </summary>
        private static void ClearRows(AxCell cell, Layout layout, int count)
        {
            var end = layout.DataEndRow;
            var footer = FindFooterRow(cell, layout.DataStartRow, layout.DataEndRow);
            if (footer >= 0) end = footer - 1;
            for (var row = layout.DataStartRow; row <= end; row++)
                foreach (var col in layout.Columns.Values) Set(cell, col, row, string.Empty);
        }

        /// <summary>
        /// Returns the first row in range, bounded by the sheet's row count, that contains any of
        /// four fixed footer keywords; otherwise -1.
        /// </summary>
        private static int FindFooterRow(AxCell cell, int startRow, int endRow)
        {
            var rows = cell.GetRows(0);
            var cols = cell.GetCols(0);
            for (int row = startRow; row <= Math.Min(endRow, rows - 1); row++)
                for (int col = 0; col < cols; col++)
                {
                    var value = Text(cell, col, row);
                    if (value.IndexOf("填表人", StringComparison.Ordinal) >= 0 ||
                        value.IndexOf("监理", StringComparison.Ordinal) >= 0 ||
                        value.IndexOf("签字", StringComparison.Ordinal) >= 0 ||
                        value.IndexOf("验收结论", StringComparison.Ordinal) >= 0) return row;
                }
            return -1;
        }

        /// <summary>
        /// Names are whitespace-stripped, and fields without a mapped column are skipped.
        /// Measurement content is split on line breaks into consecutive columns from the mapped
        /// one. For example, "1\n2\n3" at column 5 fills columns 5, 6 and 7. Empty content still
        /// writes one blank.
        /// </summary>
        private static void Write(AxCell cell, Layout layout, string field, int row, string value)
        {
            if (string.Equals(field, "ProjectName", StringComparison.OrdinalIgnoreCase)) value = CleanProjectName(value);
            int col2;
            if (!layout.Columns.TryGetValue(field, out col2)) return;
            if (field != "MeasurementContent") { Set(cell, col2, row, value); return; }
            var values = (value ?? string.Empty).Replace("\r", string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length == 0) values = new[] { string.Empty };
            for (int index = 0; index < values.Length; index++) Set(cell, col2 + index, row, values[index]);
        }

        /// <summary>
        /// Sheet-0 variant: when the position lies in a merged range, the lookup's position is used
        /// so the value reaches the cell that displays it.
        /// </summary>
        private static void Set(AxCell cell, int col, int row, string value)
        {
            var position = new NortaNia.Models.CellPosition { Sheet = 0, Col = col, Row = row };
            var mergePosition = NortaNia.CellUtils.GetMergeRangePostion(cell, position);
            if (mergePosition != null) position = mergePosition;
            NortaNia.CellUtils.SetCellString(cell, position, value ?? string.Empty);
        }

        /// <summary>
        /// Reads sheet 0 through the same merge lookup, then removes line breaks and tabs and
        /// trims, so multi-line cells compare as one line.
        /// </summary>
        private static string Text(AxCell cell, int col, int row)
        {
            var position = new NortaNia.Models.CellPosition { Sheet = 0, Col = col, Row = row };
            var mergePosition = NortaNia.CellUtils.GetMergeRangePostion(cell, position);
            if (mergePosition != null) position = mergePosition;
            return (NortaNia.CellUtils.GetCellString(cell, position) ?? string.Empty).Replace("\r", "").Replace("\n", "").Replace("\t", "").Trim();
        }

        /// <summary>
        /// Removes ASCII spaces and the full-width space U+3000 so header matching ignores spacing
        /// in either script.
        /// </summary>
        private static string Normalize(string value) { return (value ?? string.Empty).Replace(" ", string.Empty).Replace("\u3000", string.Empty).Trim(); }

        /// <summary>
        /// Only text is emptied; merges, borders and styles stay, which is why callers unmerge and
        /// redraw lines separately.
        /// </summary>
        private static void ClearConfiguredArea(AxCell cell, NortaNia.Models.CellArea area)
        {
            for (int row = area.StartRow; row <= area.EndRow; row++)
                for (int col = area.StartCol; col <= area.EndCol; col++)
                    NortaNia.CellUtils.SetCellString(cell, new NortaNia.Models.CellPosition { Sheet = area.Sheet, Col = col, Row = row }, string.Empty);
        }

        /// <summary>
        /// Data rows are the definition's absolute DataStartRow plus the index, not offsets from
        /// the area. Items are read from startIndex, so each page writes its own slice.
        /// </summary>
        private static void BuildConfiguredPrimary(AxCell cell, NortaNia.Models.CellArea area, HiddenEngineeringSectionDefinition definition, IList<HiddenPrimaryProjectData> items, int startIndex, int itemCount)
        {
            BuildConfiguredStructure(cell, area, definition, itemCount);
            for (int index = 0; index < itemCount; index++)
            {
                var row = definition.DataStartRow + index;
                WriteConfiguredField(cell, area, definition, row, "ProjectName", items[startIndex + index].ProjectName);
                WriteConfiguredField(cell, area, definition, row, "CheckBasis", items[startIndex + index].CheckBasis);
                WriteConfiguredField(cell, area, definition, row, "CheckResult", items[startIndex + index].CheckResult);
            }
        }

        private static void BuildConfiguredGeneral(AxCell cell, NortaNia.Models.CellArea area, HiddenEngineeringSectionDefinition definition, IList<HiddenGeneralProjectData> items, int startIndex, int itemCount)
        {
            BuildConfiguredStructure(cell, area, definition, itemCount);
            for (int index = 0; index < itemCount; index++)
            {
                var row = definition.DataStartRow + index;
                WriteConfiguredField(cell, area, definition, row, "ProjectName", items[startIndex + index].ProjectName);
                WriteConfiguredField(cell, area, definition, row, "AllowableDeviation", items[startIndex + index].AllowableDeviation);
                WriteConfiguredField(cell, area, definition, row, "MeasurementContent", items[startIndex + index].MeasurementContent);
            }
        }

        /// <summary>
        /// Draws a configured section: bold title merged across the area's width, one header per
        /// column at its offset from the area's start column, and merged, bordered data cells for
        /// itemCount rows. It does nothing unless title, header and data rows are set and the data
        /// range is not inverted.
        /// </summary>
        private static void BuildConfiguredStructure(AxCell cell, NortaNia.Models.CellArea area, HiddenEngineeringSectionDefinition definition, int itemCount)
        {
            if (definition.TitleRow <= 0 || definition.HeaderRow <= 0 || definition.DataStartRow <= 0 || definition.DataEndRow < definition.DataStartRow) return;
            MergeAndSet(cell, area.Sheet, area.StartCol, area.EndCol, definition.TitleRow, definition.TitleRow, definition.Title);
            ApplyStyle(cell, area.Sheet, area.StartCol, definition.TitleRow, NortaNia.Model.Align.Left | NortaNia.Model.Align.VCenter);
            NortaNia.CellUtils.SetFontStyle(cell, area.Sheet, area.StartCol, definition.TitleRow, NortaNia.Model.FontStyle.Bold);
            NortaNia.CellUtils.DrawGridLine(cell, new NortaNia.Models.CellArea { Sheet = area.Sheet, StartCol = area.StartCol, EndCol = area.EndCol, StartRow = definition.TitleRow, EndRow = definition.TitleRow }, NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.None);
            foreach (var column in definition.Columns)
            {
                var startCol = area.StartCol + column.StartOffset;
                var endCol = area.StartCol + column.EndOffset;
                // An end offset before the start offset collapses the column to one cell.
                if (endCol < startCol) endCol = startCol;
                MergeAndSet(cell, area.Sheet, startCol, endCol, definition.HeaderRow, definition.HeaderRow, column.Header);
                NortaNia.CellUtils.DrawGridLine(cell, new NortaNia.Models.CellArea { Sheet = area.Sheet, StartCol = startCol, EndCol = endCol, StartRow = definition.HeaderRow, EndRow = definition.HeaderRow }, NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.Thin);
                ApplyStyle(cell, area.Sheet, startCol, definition.HeaderRow, NortaNia.Model.Align.HCenter | NortaNia.Model.Align.VCenter);
                // For example, DataStartRow 10 with 3 items covers rows 10 to 12; with 0 items the
                // end is row 9 and no data rows are built.
                var configuredEndRow = itemCount > 0 ? definition.DataStartRow + itemCount - 1 : definition.DataStartRow - 1;
                for (var row = definition.DataStartRow; row <= configuredEndRow; row++)
                {
                    var targetArea = new NortaNia.Models.CellArea { Sheet = area.Sheet, StartCol = startCol, EndCol = endCol, StartRow = row, EndRow = row };
                    NortaNia.CellUtils.MergeCells(cell, targetArea);
                    NortaNia.CellUtils.DrawGridLine(cell, targetArea, NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.Thin);
                    var align = string.Equals(column.Field, "ProjectName", StringComparison.OrdinalIgnoreCase) ? NortaNia.Model.Align.Left | NortaNia.Model.Align.VCenter : NortaNia.Model.Align.HCenter | NortaNia.Model.Align.VCenter;
                    ApplyStyle(cell, area.Sheet, startCol, row, align);
                    if (string.Equals(column.Field, "ProjectName", StringComparison.OrdinalIgnoreCase))
                        NortaNia.CellUtils.RemoveFontStyle(cell, area.Sheet, startCol, row, NortaNia.Model.FontStyle.Bold);
                }
            }
        }
        /// <summary>
        /// Sets font size 10, turns off automatic font zoom, applies the alignment flags as an
        /// integer and sets the EditLine text style, so every written cell gets the same base
        /// formatting.
        /// </summary>
        private static void ApplyStyle(AxCell cell, int sheet, int col, int row, NortaNia.Model.Align align)
        {
            cell.SetCellFontSize(col, row, sheet, 10.0f);
            cell.SetCellFontAutoZoom(col, row, sheet, 0);
            cell.SetCellAlign(col, row, sheet, Convert.ToInt32(align));
            NortaNia.CellUtils.SetTextStyle(cell, sheet, col, row, NortaNia.Model.TextStyle.EditLine);
        }

        /// <summary>
        /// Redraws thin borders on each column's header cell and on the rows actually used, with
        /// the same offset and row rules as BuildConfiguredStructure.
        /// </summary>
        private static void DrawConfiguredBorders(AxCell cell, NortaNia.Models.CellArea area, HiddenEngineeringSectionDefinition definition, int itemCount)
        {
            foreach (var column in definition.Columns)
            {
                var startCol = area.StartCol + column.StartOffset;
                var endCol = area.StartCol + column.EndOffset;
                if (endCol < startCol) endCol = startCol;
                var headerArea = new NortaNia.Models.CellArea { Sheet = area.Sheet, StartCol = startCol, EndCol = endCol, StartRow = definition.HeaderRow, EndRow = definition.HeaderRow };
                NortaNia.CellUtils.DrawGridLine(cell, headerArea, NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.Thin);
                var configuredEndRow = itemCount > 0 ? definition.DataStartRow + itemCount - 1 : definition.DataStartRow - 1;
                for (var row = definition.DataStartRow; row <= configuredEndRow; row++)
                {
                    var targetArea = new NortaNia.Models.CellArea { Sheet = area.Sheet, StartCol = startCol, EndCol = endCol, StartRow = row, EndRow = row };
                    NortaNia.CellUtils.DrawGridLine(cell, targetArea, NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.Thin);
                }
            }
        }

        /// <summary>
        /// Writes into the first column whose field matches. Numeric measurement or result lines
        /// are spread over the column's unmerged cells, with the rest blanked; other values go to
        /// the column's start cell or its merge anchor.
        /// </summary>
        private static void WriteConfiguredField(AxCell cell, NortaNia.Models.CellArea area, HiddenEngineeringSectionDefinition definition, int row, string field, string value)
        {
            if (string.Equals(field, "ProjectName", StringComparison.OrdinalIgnoreCase)) value = CleanProjectName(value);
            foreach (var column in definition.Columns)
            {
                if (!string.Equals(column.Field, field, StringComparison.OrdinalIgnoreCase)) continue;
                var columnStart = area.StartCol + column.StartOffset;
                var columnEnd = area.StartCol + column.EndOffset;
                string[] measurements;
                if ((string.Equals(field, "MeasurementContent", StringComparison.OrdinalIgnoreCase) || string.Equals(field, "CheckResult", StringComparison.OrdinalIgnoreCase)) && TryGetNumericMeasurements(value, out measurements))
                {
                    // More numbers than cells fails the render. For example, offsets 3 to 7 give
                    // five cells, so six numbers throw.
                    if (measurements.Length > columnEnd - columnStart + 1)
                        throw new InvalidOperationException(column.Header + "超过模板格子数量，请检查配置和数据。");
                    var fieldArea = new NortaNia.Models.CellArea { Sheet = area.Sheet, StartCol = columnStart, EndCol = columnEnd, StartRow = row, EndRow = row };
                    NortaNia.CellUtils.UnMergeCells(cell, fieldArea);
                    for (int targetCol = columnStart; targetCol <= columnEnd; targetCol++)
                    {
                        var index = targetCol - columnStart;
                        Set(cell, area.Sheet, targetCol, row, index < measurements.Length ? measurements[index] : string.Empty);
                        ApplyStyle(cell, area.Sheet, targetCol, row, NortaNia.Model.Align.HCenter | NortaNia.Model.Align.VCenter);
                        NortaNia.CellUtils.DrawGridLine(cell, new NortaNia.Models.CellArea { Sheet = area.Sheet, StartCol = targetCol, EndCol = targetCol, StartRow = row, EndRow = row },
                            NortaNia.Models.GridLineBorderType.All, NortaNia.Models.GridLineType.Thin);
                    }
                    return;
                }
                Set(cell, area.Sheet, columnStart, row, value ?? string.Empty);
                return;
            }
        }

        /// <summary>
        /// Removes every whitespace character, inside the text too. For example, "A B\tC" becomes
        /// "ABC", and null becomes empty.
        /// </summary>
        private static string CleanProjectName(string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            var builder = new StringBuilder(value.Length);
            foreach (var c in value) if (!char.IsWhiteSpace(c)) builder.Append(c);
            return builder.ToString();
        }

        /// <summary>
        /// Splits on line feeds after dropping carriage returns, skips empty lines, trims each
        /// entry in place and requires each to parse as an invariant-culture decimal with exponent
        /// allowed. For example, "1.5\r\n -2 \n\n3e1" gives ["1.5", "-2", "3e1"]. A line of only
        /// spaces trims to empty and fails, so the whole value counts as text.
        /// </summary>
        private static bool TryGetNumericMeasurements(string value, out string[] measurements)
        {
            measurements = (value ?? string.Empty).Replace("\r", string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (measurements.Length == 0) return false;
            for (int index = 0; index < measurements.Length; index++)
            {
                measurements[index] = measurements[index].Trim();
                decimal number;
                if (!decimal.TryParse(measurements[index], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return false;
            }
            return true;
        }

        /// <summary>
        /// Merges first, then writes through Set, which redirects to the merge anchor so the value
        /// shows in the merged cell.
        /// </summary>
        private static void MergeAndSet(AxCell cell, int sheet, int startCol, int endCol, int startRow, int endRow, string value)
        {
            NortaNia.CellUtils.MergeCells(cell, new NortaNia.Models.CellArea { Sheet = sheet, StartCol = startCol, EndCol = endCol, StartRow = startRow, EndRow = endRow });
            Set(cell, sheet, startCol, startRow, value ?? string.Empty);
        }

        /// <summary>
        /// Writes to the merge anchor when the position is inside a merged range; null becomes
        /// empty text.
        /// </summary>
        private static void Set(AxCell cell, int sheet, int col, int row, string value)
        {
            var position = new NortaNia.Models.CellPosition { Sheet = sheet, Col = col, Row = row };
            var mergePosition = NortaNia.CellUtils.GetMergeRangePostion(cell, position);
            if (mergePosition != null) position = mergePosition;
            NortaNia.CellUtils.SetCellString(cell, position, value ?? string.Empty);
        }

        /// <summary>
        /// Writes every project as a tab-separated line into one cell on sheet 0, column 4, row 7,
        /// with the trailing line break trimmed.
        /// </summary>
        private static void RenderFallback(AxCell cell, HiddenEngineeringData data)
        {
            var sb = new StringBuilder();
            foreach (var p in data.PrimaryProjects) sb.Append(p.ProjectName).Append("\t").Append(p.CheckBasis).Append("\t").Append(p.CheckResult).AppendLine();
            foreach (var g in data.GeneralProjects) sb.Append(g.ProjectName).Append("\t").Append(g.AllowableDeviation).Append("\t").Append(g.MeasurementContent).AppendLine();
            Set(cell, 4, 7, sb.ToString().TrimEnd());
        }

        /// <summary>
        /// One logical row of output: Kind 0 is a section title, Kind 1 a header row and Kind 2 a
        /// data row, as the renderers test them.
        /// </summary>
        private sealed class OutputRow
        {
            public int Kind;
            public HiddenEngineeringSectionDefinition Section;
            public string First;
            /// <summary>
            /// Basis or deviation for data rows, and also the value compared when
            /// MergeRepeatedProjects groups rows.
            /// </summary>
            public string Second;
            /// <summary>
            /// Raw third-column text, used only when the value was not split into Points.
            /// </summary>
            public string Third;
            /// <summary>
            /// Split numeric values for one row; null when the value is rendered as text.
            /// </summary>
            public string[] Points;
            /// <summary>
            /// The originating project object, compared by reference to merge rows split from one
            /// project; only pre-inspection rows set it.
            /// </summary>
            public object Source;
        }
        /// <summary>
        /// Located section positions from FindLayout: configured or found header and data rows, and
        /// a map from field name to column that ignores case.
        /// </summary>
        private sealed class Layout
        {
            public HiddenEngineeringSectionDefinition Definition;
            public int HeaderRow;
            public int DataStartRow;
            public int DataEndRow;
            public Dictionary<string, int> Columns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        }
    }
}
