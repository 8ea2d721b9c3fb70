/*
 * Parses the TestFcukLambda4 formula text and, when executed, passes the value GetFcukLambda4
 * gives for the cell directly to WriteResult for the target cell.
 */
using System;
using BraroRia.Utils;

namespace BraroRia.Formulas
{
    public class TestFcukLambda4Model : TestModelBase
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

            if (!("TestFcukLambda4".Equals(formulaName, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            return new TestFcukLambda4Model();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            WriteResult(parameters.Cell, parameters.Col, parameters.Row, GetFcukLambda4(parameters.Cell));
        }

        public override string SerializeFormula()
        {
            return "TestFcukLambda4{}";
        }
    }
}
