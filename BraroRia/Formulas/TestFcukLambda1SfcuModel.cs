/*
 * Parses the TestFcukLambda1Sfcu formula text and, when executed, writes the value
 * GetFcukLambda1Sfcu gives for the cell straight into the target cell, with no conversion here.
 */
using System;
using BraroRia.Utils;

namespace BraroRia.Formulas
{
    public class TestFcukLambda1SfcuModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            string formulaName;
            string[] parameters;
            // Null means no match, from failed splitting or another name; the name is compared
            // ignoring case, and the new instance carries nothing from the text.
            if (!FormulaUtils.SplitTypeAndParameters(text, out formulaName, out parameters))
            {
                return null;
            }

            if (!("TestFcukLambda1Sfcu".Equals(formulaName, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            return new TestFcukLambda1SfcuModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            WriteResult(parameters.Cell, parameters.Col, parameters.Row, GetFcukLambda1Sfcu(parameters.Cell));
        }

        public override string SerializeFormula()
        {
            return "TestFcukLambda1Sfcu{}";
        }
    }
}
