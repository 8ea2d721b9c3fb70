/*
 * Formula model matched by the name TestMultipleCountConclusion. It writes a qualified or
 * not-qualified text into its target cell, and the rule set it applies depends on how many MZJDZ
 * values exist.
 */
using System;

namespace BraroRia.Formulas
{
    public class TestMultipleCountConclusionModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            if (!BraroRia.Utils.FormulaUtils.SplitTypeAndParameters(text, out var funcName, out var funcParams))
            {
                return null;
            }

            if (!"TestMultipleCountConclusion".Equals(funcName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return new TestMultipleCountConclusionModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            string result = string.Empty;
            double[] numbers = GetMZJDZList(parameters.Cell);
            // With no values the result stays empty, which writes empty text on every sheet.
            if (SyroRex.Utils.CollectionUtils.HasLength(numbers))
            {
                // Under 10 values, the mean must reach fcuk × lambda3 and the minimum must reach
                // 0.95 × fcuk; for example, fcuk 30 needs a mean of at least 34.5 and a minimum of
                // at least 28.5.
                if (numbers.Length < 10)
                {
                    // Comparing with true makes a null check, such as one caused by a missing
                    // fcuk, count as failure and write the not-qualified text.
                    if (GetMfcFcukLambda3fcuk(parameters.Cell) == true &&
                    GetFcuMinLambda4fcuk(parameters.Cell) == true)
                    {
                        result = "混凝土强度合格";
                    }
                    else
                    {
                        result = "混凝土强度不合格";
                    }
                }
                else
                {
                    // With 10 or more values, the mean must reach fcuk + lambda1 × stdev and the
                    // minimum must reach lambda2 × fcuk; for example, fcuk 30 with 12 values of
                    // stdev 4 needs a mean of at least 34.6 and a minimum of at least 27.
                    if (GetMfcFcukLambda1Sfcu(parameters.Cell) == true &&
                    GetFcuMinLambda2fcuk(parameters.Cell) == true)
                    {
                        result = "混凝土强度合格";
                    }
                    else 
                    {
                        result = "混凝土强度不合格";
                    }
                }
            }

            WriteResult(parameters.Cell, parameters.Col, parameters.Row, result);
        }

        public override string SerializeFormula()
        {
            return "TestMultipleCountConclusion{}";
        }
    }
}
