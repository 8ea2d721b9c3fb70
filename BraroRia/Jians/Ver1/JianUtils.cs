/*
 * Reads a sheet laid out in the first version, where settings live in named cell variables and
 * cell link formulas, and turns it into a V2 JianModel. GetJianDataFromV1 takes the capacity unit
 * from an AChangeAddB formula on the "检验批容量[]" cell. It collects project names from variables
 * named like "name[主控项目]" or "name[一般项目]". For each project it reads the number and random range
 * from that cell's link model, and the sampling amount from an AMultiplyB formula on
 * "最小抽样数量[project]". Text that does not parse is skipped, not reported.
 */
using AxCELL50LibU;
using BraroRia.Links;
using NortaNia;
using NortaNia.Models;
using BraroRia.Utils;
using BraroRia.Jians.Jian;
using System;
using System.Collections.Generic;
using SyroRex.Utils;

namespace BraroRia.Jians.Ver1
{
    internal class JianUtils
    {
        /// <summary>
        /// Accepts only exactly four ';'-separated numbers. "1;5;0.5;2" gives 1, 5, 0.5 and 2,
        /// while "1;5;0.5", or any part that is not a number, returns false with all four outputs
        /// set to 0.
        /// </summary>
        private static bool SplitRandomString(string random, out double v1, out double v2, out double v3, out double v4)
        {
            var vs = (random ?? string.Empty).Split(";".ToCharArray());
            if (vs is object && vs.Length == 4)
            {
                if (
                    double.TryParse(vs[0], out v1) &&
                    double.TryParse(vs[1], out v2) &&
                    double.TryParse(vs[2], out v3) &&
                    double.TryParse(vs[3], out v4))
                {
                    return true;
                }
            }

            v1 = 0;
            v2 = 0;
            v3 = 0;
            v4 = 0;
            return false;
        }

        /// <summary>
        /// Parsed AChangeAddB formula. The first parameter is a cell position, and an optional
        /// second parameter is the unit, left null when absent. Analyze returns null when the type
        /// differs (compared ignoring case), there are no parameters, or the position does not
        /// parse.
        /// </summary>
        private class AChangeAddBModel
        {
            public int Sheet { get; set; }
            public int Row { get; set; }
            public int Col { get; set; }
            public string Unit { get; set; }
            public static AChangeAddBModel Analyze(string text)
            {
                if (!FormulaUtils.SplitTypeAndParameters(text, out var type, out var strParemeters))
                {
                    return null;
                }
                if (!"AChangeAddB".Equals(type, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
                if (strParemeters == null || strParemeters.Length == 0)
                {
                    return null;
                }
                var result = new AChangeAddBModel();
                if (!FormulaUtils.SplitPosition(strParemeters[0], out var sheet, out var col, out var row))
                {
                    return null;
                }
                result.Sheet = sheet;
                result.Col = col;
                result.Row = row;
                if (strParemeters.Length >= 2)
                {
                    result.Unit = strParemeters[1];
                }
                return result;
            }
        }

        /// <summary>
        /// Parsed AMultiplyB formula: a cell position plus at most one sampling rule, which is a
        /// full check, a fixed count, or a multiple with a minimum.
        /// </summary>
        private class AMultiplyBModel
        {
            public int Sheet { get; set; }

            public int Row { get; set; }

            public int Col { get; set; }

            public bool? IsCheckFull { get; set; }

            public double? CheckNumber { get; set; }

            public double? CheckMultiple { get; set; }

            public double? MinCheckNumber { get; set; }

            /// <summary>
            /// Rebuilds the second parameter that Analyze reads. A full check gives "全", a count
            /// gives the number, multiple 0.1 with minimum 3 gives "0.1&lt;3", and nothing set
            /// gives an empty string. The checks run in that order, so the full flag wins over a
            /// count.
            /// </summary>
            public string GetParameter()
            {
                if (IsCheckFull == true)
                {
                    return "全";
                }
                else if (CheckNumber.HasValue)
                {
                    return CheckNumber.Value.ToString();
                }
                else if (MinCheckNumber.HasValue && CheckMultiple.HasValue)
                {
                    return string.Format("{0}<{1}", CheckMultiple.Value, MinCheckNumber.Value);
                }
                else
                {
                    return string.Empty;
                }
            }

            /// <summary>
            /// The trimmed second parameter is tried in order. A leading "全" means full check, and
            /// a "&lt;" means multiple and minimum; a failed split rejects the whole formula. A
            /// number of at least 1 is a fixed count. A number below 1 or other text sets no rule,
            /// yet the position is still returned.
            /// </summary>
            public static AMultiplyBModel Analyze(string text)
            {
                if (!FormulaUtils.SplitTypeAndParameters(text, out var type, out var strParemeters))
                {
                    return null;
                }
                if (!"AMultiplyB".Equals(type, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
                if (strParemeters == null || strParemeters.Length == 0)
                {
                    return null;
                }
                var result = new AMultiplyBModel();
                if (!FormulaUtils.SplitPosition(strParemeters[0], out var sheet, out var col, out var row))
                {
                    return null;
                }
                result.Sheet = sheet;
                result.Col = col;
                result.Row = row;
                if (strParemeters.Length >= 2)
                {
                    var secondParameter = StringUtils.Trim(strParemeters[1]);
                    if (!string.IsNullOrEmpty(secondParameter))
                    {
                        if (secondParameter.StartsWith("全"))
                        {
                            result.IsCheckFull = true;
                        }
                        else if (secondParameter.IndexOf("<") != -1)
                        {
                            if (!FormulaUtils.SplitMutipleAndMinValue(secondParameter, out var mv, out var minV))
                            {
                                return null;
                            }
                            result.CheckMultiple = mv;
                            result.MinCheckNumber = minV;
                        }
                        else if (double.TryParse(secondParameter, out var num) && num >= 1)
                        {
                            result.CheckNumber = num;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Splits "name[attribute]" at the first "[" and the first "]" after it. A missing bracket,
        /// or an empty part before "[", returns false. The attribute is not checked for being
        /// empty.
        /// </summary>
        private static bool TrySplitVarName(string varName, out string name, out string attribute)
        {
            name = null;
            attribute = null;

            if (string.IsNullOrEmpty(varName))
            {
                return false;
            }

            var leftBracketIndex = varName.IndexOf("[");
            if (leftBracketIndex == -1)
            {
                return false;
            }
            var rightBracketIndex = varName.IndexOf("]", leftBracketIndex);
            if (rightBracketIndex == -1)
            {
                return false;
            }

            name = StringUtils.CutByIndex(varName, 0, leftBracketIndex - 1);
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            attribute = StringUtils.CutByIndex(varName, leftBracketIndex + 1, rightBracketIndex - 1);

            return true;
        }

        /// <summary>
        /// A V1 sheet is recognised only by the "检验批容量[]" cell variable resolving to a cell.
        /// </summary>
        public static bool IsJian(AxCell cell)
        {
            return CellUtils.GetCellPositionByCellVar(cell, "检验批容量[]") is CellPosition;
        }

        public static JianModel GetJianDataFromV1(AxCell cell)
        {
            if (!IsJian(cell))
            {
                return null;
            }

            // The unit comes from the first formula on this cell that parses as AChangeAddB. It
            // stays empty when no formula parses, and becomes null when that formula has no unit
            // parameter.
            var unitPosition = CellUtils.GetCellPositionByCellVar(cell, "检验批容量[]");
            string unit = string.Empty;

            if (unitPosition is object)
            {
                var unitLinkModel = LinkUtils.GetCellLinkModel(cell, unitPosition);
                if (unitLinkModel is object && unitLinkModel.Formula is object)
                {
                    foreach (var uF in unitLinkModel.Formula)
                    {
                        var aChangeAddB = AChangeAddBModel.Analyze(uF);
                        if (aChangeAddB is object)
                        {
                            unit = aChangeAddB.Unit;
                            break;
                        }
                    }
                }
            }

            // ProjectSettings starts empty, so a sheet with no matching project variables still
            // yields a model with an empty list.
            var model = new JianModel()
            {
                CapacityUnit = unit,
                ProjectSettings = new List<ProjectSettingModel>()
            };

            var varInfos = CellUtils.GetVarInfos(cell);

            // 找出所有的项目名
            var dc = new Dictionary<string, bool>();
            // Only cell variables that resolve to a cell and split into name and attribute count
            // here. The first qualifying variable for a name decides whether it is primary.
            // Variables whose attribute is neither "主控项目" nor "一般项目" are skipped without blocking
            // a later match for the same name.
            foreach (var item in varInfos)
            {
                if (item.Type != VarType.Cell)
                {
                    continue;
                }
                var p = CellUtils.GetCellPositionByCellVar(cell, item.Name);
                if (p is null)
                {
                    continue;
                }
                if (!TrySplitVarName(item.Name, out var a, out var b))
                {
                    continue;
                }
                if (string.IsNullOrEmpty(a))
                {
                    continue;
                }
                if (dc.ContainsKey(a))
                {
                    continue;
                }
                if (b == "主控项目")
                {
                    dc.Add(a, true);
                }
                else if (b == "一般项目")
                {
                    dc.Add(a, false);
                }
            }

            foreach (var project in dc)
            {
                var projectName = project.Key;
                // The name is filtered before the variable name is rebuilt, so the lookup below
                // uses the filtered name, and a project whose rebuilt variable does not resolve is
                // dropped.
                projectName = CopyRightCodes.Filter(projectName);

                var isPrimary = project.Value;

                var primaryVar = $"{projectName}[{(isPrimary ? "主控项目" : "一般项目")}]";
                var primaryVarPosition = CellUtils.GetCellPositionByCellVar(cell, primaryVar);
                if (primaryVarPosition is null)
                {
                    continue;
                }

                // The link model of the project's own cell supplies both the project number and
                // its RandomNum text.
                var numberCellLinkModel = LinkUtils.CellLinkModel.Get(cell, primaryVarPosition);

                var model2 = new ProjectSettingModel()
                {
                    VarName = primaryVar,
                    IsPrimary = isPrimary,
                    Name = projectName,
                    Number = numberCellLinkModel?.No,
                };

                if (numberCellLinkModel is object)
                {
                    // A random range is set only when RandomNum holds four numbers; otherwise
                    // RandomParameter stays null.
                    if (SplitRandomString(
                        numberCellLinkModel.RandomNum,
                        out var a1, out var a2, out var b1, out var b2))
                    {
                        // 已经随机过
                        model2.RandomParameter = new RandomParameter()
                        {
                            StartValue = a1,
                            EndValue = a2,
                            MinValue = b1,
                            MaxValue = b2
                        };
                    }
                }

                // 找出这个项目的所有单元格属性

                foreach (VarInfo item in varInfos)
                {
                    // In this pass the roles flip. The part before "[" is the attribute, such as
                    // "最小抽样数量", and the bracketed part must equal the project name.
                    if (item.Type != VarType.Cell)
                    {
                        continue;
                    }
                    if (!TrySplitVarName(item.Name, out var a, out var b))
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(a))
                    {
                        continue;
                    }
                    if (b != projectName)
                    {
                        continue;
                    }

                    var position = CellUtils.GetCellPositionByCellVar(cell, item.Name);
                    if (position is null)
                    {
                        continue;
                    }

                    // Only the minimum sampling variable is read; any other attribute for the
                    // project is ignored.
                    if (a == "最小抽样数量")
                    {
                        // 抽取数量

                        var linkModel = LinkUtils.GetCellLinkModel(cell, position);

                        if (linkModel is object && linkModel.Formula is object)
                        {
                            foreach (var item1 in linkModel.Formula)
                            {
                                // The first formula that parses as AMultiplyB decides the setting,
                                // and the loop stops there.
                                var amult = AMultiplyBModel.Analyze(item1);
                                if (amult is object)
                                {
                                    model2.CheckAmountParameter = new AmountParameter();
                                    if (amult.IsCheckFull == true)
                                    {
                                        model2.CheckAmountParameter.Type = AmountParameterType.Full;
                                    }
                                    else if (amult.CheckNumber is object)
                                    {
                                        model2.CheckAmountParameter.Type = AmountParameterType.Amount;
                                        model2.CheckAmountParameter.Amount = amult.CheckNumber.Value;
                                    }
                                    else if (amult.CheckMultiple is object)
                                    {
                                        model2.CheckAmountParameter.Type = AmountParameterType.Multiple;
                                        model2.CheckAmountParameter.Multiple = amult.CheckMultiple.Value;
                                        model2.CheckAmountParameter.MinAmount = amult.MinCheckNumber;
                                    }
                                    else
                                    {
                                        // With no rule set, for example a count below 1 or a bare
                                        // position, the setting falls back to a full check.
                                        model2.CheckAmountParameter.Type = AmountParameterType.Full;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                // Projects are added even when no sampling formula was found, with
                // CheckAmountParameter left null.
                model.ProjectSettings.Add(model2);
            }

            return model;
        }
    }
}
