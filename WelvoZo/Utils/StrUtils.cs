using System.Globalization;
using System.Text.RegularExpressions;

namespace WelvoZo.Utils
{
    /// <summary>
    /// 文本处理（汇总导出时把单元格文本转成数字文本）
    /// </summary>
    public static class StrUtils
    {
        /// <summary>
        /// Takes the first number found in the text and writes it with decimallength decimal places;
        /// numlength greater than 0 pads the integer part with leading zeros to that many digits.
        /// For example "12.36m" with decimallength 1 gives "12.4". Text holding no number gives null
        /// when returnNull is set, otherwise the text itself.
        /// </summary>
        public static string GetNumber(string s, int numlength = 0, int decimallength = 0, bool returnNull = true)
        {
            var match = string.IsNullOrEmpty(s) ? Match.Empty : Regex.Match(s, @"-?\d+(\.\d+)?");
            if (!match.Success)
            {
                return returnNull ? null : s;
            }

            var number = decimal.Parse(match.Value, CultureInfo.InvariantCulture);
            var format = (numlength > 0 ? new string('0', numlength) : "0")
                + (decimallength > 0 ? "." + new string('0', decimallength) : "");
            return number.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
