/*
 * Parses the TestCount formula text and, when executed, writes how many numbers the cell's list
 * holds into the target cell.
 */
using System;
using System.Linq;
using BraroRia.Utils;

namespace BraroRia.Formulas
{
    /// <summary>
    /// 计数
    /// </summary>
    public class TestCountModel : TestModelBase
    {
        public override FormulaModelBase Analyze(string text)
        {
            string formulaName;
            string[] parameters;
            // Null means the text is not this formula: it could not be split, or its name differs
            // when compared ignoring case.
            if (!FormulaUtils.SplitTypeAndParameters(text, out formulaName, out parameters))
            {
                return null;
            }

            if (!("TestCount".Equals(formulaName, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            return new TestCountModel();
        }

        public override void Execute(ExecuteParameter parameters)
        {
            double[] doubles = GetMZJDZList(parameters.Cell);
            int count = doubles.Count();
            // A count of zero is written as null rather than 0, so an empty list leaves no number;
            // three values give 3.
            double? result = count > 0 ? count : (double?) null;

            WriteResult(parameters.Cell, parameters.Col, parameters.Row, result);
        }

        public override string SerializeFormula()
        {
            return "TestCount{}";
        }
    }
}
