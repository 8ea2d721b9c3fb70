/*
 * Turns the cell texts of one summary sheet into an ordered list of extracted items for
 * evaluation, using a rule set chosen by the numeric sheet id. ExtractEvaluationData normalizes
 * and filters the cells. It then keeps only cells containing listed phrases, drops cells
 * containing excluded phrases, splits number pairs written with "*" or "×", or keeps everything.
 * Every phrase test goes through ContainsPhrase, so matching is a case-insensitive substring test
 * on normalized text. The helpers append to one shared result list in call order, and that order
 * is the output order.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GarroRa.Utils
{
    public class SummaryUtils
    {
        /// <summary>
        /// Matches two numbers, each an integer or decimal, joined by "*" with optional spaces; for
        /// example "2.5 * 4" gives groups "2.5" and "4".
        /// </summary>
        private static readonly Regex AsteriskRegex = new Regex(@"(\d+(?:\.\d+)?)\s*\*\s*(\d+(?:\.\d+)?)", RegexOptions.Compiled);
        /// <summary>
        /// Same pattern with the multiplication sign "×" as the separator.
        /// </summary>
        private static readonly Regex TimesRegex = new Regex(@"(\d+(?:\.\d+)?)\s*×\s*(\d+(?:\.\d+)?)", RegexOptions.Compiled);

        public class ExtractItem
        {
            public string Text { get; set; }
            /// <summary>
            /// Defaults to 1; only the class cells of sheet 67 and the 密实 cells of sheet 228 are
            /// given 3.
            /// </summary>
            public int OccupyCells { get; set; } = 1;
        }

        /// <summary>
        /// Picks evaluation texts from one summary sheet's cells, with rules chosen by sheet id;
        /// blank cells and "/" are dropped first.
        /// </summary>
        public static List<ExtractItem> ExtractEvaluationData(int sheetId, IEnumerable<string> cells)
        {
            var result = new List<ExtractItem>();
            // A null sequence yields an empty list, not null.
            if (cells == null) return result;

            var items = new List<string>();
            foreach (var c in cells)
            {
                var val = Normalize(c);
                // Filtering happens after normalizing, so a cell of only spaces or only curly
                // quotes is dropped too.
                if (string.IsNullOrEmpty(val) || val == "/") continue;
                items.Add(val);
            }

            // Sheets 67 and 228 add their class cells first; the AddAll in the switch then adds only
            // the cells left.
            if (sheetId == 67)
            {
                AddIfContains(result, items, "I类", 3);
                AddIfContains(result, items, "Ⅱ类", 3);
                items = Exclude(items, new[] { "I类", "Ⅱ类" });
            }
            if (sheetId == 228)
            {
                AddIfContains(result, items, "密实", 3);
                items = Exclude(items, new[] { "密实" });
            }
            // Where a case calls AddIfContains several times, a cell matching more than one phrase
            // is added more than once, for example "见三维检测报告" also contains "三维检测报告".
            switch (sheetId)
            {
                // Cases that only call AddIfContains keep nothing else, so a cell containing none
                // of their phrases is dropped.
                case 182:
                    AddIfContains(result, items, "无空洞、无杂物", 1);
                    AddIfContains(result, items, "符合设计要求", 1);
                    break;
                case 391:
                    // Excluding first means a cell such as "符合要求，详见记录表" is removed before the
                    // phrase test and never appears.
                    items = Exclude(items, new[] { "详见施工记录", "详见记录表" });
                    AddIfContains(result, items, "符合要求", 1);
                    break;
                case 301:
                    items = Exclude(items, new[] { "见测表11", "详见附件" });
                    AddAll(result, items);
                    break;
                case 356:
                    AddIfContains(result, items, "符合要求", 1);
                    // Output is grouped by phrase, not by cell order: all "符合要求" cells come first,
                    // then the report cells.
                    AddIfContains(result, items, "见三维检测报告", 1);
                    AddIfContains(result, items, "三维检测报告", 1);
                    break;
                case 360:
                    AddIfContains(result, items, "符合要求", 1);
                    // "无" matches any cell containing that character anywhere, such as "无空洞".
                    AddIfContains(result, items, "无", 1);
                    break;
                case 335:
                case 337:
                case 366:
                case 368:
                    AddIfContains(result, items, "符合要求", 1);
                    break;
                case 352:
                    AddIfContains(result, items, "检验合格，符合设计要求", 1);
                    break;
                case 6:
                    items = Exclude(items, new[] { "见附表104" });
                    AddAll(result, items);
                    break;
                case 55:
                case 330:
                    // The two numbers of "3*4" become separate items "3" and "4", followed by the
                    // cells that do not match.
                    ExtractNumbersByAsterisk(result, items);
                    // A cell with a match anywhere is removed whole, so "长3*4m" yields only "3"
                    // and "4" and its other text is not kept.
                    AddAll(result, FilterOutMatched(items, AsteriskRegex));
                    break;
                case 216:
                    // "3×4" becomes a single item "3, 4".
                    ExtractNumbersByTimes(result, items);
                    AddAll(result, FilterOutMatched(items, TimesRegex));
                    break;
                case 67:
                case 72:
                case 354:
                case 386:
                    AddAll(result, items);
                    break;
                case 180:
                case 181:
                    AddAll(result, items);
                    break;
                // Sheets with no rule keep every remaining cell in input order, each occupying one
                // cell.
                default:
                    AddAll(result, items);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Scans the cells in order and appends each one that contains the phrase; the items list
        /// itself is not changed.
        /// </summary>
        private static void AddIfContains(List<ExtractItem> result, List<string> items, string phrase, int occupyCells = 1)
        {
            foreach (var item in items)
            {
                if (ContainsPhrase(item, phrase))
                {
                    result.Add(new ExtractItem { Text = item, OccupyCells = occupyCells });
                }
            }
        }

        private static void AddAll(List<ExtractItem> result, List<string> items)
        {
            foreach (var item in items)
            {
                result.Add(new ExtractItem { Text = item });
            }
        }

        /// <summary>
        /// Returns a new list of the cells that contain none of the excluded phrases; because this
        /// is a substring test, excluding "见测表11" also drops "见测表112".
        /// </summary>
        private static List<string> Exclude(List<string> items, IEnumerable<string> excludes)
        {
            var list = new List<string>();
            foreach (var item in items)
            {
                bool hit = false;
                foreach (var ex in excludes)
                {
                    if (ContainsPhrase(item, ex))
                    {
                        hit = true;
                        break;
                    }
                }
                if (!hit) list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Trims and removes Chinese curly quotes; null becomes empty.
        /// </summary>
        private static string Normalize(string s)
        {
            if (s == null) return string.Empty;
            var t = s.Trim();
            t = t.Replace("“", string.Empty).Replace("”", string.Empty);
            return t;
        }

        /// <summary>
        /// Case-insensitive substring test after normalizing; an empty source or phrase never
        /// matches.
        /// </summary>
        private static bool ContainsPhrase(string source, string phrase)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(phrase)) return false;
            // Lowercasing both sides makes Latin letters compare without regard to case, so "I类"
            // also matches "i类".
            var s = Normalize(source).ToLowerInvariant();
            var p = Normalize(phrase).ToLowerInvariant();
            return s.Contains(p);
        }

        private static void ExtractNumbersByAsterisk(List<ExtractItem> result, List<string> items)
        {
            foreach (var s in items)
            {
                // Only the first match in each cell is used.
                var m = AsteriskRegex.Match(s);
                if (m.Success)
                {
                    var a = m.Groups[1].Value;
                    var b = m.Groups[2].Value;
                    result.Add(new ExtractItem { Text = a });
                    result.Add(new ExtractItem { Text = b });
                }
            }
        }

        private static void ExtractNumbersByTimes(List<ExtractItem> result, List<string> items)
        {
            foreach (var s in items)
            {
                // As in the asterisk version, only the first "×" pair in a cell is taken.
                var m = TimesRegex.Match(s);
                if (m.Success)
                {
                    var a = m.Groups[1].Value;
                    var b = m.Groups[2].Value;
                    result.Add(new ExtractItem { Text = a + ", " + b });
                }
            }
        }

        private static List<string> FilterOutMatched(List<string> items, Regex pattern)
        {
            var list = new List<string>();
            foreach (var s in items)
            {
                // IsMatch searches the whole cell, the same test the extract methods apply, so
                // each cell is either split into numbers or kept as text, never both.
                if (!pattern.IsMatch(s)) list.Add(s);
            }
            return list;
        }
    }
}
