/*
 * Formula model matched by the name TestStand; it writes the linked fcuk value into its target
 * cell on every sheet.
 */
using System;

namespace BraroRia.Formulas
{
    public class TestStandModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            // Unsplittable text is no match and yields null; any parameters are ignored.
            if (!BraroRia.Utils.FormulaUtils.SplitTypeAndParameters(text, out var funcName, out var funcParams))
            {
                return null;
            }

            if (!"TestStand".Equals(funcName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return new TestStandModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            // Stored as a double through the nullable overload; with no d201, d202 or d203 link,
            // or with non-numeric text, the cell is left empty.
            base.WriteResult(parameters.Cell, parameters.Col, parameters.Row, GetFcuk(parameters.Cell));
        }

        public override string SerializeFormula()
        {
            return "TestStand{}";
        }
    }
}
