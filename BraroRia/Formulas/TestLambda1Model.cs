/*
 * Parses the TestLambda1 formula text and, when executed, passes the value GetLambda1 gives for
 * the cell directly to WriteResult for the target cell.
 */
using System;
using BraroRia.Utils;

namespace BraroRia.Formulas
{
    public class TestLambda1Model : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            string formulaName;
            string[] parameters;
            // Null means no match: the text failed to split, or its name, compared ignoring case,
            // is another formula's; a match yields a fresh instance.
            if (!FormulaUtils.SplitTypeAndParameters(text, out formulaName, out parameters))
            {
                return null;
            }

            if (!("TestLambda1".Equals(formulaName, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            return new TestLambda1Model();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            WriteResult(parameters.Cell, parameters.Col, parameters.Row, GetLambda1(parameters.Cell));
        }

        public override string SerializeFormula()
        {
            return "TestLambda1{}";
        }
    }
}
