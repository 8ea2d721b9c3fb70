/*
 * Holds the eleven settings of a "MultiplePingDing" formula, reads them from formula text and
 * writes them back, and runs them only for cells in the right column. Analyze splits the text with
 * FormulaUtils.SplitTypeAndParameters, checks the type name and the parameter count, and parses
 * each field in a fixed order. It then swaps the two tolerance bounds if needed so that
 * AllowMaxValue is never below AllowMinValue. SerializeFormula writes the fields in the same order
 * Analyze reads them, so its output can be parsed again. Execute copies every setting into a new
 * SinglePingDingModel and runs it, but only when the current cell lines up with
 * MultiplePingDingPosition.
 */
using BraroRia.Utils;
using System;
using System.Linq;
using SyroRex;

namespace BraroRia.Formulas
{
    /// <summary>
    /// 多倍数随机赋值
    /// </summary>
    public class MultiplePingDingModel : FormulaModelBase
    {
        /// <summary>
        /// 大于该列为赋值单元格
        /// </summary>
        public int StartCol { get; set; }

        /// <summary>
        /// 大于该行为赋值单元格
        /// </summary>
        public int StartRow { get; set; }

        /// <summary>
        /// Parsed from the third parameter; here it is only copied on to the SinglePingDingModel.
        /// </summary>
        public int EndCol { get; set; }

        /// <summary>
        /// Parsed from the fourth parameter; here it is only copied on to the SinglePingDingModel.
        /// </summary>
        public int EndRow { get; set; }

        /// <summary>
        /// 工作表
        /// </summary>
        public int Sheet { get; set; }

        /// <summary>
        /// 允许的误差正值
        /// </summary>
        public double AllowMinValue { get; set; }

        /// <summary>
        /// 允许的误差负值
        /// </summary>
        public double AllowMaxValue { get; set; }

        /// <summary>
        /// 应有的合格率百分比
        /// </summary>
        public double PassRatePercent { get; set; }

        /// <summary>
        /// 名义值负数的时候超重倍数
        /// </summary>
        public double OverweightMultiples { get; set; }

        /// <summary>
        /// 已经达到最小值
        /// </summary>
        public bool LimitedMinValue { get; set; }

        /// <summary>
        /// 已经达到最大值
        /// </summary>
        public bool LimitedMaxValue { get; set; }

        /// <summary>
        /// 解析模型
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public override FormulaModelBase Analyze(string text)
        {
            string type;
            string[] parameters;
            // Any failure below returns null rather than a partly filled model, so
            // Analyzer.AnalyzeModel also yields null.
            if (!FormulaUtils.SplitTypeAndParameters(text, out type, out parameters))
                return null;
            // The type name is compared case-insensitively, matching the prefix test in Analyzer.
            if (!"MultiplePingDing".Equals(type, StringComparison.OrdinalIgnoreCase))
                return null;
            // Exactly eleven parameters are required; ten or twelve are both rejected.
            if (parameters == null || parameters.Length != 11)
                return null;

            MultiplePingDingModel model = new MultiplePingDingModel();
            int col;
            // The `?? string.Empty` turns a null element into an ordinary parse failure.
            if (int.TryParse(parameters[0] ?? string.Empty, out col))
                model.StartCol = col;
            else
                return null;
            int row;
            if (int.TryParse(parameters[1] ?? string.Empty, out row))
                model.StartRow = row;
            else
                return null;
            int endCol;
            if (int.TryParse(parameters[2] ?? string.Empty, out endCol))
                model.EndCol = endCol;
            else
                return null;
            int endRow;
            if (int.TryParse(parameters[3] ?? string.Empty, out endRow))
                model.EndRow = endRow;
            else
                return null;
            int sheet;
            if (int.TryParse(parameters[4] ?? string.Empty, out sheet))
                model.Sheet = sheet;
            else
                return null;
            double allowMinValue;
            // double.TryParse uses the current culture, which is the same culture SerializeFormula
            // formats with.
            if (double.TryParse(parameters[5] ?? string.Empty, out allowMinValue))
                model.AllowMinValue = allowMinValue;
            else
                return null;
            double allowMaxValue;
            if (double.TryParse(parameters[6] ?? string.Empty, out allowMaxValue))
                model.AllowMaxValue = allowMaxValue;
            else
                return null;
            double passRatePercent;
            if (double.TryParse(parameters[7] ?? string.Empty, out passRatePercent))
                model.PassRatePercent = passRatePercent;
            else
                return null;
            double overweightMultiples;
            if (double.TryParse(parameters[8] ?? string.Empty, out overweightMultiples))
                model.OverweightMultiples = overweightMultiples;
            else
                return null;
            bool limitedMinValue;
            // bool.TryParse accepts "true" or "false" in any letter case, but "1" or "0" fail.
            if (bool.TryParse(parameters[9] ?? string.Empty, out limitedMinValue))
                model.LimitedMinValue = limitedMinValue;
            else
                return null;
            bool limitedMaxValue;
            if (bool.TryParse(parameters[10] ?? string.Empty, out limitedMaxValue))
                model.LimitedMaxValue = limitedMaxValue;
            else
                return null;

            /////设置真正的最大值和最小值
            double maxValue = Math.Max(model.AllowMaxValue, model.AllowMinValue);
            // Example: a sixth parameter of 5 and a seventh of -3 give AllowMinValue -3 and
            // AllowMaxValue 5, whichever order they were written in.
            double minValue = Math.Min(model.AllowMaxValue, model.AllowMinValue);
            model.AllowMaxValue = maxValue;
            model.AllowMinValue = minValue;
            return model;
        }


        public override void Execute(ExecuteParameter parameters1)
        {
            // The cast throws InvalidCastException if the caller passes a plain ExecuteParameter.
            var parameters = (RandomExecuteParameter)parameters1;
            // Without a multiple start position, nothing is executed.
            if (parameters.MultiplePingDingPosition != null)
            {
                Boolean flag=false;
                var MergeSC = 0;
                var MergeHC = 0;
                var MergerCol1 = 0;
                // These receive the merged range's bounds from GetMergeRange2.
                var MergerRow1 = 0;

                //找到合并单元格的起始和结束-并判断序号位置是否在合并单元格内
                if (parameters.Cell.GetMergeRange2(parameters.Col, parameters.Row, ref MergeSC, ref MergeHC, ref MergerCol1, ref MergerRow1, parameters.Sheet)==1)
                {
                    //优先判断是否在合并单元格内
                    if (parameters.MultiplePingDingPosition.Col >= MergeSC && parameters.MultiplePingDingPosition.Col <= MergerCol1)
                    {
                        // When GetMergeRange2 returns 1, only columns are compared, inclusively,
                        // and rows are ignored. For example, a merge spanning columns 3 to 5
                        // matches a start column of 4.
                        flag = true;
                    }
                }
                else
                {
                    //不在合并单元格里面就判断是否同列
                    flag = parameters.MultiplePingDingPosition.Col == parameters.Col;
                }
                // If flag is false, the cell is left untouched.
                if (flag)
                {
                    // All eleven settings are copied, and the same parameters object is passed on,
                    // so the single model works on the same cell and sheet.
                    SinglePingDingModel pingDingModel = new SinglePingDingModel();
                    pingDingModel.AllowMaxValue = this.AllowMaxValue;
                    pingDingModel.AllowMinValue = this.AllowMinValue;
                    pingDingModel.EndCol = this.EndCol;
                    pingDingModel.EndRow = this.EndRow;
                    pingDingModel.LimitedMaxValue = this.LimitedMaxValue;
                    pingDingModel.LimitedMinValue = this.LimitedMinValue;
                    pingDingModel.OverweightMultiples = this.OverweightMultiples;
                    pingDingModel.PassRatePercent = this.PassRatePercent;
                    pingDingModel.Sheet = this.Sheet;
                    pingDingModel.StartCol = this.StartCol;
                    pingDingModel.StartRow = this.StartRow;
                    pingDingModel.Execute(parameters);
                }
            }
        }

        /// <summary>
        /// 指令模型序列化
        /// </summary>
        /// <returns></returns>
        public override string SerializeFormula()
        {
            // The doubled braces produce literal braces. Example output:
            // "MultiplePingDing{1;2;3;4;0;-3;5;90;2;False;True}". The booleans come out as "False"
            // and "True", which bool.TryParse reads back.
            return $"MultiplePingDing{{{StartCol};{StartRow};{EndCol};{EndRow};{Sheet};{AllowMinValue};{AllowMaxValue};{PassRatePercent};{OverweightMultiples};{LimitedMinValue};{LimitedMaxValue}}}";
        }
    }
}
