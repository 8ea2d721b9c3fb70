/*
 * Formula model matched by the name TestMin; it writes the smallest MZJDZ value, rounded to one
 * decimal, as text into its target cell on every sheet.
 */
using System;
using System.Linq;

namespace BraroRia.Formulas
{
    public class TestMinModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            if (!BraroRia.Utils.FormulaUtils.SplitTypeAndParameters(text, out var funcName, out var funcParams))
            {
                return null;
            }

            if (!"TestMin".Equals(funcName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return new TestMinModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            double? min = null;
            double[] numbers = GetMZJDZList(parameters.Cell);
            // An empty area leaves min null, so the cell receives empty text.
            if (SyroRex.Utils.CollectionUtils.HasLength(numbers))
            {
                min = SyroRex.Utils.CollectionUtils.Min(numbers, m => m);
            }

            // Rounds with Math.Round's default to-even midpoint rule and formats in the current
            // culture; for example, 27.84 becomes "27.8".
            string result = min.HasValue ? Math.Round(min.Value, 1).ToString() : string.Empty;
            base.WriteResult(parameters.Cell, parameters.Col, parameters.Row, result);
        }

        public override string SerializeFormula()
        {
            return "TestMin{}";
        }
    }
}
