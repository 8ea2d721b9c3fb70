/*
 * Finds the primary and general sections of an inspection table in an AxCell workbook and turns
 * their rows into HiddenEngineeringExtractionConfig project entries. Build tries the current sheet
 * first, then each other sheet, and keeps the first sheet that yields any project. BuildSheet
 * finds the two section header rows and guesses the sequence, name, result, basis, allowable and
 * measurement columns from header keywords and content scoring. It then walks the rows between the
 * sections and the rows after the general header. Every cell read goes through Text, which
 * resolves merge ranges and strips whitespace, so all keyword tests work on compacted text.
 * Keywords come from HiddenEngineeringAutoExtractConfig.Load on each call, and the static
 * LastDiagnostic summarises the latest sheet attempt.
 */
using System;
using System.Collections.Generic;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;

namespace BraroRia.HiddenEngineering
{
    /// <summary>
    /// Only static members, so every caller shares the single LastDiagnostic value and concurrent
    /// builds overwrite each other's diagnostic.
    /// </summary>
    public static class HiddenEngineeringAutoConfigBuilder
    {
        /// <summary>
        /// BuildSheet first sets this to the not-found message and overwrites it with a sheet
        /// summary of section rows, column indexes and counts on each normal return. After Build it
        /// describes only the last sheet tried. The initial message survives only if BuildSheet
        /// exits by exception, such as the multiple-checkbox error from FindRowCheckBox.
        /// </summary>
        public static string LastDiagnostic { get; private set; }

        /// <summary>
        /// Returns the config of the first sheet that has at least one primary or general project,
        /// trying the current sheet first and then the others in index order. If no sheet
        /// qualifies, it returns the config of the last sheet tried, which has no projects.
        /// Example: with three sheets and current sheet 1, the order is 1, 0, 2.
        /// </summary>
        public static HiddenEngineeringExtractionConfig Build(AxCell cell)
        {
            if (cell == null)
                throw new ArgumentNullException("cell");

            // The keyword rule is loaded once and shared by every sheet attempt in this call.
            var rule = HiddenEngineeringAutoExtractConfig.Load();
            var currentSheet = cell.GetCurSheet();
            var totalSheets = cell.GetTotalSheets();
            var config = BuildSheet(cell, currentSheet, rule);
            if (config.PrimaryProjects.Count > 0 || config.GeneralProjects.Count > 0)
                return config;

            for (var sheet = 0; sheet < totalSheets; sheet++)
            {
                if (sheet == currentSheet)
                    continue;

                config = BuildSheet(cell, sheet, rule);
                if (config.PrimaryProjects.Count > 0 || config.GeneralProjects.Count > 0)
                    return config;
            }

            // Reached only when no sheet produced a project; with a single sheet this is the
            // current sheet's empty config.
            return config;
        }

        /// <summary>
        /// Scans only the active sheet with no fallback to other sheets, so LastDiagnostic reflects
        /// that sheet alone.
        /// </summary>
        public static HiddenEngineeringExtractionConfig BuildCurrentSheet(AxCell cell)
        {
            if (cell == null)
                throw new ArgumentNullException("cell");
            return BuildSheet(cell, cell.GetCurSheet(), HiddenEngineeringAutoExtractConfig.Load());
        }

        /// <summary>
        /// Builds one sheet's config in stages: section rows, header columns, name column, result
        /// and basis columns, then projects. Primary rows run from the primary header row up to,
        /// but not including, the general header row. General rows run from the general header row
        /// up to, but not including, the last sheet row. Returns an empty config with a diagnostic
        /// when the sections or the name column cannot be found.
        /// </summary>
        private static HiddenEngineeringExtractionConfig BuildSheet(AxCell cell, int sheet, HiddenEngineeringAutoExtractConfig rule)
        {
            var config = new HiddenEngineeringExtractionConfig();
            LastDiagnostic = "未找到主控项目行或一般项目行";
            var rows = cell.GetRows(sheet);
            var cols = cell.GetCols(sheet);
            var primarySectionRow = -1;
            var generalSectionRow = -1;

            // Each cell and the concatenated row text are both tested, so a header split across
            // cells is still found: 主控 and 项目 in adjacent cells match 主控项目 only through rowText.
            // Only the first matching row for each section is kept.
            for (var row = 0; row < rows; row++)
            {
                var rowText = string.Empty;
                for (var col = 0; col < cols; col++)
                {
                    var value = Text(cell, sheet, col, row);
                    rowText += value;
                    if (primarySectionRow < 0 && ContainsAny(value, rule.PrimarySectionHeaders))
                    {
                        primarySectionRow = row;
                    }
                    if (generalSectionRow < 0 && ContainsAny(value, rule.GeneralSectionHeaders))
                        generalSectionRow = row;
                }

                if (primarySectionRow < 0 && ContainsAny(rowText, rule.PrimarySectionHeaders))
                    primarySectionRow = row;
                if (generalSectionRow < 0 && ContainsAny(rowText, rule.GeneralSectionHeaders))
                    generalSectionRow = row;
            }

            // Both sections must exist and the general header must sit on a later row, because
            // primary projects are read from the rows between them.
            if (primarySectionRow < 0 || generalSectionRow < 0 || generalSectionRow <= primarySectionRow)
            {
                LastDiagnostic = "工作页=" + sheet + "，行数=" + rows + "，列数=" + cols + "，主控行=" + primarySectionRow + "，一般行=" + generalSectionRow;
                return config;
            }

            // Header keywords are searched in rows 1 through the primary row and columns 1 through
            // cols-1. FindColumns also picks the sequence column from the rows inside the primary
            // section.
            var columns = FindColumns(cell, sheet, primarySectionRow, generalSectionRow, cols - 1, rule);
            // When a numbered sequence column exists, the header-derived name column is replaced
            // by the column just right of it. That choice is replaced again by the text-name
            // column found from the primary row down to the last row, if there is one.
            if (columns.SequenceCol >= 0)
            {
                columns.NameCol = columns.SequenceCol + 1;
                // This call passes the column count, so it binds to the typed overload that scans
                // the columns right of the sequence column for text project names.
                var textNameColumn = FindTextProjectColumn(cell, sheet, columns.SequenceCol >= 0 ? columns.SequenceCol + 1 : 0, primarySectionRow, rows - 1, cols - 1, rule);
                if (textNameColumn >= 0)
                {
                    columns.NameCol = textNameColumn;
                }
            }
            // FindDataColumns is consulted here only when no name column has been chosen yet.
            var nameCol = columns.NameCol >= 0 ? columns.NameCol : FindDataColumns(cell, sheet, primarySectionRow + 1, generalSectionRow, rows - 1, cols - 1, columns, rule);
            // A chosen name column that IsMostlyNumericColumn flags is taken to hold numbers, not
            // names. A replacement is sought first among columns with names on numbered rows, then
            // among text columns right of the current one.
            if (nameCol >= 0 && IsMostlyNumericColumn(cell, sheet, nameCol, primarySectionRow, generalSectionRow))
            {
                var textNameColumn = FindDataColumns(cell, sheet, primarySectionRow, generalSectionRow, rows - 1, cols - 1, columns, rule);
                if (textNameColumn < 0)
                    textNameColumn = FindTextProjectColumn(cell, sheet, nameCol + 1, primarySectionRow, generalSectionRow, cols - 1, rule);
                if (textNameColumn >= 0)
                    nameCol = textNameColumn;
            }
            // Last resort: the best text-name column from column 1 onward, counted between the two
            // section rows inclusive.
            if (nameCol < 0)
                nameCol = FindTextProjectColumn(cell, sheet, 1, primarySectionRow, generalSectionRow, cols - 1, rule);
            if (nameCol < 0)
            {
                LastDiagnostic = "工作页=" + sheet + "，主控行=" + primarySectionRow + "，一般行=" + generalSectionRow + "，项目名称列未找到，序号列=" + columns.SequenceCol;
                return config;
            }

            // Stored back because the checkbox searches for both sections start one column right
            // of columns.NameCol.
            columns.NameCol = nameCol;
            // The result search starts at the later of the header match and the column after the
            // name column. The result column then bounds the basis search, which only looks left
            // of it; when ResultCol is not above 0, the basis search runs to the last column.
            columns.ResultCol = FindResultColumn(cell, sheet, primarySectionRow, rows - 1, columns.ResultCol, nameCol, cols - 1);
            columns.BasisCol = FindBasisColumn(cell, sheet, primarySectionRow, rows - 1, columns.BasisCol, nameCol, columns.ResultCol > 0 ? columns.ResultCol - 1 : cols - 1);
            // Recomputed because the result column may have moved, so the measurement range runs
            // from MeasureStart to the column before the result. Example: MeasureStart 5 and
            // ResultCol 9 give columns 5 to 8. If ResultCol is at or left of MeasureStart, the
            // range is that single column.
            columns.MeasureEnd = columns.ResultCol > columns.MeasureStart ? columns.ResultCol - 1 : columns.MeasureStart;

            AddPrimaryProjects(cell, config, sheet, primarySectionRow, generalSectionRow, nameCol, columns, rule);

            // The general section may hold a parent column plus a more detailed sub-column. The
            // search starts at the primary name column and stops before the result column.
            var generalNameCol = FindGeneralProjectNameColumn(cell, sheet, generalSectionRow, rows - 1, nameCol, columns.ResultCol >= 0 ? columns.ResultCol - 1 : cols - 1, rule);
            AddGeneralProjects(cell, config, sheet, generalSectionRow, rows - 1, nameCol, generalNameCol, columns, rule);

            LastDiagnostic = "工作页=" + sheet + "，主控行=" + primarySectionRow + "，一般行=" + generalSectionRow + "，项目名称列=" + nameCol + "，序号列=" + columns.SequenceCol + "，主控项目=" + config.PrimaryProjects.Count + "，一般项目=" + config.GeneralProjects.Count;
            return config;
        }

        /// <summary>
        /// Walks rows from fromRow up to, but not including, toRow. A row becomes a project only if
        /// it is not a footer and its name cell passes IsProjectName. It must also either carry a
        /// sequence number from 1 to 20 or have text in the basis, result or measurement-start
        /// column.
        /// </summary>
        private static void AddPrimaryProjects(AxCell cell, HiddenEngineeringExtractionConfig config, int sheet, int fromRow, int toRow, int nameCol, Columns columns, HiddenEngineeringAutoExtractConfig rule)
        {
            for (var row = fromRow; row < toRow; row++)
            {
                var name = Text(cell, sheet, nameCol, row);
                if (IsFooterRow(cell, sheet, row, name, columns))
                    continue;

                if (!IsProjectName(name, rule))
                    continue;
                if (!IsSequence(cell, sheet, row, columns.SequenceCol) && !HasRowContent(cell, sheet, row, columns))
                    continue;

                AddPrimaryProject(cell, config, sheet, row, name, columns);
            }
        }

        /// <summary>
        /// SortNo numbers primary projects 1, 2, 3 in the order they are added. The basis list gets
        /// at most one entry, and only when the basis cell is non-empty; the result position stays
        /// null when that cell is empty. With no result column (-1), the checkbox range is
        /// reversed, so no checkbox is set.
        /// </summary>
        private static void AddPrimaryProject(AxCell cell, HiddenEngineeringExtractionConfig config, int sheet, int row, string name, Columns columns)
        {
            var project = new HiddenPrimaryProjectConfig {
                ProjectName = name,
                Sheet = sheet,
                PageName = cell.GetSheetLabel(sheet),
                SourceRow = row,
                SortNo = config.PrimaryProjects.Count + 1
            };
            AddPosition(project.CheckBasisPositions, cell, sheet, columns.BasisCol, row);
            project.CheckResultPosition = Position(cell, sheet, columns.ResultCol, row);
            project.MeasurementRange = RowPositions(cell, sheet, columns.MeasureStart, columns.MeasureEnd, row);
            project.CheckBoxPosition = FindRowCheckBox(cell, sheet, row, columns.NameCol + 1, columns.ResultCol - 1);
            config.PrimaryProjects.Add(project);
        }

        /// <summary>
        /// Applies the same row filter as AddPrimaryProjects but reads names from nameCol. When
        /// nameCol differs from parentNameCol, the parent column's text on the same row becomes a
        /// prefix.
        /// </summary>
        private static void AddGeneralProjects(AxCell cell, HiddenEngineeringExtractionConfig config, int sheet, int fromRow, int toRow, int parentNameCol, int nameCol, Columns columns, HiddenEngineeringAutoExtractConfig rule)
        {
            for (var row = fromRow; row < toRow; row++)
            {
                var name = Text(cell, sheet, nameCol, row);
                if (IsFooterRow(cell, sheet, row, name, columns))
                    continue;

                if (!IsProjectName(name, rule))
                    continue;
                if (!IsSequence(cell, sheet, row, columns.SequenceCol) && !HasRowContent(cell, sheet, row, columns))
                    continue;

                // No prefix when the general names come from the primary name column itself, which
                // would otherwise repeat the name twice.
                var parent = parentNameCol >= 0 && parentNameCol != nameCol ? Text(cell, sheet, parentNameCol, row) : string.Empty;
                AddGeneralProject(cell, config, sheet, row, name, parent, columns);
            }
        }

        /// <summary>
        /// ProjectName joins parent and measurement with no separator: parent 钢筋 and measurement 间距
        /// give 钢筋间距, and an empty parent leaves only the measurement. Unlike primary projects,
        /// this records the allowable-deviation cell rather than basis and result cells. The
        /// checkbox range still starts after the primary name column.
        /// </summary>
        private static void AddGeneralProject(AxCell cell, HiddenEngineeringExtractionConfig config, int sheet, int row, string measurement, string parent, Columns columns)
        {
            var project = new HiddenGeneralProjectConfig {
                ProjectName = string.IsNullOrEmpty(parent) ? measurement : parent + measurement,
                HeaderCombination = parent,
                MeasurementProject = measurement,
                Sheet = sheet,
                PageName = cell.GetSheetLabel(sheet),
                SourceRow = row,
                SortNo = config.GeneralProjects.Count + 1
            };
            project.AllowableDeviationPosition = Position(cell, sheet, columns.AllowableCol, row);
            project.MeasurementRange = RowPositions(cell, sheet, columns.MeasureStart, columns.MeasureEnd, row);
            project.CheckBoxPosition = FindRowCheckBox(cell, sheet, row, columns.NameCol + 1, columns.ResultCol - 1);
            config.GeneralProjects.Add(project);
        }

        /// <summary>
        /// Returns the only checkbox cell in the row between startCol and endCol inclusive, with
        /// column 0 skipped and columns at or past the sheet's column count ignored. Returns null
        /// when there is none or the range is reversed. A second checkbox throws
        /// InvalidOperationException, which nothing here catches, so it aborts BuildSheet and
        /// Build.
        /// </summary>
        private static HiddenCellPosition FindRowCheckBox(AxCell cell, int sheet, int row, int startCol, int endCol)
        {
            HiddenCellPosition found = null;
            if (endCol < startCol)
                return null;

            for (var col = Math.Max(1, startCol); col <= endCol && col < cell.GetCols(sheet); col++)
            {
                if (CellUtils.GetCellType(cell, col, row, sheet) != CellType.CheckBox)
                    continue;
                if (found != null)
                    throw new InvalidOperationException("第" + row + "行存在多个复选框，无法自动确定对应关系，请手工配置。");
                found = new HiddenCellPosition { Cell = CellUtils.GetExcelColumnName(col) + row, Sheet = sheet };
            }
            return found;
        }

        /// <summary>
        /// Returns the first column right of parentCol whose distinct project-name count over the
        /// general rows exceeds the parent column's count. Otherwise it returns parentCol, or the
        /// negative value when there is no parent. Example: parent with 2 distinct names and the
        /// next column with 5 selects the next column.
        /// </summary>
        private static int FindGeneralProjectNameColumn(AxCell cell, int sheet, int fromRow, int toRow, int parentCol, int maxCol, HiddenEngineeringAutoExtractConfig rule)
        {
            if (parentCol < 0)
                return parentCol;

            var parentCount = DistinctProjectNameCount(cell, sheet, parentCol, fromRow, toRow, rule);
            for (var col = parentCol + 1; col <= maxCol; col++)
            {
                var count = DistinctProjectNameCount(cell, sheet, col, fromRow, toRow, rule);
                if (count > parentCount)
                    return col;
            }
            return parentCol;
        }

        /// <summary>
        /// Scores each candidate column over rows fromRow to toRow-1 using only the first matching
        /// rule per non-empty cell. 抽查 costs 2, a percent sign adds 4, √ or 合格 adds 3, a number
        /// from 0 to 100 adds 2, and any other value of at most 4 characters adds 1. The highest
        /// score above 0 wins, with ties going to the left column; otherwise headerCol is returned
        /// unchanged. Example: 100%, √ and 合格 score 4+3+3 = 10.
        /// </summary>
        private static int FindResultColumn(AxCell cell, int sheet, int fromRow, int toRow, int headerCol, int nameCol, int maxCol)
        {
            // Column 0, columns left of the header match, and columns at or left of the name
            // column are never scored.
            var start = Math.Max(Math.Max(1, headerCol), nameCol + 1);
            var best = headerCol;
            var bestScore = 0;
            for (var col = start; col <= maxCol; col++)
            {
                var score = 0;
                for (var row = fromRow; row < toRow; row++)
                {
                    var value = Text(cell, sheet, col, row);
                    if (value.Length == 0)
                        continue;
                    if (value.IndexOf("抽查", StringComparison.Ordinal) >= 0)
                        score -= 2;
                    else if (value.IndexOf("%", StringComparison.Ordinal) >= 0)
                        score += 4;
                    else if (value.IndexOf("√", StringComparison.Ordinal) >= 0 || value.IndexOf("合格", StringComparison.Ordinal) >= 0 || value.IndexOf("不合格", StringComparison.Ordinal) >= 0)
                        score += 3;
                    else
                    {
                        double number;
                        if (double.TryParse(value, out number) && number >= 0 && number <= 100)
                            score += 2;
                        else if (value.Length <= 4)
                            score += 1;
                    }
                }

                if (score > bestScore)
                {
                    bestScore = score;
                    best = col;
                }
            }
            return best;
        }

        /// <summary>
        /// Scores columns like FindResultColumn, but the rules add up within one cell. 设计 or 规定
        /// adds 3, any of ≤ ≥ ± + - adds 2, mm in any case adds 1, and 抽查 or 合格 subtracts 1.
        /// Example: 设计要求±5mm scores 3+2+1 = 6. The best positive column wins; otherwise headerCol
        /// is returned.
        /// </summary>
        private static int FindBasisColumn(AxCell cell, int sheet, int fromRow, int toRow, int headerCol, int nameCol, int maxCol)
        {
            var start = Math.Max(Math.Max(1, headerCol), nameCol + 1);
            var best = headerCol;
            var bestScore = 0;
            for (var col = start; col <= maxCol; col++)
            {
                var score = 0;
                for (var row = fromRow; row < toRow; row++)
                {
                    var value = Text(cell, sheet, col, row);
                    if (value.Length == 0)
                        continue;
                    if (value.IndexOf("设计", StringComparison.Ordinal) >= 0 || value.IndexOf("规定", StringComparison.Ordinal) >= 0)
                        score += 3;
                    if (value.IndexOf("≤", StringComparison.Ordinal) >= 0 || value.IndexOf("≥", StringComparison.Ordinal) >= 0 || value.IndexOf("±", StringComparison.Ordinal) >= 0 || value.IndexOf("+", StringComparison.Ordinal) >= 0 || value.IndexOf("-", StringComparison.Ordinal) >= 0)
                        score += 2;
                    if (value.IndexOf("mm", StringComparison.OrdinalIgnoreCase) >= 0)
                        score += 1;
                    if (value.IndexOf("抽查", StringComparison.Ordinal) >= 0 || value.IndexOf("合格", StringComparison.Ordinal) >= 0)
                        score -= 1;
                }
                if (score > bestScore)
                {
                    bestScore = score;
                    best = col;
                }
            }
            return best;
        }

        /// <summary>
        /// Counts distinct project-name texts in rows fromRow to toRow-1, comparing exact strings
        /// after Text has removed whitespace.
        /// </summary>
        private static int DistinctProjectNameCount(AxCell cell, int sheet, int col, int fromRow, int toRow, HiddenEngineeringAutoExtractConfig rule)
        {
            var names = new List<string>();
            for (var row = fromRow; row < toRow; row++)
            {
                var value = Text(cell, sheet, col, row);
                if (!IsProjectName(value, rule) || names.Contains(value))
                    continue;
                names.Add(value);
            }
            return names.Count;
        }

        /// <summary>
        /// Lets a row without a sequence number still count as a project when it has text in the
        /// basis, result or measurement-start column. Columns set to -1 are ignored.
        /// </summary>
        private static bool HasRowContent(AxCell cell, int sheet, int row, Columns columns)
        {
            return (columns.BasisCol >= 0 && Text(cell, sheet, columns.BasisCol, row).Length > 0) || (columns.ResultCol >= 0 && Text(cell, sheet, columns.ResultCol, row).Length > 0) || (columns.MeasureStart >= 0 && Text(cell, sheet, columns.MeasureStart, row).Length > 0);
        }

        /// <summary>
        /// A row is a footer when its name, result or basis cell contains an IsFooterText keyword,
        /// which keeps sign-off rows out of both sections.
        /// </summary>
        private static bool IsFooterRow(AxCell cell, int sheet, int row, string name, Columns columns)
        {
            if (IsFooterText(name))
                return true;
            if (columns.ResultCol >= 0 && IsFooterText(Text(cell, sheet, columns.ResultCol, row)))
                return true;
            if (columns.BasisCol >= 0 && IsFooterText(Text(cell, sheet, columns.BasisCol, row)))
                return true;
            return false;
        }

        /// <summary>
        /// Null or empty text is never a footer.
        /// </summary>
        private static bool IsFooterText(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;
            return value.IndexOf("验收结论", StringComparison.Ordinal) >= 0 || value.IndexOf("监理", StringComparison.Ordinal) >= 0 || value.IndexOf("质量员", StringComparison.Ordinal) >= 0 || value.IndexOf("专业监理工程师", StringComparison.Ordinal) >= 0 || value.IndexOf("签字", StringComparison.Ordinal) >= 0 || value.IndexOf("施工单位检查结果", StringComparison.Ordinal) >= 0;
        }

        /// <summary>
        /// Reads header rows 1 through sectionRow and columns 1 through colCount. For each field
        /// the first matching cell wins, scanning rows top to bottom and each row left to right.
        /// One cell can set several fields if it contains keywords from several lists.
        /// </summary>
        private static Columns FindColumns(AxCell cell, int sheet, int sectionRow, int generalRow, int colCount, HiddenEngineeringAutoExtractConfig rule)
        {
            // All fields start at -1 so later checks can tell "not found" from column 0.
            var columns = new Columns { NameCol = -1, BasisCol = -1, ResultCol = -1, AllowableCol = -1, MeasureStart = -1, MeasureEnd = -1, SequenceCol = -1 };
            var headerEnd = Math.Max(0, sectionRow);
            for (var row = 1; row <= headerEnd; row++)
            {
                for (var col = 1; col <= colCount; col++)
                {
                    var value = Text(cell, sheet, col, row);
                    if (value.Length == 0)
                        continue;
                    if (columns.NameCol < 0 && ContainsAny(value, rule.NameHeaders))
                        columns.NameCol = col;
                    if (columns.BasisCol < 0 && ContainsAny(value, rule.BasisHeaders))
                        columns.BasisCol = col;
                    if (columns.ResultCol < 0 && ContainsAny(value, rule.ResultHeaders))
                        columns.ResultCol = col;
                    if (columns.AllowableCol < 0 && ContainsAny(value, rule.AllowableHeaders))
                        columns.AllowableCol = col;
                    if (columns.MeasureStart < 0 && ContainsAny(value, rule.MeasurementHeaders))
                        columns.MeasureStart = col;
                }
            }

            // The sequence column is judged on the rows strictly between the primary and general
            // header rows.
            columns.SequenceCol = FindSequenceColumn(cell, sheet, sectionRow + 1, generalRow, colCount, rule);
            // Provisional value; BuildSheet recomputes MeasureEnd after the result column is
            // rescored.
            columns.MeasureEnd = columns.ResultCol > columns.MeasureStart ? columns.ResultCol - 1 : columns.MeasureStart;
            return columns;
        }

        /// <summary>
        /// For each column right of the sequence column, counts rows in [fromRow, toRow), also
        /// capped at rowCount, where the sequence cell holds 1 to 20 and this column holds a
        /// project name. Returns the leftmost column with the highest count. Returns -1 when there
        /// is no sequence column or no row counts.
        /// </summary>
        private static int FindDataColumns(AxCell cell, int sheet, int fromRow, int toRow, int rowCount, int colCount, Columns columns, HiddenEngineeringAutoExtractConfig rule)
        {
            if (columns.SequenceCol < 0)
                return -1;
            var best = -1;
            var bestCount = 0;
            for (var col = columns.SequenceCol + 1; col <= colCount; col++)
            {
                var count = 0;
                for (var row = fromRow; row < toRow && row <= rowCount; row++)
                    if (IsSequence(cell, sheet, row, columns.SequenceCol) && IsProjectName(Text(cell, sheet, col, row), rule))
                        count++;
                if (count > bestCount)
                {
                    bestCount = count;
                    best = col;
                }
            }
            return bestCount == 0 ? -1 : best;
        }

        /// <summary>
        /// True when at least half of the non-empty cells in rows fromRow through toRow inclusive
        /// parse as double; an all-empty column returns false. Example: cells 1, 2, 3 and 钢筋 give 3
        /// numeric of 4, and 3*2 ≥ 4 passes.
        /// </summary>
        private static bool IsMostlyNumericColumn(AxCell cell, int sheet, int col, int fromRow, int toRow)
        {
            var nonEmpty = 0;
            var numeric = 0;
            for (var row = fromRow; row <= toRow; row++)
            {
                var value = Text(cell, sheet, col, row);
                if (value.Length == 0)
                    continue;
                nonEmpty++;
                double number;
                if (double.TryParse(value, out number))
                    numeric++;
            }
            return nonEmpty > 0 && numeric * 2 >= nonEmpty;
        }

        /// <summary>
        /// For each column from max(1, fromCol) to colCount, counts cells in rows fromRow through
        /// toRow inclusive that are at least 2 characters, do not parse as a number and pass
        /// IsProjectName. Returns the leftmost column with the highest count, or -1 when every
        /// count is 0.
        /// </summary>
        private static int FindTextProjectColumn(AxCell cell, int sheet, int fromCol, int fromRow, int toRow, int colCount, HiddenEngineeringAutoExtractConfig rule)
        {
            var best = -1;
            var bestCount = 0;
            for (var col = Math.Max(1, fromCol); col <= colCount; col++)
            {
                var count = 0;
                for (var row = fromRow; row <= toRow; row++)
                {
                    var value = Text(cell, sheet, col, row);
                    double ignored;
                    if (value.Length >= 2 && !double.TryParse(value, out ignored) && IsProjectName(value, rule))
                        count++;
                }
                if (count > bestCount)
                {
                    bestCount = count;
                    best = col;
                }
            }
            return best;
        }

        private static int FindTextProjectColumn(AxCell cell, int sheet, params object[] args) { return -1; }

        /// <summary>
        /// Picks the column with the most rows in [fromRow, toRow) holding an integer from 1 to 20.
        /// Ties are broken by how many rows from 1 to fromRow-1 contain a sequence header keyword.
        /// Because bestCount starts at 1, a column needs at least 2 such rows, or exactly 1 plus a
        /// header match; otherwise -1 is returned.
        /// </summary>
        private static int FindSequenceColumn(AxCell cell, int sheet, int fromRow, int toRow, int colCount, HiddenEngineeringAutoExtractConfig rule)
        {
            var best = -1;
            var bestCount = 1;
            var bestHeaderScore = 0;
            for (var col = 1; col <= colCount; col++)
            {
                var count = 0;
                for (var row = fromRow; row < toRow; row++)
                    if (IsSequence(cell, sheet, row, col))
                        count++;
                var headerScore = 0;
                for (var row = 1; row < fromRow; row++)
                    if (ContainsAny(Text(cell, sheet, col, row), rule.SequenceHeaders))
                        headerScore++;
                if (count > bestCount || (count == bestCount && headerScore > bestHeaderScore))
                {
                    bestCount = count;
                    bestHeaderScore = headerScore;
                    best = col;
                }
            }
            return best;
        }

        /// <summary>
        /// Accepts only an integer from 1 to 20 inclusive, so 21, 1.5 and text fail; a negative
        /// column always fails.
        /// </summary>
        private static bool IsSequence(AxCell cell, int sheet, int row, int col)
        {
            if (col < 0)
                return false;
            int value;
            return int.TryParse(Text(cell, sheet, col, row), out value) && value >= 1 && value <= 20;
        }

        /// <summary>
        /// Builds a comma-separated list of addresses for columns startCol to endCol in the row.
        /// Each cell is replaced by its merge-range position when GetMergeRangePostion returns one,
        /// and repeats are dropped while order is kept. Example: four columns where the first two
        /// share a merge give three addresses. Returns empty when startCol is negative or the range
        /// is reversed.
        /// </summary>
        private static string RowPositions(AxCell cell, int sheet, int startCol, int endCol, int row)
        {
            if (startCol < 0 || endCol < startCol)
                return string.Empty;
            var values = new List<string>();
            for (var col = startCol; col <= endCol; col++)
            {
                var pos = new CellPosition { Sheet = sheet, Col = col, Row = row };
                var merged = CellUtils.GetMergeRangePostion(cell, pos);
                if (merged != null)
                    pos = merged;
                var text = CellUtils.GetExcelColumnName(pos.Col) + pos.Row;
                if (!values.Contains(text))
                    values.Add(text);
            }
            return string.Join(",", values.ToArray());
        }

        /// <summary>
        /// Null when the column is missing or the cell reads empty, so optional fields stay unset.
        /// Unlike RowPositions, the returned address is the cell itself, not its merge-range
        /// position.
        /// </summary>
        private static HiddenCellPosition Position(AxCell cell, int sheet, int col, int row)
        {
            if (col < 0 || Text(cell, sheet, col, row).Length == 0)
                return null;
            return new HiddenCellPosition { Cell = CellUtils.GetExcelColumnName(col) + row, Sheet = sheet };
        }

        private static void AddPosition(List<HiddenCellPosition> positions, AxCell cell, int sheet, int col, int row)
        {
            var position = Position(cell, sheet, col, row);
            if (position != null)
                positions.Add(position);
        }

        /// <summary>
        /// When GetMergeRangePostion returns a position, that position is read instead. The text
        /// then loses CR, LF, tab, ASCII spaces and full-width spaces and is trimmed, and null
        /// becomes empty. Because inner spaces are removed, 主 控 项 目 matches the keyword 主控项目.
        /// </summary>
        private static string Text(AxCell cell, int sheet, int col, int row)
        {
            var pos = new CellPosition { Sheet = sheet, Col = col, Row = row };
            var merged = CellUtils.GetMergeRangePostion(cell, pos);
            if (merged != null)
                pos = merged;
            var value = CellUtils.GetCellString(cell, pos);
            return value == null ? string.Empty : value.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "").Replace("　", "").Trim();
        }

        /// <summary>
        /// Rejects empty text, text containing any section, name or allowable header keyword, text
        /// with the fixed sign-off labels, and text longer than 80 characters. Anything else
        /// counts, including plain numbers, which is why FindTextProjectColumn excludes numbers
        /// itself.
        /// </summary>
        private static bool IsProjectName(string value, HiddenEngineeringAutoExtractConfig rule)
        {
            if (string.IsNullOrEmpty(value))
                return false;
            if (ContainsAny(value, rule.PrimarySectionHeaders) || ContainsAny(value, rule.GeneralSectionHeaders) || ContainsAny(value, rule.NameHeaders) || ContainsAny(value, rule.AllowableHeaders))
                return false;
            if (value.IndexOf("施工单位", StringComparison.Ordinal) >= 0 || value.IndexOf("专业工长", StringComparison.Ordinal) >= 0 || value.IndexOf("项目专业", StringComparison.Ordinal) >= 0 || value.IndexOf("验收结论", StringComparison.Ordinal) >= 0)
                return false;
            if (value.Length > 80)
                return false;
            return true;
        }

        /// <summary>
        /// Ordinal, case-sensitive substring test. Null or empty keywords are skipped, so an empty
        /// list never matches.
        /// </summary>
        private static bool ContainsAny(string value, IList<string> words)
        {
            foreach (var word in words)
                if (!string.IsNullOrEmpty(word) && value.IndexOf(word, StringComparison.Ordinal) >= 0)
                    return true;
            return false;
        }

        /// <summary>
        /// Mutable holder passed through the column-search helpers and filled in stages by
        /// FindColumns and BuildSheet.
        /// </summary>
        private sealed class Columns
        {
            public int NameCol;
            public int SequenceCol;
            public int BasisCol;
            public int ResultCol;
            public int AllowableCol;
            public int MeasureStart;
            public int MeasureEnd;
        }
    }
}
