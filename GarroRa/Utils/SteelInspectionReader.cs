/*
 * Pulls the check items and every measured value out of one sheet of an AxCell grid laid out as an
 * inspection acceptance table. Read first finds the header row of running measurement numbers,
 * which fixes the result column span, then locates the index, check-item, spec and
 * method/frequency columns by keyword in that row or the one above, falling back to columns 0 to
 * 2. It may add a leading item-0 row built from text in the result columns, then walks the rows
 * below the header until a stop word, turning each non-blank row into an InspectionRow keyed by
 * measurement number.
 */
using AxCELL50LibU;
using SyroRex.Extensions;
using System;
using System.Collections.Generic;

namespace GarroRa.Utils
{
    public static class SteelInspectionReader
    {
        /// <summary>
        /// 根据钢筋工程检验批质量验收用表的固定结构抽取所有行的检查项和各次实测值
        /// </summary>
        public static List<InspectionRow> Read(AxCell cell, int sheet)
        {
            // Cell access is always column first, then row, then sheet; rows and cols bound every
            // scan below.
            if (cell == null) throw new ArgumentNullException(nameof(cell));
            int rows = cell.GetRows(sheet);
            int cols = cell.GetCols(sheet);
            var result = new List<InspectionRow>();

            // 1) 从上向下找连续次数表头行（形如“1	2	3	4	5	...”）
            int headerNumRow = -1;
            // Inclusive column span of the results; stays -1 until a header row is found.
            int resultStartCol = -1;
            int resultEndCol = -1;

            // 容忍全角/半角数字，连续递增 >=5 次即认定为表头行
            Func<string, int?> parseNum = (s) =>
            {
                if (string.IsNullOrEmpty(s)) return null;
                // Full-width digits are mapped to ASCII before int.TryParse, so "１２" gives 12,
                // while blanks and text such as "1.5" give null.
                string t = s.Trim().Replace("０", "0").Replace("１", "1").Replace("２", "2").Replace("３", "3")
                            .Replace("４", "4").Replace("５", "5").Replace("６", "6").Replace("７", "7")
                            .Replace("８", "8").Replace("９", "9");
                if (int.TryParse(t, out int v)) return v;
                return null;
            };

            // First pass, top to bottom: the first row whose leading numeric run reaches five
            // cells becomes the header, and the scan stops there.
            for (int r = 0; r < rows; r++)
            {
                int firstIdx = -1;
                int seqCount = 0;
                int expect = 1;
                for (int c = 0; c < cols; c++)
                {
                    string t = cell.GetCellString(c, r, sheet)?.Trim();
                    int? n = parseNum(t);
                    // Blank or non-numeric cells before a run are skipped and the run's first
                    // number may be any value; later cells must equal expect, and the first
                    // mismatch ends the row. E.g. 1 2 3 4 5 6 from column 4 gives firstIdx 4 and
                    // seqCount 6.
                    if (n.HasValue && (n.Value == expect || seqCount == 0))
                    {
                        if (seqCount == 0) firstIdx = c;
                        seqCount++;
                        expect++;
                    }
                    else if (seqCount > 0)
                    {
                        break;
                    }
                }
                if (seqCount >= 5)
                {
                    headerNumRow = r;
                    resultStartCol = firstIdx;
                    // With firstIdx 4 and seqCount 6 the results span columns 4 through 9.
                    resultEndCol = firstIdx + seqCount - 1;
                    break;
                }
            }

            // 2) 若未发现，则取连续递增数字最多的一行作为表头行
            if (headerNumRow < 0)
            {
                // Fallback pass with the same run rule that keeps the longest run; on a tie the
                // earlier row stays because the comparison is strict.
                int bestRow = -1, bestStart = -1, bestCount = 0;
                // 按数字递增匹配，记录连续个数最多的一行
                for (int r = 0; r < rows; r++)
                {
                    int start = -1;
                    int cnt = 0;
                    int expect = 1;
                    for (int c = 0; c < cols; c++)
                    {
                        string t = cell.GetCellString(c, r, sheet)?.Trim();
                        int? n = parseNum(t);
                        if (n.HasValue && (n.Value == expect || cnt == 0))
                        {
                            if (cnt == 0) start = c;
                            cnt++;
                            expect++;
                        }
                        else if (cnt > 0)
                        {
                            break;
                        }
                    }
                    if (cnt > bestCount)
                    {
                        bestCount = cnt;
                        bestRow = r;
                        bestStart = start;
                    }
                }
                // 至少连续 3 个才认定为表头行
                if (bestCount >= 3)
                {
                    // Only runs of three or four can land here, since any run of five or more was
                    // taken by the first pass.
                    headerNumRow = bestRow;
                    resultStartCol = bestStart;
                    resultEndCol = bestStart + bestCount - 1;
                }
            }

            // 3) 在表头行识别左侧基础表头列
            int colOfIndex = -1;
            int colOfName = -1;
            int colOfSpec = -1;
            int colOfMethodFreq = -1;

            // The else-if chain gives each cell at most one role, tried in the order index, name,
            // spec, method/frequency, and the first matching column per role is kept.
            if (headerNumRow >= 0)
            {
                for (int c = 0; c < cols; c++)
                {
                    string t = (cell.GetCellString(c, headerNumRow, sheet) ?? string.Empty).Trim();
                    if (colOfIndex < 0 && t.Contains("项次")) colOfIndex = c;
                    else if (colOfName < 0 && (t.Contains("检查项目") || t.Contains("检查项目"))) colOfName = c;
                    else if (colOfSpec < 0 && (t.Contains("规定值") || t.Contains("允许偏差") || t.Contains("规定值或允许偏差"))) colOfSpec = c;
                    else if (colOfMethodFreq < 0 && (t.Contains("检查方法和频率") || (t.Contains("检查方法") && t.Contains("频率")) || t.Contains("频率"))) colOfMethodFreq = c;
                }
            }

            // 若左侧基础表头未在 headerNumRow 匹配，尝试在其上一行搜索一次
            if (colOfIndex < 0 || colOfName < 0 || colOfSpec < 0)
            {
                // Scans the row above the header; with the header at row 0 the same row is scanned
                // again, and with no header nothing is scanned.
                int r2 = headerNumRow >= 1 ? headerNumRow - 1 : headerNumRow;
                if (r2 >= 0)
                {
                    for (int c = 0; c < cols; c++)
                    {
                        string t = (cell.GetCellString(c, r2, sheet) ?? string.Empty).Trim();
                        if (colOfIndex < 0 && t.Contains("项次")) colOfIndex = c;
                        else if (colOfName < 0 && (t.Contains("检查项目") || t.Contains("检查项目"))) colOfName = c;
                        else if (colOfSpec < 0 && (t.Contains("规定值") || t.Contains("允许偏差") || t.Contains("规定值或允许偏差"))) colOfSpec = c;
                        else if (colOfMethodFreq < 0 && (t.Contains("检查方法和频率") || (t.Contains("检查方法") && t.Contains("频率")) || t.Contains("频率"))) colOfMethodFreq = c;
                    }
                }
            }

            // 常见回退：第0=项次，第1=检查项目，第2=规定值或允许偏差，频率随后
            if (colOfIndex < 0 || colOfName < 0 || colOfSpec < 0)
            {
                // Only the roles still missing fall back to columns 0, 1 and 2, clamped to the
                // last column; method/frequency has no fallback and stays -1.
                colOfIndex = colOfIndex >= 0 ? colOfIndex : 0;
                colOfName = colOfName >= 0 ? colOfName : Math.Min(1, cols - 1);
                colOfSpec = colOfSpec >= 0 ? colOfSpec : Math.Min(2, cols - 1);
            }

            // 如果没有确定到结果列范围，取规定值列右侧所有列
            if (resultStartCol < 0)
            {
                // E.g. spec in column 2 of a 12-column sheet gives results in columns 3 through
                // 11.
                resultStartCol = Math.Min(colOfSpec + 1, cols - 1);
                resultEndCol = cols - 1;
            }

            // 4) 先尝试抓取第0项数据（序号行及其上一行中，结果列含非数字文本的行）
            if (headerNumRow >= 0)
            {
                // Checks the header row, then the row above it, for a result cell holding text
                // that is not an integer; the first such row becomes the item-0 row.
                int firstRow = -1;
                for (int r = headerNumRow; r >= Math.Max(0, headerNumRow - 1); r--)
                {
                    bool hasAny = false;
                    for (int c = resultStartCol; c <= resultEndCol; c++)
                    {
                        string v = (cell.GetCellString(c, r, sheet) ?? string.Empty).Trim();
                        if (!string.IsNullOrEmpty(v) && !parseNum(v).HasValue) { hasAny = true; break; }
                    }
                    if (hasAny) { firstRow = r; break; }
                }
                if (firstRow >= 0)
                {
                    // The label comes from that row's index cell, else from the cell above it,
                    // else the literal 项次.
                    string labelText = (cell.GetCellString(colOfIndex, firstRow, sheet) ?? string.Empty).Trim();
                    if (!labelText.Contains("项次"))
                    {
                        // 取上一行这一格看是否出现项次字眼
                        if (firstRow > 0)
                        {
                            var above = (cell.GetCellString(colOfIndex, firstRow - 1, sheet) ?? string.Empty).Trim();
                            if (above.Contains("项次")) labelText = above;
                        }
                    }
                    if (string.IsNullOrEmpty(labelText) || !labelText.Contains("项次"))
                        labelText = "项次";
                    var texts = new Dictionary<int, string>();
                    for (int c = resultStartCol; c <= resultEndCol; c++)
                    {
                        // Keys are header numbers, or 1-based offsets from resultStartCol where
                        // the header cell is not a number; a repeated key keeps the later column's
                        // text.
                        var key = parseNum((cell.GetCellString(c, headerNumRow, sheet) ?? string.Empty).Trim());
                        int idx = key ?? (c - resultStartCol + 1);
                        string val = cell.GetCellString(c, firstRow, sheet) ?? string.Empty;
                        texts[idx] = val;
                    }
                    // This row has no index or spec, and CheckMethodAndFrequency stays null.
                    result.Add(new InspectionRow
                    {
                        ItemIndex = null,
                        ItemIndexText = labelText,
                        CheckItem = labelText,
                        SpecOrDeviation = string.Empty,
                        Results = texts,
                        ResultStartCol = resultStartCol
                    });
                }
            }
            // 5) 从次数表头下方的行开始抽取数据行
            int dataStartRow = headerNumRow >= 0 ? headerNumRow + 1 : 0;
            // Data starts just below the header row, or at row 0 when no header was found.
            for (int r = dataStartRow; r < rows; r++)
            {
                string labelText = (cell.GetCellString(colOfName, r, sheet) ?? string.Empty).Trim();
                var stopWords = new[] { "说明", "备注", "检验结论", "结论" };
                // Reading ends at the first check-item cell containing a stop word; no later row
                // is read, even one with data.
                if (!string.IsNullOrEmpty(labelText) && stopWords.XAny(k => labelText.Contains(k)))
                {
                    break;
                }

                string itemIndexText = (cell.GetCellString(colOfIndex, r, sheet) ?? string.Empty).Trim();
                // ItemIndex is null when the index text is blank or not an integer, while
                // ItemIndexText keeps the trimmed text.
                int? itemIndex = parseNum(itemIndexText);
                string checkItem = labelText;
                string specOrDev = (cell.GetCellString(colOfSpec, r, sheet) ?? string.Empty).Trim();
                // Empty when no method/frequency column was found.
                string methodFreq = colOfMethodFreq >= 0 ? (cell.GetCellString(colOfMethodFreq, r, sheet) ?? string.Empty).Trim() : string.Empty;

                // 结果段：读取能够涵盖的所有结果格
                // - 如果表头行对应列为数字，这里 key 即为该数字；
                // - 否则使用相对列号作为 key
                bool anyNonEmpty = false;
                var texts = new Dictionary<int, string>();
                for (int c = resultStartCol; c <= resultEndCol; c++)
                {
                    string keyText = (cell.GetCellString(c, headerNumRow, sheet) ?? string.Empty).Trim();
                    int? key = parseNum(keyText);
                    int idx = key ?? (c - resultStartCol + 1);
                    string val = cell.GetCellString(c, r, sheet) ?? string.Empty;
                    // Values are stored untrimmed, but whitespace-only cells do not count as
                    // content.
                    if (!string.IsNullOrEmpty(val?.Trim())) anyNonEmpty = true;
                    texts[idx] = val;
                }

                // 排除非数据行：检查项目为空且结果全空
                if (string.IsNullOrEmpty(checkItem) && !anyNonEmpty)
                {
                    // A row with a blank check item and blank results is skipped even if its index
                    // or spec cells hold text.
                    continue;
                }

                result.Add(new InspectionRow
                {
                    ItemIndex = itemIndex,
                    ItemIndexText = itemIndexText,
                    CheckItem = checkItem,
                    SpecOrDeviation = specOrDev,
                    CheckMethodAndFrequency = methodFreq,
                    Results = texts,
                    ResultStartCol = resultStartCol,
                });
            }
            return result;
        }

        public class InspectionRow
        {
            public int? ItemIndex { get; set; }                 // 项次（数字），未知则为 null：使用原始文本
            public string ItemIndexText { get; set; }              // 项次原始文本
            public string CheckItem { get; set; }             // 检查项目/项目或偏差名称
            public string SpecOrDeviation { get; set; }       // 规定值或允许偏差
            public string CheckMethodAndFrequency { get; set; } // 检查方法和频率（如果存在）
            /// <summary>
            /// Every row returned by one Read call carries the same value.
            /// </summary>
            public int ResultStartCol { get; set; }           // 结果起始列（实测记录左边界）
            /// <summary>
            /// 保存原始的文本结果，而非解析后的数字
            /// Key: 表头行中的序号，无序号时为相对于ResultStartCol的偏移（1-based）；Value: 原始字符串
            /// </summary>
            public Dictionary<int, string> Results { get; set; } = new Dictionary<int, string>();
        }
    }
}
