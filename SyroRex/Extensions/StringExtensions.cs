/*
 * String and StringBuilder helpers: a fallback for empty text, Guid-formatted text from a hash,
 * ###key### template replacement, chunked search and replace in large StringBuilders, and
 * query-string building. IndexOf reads the builder in pieces of CHUNK_STRING_LENGTH characters
 * with ToString(start, length) instead of turning the whole builder into one string. Replace uses
 * IndexOf to find the place to splice and inserts the new text in pieces of the same size.
 */
using SyroRex.Delegates;
using SyroRex.Utils;
using System;
using System.Text;

namespace SyroRex.Extensions
{
    /// <summary>
    /// 字符型扩展方法
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// 分块读取字符串时每块的长度
        /// </summary>
        private const int CHUNK_STRING_LENGTH = 10000;

        /// <summary>
        /// 为空则赋予另外一值
        /// </summary>
        /// <param name="source">源字符串</param>
        /// <param name="becomeValue">需要变成的值</param>
        /// <returns></returns>
        public static string IfEmptyBecome(this string source, string becomeValue)
        {
            // Only null and "" are replaced; whitespace such as " " is returned unchanged.
            if (string.IsNullOrEmpty(source))
            {
                return becomeValue;
            }
            return source;
        }

        /// <summary>
        /// 字符串转为Guid字符串类型值 ，根据原字符串的SHA256做Guid,如果原值为空则返回Guid.Empty
        /// </summary>
        /// <param name="source">源字符串</param>
        /// <returns></returns>
        public static string ToGuid(this string source)
        {
            // Same input, same output: the first 32 characters of the hash text are split
            // 8-4-4-4-12 with hyphens. Substring throws if the hash text is shorter than 32
            // characters.
            if (string.IsNullOrEmpty(source)) return Guid.Empty.ToString();
            string result = SecurityUtils.SHA256(source);
            return result.Substring(0, 8)
                + "-" + result.Substring(8, 4)
                + "-" + result.Substring(12, 4) + "-" + result.Substring(16, 4) + "-" + result.Substring(20, 12);
        }

        /// <summary>
        /// 字符串模板替换
        /// </summary>
        /// <param name="source">源字符串</param>
        /// <param name="key">模板替换 key，在原字符串中使用###key###代替</param>
        /// <param name="val">替换值</param>
        /// <returns></returns>
        public static string Tpl(this string source, string key, string val)
        {
            // Replaces every occurrence of ###key###, not just the first; a null val removes the
            // placeholders.
            return source.Replace("###" + key + "###", val);
        }

        /// <summary>
        /// StringBuilder 扩展方法，查找位置
        /// </summary>
        /// <param name="source">源</param>
        /// <param name="key">值</param>
        /// <returns></returns>
        public static int IndexOf(this StringBuilder source, string key)
        {
            // Returns the absolute position of the first match, or -1.
            var result = -1;

            // Scans consecutive, non-overlapping chunks and adds the chunk start i to the position
            // found inside a chunk. A key that straddles a chunk boundary is not seen by this
            // pass.
            XFunc<int, int> method = (chunkStringLength) =>
            {
                var i = 0;
                int sourceLength = source.Length;
                string chunkString = string.Empty;

                while (sourceLength > 0)
                {
                    if (sourceLength > chunkStringLength)
                    {
                        chunkString = source.ToString(i, chunkStringLength);
                        if (chunkString.Contains(key))
                        {
                            result = i + chunkString.IndexOf(key);
                            return result;
                        }
                        i = i + chunkStringLength;
                        sourceLength = sourceLength - chunkStringLength;
                    }
                    else
                    {
                        chunkString = source.ToString(i, sourceLength);
                        if (chunkString.Contains(key))
                        {
                            result = i + chunkString.IndexOf(key);
                            return result;
                        }
                        // Sets the remaining length to zero, so the final partial chunk is checked
                        // only once.
                        sourceLength = sourceLength - sourceLength;
                    }
                }

                return result;
            };

            result = method(CHUNK_STRING_LENGTH);

            // The retry runs only when the first pass found nothing. It uses chunks that are
            // key.Length longer, which moves the boundaries. For example, a 5-character key at
            // position 9998 crosses the 10000 boundary in the first pass but lies inside the first
            // 10005-character chunk in the second.
            result = result != -1 ? result : method(CHUNK_STRING_LENGTH + key.Length);

            return result;
        }

        /// <summary>
        /// 替换字符串大对象
        /// </summary>
        /// <param name="source"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static StringBuilder Replace(this StringBuilder source, string key, StringBuilder val)
        {
            // Replaces only the first occurrence of key. With no match the builder is returned
            // unchanged, and the same builder is always returned.
            var chunkString = string.Empty;
            var index = IndexOf(source, key);
            var index2 = 0;
            var valLength = val.Length;

            if (index > -1)
            {
                // The key is removed before insertion so that val's pieces go into the gap at
                // index.
                source.Remove(index, key.Length);
                while (valLength > 0)
                {
                    if (valLength > CHUNK_STRING_LENGTH)
                    {
                        chunkString = val.ToString(index2, CHUNK_STRING_LENGTH);
                        // Each piece is inserted right after the previous one, which keeps val in
                        // order. For example, a 25000-character val goes in as 10000 characters at
                        // index, 10000 at index + 10000 and 5000 at index + 20000.
                        source.Insert(index2 + index, chunkString);
                        index2 = index2 + CHUNK_STRING_LENGTH;
                        valLength = valLength - CHUNK_STRING_LENGTH;
                    }
                    else
                    {
                        chunkString = val.ToString(index2, valLength);
                        source.Insert(index2 + index, chunkString);
                        valLength = valLength - valLength;
                    }
                }
            }
            return source;
        }

        /// <summary>
        /// 给地址加一个查询参数：没有 ? 时加 ?，已有参数时加 &amp;，值经过 URL 编码。
        /// 例如 "a/b".AddQueryParam("id", 5) 得 "a/b?id=5"
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="name">参数名</param>
        /// <param name="value">参数值，null 为空值</param>
        /// <returns></returns>
        public static string AddQueryParam(this string url, string name, object value)
        {
            string separator;
            // Picks the joiner: no '?' adds "?", a url already ending in "?" or "&" gets none,
            // otherwise "&". For example, "a?x=1" becomes "a?x=1&id=5".
            if (url.IndexOf('?') < 0)
            {
                separator = "?";
            }
            else if (url.EndsWith("?") || url.EndsWith("&"))
            {
                separator = string.Empty;
            }
            else
            {
                separator = "&";
            }
            // Only the name and value are escaped with Uri.EscapeDataString; url is appended as
            // given.
            return url + separator + Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value?.ToString() ?? string.Empty);
        }

        /// <summary>
        /// 去掉所有空白字符，见 StringUtils.ClearSpaceAndMore
        /// </summary>
        public static string ClearSpaceAndMore(this string source)
        {
            return StringUtils.ClearSpaceAndMore(source);
        }

        /// <summary>
        /// 为 null 或空串时换成 becomeValue，见 StringUtils.IfNullOrEmptyThenBecome
        /// </summary>
        public static string IfNullOrEmptyThenBecome(this string source, string becomeValue)
        {
            return StringUtils.IfNullOrEmptyThenBecome(source, becomeValue);
        }

        /// <summary>
        /// 是否为 null、空串或只有空白字符
        /// </summary>
        public static bool IsNullOrWhiteSpace(this string source)
        {
            // As an extension on string it can be called on a null reference, which returns true.
            return string.IsNullOrWhiteSpace(source);
        }
    }
}
