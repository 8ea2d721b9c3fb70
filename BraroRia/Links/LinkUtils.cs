/*
 * Keeps per-cell link data for an AxCell workbook as string variables. Each variable is named
 * "col,row,sheet" and holds a JSON CellLinkModel with a note code and a list of formula strings.
 * The read methods enumerate every variable, keep those whose names parse as three integers, and
 * turn them into LinkModel or LinkInfoModel objects. Lookups by code (positions, first cell text,
 * dates) filter that full list on each call. The sheet methods move, copy, clear or insert links
 * by re-saving each entry under its new sheet index and deleting the old name. Sign codes (prefix
 * "h") are checked against the cell's note and text, and marker strings replace the content when a
 * check fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NortaNia;
using NortaNia.Models;
using SyroRex.Utils;
using AxCELL50LibU;
using SyroRex.Exceptions;
using BraroRia.Formulas;
using BraroRia.Links;
using Newtonsoft.Json;

namespace BraroRia.Links
{
    public static class LinkUtils
    {
        #region 定义单元格变量相关

        /// <summary>
        /// 标记签章Code的签章变量的前缀 h(h+11-18位行政区划)
        /// </summary>
        public const string SignLinkPrefix = "h";

        /// <summary>
        /// 签章错误提示语
        /// </summary>
        public const string SK_ERROR = "sk_error";

        /// <summary>
        /// Marker placed in LinkInfoModel.Content instead of SK_ERROR when detailed errors are
        /// asked for and a sign cell has no cell note.
        /// </summary>
        public const string SK_ERROR_ADJUST = "sk_error_adjust";

        /// <summary>
        /// Marker placed in LinkInfoModel.Content instead of SK_ERROR when detailed errors are
        /// asked for and a blank-sign cell (h3/h4/h5) already holds text.
        /// </summary>
        public const string SK_ERROR_NO_SPACE = "sk_error_no_space";

        /// <summary>
        /// JSON payload of one cell's link variable. The variable name, not the payload, carries
        /// the cell position.
        /// </summary>
        internal class CellLinkModel
        {
            /// <summary>
            /// Writes the model as JSON under the name built from the position, so a position such
            /// as col 2, row 5, sheet 0 maps to the variable "2,5,0".
            /// </summary>
            public static void Save(CellLinkModel model, AxCell cell, CellPosition position)
            {
                cell.DefineStringVar(GetCellLinkName(position), JsonUtils.SerializeObject(model));
            }

            /// <summary>
            /// Returns null in three cases: the variable is missing, its text is empty, or its JSON
            /// fails to parse. The parse error is swallowed here, unlike in GetLinkInfo.
            /// </summary>
            public static CellLinkModel Get(AxCell cell, CellPosition position)
            {
                var varName = GetCellLinkName(position);
                string startContent = "";
                if (cell.GetStringVar(varName, ref startContent))
                {
                    if (!string.IsNullOrEmpty(startContent))
                    {
                        try
                        {
                            return JsonUtils.DeserializeObject<CellLinkModel>(startContent);
                        }
                        catch
                        {
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// SetLinkModel puts a note that starts with "e" (any case) here and leaves SNote
            /// empty.
            /// </summary>
            public string SpecialSNote { get; set; }

            /// <summary>
            /// Holds every note that does not start with "e". SetLinkModel then leaves SpecialSNote
            /// empty.
            /// </summary>
            public string SNote { get; set; }

            /// <summary>
            /// Serialized formula strings. The sheet-move methods rewrite them, and
            /// ChangeLinkModelSheet and CopySheetVar parse them with Analyzer.
            /// </summary>
            public List<string> Formula { get; set; }

            public string No { get; set; }

            public string RandomNum { get; set; }

            public string Name { get; set; }
        }



        /// <summary>
        /// Builds the same "col,row,sheet" key as the CellPosition overload, e.g. (3, 7, 1) gives
        /// "3,7,1".
        /// </summary>
        private static string GetCellLinkName(int col, int row, int sheet)
        {
            return string.Format("{0},{1},{2}", col, row, sheet);
        }

        private static string GetCellLinkName(CellPosition postion)
        {
            return string.Format("{0},{1},{2}", postion.Col, postion.Row, postion.Sheet);
        }

        /// <summary>
        /// Reads the variable at varIndex and returns its position only when it is a string
        /// variable whose name splits on ',' into exactly three integers. Otherwise it returns
        /// null.
        /// </summary>
        private static LinkVarInfo GetCellLinkVarInfo(AxCell cell, int varIndex)
        {
            string varName = null;
            int varType = 0;
            if (cell.EnumVar(varIndex, ref varName, ref varType))
            {
                VarType type = EnumUtils.Parse<VarType>(varType);
                if (type == VarType.StringVar)
                {
                    // No empty entries are removed here, so "1,,2,3" has four parts and is
                    // rejected. GetLinkPositionFromVarName accepts the same name.
                    var vars = varName.Split(',');
                    if (vars != null && vars.Length == 3)
                    {
                        int col, row, sheet;
                        if (int.TryParse(vars[0], out col) && int.TryParse(vars[1], out row) && int.TryParse(vars[2], out sheet))
                        {
                            return new LinkVarInfo { Type = type, Col = col, Row = row, Sheet = sheet };
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Scans indexes 0 to GetVarCount()-1 and keeps only variables named like link positions.
        /// Other variables in the workbook are skipped.
        /// </summary>
        private static List<LinkVarInfo> GetCellLinkVarInfos(AxCell cell)
        {
            List<LinkVarInfo> result = new List<LinkVarInfo>();
            int varCount = cell.GetVarCount();
            for (int i = 0; i < varCount; i++)
            {
                LinkVarInfo varInfo = LinkUtils.GetCellLinkVarInfo(cell, i);
                if (varInfo != null)
                {
                    result.Add(varInfo);
                }
            }

            return result;
        }

        /// <summary>
        /// Rewrites each formula string in place and returns the same list. A string must look like
        /// "Type{a;b;...}", because an entry without '{' makes the [1] index throw. Any text after
        /// the first '}' is lost when the string is rebuilt. Example: "X{3&amp;A1;foo}" becomes
        /// "X{4&amp;A1;foo}".
        /// </summary>
        private static List<string> AddSpecialLinkChange(List<string> varValue)
        {
            for (int i = 0; i < varValue.Count; i++)
            {
                string varType = varValue[i].Split('{')[0];
                string[] varValueS = varValue[i].Split('{')[1].Split('}')[0].Split(';');
                for (int j = 0; j < varValueS.Length; j++)
                {
                    // Only pieces that contain '&' and start with an integer are changed, and each
                    // is rebuilt from its first two '&' parts.
                    if (varValueS[j].IndexOf('&') > -1)
                    {
                        int varItem;
                        if (int.TryParse(varValueS[j].Split('&')[0], out varItem))
                        {
                            varItem = varItem + 1;
                            varValueS[j] = varItem.ToString() + "&" + varValueS[j].Split('&')[1];
                        }
                    }
                }

                // For these two types the fifth ';' piece is also incremented when it is an
                // integer. Fewer than five pieces makes the [4] index throw.
                if (varType == "SinglePingDing" || varType == "MultiplePingDing")
                {
                    int varItem;
                    if (int.TryParse(varValueS[4], out varItem))
                    {
                        varItem = varItem + 1;
                        varValueS[4] = varItem.ToString();
                    }
                }

                // Rebuilds the string as the type name plus the changed pieces joined by ';'
                // inside braces.
                varValue[i] = varValue[i].Split('{')[0] + "{";
                foreach (var valueS in varValueS)
                {
                    varValue[i] = varValue[i] + valueS + ";";
                }

                varValue[i] = varValue[i].TrimEnd(';');
                varValue[i] = varValue[i] + "}";
            }

            return varValue;
        }

        /// <summary>
        /// Mirror of AddSpecialLinkChange that subtracts one instead, e.g. "X{4&amp;A1;foo}"
        /// becomes "X{3&amp;A1;foo}". The same format preconditions apply, and the list is changed
        /// in place.
        /// </summary>
        private static List<string> DeleteSpecialLinkChange(List<string> varValue)
        {
            for (int i = 0; i < varValue.Count; i++)
            {
                string varType = varValue[i].Split('{')[0];
                string[] varValueS = varValue[i].Split('{')[1].Split('}')[0].Split(';');
                for (int j = 0; j < varValueS.Length; j++)
                {
                    if (varValueS[j].IndexOf('&') > -1)
                    {
                        int varItem;
                        if (int.TryParse(varValueS[j].Split('&')[0], out varItem))
                        {
                            varItem = varItem - 1;
                            varValueS[j] = varItem.ToString() + "&" + varValueS[j].Split('&')[1];
                        }
                    }
                }

                if (varType == "SinglePingDing" || varType == "MultiplePingDing")
                {
                    int varItem;
                    if (int.TryParse(varValueS[4], out varItem))
                    {
                        varItem = varItem - 1;
                        varValueS[4] = varItem.ToString();
                    }
                }

                varValue[i] = varValue[i].Split('{')[0] + "{";
                foreach (var valueS in varValueS)
                {
                    varValue[i] = varValue[i] + valueS + ";";
                }

                varValue[i] = varValue[i].TrimEnd(';');
                varValue[i] = varValue[i] + "}";
            }

            return varValue;
        }

        #endregion

        #region 单元格变量功能

        /// <summary>
        /// 是否是签章Code的标记
        /// </summary>
        /// <param name="linkCode"></param>
        /// <returns></returns>
        public static bool IsSignLink(string linkCode)
        {
            // The match ignores case, so "H..." counts as a sign code too. A null code throws on
            // StartsWith.
            return linkCode.StartsWith(SignLinkPrefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 从变量命名，格式： col,row,sheet(十进制整数的字符串格式，"," 英文逗号)
        /// </summary>
        /// <param name="varName"></param>
        /// <returns></returns>
        public static CellPosition GetLinkPositionFromVarName(string varName)
        {
            if (string.IsNullOrEmpty(varName))
            {
                return null;
            }
            // Empty entries are dropped before counting, so "1,,2,3" yields col 1, row 2, sheet 3.
            // Any count other than three, or a non-integer part, returns null.
            string[] vars = varName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (vars == null || vars.Length != 3)
            {
                return null;
            }

            int col, row, sheet;
            if (int.TryParse(vars[0], out col) && int.TryParse(vars[1], out row) &&
                int.TryParse(vars[2], out sheet))
            {
                return new CellPosition { Col = col, Row = row, Sheet = sheet };
            }

            return null;
        }

        /// <summary>
        /// 获取某个单元格的LinkModel
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public static LinkModel GetCellLinkModel(AxCell cell, int col, int row, int sheet)
        {
            // Returns null when the cell has no readable link variable at that position.
            var linkModel = CellLinkModel.Get(cell, new CellPosition { Sheet = sheet, Row = row, Col = col });
            if (linkModel == null)
            {
                return null;
            }

            // Merges the two note fields with IfNullOrEmptyThenBecome. SetLinkModel fills only one
            // of them, so the note is whichever was set. No and RandomNum are not carried into the
            // LinkModel.
            return new LinkModel(col, row, sheet,
                StringUtils.IfNullOrEmptyThenBecome(linkModel.SNote, linkModel.SpecialSNote),
                linkModel.Formula) { Name = linkModel.Name };
        }

        public static LinkModel GetCellLinkModel(this AxCell cell, CellPosition position)
        {
            return GetCellLinkModel(cell, position.Col, position.Row, position.Sheet);
        }

        /// <summary>
        /// Enumerates and deserializes every link variable on each call, and skips positions whose
        /// JSON is empty or unreadable. Code lookups built on it therefore cost a full scan each
        /// time.
        /// </summary>
        public static List<LinkModel> GetCellLinkModels(this AxCell cell)
        {
            List<LinkVarInfo> cellLinkVarInfos = LinkUtils.GetCellLinkVarInfos(cell);
            if (!CollectionUtils.HasLength(cellLinkVarInfos))
            {
                return new List<LinkModel>();
            }

            var result = new List<LinkModel>();
            foreach (LinkVarInfo varInfo in cellLinkVarInfos)
            {
                var linkModel = GetCellLinkModel(cell, varInfo.Col, varInfo.Row, varInfo.Sheet);
                if (linkModel != null)
                {
                    result.Add(linkModel);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the text of the first link in variable order whose note equals code, even when
        /// that text is empty. Returns null when no link matches.
        /// </summary>
        public static string GetFirstContentByLinkCode(AxCell cell, string code)
        {
            foreach (LinkModel link in GetCellLinkModels(cell))
            {
                if (link.Note == code)
                {
                    return CellUtils.GetCellString(cell, link.Position);
                }
            }

            return null;
        }

        /// <summary>
        /// Tries each link with this code in turn and returns the first date that parses exactly. A
        /// match whose text is empty or in another format moves the search on to the next match.
        /// </summary>
        private static DateTime? GetFirstDateByLinkCode(AxCell cell, string code)
        {
            foreach (LinkModel link in GetCellLinkModels(cell))
            {
                if (link.Note == code)
                {
                    string content = CellUtils.GetCellString(cell, link.Position).Trim();
                    if (!string.IsNullOrEmpty(content))
                    {
                        var format = new[] { "yyyy年MM月dd日" };
                        DateTime date;
                        // Parsing uses the current culture with no style flags, so surrounding
                        // whitespace must already be trimmed, as done above.
                        if (DateTime.TryParseExact(content, format, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out date))
                        {
                            return date;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same search as GetFirstDateByLinkCode, but the cell text may match any of several dash,
        /// slash, dot or Chinese-style patterns.
        /// </summary>
        private static DateTime? GetFirstDateByLinkCodeTwo(AxCell cell, string code)
        {
            foreach (LinkModel link in GetCellLinkModels(cell))
            {
                if (link.Note == code)
                {
                    string content = CellUtils.GetCellString(cell, link.Position).Trim();
                    if (!string.IsNullOrEmpty(content))
                    {
                        var format = new[] { "yyyy年MM月dd日", "yyyy-MM-dd", "yyyy-M-d", "yyyy-mm-dd", "yyyy-m-d", "yyyy/MM/dd", "yyyy/M/d", "yyyy/mm/dd", "yyyy/m/d", "yyyy.MM.dd", "yyyy.M.d", "yyyy.mm.dd", "yyyy.m.d" };
                        DateTime date;
                        if (DateTime.TryParseExact(content, format, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out date))
                        {
                            return date;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every parsable date among the links with this code, in variable order, instead
        /// of stopping at the first.
        /// </summary>
        private static List<DateTime> GetFirstDateByLinkCodeThree(AxCell cell, string code)
        {
            var list = new List<DateTime>();
            foreach (LinkModel link in GetCellLinkModels(cell))
            {
                if (link.Note == code)
                {
                    string content = CellUtils.GetCellString(cell, link.Position).Trim();
                    if (!string.IsNullOrEmpty(content))
                    {
                        var format = new[] { "yyyy年MM月dd日", "yyyy-MM-dd", "yyyy-M-d", "yyyy-mm-dd", "yyyy-m-d", "yyyy/MM/dd", "yyyy/M/d", "yyyy/mm/dd", "yyyy/m/d", "yyyy.MM.dd", "yyyy.M.d", "yyyy.mm.dd", "yyyy.m.d" };
                        DateTime date;
                        if (DateTime.TryParseExact(content, format, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out date))
                        {
                            list.Add(date);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Delegates to GetBaoYanDate.
        /// </summary>
        public static DateTime? GetDate(AxCell cell)
        {
            return GetBaoYanDate(cell);
        }

        /// <summary>
        /// 获取报验申请日期
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static DateTime? GetBaoYanDate(AxCell cell)
        {
            // Tries the codes in a fixed order and stops at the first that yields a date. Each
            // attempt rescans all link variables.
            DateTime? date = GetFirstDateByLinkCode(cell, "e13");
            if (!date.HasValue)
            {
                date = GetFirstDateByLinkCode(cell, "edw001001001001");
            }
            if (!date.HasValue)
            {
                date = GetFirstDateByLinkCode(cell, "e1");
            }

            return date;
        }

        /// <summary>
        /// Same fallback as GetBaoYanDate, with "e50702" tried first and the wider format list
        /// used.
        /// </summary>
        public static DateTime? GetBaoYanDateTwo(AxCell cell)
        {
            DateTime? date = GetFirstDateByLinkCodeTwo(cell, "e50702");
            if (!date.HasValue)
            {
                date = GetFirstDateByLinkCodeTwo(cell, "e13");
            }
            if (!date.HasValue)
            {
                date = GetFirstDateByLinkCodeTwo(cell, "edw001001001001");
            }
            if (!date.HasValue)
            {
                date = GetFirstDateByLinkCodeTwo(cell, "e1");
            }

            return date;
        }

        /// <summary>
        /// Concatenates all dates for the four codes in the order e50702, e13, edw001001001001, e1.
        /// Returns an empty list when none parse.
        /// </summary>
        public static List<DateTime> GetBaoYanDateThree(AxCell cell)
        {
            var dates = GetFirstDateByLinkCodeThree(cell, "e50702");
            var e13Dates = GetFirstDateByLinkCodeThree(cell, "e13");
            var edwDates = GetFirstDateByLinkCodeThree(cell, "edw001001001001");
            var e1Dates = GetFirstDateByLinkCodeThree(cell, "e1");
            if (e13Dates.Count > 0)
            {
                dates.AddRange(e13Dates);
            }
            if (edwDates.Count > 0)
            {
                dates.AddRange(edwDates);
            }
            if (e1Dates.Count > 0)
            {
                dates.AddRange(e1Dates);
            }

            return dates;
        }

        #endregion

        /// <summary>
        /// 获取某种联动的全部位置
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="linkCode"></param>
        /// <returns></returns>
        public static List<CellPosition> GetLinkPositions(AxCell cell, string linkCode)
        {
            // Returns the positions of all links whose note equals linkCode, in variable order.
            // The list is empty when none match.
            var result = new List<CellPosition>();
            foreach (LinkModel link in GetCellLinkModels(cell))
            {
                if (link.Note == linkCode)
                {
                    result.Add(link.Position);
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes every link variable on the given sheet. The list comes from a fresh scan, so
        /// deleting while looping does not disturb it.
        /// </summary>
        public static void ClearSheetLink(AxCell cell, int sheet)
        {
            foreach (LinkModel link in GetCellLinkModels(cell))
            {
                if (link.Sheet == sheet)
                {
                    DeleteCellLinkModel(cell, link.GetPosition());
                }
            }
        }

        /// <summary>
        /// Saves a link at the position. A note starting with "e" (any case) goes to SpecialSNote
        /// and any other note to SNote. Name is left unset.
        /// </summary>
        public static void SetLinkModel(AxCell cell, CellPosition position, string linkNote, List<string> formulas)
        {
            string sNote = string.Empty;
            string specialSNote = string.Empty;
            // A null note yields false here, so SNote is saved as null.
            if (linkNote?.StartsWith("e", StringComparison.OrdinalIgnoreCase) ?? false)
            {
                specialSNote = linkNote;
            }
            else
            {
                sNote = linkNote;
            }

            var model = new CellLinkModel
            {
                Formula = formulas,
                SNote = sNote,
                SpecialSNote = specialSNote
            };
            CellLinkModel.Save(model, cell, position);
        }

        /// <summary>
        /// Same note split as the other overload, but Name is kept and the formulas come from the
        /// LinkModel.
        /// </summary>
        public static void SetLinkModel(this AxCell cell, CellPosition position, LinkModel linkModel)
        {
            string sNote = string.Empty;
            string specialSNote = string.Empty;
            if (linkModel.Note?.StartsWith("e", StringComparison.OrdinalIgnoreCase) ?? false)
            {
                specialSNote = linkModel.Note;
            }
            else
            {
                sNote = linkModel.Note;
            }

            var model = new CellLinkModel
            {
                Formula = linkModel.Formula,
                SNote = sNote,
                SpecialSNote = specialSNote,
                Name = linkModel.Name
            };
            CellLinkModel.Save(model, cell, position);
        }

        /// <summary>
        /// Looks up the variable index by its "col,row,sheet" name and deletes that variable.
        /// </summary>
        public static void DeleteCellLinkModel(this AxCell cell, CellPosition position)
        {
            cell.DeleteVar(cell.GetIndex(GetCellLinkName(position)));
        }

        /// <summary>
        /// 移动表页前,数据整理
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="startSheetIndex"></param>
        /// <param name="endSheetIndex"></param>
        public static void MoveSheetLinkVarForward(AxCell cell, int startSheetIndex, int endSheetIndex)
        {
            // Moves every link on sheets startSheetIndex..endSheetIndex down one sheet. Ascending
            // order empties sheet i before the links of sheet i+1 are written into it. The caller
            // must already have cleared sheet startSheetIndex-1, or its links are replaced.
            for (var i = startSheetIndex; i <= endSheetIndex; i++)
            {
                foreach (LinkModel link in GetCellLinkModels(cell))
                {
                    if (link.Sheet == i)
                    {
                        if (link.Formula != null)
                        {
                            link.Formula = DeleteSpecialLinkChange(link.Formula);
                        }
                        // Writes the copy first, then deletes the old name. Only the note,
                        // formulas and Name survive the move.
                        SetLinkModel(cell, new CellPosition { Col = link.Col, Row = link.Row, Sheet = link.Sheet - 1 }, link);
                        DeleteCellLinkModel(cell, link.GetPosition());
                    }
                }
            }            
        }


        /// <summary>
        /// 表页后移时,变量整理
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="startSheetIndex"></param>
        /// <param name="endSheetIndex"></param>
        public static void MoveSheetVarBack(AxCell cell, int startSheetIndex, int endSheetIndex, int moveSheet = 1)
        {
            // Rejects a zero or negative shift, since the loop below only works for moving to
            // higher sheet numbers.
            if (moveSheet <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(moveSheet));
            }

            // Descending order moves the highest sheet first, so its target is free before the
            // sheet below moves onto the old position. Each pass rescans the variables, so links
            // already moved are not matched again.
            for (var i = endSheetIndex; i >= startSheetIndex; i--)
            {
                foreach (LinkModel link in GetCellLinkModels(cell))
                {
                    if (link.Sheet == i)
                    {
                        if (link.Formula != null)
                        {
                            link.Formula = AddSpecialLinkChange(link.Formula);
                        }

                        // The new sheet is i + moveSheet, while the formula pieces were shifted by
                        // exactly one in AddSpecialLinkChange.
                        SetLinkModel(cell, new CellPosition { Col = link.Col, Row = link.Row, Sheet = i + moveSheet }, link);
                        DeleteCellLinkModel(cell, new CellPosition { Col = link.Col, Row = link.Row, Sheet = link.Sheet });
                    }
                }
            }
        }

        /// <summary>
        /// Copies the links of one sheet into another workbook at toSheetIndex, unchanged, formulas
        /// included. The source links stay in place.
        /// </summary>
        public static void CopySheetVar(AxCell fromCell, int fromSheetIndex, AxCell toCell, int toSheetIndex)
        {
            foreach (LinkModel link in GetCellLinkModels(fromCell))
            {
                if (link.Sheet == fromSheetIndex)
                {
                    SetLinkModel(toCell, new CellPosition { Col = link.Col, Row = link.Row, Sheet = toSheetIndex }, link);
                }
            }
        }

        /// <summary>
        /// Returns the same instance when the sheet is unchanged. Otherwise it builds a new
        /// LinkModel whose PingDing formulas point at newSheet. An empty or null formula list
        /// becomes null, and Name is not passed on.
        /// </summary>
        public static LinkModel ChangeLinkModelSheet(LinkModel link, int newSheet)
        {
            if (link.Position.Sheet == newSheet)
            {
                return link;
            }

            List<string> formula;
            if (link.Formula?.Count > 0)
            {
                formula = new List<string>();
                foreach (var formulaSerialize in link.Formula)
                {
                    FormulaModelBase model = Analyzer.AnalyzeModel(formulaSerialize);
                    // Formulas that Analyzer cannot parse are dropped from the new list, not
                    // copied as-is.
                    if (model != null)
                    {
                        if (model is MultiplePingDingModel)
                        {
                            MultiplePingDingModel pingDingModel = (MultiplePingDingModel)model;
                            pingDingModel.Sheet = newSheet;
                            formula.Add(pingDingModel.SerializeFormula());
                        }
                        else if (model is SinglePingDingModel)
                        {
                            SinglePingDingModel pingDingModel = (SinglePingDingModel)model;
                            pingDingModel.Sheet = newSheet;
                            formula.Add(pingDingModel.SerializeFormula());
                        }
                        else
                        {
                            formula.Add(formulaSerialize);
                        }

                    }
                }
            }
            else
            {
                formula = null;
            }

            LinkModel result = new LinkModel(link.Col, link.Row, newSheet, link.Note, formula);
            return result;
        }

        /// <summary>
        /// Duplicates the links of fromSheetIndex onto toSheetIndex in the same workbook, leaving
        /// the originals. PingDing formulas are re-serialized with toSheetIndex, and unparsable
        /// formulas are dropped.
        /// </summary>
        public static void CopySheetVar(AxCell cell, int fromSheetIndex, int toSheetIndex)
        {
            foreach (LinkModel link in GetCellLinkModels(cell))
            {
                if (link.Sheet == fromSheetIndex)
                {
                    if (link.Formula?.Count > 0)
                    {
                        var formula = new List<string>();
                        foreach (var formulaSerialize in link.Formula)
                        {
                            FormulaModelBase model = Analyzer.AnalyzeModel(formulaSerialize);
                            if (model != null)
                            {
                                if (model is MultiplePingDingModel)
                                {
                                    MultiplePingDingModel pingDingModel = (MultiplePingDingModel)model;
                                    pingDingModel.Sheet = toSheetIndex;
                                    formula.Add(pingDingModel.SerializeFormula());
                                }
                                else if (model is SinglePingDingModel)
                                {
                                    SinglePingDingModel pingDingModel = (SinglePingDingModel)model;
                                    pingDingModel.Sheet = toSheetIndex;
                                    formula.Add(pingDingModel.SerializeFormula());
                                }
                                else
                                {
                                    formula.Add(formulaSerialize);
                                }
                            }
                        }
                        // Changes the scanned LinkModel only; the source variable keeps its
                        // original formulas.
                        link.Formula = formula;
                    }

                    LinkUtils.SetLinkModel(cell, new CellPosition { Col = link.Col, Row = link.Row, Sheet = toSheetIndex }, link);
                }
            }
        }

        #region 跨模板导入使用,把其他cellcontent替换当前模板插入sheet中

        /// <summary>
        /// Puts sheet 0 of another workbook in front of this one. The source bytes are loaded,
        /// saved to a temp file, and existing links are shifted one sheet back. The sheet is then
        /// inserted at index 0 and the source's sheet-0 links are copied to sheet 0.
        /// </summary>
        public static void InsertASheetAndVarToFirst(AxCell cell, byte[] fromCellContent)
        {
            string projPath = ComputerUtils.GetTemplatePath();
            // A new Guid keeps concurrent imports from sharing a temp file name in the template
            // folder.
            string tempFileName = Path.Combine(projPath, $"{Guid.NewGuid()}.tmp");

            AxCell fromCell = CellUtils.GetCell(fromCellContent);
            if (fromCell.GetTotalSheets() == 0)
            {
                throw new BizException("导入Cell找不到表页");
            }

            // InsertSheetFromFile reads from disk, so the source must be saved before the insert.
            fromCell.SaveFile(tempFileName, 0);

            if (!File.Exists(tempFileName))
            {
                throw new InvalidOperationException("save cell file not existst");
            }

            //先整体后移
            int endSheetIndex = cell.GetTotalSheets() - 1;
            // The shift must come before CopySheetVar. Otherwise the links just copied onto sheet
            // 0 would be moved to sheet 1 with the rest.
            LinkUtils.MoveSheetVarBack(cell, 0, endSheetIndex);
            //插入sheet
            cell.InsertSheetFromFile(tempFileName, 0, 1, 0);
            //copy变量
            LinkUtils.CopySheetVar(fromCell, 0, cell, 0);

            // Frees the source workbook once its sheet and links have been copied.
            CellUtils.Release(fromCell);
        }


        #endregion

        /// <summary>
        /// One link's code and position, plus the cell text or, for failing sign cells, an
        /// SK_ERROR* marker.
        /// </summary>
        public class LinkInfoModel
        {
            public string Code { get; set; }

            public string Content { get; set; }

            public int Sheet { get; set; }

            public int Col { get; set; }

            public int Row { get; set; }
        }

        /// <summary>
        /// The raw type is compared with VarType.StringVar here. Returns null for
        /// variables that are not fields or have no code, and JSON errors here propagate instead of
        /// being swallowed.
        /// </summary>
        private static LinkInfoModel GetLinkInfo(AxCell cell, int i, bool detailedError = false)
        {
            string varName = "";
            int type = 0;

            // Reads the variable's name and raw type at index i, and stops at once unless it is a
            // string variable with a non-empty name.
            if (cell.EnumVar(i, ref varName, ref type) && type == (int)VarType.StringVar && !string.IsNullOrEmpty(varName))
            {
                //格式是col,row,sheet
                string[] varNames = varName.Split(',');
                int col, row, sheet;
                if (varNames.Length == 3 && int.TryParse(varNames[0], out col) && int.TryParse(varNames[1], out row) &&
                    int.TryParse(varNames[2], out sheet))
                {
                    string varCont = "";
                    if (cell.GetStringVar(varName, ref varCont) && !string.IsNullOrEmpty(varCont))
                    {
                        // Uses JsonConvert directly, so the variable must hold a JSON object. A
                        // JSON null string would make linkModel null on the next line.
                        CellLinkModel linkModel = JsonConvert.DeserializeObject<CellLinkModel>(varCont);
                        if (!string.IsNullOrEmpty(linkModel.SNote) || !string.IsNullOrEmpty(linkModel.SpecialSNote))
                        {
                            string code = linkModel.SNote;
                            // SpecialSNote wins over SNote when both are set. SetLinkModel never
                            // sets both.
                            if (!string.IsNullOrEmpty(linkModel.SpecialSNote))
                            {
                                code = linkModel.SpecialSNote;
                            }

                            var result = new LinkInfoModel { Code = code, Col = col, Row = row, Sheet = sheet };

                            string cellContent = cell.GetCellString(col, row, sheet);
                            string cellNote = cell.GetCellNote(col, row, sheet);

                            // Sign codes need a cell note. Without one, the content becomes the
                            // error marker, the adjust variant when detailedError is true.
                            if (LinkUtils.IsSignLink(code))
                            {
                                if (string.IsNullOrEmpty(cellNote))
                                {
                                    result.Content = detailedError ? LinkUtils.SK_ERROR_ADJUST : LinkUtils.SK_ERROR;
                                }
                                else
                                {
                                    // A blank sign (h3/h4/h5) must have empty cell text, and its
                                    // content is taken from the note. Text in the cell gives the
                                    // no-space marker, or SK_ERROR without detail. Other sign
                                    // codes report the cell text.
                                    if (LinkUtils.IsBankSign(code))
                                    {
                                        if (string.IsNullOrEmpty(cellContent))
                                        {
                                            result.Content = cellNote;
                                        }
                                        else
                                        {
                                            result.Content = detailedError ? LinkUtils.SK_ERROR_NO_SPACE : LinkUtils.SK_ERROR;
                                        }
                                    }
                                    else
                                    {
                                        result.Content = cellContent;
                                    }
                                }
                            }
                            else
                            {
                                result.Content = cellContent;
                            }

                            return result;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a LinkInfoModel for every link variable with a code, without detailed error
        /// markers, so any failing sign cell reads SK_ERROR.
        /// </summary>
        public static List<LinkInfoModel> GetLinkInfos(AxCell cell)
        {
            List<LinkInfoModel> result = new List<LinkInfoModel>();
            int variableCount = cell.GetVarCount();
            // 变量下标从0开始的
            for (int i = 0; i < variableCount; i++)
            {
                var index = LinkUtils.GetLinkInfo(cell, i);
                if (index != null)
                {
                    result.Add(index);
                }
            }

            return result;
        }

        /// <summary>
        /// 是否是空白签章
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool IsBankSign(string code)
        {
            // Case-insensitive prefix test. A null code throws.
            return code.StartsWith("h3", StringComparison.OrdinalIgnoreCase)
                   || code.StartsWith("h4", StringComparison.OrdinalIgnoreCase)
                   || code.StartsWith("h5", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Maps a blank-sign prefix to a filled one and keeps the rest, e.g. "H4123" becomes
        /// "h1123" and "h5" becomes "h2". Codes starting with h3 or anything else are returned
        /// unchanged.
        /// </summary>
        public static string TurnBlankSignCode(string code)
        {
            if (code.StartsWith("h4", StringComparison.OrdinalIgnoreCase))
            {
                return "h1" + (code.Length > 2 ? code.Substring(2) : string.Empty);
            }
            else if (code.StartsWith("h5", StringComparison.OrdinalIgnoreCase))
            {
                return "h2" + (code.Length > 2 ? code.Substring(2) : string.Empty);
            }

            return code;
        }

        /// <summary>
        /// Outcome of CheckCellHasSkError. HasErrorPosition is the cell where the scan stopped, and
        /// LinkInfoModels holds the sign links that passed before it.
        /// </summary>
        public class CheckResult
        {
            public bool HasSk { get; set; }

            public bool HasAdjust { get; set; }

            public bool HasSkError { get; set; }

            public CellPosition HasErrorPosition { get; set; }

            public List<LinkInfoModel> LinkInfoModels { get; set; }
        }

        /// <summary>
        /// Scans link variables in index order with detailed markers and stops at the first sign
        /// cell that fails. Non-sign links are ignored, and all flags stay false when no sign link
        /// exists.
        /// </summary>
        public static CheckResult CheckCellHasSkError(AxCell cell)
        {
            var result = new CheckResult
            {
                LinkInfoModels = new List<LinkInfoModel>()
            };

            int variableCount = cell.GetVarCount();
            // 变量下标从0开始的
            for (int i = 0; i < variableCount; i++)
            {
                var linkInfo = LinkUtils.GetLinkInfo(cell, i, true);
                if (linkInfo != null)
                {
                    // HasSk is set as soon as any sign link is read, whether it passes or not.
                    if (LinkUtils.IsSignLink(linkInfo.Code))
                    {
                        result.HasSk = true;
                        //是签章情况
                        if (linkInfo.Content == LinkUtils.SK_ERROR_ADJUST)
                        {
                            // A missing note sets both HasAdjust and HasSkError.
                            result.HasAdjust = true;
                            result.HasSkError = true;
                            result.HasErrorPosition = new CellPosition { Sheet = linkInfo.Sheet, Col = linkInfo.Col, Row = linkInfo.Row };
                            break;
                        }

                        // Any other failure sets only HasSkError.
                        if (linkInfo.Content == LinkUtils.SK_ERROR_NO_SPACE || linkInfo.Content == LinkUtils.SK_ERROR)
                        {
                            result.HasSkError = true;
                            result.HasErrorPosition = new CellPosition { Sheet = linkInfo.Sheet, Col = linkInfo.Col, Row = linkInfo.Row };
                            break;
                        }

                        // Only sign links that passed their check are collected.
                        result.LinkInfoModels.Add(linkInfo);
                    }
                }
            }

            return result;
        }
    }
}
