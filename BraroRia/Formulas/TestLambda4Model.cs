/*
 * Formula model matched by the name TestLambda4; it writes the lambda4 factor into its target cell
 * on every sheet.
 */
using System;

namespace BraroRia.Formulas
{
    public class TestLambda4Model : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            // Unsplittable text is no match and yields null; any parameters are ignored.
            if (!BraroRia.Utils.FormulaUtils.SplitTypeAndParameters(text, out var funcName, out var funcParams))
            {
                return null;
            }

            if (!"TestLambda4".Equals(funcName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return new TestLambda4Model();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            // Lambda4 is a constant 0.95 once fcuk parses, so the cell shows either 0.95 or empty
            // text.
            base.WriteResult(parameters.Cell, parameters.Col, parameters.Row, GetLambda4(parameters.Cell));
        }

        public override string SerializeFormula()
        {
            return "TestLambda4{}";
        }
    }
}
