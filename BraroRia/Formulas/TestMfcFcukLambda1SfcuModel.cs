/*
 * Formula model matched by the name TestMfcFcukLambda1Sfcu. It writes a comparison sign showing
 * whether the mean of the MZJDZ values reaches fcuk + lambda1 × stdev.
 */
using System;

namespace BraroRia.Formulas
{
    public class TestMfcFcukLambda1SfcuModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            if (!BraroRia.Utils.FormulaUtils.SplitTypeAndParameters(text, out var funcName, out var funcParams))
            {
                return null;
            }

            if (!"TestMfcFcukLambda1Sfcu".Equals(funcName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return new TestMfcFcukLambda1SfcuModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            string result;
            // Null when the area is empty, when fcuk is missing, or when there are fewer than 10
            // values, since lambda1 needs at least 10.
            bool? condition = GetMfcFcukLambda1Sfcu(parameters.Cell);
            if (condition != null)
            {
                // For example, fcuk 30 with 12 values of stdev 4 gives a threshold of 34.6, so a
                // mean of 35 writes ≥ and a mean of 34 writes <.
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
            return "TestMfcFcukLambda1Sfcu{}";
        }
    }
}
