/*
 * Formula model matched by the name TestLambda2; it writes the base class's count-based lambda2
 * factor into its target cell on every sheet.
 */
using System;

namespace BraroRia.Formulas
{
    public class TestLambda2Model : TestModelBase
    {

        public override FormulaModelBase Analyze(string text)
        {
            // Text that cannot be split is no match and yields null; any parameters are ignored.
            if (!BraroRia.Utils.FormulaUtils.SplitTypeAndParameters(text, out var funcName, out var funcParams))
            {
                return null;
            }

            if (!"TestLambda2".Equals(funcName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return new TestLambda2Model();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            // Fewer than 10 MZJDZ values give a null factor, which the nullable overload writes as
            // empty text.
            base.WriteResult(parameters.Cell, parameters.Col, parameters.Row, GetLambda2(parameters.Cell));
        }

        public override string SerializeFormula()
        {
            return "TestLambda2{}";
        }
    }
}
