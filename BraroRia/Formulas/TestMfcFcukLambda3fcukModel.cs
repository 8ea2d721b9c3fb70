/*
 * Formula model matched by the name TestMfcFcukLambda3fcuk. It writes a comparison sign showing
 * whether the mean of the MZJDZ values reaches fcuk × lambda3.
 */
using System;

namespace BraroRia.Formulas
{
    public class TestMfcFcukLambda3fcukModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            if (!BraroRia.Utils.FormulaUtils.SplitTypeAndParameters(text, out var funcName, out var funcParams))
            {
                return null;
            }

            if (!"TestMfcFcukLambda3fcuk".Equals(funcName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return new TestMfcFcukLambda3fcukModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            string result;
            // Null only for an empty area or a missing or non-numeric fcuk; the count of values
            // plays no part.
            bool? condition = GetMfcFcukLambda3fcuk(parameters.Cell);
            if (condition != null)
            {
                // For example, fcuk 30 gives a threshold of 30 × 1.15 = 34.5, so a mean of 35
                // writes ≥ and a mean of 34 writes <.
                result = condition.Value ? "≥" : "<";
            }
            else
            {
                result = string.Empty;
            }

            base.WriteResult(parameters.Cell, parameters.Col, parameters.Row, result);
        }

        public override string SerializeFormula()
        {
            return "TestMfcFcukLambda3fcuk{}";
        }
    }
}
