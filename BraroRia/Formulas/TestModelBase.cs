/*
 * Shared helpers for the Test formula models. They locate fcuk through the cell's links, read the
 * numbers in the area registered as MZJDZ, and derive lambda factors from the count of those
 * numbers or from fcuk. These are combined into thresholds and pass checks. Every helper reads the
 * cell itself, so any can be called alone and in any order, and each returns null when a needed
 * input is missing. WriteResult copies a result into the same column and row of every sheet.
 */
using AxCELL50LibU;
using NortaNia.Models;
using SyroRex.Utils;
using BraroRia.Links;
using BraroRia.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraroRia.Formulas
{
    public abstract class TestModelBase : FormulaModelBase
    {
        /// <summary>
        /// Floor for GetStdev: a single value, or any spread smaller than this, reports this
        /// figure.
        /// </summary>
        private const double STDEV_MIN_VALUE = 2.5;

        /// <summary>
        /// Scans all links and keeps the position of the last one whose note is d201, d202 or d203,
        /// so with several such links the later entry wins; returns null when there is none or its
        /// text is not a number.
        /// </summary>
        protected double? GetFcuk(AxCell cell)
        {
            CellPosition fcukCellPosition = null;
            List<LinkModel> linkModels = LinkUtils.GetCellLinkModels(cell);
            if (linkModels != null)
            {
                foreach (LinkModel item in linkModels)
                {
                    if (item.Note == "d201" || item.Note == "d202" || item.Note == "d203")
                    {
                        fcukCellPosition = item.Position;
                    }
                }
            }
            if (fcukCellPosition != null)
            {
                // A null cell string becomes empty, which TryParse rejects, so the result is null.
                string content =
                 NortaNia.CellUtils.GetCellString(cell, fcukCellPosition) ?? string.Empty;

                if (double.TryParse(content, out double value))
                {
                    return value;
                }
            }

            return null;
        }
        /// <summary>
        /// Writes the same text at the given column and row on each sheet; with zero sheets nothing
        /// is written.
        /// </summary>
        protected void WriteResult(AxCell cell,
          int col, int row, string result)
        {
            int sheetCount = cell.GetTotalSheets();
            for (int i = 0; i < sheetCount; i++)
            {
                cell.SetCellString(col, row, i, result);
            }
        }

        protected void WriteResult(AxCell cell,
         int col, int row, double? result)
        {
            // A null result writes empty text on every sheet instead of a number.
            if (result != null)
            {
                WriteResult(cell, col, row, result.Value);
            }
            else
            {
                WriteResult(cell, col, row, string.Empty);
            }
        }

        /// <summary>
        /// This overload stores a double rather than text on every sheet.
        /// </summary>
        protected void WriteResult(AxCell cell,
         int col, int row, double result)
        {
            int sheetCount = cell.GetTotalSheets();
            for (int i = 0; i < sheetCount; i++)
            {
                cell.SetCellDouble(col, row, i, result);
            }
        }

        /// <summary>
        /// Fills the four bounds from the MZJDZ area variable; when the lookup fails, it returns an
        /// empty array rather than null.
        /// </summary>
        protected double[] GetMZJDZList(AxCell cell)
        {
            int col = 0;
            int row = 0;
            int newCol = 0;
            int newRow = 0;
            int sheet = 0;
            var bRet = cell.GetAreaVar(CellVars.AreaVar.MZJDZ, ref col, ref row, ref newCol, ref newRow, ref sheet);
            if (bRet)
            {
                return FormulaUtils.GetCellNumberList(cell, col, row, newCol, newRow);
            }

            return new double[] { };
        }

        /// <summary>
        /// Factor from the count: 15 or more values give 0.85, 10 to 14 give 0.9, and fewer than 10
        /// or a null array give null.
        /// </summary>
        protected double? GetLambda2(double[] numbers)
        {
            int count = numbers == null ? 0 : numbers.Length;
            if (count > 14)
            {
                return 0.85;
            }
            else if (count > 9)
            {
                return 0.9;
            }

            return null;
        }

        /// <summary>
        /// Factor from the count: 20 or more give 0.95, 15 to 19 give 1.05, 10 to 14 give 1.15, and
        /// fewer than 10 give null; for example, 12 values give 1.15.
        /// </summary>
        protected double? GetLambda1(double[] numbers)
        {
            int count = numbers == null ? 0 : numbers.Length;
            if (count > 19)
            {
                return 0.95;
            }
            else if (count > 14)
            {
                return 1.05;
            }
            else if (count > 9)
            {
                return 1.15;
            }

            return null;
        }

        protected double? GetLambda2(AxCell cell)
        {
            return GetLambda2(GetMZJDZList(cell));
        }

        protected double? GetLambda1(AxCell cell)
        {
            return GetLambda1(GetMZJDZList(cell));
        }

        /// <summary>
        /// Depends only on fcuk, not on the count: below 60 gives 1.15, 60 or more gives 1.1, and a
        /// missing fcuk gives null.
        /// </summary>
        protected double? GetLambda3(AxCell cell)
        {
            var fcuk = GetFcuk(cell);
            if (fcuk != null)
            {
                if (fcuk < 60)
                {
                    return 1.15;
                }
                else
                {
                    return 1.1;
                }
            }

            return null;
        }

        /// <summary>
        /// A constant 0.95 whenever fcuk parses, null otherwise.
        /// </summary>
        protected double? GetLambda4(AxCell cell)
        {
            var fcuk = GetFcuk(cell);
            if (fcuk != null)
            {
                return 0.95;
            }

            return null;
        }

        /// <summary>
        /// Sample standard deviation dividing by n − 1, floored at STDEV_MIN_VALUE. For example,
        /// 28, 32 and 36 average 32, their squared deviations sum to 32, 32 / 2 = 16 and the root
        /// is 4; 30, 32 and 34 give 2, raised to 2.5.
        /// </summary>
        protected double? GetStdev(AxCell cell)
        {
            double[] numbers = GetMZJDZList(cell);
            if (!CollectionUtils.HasLength(numbers))
            {
                return null;
            }

            // One value would make the divisor n − 1 zero, so it returns the floor directly.
            if (numbers.Length == 1)
            {
                return STDEV_MIN_VALUE;
            }

            double avg = CollectionUtils.Average(numbers, m => m).Value;
            double xy = 0;
            foreach (var item in numbers)
            {
                xy += (item - avg) * (item - avg);
            }

            double stdev = Math.Sqrt(xy / (numbers.Length - 1));
            if (stdev < STDEV_MIN_VALUE)
            {
                stdev = STDEV_MIN_VALUE;
            }

            return stdev;
        }

        /// <summary>
        /// Threshold fcuk + lambda1 × stdev; for example, fcuk 30 with 12 values of stdev 4 gives
        /// 30 + 4 × 1.15 = 34.6. Null when fcuk is missing or there are fewer than 10 values.
        /// </summary>
        protected double? GetFcukLambda1Sfcu(AxCell cell)
        {
            var fcuk = GetFcuk(cell);
            if (fcuk != null)
            {
                var lambda1 = GetLambda1(cell);
                if (lambda1 != null)
                {
                    var stdev = GetStdev(cell);
                    if (stdev != null)
                    {
                        return fcuk.Value + stdev.Value * lambda1.Value;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Threshold fcuk × lambda2; for example, 30 × 0.9 = 27 for 10 to 14 values. Null below 10
        /// values or without fcuk.
        /// </summary>
        protected double? GetFcukLambda2(AxCell cell)
        {
            var fcuk = GetFcuk(cell);
            if (fcuk != null)
            {
                var lambda2 = GetLambda2(cell);
                if (lambda2 != null)
                {
                    return fcuk.Value * lambda2.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Threshold fcuk × lambda3; for example, 30 × 1.15 = 34.5. Null without fcuk, whatever the
        /// count.
        /// </summary>
        protected double? GetFcukLambda3(AxCell cell)
        {
            var fcuk = GetFcuk(cell);
            if (fcuk != null)
            {
                var lambda3 = GetLambda3(cell);
                if (lambda3 != null)
                {
                    return fcuk.Value * lambda3.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Threshold 0.95 × fcuk; for example, fcuk 30 gives 28.5. Null without fcuk.
        /// </summary>
        protected double? GetFcukLambda4(AxCell cell)
        {
            var fcuk = GetFcuk(cell);
            if (fcuk != null)
            {
                var lambda4 = GetLambda4(cell);
                if (lambda4 != null)
                {
                    return fcuk.Value * lambda4.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// True when the mean of the MZJDZ values reaches the lambda1 threshold. Null for an empty
        /// area, or when no threshold exists, such as with fewer than 10 values.
        /// </summary>
        protected bool? GetMfcFcukLambda1Sfcu(AxCell cell)
        {
            double[] numbers = GetMZJDZList(cell);
            if (!CollectionUtils.HasLength(numbers))
            {
                return null;
            }

            var condition = GetFcukLambda1Sfcu(cell);
            if (condition != null)
            {
                var average = CollectionUtils.Average(numbers, m => m).Value;

                // condition is non-null here, so the lifted comparison yields a plain true or
                // false.
                return average >= condition;
            }

            return null;
        }

        /// <summary>
        /// True when the smallest value is at least fcuk × lambda2; for example, a threshold of 27
        /// and a minimum of 26 give false. Null when the threshold or the values are missing.
        /// </summary>
        protected bool? GetFcuMinLambda2fcuk(AxCell cell)
        {
            var condition1 = GetFcukLambda2(cell);
            if (condition1 != null)
            {
                var mzjdzs = GetMZJDZList(cell);
                if (CollectionUtils.HasLength(mzjdzs))
                {
                    var min = CollectionUtils.Min(mzjdzs, m => m);
                    return min >= condition1.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// The same mean test as GetMfcFcukLambda1Sfcu but against fcuk × lambda3, so it works for
        /// any count; for example, fcuk 30 and a mean of 35 against 34.5 give true.
        /// </summary>
        protected bool? GetMfcFcukLambda3fcuk(AxCell cell)
        {
            double[] numbers = GetMZJDZList(cell);
            if (!CollectionUtils.HasLength(numbers))
            {
                return null;
            }

            var condition = GetFcukLambda3(cell);
            if (condition != null)
            {
                var average = CollectionUtils.Average(numbers, m => m).Value;

                return average >= condition;
            }

            return null;
        }

        /// <summary>
        /// The minimum must reach 0.95 × fcuk; for example, fcuk 30 needs a minimum of at least
        /// 28.5.
        /// </summary>
        protected bool? GetFcuMinLambda4fcuk(AxCell cell)
        {
            var condition1 = GetFcukLambda4(cell);
            if (condition1 != null)
            {
                var mzjdzs = GetMZJDZList(cell);
                if (CollectionUtils.HasLength(mzjdzs))
                {
                    var min = CollectionUtils.Min(mzjdzs, m => m);
                    return min >= condition1.Value;
                }
            }

            return null;
        }
    }
}
