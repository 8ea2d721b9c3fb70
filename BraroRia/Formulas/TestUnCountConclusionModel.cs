/*
 * Formula model matched by the name TestUnCountConclusion. It writes a qualified or not-qualified
 * text only when there are fewer than 10 MZJDZ values, and otherwise writes empty text.
 */
using System;

namespace BraroRia.Formulas
{
    public class TestUnCountConclusionModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            if (!BraroRia.Utils.FormulaUtils.SplitTypeAndParameters(text, out var funcName, out var funcParams))
            {
                return null;
            }

            if (!"TestUnCountConclusion".Equals(funcName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return new TestUnCountConclusionModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            string result = string.Empty;
            double[] numbers = GetMZJDZList(parameters.Cell);
            if (SyroRex.Utils.CollectionUtils.HasLength(numbers))
            {
                // Ten or more values fall through with an empty result, so this model judges only
                // the small-count rule.
                if (numbers.Length < 10)
                {
                    // Both mean ≥ fcuk × lambda3 and minimum ≥ 0.95 × fcuk must hold; a null from
                    // a missing fcuk counts as failure. For example, fcuk 30 needs a mean of at
                    // least 34.5 and a minimum of at least 28.5.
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
            }

            WriteResult(parameters.Cell, parameters.Col, parameters.Row, result);
        }

        public override string SerializeFormula()
        {
            return "TestUnCountConclusion{}";
        }
    }
}
