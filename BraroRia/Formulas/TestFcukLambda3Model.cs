/*
 * Parses the TestFcukLambda3 formula text and, when executed, passes the value GetFcukLambda3
 * gives for the cell directly to WriteResult for the target cell.
 */
using System;
using BraroRia.Utils;

namespace BraroRia.Formulas
{
    public class TestFcukLambda3Model : TestModelBase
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

            if (!("TestFcukLambda3".Equals(formulaName, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            return new TestFcukLambda3Model();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            WriteResult(parameters.Cell, parameters.Col, parameters.Row, GetFcukLambda3(parameters.Cell));
        }

        public override string SerializeFormula()
        {
            return "TestFcukLambda3{}";
        }
    }
}
