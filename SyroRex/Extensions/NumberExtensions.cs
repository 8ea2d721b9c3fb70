/*
 * Rounding and small int helpers. The Ceiling and Floor methods round a double or decimal up or
 * down and convert the result to int. The int helpers forward to NumberUtils.
 */
using System;
using SyroRex.Utils;

namespace SyroRex.Extensions
{
    public static class NumberExtensions
    {
        /// <summary>
        /// Math.Ceiling rounds up (2.1 gives 3, -2.1 gives -2). Convert.ToInt32 then throws
        /// OverflowException when the value is outside the int range or is NaN.
        /// </summary>
        public static int CellingValue(this double source)
        {
            return Convert.ToInt32(Math.Ceiling(source));
        }

        /// <summary>
        /// Decimal form: Math.Ceiling keeps decimal, and Convert.ToInt32 throws OverflowException
        /// above int.MaxValue.
        /// </summary>
        public static int CellingValue(this decimal source)
        {
            return Convert.ToInt32(Math.Ceiling(source));
        }

        /// <summary>
        /// Math.Floor rounds toward negative infinity, so -2.1 gives -3, not -2.
        /// </summary>
        public static int FloorValue(this double source)
        {
            return Convert.ToInt32(Math.Floor(source));
        }

        public static int FloorValue(this decimal source)
        {
            return Convert.ToInt32(Math.Floor(source));
        }

        /// <summary>
        /// 同 CellingValue：向上取整为 int
        /// </summary>
        public static int Ceiling(this double source)
        {
            return source.CellingValue();
        }

        /// <summary>
        /// 同 FloorValue：向下取整为 int
        /// </summary>
        public static int Floor(this double source)
        {
            return source.FloorValue();
        }

        /// <summary>
        /// 大于 compareValue 时变为 becomeValue，见 NumberUtils.IfGtBecome
        /// </summary>
        public static int IfGtBecome(this int source, int compareValue, int becomeValue)
        {
            return NumberUtils.IfGtBecome(source, compareValue, becomeValue);
        }

        /// <summary>
        /// 小于 compareValue 时变为 becomeValue，见 NumberUtils.IfLtBecome
        /// </summary>
        public static int IfLtBecome(this int source, int compareValue, int becomeValue)
        {
            return NumberUtils.IfLtBecome(source, compareValue, becomeValue);
        }

        /// <summary>
        /// current 占 total 的百分比（current 为源），见 NumberUtils.GetPercentage
        /// </summary>
        public static int GetPercentage(this int current, int total)
        {
            // The receiver is current, so 25.GetPercentage(200) asks for 25 out of 200.
            return NumberUtils.GetPercentage(current, total);
        }

    }
}
