/*
 * Parses the TestFcukLambda2 formula text and, when executed, passes the value GetFcukLambda2
 * gives for the cell directly to WriteResult for the target cell.
 */
using System;
using BraroRia.Utils;

namespace BraroRia.Formulas
{
    public class TestFcukLambda2Model : TestModelBase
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

            if (!("TestFcukLambda2".Equals(formulaName, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            return new TestFcukLambda2Model();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            WriteResult(parameters.Cell, parameters.Col, parameters.Row, GetFcukLambda2(parameters.Cell));
        }

        public override string SerializeFormula()
        {
            return "TestFcukLambda2{}";
        }
    }
}
