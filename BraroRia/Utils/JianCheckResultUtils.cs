/*
 * Converts between a check-result format string containing tags such as FORMAT_ZS and FORMAT_HGL
 * and concrete result text that holds numbers. Both public methods first list the tags in the
 * order they occur in the format, then pair the k-th tag with the k-th number found in the text.
 * One writes the tags back in place of the numbers, and the other parses the numbers into count,
 * pass, fail and pass-rate values.
 */
namespace BraroRia.Utils
{
    using SyroRex;
    using SyroRex.Extensions;
    using SyroRex.Models;
    using SyroRex.Utils;
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    /// <summary>
    /// 抽检结果 方法集合
    /// </summary>
    internal class JianCheckResultUtils
    {
        /// <summary>
        /// 容量
        /// </summary>
        public const string FORMAT_RL = "容量";
        /// <summary>
        /// 总数
        /// </summary>
        public const string FORMAT_ZS = "{总数}";
        /// <summary>
        /// 合格数
        /// </summary>
        public const string FORMAT_HGS = "{合格数}";
        /// <summary>
        /// 不合格数
        /// </summary>
        public const string FORMAT_BHGS = "{不合格数}";
        /// <summary>
        /// 合格率
        /// </summary>
        public const string FORMAT_HGL = "{合格率}";

        /// <summary>
        /// 获取下一个标签
        /// </summary>
        /// <param name="content"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        private static XTuple<int, string> GetNextFormat(string content, int startIndex)
        {
            // Each of the four tags is searched from startIndex; absent tags give -1 and are
            // dropped, and the earliest remaining one is returned, or null when none is left.
            List<XTuple<int, string>> tupleses = new List<XTuple<int, string>>
            {
                new XTuple<int, string>(content.IndexOf(FORMAT_ZS, startIndex), FORMAT_ZS),
                new XTuple<int, string>(content.IndexOf(FORMAT_HGS, startIndex), FORMAT_HGS),
                new XTuple<int, string>(content.IndexOf(FORMAT_BHGS, startIndex), FORMAT_BHGS),
                new XTuple<int, string>(content.IndexOf(FORMAT_HGL, startIndex), FORMAT_HGL)
            };
            return tupleses.FindAll(m => m.Item1 >= 0).OrderByAsc(m => m.Item1).FirstOrDefault();
        }

        /// <summary>
        /// 获取标签列表
        /// </summary>
        /// <param name="checkRecordFormat"></param>
        /// <returns></returns>
        private static List<string> GetFormatTagList(string checkRecordFormat)
        {
            if (string.IsNullOrEmpty(checkRecordFormat))
            {
                return null;
            }

            var result = new List<string>();
            int index = 0;
            while (true)
            {
                var nextTuples = GetNextFormat(checkRecordFormat, index);
                if (nextTuples == null)
                {
                    break;
                }

                result.Add(nextTuples.Item2);

                // The search resumes after the whole tag, so a repeated tag is listed once per
                // occurrence; a format of FORMAT_HGS, a slash and FORMAT_ZS yields [FORMAT_HGS,
                // FORMAT_ZS].
                index = nextTuples.Item1 + nextTuples.Item2.Length;
            }

            return result;
        }

        /// <summary>
        /// 下一个数值
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private static XTuple<int, string> FindNextNumber(string content)
        {
            if (!string.IsNullOrEmpty(content))
            {
                // Matches an optional minus sign, digits and an optional fraction; in 'x-3.5%' it
                // returns index 1 and '-3.5', and in '.5' the match is '5'.
                var regex = Regex.Match(content, @"-?\d+(?:\.\d+)?");
                if (regex.Success)
                {
                    return new XTuple<int, string>(regex.Index, regex.Value);
                }
            }

            return null;
        }

        /// <summary>
        /// 从原结果内容中获取检查结果的结果格式字符串
        /// </summary>
        /// <returns></returns>
        public static string GetCheckRecordFromOldContent(string checkRecordFormat, string oldContent)
        {
            var formatTagList = GetFormatTagList(checkRecordFormat);
            if (formatTagList == null || formatTagList.Count == 0)
            {
                return oldContent;
            }

            string newCheckResult = oldContent;
            foreach (var format in formatTagList)
            {
                // Each search restarts at the beginning of the text; it still finds the next
                // unreplaced number because the tags inserted so far contain no digits.
                var next = FindNextNumber(newCheckResult);
                if (next == null)
                {
                    // If the text runs out of numbers, the remaining tags are not applied and the
                    // partly replaced text is returned.
                    break;
                }

                string front = newCheckResult.Substring(0, next.Item1);
                string tail = newCheckResult.Substring(next.Item1 + next.Item2.Length);
                
                if (format == FORMAT_HGL)
                {
                    // For the pass-rate tag, the '%' signs after the number are dropped, so '90%'
                    // becomes FORMAT_HGL alone.
                    tail = tail.TrimStart("%".ToCharArray());
                }

                newCheckResult = front + format + tail;
            }

            return newCheckResult;
        }

        public static void GetNumberFromContent(string checkRecordFormat, string content
            , out double? checkAmount, out double? passAmount, out double? noPassAmount
            , out int? passRatePercent)
        {
            checkAmount = null;
            passAmount = null;
            noPassAmount = null;
            passRatePercent = null;

            var formatTagList = GetFormatTagList(checkRecordFormat);
            if (formatTagList == null || formatTagList.Count == 0)
            {
                return;
            }

            // The literal text before the first '{' in the format must open the content; otherwise
            // every output stays null.
            if (checkRecordFormat.IndexOf('{') != -1)
            {
                int index = checkRecordFormat.IndexOf('{');

                string prefix = checkRecordFormat.Substring(0, index);
                if (!content.StartsWith(prefix))
                {
                    return;
                }
            }

            string newCheckResult = content;
            foreach (var format in formatTagList)
            {
                var next = FindNextNumber(newCheckResult);
                if (next == null)
                {
                    break;
                }

                // Each number is assigned to the tag at the same position; a tag that occurs again
                // keeps its first value, but its number is still consumed.
                switch (format)
                {
                    case FORMAT_ZS:
                        {
                            if (!checkAmount.HasValue)
                            {
                                checkAmount = double.Parse(next.Item2);
                            }
                            break;
                        }
                    case FORMAT_HGS:
                        {
                            if (!passAmount.HasValue)
                            {
                                passAmount = double.Parse(next.Item2);
                            }
                            break;
                        }
                    case FORMAT_BHGS:
                        {
                            if (!noPassAmount.HasValue)
                            {
                                noPassAmount = double.Parse(next.Item2);
                            }
                            break;
                        }
                    case FORMAT_HGL:
                        {
                            if (!passRatePercent.HasValue)
                            {
                                // The pass rate is rounded up to a whole percent, so 95.2 becomes
                                // 96.
                                passRatePercent = Convert.ToInt32(Math.Ceiling(double.Parse(next.Item2)));
                            }

                            break;
                        }
                    default:
                        {
                            throw new ArgumentOutOfRangeException("formatTag");
                        }
                }
                // The text is cut after the consumed number so that the next search starts past
                // it; for 'Total 20, rate 95.2%' with the tags FORMAT_ZS then FORMAT_HGL, 20
                // becomes checkAmount and 95.2 gives passRatePercent 96.
                newCheckResult = newCheckResult.Substring(next.Item1 + next.Item2.Length);
            }
        }
    }
}
