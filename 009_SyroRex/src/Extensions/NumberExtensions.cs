using System;

namespace SyroRex.Extensions
{
    public static class NumberExtensions
    {
        /// <summary>
        /// Math.Ceiling then Convert.ToInt32 throws OverflowException outside the int range, e.g.
        /// 1e10. 2.1 gives 3 and -2.1 gives -2.
        /// </summary>
        public static int CellingValue(this double source)
        {
            return Convert.ToInt32(Math.Ceiling(source));
        }

        public static int CellingValue(this decimal source)
        {
            return Convert.ToInt32(Math.Ceiling(source));
        }

        /// <summary>
        /// Floor rounds toward negative infinity: -2.1 gives -3.
        /// </summary>
        public static int FloorValue(this double source)
        {
            return Convert.ToInt32(Math.Floor(source));
        }

        public static int FloorValue(this decimal source)
        {
            return Convert.ToInt32(Math.Floor(source));
        }

    }
}
