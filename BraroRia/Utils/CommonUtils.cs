/*
 * Generates random sample values inside or outside an acceptance range at a fixed decimal
 * precision, maps a capacity to a sample count, deletes and copies sheets of an AxCell workbook
 * together with their named cell and area variables and link data, and parses or rebuilds capacity
 * text made of a prefix, an amount and a unit. The random methods share one scheme: bounds are
 * scaled by a power of ten, an integer is drawn with SafeRandomLong, and the result is scaled
 * back. The sheet methods adjust variables and links around the AxCell insert or delete so that
 * stored sheet indices keep pointing at the sheets they describe.
 */
namespace BraroRia.Utils
{
    using AxCELL50LibU;
    using NortaNia;
    using NortaNia.Models;
    using SyroRex;
    using SyroRex.Models;
    using SyroRex.Utils;
    using BraroRia.Links;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class CommonUtils
    {
        // 不影响前置条件的情况下返回指定范围内的随机long整数
        private static long SafeRandomLong(long minInclusive, long maxExclusive)
        {
            // An empty or inverted range returns minInclusive, so callers whose rounded bounds
            // cross, as happens when a span is narrower than one step, still get a value.
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }

            // NextDouble lies in [0, 1), so the truncated product lies in [0, range) and the
            // result stays below maxExclusive; with min 15 and max 21 the result is one of 15 to
            // 20.
            double range = maxExclusive - minInclusive;
            return minInclusive + (long)(RandomUtils.CreateRandom().NextDouble() * range);
        }

        /// <summary>
        /// 获取数值小数部分长度
        /// </summary>
        internal static int GetDigLength(double value)
        {
            // Counts the characters after '.' in the default string form, so 2.25 gives 2 and 3
            // gives 0; a form without '.', such as the exponent form of very small values, also
            // gives 0.
            string str = value.ToString();
            if (str.IndexOf('.') != -1)
            {
                return str.Split('.')[1].Length;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 生成随机数
        /// </summary>
        /// <param name="pass">是否符合验证</param>
        /// <param name="minUseDigits">最少保留小数位数</param>
        /// <param name="startValue">合格范围起始值</param>
        /// <param name="endValue">合格范围结束值</param>
        /// <param name="minValue">数值范围最小值</param>
        /// <param name="maxValue">数值范围最大值</param>
        internal static double CreateRandomNumber(bool pass, int minUseDigits, double startValue, double endValue, double minValue, double maxValue)
        {
            // The working precision is the larger of the decimal places in either bound and
            // minUseDigits; with startValue 1.5, endValue 2 and minUseDigits 0 it is 1, so precise
            // is 10 and values are drawn in steps of 0.1.
            int digLength = Math.Max(Math.Max(GetDigLength(startValue), GetDigLength(endValue)), minUseDigits);
            double number;
            double precise = Convert.ToDouble(Math.Pow(10, digLength));

            if (!pass)
            {
                bool randomFlag;
                // A failing value must lie outside [startValue, endValue] but inside [minValue,
                // maxValue]: if the allowed range starts at or above startValue there is no room
                // below, so the value is taken from above; if it ends at or below endValue it is
                // taken from below; otherwise a coin flip picks the side.
                if (minValue >= startValue)
                {
                    randomFlag = true;
                }
                else if (maxValue <= endValue)
                {
                    randomFlag = false;
                }
                else
                {
                    randomFlag = RandomUtils.CreateRandom().Next(0, 2) == 0;
                }

                double leftV, rightV;
                if (randomFlag)
                {
                    // Starting one step above endValue keeps the value strictly outside the
                    // passing range; with endValue 2 and precise 10 the lowest failing value above
                    // is 2.1.
                    leftV = endValue + (1 / precise);
                    rightV = maxValue;
                }
                else
                {
                    leftV = minValue;
                    rightV = startValue - (1 / precise);
                }

                // The lower bound is rounded and the upper bound floored, and the +1 makes the
                // floored bound reachable; with leftV 2.1, rightV 3 and precise 10 the draw is an
                // integer from 21 to 30, which gives 2.1 to 3.0.
                number = SafeRandomLong((long)Math.Round(leftV * precise), (long)Math.Floor(rightV * precise) + 1) / precise;
                // 解决浮点数精确运算问题
                if (number >= maxValue)
                {
                    number = maxValue;
                }
                // When the chosen side has no room, SafeRandomLong falls back to the scaled lower
                // bound, which can lie past maxValue; these clamps bring any such draw back to
                // [minValue, maxValue].
                if (number < minValue)
                {
                    number = minValue;
                }
            }
            else
            {
                // The passing draw covers startValue to endValue inclusive at the working
                // precision; with 1.5 and 2 at precise 10 it returns one of the six values 1.5 to
                // 2.0.
                number = SafeRandomLong((long)Math.Round(startValue * precise), (long)Math.Floor(endValue * precise) + 1) / precise;
            }
            return number;
        }

        /// <summary>
        /// Builds count values where the first count - passCount fail and the rest pass, using the
        /// same outside and inside draws as the single-value overload. It then reorders them so
        /// that, where possible within 1000 attempts, no two failing values are next to each other.
        /// </summary>
        internal static List<double> CreateRandomNumber(
            int count,
            int passCount,
            int minUseDigits,
            double fittingMinValue,
            double fittingMaxValue,
            double minValue,
            double maxValue)
        {
            int digLength = Math.Max(Math.Max(GetDigLength(fittingMinValue), GetDigLength(fittingMaxValue)), minUseDigits);
            // If passCount exceeds count, this is negative and every value is drawn as passing.
            int noPassCount = count - passCount;
            List<double> result = new List<double>();
            List<double> noPassNumber = new List<double>();
            for (int i = 0; i < count; i++)
            {
                double number;
                double precise = Convert.ToDouble(Math.Pow(10, digLength));

                if (i < noPassCount)
                {
                    bool randomFlag;
                    if (minValue >= fittingMinValue)
                    {
                        randomFlag = true;
                    }
                    else if (maxValue <= fittingMaxValue)
                    {
                        randomFlag = false;
                    }
                    else
                    {
                        randomFlag = RandomUtils.CreateRandom().Next(0, 2) == 0;
                    }

                    double leftV, rightV;
                    if (randomFlag)
                    {
                        leftV = fittingMaxValue + (1 / precise);
                        rightV = maxValue;
                    }
                    else
                    {
                        leftV = minValue;
                        rightV = fittingMinValue - (1 / precise);
                    }

                    number = SafeRandomLong((long)Math.Round(leftV * precise), (long)Math.Floor(rightV * precise) + 1) / precise;
                    // 解决浮点数精确运算问题
                    if (number > maxValue)
                    {
                        number = maxValue;
                    }
                    if (number < minValue)
                    {
                        number = minValue;
                    }

                    // Failing values are also kept in noPassNumber so that the adjacency check
                    // below can recognise them; the check compares by value, so a passing value
                    // equal to a failing one is also treated as failing.
                    noPassNumber.Add(number);
                }
                else
                {
                    number = SafeRandomLong((long)Math.Round(fittingMinValue * precise), (long)Math.Floor(fittingMaxValue * precise) + 1) / precise;
                }
                result.Add(number);
            }


            // Each retry below passes the same ordered result list to CollectionUtils.Intermingle,
            // not the previous arrangement.
            List<double> mixResult = CollectionUtils.Intermingle<double>(result);
            // 抽检数量入库数量使用过多不及格答案可能导致无解，这里需要做限制
            if (noPassNumber.Count > 1 && mixResult.Count > 2)
            {
                // With at most one failing value, or two or fewer values in all, there is nothing
                // to separate, so the first arrangement is kept.
                bool flag;
                int i = 1000; // 最大次数限制
                int av = 0;
                do
                {
                    // av counts attempts; once it passes 1000 the loop stops, and the arrangement
                    // from the last reorder is returned without being checked.
                    av++;
                    if (av > i)
                    {
                        break;
                    }

                    flag = false;

                    // j and k walk each adjacent pair; a single pair of failing neighbours
                    // triggers a new reorder and a new full scan.
                    for (int j = 0, k = 1; j < mixResult.Count - 1; j++, k++)
                    {
                        if (noPassNumber.Contains(mixResult[j]) && noPassNumber.Contains(mixResult[k]))
                        {
                            mixResult = CollectionUtils.Intermingle<double>(result);
                            flag = true;
                            break;
                        }
                    }
                } while (flag);
            }
            return mixResult;
        }
        #region 配合检查结果区

        /// <summary>
        /// 获取书签数量 只适合系统填充指标
        /// </summary>
        /// <param name="capacity"></param>
        /// <returns></returns>
        public static int GetTallyAmount(double capacity)
        {
            // Maps capacity to a count through fixed tiers with inclusive upper bounds: 1 gives 1,
            // 15 gives 2, 100 gives 8, and 3200 or anything larger gives 50; zero or a negative
            // value gives 0.
            if (capacity <= 0)
            {
                return 0;
            }
            else if (capacity <= 1)
            {
                return 1;
            }
            else if (capacity <= 15)
            {
                return 2;
            }
            else if (capacity <= 25)
            {
                return 3;
            }
            else if (capacity <= 90)
            {
                return 5;
            }
            else if (capacity <= 150)
            {
                return 8;
            }
            else if (capacity <= 280)
            {
                return 13;
            }
            else if (capacity <= 500)
            {
                return 20;
            }
            else if (capacity <= 1200)
            {
                return 32;
            }
            else if (capacity <= 3200)
            {
                return 50;
            }
            else
            {
                return 50;
            }
        }

        /// <summary>
        /// 获取检查分布数量 适合系统代填和检查员填报
        /// </summary>
        /// <param name="number"></param>
        /// <param name="capacity"></param>
        /// <returns></returns>
        public static int GetBetweenAmount(double number, double capacity)
        {
            if (capacity <= 0)
            {
                return 0;
            }
            else
            {
                // The result is (capacity - 1) times number, truncated toward zero; number 0.5
                // with capacity 9 gives 4, and capacity 1 gives 0.
                return (int)((capacity - 1) * number);
            }
        }

        #endregion

        #region 表格删除、复制

        /// <summary>
        /// 删除表格
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="sheet"></param>
        internal static void DeleteSheet(AxCell cell, int sheet)
        {
            // A negative index or an index past the last sheet returns without changing anything.
            if (sheet < 0)
            {
                return;
            }
            int totalSheets = cell.GetTotalSheets();
            int lastSheet = totalSheets - 1;
            if (sheet > lastSheet)
            {
                return;
            }

            // 清除目标表格 单据关联变量
            LinkUtils.ClearSheetLink(cell, sheet);

            // 重置超出目标表格后的单据关联坐标
            if (lastSheet > sheet)
            {
                // Link data of sheets sheet + 1 to lastSheet is shifted while those indices still
                // refer to the layout before the delete, which is why this runs before the sheet
                // is removed; deleting sheet 1 of 4 shifts sheets 2 and 3.
                LinkUtils.MoveSheetLinkVarForward(cell, sheet + 1, lastSheet);
            }

            // 删除表格
            cell.DeleteSheet(sheet, 1);
        }

        /// <summary>
        /// 复制表格
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="fromSheet"></param>
        /// <param name="toSheet"></param>
        internal static void CopySheet(AxCell cell, int fromSheet, int toSheet)
        {
            // 缓存变量
            var cellVarMap = new Dictionary<string, CellPosition>();
            var areaVarMap = new Dictionary<string, CellArea>();
            // Variables are recorded before InsertSheet because the insert shifts sheet indices;
            // only those positioned on fromSheet are kept, and a variable whose position lookup
            // returns null is skipped by the ?. comparison.
            foreach (var varModel in CellUtils.GetAllVars(cell))
            {
                if (varModel.Type == VarType.Cell)
                {
                    var cellPosition = CellUtils.GetCellPositionByCellVar(cell, varModel.Name);
                    if (cellPosition?.Sheet == fromSheet)
                    {
                        cellVarMap.Add(varModel.Name, cellPosition);
                    }
                }
                else if (varModel.Type == VarType.AreaVar)
                {
                    var area = CellUtils.GetAreaVarArea(cell, varModel.Name);
                    if (area?.Sheet == fromSheet)
                    {
                        areaVarMap.Add(varModel.Name, area);
                    }
                }
            }

            // 复制表格
            cell.InsertSheet(toSheet, 1);
            // Inserting at or before the source moves the source up by one.
            int sourceSheet = toSheet <= fromSheet ? fromSheet + 1 : fromSheet;
            // The blank sheet inserted at toSheet receives a copy of the source; with fromSheet 2
            // and toSheet 0, the source has moved to 3 and is copied into 0.
            cell.CopySheet(toSheet, sourceSheet);

            // 处理变量
            foreach (var name in cellVarMap.Keys)
            {
                // Redefines each variable with its recorded position, on the source sheet's index
                // after the insert.
                cellVarMap[name].Sheet = sourceSheet;
                CellUtils.DefineCellVar(cell, name, cellVarMap[name]);
            }
            foreach (var name in areaVarMap.Keys)
            {
                areaVarMap[name].Sheet = sourceSheet;
                CellUtils.DefineAreaVar(cell, name, areaVarMap[name]);
            }

            // 处理单据关联变量
            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                // Link entries are matched against fromSheet as it was before the insert, and each
                // match is set again at the same column and row on toSheet with the same model.
                if (model.Sheet == fromSheet)
                {
                    LinkUtils.SetLinkModel(cell, new CellPosition { Col = model.Col, Row = model.Row, Sheet = toSheet }, model);
                }
            }
        }

        #endregion

        /// <summary>
        /// 汇总字符串的所有数字
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        internal static double? TotalNumberInString(string content)
        {
            // Null or empty input returns null, and so does input that holds no digit or '.'.
            if (string.IsNullOrEmpty(content))
            {
                return null;
            }

            bool found = false;
            double total = 0;
            string currentNumber = "";

            for (int i = 0; i < content.Length; i++)
            {
                char c = content[i];

                // 检查字符是否为数字（0-9）或小数点
                int index = "0123456789".LastIndexOf(c);
                // Digits and '.' accumulate into one run, and any other character ends it; '3a2.5'
                // yields the runs 3 and 2.5, for a total of 5.5.
                if (index != -1 || c == '.')
                {
                    currentNumber = currentNumber.Insert(currentNumber.Length, c.ToString());
                }
                else
                {
                    if (currentNumber != "")
                    {
                        // A run counts as found even when it fails to parse, as with '1.2.3' or a
                        // lone '.', so such input returns 0 rather than null.
                        found = true;
                        if (double.TryParse(currentNumber, out double value))
                        {
                            total += value;
                        }
                        currentNumber = "";
                    }
                }
            }

            // A run that reaches the end of the string has no terminating character and is added
            // here.
            if (currentNumber != "")
            {
                found = true;
                if (double.TryParse(currentNumber, out double value))
                {
                    total += value;
                }
                currentNumber = "";
            }

            return found ? total : (double?)null;
        }

        public static Dictionary<string, XTuple<double, string>> AnayleCapacityAmountAndUnit(string capacityText)
        {
            var dataMap = new Dictionary<string, XTuple<double, string>>();
            // Tokens are split on spaces and on the characters of Environment.NewLine; null text
            // leaves splits null, and an empty map is returned.
            string[] splits = capacityText?.Split((" " + Environment.NewLine).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (splits?.Length > 0)
            {
                List<char> numberChars = new List<char>("0123456789.".ToCharArray());
                foreach (var split in splits)
                {
                    // 前缀
                    StringBuilder prefix = new StringBuilder();
                    // 数量
                    StringBuilder amount = new StringBuilder();
                    // 单位
                    StringBuilder unit = new StringBuilder();

                    bool amountFlag = false;
                    // Characters before the first digit or '.' form the prefix, later non-digit
                    // characters form the unit, and every digit or '.' joins the amount wherever
                    // it appears; 'A10kg' gives prefix 'A', amount '10' and unit 'kg'.
                    foreach (char c in split)
                    {
                        if (!numberChars.Contains(c))
                        {
                            if (amountFlag)
                            {
                                unit.Append(c);
                            }
                            else
                            {
                                prefix.Append(c);
                            }
                        }
                        else
                        {
                            amount.Append(c);
                            amountFlag = true;
                        }
                    }

                    // 不存在数量，直接跳过
                    if (amount.Length > 0)
                    {
                        // Leading and trailing dots are trimmed before parsing, so '10.' parses as
                        // 10; a token with no prefix is stored under string.Empty.
                        if (double.TryParse(amount.ToString()?.Trim('.'), out double amountValue))
                        {
                            var key = prefix.Length == 0 ? string.Empty : prefix.ToString();
                            // Only the first token for each prefix is kept; 'A1 A2' stores A with
                            // 1.
                            if (!dataMap.ContainsKey(key))
                            {
                                dataMap.Add(key, new XTuple<double, string>(amountValue, unit.ToString()));
                            }
                        }
                    }
                }
            }

            return dataMap;
        }

        /// <summary>
        /// Writes key, amount and unit for each entry in the dictionary's enumeration order, with
        /// single spaces between entries; {A: (10, kg)} gives 'A10kg', and null or empty input
        /// returns null.
        /// </summary>
        public static string ComposeCapacityAmountAndUnit(Dictionary<string, XTuple<double, string>> data)
        {
            if (data == null || data.Count == 0)
            {
                return null;
            }

            var builder = new StringBuilder();
            int i = 0;
            foreach (var pair in data)
            {
                if (i > 0)
                {
                    builder.Append(" ");
                }

                builder.Append(pair.Key?.Trim());
                builder.Append(pair.Value.Item1);
                builder.Append(pair.Value.Item2?.Trim());
                i++;
            }

            return builder.ToString();
        }
    }
}
