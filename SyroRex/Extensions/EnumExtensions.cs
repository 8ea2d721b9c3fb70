using System;

namespace SyroRex.Extensions
{
    /// <summary>
    /// 位标志枚举的扩展方法
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// 加上标志：Bold.FlagAdd(Italic) 得 Bold | Italic
        /// </summary>
        public static T FlagAdd<T>(this T source, T flag) where T : struct, Enum
        {
            return (T)Enum.ToObject(typeof(T), Convert.ToInt64(source) | Convert.ToInt64(flag));
        }

        /// <summary>
        /// 去掉标志：(Bold | Italic).FlagRemove(Italic) 得 Bold
        /// </summary>
        public static T FlagRemove<T>(this T source, T flag) where T : struct, Enum
        {
            return (T)Enum.ToObject(typeof(T), Convert.ToInt64(source) & ~Convert.ToInt64(flag));
        }

        /// <summary>
        /// 整数转成枚举值，见 EnumUtils.Parse
        /// </summary>
        public static T Parse<T>(this int value)
        {
            return SyroRex.Utils.EnumUtils.Parse<T>(value);
        }

        /// <summary>
        /// 枚举值的显示名，见 EnumUtils.GetDisplay
        /// </summary>
        public static string GetDisplay<T>(this T value) where T : struct, Enum
        {
            return SyroRex.Utils.EnumUtils.GetDisplay(value);
        }
    }
}
