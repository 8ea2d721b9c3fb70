/*
 * Parses the TestFcuMinLambda2fcuk formula text and, when executed, turns the cell's true, false
 * or missing check result into a comparison sign written to the target cell.
 */
using System;
using BraroRia.Utils;

namespace BraroRia.Formulas
{
    public class TestFcuMinLambda2fcukModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            string formulaName;
            string[] parameters;
            // Null signals no match: the text failed to split or named another formula, compared
            // ignoring case.
            if (!FormulaUtils.SplitTypeAndParameters(text, out formulaName, out parameters))
            {
                return null;
            }

            if (!("TestFcuMinLambda2fcuk".Equals(formulaName, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            return new TestFcuMinLambda2fcukModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            string v;
            var b = GetFcuMinLambda2fcuk(parameters.Cell);
            // True is written as ≥ and false as <, while a missing result leaves an empty string.
            if (b != null)
            {
                v = b.Value ? "≥" : "<";
            }
            else
            {
                v = string.Empty;
            }

            WriteResult(parameters.Cell, parameters.Col, parameters.Row, v);
        }

        public override string SerializeFormula()
        {
            // The text form is the same name Analyze checks for, followed by empty braces.
            return "TestFcuMinLambda2fcuk{}";
        }
    }
}
