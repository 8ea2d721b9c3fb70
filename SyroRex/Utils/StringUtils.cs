using System.Text;
using System.Windows.Forms;

namespace SyroRex.Utils
{
    /// <summary>
    /// 字符串帮助类，空字符串参数一般原样返回
    /// </summary>
    public static class StringUtils
    {
        private const string ChineseDigits = "零一二三四五六七八九";

        public static bool IsNullOrWhiteSpace(string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }

        /// <summary>
        /// 去掉所有空白字符，包括全角空格、制表符和换行。null 返回 null
        /// </summary>
        public static string ClearSpaceAndMore(string text)
        {
            if (text == null)
            {
                return null;
            }
            var sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (!char.IsWhiteSpace(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 按起止下标截取，两端都包含：CutByIndex("ab{c}", 0, 1) 得 "ab"。
        /// 越界的下标收到字符串范围内，结束在开始之前时得空字符串，null 返回 null
        /// </summary>
        public static string CutByIndex(string text, int startIndex, int endIndex)
        {
            if (text == null)
            {
                return null;
            }
            if (startIndex < 0)
            {
                startIndex = 0;
            }
            if (endIndex > text.Length - 1)
            {
                endIndex = text.Length - 1;
            }
            if (endIndex < startIndex)
            {
                return string.Empty;
            }
            return text.Substring(startIndex, endIndex - startIndex + 1);
        }

        public static string Trim(string text)
        {
            return text?.Trim();
        }

        /// <summary>
        /// 去掉结尾的一个 end：TrimEnd("BaoModel", "Model") 得 "Bao"
        /// </summary>
        public static string TrimEnd(string text, string end)
        {
            if (text != null && !string.IsNullOrEmpty(end) && text.EndsWith(end))
            {
                return text.Substring(0, text.Length - end.Length);
            }
            return text;
        }

        /// <summary>
        /// 左边 length 个字符，不足时返回整个字符串
        /// </summary>
        public static string Left(string text, int length)
        {
            if (text == null || text.Length <= length)
            {
                return text;
            }
            return text.Substring(0, length);
        }

        /// <summary>
        /// 从 startIndex 起到结尾，startIndex 超出长度时得空字符串
        /// </summary>
        public static string Substring(string text, int startIndex)
        {
            if (text == null)
            {
                return null;
            }
            if (startIndex >= text.Length)
            {
                return string.Empty;
            }
            return text.Substring(startIndex < 0 ? 0 : startIndex);
        }

        public static string IfNullOrEmptyThenBecome(string text, string becomeValue)
        {
            return string.IsNullOrEmpty(text) ? becomeValue : text;
        }

        /// <summary>
        /// 字符长度：ASCII 字符算 1，其他（如汉字）算 2。null 为 0
        /// </summary>
        public static int GetCharLen(string text)
        {
            int length = 0;
            if (text != null)
            {
                foreach (char c in text)
                {
                    length += c < 128 ? 1 : 2;
                }
            }
            return length;
        }

        /// <summary>
        /// 数字转中文：3 得 "三"，12 得 "十二"，105 得 "一百零五"，-2 得 "负二"
        /// </summary>
        public static string GetChineseNumber(int number)
        {
            if (number == 0)
            {
                return "零";
            }
            if (number < 0)
            {
                return "负" + GetChineseNumber(-(long)number);
            }
            return GetChineseNumber((long)number);
        }

        private static string GetChineseNumber(long number)
        {
            // 每四位一节，从高节到低节，节单位为 亿、万
            string[] sectionUnits = { "", "万", "亿" };
            var sections = new int[sectionUnits.Length];
            for (int i = 0; i < sections.Length; i++)
            {
                sections[i] = (int)(number % 10000);
                number /= 10000;
            }
            var sb = new StringBuilder();
            bool needZero = false;
            for (int i = sections.Length - 1; i >= 0; i--)
            {
                int section = sections[i];
                if (section == 0)
                {
                    needZero = sb.Length > 0;
                    continue;
                }
                // 高位已有数而本节不满千或中间隔了空节时补零：10005 得 "一万零五"
                if (sb.Length > 0 && (needZero || section < 1000))
                {
                    sb.Append('零');
                }
                needZero = false;
                sb.Append(GetChineseSection(section)).Append(sectionUnits[i]);
            }
            var result = sb.ToString();
            // 10 到 19 读作 "十X"，不读 "一十X"
            if (result.StartsWith("一十"))
            {
                result = result.Substring(1);
            }
            return result;
        }

        /// <summary>
        /// 1 到 9999 的一节：1005 得 "一千零五"，1050 得 "一千零五十"
        /// </summary>
        private static string GetChineseSection(int section)
        {
            string[] units = { "千", "百", "十", "" };
            int[] pows = { 1000, 100, 10, 1 };
            var sb = new StringBuilder();
            bool zero = false;
            for (int i = 0; i < pows.Length; i++)
            {
                int digit = section / pows[i] % 10;
                if (digit == 0)
                {
                    zero = sb.Length > 0;
                }
                else
                {
                    if (zero)
                    {
                        sb.Append('零');
                        zero = false;
                    }
                    sb.Append(ChineseDigits[digit]).Append(units[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 在当前有焦点的控件的光标处插入文字：文本框直接替换选中内容，其他控件（如表格控件）用按键输入。
        /// 插入了返回 true，没插入返回 false（调用方可改为追加）
        /// </summary>
        public static bool CurosorInsertText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            Control focused = GetFocusedControl();
            var textBox = focused as TextBoxBase;
            if (textBox != null)
            {
                textBox.SelectedText = text;
                return true;
            }
            try
            {
                SendKeys.SendWait(EscapeSendKeys(text));
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static Control GetFocusedControl()
        {
            Control control = Form.ActiveForm;
            var container = control as ContainerControl;
            while (container != null && container.ActiveControl != null)
            {
                control = container.ActiveControl;
                container = control as ContainerControl;
            }
            return control;
        }

        /// <summary>
        /// SendKeys 把 + ^ % ~ ( ) { } [ ] 当作控制符，这些字符要用大括号括起来才按原样输入
        /// </summary>
        private static string EscapeSendKeys(string text)
        {
            var sb = new StringBuilder();
            foreach (char c in text)
            {
                if ("+^%~(){}[]".IndexOf(c) >= 0)
                {
                    sb.Append('{').Append(c).Append('}');
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
