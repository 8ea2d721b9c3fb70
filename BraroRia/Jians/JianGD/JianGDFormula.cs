/*
 * Turns a range formula into a numeric range. Calculate strips a leading comparator and evaluates
 * the rest with the nested recursive-descent Parser, which asks the caller's VariableResolver for
 * each braced variable. It then widens the base value by Multiplier into minimum and maximum
 * bounds with exclusion flags. GetVariables and SaveVariables keep the JianGDVariable list as JSON
 * in one template string variable under VariableKey. That storage is separate from Calculate,
 * which only sees variable names through the resolver.
 */
using NortaNia.Models;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BraroRia.Jians.JianGD
{
    /// <summary>
    /// 合格评定批范围计算公式。
    /// </summary>
    public class JianGDFormulaSetting
    {
        /// <summary>
        /// 计算公式，例如 ＞{E10-E09}。
        /// </summary>
        public string Formula { get; set; }

        /// <summary>
        /// 范围倍数，不小于 1，例如 1.5 可生成 [基数 × 1.5]。
        /// </summary>
        public double Multiplier { get; set; } = 1.5;
    }

    /// <summary>
    /// 格内公式引用的变量。
    /// </summary>
    public class JianGDVariable
    {
        /// <summary>
        /// 变量名。变量引用必须将其包裹在{}中，例如{E10距离}。
        /// </summary>   
        public string Name { get; set; }

        /// <summary>
        /// 变量指向的格坐标。
        /// </summary>
        public CellPosition Position { get; set; }

        /// <summary>
        /// 说明。
        /// </summary>
        public string Description { get; set; }
    }

    /// <summary>
    /// 公式计算得到的范围。
    /// </summary>
    public class JianGDFormulaRange
    {
        /// <summary>
        /// 参与计算的基数。
        /// </summary>
        public double BaseValue { get; set; }

        /// <summary>
        /// 最小值。
        /// </summary>
        public double Minimum { get; set; }

        /// <summary>
        /// 最大值。
        /// </summary>
        public double Maximum { get; set; }

        /// <summary>
        /// 最小值不包含。
        /// </summary>
        public bool ExcludeMinimum { get; set; }

        /// <summary>
        /// 最大值不包含。
        /// </summary>
        public bool ExcludeMaximum { get; set; }
    }

    /// <summary>
    /// 管理格范围计算公式及其变量。
    /// </summary>
    public static class JianGDFormula
    {
        /// <summary>
        /// 模板全局变量的键名。
        /// </summary>
        public const string VariableKey = "GLOBAL_JIAN_GD_FORMULA_VARIABLES";

        /// <summary>
        /// 从模板读取范围计算变量。
        /// </summary>
        public static List<JianGDVariable> GetVariables(AxCELL50LibU.AxCell cell)
        {
            string json = NortaNia.CellUtils.GetStringVarContent(cell, VariableKey);

            // An unset or empty variable gives an empty list, and stored JSON "null" deserializes
            // to null and is also replaced by an empty list, so callers never receive null.
            return !string.IsNullOrEmpty(json) ? Newtonsoft.Json.JsonConvert.DeserializeObject<List<JianGDVariable>>(json) ?? new List<JianGDVariable>() : new List<JianGDVariable>();
        }

        /// <summary>
        /// 保存范围计算变量到模板。
        /// </summary>
        public static void SaveVariables(AxCELL50LibU.AxCell cell, List<JianGDVariable> variables)
        {
            // A null list serializes as "null", which GetVariables later reads back as an empty
            // list.
            cell.DefineStringVar(VariableKey, Newtonsoft.Json.JsonConvert.SerializeObject(variables));
        }

        /// <summary>
        /// 按变量名解析变量值。
        /// <param name="name">变量名（不含 {}）</param>
        /// </summary>
        public delegate double VariableResolver(string name);

        /// <summary>
        /// 按公式和变量计算合格评定范围。
        /// </summary>
        public static JianGDFormulaRange Calculate(JianGDFormulaSetting setting, VariableResolver resolve)
        {
            // Both setting checks throw FormatException, the same type the parser throws, so one
            // catch covers every invalid-formula case.
            if (setting == null || string.IsNullOrEmpty(setting.Formula)) throw new FormatException("公式不能为空。");
            // NaN fails every comparison, so it is tested explicitly; otherwise NaN < 1 would be
            // false and a NaN multiplier would pass.
            if (double.IsNaN(setting.Multiplier) || double.IsInfinity(setting.Multiplier) || setting.Multiplier < 1) throw new FormatException("范围倍数必须不小于1。");

            // Full-width ＞ and ＜ are folded to ASCII so the two-character forms can be recognised;
            // for example "＞= 5" becomes ">= 5".
            string formula = setting.Formula.Trim().Replace('＞', '>').Replace('＜', '<');
            string comparator;

            // Two-character forms are tested before the single-character set, otherwise ">=5"
            // would be read as ">" followed by an unparsable "=5"; "=" on its own is also accepted
            // as a comparator.
            if (formula.StartsWith(">=")) { comparator = "≥"; formula = formula.Substring(2); }
            else if (formula.StartsWith("<=")) { comparator = "≤"; formula = formula.Substring(2); }
            else if (formula.Length > 0 && ">≥=≤<".IndexOf(formula[0]) >= 0) { comparator = formula.Substring(0, 1); formula = formula.Substring(1); }
            else throw new FormatException("公式必须以比较符开头。");

            // Throws FormatException on any parse error, division by zero or NaN/infinite result;
            // exceptions from the resolver pass through unchanged.
            double baseValue = new Parser(formula, resolve).Parse();
            double minimum, maximum;

            // Worked example with Multiplier 1.5: ">{A}*2" with A = 3 gives base 6 and range (6,
            // 9] with ExcludeMinimum set; a non-positive base such as -2 gives (-2, 0].
            if (comparator == ">" || comparator == "≥")
            {
                minimum = baseValue;
                maximum = baseValue > 0 ? baseValue * setting.Multiplier : 0;
            }
            else if (comparator == "<" || comparator == "≤")
            {
                // For "<" or "≤" the widening goes downwards: base -4 gives [-6, -4], while a
                // non-negative base such as 4 gives [0, 4].
                minimum = baseValue < 0 ? baseValue * setting.Multiplier : 0;
                maximum = baseValue;
            }
            else
            {
                // "=" spans from zero to the base in whichever direction it lies, so -3 gives [-3,
                // 0] and 3 gives [0, 3].
                minimum = Math.Min(0, baseValue);
                maximum = Math.Max(0, baseValue);
            }

            // The parser already rejects an infinite base, but multiplying by Multiplier can still
            // overflow, e.g. 1.5e308 × 1.5.
            if (double.IsInfinity(minimum) || double.IsInfinity(maximum)) throw new FormatException("计算结果超出范围。");
            // Only the strict comparators set a flag: ">" excludes the minimum and "<" the
            // maximum, while "≥", "≤" and "=" include both ends.
            return new JianGDFormulaRange { BaseValue = baseValue, Minimum = minimum, Maximum = maximum, ExcludeMinimum = comparator == ">", ExcludeMaximum = comparator == "<" };
        }

        /// <summary>
        /// Evaluates + and - below * and / with left associativity, so "8-2-1" is 5 and "2+3*4" is
        /// 14; index is the single cursor every method advances.
        /// </summary>
        private sealed class Parser
        {
            private readonly string text;
            private readonly VariableResolver resolve;
            private int index;
            public Parser(string text, VariableResolver resolve) { this.text = text; this.resolve = resolve; }
            private void Space() { while (index < text.Length && char.IsWhiteSpace(text[index])) index++; }
            private bool Take(char c) { Space(); if (index < text.Length && text[index] == c) { index++; return true; } return false; }
            /// <summary>
            /// The whole text must be consumed, so trailing input such as "2 3" fails after
            /// Expression returns 2.
            /// </summary>
            public double Parse() { double value = Expression(); Space(); if (index != text.Length || double.IsNaN(value) || double.IsInfinity(value)) throw new FormatException("公式格式错误或计算结果无效。"); return value; }
            private double Expression() { double value = Term(); while (true) { if (Take('+')) value += Term(); else if (Take('-')) value -= Term(); else return value; } }
            /// <summary>
            /// A zero divisor is rejected here instead of yielding an infinite value or NaN, as
            /// "0/0" would.
            /// </summary>
            private double Term() { double value = Factor(); while (true) { if (Take('*')) value *= Factor(); else if (Take('/')) { double divisor = Factor(); if (divisor == 0) throw new FormatException("公式不能除以零。"); value /= divisor; } else return value; } }
            private double Factor()
            {
                // Unary signs recurse, so "--3" evaluates to 3 and "-(2+1)" to -3.
                if (Take('+')) return Factor();
                if (Take('-')) return -Factor();
                if (Take('('))
                {
                    double value = Expression();
                    if (!Take(')')) throw new FormatException("公式缺少右括号。");
                    return value;
                }
                if (Take('{'))
                {
                    // The name is taken verbatim up to the next '}', spaces and '-' included, so
                    // "{E10-E09}" asks the resolver for "E10-E09" rather than subtracting.
                    int start = index;
                    while (index < text.Length && text[index] != '}') index++;
                    // Rejects a missing closing brace as well as an empty "{}".
                    if (index == text.Length || index == start) throw new FormatException("变量格式错误。");
                    string name = text.Substring(start, index - start);
                    index++;
                    return resolve(name);
                }
                Space();
                int number = index;
                while (index < text.Length && (char.IsDigit(text[index]) || text[index] == '.')) index++;
                // Only digits and '.' are read, parsed with the invariant culture; "1.2.3" fails
                // TryParse, and in "1e3" the "e3" is left unconsumed, so Parse throws.
                if (number == index || !double.TryParse(text.Substring(number, index - number), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double constant)) throw new FormatException("公式包含无效数字或符号。");
                return constant;
            }
        }
    }

}
