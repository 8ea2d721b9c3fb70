// Stands in for the CELL50 ActiveX spreadsheet control: the document it holds (sheets, cells with their formats,
// merges, variables, pictures, print settings) and the stand-in's own plain text format for buffers and files.
// The control's own file format is not read or written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace CellStandIn
{
    /// <summary>
    /// One cell. Fonts and colours are indexes into the document's tables; colour -1 means the default (black text,
    /// no background).
    /// </summary>
    internal class CellData
    {
        public const int CheckBoxType = 4;
        public const int ReadonlyInput = 1;

        public string Text = "";
        public double Number;
        public bool HasNumber;
        public string Formula = "";
        public string Note = "";
        public string Tip = "";
        public int Type;                 // 0 normal, 4 check box (its state is Number, its caption Text)
        public int CheckOption;
        public int Align;                // 1 left, 2 right, 4 centre, 8 top, 16 bottom, 32 middle; 0 general
        public int TextStyle, NumType, DateStyle, Input, AutoZoom;
        public int Font;                 // index into CellDoc.Fonts
        public float FontSize = 10;
        public int FontStyle;            // System.Drawing.FontStyle bits
        public int TextColor = -1, BackColor = -1;
        public bool SubSup;
        public int Image = -1, ImageStyle, ImageHAlign, ImageVAlign;
        public int[] Lines = new int[6]; // pen widths of the left, top, right, bottom, slash, backslash lines
        public int LineColor = -1;

        public static readonly CellData Empty = new CellData();

        public string Display
        {
            get { return Type != CheckBoxType && HasNumber && Text.Length == 0 ? Number.ToString("G15", CultureInfo.InvariantCulture) : Text; }
        }

        public bool IsBlank
        {
            get { return Text.Length == 0 && !HasNumber && Formula.Length == 0; }
        }

        public CellData Clone()
        {
            CellData copy = (CellData)MemberwiseClone();
            copy.Lines = (int[])Lines.Clone();
            return copy;
        }
    }

    internal class CellVar
    {
        public const int StringVar = 1, CellVarType = 2, AreaVar = 3;

        public string Name = "";
        public int Type;
        public string Value = "";
        public int Col1, Row1, Col2, Row2, Sheet;
    }

    internal class FloatImage
    {
        public string Name = "";
        public int Image, X, Y, Width, Height;
    }

    internal class Sheet
    {
        public string Label = "";
        public int Cols = 11, Rows = 21;           // counts include the label column and row 0
        public int ShowTop = 1, ShowSide = 1, ShowGrid = 1;
        public double Scale = 1;
        public int BackImage = -1, BackImageOption;
        public int MarginTop = 100, MarginLeft = 100, MarginBottom = 100, MarginRight = 100;   // 0.1 mm
        public int PrintHAlign, PrintVAlign, Orient = 1, PrintPara;  // Orient 2 = landscape
        public readonly Dictionary<int, int> Widths = new Dictionary<int, int>();
        public readonly Dictionary<int, int> Heights = new Dictionary<int, int>();
        public readonly Dictionary<long, CellData> Cells = new Dictionary<long, CellData>();
        public readonly List<int[]> Merges = new List<int[]>();   // col1, row1, col2, row2
        public readonly List<FloatImage> Floats = new List<FloatImage>();

        // Where the user is on this sheet; not saved.
        public int CurCol { get; set; } = 1;
        public int CurRow { get; set; } = 1;
        public int[] Selection { get; set; } = { 1, 1, 1, 1 };
        public int LeftCol { get; set; } = 1;
        public int TopRow { get; set; } = 1;

        public static long Key(int col, int row)
        {
            return ((long)col << 32) | (uint)row;
        }

        public int ColWidth(int col)
        {
            return Widths.TryGetValue(col, out int w) ? w : col == 0 ? 40 : 72;
        }

        public int RowHeight(int row)
        {
            return Heights.TryGetValue(row, out int h) ? h : 20;
        }

        public CellData Find(int col, int row)
        {
            return Cells.TryGetValue(Key(col, row), out CellData d) ? d : null;
        }

        /// <summary>The cell, created when missing; writing past the edge grows the sheet.</summary>
        public CellData Put(int col, int row)
        {
            if (col < 0 || row < 0)
            {
                return null;
            }
            Cols = Math.Max(Cols, col + 1);
            Rows = Math.Max(Rows, row + 1);
            long key = Key(col, row);
            if (!Cells.TryGetValue(key, out CellData d))
            {
                Cells[key] = d = new CellData();
            }
            return d;
        }

        public int[] MergeAt(int col, int row)
        {
            return Merges.FirstOrDefault(m => col >= m[0] && col <= m[2] && row >= m[1] && row <= m[3]);
        }

        public void CopyFrom(Sheet src)
        {
            string label = Label;
            CellDoc.CopyFields(src, this);
            Label = label;
            Widths.Clear();
            Heights.Clear();
            Cells.Clear();
            Merges.Clear();
            Floats.Clear();
            foreach (var w in src.Widths) Widths[w.Key] = w.Value;
            foreach (var h in src.Heights) Heights[h.Key] = h.Value;
            foreach (var c in src.Cells) Cells[c.Key] = c.Value.Clone();
            Merges.AddRange(src.Merges.Select(m => (int[])m.Clone()));
            Floats.AddRange(src.Floats.Select(f => (FloatImage)CellDoc.CopyFields(f, new FloatImage())));
        }
    }

    internal class CellDoc
    {
        const string Magic = "CellStandIn-Document 1";
        public const string DefaultFont = "宋体";

        public readonly List<Sheet> Sheets = new List<Sheet>();
        public readonly List<string> Fonts = new List<string> { DefaultFont };
        public readonly List<int> Colors = new List<int> { 0x000000, 0xFFFFFF };
        public readonly List<byte[]> Images = new List<byte[]>();
        public readonly List<CellVar> Vars = new List<CellVar>();
        public string Password = "";
        public double PrintScale = 1;
        public int PrintCopies = 1;
        public string Printer = "";

        public CellVar FindVar(string name)
        {
            return Vars.FirstOrDefault(v => v.Name == name);
        }

        public int ColorOf(int index, int fallback)
        {
            return index >= 0 && index < Colors.Count ? Colors[index] : fallback;
        }

        public string FontOf(int index)
        {
            return index >= 0 && index < Fonts.Count ? Fonts[index] : DefaultFont;
        }

        #region text format: one record a line, tab-separated, name=value for the fields that differ from a new object

        public byte[] ToBytes()
        {
            StringWriter w = new StringWriter();
            w.WriteLine(Magic);
            w.WriteLine(Record("doc", Fields(this)));
            Fonts.ForEach(f => w.WriteLine(Record("font", Escape(f))));
            Colors.ForEach(c => w.WriteLine(Record("color", c)));
            Images.ForEach(i => w.WriteLine(Record("image", Convert.ToBase64String(i))));
            Vars.ForEach(v => w.WriteLine(Record("var", Fields(v))));
            foreach (Sheet s in Sheets)
            {
                w.WriteLine(Record("sheet", Fields(s)));
                foreach (var x in s.Widths) w.WriteLine(Record("width", x.Key, x.Value));
                foreach (var x in s.Heights) w.WriteLine(Record("height", x.Key, x.Value));
                s.Merges.ForEach(m => w.WriteLine(Record("merge", m[0], m[1], m[2], m[3])));
                s.Floats.ForEach(f => w.WriteLine(Record("float", Fields(f))));
                foreach (var c in s.Cells.OrderBy(c => c.Key))
                {
                    w.WriteLine(Record("cell", (int)(c.Key >> 32), (int)c.Key, Fields(c.Value)));
                }
            }
            return Encoding.UTF8.GetBytes(w.ToString());
        }

        /// <summary>Reads what ToBytes wrote; FormatException for anything else.</summary>
        public static CellDoc FromBytes(byte[] data)
        {
            string[] lines = Encoding.UTF8.GetString(data).Split('\n');
            if (lines[0].TrimEnd('\r') != Magic)
            {
                throw new FormatException("Not a document of the cell stand-in.");
            }
            CellDoc doc = new CellDoc();
            doc.Fonts.Clear();
            doc.Colors.Clear();
            Sheet sheet = null;
            foreach (string line in lines.Skip(1).Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0))
            {
                string[] f = line.Split('\t');
                Func<int, int> n = i => int.Parse(f[i], CultureInfo.InvariantCulture);
                switch (f[0])
                {
                    case "doc": SetFields(doc, f, 1); break;
                    case "font": doc.Fonts.Add(Unescape(f[1])); break;
                    case "color": doc.Colors.Add(n(1)); break;
                    case "image": doc.Images.Add(Convert.FromBase64String(f[1])); break;
                    case "var": doc.Vars.Add(SetFields(new CellVar(), f, 1)); break;
                    case "sheet": doc.Sheets.Add(sheet = SetFields(new Sheet(), f, 1)); break;
                    case "width": sheet.Widths[n(1)] = n(2); break;
                    case "height": sheet.Heights[n(1)] = n(2); break;
                    case "merge": sheet.Merges.Add(new[] { n(1), n(2), n(3), n(4) }); break;
                    case "float": sheet.Floats.Add(SetFields(new FloatImage(), f, 1)); break;
                    case "cell": sheet.Cells[Sheet.Key(n(1), n(2))] = SetFields(new CellData(), f, 3); break;
                    default: throw new FormatException("Unknown record " + f[0]);
                }
            }
            if (doc.Sheets.Count == 0)
            {
                throw new FormatException("A document without sheets.");
            }
            return doc;
        }

        static string Record(string kind, params object[] values)
        {
            return kind + string.Concat(values.Select(v => v is string s && s.Length == 0 ? "" : "\t" + Convert.ToString(v, CultureInfo.InvariantCulture)));
        }

        static IEnumerable<FieldInfo> ScalarFields(Type type)
        {
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => !f.IsInitOnly && (f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.FieldType == typeof(int[])));
        }

        static string Fields(object o)
        {
            object fresh = Activator.CreateInstance(o.GetType());
            return string.Join("\t", ScalarFields(o.GetType())
                .Select(f => new { f.Name, Value = Format(f.GetValue(o)), Default = Format(f.GetValue(fresh)) })
                .Where(f => f.Value != f.Default)
                .Select(f => f.Name + "=" + Escape(f.Value)));
        }

        static string Format(object v)
        {
            if (v is int[] a) return string.Join(",", a);
            if (v is double || v is float) return ((IFormattable)v).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static T SetFields<T>(T o, string[] f, int start)
        {
            foreach (string pair in f.Skip(start).Where(p => p.Length > 0))
            {
                int eq = pair.IndexOf('=');
                FieldInfo field = ScalarFields(typeof(T)).FirstOrDefault(x => x.Name == pair.Substring(0, eq));
                string value = Unescape(pair.Substring(eq + 1));
                if (field == null) continue;
                field.SetValue(o, field.FieldType == typeof(int[])
                    ? value.Split(',').Select(int.Parse).ToArray()
                    : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
            }
            return o;
        }

        internal static T CopyFields<T>(T src, T dst)
        {
            foreach (FieldInfo f in ScalarFields(typeof(T)))
            {
                object v = f.GetValue(src);
                f.SetValue(dst, v is int[] a ? a.Clone() : v);
            }
            return dst;
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                b.Append(c);
            }
            return b.ToString();
        }

        #endregion
    }
}
