/*
 * Extension methods that test whether a string parses as a number under invariant-culture rules
 * and whether an object is a boxed numeric value.
 */
using System;
using System.Globalization;

namespace BraroRia.Utils {


    public static class NumericValidationExtensions
    {
        // 1. 判断字符串是否为数值
        public static bool IsNumeric(this string input)
        {
            // NumberStyles.Any also accepts thousands separators, surrounding whitespace,
            // parentheses for negatives and exponents, so '1,234.5', ' (5) ' and '1e3' all count
            // as numeric.
            if (string.IsNullOrEmpty(input)) return false;

            // 尝试解析为double
            return double.TryParse(
                input,
                NumberStyles.Any,       // 允许整数/小数/科学计数法
                CultureInfo.InvariantCulture, // ⚠️ 使用国际通用格式（避免本地化分隔符问题）
                out _
            );
        }

        // 2. 判断object是否为数值类型
        public static bool IsNumericType(this object obj)
        {
            if (obj == null) return false;

            // 获取真实类型（优先处理Nullable<T>）
            Type type = obj.GetType();
            type = Nullable.GetUnderlyingType(type) ?? type;

            // Every primitive type except bool and char counts, including IntPtr and UIntPtr, and
            // so does decimal; a boxed int? arrives here as int.
            return
                type.IsPrimitive && type != typeof(bool) && type != typeof(char)
                || type == typeof(decimal);
        }
    }
}
