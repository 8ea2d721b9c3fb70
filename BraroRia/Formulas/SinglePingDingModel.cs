/*
 * Parses and serializes a SinglePingDing formula over one rectangular cell area; when executed, it
 * fills that area with random numbers, marks out-of-range values and writes statistics for it.
 * Analyze reads the eleven semicolon-separated parameters that SerializeFormula writes, and stores
 * min and max in order. Execute picks target cells by the fill mode and generates values through
 * CommonUtils.CreateRandomNumber, with an optional disturbance zone outside the allowed range. It
 * then calls UpdateRandomCellStyle and UpdateStatInfo in that order. The stat cells are found
 * through cell variables named from the sheet and area bounds, and UpdateAveratePassRate later
 * pools the areas of all single- and multi-area formulas found in cell links to write an overall
 * rate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Utils;
using BraroRia.Links;
using BraroRia.Utils;

namespace BraroRia.Formulas
{
    /// <summary>
    /// Formula model for one random-fill area: fills cells with random values around an allowed
    /// range, marks out-of-range cells and writes check count, pass count and pass rate.
    /// </summary>
    public class SinglePingDingModel : FormulaModelBase
    {
        /// <summary>
        /// Sentinel multiple: together with both limits on and a 0..0 range it means the area is
        /// cleared instead of filled.
        /// </summary>
        private const double NoPassMultiple = 1.50;

        /// <summary>
        /// Area bounds are inclusive: Execute loops from StartCol to EndCol and from StartRow to
        /// EndRow, and the same four numbers plus Sheet make up every stat variable name for this
        /// area.
        /// </summary>
        public int StartCol { get; set; }

        public int StartRow { get; set; }

        public int EndCol { get; set; }

        public int EndRow { get; set; }

        /// <summary>
        /// Sheet index used for every cell of the area and as the leading number of each stat
        /// variable name.
        /// </summary>
        public int Sheet { get; set; }

        /// <summary>
        /// Lower bound of the allowed range. Analyze swaps it with AllowMaxValue when the text
        /// gives them reversed, and UpdateStatInfo treats it as inclusive when counting passes.
        /// </summary>
        public double AllowMinValue { get; set; }

        public double AllowMaxValue { get; set; }

        /// <summary>
        /// Still parsed as parameter 7 and written back by SerializeFormula, so the formula text
        /// keeps eleven parameters. Execute takes its disturbance percentage from the execute
        /// parameter instead.
        /// </summary>
        [Obsolete]
        public double PassRatePercent { get; set; }

        /// <summary>
        /// Factor used to widen the disturbance range on each unlimited side, capped by the execute
        /// parameter's NoPassMultiple. When it equals 1.50 with both limits on and a 0..0 range,
        /// Execute clears the area.
        /// </summary>
        public double OverweightMultiples { get; set; }

        /// <summary>
        /// When set, the lower disturbance bound equals the allowed minimum, so no value is
        /// generated below it. When clear, the lower bound is pushed below the minimum by the
        /// overweight factor.
        /// </summary>
        public bool LimitedMinValue { get; set; }

        /// <summary>
        /// When set, the upper disturbance bound equals the allowed maximum. When clear, it is
        /// pushed above the maximum by the overweight factor.
        /// </summary>
        public bool LimitedMaxValue { get; set; }

        /// <summary>
        /// Variable names are keyed by sheet and area bounds, so the stat cells must be named with
        /// exactly the same five numbers as the formula area.
        /// </summary>
        public static string GetPassRateVarName(CellArea randomArea)
        {
            return GetPassRateVarName(randomArea.Sheet, randomArea.StartCol, randomArea.StartRow, randomArea.EndCol,
                randomArea.EndRow);
        }

        /// <summary>
        /// Keyed the same way as the pass-rate name, for the cell that holds the number of passing
        /// values.
        /// </summary>
        public static string GetPassNumberVarName(CellArea randomArea)
        {
            return GetPassNumberVarName(randomArea.Sheet, randomArea.StartCol, randomArea.StartRow, randomArea.EndCol,
                randomArea.EndRow);
        }

        /// <summary>
        /// Keyed the same way, for the cell that holds the number of cells that parsed as numbers.
        /// </summary>
        public static string GetCheckNumberVarName(CellArea randomArea)
        {
            return GetCheckNumberVarName(randomArea.Sheet, randomArea.StartCol, randomArea.StartRow, randomArea.EndCol,
                randomArea.EndRow);
        }

        private static string GetPassRateVarName(int sheet, int startCol, int startRow, int endCol, int endRow)
        {
            // Example: sheet 1, area 2,3 to 8,3 gives "1&合格率[2,3,8,3]"; UpdateAveratePassRate2
            // finds rate cells by the "&合格率[" part.
            return string.Format("{0}&合格率[{1},{2},{3},{4}]", sheet, startCol, startRow, endCol, endRow);
        }

        /// <summary>
        /// Example: sheet 1, area 2,3 to 8,3 gives "1&amp;合格率数量[2,3,8,3]". This contains "&amp;合格率"
        /// but not "&amp;合格率[", so UpdateAveratePassRate2 does not take it for a rate cell.
        /// </summary>
        private static string GetPassNumberVarName(int sheet, int startCol, int startRow, int endCol, int endRow)
        {
            return string.Format("{0}&合格率数量[{1},{2},{3},{4}]", sheet, startCol, startRow, endCol, endRow);
        }

        private static string GetCheckNumberVarName(int sheet, int startCol, int startRow, int endCol, int endRow)
        {
            // Example: the same area gives "1&应测点数[2,3,8,3]". Only an exact match with an existing
            // cell variable lets UpdateStatInfo write the count.
            return string.Format("{0}&应测点数[{1},{2},{3},{4}]", sheet, startCol, startRow, endCol, endRow);
        }

        /// <summary>
        /// Counts only cells that parse as numbers; blank or text cells are neither checked nor
        /// failed. With isClear set, the three stat cells are emptied instead.
        /// </summary>
        public static void UpdateStatInfo(AxCell cell, CellArea randomArea, double allowMinValue, double allowMaxValue,
            int passRateDecimalDigits, bool isClear = false)
        {
            // Only the non-clear branch reads these positions; clear mode empties the stat cells
            // without looking at the area.
            var cellPositions = CellUtils.GetCellPositions(cell, randomArea);

            if (!isClear)
            {
                // Digits outside 0 to 3 fall back to a whole-number format.
                string passRateFormat = "0";

                if (passRateDecimalDigits == 0)
                {
                    passRateFormat = "0";
                }
                else if (passRateDecimalDigits == 1)
                {
                    passRateFormat = "0.0";
                }
                else if (passRateDecimalDigits == 2)
                {
                    passRateFormat = "0.00";
                }
                else if (passRateDecimalDigits == 3)
                {
                    passRateFormat = "0.000";
                }
                else
                {
                    passRateFormat = "0";
                }


                int checkNum = 0;
                int passNum = 0;
                foreach (var position in cellPositions)
                {
                    // Text is read as it appears while editing. It counts only if it is non-empty
                    // and double.TryParse accepts it under the current culture, so "/" or other
                    // text is left out of both counts.
                    string cellText = CellUtils.GetCellStringInEditing(cell, position);

                    double value;
                    if (!string.IsNullOrEmpty(cellText) && double.TryParse(cellText, out value))
                    {
                        checkNum++;

                        // Bounds are inclusive and used as given, so callers must pass min not
                        // above max or nothing passes.
                        if (value >= allowMinValue && value <= allowMaxValue)
                        {
                            passNum++;
                        }
                    }
                }

                // Example: 7 passes out of 9 checked gives 77.78 with 2 digits; an empty area
                // gives 0 and no division.
                double passRatePercent = checkNum > 0 ? passNum*100.0/checkNum : 0;
                // Math.Round uses banker's rounding by default, so 5 passes of 8 (62.5) with 0
                // digits gives 62, not 63. Rounding uses the given digits even above 3, while the
                // format falls back to "0", so 4 or more digits still display as a whole number.
                // Math.Round with digits accepts only 0 to 15.
                if (passRateDecimalDigits == 0)
                {
                    passRatePercent = Math.Round(passRatePercent);
                }
                else
                {
                    passRatePercent = Math.Round(passRatePercent, passRateDecimalDigits);
                }


                // If the sheet has no variable with this name, the lookup returns null and the
                // check count is simply not written.
                string checkNumberVariableName = GetCheckNumberVarName(randomArea.Sheet, randomArea.StartCol,
                    randomArea.StartRow, randomArea.EndCol, randomArea.EndRow);
                CellPosition checkNumberPostion = CellUtils.GetCellPositionByCellVar(cell, checkNumberVariableName);
                if (checkNumberPostion != null)
                {
                    // A zero count is written as an empty cell rather than "0".
                    if (checkNum > 0)
                    {
                        cell.S(checkNumberPostion.Col, checkNumberPostion.Row, checkNumberPostion.Sheet,
                            checkNum.ToString());
                    }
                    else
                    {
                        cell.S(checkNumberPostion.Col, checkNumberPostion.Row, checkNumberPostion.Sheet, string.Empty);
                    }
                }


                // The pass count follows the same rules: it is found by variable name, skipped
                // when the variable is absent, and written empty when zero.
                string passtNumberVariableName = GetPassNumberVarName(randomArea.Sheet, randomArea.StartCol,
                    randomArea.StartRow, randomArea.EndCol, randomArea.EndRow);
                CellPosition passtNumberPostion = CellUtils.GetCellPositionByCellVar(cell, passtNumberVariableName);
                if (passtNumberPostion != null)
                {
                    if (passNum > 0)
                    {
                        cell.S(passtNumberPostion.Col, passtNumberPostion.Row, passtNumberPostion.Sheet,
                            passNum.ToString());
                    }
                    else
                    {
                        cell.S(passtNumberPostion.Col, passtNumberPostion.Row, passtNumberPostion.Sheet, string.Empty);
                    }
                }

                // Example: 77.78 with format "0.00" is written as "77.78%". The decimal separator
                // comes from the current culture, which UpdateAveratePassRate2 later has to parse
                // back.
                string passRateVariableName = GetPassRateVarName(randomArea.Sheet, randomArea.StartCol,
                    randomArea.StartRow, randomArea.EndCol, randomArea.EndRow);
                CellPosition passRatePostion = CellUtils.GetCellPositionByCellVar(cell, passRateVariableName);
                if (passRatePostion != null)
                {
                    // A 0% rate is also shown as empty, so an area where every value failed looks
                    // the same as an unfilled one.
                    if (passRatePercent > 0)
                    {
                        cell.S(passRatePostion.Col, passRatePostion.Row, passRatePostion.Sheet,
                            (passRatePercent.ToString(passRateFormat) + "%"));
                    }
                    else
                    {
                        cell.S(passRatePostion.Col, passRatePostion.Row, passRatePostion.Sheet, string.Empty);
                    }
                }
            }
            else
            {
                // Clear mode empties whichever of the three stat cells exist. The area values
                // themselves are emptied by Execute before this runs.
                string checkNumberVariableName = GetCheckNumberVarName(randomArea.Sheet, randomArea.StartCol,
                    randomArea.StartRow, randomArea.EndCol, randomArea.EndRow);
                CellPosition checkNumberPostion = CellUtils.GetCellPositionByCellVar(cell, checkNumberVariableName);
                if (checkNumberPostion != null)
                {
                    cell.S(checkNumberPostion.Col, checkNumberPostion.Row, checkNumberPostion.Sheet, string.Empty);
                }


                string passtNumberVariableName = GetPassNumberVarName(randomArea.Sheet, randomArea.StartCol,
                    randomArea.StartRow, randomArea.EndCol, randomArea.EndRow);
                CellPosition passtNumberPostion = CellUtils.GetCellPositionByCellVar(cell, passtNumberVariableName);
                if (passtNumberPostion != null)
                {
                    cell.S(passtNumberPostion.Col, passtNumberPostion.Row, passtNumberPostion.Sheet, string.Empty);
                }

                string passRateVariableName = GetPassRateVarName(randomArea.Sheet, randomArea.StartCol,
                    randomArea.StartRow, randomArea.EndCol, randomArea.EndRow);
                CellPosition passRatePostion = CellUtils.GetCellPositionByCellVar(cell, passRateVariableName);
                if (passRatePostion != null)
                {
                    cell.S(passRatePostion.Col, passRatePostion.Row, passRatePostion.Sheet, string.Empty);
                }
            }
        }

        /// <summary>
        /// Sets the fail icon and red text per cell, or removes both when isClear is set or tagging
        /// is off.
        /// </summary>
        public static void UpdateRandomCellStyle(AxCell cell, SinglePingDingModel model, bool unPassRandomNumberShowTag,
            RandomFailNumberIconType randomFailNumberIconType, bool isClear)
        {
            // The area is rebuilt from the model's bounds, so the styled positions match the area
            // used for the stat cells.
            CellArea randomArea = new CellArea()
            {
                Sheet = model.Sheet,
                StartCol = model.StartCol,
                StartRow = model.StartRow,
                EndCol = model.EndCol,
                EndRow = model.EndRow
            };
            var cellPositions = CellUtils.GetCellPositions(cell, randomArea);

            // Image index -1 removes the cell image.
            Action<CellPosition> _CancelShowFailedIcon = position => { cell.SetCellImage(position.Col, position.Row, position.Sheet, -1, 2, 2, 2); };

            // Clearing resets the text to black rather than to an earlier colour, so any other
            // colour on these cells is replaced.
            Action<CellPosition> _CancelRedColor = position => { CellUtils.SetTextColor(cell, position.Sheet,position.Col, position.Row, Color.Black); };

            // Picks the fail marker by the icon type passed in; each known type has its own
            // CellUtils helper.
            Action<CellPosition> _ShowFailedIcon = position =>
            {
                switch (randomFailNumberIconType)
                {
                    case RandomFailNumberIconType.ShanJiaoXing:
                        CellUtils.SetCellShangJiaoImage(cell, position);
                        break;
                    case RandomFailNumberIconType.YuanXing:
                        CellUtils.SetCellYuanImage(cell, position);
                        break;
                    case RandomFailNumberIconType.FangXing:
                        CellUtils.SetCellFangImage(cell, position);
                        break;
                    case RandomFailNumberIconType.Kongbai:
                        CellUtils.SetCellKongBai(cell, position);
                        break;
                    default:
                        // Thrown for an enum value with no icon handler, so a new icon type needs
                        // a case here.
                        throw new ArgumentOutOfRangeException("randomFailNumberIconType");
                }
            };

            Action<CellPosition> _MakeTextRed = position => { CellUtils.SetTextColor(cell, position.Sheet,position.Col, position.Row, Color.Red); };

            if (!isClear)
            {
                // Bounds are reordered so a swapped min and max still mark the right cells.
                double allowMaxValue = Math.Max(model.AllowMaxValue, model.AllowMinValue);
                double allowMinValue = Math.Min(model.AllowMaxValue, model.AllowMinValue);

                // Each position is restyled on every run, so a cell that now passes has an earlier
                // icon and red text removed.
                for (int i = 0; i < cellPositions.Count; i++)
                {
                    var position = cellPositions[i];

                    if (unPassRandomNumberShowTag)
                    {
                        // Empty or text cells fail TryParse and keep isOk true, so they get
                        // neither the icon nor red text.
                        string cellString = CellUtils.GetCellString(cell, position);

                        bool isOk = true;
                        bool isErrorCell = false;

                        double cellDoubleValue;
                        // Text that does not parse counts as passing: icon and red colour are
                        // removed.
                        if (double.TryParse(cellString, out cellDoubleValue))
                        {
                            // The fail test is strict, so a value equal to min or max passes,
                            // matching the inclusive pass test in UpdateStatInfo.
                            if (cellDoubleValue > allowMaxValue || cellDoubleValue < allowMinValue)
                            {
                                isOk = false;
                                isErrorCell = true;
                            }
                        }


                        // isOk and isErrorCell are always set together, so the icon and the red
                        // text are applied or removed as a pair.
                        if (isOk)
                        {
                            _CancelShowFailedIcon(position);
                        }
                        else
                        {
                            _ShowFailedIcon(position);
                        }

                        if (isErrorCell)
                        {
                            _MakeTextRed(position);
                        }
                        else
                        {
                            _CancelRedColor(position);
                        }
                    }
                    else
                    {
                        // With tagging off, markers are removed even from out-of-range cells, so
                        // turning the option off cleans the area on the next run.
                        _CancelShowFailedIcon(position);
                        _CancelRedColor(position);
                    }
                }
            }
            else
            {
                // Clear mode removes markers from every position without reading any value.
                for (int i = 0; i < cellPositions.Count; i++)
                {
                    var position = cellPositions[i];

                    _CancelShowFailedIcon(position);
                    _CancelRedColor(position);
                }
            }
        }

        
        /// <summary>
        /// Averages the per-area rate cells, so it depends on UpdateStatInfo having written them
        /// first.
        /// </summary>
        [Obsolete("原来的方式，要依赖于每行的合格率，新的方式（UpdateAveratePassRate）直接从原始示例数中统计")]
        public static void UpdateAveratePassRate2(AxCell cell, int passRateDecimalDigits)
        {
            // Nothing is written unless a cell variable with exactly this name exists.
            var cellPosition = CellUtils.GetCellPositionByCellVar(cell, "平均合格率[]");

            if (cellPosition != null)
            {
                int rowCount = 0;
                double passRateTotal = 0;

                // Walks all variables, keeps only cell variables whose name contains the rate
                // marker, and reads each rate cell's current text.
                var varInfos = CellUtils.GetVarInfos(cell);
                foreach (var varInfo in varInfos)
                {
                    if (varInfo.Type == VarType.Cell)
                    {
                        if (varInfo.Name.IndexOf("&合格率[") == -1)
                        {
                            continue;
                        }

                        var posiiton = CellUtils.GetCellPositionByCellVar(cell, varInfo.Name);
                        string str = CellUtils.GetCellString(cell, posiiton);

                        // Strips the percent sign, so "77.78%" parses as 77.78. A null string
                        // stays null through the ?. chain, and TryParse then fails.
                        string text = str?.Replace("%", string.Empty)?.Trim();

                        double value;
                        // Rate cells that UpdateStatInfo left empty for 0% do not parse, so areas
                        // with no passes drop out of both the sum and the count.
                        if (double.TryParse(text, out value))
                        {
                            rowCount++;
                            passRateTotal = passRateTotal + value;
                        }
                    }
                }

                string textNew;
                // Example: rates 80 and 75 with 1 digit give 77.5%; with 0 digits, Math.Floor
                // gives 77%. With no parsable rates the target cell is emptied.
                if (rowCount > 0)
                {
                    if (passRateDecimalDigits <= 0)
                    {
                        // Zero or negative digits truncate here rather than round.
                        textNew = string.Format("{0}%", Math.Floor(passRateTotal/rowCount));
                    }
                    else
                    {
                        // The number is formatted with its default text, so trailing zeros are
                        // dropped: 77.50 shows as "77.5%".
                        textNew = string.Format("{0}%", Math.Round(passRateTotal/rowCount, passRateDecimalDigits));
                    }
                }
                else
                {
                    textNew = string.Empty;
                }

                CellUtils.SetCellString(cell, cellPosition, textNew);
            }
        }

        /// <summary>
        /// 计算平均合格率
        /// </summary>
        public static void UpdateAveratePassRate(AxCell cell, int passRateDecimalDigits)
        {
            // Unlike the older method, this pools the raw cells of every area, so each numeric
            // cell carries equal weight, whatever the size of its area.
            var cellPosition = CellUtils.GetCellPositionByCellVar(cell, "平均合格率[]");

            if (cellPosition != null)
            {
                List<CellPosition> allCheckPositions = new List<CellPosition>();
                // Formulas are read back from the cell link models and re-parsed with
                // Analyzer.AnalyzeModel.
                var links = LinkUtils.GetCellLinkModels(cell);
                foreach (var link in links)
                {
                    // Links with a null or empty formula list are skipped.
                    if (!CollectionUtils.HasLength(link.Formula))
                    {
                        continue;
                    }

                    foreach (var formulaText in link.Formula)
                    {
                        CellArea area = null;
                        // A link may hold several formulas; texts that are neither model are
                        // skipped.
                        var formulaModel = Analyzer.AnalyzeModel(formulaText);
                        if (formulaModel != null)
                        {
                            // Single and multiple models both carry the same five bounds. Any
                            // other model type, or a text that does not parse, leaves area null
                            // and adds nothing.
                            if (formulaModel is SinglePingDingModel)
                            {
                                var singlePingDingModel = (SinglePingDingModel) formulaModel;
                                area = new CellArea()
                                {
                                    Sheet = singlePingDingModel.Sheet,
                                    StartRow = singlePingDingModel.StartRow,
                                    StartCol = singlePingDingModel.StartCol,
                                    EndRow = singlePingDingModel.EndRow,
                                    EndCol = singlePingDingModel.EndCol,
                                };
                            }
                            else if (formulaModel is MultiplePingDingModel)
                            {
                                var multiplePingDingModel = (MultiplePingDingModel) formulaModel;
                                area = new CellArea()
                                {
                                    Sheet = multiplePingDingModel.Sheet,
                                    StartRow = multiplePingDingModel.StartRow,
                                    StartCol = multiplePingDingModel.StartCol,
                                    EndRow = multiplePingDingModel.EndRow,
                                    EndCol = multiplePingDingModel.EndCol,
                                };
                            }
                        }

                        if (area != null)
                        {
                            // Positions are appended without removing duplicates, so a cell in two
                            // overlapping formula areas is counted once for each area.
                            var allPositons = NortaNia.CellUtils.GetCellPositions(cell, area);
                            // The ?. guard makes a null list compare as not greater than 0, so it
                            // is skipped.
                            if (allPositons?.Count > 0)
                            {
                                allCheckPositions.AddRange(allPositons);
                            }
                        }
                    }
                }


                int totalCount = 0;
                int okCount = 0;

                foreach (var position in allCheckPositions)
                {
                    string text = CellUtils.GetCellString(cell, position);
                    double value;
                    // A cell counts only when it is non-empty and numeric, the same rule
                    // UpdateStatInfo uses for checked cells.
                    if (!string.IsNullOrEmpty(text) && double.TryParse(text, out value))
                    {
                        totalCount += 1;

                        // Passing is read from the cell image index, not from the values, so the
                        // icon state must be current before this runs.
                        if (cell.GetCellImageIndex(position.Col, position.Row, position.Sheet) != 0)
                        {
                            okCount += 1;
                        }
                    }
                }

                // Example: 18 ok cells of 20 numeric cells gives 90. With no numeric cells the
                // rate is 0, and the text below becomes empty.
                double passRatePercent = totalCount > 0 ? okCount*100.0/totalCount : 0;
                if (passRateDecimalDigits == 0)
                {
                    passRatePercent = Math.Round(passRatePercent);
                }
                else
                {
                    passRatePercent = Math.Round(passRatePercent, passRateDecimalDigits);
                }

                string textNew;
                if (totalCount > 0)
                {
                    // The rounded value uses its default text, so 90 prints as "90%", not
                    // "90.00%", whatever the digit setting.
                    textNew = string.Format("{0}%", passRatePercent);
                }
                else
                {
                    textNew = string.Empty;
                }

                CellUtils.SetCellString(cell, cellPosition, textNew);
            }
        }

        /// <summary>
        /// Expects exactly 11 parameters in the order written by SerializeFormula; any missing or
        /// unparsable one yields null.
        /// </summary>
        public override FormulaModelBase Analyze(string text)
        {
            string formulaName;
            string[] parameters;
            // SplitTypeAndParameters separates the formula name from its parameter list; a false
            // return rejects the text.
            if (!FormulaUtils.SplitTypeAndParameters(text, out formulaName, out parameters))
            {
                return null;
            }

            // The name comparison ignores case, so "singlepingding{...}" is accepted as well.
            if (!("SinglePingDing".Equals(formulaName, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            // The exact count of 11 rejects texts with extra or missing fields before any of them
            // is parsed.
            if (parameters == null || parameters.Length != 11)
            {
                return null;
            }

            SinglePingDingModel model = new SinglePingDingModel();

            int startCol;
            // ?? turns a missing parameter into an empty string, which TryParse rejects, so every
            // bad field returns null instead of throwing.
            if (int.TryParse(parameters[0] ?? string.Empty, out startCol))
            {
                model.StartCol = startCol;
            }
            else
            {
                return null;
            }

            int startRow;
            if (int.TryParse(parameters[1] ?? string.Empty, out startRow))
            {
                model.StartRow = startRow;
            }
            else
            {
                return null;
            }

            int endCol;
            if (int.TryParse(parameters[2] ?? string.Empty, out endCol))
            {
                model.EndCol = endCol;
            }
            else
            {
                return null;
            }

            int endRow;
            if (int.TryParse(parameters[3] ?? string.Empty, out endRow))
            {
                model.EndRow = endRow;
            }
            else
            {
                return null;
            }

            int sheet;
            if (int.TryParse(parameters[4] ?? string.Empty, out sheet))
            {
                model.Sheet = sheet;
            }
            else
            {
                return null;
            }

            double allowMinValue;
            // double.TryParse uses the current culture, as does string.Format in SerializeFormula,
            // so a serialized text reads back correctly on the same culture.
            if (double.TryParse(parameters[5] ?? string.Empty, out allowMinValue))
            {
                model.AllowMinValue = allowMinValue;
            }
            else
            {
                return null;
            }

            double allowMaxValue;
            if (double.TryParse(parameters[6] ?? string.Empty, out allowMaxValue))
            {
                model.AllowMaxValue = allowMaxValue;
            }
            else
            {
                return null;
            }

            double passRatePercent;
            if (double.TryParse(parameters[7] ?? string.Empty, out passRatePercent))
            {
                model.PassRatePercent = passRatePercent;
            }
            else
            {
                return null;
            }

            double overweightMultiples;
            if (double.TryParse(parameters[8] ?? string.Empty, out overweightMultiples))
            {
                model.OverweightMultiples = overweightMultiples;
            }
            else
            {
                return null;
            }

            bool limitedMinValue;
            // bool.TryParse accepts "True" and "False" in any case, which is what the boolean
            // fields print in SerializeFormula.
            if (bool.TryParse(parameters[9] ?? string.Empty, out limitedMinValue))
            {
                model.LimitedMinValue = limitedMinValue;
            }
            else
            {
                return null;
            }

            bool limitedMaxValue;
            if (bool.TryParse(parameters[10] ?? string.Empty, out limitedMaxValue))
            {
                model.LimitedMaxValue = limitedMaxValue;
            }
            else
            {
                return null;
            }

            // Min and max are stored in order so later code can rely on min not above max.
            var temp1 = Math.Max(model.AllowMaxValue, model.AllowMinValue);
            var temp2 = Math.Min(model.AllowMaxValue, model.AllowMinValue);
            // Example: min 10 and max 5 in the text become AllowMinValue 5 and AllowMaxValue 10.
            model.AllowMaxValue = temp1;
            model.AllowMinValue = temp2;

            return model;
        }

        /// <summary>
        /// Must stay in step with Analyze: same order, ";" separator, braces escaped as "{{" and
        /// "}}".
        /// </summary>
        public override string SerializeFormula()
        {
            // Example: area 2,3 to 8,3 on sheet 1, range 0..10, rate 90, multiple 1.5, both flags
            // off gives "SinglePingDing{2;3;8;3;1;0;10;90;1.5;False;False}".
            return string.Format("SinglePingDing{{{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10}}}", StartCol, StartRow,
                EndCol,
                EndRow, Sheet, AllowMinValue, AllowMaxValue, PassRatePercent, OverweightMultiples, LimitedMinValue,
                LimitedMaxValue);
        }

        /// <summary>
        /// Fills the chosen cells of the area with random numbers, then updates cell style and
        /// stats in that order, since both read the new values.
        /// </summary>
        public override void Execute(ExecuteParameter parameters1)
        {
            // The cast requires a RandomExecuteParameter; any other ExecuteParameter throws
            // InvalidCastException here.
            RandomExecuteParameter parameters = (RandomExecuteParameter) parameters1;

            // The selection is read once and is only consulted in SelectedCells mode.
            var selectedRange = CellUtils.GetSelectedArea(parameters.Cell);
            List<CellPosition> allPositions = new List<CellPosition>();

            //随机数生成区域
            for (int row = StartRow; row <= EndRow; row++)
            {
                for (int col = StartCol; col <= EndCol; col++)
                {
                    int sheet = Sheet;
                    bool include = false;
                    // A fill mode outside these three cases leaves include false, so the cell is
                    // skipped.
                    switch (parameters.RandomFillingRange)
                    {
                        case RandomFillingRangeType.All:
                            include = true;
                            break;
                        case RandomFillingRangeType.HasValueCells:
                            //手动填写的单元格中含有数据
                            string str = StringUtils.Trim(parameters.Cell.GetCellString(col, row, sheet));
                            // "/" marks a deliberately empty cell, so it is not filled.
                            if (!string.IsNullOrEmpty(str) && str != "/")
                            {
                                include = true;
                            }

                            break;
                        case RandomFillingRangeType.SelectedCells:
                            //在被选择的单元格中
                            if (CellUtils.CheckAreaIncludePostion(selectedRange,
                                new CellPosition() {Sheet = sheet, Col = col, Row = row}))
                            {
                                include = true;
                            }

                            break;
                    }

                    if (include)
                    {
                        allPositions.Add(new CellPosition() {Sheet = sheet, Col = col, Row = row});
                    }

                    // Skips to the end of a merged range so a merged block is filled once, at its
                    // top-left cell.
                    var endPosition = CellUtils.GetMergeRangeEndPosition(parameters.Cell, sheet, col, row);
                    // Setting col to the end column before col++ moves the loop to the first
                    // column past the merged block.
                    col = endPosition.Col;
                }
            }

            // With no target cells, the method returns before touching values, styles or stats.
            if (allPositions.Count == 0)
            {
                return;
            }

            //第一步：先生成数字
            var unPass = false;
            // The sentinel combination clears the cells instead of generating values; style and
            // stats are then cleared too.
            if (LimitedMinValue && LimitedMaxValue && AllowMinValue == 0.0 && AllowMaxValue == 0
                && OverweightMultiples == NoPassMultiple)
            {
                unPass = true;
            }
            if (!unPass)
            {
                //允许值（从最大最小值来计算
                double allowMaxValue = Math.Max(AllowMaxValue, AllowMinValue);
                double allowMinValue = Math.Min(AllowMaxValue, AllowMinValue);

                //干扰比
                double noPassRate = Math.Min(parameters.NoPassMultiple, OverweightMultiples);

                //干扰上限
                double disturbMaxValue;
                // The widening factor is the smaller of the execute parameter's NoPassMultiple and
                // OverweightMultiples, so either one can cap it. A factor below 1 would pull the
                // disturbance bound inside the allowed range.
                if (LimitedMaxValue)
                {
                    //有合格上限
                    disturbMaxValue = allowMaxValue;
                }
                else
                {
                    // Example: max 10, multiple 1.5 gives a disturbance ceiling of 10 + 10 × 0.5 =
                    // 15; Abs keeps the range widening for negative bounds.
                    disturbMaxValue = allowMaxValue + Math.Abs(allowMaxValue)*(noPassRate - 1);
                }

                //干扰下限
                double disturbMinValue;
                if (LimitedMinValue)
                {
                    //有合格下限
                    disturbMinValue = allowMinValue;
                }
                else
                {
                    // Example: min 2 with factor 1.5 gives 2 − 2 × 0.5 = 1. A min of 0 gives no
                    // room below, since Abs(0) is 0.
                    disturbMinValue = allowMinValue - Math.Abs(allowMinValue)*(noPassRate - 1);
                }

                //有几个在干扰区范围里
                int disturbRate;
                // When both sides are limited there is no disturbance zone, so all values are
                // generated inside the allowed range.
                if (disturbMinValue < allowMinValue || disturbMaxValue > allowMaxValue)
                {
                    // The percentage from GetPassPercentFunc becomes disturbRate, from which
                    // disturbCount is derived for CreateRandomNumber.
                    disturbRate = parameters.GetPassPercentFunc();
                }
                else
                {
                    // 100 percent makes disturbCount equal to the number of target cells.
                    disturbRate = 100;
                }

                // Rounded up: 7 cells at 90% gives ceiling of 6.3, so 7.
                int disturbCount = Convert.ToInt32(Math.Ceiling((1.0*allPositions.Count*disturbRate)/100));

                // Ranges within -2..2 use their own precision so small values keep enough
                // decimals.
                int precision = (allowMinValue >= -2 && allowMaxValue <= 2)
                    ? parameters.RandomLess2Precision
                    : parameters.RandomPrecision;
                // Values are consumed by index below, so the returned list must hold at least one
                // value per target position.
                var allRandomValues = CommonUtils.CreateRandomNumber(allPositions.Count, disturbCount, precision,
                    allowMinValue, allowMaxValue, disturbMinValue, disturbMaxValue);

                for (int i = 0; i < allPositions.Count; i++)
                {
                    var position = allPositions[i];
                    double randomValue = allRandomValues[i];

                    // Generated values are written through D as numbers, while the clearing branch
                    // writes empty text through S.
                    parameters.Cell.D(position.Col, position.Row, position.Sheet, Convert.ToDouble(randomValue));
                }
            }
            else
            {
                for (int i = 0; i < allPositions.Count; i++)
                {
                    var position = allPositions[i];

                    // The sentinel path empties only the chosen target cells, not merged blocks
                    // beyond their top-left cell.
                    parameters.Cell.S(position.Col, position.Row, position.Sheet, string.Empty);
                }
            }


            //第二步：修改单元格显示状态
            UpdateRandomCellStyle(parameters.Cell, this, parameters.UnPassRandomNumberShowTag,
                parameters.FailNumberIcon, unPass);

            //第三步：计算统计数据
            UpdateStatInfo(parameters.Cell,
                new CellArea() {Sheet = Sheet, StartCol = StartCol, StartRow = StartRow, EndCol = EndCol, EndRow = EndRow},
                AllowMinValue, AllowMaxValue, parameters.PassRateDecimalDigits, unPass);
        }

    }
}
