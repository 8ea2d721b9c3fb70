/*
 * Number checks as extensions: IsNumeric tells whether non-empty text parses as a double under the
 * invariant culture, and IsNumericType whether a value's runtime type is a numeric primitive or
 * decimal.
 */
using System;
using System.Globalization;

namespace GarroRa.Utils
{
    public static class NumericValidationExtensions
    {
        public static bool IsNumeric(this string input)
        {
            if (string.IsNullOrEmpty(input))
                return false;

            // NumberStyles.Any also accepts currency symbols and thousands separators, so "1,234"
            // passes.
            return double.TryParse(
                input,
                NumberStyles.Any,
                CultureInfo.InvariantCulture,
                out _
            );
        }

        public static bool IsNumericType(this object obj)
        {
            if (obj == null) return false;

            Type type = obj.GetType();

            type = Nullable.GetUnderlyingType(type) ?? type;

            return (type.IsPrimitive &&
                   type != typeof(bool) &&
                   type != typeof(System.Char)) ||
                   type == typeof(decimal);
        }
    }
}
