/*
 * Turns a template into filled-in text by reading values out of an AxCell workbook. Build first
 * groups the workbook's link models by note. It then expands each [[[...]]] loop block through
 * BuildBlock into one line per row of an area. Last, it replaces every ###...### marker with a
 * preset value, cell text, checkbox flag, image data or date part. Preset values live in the
 * static _profiles map, which SetValue fills and Reset empties, so they must be set before Build
 * and stay shared across calls until Reset. The private helpers turn marker syntax into positions
 * and areas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Models;
using SyroRex.Utils;
using BraroRia.Links;

namespace BraroRia.Utils
{
    public class TemplateUtils
    {
        /// <summary>
        /// Preset values for SpecialFixed markers, keyed by marker name; the map is static, so
        /// every Build call in the process sees the same entries.
        /// </summary>
        private static Dictionary<string, string> _profiles = new Dictionary<string, string>();

        /// <summary>
        /// A letter's index in this list plus one gives its column number, so 'A' is 1 and 'Z' is
        /// 26.
        /// </summary>
        private static readonly List<char> _columnChars = new List<char>()
        {
            'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'
        };

        /// <summary>
        /// 特殊固定替换项目
        /// </summary>
        public class SpecialFixed
        {
            /// <summary>
            /// Include compares a trimmed marker against these fourteen names; only matching
            /// markers are read from _profiles instead of the workbook.
            /// </summary>
            public const string BGID = "BGID";
            public const string BGMC = "BGMC";
            public const string GCMC = "GCMC";
            public const string DWGCID = "DWGCID";
            public const string DWGCMC = "DWGCMC";
            public const string SGXKZH = "SGXKZH";
            public const string GCBM = "GCBM";
            public const string DWGCBM = "DWGCBM";
            public const string SGDW = "SGDW";
            public const string JLDW = "JLDW";
            public const string JSDW = "JSDW";
            public const string KCDW = "KCDW";
            public const string SJDW = "SJDW";
            public const string ZLSXH = "ZLSXH";

            /// <summary>
            /// 是否包含特殊项目
            /// </summary>
            public static bool Include(string s)
            {
                // Only surrounding whitespace is ignored; the comparison is otherwise exact and
                // case-sensitive, so "bgid" does not match.
                s = s.Trim();
                if (s == BGID || s == BGMC || s == GCMC || s == DWGCID || s == DWGCMC || s == SGXKZH || s == GCBM 
                    || s == DWGCBM || s == SGDW || s == JLDW || s == JSDW || s == KCDW || s == SJDW || s == ZLSXH)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 单元格图片
        /// </summary>
        private class CellImage
        {
            /// <summary>
            /// Either "bmp", "jpg" or "gif" with Base64 file bytes in ImageData, or a label with
            /// empty ImageData when no image could be read.
            /// </summary>
            public string ImageFormat { get; set; }

            public string ImageData { get; set; }
        }

        #region 辅助处理

        /// <summary>
        /// 将列字母转换为列号
        /// </summary>
        private static int GetColumn(string columnName)
        {
            // Reads the letters as a base-26 number in which A is 1, not 0; for example "AB" gives
            // 1 * 26 + 2 = 28, and an empty name gives 0.
            int col = 0;
            string cname = columnName.ToUpper();
            foreach (var item in cname.ToCharArray())
            {
                col = col * 26 + _columnChars.IndexOf(item) + 1;
            }
            return col;
        }

        /// <summary>
        /// 解析字母行号，如A5
        /// </summary>
        /// <param name="colRow">如A5</param>
        private static XTuple<int, int> GetColRow(string colRow)
        {
            int row = 0;
            int col = 0;
            string ch = string.Empty;
            string colName = string.Empty;
            string rowName = string.Empty;

            int temp = 0;
            // Characters are sorted by kind rather than by position: digits build the row and
            // everything else builds the column, so "B12" gives (2, 12).
            foreach (char item in colRow.ToCharArray())
            {
                ch = item.ToString();
                if (int.TryParse(ch, out temp))
                {
                    rowName += ch;
                }
                else
                {
                    colName += ch;
                }
            }
            col = GetColumn(colName);
            // A missing or unparseable row leaves row at 0.
            int.TryParse(rowName, out row);
            return new XTuple<int, int>(col, row);
        }

        /// <summary>
        /// 是否为地址变量
        /// </summary>
        private static bool IsAddressVar(string s)
        {
            // The checkbox and image prefixes are stripped first, so "!&A5" and "*&A5" also count
            // as addresses.
            s = s.Replace("!", "").Replace("！", "").Replace("*", "").Trim();
            if (s.StartsWith("&"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否为单元格变量
        /// </summary>
        private static bool IsCellVar(string s)
        {
            // After all marker symbols are stripped, a trailing "[]" marks a named cell variable,
            // which CellUtils resolves.
            s = RemoveSpecialPlaceholder(s);
            if (s.EndsWith("[]"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否为复选框标记，***!***模式
        /// </summary>
        private static bool IsCheckbox(string s)
        {
            // Full-width "！" is accepted the same as "!".
            s = s.Replace("！", "!").Trim();
            if (s.StartsWith("!"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否为日期格式化，***:Y***模式
        /// </summary>
        private static bool IsDateFormating(string s)
        {
            // Accepts half- and full-width colons. Only the final suffix is checked here, while
            // Build picks Y, M or D by searching the whole marker.
            s = s.Replace("：", ":").Trim();
            if (s.EndsWith(":Y") || s.EndsWith(":M") || s.EndsWith(":D"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否为图片，*+地址/名称表达式
        /// </summary>
        private static bool IsImage(string s)
        {
            // Build tests this only after IsCheckbox, so a marker that starts with "!" is treated
            // as a checkbox even if it also has "*".
            s = s.Trim();
            if (s.StartsWith("*"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否为循环块自动序号，INDEX，INDEX:001
        /// </summary>
        private static bool IsBlockIndex(string s)
        {
            // Matches any marker beginning with "INDEX", including forms such as "INDEX:000" that
            // carry a number format after the colon.
            s = s.Trim();
            if (s.StartsWith("INDEX"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 清除特殊占位符
        /// </summary>
        private static string RemoveSpecialPlaceholder(string s)
        {
            // Removes every marker symbol wherever it appears, not only at the ends, leaving the
            // bare name or address used for lookup and as the image cache key. Stripping ":F" lets
            // an image marker and its format marker share one key.
            return s.Replace("!", "").Replace("！", "").Replace("*", "").Replace(":F", "").Replace("：F", "").Replace("&", "")
                .Replace(":Y", "").Replace(":M", "").Replace(":D", "")
                .Replace("：Y", "").Replace("：M", "").Replace("：D", "")
                .Trim();
        }

        /// <summary>
        /// 通过地址表达式获取位置
        /// </summary>
        private static CellPosition GetPositionByAddressVar(string addressVar)
        {
            addressVar = RemoveSpecialPlaceholder(addressVar);
            // Splits "address,sheet" on half- or full-width commas; for example "&C7,2" gives
            // column 3, row 7, sheet 2. The sheet is 0 when there is no sheet part or it does not
            // parse.
            var arr = addressVar.Split(new string[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length >= 1)
            {
                int col = 0, row = 0, sheet = 0;
                var cr = GetColRow(arr[0]);
                col = cr.Item1;
                row = cr.Item2;
                if (arr.Length >= 2)
                {
                    int.TryParse(arr[1], out sheet);
                }
                return new CellPosition { Col = col, Row = row, Sheet = sheet };
            }
            // Reached when nothing but commas is left after the marker symbols are stripped.
            return null;
        }

        /// <summary>
        /// 通过关联变量获取位置
        /// </summary>
        private static CellPosition GetPositionByLinkVar(string linkVar, Dictionary<string, List<CellPosition>> linkPositions)
        {
            // The part before the comma is a link note name, grouped as in Build; an optional
            // second part selects a row.
            linkVar = RemoveSpecialPlaceholder(linkVar);
            var arr = linkVar.Split(new string[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length >= 1)
            {
                string linkName = arr[0];
                // An unknown note or an empty list falls through to null, and Build then leaves
                // the marker in place.
                if (linkPositions.ContainsKey(linkName) && linkPositions[linkName].Count > 0)
                {
                    if (arr.Length >= 2)
                    {
                        int rowFlag = 0;
                        // With a row part, the first position whose Row equals it is returned, so
                        // "Name,5" finds the link at row 5. An unparseable row is treated as 0,
                        // and no match falls through to null.
                        int.TryParse(arr[1], out rowFlag);
                        foreach (var item in linkPositions[linkName])
                        {
                            if (item.Row == rowFlag)
                            {
                                return item;
                            }
                        }
                    }
                    else
                    {
                        // Without a row part, the first link recorded for that note is used, in
                        // the order LinkUtils returned the links.
                        return linkPositions[linkName][0];
                    }
                }
            }
            else
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// 通过单元格变量获取位置
        /// </summary>
        private static CellPosition GetPositionByCellVar(AxCell cell, string cellVarName)
        {
            // Marker symbols are stripped so that the variable name, with its "[]" suffix kept, is
            // what CellUtils looks up.
            cellVarName = RemoveSpecialPlaceholder(cellVarName);
            return CellUtils.GetCellPositionByCellVar(cell, cellVarName);
        }

        /// <summary>
        /// 通过地址表达式获取区域
        /// </summary>
        private static CellArea GetAreaByAddressVar(string addressVar)
        {
            // Only "&" is removed here, because the colon separates the two corners of the range.
            addressVar = addressVar.Replace("&", "");
            // For example "&B2:D9" gives a start of (2, 2) and an end of (4, 9); a single address
            // such as "&B2" gives a one-cell area.
            var arr = addressVar.Split(new string[] { ":", "：" }, System.StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length >= 1)
            {
                int startCol = 0, startRow = 0, endCol = 0, endRow = 0;
                var cr = GetColRow(arr[0]);
                endCol = startCol = cr.Item1;
                endRow = startRow = cr.Item2;
                if (arr.Length >= 2)
                {
                    var cr2 = GetColRow(arr[1]);
                    endCol = cr2.Item1;
                    endRow = cr2.Item2;
                }
                // Sheet is set to 0 here; BuildBlock supplies the sheet on each pass instead of
                // using this value.
                return new CellArea { StartCol = startCol, StartRow = startRow, EndCol = endCol, EndRow = endRow, Sheet = 0 };
            }
            return null;
        }

        /// <summary>
        /// 通过区域变量获取区域
        /// </summary>
        private static CellArea GetAreaByAreaVar(AxCell cell, string areaVarName)
        {
            return CellUtils.GetAreaVarArea(cell, areaVarName);
        }

        /// <summary>
        /// 获取图片
        /// </summary>
        private static CellImage GetCellImage(AxCell cell, CellPosition position)
        {
            CellImage image = new CellImage();
            // A negative index means the cell holds no image.
            int index = cell.GetCellImageIndex(position.Col, position.Row, position.Sheet);
            if (index >= 0)
            {
                // The image is saved to fixed file names in the temp folder, trying bmp, then jpg,
                // then gif. The first save that succeeds and leaves a file is read back and
                // Base64-encoded. These files are overwritten on each call and are not deleted
                // here.
                string bmpPath = IOUtils.PathCombine(Path.GetTempPath(), "output.bmp");
                if (cell.SaveImageFile(index, bmpPath) && File.Exists(bmpPath))
                {
                    image.ImageFormat = "bmp";
                    image.ImageData = Convert.ToBase64String(File.ReadAllBytes(bmpPath));
                    return image;
                }
                string jpgPath = IOUtils.PathCombine(Path.GetTempPath(), "output.jpg");
                if (cell.SaveImageFile(index, jpgPath) && File.Exists(jpgPath))
                {
                    image.ImageFormat = "jpg";
                    image.ImageData = Convert.ToBase64String(File.ReadAllBytes(jpgPath));
                    return image;
                }
                string gifPath = IOUtils.PathCombine(Path.GetTempPath(), "output.gif");
                if (cell.SaveImageFile(index, gifPath) && File.Exists(gifPath))
                {
                    image.ImageFormat = "gif";
                    image.ImageData = Convert.ToBase64String(File.ReadAllBytes(gifPath));
                    return image;
                }

                // None of the three formats could be saved, so a label takes the place of a format
                // name and the data is empty.
                image.ImageFormat = "未知格式";
                image.ImageData = "";
            }
            else
            {
                image.ImageFormat = "没有图片";
                image.ImageData = "";
            }
            return image;
        }

        #endregion

        #region 复杂结构块处理

        /// <summary>
        /// 标准化循环区域块模版，(去头尾换行符), **bu.jl**, ***子部位循环块***
        /// </summary>
        private static string BuildBlock(AxCell cell, string template)
        {
            // Leading line breaks and trailing whitespace are removed so each generated copy is
            // one block; the copies are later joined with newlines.
            template = template.TrimStart('\r', '\n').TrimEnd();
            string newContent = template;
            Dictionary<string, CellArea> profiles = new Dictionary<string, CellArea>();
            CellArea cellArea = null;
            int index = 0;
            // The first pass resolves each distinct ###...### marker to an area once. INDEX
            // markers get no area; other markers use an address expression starting with "&" or a
            // named area variable.
            foreach (Match match in Regex.Matches(template, @"###(.*?)###"))
            {
                if (match.Success)
                {
                    string p = match.Groups[1].Value;
                    CellArea area = null;
                    if (!IsBlockIndex(p))
                    {
                        index++;
                        if (IsAddressVar(p))
                        {
                            area = GetAreaByAddressVar(p);
                        }
                        else
                        {
                            area = GetAreaByAreaVar(cell, p);
                        }
                    }
                    // Only the area of the first non-INDEX marker decides which rows are iterated;
                    // the other markers contribute only their start column.
                    if (index == 1 && !IsBlockIndex(p))
                    {
                        cellArea = area;
                    }
                    // A repeated marker keeps the area from its first occurrence.
                    if (!profiles.ContainsKey(p))
                    {
                        profiles.Add(p, area);
                    }
                }           
            }
            // The counter is reused: it now numbers output copies and keeps counting across sheets
            // instead of restarting at 1.
            index = 0;
            var positions = CellUtils.GetCellPositions(cell, cellArea);
            // Every sheet in the workbook is visited with the same row positions taken from the
            // first area; with 3 sheets and 4 rows, 12 copies are produced and INDEX runs from 1
            // to 12.
            int sheets = cell.GetTotalSheets();  // 支持多个Sheet循环
            StringBuilder sb = new StringBuilder();
            for (int sheet = 0; sheet < sheets; sheet++)
            {
                foreach (var pos in positions)
                {
                    index++;
                    // Each copy starts from the unfilled template so replacements from the
                    // previous row don't carry over.
                    newContent = template;
                    foreach (var key in profiles.Keys)
                    {
                        if (IsBlockIndex(key))
                        {
                            string[] arr = key.Split(new string[] { ":", "：" }, System.StringSplitOptions.RemoveEmptyEntries);
                            if (arr.Length >= 2)
                            {
                                // The text after the colon is used as a .NET numeric format
                                // string, so "INDEX:000" on the seventh copy gives "007".
                                newContent = newContent.Replace($"###{key}###", index.ToString(arr[1]));
                            }
                            else if (arr.Length >= 1)
                            {
                                newContent = newContent.Replace($"###{key}###", index.ToString());
                            }
                        }
                        else
                        {
                            CellPosition p = null;
                            if (profiles[key] != null)
                            {
                                // The column comes from the marker's area and the row and sheet
                                // from the current pass; the position is passed through
                                // GetMergeRangePostion before its text is read.
                                p = CellUtils.GetMergeRangePostion(cell, new CellPosition() { Col = profiles[key].StartCol, Row = pos.Row, Sheet = sheet });
                            }
                            // Cell text is trimmed and XML-escaped, with "&" first so the entities
                            // added after it are not escaped twice.
                            newContent = newContent.Replace($"###{key}###", CellUtils.GetCellString(cell, p).Trim().Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("'", "&apos;").Replace("\"", "&quot;"));
                        }
                    }
                    sb.AppendLine(newContent);
                }               
            }
            // The final Trim drops the line break that AppendLine adds after the last copy; with
            // no positions the result is an empty string.
            newContent = sb.ToString().Trim();
            return newContent;
        }

        private static string BuildMagicXiang(AxCell cell)
        {
            string newContent = "";
            return BuildBlock(cell, newContent);
        }

        #endregion

        #region 外部调用方法

        /// <summary>
        /// 设置头部划沿标签值
        /// </summary>
        public static void SetValue(string key, string value)
        {
            // Adds the key or overwrites it, so the last call for a key wins. Keys are stored as
            // given, while Build looks them up by trimmed marker name.
            if (_profiles.ContainsKey(key))
            {
                _profiles[key] = value;
            }
            else
            {
                _profiles.Add(key, value);
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public static void Reset()
        {
            // Without this, values from one template run stay visible to the next Build.
            _profiles.Clear();
        }

        /// <summary>
        /// 编译标准模版，生成真正中间表数据
        /// </summary>
        /// <param name="template">标准化模版</param>
        public static string Build(AxCell cell, string template)
        {
            // A per-call cache, so an image marker and its ":F" format marker read the image from
            // the workbook only once.
            Dictionary<string, CellImage> celllImages = new Dictionary<string, CellImage>();
            string newContent = template;

            Dictionary<string, List<CellPosition>> linkPositions = new Dictionary<string, List<CellPosition>>();
            // Links are grouped by note in the order returned; links without a note can't be
            // referenced by name and are skipped.
            var links = LinkUtils.GetCellLinkModels(cell);
            foreach (var item in links)
            {
                if (!string.IsNullOrEmpty(item.Note))
                {
                    if (!linkPositions.ContainsKey(item.Note))
                    {
                        linkPositions.Add(item.Note, new List<CellPosition>());
                    }
                    linkPositions[item.Note].Add(new CellPosition { Col = item.Col, Row = item.Row, Sheet = item.Sheet });
                }
            }

            #region 先处理循环区域

            // Loop blocks are expanded before ordinary markers so that markers inside a block are
            // filled per row by BuildBlock rather than once here. Singleline lets a block span
            // several lines, and the non-greedy match ends at the first "]]]".
            foreach (Match match in Regex.Matches(template, @"\[\[\[(.*?)]]]", RegexOptions.Singleline))
            {
                if (match.Success)
                {
                    string block = match.Groups[1].Value;
                    string blockTemplate = string.Empty;
                    // The four fixed block names produce no output: the block is removed and
                    // nothing takes its place.
                    switch (block)
                    {
                        case "部":
                        case "子":
                        case "项":
                        case "检":
                            break;
                        default:
                            blockTemplate = BuildBlock(cell, block);
                            break;
                    }
                    // Each pass replaces the leftmost block still in template. That is the block
                    // this match found, because matches are visited in order and the earlier ones
                    // are already gone.
                    int start = template.IndexOf("[[[");
                    int end = template.IndexOf("]]]") + 3;
                    template = template.Substring(0, start) + blockTemplate + template.Substring(end);
                }
            }

            #endregion

            #region 普通标记处理

            // Markers are found in the expanded template and replaced in newContent. Replace swaps
            // every occurrence, so a marker used twice is filled on its first match and its later
            // matches change nothing.
            newContent = template;
            foreach (Match match in Regex.Matches(template, @"###(.*?)###"))
            {
                if (match.Success)
                {
                    string p = match.Groups[1].Value;
                    if (SpecialFixed.Include(p))
                    {
                        string key = p.Trim();
                        // Preset values are looked up by trimmed marker name; an unset key becomes
                        // an empty string, and set values are XML-escaped like cell text.
                        newContent = newContent.Replace($"###{p}###", _profiles.ContainsKey(key) ? _profiles[key]?.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("'", "&apos;").Replace("\"", "&quot;") : "");
                    }
                    else
                    {
                        CellPosition position = null;
                        // Positions are looked up in this order: address expressions first, then
                        // "[]" cell variables, and anything else as a link note name.
                        if (IsAddressVar(p))
                        {
                            position = GetPositionByAddressVar(p);
                        }
                        else if (IsCellVar(p))
                        {
                            position = GetPositionByCellVar(cell, p);
                        }
                        else
                        {
                            position = GetPositionByLinkVar(p, linkPositions);
                        }
                        // When no position is found, the marker stays in the output unchanged.
                        if (position != null)
                        {
                            // This test comes before the image and date tests, so the first
                            // matching marker kind decides the output.
                            if (IsCheckbox(p))
                            {
                                newContent = newContent.Replace($"###{p}###", CellUtils.GetCheckStatus(cell, position) ? "1" : "0");
                            }
                            else if (IsImage(p))
                            {
                                // The cache key is the marker without its symbols, so "*Photo" and
                                // "*Photo:F" share one entry.
                                string key = RemoveSpecialPlaceholder(p);
                                CellImage image = null;
                                if (celllImages.ContainsKey(key))
                                {
                                    image = celllImages[key];
                                }
                                else
                                {
                                    image = GetCellImage(cell, position);
                                    celllImages.Add(key, image);
                                }
                                string content = image.ImageData;
                                // A ":F" marker gets the format name, such as "bmp", instead of
                                // the Base64 data.
                                if (p.IndexOf(":F") >= 0 || p.IndexOf("：F") >= 0)
                                {
                                    content = image.ImageFormat;
                                }
                                newContent = newContent.Replace($"###{p}###", content);
                            }
                            else if (IsDateFormating(p))
                            {
                                string content = CellUtils.GetCellString(cell, position);
                                // The cell text is split on the 年, 月 and 日 characters, so "A年B月C日"
                                // gives A, B and C and ":M" picks B. If there are too few parts,
                                // the whole cell text is kept.
                                string[] arr = content.Split(new string[] { "年", "月", "日" }, System.StringSplitOptions.RemoveEmptyEntries);
                                // Y is tested before M and D, so a marker that contains more than
                                // one of these takes the first in that order.
                                if ((p.IndexOf(":Y") >= 0 || p.IndexOf("：Y") >= 0) && arr.Length >= 1)
                                {
                                    content = arr[0].Trim();
                                }
                                else if ((p.IndexOf(":M") >= 0 || p.IndexOf("：M") >= 0) && arr.Length >= 2)
                                {
                                    content = arr[1].Trim();
                                }
                                else if ((p.IndexOf(":D") >= 0 || p.IndexOf("：D") >= 0) && arr.Length >= 3)
                                {
                                    content = arr[2].Trim();
                                }
                                newContent = newContent.Replace($"###{p}###", content);
                            }
                            else
                            {
                                // Unlike in the date branch, plain cell text is trimmed before it
                                // is inserted.
                                string content = CellUtils.GetCellString(cell, position).Trim();
                                if (!string.IsNullOrEmpty(content))
                                {
                                    // Plain cell text is XML-escaped, as loop block values and preset
                                    // fields are. "&" is escaped first so the entities added after it
                                    // are not escaped twice. Checkbox, image and date output is
                                    // inserted without escaping.
                                    content = content.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("'", "&apos;").Replace("\"", "&quot;");
                                }
                                newContent = newContent.Replace($"###{p}###", content);
                            }
                        }
                    }
                }
            }

            #endregion

            return newContent;
        }
        #endregion
    }
}
