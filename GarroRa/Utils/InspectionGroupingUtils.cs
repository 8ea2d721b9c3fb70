/*
 * Turns the rows SteelInspectionReader.Read returns for an inspection sheet into groups that
 * record the cell spans of each check item, with group keys compared without regard to case.
 * GroupByCols walks each selected row's result cells left to right and closes every span at the
 * column before the next. GroupByRows walks the rows below a start row, merges consecutive rows
 * that share an item number, and attaches deviation text collected per number. GroupByTwo gathers
 * per-cell spans for rows inside a row range. The TryParse helpers take the first number from cell
 * text after NormalizeNumericText converts full-width digits and signs and strips units and
 * spaces.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static GarroRa.Utils.InspectionGroupingUtils;

namespace GarroRa.Utils
{
    public static class InspectionGroupingUtils
    {
        #region 表格

        /// <summary>
        /// 定线工序检查表格处理
        /// 列处理
        /// </summary>
        /// <param name="cell">xcell</param>
        /// <param name="sheet">sheet</param>
        /// <param name="checkItems">检查项目</param>
        public static Dictionary<string, Group> GroupByCols(AxCell cell, int sheet, List<string> checkItems, string searchtitle = "检验结果")
        {
            // Rows are kept only when their raw CheckItem is in checkItems. That match is exact
            // and case-sensitive and happens before trimming, while the group dictionary itself
            // ignores case.
            var rows = SteelInspectionReader.Read(cell, sheet);
            var groups = new Dictionary<string, Group>(StringComparer.OrdinalIgnoreCase);
            foreach (var row in rows.FindAll(x => checkItems.Contains(x.CheckItem)))
            {
                // The trimmed item text is the group key, so rows with the same item share one
                // group, and a later cell with the same text replaces an earlier one in Results.
                var key = (row.CheckItem ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }
                if (!groups.TryGetValue(key, out Group group))
                {
                    group = new Group { CheckItem = key };
                    groups[key] = group;
                }
                // Result columns are walked in ascending order so that each span can be closed at
                // the column just before the next result.
                var orderedCols = new List<int>(row.Results.Keys);
                orderedCols.Sort();
                ProjectValueModel prev = null;
                string title = "";
                string deviation = "";
                //最大列索引
                int maxcol = 0;
                // maxcol tracks the largest column key seen, including keys whose text is empty
                // and skipped below.
                foreach (var c in orderedCols)
                {
                    if (c > maxcol)
                    {
                        maxcol = c;
                    }
                    var textname = row.Results[c] ?? string.Empty;
                    if (string.IsNullOrEmpty(textname))
                    {
                        continue;
                    }
                    // Sheet column mapping: with ResultStartCol 5, key 1 maps to column 5 and key
                    // 3 maps to column 7; without a positive start column, key 1 maps to column 3.
                    var pxcol = row.ResultStartCol > 0
                        ? row.ResultStartCol + c - 1
                        : c + 2;

                    // A null ItemIndex puts the model on row 0.
                    var pxrow = row.ItemIndex ?? 0;

                    var model = new ProjectValueModel
                    {
                        sheet = sheet,
                        row = pxrow,
                        col = pxcol,
                        startrow = pxrow,
                        startcol = pxcol
                    };
                    //赋值最后一个项的结束列索引
                    if (prev != null)
                    {
                        // This closes the previous span: results at columns 5 and 7 give the first
                        // span 5..6.
                        prev.endcol = model.startcol - 1;
                    }
                   
                    // Results is keyed by the cell text, so two cells with identical text keep
                    // only the later span.
                    group.Results[textname] = model;
                    prev = model;
                    // After the loop, title holds the last non-empty result text with its spaces
                    // removed. It decides below how wide the last span is.
                    title = textname.Replace(" ", "");
                    deviation = textname;
                }
                // The last result has no following cell to close its span, so its end column is
                // decided here.
                if(prev!=null&&prev.endcol == 0)//最后一项目是检验结果 赋最后一列，否则直接指定当前列
                {

                    // When the last text, spaces removed, occurs inside searchtitle, the span is
                    // widened to its merge range. Otherwise the span covers its own column only.
                    if (searchtitle.Contains(title))
                    {
                       
                        int startcol = 0, startrow = 0, endcol = 0, endrow = 0;
                        // GetMergeRange is given the column first and then the row, and it fills
                        // the bounds by reference. This code treats an end column of 0 as no merge
                        // found.
                        cell.GetMergeRange(prev.col, prev.row, ref startcol, ref startrow, ref endcol, ref endrow);

                        if (endcol > 0)
                        {
                            prev.endcol = endcol;
                        }
                        else
                        {
                            // The fallback end is two past the largest result key, which is where
                            // that key would land under the c + 2 mapping; for example, maxcol 6
                            // gives column 8.
                            prev.endcol = maxcol + 2;
                        }
                    }
                    else
                    {
                        prev.endcol = prev.startcol;
                    }
                }
              
            }
            return groups;
        }

        /// <summary>
        /// 定线工序检查表格处理
        /// 行处理
        /// </summary>
        /// <param name="cell">xcell</param>
        /// <param name="sheet">sheet</param>
        /// <param name="startrow">开始行</param>
        public static Dictionary<string, Group> GroupByRows(AxCell cell, int sheet, int startrow)
        {
            // Only rows whose ItemIndex exceeds startrow are used, and a null ItemIndex fails that
            // test. DevIdnexDict maps each item number to title and deviation entries gathered as
            // rows are read, so a row can only see entries from rows already passed.
            var rows = SteelInspectionReader.Read(cell, sheet);
            var groups = new Dictionary<string, Group>(StringComparer.OrdinalIgnoreCase);
            ProjectValueModel prev = null;
            // Once isover is set, no new models are grouped. Rows after it still feed
            // DevIdnexDict, because that step runs before the isover check.
            bool isover = false;
            // type counts the rows already merged into the current item. It goes back to 0 when a
            // key gets its first entry in its group.
            int type = 0;

            Dictionary<int, List<ProjectTitleModel>> DevIdnexDict = new Dictionary<int, List<ProjectTitleModel>>();
            foreach (var row in rows)
            {
                if (row.ItemIndex > startrow)
                {
                    var key = (row.CheckItem ?? string.Empty).Trim();
                    // The item number is the first number in the check-item text, so "3" or "3、"
                    // gives 3. Text without digits gives 0, and so does a missing value.
                    double index = TryParseNumber(key) ?? 0;

                    // A positive number seen for the first time opens a list for that number. A
                    // repeated number, or a row with no number, falls to the else branch and is
                    // attached to the highest number opened so far.
                    if (!DevIdnexDict.ContainsKey(Convert.ToInt32(index)) && index > 0)
                    {
                        DevIdnexDict.Add(Convert.ToInt32(index), new List<ProjectTitleModel> { });
                        // Without spec text the number's list stays empty, so later deviation
                        // lookups for it find nothing unless an unnumbered row adds an entry.
                        if (!string.IsNullOrEmpty(row.SpecOrDeviation))
                        {
                            ProjectTitleModel m = new ProjectTitleModel();
                            // The title starts as the spec text with line breaks removed. It is
                            // then replaced by the first non-empty value that the Results
                            // enumeration yields.
                            m.Title = row.SpecOrDeviation.Replace("\r", "").Replace("\n", "");
                            foreach (var value in row.Results.Values)//先假设最右边一列为检验的标题
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    m.Title = value.Replace("\r", "").Replace("\n", "");
                                    break;
                                }
                            }
                            foreach (var value in row.Results.Values)//右侧列取有偏差相关字段的
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    // The deviation is the first non-empty value carrying ±, +, -,
                                    // ≤, ≥ or a full-width < or >. It stays null when no value
                                    // does.
                                    if (value.Contains("±") || value.Contains("+") || value.Contains("-") || value.Contains("≤") || value.Contains("≥") || value.Contains("＜") || value.Contains("＞"))
                                    {
                                        m.Deviation = value.Replace("\r", "").Replace("\n", "");
                                        break;
                                    }
                                }
                            }
                            DevIdnexDict[Convert.ToInt32(index)].Add(m);
                        }
                    }
                    else
                    {
                        // Rows with no result cells are skipped here, as is the row whose
                        // ItemIndex equals rows.Count - 1.
                        if (row.Results.Count > 0 && row.ItemIndex != rows.Count - 1)
                        {
                            //没有编号的东西，检验结果他的不算

                            ProjectTitleModel me1111 = new ProjectTitleModel();


                            foreach (var value in row.Results.Values)//先假设最右边一列为检验的标题
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    me1111.Title = value.Replace("\r", "").Replace("\n", "");
                                    break;
                                }
                            }
                            foreach (var value in row.Results.Values)//右侧列取有偏差相关字段的
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    if (value.Contains("±") || value.Contains("+") || value.Contains("-") || value.Contains("≤") || value.Contains("≥") || value.Contains("＜") || value.Contains("＞"))
                                    {
                                        me1111.Deviation = value.Replace("\r", "").Replace("\n", "");
                                        break;
                                    }
                                }
                            }
                            // A title that itself carries a deviation sign is cleared, so that row
                            // can only contribute its deviation.
                            if (me1111.Title != null && (me1111.Title.Contains("±") || me1111.Title.Contains("+") || me1111.Title.Contains("-") || me1111.Title.Contains("≤") || me1111.Title.Contains("≥") || me1111.Title.Contains("＜") || me1111.Title.Contains("＞")))
                            {
                                me1111.Title = "";
                            }

                            // maxD is the largest item number opened so far. When no number is
                            // open yet, the row contributes nothing.
                            int? maxD = null;
                            foreach (var arg in DevIdnexDict)
                            {
                                if (maxD == null || arg.Key > maxD.Value)
                                {
                                    maxD = arg.Key;
                                }
                            }
                            if (maxD != null)
                            {
                                // A real title adds a new entry. An empty title overwrites the
                                // deviation of the number's last entry when the row has a
                                // deviation. A row titled 偏差值 is ignored.
                                if (!string.IsNullOrEmpty(me1111.Title) && me1111.Title != "偏差值")
                                {
                                    DevIdnexDict[maxD.Value].Add(me1111);
                                }
                                else
                                {
                                    if (me1111.Title != "偏差值")
                                    {
                                        if (DevIdnexDict[maxD.Value].Count > 0)
                                        {
                                            var lastD = DevIdnexDict[maxD.Value][DevIdnexDict[maxD.Value].Count - 1];
                                            if (!string.IsNullOrEmpty(me1111.Deviation))
                                            {
                                                lastD.Deviation = me1111.Deviation;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Empty keys never make a group, and once isover is set no further row is
                    // grouped.
                    if (string.IsNullOrEmpty(key) || isover)
                    {
                        continue;
                    }
                    // The row that sets isover is still grouped itself. The test counts trimmed
                    // characters, so a key like 12 keeps grouping going, while any key of four or
                    // more characters ends it after this row.
                    if (key.Trim().Length > 3)//一般到这里都是最后一行了，前面项目有一个项目跳出了循环的                                       
                    {
                        isover = true;
                    }
                    if (!groups.TryGetValue(key, out Group group))
                    {
                        group = new Group { CheckItem = key };
                        groups[key] = group;
                    }

                    // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5
                    // becomes 2 and 3.5 becomes 4. The same conversion keys DevIdnexDict, so model
                    // numbers and dictionary keys agree.
                    var model = new ProjectValueModel
                    {
                        sheet = sheet,
                        number = Convert.ToInt32(index),//编号
                        row = row.ItemIndex ?? 0,//开始和结束行相关变量用于插入数据
                        col = 0,
                        type = type,
                        startrow = row.ItemIndex ?? 0,
                        startcol = 0
                    };
                    if (prev != null)
                    {
                        // The number local is incremented, not the stored model number. The
                        // deviation lookup below uses the stored model number.
                        if (type == 0 && prev.number != model.number)//如果检测数据有多行 , 检测项目偏差值只写第一行的
                        {
                            index++;
                        }
                        // Each new row closes the previous model at the row before it: models at
                        // rows 10 and then 12 give the earlier one endrow 11.
                        prev.endrow = model.startrow - 1;//赋值最后一个项的结束行索引
                    }
                    // A model just created has no deviation yet, so this branch runs for every
                    // model. It takes the first entry for the number whose deviation holds ±, + or
                    // -; ≤, ≥ and the full-width signs don't qualify here.
                    if (string.IsNullOrEmpty(model.deviation))//检验项目每一行如果没有额外加这个（偏差值）方法来取
                    {
                        DevIdnexDict.TryGetValue(model.number, out List<ProjectTitleModel> list);
                        if (list != null && list.Count > 0)
                        {
                            var me = list.Find(x => !string.IsNullOrEmpty(x.Deviation) && (x.Deviation.Contains("±") || x.Deviation.Contains("+") || x.Deviation.Contains("-")));
                            model.deviation = me?.Deviation;
                        }

                    }

                    //实测值有多条数据的情况增加操作，合并单元格
                    if (group.Results.ContainsKey(key))
                    {
                        // A key already in the group, with the same number as the previous model,
                        // is a continuation row. The group holds a key only after a model was
                        // stored and assigned to prev, so prev is set here.
                        if (prev.number == model.number)
                        {
                            // RowInfo collects type and the preceding row for each merged row. For
                            // example, rows 10, 12 and 13 of one item give "0,11" and then
                            // "0,11;1,12".
                            var rowinfo = type + "," + (model.startrow - 1);
                            if (!group.RowInfo.ContainsKey(prev.number))
                            {
                                group.RowInfo.Add(prev.number, rowinfo);
                            }
                            else
                            {
                                group.RowInfo[prev.number] = group.RowInfo[prev.number] + ";" + rowinfo;
                            }
                            // The merged model moves back to the first row of its block only after
                            // RowInfo has captured the real row, so the stored model starts where
                            // the block starts.
                            model.startrow = prev.startrow;
                            model.row = prev.startrow;
                            type++;
                            model.type = type;

                            //合并多条后处理偏差值
                            DevIdnexDict.TryGetValue(Convert.ToInt32(index), out List<ProjectTitleModel> list2);
                            // When a qualifying deviation different from this model's exists, it
                            // is appended after this model's deviation. With entries ±2 and ±3,
                            // every continuation row gets ±2|±3. With only ±2, the previous row's
                            // text is extended instead, giving ±2|±2 and then ±2|±2|±2.
                            if (list2 != null && list2.Count > 0)
                            {
                                var me = list2.Find(x => !string.IsNullOrEmpty(x.Deviation) && (x.Deviation.Contains("±") || x.Deviation.Contains("+") || x.Deviation.Contains("-")) && x.Deviation != model.deviation);
                                if (me == null)
                                {
                                    model.deviation = prev.deviation + "|" + model.deviation;
                                }
                                else
                                {
                                    model.deviation = model.deviation + "|" + me?.Deviation;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A key seen for the first time in its group starts a new run, so the
                        // merge count restarts.
                        type = 0;
                    }

                    // Results keeps one model per key, so a continuation row replaces the block's
                    // earlier model with the merged one.
                    group.Results[key] = model;
                    // Every group points at the same DevIdnexDict instance, so entries gathered
                    // from later rows also show up in groups made earlier.
                    group.ListResults = DevIdnexDict;
                    prev = model;
                    // A fresh model spans only its own row until the next grouped row overwrites
                    // endrow at the step above. The last model grouped keeps this single-row span.
                    if (prev != null && prev.endrow == 0)
                    {
                        prev.endrow = prev.startrow;
                    }
                }
            }
            //去除最后一项 通知书 项目 一般会冲突
            if (groups.Count > 0)
            {
                // The loop leaves key at the last key the dictionary enumerates, and that group is
                // dropped. A sheet with only one grouped item therefore returns an empty result.
                string key = null;
                foreach (string s in groups.Keys)
                    key = s;
                if (!string.IsNullOrEmpty(key))
                {
                    groups.Remove(key);
                }
            }
            return groups;
        }

        /// <summary>
        /// 工序检查表格处理
        /// 行处理
        /// 如：钢轨打眼检查记录
        /// 两行一组 的处理
        /// </summary>
        /// <param name="cell">xcell</param>
        /// <param name="sheet">sheet</param>
        /// <param name="text">文本</param>
        /// <param name="startrow">开始行</param>
        /// <param name="startcol">开始列</param>
        /// <param name="endrow">结束行</param>
        /// <param name="endcol">结束列</param>
        /// <returns>Dictionary<string, GroupTwo></returns>
        public static Dictionary<string, GroupTwo> GroupByTwo(AxCell cell, int sheet, string text, int startrow, int startcol, int endrow, int endcol)
        {
            // Only rows whose ItemIndex lies between startrow and endrow, both included, are used.
            // A null ItemIndex fails that test.
            var rows = SteelInspectionReader.Read(cell, sheet);
            var groups = new Dictionary<string, GroupTwo>(StringComparer.OrdinalIgnoreCase);

            //对行进行筛选
            foreach (var row in rows)
            {
                if (row.ItemIndex >= startrow && row.ItemIndex <= endrow)
                {
                    var key = (row.CheckItem ?? string.Empty).Trim();
                    if (string.IsNullOrEmpty(key))
                    {
                        continue;
                    }
                    if (!groups.TryGetValue(key, out GroupTwo group))
                    {
                        // Every row with the same trimmed key appends its cell spans to the same
                        // group's DesignValue, in row order.
                        group = new GroupTwo { text = text };
                        groups[key] = group;
                    }

                    var orderedCols = new List<int>(row.Results.Keys);
                    orderedCols.Sort();
                    ProjectValueModel prev = null;
                    foreach (var c in orderedCols)
                    {
                        var textname = row.Results[c] ?? string.Empty;
                        if (string.IsNullOrEmpty(textname))
                        {
                            continue;
                        }

                        // Unlike GroupByCols, the result key is used directly as the sheet column,
                        // with no offset.
                        var model = new ProjectValueModel
                        {
                            sheet = sheet,
                            row = row.ItemIndex ?? 0,
                            col = c,
                            startrow = row.ItemIndex ?? 0,
                            startcol = c
                        };
                        //赋值最后一个项的结束列索引
                        if (prev != null)
                        {
                            prev.endcol = model.startcol - 1;
                        }
                        group.DesignValue.Add(model);
                        prev = model;
                    }
                    if (prev != null)
                    {
                        // The last cell of each row ends at the caller's endcol when that is
                        // positive, and at its own column otherwise. For example, cells at 4 and 6
                        // with endcol 9 give spans 4..5 and 6..9.
                        prev.endcol = endcol > 0 ? endcol : prev.startcol;
                    }
                }

            }
            return groups;
        }

        #endregion

        // 设计值：允许 “a≥500”、“－2.0”、“+0.30”、“＋1.5～2.0” 等优先匹配第一个数字
        public static double? TryParseDesign(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            string t = NormalizeNumericText(text);
            // The first signed decimal in the text wins, so "＋1.5～2.0" becomes "+1.5～2.0" and
            // yields 1.5. A comma decimal such as 1,5 yields 1.
            var m = Regex.Match(t, @"[-+]?\d+(?:\.\d+)?", RegexOptions.Compiled);
            if (!m.Success) return null;
            double v;
            // Parsing uses the invariant culture, so the dot is the decimal separator whatever the
            // machine's locale.
            if (double.TryParse(m.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
            {
                // ±表达“设计值±偏差”时，提取的数字只作为设计值参考
                if (t.Contains("±") && v < 0) v = Math.Abs(v);
                // With ± anywhere in the text, a negative first number is made positive: "-3±0.5"
                // gives 3, while "-3" alone stays -3.
                return v;
            }
            return null;
        }
        // 实测值解析：提取第一个数字（将 “+7” 视为 7；不去除负号）
        public static double? TryParseNumber(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            string t = NormalizeNumericText(text);
            // This is the same extraction as TryParseDesign but without the ± rule: "a≥500" gives
            // 500, "－2.0" gives -2, and text with no digit gives null.
            var m = Regex.Match(t, @"[-+]?\d+(?:\.\d+)?", RegexOptions.Compiled);
            if (!m.Success) return null;
            double v;
            if (double.TryParse(m.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
                return v;
            return null;
        }

        // 偏差值解析：优先在包含偏差相关符号的文本中提取数字
        public static double? TryParseDeviation(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            string t = NormalizeNumericText(text);
            // Text with a deviation word or sign yields its first number, so "≤3mm" gives 3 once
            // the unit is stripped. ASCII > is one of the markers and ASCII < is not, so "<3"
            // falls through to the whole-number test and gives null.
            if (t.Contains("偏差") || t.Contains("Δ") || t.Contains("±") || t.Contains("+") || t.Contains("-") || t.Contains("≥") || t.Contains(">") || t.Contains("≤") || t.Contains("＜") || t.Contains("≮") || t.Contains("≯"))
            {
                var m = Regex.Match(t, @"[-+]?\d+(?:\.\d+)?", RegexOptions.Compiled);
                double v;
                if (m.Success && double.TryParse(m.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
                    return v;
            }
            // 纯数字行作为偏差值（如 “4.0”）
            var m2 = Regex.Match(t, @"^\s*[-+]?\d+(?:\.\d+)?\s*$", RegexOptions.Compiled);
            double v2;
            if (m2.Success && double.TryParse(m2.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v2))
            {
                return v2;
            }
            return null;
        }

        private static string NormalizeNumericText(string s)
        {
            if (string.IsNullOrEmpty(s)) return string.Empty;
            s = s.Trim();
            // 全角转半角：数字与常用运算符
            s = s.Replace("０", "0").Replace("１", "1").Replace("２", "2").Replace("３", "3").Replace("４", "4")
                 .Replace("５", "5").Replace("６", "6").Replace("７", "7").Replace("８", "8").Replace("９", "9")
                 .Replace("－", "-").Replace("＋", "+");
            // All whitespace, and the units listed in the pattern in any case, are removed. A lone
            // m anywhere goes too, so "5 MM" becomes "5" and "max" becomes "ax".
            s = Regex.Replace(s, @"(mm|cm|m|％|%|\s)", string.Empty, RegexOptions.IgnoreCase);
            return s;
        }

        /// <summary>
        /// This is the result type of GroupByCols and GroupByRows. Results maps result text or the
        /// check item to its span and uses the default case-sensitive comparer. RowInfo and
        /// ListResults are filled only by GroupByRows.
        /// </summary>
        public class Group
        {
            public string CheckItem { get; set; }
            public Dictionary<int, string> RowInfo { get; set; } = new Dictionary<int, string>();
            public Dictionary<int, List<ProjectTitleModel>> ListResults { get; set; }
            public Dictionary<string, ProjectValueModel> Results { get; set; } = new Dictionary<string, ProjectValueModel>();
        }
        /// <summary>
        /// One title and deviation pair gathered for an item number in GroupByRows. Deviation stays
        /// null when no sign-bearing text was found.
        /// </summary>
        public class ProjectTitleModel
        {
            public string Title { get; set; }
            public string Deviation { get; set; }
        }
        public class GroupTwo
        {
            public string text { get; set; }
            public List<ProjectValueModel> DesignValue { get; set; } = new List<ProjectValueModel>();
            public List<ProjectValueModel> MeasuredValues { get; set; } = new List<ProjectValueModel>();
            public List<ProjectValueModel> DeviationValues { get; set; } = new List<ProjectValueModel>();
        }

        /// <summary>
        /// A cell span. An endcol or endrow of 0 means the span is not closed yet, which is how
        /// GroupByCols and GroupByRows detect their last model.
        /// </summary>
        public class ProjectValueModel
        {
            public int sheet { get; set; }
            public int number { get; set; }
            public int type { get; set; }
            public int row { get; set; }
            public int col { get; set; }
            public int startrow { get; set; }
            public int endrow { get; set; }
            public int startcol { get; set; }
            public int endcol { get; set; }
            public string value { get; set; }
            public string deviation { get; set; }
        }
        public class ProjectDesignValueModel
        {
            public int sheet { get; set; }
            public int number { get; set; }
            public int type { get; set; }
            public int row { get; set; }
            public int col { get; set; }
            public string value { get; set; }
            public string valueMinMaxDeviation { get; set; }
            public string valueDesign { get; set; }
            public string valueDeviation { get; set; }
            public string valueMeasured { get; set; }
        }


    }
}
