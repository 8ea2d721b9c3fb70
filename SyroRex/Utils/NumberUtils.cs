namespace SyroRex.Utils
{
    /// <summary>
    /// 数字帮助类
    /// </summary>
    public static class NumberUtils
    {
        /// <summary>
        /// 百分比（整数，向下取整）：3/12 得 25。total 不大于 0 时为 0
        /// </summary>
        public static int GetPercentage(int current, int total)
        {
            if (total <= 0)
            {
                return 0;
            }
            return (int)(current * 100L / total);
        }

        /// <summary>
        /// value 大于 compareValue 时返回 becomeValue，否则返回 value
        /// </summary>
        public static int IfGtBecome(int value, int compareValue, int becomeValue)
        {
            return value > compareValue ? becomeValue : value;
        }

        /// <summary>
        /// value 小于 compareValue 时返回 becomeValue，否则返回 value
        /// </summary>
        public static int IfLtBecome(int value, int compareValue, int becomeValue)
        {
            return value < compareValue ? becomeValue : value;
        }
    }
}
