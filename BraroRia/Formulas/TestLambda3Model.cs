/*
 * Formula model matched by the name TestLambda3; it writes the fcuk-based lambda3 factor into its
 * target cell on every sheet.
 */
using System;

namespace BraroRia.Formulas {
    public class TestLambda3Model : TestModelBase {
        public override FormulaModelBase Analyze(string text) {
            if (!BraroRia.Utils.FormulaUtils.SplitTypeAndParameters(text, out var funcName, out var funcParams)) {
                return null;
            }

            // The name is compared case-insensitively, so "testlambda3" also matches.
            if (!"TestLambda3".Equals(funcName, StringComparison.OrdinalIgnoreCase)) {
                return null;
            }

            return new TestLambda3Model();
        }

        public override void Execute(ExecuteParameter parameters) {
            // Writes 1.15 for fcuk below 60 and 1.1 otherwise; writes empty text when fcuk is
            // missing or not numeric.
            base.WriteResult(parameters.Cell, parameters.Col, parameters.Row, GetLambda3(parameters.Cell));
        }

        public override string SerializeFormula() {
            return "TestLambda3{}";
        }
    }
}
