/*
 * Parses the TestAverage formula text and, when executed, writes the mean of the cell's number
 * list into the target cell, rounded to one decimal place.
 */
using System;
using SyroRex.Utils;
using BraroRia.Utils;

namespace BraroRia.Formulas
{
    /// <summary>
    /// 平均值
    /// </summary>
    public class TestAverageModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            string formulaName;
            string[] parameters;
            if (!FormulaUtils.SplitTypeAndParameters(text, out formulaName, out parameters))
            {
                return null;
            }

            // The name is compared without regard to case, so testaverage also matches; any other
            // name returns null.
            if (!("TestAverage".Equals(formulaName, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            return new TestAverageModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            double[] doubles = GetMZJDZList(parameters.Cell);

            double? average = CollectionUtils.Average(doubles, m => m);
            // When Average has no value the cell gets an empty string; Math.Round uses banker's
            // rounding, so 2.25 becomes 2.2, and ToString follows the current culture's decimal
            // separator.
            string text = average.HasValue ? Math.Round(average.Value, 1).ToString() : string.Empty;

            WriteResult(parameters.Cell, parameters.Col, parameters.Row, text);
        }

        public override string SerializeFormula()
        {
            return "TestAverage{}";
        }
    }
}
