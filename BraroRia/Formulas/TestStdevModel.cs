/*
 * Formula model matched by the name TestStdev; it writes the floored sample standard deviation of
 * the MZJDZ values into its target cell on every sheet.
 */
using System;

namespace BraroRia.Formulas
{
    public class TestStdevModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            // Unsplittable text is no match and yields null; any parameters are ignored.
            if (!BraroRia.Utils.FormulaUtils.SplitTypeAndParameters(text, out var funcName, out var funcParams))
            {
                return null;
            }

            if (!"TestStdev".Equals(funcName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return new TestStdevModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            // An empty area writes empty text; a single value, or any spread below 2.5, writes
            // 2.5.
            base.WriteResult(parameters.Cell, parameters.Col, parameters.Row, GetStdev(parameters.Cell));
        }

        public override string SerializeFormula()
        {
            return "TestStdev{}";
        }
    }
}
