/*
 * Writes a two-line strength evaluation conclusion into the target cell. It compares the mean and
 * the minimum of the values from GetMZJDZList against lambda-based criteria taken from base-class
 * helpers. Analyze accepts only a TestCountConclusion formula, and SerializeFormula writes its
 * empty parameter form.
 */
using System;
using SyroRex.Utils;
using BraroRia.Utils;

namespace BraroRia.Formulas
{
    /// <summary>
    /// 评定结论
    /// </summary>
    public class TestCountConclusionModel : TestModelBase
    {
        /// <summary>
        /// Only the formula name decides acceptance; any parameters after it are ignored.
        /// </summary>
        public override FormulaModelBase Analyze(string text)
        {
            string formulaName;
            string[] parameters;
            if (!FormulaUtils.SplitTypeAndParameters(text, out formulaName, out parameters))
            {
                return null;
            }

            if (!("TestCountConclusion".Equals(formulaName, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            return new TestCountConclusionModel();
        }

        /// <summary>
        /// Writes the two-line comparison text; fewer than 10 values use the lambda3 and lambda4
        /// criteria, 10 or more use lambda1·Sfcu and lambda2.
        /// </summary>
        public override void Execute(ExecuteParameter parameters)
        {
            string conclunsion = string.Empty;

            //开始判定
            double[] doubles = GetMZJDZList(parameters.Cell);
            if (CollectionUtils.HasLength(doubles))
            {
                // average is nullable and must be non-null for either branch to build text. bc is
                // the smallest value, compared against the minimum criterion.
                double? average = CollectionUtils.Average(doubles, m => m);
                var bc = CollectionUtils.Min(doubles, m => m);

                if (doubles.Length < 10)
                {
                    // Both criteria are read from the sheet by base-class helpers and may be null.
                    double? lambda12fcush = GetFcukLambda3(parameters.Cell);
                    double? lambda22fcukmin = GetFcukLambda4(parameters.Cell);

                    // If any criterion cannot be computed, the conclusion is left empty.
                    if (average != null && lambda12fcush != null && lambda22fcukmin != null)
                    {
                        //先让第一部分等式
                        string text2 = string.Format("mfcu={0}{1}λ\uE032fcu,k={2}", Math.Round(average.Value, 2),
                            average.Value >= lambda12fcush.Value ? "≥" : "<", Math.Round(lambda12fcush.Value, 2));

                        // Environment.NewLine separates the two comparisons inside the single cell
                        // text.
                        text2 += Environment.NewLine;

                        //再生成第二部分等式
                        text2 += string.Format("fcu,min={0}{1}λ\uE033fcu,k={2}", Math.Round(bc, 2),
                            bc >= lambda22fcukmin.Value ? "≥" : "<", Math.Round(lambda22fcukmin.Value, 2));

                        conclunsion = text2;
                    }
                }
                else
                {
                    double? lambda11SFcu = GetFcukLambda1Sfcu(parameters.Cell);
                    double? lambda21fcukmin = GetFcukLambda2(parameters.Cell);
                    // Each side is shown rounded to 2 places, but the sign compares the unrounded
                    // values. For example, 29.996 against 30 prints "30<30".
                    if (average != null && lambda11SFcu != null && lambda21fcukmin != null)
                    {
                        //先让第一部分等式
                        string text = string.Format("mfcu={0}{1}fcu,k+λ\uE030Sfcu={2}", Math.Round(average.Value, 2),
                            average.Value >= lambda11SFcu.Value ? "≥" : "<", Math.Round(lambda11SFcu.Value, 2));

                        text += Environment.NewLine;

                        //再生成第二部分等式
                        text += string.Format("fcu,min={0}{1}λ\uE031fcu,k={2}", Math.Round(bc, 2),
                            bc >= lambda21fcukmin.Value ? "≥" : "<", Math.Round(lambda21fcukmin.Value, 2));

                        conclunsion = text;
                    }
                }
            }


            // Called even when no conclusion was built, so the target cell is overwritten with
            // empty text.
            WriteResult(parameters.Cell, parameters.Col, parameters.Row, conclunsion);
        }

        public override string SerializeFormula()
        {
            // Has no parameters, matching Analyze, which needs only the name.
            return "TestCountConclusion{}";
        }
    }
}
