/*
 * Parses small text formats used by formulas: a type name followed by semicolon-separated
 * parameters in braces, a sheet index with a column and a row, and a multiple with a minimum
 * value. Each parser reports success through its return value and passes the parsed parts back
 * through out parameters. GetCellNumberList reads every numeric cell in one rectangle across all
 * sheets of an AxCell workbook.
 */
namespace BraroRia.Utils
{
    using AxCELL50LibU;
    using NortaNia.Models;
    using NortaNia;
    using SyroRex.Utils;
    using System.Collections.Generic;
    using System;
    using SyroRex;

    internal class FormulaUtils
    {
        public static bool SplitTypeAndParameters(string text, out string type, out string[] parameters)
        {
            type = null;
            parameters = null;

            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // The first '{' and the last '}' enclose the parameters, so 'Sum{a;b}' gives type
            // 'Sum' and the parameters a and b, and any inner braces stay in the parameter text.
            int bracketStart = text.IndexOf('{');
            if (bracketStart == -1)
            {
                return false;
            }

            int braceEnd = text.LastIndexOf('}');
            if (braceEnd == -1)
            {
                return false;
            }

            if (!(bracketStart < braceEnd))
            {
                return false;
            }

            type = StringUtils.CutByIndex(text, 0, bracketStart - 1);
            // If the cut between empty braces returns null, the fallback gives Split an empty
            // string, which yields one empty parameter.
            parameters = (StringUtils.CutByIndex(text, bracketStart + 1, braceEnd - 1) ?? string.Empty).Split(";".ToCharArray());
            // A missing type, as in '{a}', fails even though parameters have already been
            // assigned.
            if (string.IsNullOrEmpty(type))
            {
                return false;
            }

            return true;
        }

        public static bool SplitPosition(string text, out int sheet, out int col, out int row)
        {
            sheet = 0;
            col = 0;
            row = 0;

            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // The expected shape is 'sheet&(col,row)', so '2&(3,5)' gives sheet 2, col 3 and row
            // 5; the first occurrence of each separator is used, and each piece must parse as an
            // integer.
            int andIndex = text.IndexOf('&');
            int bracketStart = text.IndexOf('(');
            int commaIndex = text.IndexOf(',');
            int bracketEnd = text.IndexOf(')');

            if (andIndex == -1 || bracketStart == -1 || commaIndex == -1 || bracketEnd == -1)
            {
                return false;
            }

            if (!int.TryParse(StringUtils.CutByIndex(text, 0, andIndex - 1), out sheet))
            {
                return false;
            }
            if (!int.TryParse(StringUtils.CutByIndex(text, bracketStart + 1, commaIndex - 1), out col))
            {
                return false;
            }
            if (!int.TryParse(StringUtils.CutByIndex(text, commaIndex + 1, bracketEnd - 1), out row))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 分割 倍数 & 最小值
        /// </summary>
        /// <param name="text"></param>
        /// <param name="multiple"></param>
        /// <param name="minValue"></param>
        /// <returns></returns>
        public static bool SplitMutipleAndMinValue(string text, out double multiple, out double minValue)
        {
            multiple = 0;
            minValue = 0;

            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // Exactly one '<' is allowed: '1.5<10' gives multiple 1.5 and minValue 10, while
            // '1<2<3' fails.
            var splits = text.Split("<".ToCharArray());
            if (splits == null || splits.Length != 2)
            {
                return false;
            }

            if (!double.TryParse(splits[0], out multiple))
            {
                return false;
            }

            if (!double.TryParse(splits[1], out minValue))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取单元格内数值
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="startCol"></param>
        /// <param name="startRow"></param>
        /// <param name="endCol"></param>
        /// <param name="endRow"></param>
        /// <returns></returns>
        public static double[] GetCellNumberList(AxCell cell, int startCol, int startRow, int endCol, int endRow)
        {
            List<double> result = new List<double>();
            int sheets = cell.GetTotalSheets();
            // The same rectangle is read on every sheet, row by row, and values from all sheets
            // are joined in sheet order; text that does not parse as a double is skipped.
            for (int s = 0; s < sheets; s++)
            {
                for (int r = startRow; r <= endRow; r++)
                {
                    for (int c = startCol; c <= endCol; c++)
                    {
                        string text = cell.GetCellString(c, r, s);
                        if (!string.IsNullOrEmpty(text))
                        {
                            if (double.TryParse(text, out double number))
                            {
                                result.Add(number);
                            }
                        }

                        // Jumps to the end column of the merged range so a merged block is read
                        // once; its lower rows hold no text of their own.
                        var endCell = CellUtils.GetMergeRangeEndPosition(cell, s, c, r);
                        c = endCell.Col;
                    }
                }
            }
            return result.ToArray();
        }
    }
}
