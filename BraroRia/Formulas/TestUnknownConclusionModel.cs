/*
 * Formula model matched by the name TestUnknownConclusion. It writes a qualified or not-qualified
 * text only when there are 10 or more MZJDZ values, and otherwise writes empty text.
 */
using System;

namespace BraroRia.Formulas
{
    public class TestUnknownConclusionModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            if (!BraroRia.Utils.FormulaUtils.SplitTypeAndParameters(text, out var funcName, out var funcParams))
            {
                return null;
            }

            if (!"TestUnknownConclusion".Equals(funcName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return new TestUnknownConclusionModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            string result = string.Empty;
            double[] numbers = GetMZJDZList(parameters.Cell);
            if (SyroRex.Utils.CollectionUtils.HasLength(numbers))
            {
                // Fewer than 10 values leave the result empty, so this model judges only the
                // large-count rule.
                if (numbers.Length >= 10)
                {
                    // Both mean ≥ fcuk + lambda1 × stdev and minimum ≥ lambda2 × fcuk must hold;
                    // for example, fcuk 30 with 20 values of stdev 3 needs a mean of at least
                    // 32.85 and a minimum of at least 25.5.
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
            return "TestUnknownConclusion{}";
        }
    }
}
