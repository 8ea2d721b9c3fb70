// Stands in for the CELL50 ActiveX spreadsheet control: its formula calculation, for the formulas a sheet holds
// (numbers, text in quotes, A1 references and ranges, + - * / ^ &, comparisons, SUM AVERAGE MIN MAX COUNT ROUND
// ABS IF).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CellStandIn
{
    internal class Formula
    {
        readonly Sheet sheet;
        readonly string s;
        readonly int depth;
        int p;

        Formula(Sheet sheet, string text, int depth)
        {
            this.sheet = sheet;
            s = text.TrimStart('=');
            this.depth = depth;
        }

        /// <summary>Evaluates every formula of the sheet and stores each result in its cell.</summary>
        public static void CalculateSheet(Sheet sheet)
        {
            foreach (CellData d in sheet.Cells.Values.Where(d => d.Formula.Length > 0))
            {
                Store(d, Evaluate(sheet, d.Formula, 0));
            }
        }

        public static void Store(CellData d, object result)
        {
            d.HasNumber = result is double;
            d.Number = result is double v ? v : 0;
            d.Text = result is double ? "" : (string)result;
        }

        public static object Evaluate(Sheet sheet, string text, int depth)
        {
            if (depth > 64)
            {
                return "#REF!";
            }
            try
            {
                Formula f = new Formula(sheet, text, depth);
                object v = f.Compare();
                f.Skip();
                return f.p == f.s.Length ? Scalar(v) : "#VALUE!";
            }
            catch (Exception)
            {
                return "#VALUE!";
            }
        }

        void Skip()
        {
            while (p < s.Length && s[p] == ' ') p++;
        }

        bool Eat(string token)
        {
            Skip();
            if (string.CompareOrdinal(s, p, token, 0, token.Length) != 0) return false;
            p += token.Length;
            return true;
        }

        object Compare()
        {
            object a = Add();
            foreach (string op in new[] { "<>", "<=", ">=", "=", "<", ">" })
            {
                if (!Eat(op)) continue;
                object b = Add();
                int c = a is double || b is double ? Num(a).CompareTo(Num(b)) : string.CompareOrdinal(Text(a), Text(b));
                bool r = op == "=" ? c == 0 : op == "<>" ? c != 0 : op == "<" ? c < 0 : op == ">" ? c > 0 : op == "<=" ? c <= 0 : c >= 0;
                return r ? 1.0 : 0.0;
            }
            return a;
        }

        object Add()
        {
            object a = Mul();
            while (true)
            {
                if (Eat("+")) a = Num(a) + Num(Mul());
                else if (Eat("-")) a = Num(a) - Num(Mul());
                else if (Eat("&")) a = Text(a) + Text(Mul());
                else return a;
            }
        }

        object Mul()
        {
            object a = Unary();
            while (true)
            {
                if (Eat("*")) a = Num(a) * Num(Unary());
                else if (Eat("/")) a = Num(a) / Num(Unary());
                else return a;
            }
        }

        object Unary()
        {
            if (Eat("-")) return -Num(Unary());
            object a = Atom();
            return Eat("^") ? Math.Pow(Num(a), Num(Unary())) : a;
        }

        object Atom()
        {
            Skip();
            if (Eat("(")) { object v = Compare(); Expect(")"); return v; }
            if (Eat("\""))
            {
                int end = s.IndexOf('"', p);
                string text = s.Substring(p, end - p);
                p = end + 1;
                return text;
            }
            int start = p;
            if (p < s.Length && (char.IsDigit(s[p]) || s[p] == '.'))
            {
                while (p < s.Length && (char.IsDigit(s[p]) || s[p] == '.' || s[p] == 'E' || s[p] == 'e')) p++;
                return double.Parse(s.Substring(start, p - start), CultureInfo.InvariantCulture);
            }
            while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '$')) p++;
            string name = s.Substring(start, p - start).Replace("$", "").ToUpperInvariant();
            if (Eat("("))
            {
                List<object> args = new List<object>();
                if (!Eat(")"))
                {
                    do { args.Add(Compare()); } while (Eat(","));
                    Expect(")");
                }
                return Call(name, args);
            }
            int[] a = ParseRef(name);
            if (Eat(":"))
            {
                start = p;
                while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '$')) p++;
                int[] b = ParseRef(s.Substring(start, p - start).Replace("$", "").ToUpperInvariant());
                List<object> range = new List<object>();
                for (int c = Math.Min(a[0], b[0]); c <= Math.Max(a[0], b[0]); c++)
                    for (int r = Math.Min(a[1], b[1]); r <= Math.Max(a[1], b[1]); r++)
                        range.Add(Value(c, r));
                return range;
            }
            return Value(a[0], a[1]);
        }

        void Expect(string token)
        {
            if (!Eat(token)) throw new FormatException(token + " expected");
        }

        /// <summary>"B12" as { 2, 12 }.</summary>
        internal static int[] ParseRef(string name)
        {
            int i = 0, col = 0;
            while (i < name.Length && name[i] >= 'A' && name[i] <= 'Z') col = col * 26 + name[i++] - 'A' + 1;
            if (i == 0 || i == name.Length) throw new FormatException("Not a cell: " + name);
            return new[] { col, int.Parse(name.Substring(i), CultureInfo.InvariantCulture) };
        }

        object Value(int col, int row)
        {
            CellData d = sheet.Find(col, row);
            if (d == null) return "";
            if (d.Formula.Length > 0) return Evaluate(sheet, d.Formula, depth + 1);
            if (d.HasNumber) return d.Number;
            return double.TryParse(d.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? (object)v : d.Text;
        }

        object Call(string name, List<object> args)
        {
            List<double> nums = args.SelectMany(a => a is List<object> l ? l : new List<object> { a }).OfType<double>().ToList();
            switch (name)
            {
                case "SUM": return nums.Sum();
                case "AVERAGE": return nums.Count == 0 ? 0 : nums.Average();
                case "MIN": return nums.Count == 0 ? 0 : nums.Min();
                case "MAX": return nums.Count == 0 ? 0 : nums.Max();
                case "COUNT": return (double)nums.Count;
                case "ABS": return Math.Abs(Num(args[0]));
                case "ROUND": return Math.Round(Num(args[0]), (int)Num(args[1]), MidpointRounding.AwayFromZero);
                case "IF": return Num(args[0]) != 0 ? args[1] : args.Count > 2 ? args[2] : 0.0;
                default: throw new FormatException("Unknown function " + name);
            }
        }

        static object Scalar(object v)
        {
            return v is List<object> l ? (l.Count > 0 ? l[0] : "") : v;
        }

        static double Num(object v)
        {
            v = Scalar(v);
            if (v is double d) return d;
            string t = (string)v;
            return t.Length == 0 ? 0 : double.Parse(t, CultureInfo.InvariantCulture);
        }

        static string Text(object v)
        {
            v = Scalar(v);
            return v is double d ? d.ToString("G15", CultureInfo.InvariantCulture) : (string)v;
        }
    }
}
