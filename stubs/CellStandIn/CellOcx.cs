// Stands in for the CELL50 ActiveX spreadsheet control: the object behind AxCell's `ocx`. It has the _DCell2000
// methods the program calls, named and typed as there (AxCell binds them by name at run time), over a CellDoc, and
// raises the control's events on the sink handed to Advise. Sheets count from 0; columns and rows from 1, with
// column and row 0 holding the labels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using CELL50LibU;

namespace CellStandIn
{
    public partial class CellOcx
    {
        internal CellDoc Doc = NewDoc(0);
        internal int Cur;
        readonly CellView view;
        _DCell2000Events sink;
        int langId;
        bool modified;
        readonly Stack<byte[]> undo = new Stack<byte[]>(), redo = new Stack<byte[]>();
        static CellData[,] clip;     // copied cells, shared by every control as a clipboard is

        public CellOcx()
        {
            view = new CellView(this);
        }

        /// <summary>The control's window.</summary>
        public Control View
        {
            get { return view; }
        }

        /// <summary>Connects the receiver of the control's events (_DCell2000Events).</summary>
        public void Advise(_DCell2000Events events)
        {
            sink = events;
        }

        internal Sheet CurSheet
        {
            get { return Doc.Sheets[Cur]; }
        }

        static CellDoc NewDoc(int lang)
        {
            CellDoc doc = new CellDoc();
            doc.Sheets.Add(new Sheet { Label = DefaultLabel(lang, 1) });
            return doc;
        }

        static string DefaultLabel(int lang, int n)
        {
            return lang == 2052 ? "第" + n + "页" : "Sheet" + n;
        }

        Sheet At(int sheet)
        {
            return sheet >= 0 && sheet < Doc.Sheets.Count ? Doc.Sheets[sheet] : null;
        }

        CellData Cell(int col, int row, int sheet)
        {
            return At(sheet)?.Find(col, row) ?? CellData.Empty;
        }

        void Edit(int col, int row, int sheet, Action<CellData> change)
        {
            CellData d = At(sheet)?.Put(col, row);
            if (d != null)
            {
                change(d);
                modified = true;
                Changed();
            }
        }

        internal void Changed()
        {
            if (view.IsHandleCreated)
            {
                if (view.InvokeRequired)
                {
                    view.BeginInvoke((Action)view.Invalidate);
                }
                else
                {
                    view.Invalidate();
                }
            }
        }

        void Load(CellDoc doc)
        {
            view.CancelEdit();
            Doc = doc;
            Cur = 0;
            modified = false;
            DiscardUndo();
            Changed();
        }

        #region sheets

        public int GetTotalSheets() => Doc.Sheets.Count;

        public void InsertSheet(int Start, int counts)
        {
            Start = Math.Max(0, Math.Min(Start, Doc.Sheets.Count));
            for (int i = 0; i < counts; i++)
            {
                Doc.Sheets.Insert(Start + i, new Sheet { Label = DefaultLabel(langId, Doc.Sheets.Count + 1) });
            }
            ShiftSheets(Start, counts);
        }

        public void DeleteSheet(int Start, int Count)
        {
            Count = Math.Min(Count, Doc.Sheets.Count - Start);
            if (Start < 0 || Count <= 0)
            {
                return;
            }
            view.CancelEdit();
            Doc.Sheets.RemoveRange(Start, Count);
            Doc.Vars.RemoveAll(v => v.Type != CellVar.StringVar && v.Sheet >= Start && v.Sheet < Start + Count);
            ShiftSheets(Start + Count, -Count);
            if (Doc.Sheets.Count == 0)
            {
                Doc.Sheets.Add(new Sheet { Label = DefaultLabel(langId, 1) });
            }
            Cur = Math.Max(0, Math.Min(Cur, Doc.Sheets.Count - 1));
        }

        /// <summary>Cell and area variables, and the current sheet, follow their sheet when sheets before it come or go.</summary>
        void ShiftSheets(int from, int by)
        {
            foreach (CellVar v in Doc.Vars.Where(v => v.Type != CellVar.StringVar && v.Sheet >= from))
            {
                v.Sheet += by;
            }
            if (Cur >= from)
            {
                Cur = Math.Max(0, Cur + by);
            }
            modified = true;
            Changed();
        }

        public void CopySheet(int dest, int src)
        {
            if (At(dest) != null && At(src) != null && dest != src)
            {
                At(dest).CopyFrom(At(src));
                modified = true;
                Changed();
            }
        }

        public void SetSheetLabel(int Sheet, string label)
        {
            if (At(Sheet) != null)
            {
                At(Sheet).Label = label ?? "";
                modified = true;
                Changed();
            }
        }

        public string GetSheetLabel(int Sheet) => At(Sheet)?.Label ?? "";

        public void SetCurSheet(int Sheet)
        {
            if (At(Sheet) == null || Sheet == Cur)
            {
                return;
            }
            view.CommitEdit();
            int old = Cur;
            Cur = Sheet;
            Changed();
            sink?.SheetChanged(old, Sheet);
        }

        public int GetCurSheet() => Cur;

        public int GetCols(int SheetIndex) => At(SheetIndex)?.Cols ?? 0;

        public int GetRows(int SheetIndex) => At(SheetIndex)?.Rows ?? 0;

        /// <summary>Widths and heights are kept in screen pixels.</summary>
        public int GetColWidth(int type, int Col, int Sheet) => At(Sheet)?.ColWidth(Col) ?? 0;

        public int GetRowHeight(int type, int Row, int Sheet) => At(Sheet)?.RowHeight(Row) ?? 0;

        public void ShowTopLabel(int show, int Sheet) => SheetEdit(Sheet, s => s.ShowTop = show);

        public void ShowSideLabel(int show, int Sheet) => SheetEdit(Sheet, s => s.ShowSide = show);

        public void ShowGridLine(int show, int Sheet) => SheetEdit(Sheet, s => s.ShowGrid = show);

        public int GetGridLineState(int Sheet) => At(Sheet)?.ShowGrid ?? 0;

        public void SetScreenScale(int SheetIndex, double Scale) => SheetEdit(SheetIndex, s => s.Scale = Scale);

        public void SetBackImage(int imageindex, int Option, int SheetIndex) => SheetEdit(SheetIndex, s => { s.BackImage = imageindex; s.BackImageOption = Option; modified = true; });

        void SheetEdit(int sheet, Action<Sheet> change)
        {
            if (At(sheet) != null)
            {
                change(At(sheet));
                Changed();
            }
        }

        #endregion

        #region cell values and formats

        public void SetCellString(int Col, int Row, int Sheet, string StrValue) => Edit(Col, Row, Sheet, d =>
        {
            d.Text = StrValue ?? "";
            d.HasNumber = false;
            d.Formula = "";
        });

        public void S(int Col, int Row, int Sheet, string StrValue) => SetCellString(Col, Row, Sheet, StrValue);

        public void SetCellDouble(int Col, int Row, int Sheet, double dblValue) => Edit(Col, Row, Sheet, d =>
        {
            d.Number = dblValue;
            d.HasNumber = true;
            d.Formula = "";
            if (d.Type != CellData.CheckBoxType)
            {
                d.Text = "";
            }
        });

        public void D(int Col, int Row, int Sheet, double dblValue) => SetCellDouble(Col, Row, Sheet, dblValue);

        public string GetCellString(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).Display;

        public double GetCellDouble(int Col, int Row, int Sheet)
        {
            CellData d = Cell(Col, Row, Sheet);
            return d.HasNumber ? d.Number : ParseNumber(d.Text);
        }

        static double ParseNumber(string text)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0;
        }

        /// <summary>The text as shown, including what is being typed into the cell.</summary>
        public string GetCellString2(int Col, int Row, int Sheet) => view.EditingText(Col, Row, Sheet) ?? GetCellString(Col, Row, Sheet);

        public double GetCellDouble2(int Col, int Row, int Sheet)
        {
            string editing = view.EditingText(Col, Row, Sheet);
            return editing != null ? ParseNumber(editing) : GetCellDouble(Col, Row, Sheet);
        }

        public int SetFormula(int Col, int Row, int Sheet, string Text)
        {
            if (At(Sheet) == null || Col < 0 || Row < 0)
            {
                return 0;
            }
            Edit(Col, Row, Sheet, d => d.Formula = Text ?? "");
            CellData cell = At(Sheet).Find(Col, Row);
            if (cell.Formula.Length > 0)
            {
                Formula.Store(cell, Formula.Evaluate(At(Sheet), cell.Formula, 0));
            }
            return 1;
        }

        public string GetFormula(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).Formula;

        public void CalculateAll()
        {
            Doc.Sheets.ForEach(Formula.CalculateSheet);
            Changed();
        }

        public void SetCellAlign(int Col, int Row, int Sheet, int para) => Edit(Col, Row, Sheet, d => d.Align = para);

        public int GetCellAlign(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).Align;

        public void SetCellTextStyle(int Col, int Row, int Sheet, int para) => Edit(Col, Row, Sheet, d => d.TextStyle = para);

        public int GetCellTextStyle(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).TextStyle;

        public void SetCellNumType(int Col, int Row, int Sheet, int para) => Edit(Col, Row, Sheet, d => d.NumType = para);

        public int GetCellNumType(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).NumType;

        public void SetCellDateStyle(int Col, int Row, int Sheet, int para) => Edit(Col, Row, Sheet, d => d.DateStyle = para);

        public int GetCellDateStyle(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).DateStyle;

        public void SetCellTextColor(int Col, int Row, int Sheet, int para) => Edit(Col, Row, Sheet, d => d.TextColor = para);

        public void SetCellBackColor(int Col, int Row, int Sheet, int para) => Edit(Col, Row, Sheet, d => d.BackColor = para);

        public int GetCellBackColor(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).BackColor;

        public void SetCellFont(int Col, int Row, int Sheet, int para) => Edit(Col, Row, Sheet, d => d.Font = para);

        public int GetCellFont(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).Font;

        public void SetCellFontStyle(int Col, int Row, int Sheet, int para) => Edit(Col, Row, Sheet, d => d.FontStyle = para);

        public int GetCellFontStyle(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).FontStyle;

        public void SetCellFontSize(int Col, int Row, int Sheet, float para) => Edit(Col, Row, Sheet, d => d.FontSize = para);

        public float GetCellFontSize(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).FontSize;

        public void SetCellInput(int Col, int Row, int Sheet, int para) => Edit(Col, Row, Sheet, d => d.Input = para);

        public int GetCellInput(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).Input;

        public void SetCellNote(int Col, int Row, int Sheet, string Note) => Edit(Col, Row, Sheet, d => d.Note = Note ?? "");

        public string GetCellNote(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).Note;

        public void SetCellTip(int Col, int Row, int Sheet, string strTip) => Edit(Col, Row, Sheet, d => d.Tip = strTip ?? "");

        public string GetCellTip(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).Tip;

        /// <summary>Returns the previous setting.</summary>
        public int SetCellFontAutoZoom(int Col, int Row, int Sheet, int autozoom)
        {
            int old = Cell(Col, Row, Sheet).AutoZoom;
            Edit(Col, Row, Sheet, d => d.AutoZoom = autozoom);
            return old;
        }

        public void SetCellEnableSubSup(int Col, int Row, int Sheet, bool bSet) => Edit(Col, Row, Sheet, d => d.SubSup = bSet);

        public void SetCheckCell(int Col, int Row, int Sheet, string Text, int Option) => Edit(Col, Row, Sheet, d =>
        {
            d.Type = CellData.CheckBoxType;
            d.Text = Text ?? "";
            d.CheckOption = Option;
            d.HasNumber = true;
        });

        public void SetNormalCell(int Col, int Row, int Sheet) => Edit(Col, Row, Sheet, d => d.Type = 0);

        public int GetCellType(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).Type;

        /// <summary>
        /// Draws lines on the current sheet: type 0 every edge of every cell, 1 left, 2 top, 3 right, 4 bottom side of
        /// the area, 5 every edge but the area's left side, 6 and 7 the diagonals; Size is the pen width (0 removes).
        /// </summary>
        public void DrawGridLine(int startcol, int startrow, int endCol, int endRow, int type, int Size, int colorindex)
        {
            Sheet sh = CurSheet;
            for (int c = startcol; c <= endCol; c++)
            {
                for (int r = startrow; r <= endRow; r++)
                {
                    bool[] edges =
                    {
                        type == 0 || type == 1 && c == startcol || type == 5 && c > startcol,
                        type == 0 || type == 5 || type == 2 && r == startrow,
                        type == 0 || type == 5 || type == 3 && c == endCol,
                        type == 0 || type == 5 || type == 4 && r == endRow,
                        type == 6,
                        type == 7,
                    };
                    for (int e = 0; e < 6; e++)
                    {
                        if (edges[e])
                        {
                            SetEdge(sh, c, r, e, Size, colorindex);
                        }
                    }
                }
            }
            modified = true;
            Changed();
        }

        /// <summary>An edge belongs to one cell: setting it clears the neighbour's copy of the same line.</summary>
        static void SetEdge(Sheet sh, int col, int row, int edge, int size, int color)
        {
            CellData d = sh.Put(col, row);
            d.Lines[edge] = size;
            d.LineColor = color;
            if (edge < 4)
            {
                CellData n = sh.Find(col + (edge == 0 ? -1 : edge == 2 ? 1 : 0), row + (edge == 1 ? -1 : edge == 3 ? 1 : 0));
                if (n != null)
                {
                    n.Lines[(edge + 2) % 4] = 0;
                }
            }
        }

        #endregion

        #region merges

        public void MergeCells(int Col1, int Row1, int Col2, int Row2)
        {
            int[] m = { Math.Min(Col1, Col2), Math.Min(Row1, Row2), Math.Max(Col1, Col2), Math.Max(Row1, Row2) };
            UnmergeCells(m[0], m[1], m[2], m[3]);
            if (m[0] != m[2] || m[1] != m[3])
            {
                CurSheet.Merges.Add(m);
                CurSheet.Put(m[2], m[3]);
            }
            Changed();
        }

        public void UnmergeCells(int Col1, int Row1, int Col2, int Row2)
        {
            CurSheet.Merges.RemoveAll(m => m[0] <= Math.Max(Col1, Col2) && m[2] >= Math.Min(Col1, Col2)
                && m[1] <= Math.Max(Row1, Row2) && m[3] >= Math.Min(Row1, Row2));
            modified = true;
            Changed();
        }

        public int GetMergeRange(int Col, int Row, ref int startcol, ref int startrow, ref int endCol, ref int endRow)
            => GetMergeRange2(Col, Row, ref startcol, ref startrow, ref endCol, ref endRow, Cur);

        /// <summary>1 and the merged area holding the cell; 0 and zeros when the cell is not merged.</summary>
        public int GetMergeRange2(int Col, int Row, ref int startcol, ref int startrow, ref int endCol, ref int endRow, int page)
        {
            int[] m = At(page)?.MergeAt(Col, Row) ?? new int[4];
            startcol = m[0];
            startrow = m[1];
            endCol = m[2];
            endRow = m[3];
            return m[0] > 0 ? 1 : 0;
        }

        #endregion

        #region current cell and selection

        public int GetCurrentCol() => CurSheet.CurCol;

        public int GetCurrentRow() => CurSheet.CurRow;

        public void MoveToCell(int Col, int Row) => Select(Col, Row, Col, Row);

        public void SelectRange(int Col1, int Row1, int Col2, int Row2) => Select(Col1, Row1, Col2, Row2);

        public void GetSelectRange(ref int startcol, ref int startrow, ref int endCol, ref int endRow)
        {
            int[] s = CurSheet.Selection;
            startcol = s[0];
            startrow = s[1];
            endCol = s[2];
            endRow = s[3];
        }

        /// <summary>"B3" on the sheet numbered from 1.</summary>
        public bool GoTo(string Cell, int Sheet)
        {
            int[] pos;
            try
            {
                pos = Formula.ParseRef((Cell ?? "").Trim().ToUpperInvariant());
            }
            catch (FormatException)
            {
                return false;
            }
            if (At(Sheet - 1) == null)
            {
                return false;
            }
            SetCurSheet(Sheet - 1);
            MoveToCell(pos[0], pos[1]);
            return true;
        }

        /// <summary>Selects a range whose first cell becomes current (a merged cell selects its whole area).</summary>
        internal void Select(int col1, int row1, int col2, int row2)
        {
            Sheet sh = CurSheet;
            int[] m = col1 == col2 && row1 == row2 ? sh.MergeAt(col1, row1) : null;
            sh.Selection = m != null ? (int[])m.Clone()
                : new[] { Math.Min(col1, col2), Math.Min(row1, row2), Math.Max(col1, col2), Math.Max(row1, row2) };
            int oldCol = sh.CurCol, oldRow = sh.CurRow;
            sh.CurCol = m?[0] ?? col1;
            sh.CurRow = m?[1] ?? row1;
            view.ScrollTo(sh.CurCol, sh.CurRow);
            Changed();
            if (oldCol != sh.CurCol || oldRow != sh.CurRow)
            {
                sink?.SelChanged(oldCol, oldRow, sh.CurCol, sh.CurRow);
            }
        }

        #endregion

        #region variables (1 string, 2 cell, 3 area)

        bool DefineVar(string name, int type, string value, int c1, int r1, int c2, int r2, int sheet)
        {
            if (string.IsNullOrEmpty(name) || type != CellVar.StringVar && At(sheet) == null)
            {
                return false;
            }
            CellVar v = Doc.FindVar(name);
            if (v == null)
            {
                Doc.Vars.Add(v = new CellVar { Name = name });
            }
            v.Type = type;
            v.Value = value ?? "";
            v.Col1 = c1;
            v.Row1 = r1;
            v.Col2 = c2;
            v.Row2 = r2;
            v.Sheet = sheet;
            modified = true;
            return true;
        }

        public bool DefineStringVar(string Name, string @string) => DefineVar(Name, CellVar.StringVar, @string, 0, 0, 0, 0, 0);

        public bool DefineCellVar(string Name, int Col, int Row, int Sheet) => DefineVar(Name, CellVar.CellVarType, "", Col, Row, Col, Row, Sheet);

        public bool DefineAreaVar(string Name, int Col1, int Row1, int Col2, int Row2, int Sheet)
            => DefineVar(Name, CellVar.AreaVar, "", Math.Min(Col1, Col2), Math.Min(Row1, Row2), Math.Max(Col1, Col2), Math.Max(Row1, Row2), Sheet);

        public bool GetStringVar(string Name, ref string @string)
        {
            CellVar v = Doc.FindVar(Name);
            if (v?.Type != CellVar.StringVar)
            {
                return false;
            }
            @string = v.Value;
            return true;
        }

        public bool GetCellVar(string Name, ref int Col, ref int Row, ref int Sheet)
        {
            CellVar v = Doc.FindVar(Name);
            if (v?.Type != CellVar.CellVarType)
            {
                return false;
            }
            Col = v.Col1;
            Row = v.Row1;
            Sheet = v.Sheet;
            return true;
        }

        public bool GetAreaVar(string Name, ref int Col1, ref int Row1, ref int Col2, ref int Row2, ref int Sheet)
        {
            CellVar v = Doc.FindVar(Name);
            if (v?.Type != CellVar.AreaVar)
            {
                return false;
            }
            Col1 = v.Col1;
            Row1 = v.Row1;
            Col2 = v.Col2;
            Row2 = v.Row2;
            Sheet = v.Sheet;
            return true;
        }

        public string FindCellVar(int Col, int Row, int Sheet)
            => Doc.Vars.FirstOrDefault(v => v.Type == CellVar.CellVarType && v.Col1 == Col && v.Row1 == Row && v.Sheet == Sheet)?.Name ?? "";

        public bool FindAreaVar(int Col1, int Row1, int Col2, int Row2, int Sheet, ref string Name)
        {
            CellVar v = Doc.Vars.FirstOrDefault(x => x.Type == CellVar.AreaVar && x.Sheet == Sheet
                && x.Col1 == Math.Min(Col1, Col2) && x.Row1 == Math.Min(Row1, Row2) && x.Col2 == Math.Max(Col1, Col2) && x.Row2 == Math.Max(Row1, Row2));
            if (v == null)
            {
                return false;
            }
            Name = v.Name;
            return true;
        }

        public int GetVarCount() => Doc.Vars.Count;

        public int GetIndex(string Name) => Doc.Vars.FindIndex(v => v.Name == Name);

        /// <summary>Later variables move down one index.</summary>
        public void DeleteVar(int Index)
        {
            if (Index >= 0 && Index < Doc.Vars.Count)
            {
                Doc.Vars.RemoveAt(Index);
                modified = true;
            }
        }

        public bool EnumVar(int Index, ref string Name, ref int type)
        {
            if (Index < 0 || Index >= Doc.Vars.Count)
            {
                return false;
            }
            Name = Doc.Vars[Index].Name;
            type = Doc.Vars[Index].Type;
            return true;
        }

        #endregion

        #region fonts, colours, pictures

        /// <summary>Index of the font name, added when Add is 1; -1 when absent.</summary>
        public int FindFontIndex(string Name, int Add) => FindOrAdd(Doc.Fonts, Doc.Fonts.FindIndex(f => string.Equals(f, Name, StringComparison.OrdinalIgnoreCase)), Name, Add);

        public string GetFontName(int fontindex) => fontindex >= 0 && fontindex < Doc.Fonts.Count ? Doc.Fonts[fontindex] : "";

        /// <summary>Index of the colour (0x00BBGGRR), added when Add is 1; -1 when absent.</summary>
        public int FindColorIndex(int color, int Add) => FindOrAdd(Doc.Colors, Doc.Colors.IndexOf(color), color, Add);

        public int GetColor(int colorindex) => Doc.ColorOf(colorindex, -1);

        static int FindOrAdd<T>(List<T> list, int found, T item, int add)
        {
            if (found < 0 && add == 1 && item != null)
            {
                list.Add(item);
                return list.Count - 1;
            }
            return found;
        }

        static byte[] ReadImage(string file)
        {
            try
            {
                byte[] data = File.ReadAllBytes(file);
                using (Image.FromStream(new MemoryStream(data)))
                {
                    return data;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Index of the added picture, -1 when the file is no picture.</summary>
        public int AddImage(string ImageFile)
        {
            byte[] data = ReadImage(ImageFile);
            if (data == null)
            {
                return -1;
            }
            Doc.Images.Add(data);
            modified = true;
            return Doc.Images.Count - 1;
        }

        public bool UpdateImage(int imageindex, string ImageFile)
        {
            byte[] data = ReadImage(ImageFile);
            if (data == null || imageindex < 0 || imageindex >= Doc.Images.Count)
            {
                return false;
            }
            Doc.Images[imageindex] = data;
            modified = true;
            Changed();
            return true;
        }

        /// <summary>Removes the picture; uses of it are dropped and later pictures move down one index.</summary>
        public void DeleteImage(int Index)
        {
            if (Index < 0 || Index >= Doc.Images.Count)
            {
                return;
            }
            Doc.Images.RemoveAt(Index);
            Func<int, int> renumber = i => i == Index ? -1 : i > Index ? i - 1 : i;
            foreach (Sheet s in Doc.Sheets)
            {
                s.BackImage = renumber(s.BackImage);
                s.Floats.RemoveAll(f => f.Image == Index);
                s.Floats.ForEach(f => f.Image = renumber(f.Image));
                foreach (CellData d in s.Cells.Values)
                {
                    d.Image = renumber(d.Image);
                }
            }
            modified = true;
            Changed();
        }

        public int GetPictureCount() => Doc.Images.Count;

        /// <summary>Writes the picture in the format the file name's extension asks for.</summary>
        public bool SaveImageFile(int imageindex, string ImageFile)
        {
            if (imageindex < 0 || imageindex >= Doc.Images.Count)
            {
                return false;
            }
            string ext = Path.GetExtension(ImageFile ?? "").ToLowerInvariant();
            var format = ext == ".bmp" ? System.Drawing.Imaging.ImageFormat.Bmp : ext == ".gif" ? System.Drawing.Imaging.ImageFormat.Gif
                : ext == ".png" ? System.Drawing.Imaging.ImageFormat.Png : ext == ".jpg" || ext == ".jpeg" ? System.Drawing.Imaging.ImageFormat.Jpeg : null;
            if (format == null)
            {
                return false;
            }
            using (Image image = Image.FromStream(new MemoryStream(Doc.Images[imageindex])))
            {
                image.Save(ImageFile, format);
            }
            return true;
        }

        /// <summary>style 0 as is, 1 stretched, 2 or 3 zoomed to fit, 4 tiled; halign and valign 1, 2, 3 = start, centre, end.</summary>
        public void SetCellImage(int Col, int Row, int Sheet, int imageindex, int style, int halign, int valign) => Edit(Col, Row, Sheet, d =>
        {
            d.Image = imageindex;
            d.ImageStyle = style;
            d.ImageHAlign = halign;
            d.ImageVAlign = valign;
        });

        public int GetCellImage(int Col, int Row, int Sheet, ref int imageindex, ref int style, ref int halign, ref int valign)
        {
            CellData d = Cell(Col, Row, Sheet);
            imageindex = d.Image;
            style = d.ImageStyle;
            halign = d.ImageHAlign;
            valign = d.ImageVAlign;
            return d.Image >= 0 ? 1 : 0;
        }

        public int GetCellImageIndex(int Col, int Row, int Sheet) => Cell(Col, Row, Sheet).Image;

        /// <summary>A picture floating over the sheet, placed at the cell in its own size.</summary>
        public int SetCellFloatImage(int Col, int Row, int Sheet, string Name, int imageindex)
        {
            Sheet sh = At(Sheet);
            if (sh == null || imageindex < 0 || imageindex >= Doc.Images.Count)
            {
                return 0;
            }
            using (Image image = Image.FromStream(new MemoryStream(Doc.Images[imageindex])))
            {
                sh.Floats.RemoveAll(f => f.Name == Name);
                sh.Floats.Add(new FloatImage
                {
                    Name = Name ?? "",
                    Image = imageindex,
                    X = Enumerable.Range(1, Math.Max(0, Col - 1)).Sum(sh.ColWidth),
                    Y = Enumerable.Range(1, Math.Max(0, Row - 1)).Sum(sh.RowHeight),
                    Width = image.Width,
                    Height = image.Height,
                });
            }
            modified = true;
            Changed();
            return 1;
        }

        /// <summary>Width or height -1 keeps the current one.</summary>
        public int MoveFloatImage(int Sheet, string Name, int XPos, int YPos, int Width, int Height)
        {
            FloatImage f = At(Sheet)?.Floats.FirstOrDefault(x => x.Name == Name);
            if (f == null)
            {
                return 0;
            }
            f.X = XPos;
            f.Y = YPos;
            f.Width = Width < 0 ? f.Width : Width;
            f.Height = Height < 0 ? f.Height : Height;
            modified = true;
            Changed();
            return 1;
        }

        #endregion

        #region documents

        public int SaveToBuffer(ref object data)
        {
            view.CommitEdit();
            data = Doc.ToBytes();
            return 1;
        }

        /// <summary>Takes the bytes SaveToBuffer gave; 0 when they are no document of this control.</summary>
        public int ReadFromBuffer(object data)
        {
            try
            {
                Load(CellDoc.FromBytes(data is string text ? Encoding.UTF8.GetBytes(text) : (byte[])data));
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>Sets the password that SaveFile writes and OpenFile asks for ("" for none).</summary>
        public void SetFilePassword(string strPassword)
        {
            Doc.Password = Hash(strPassword);
        }

        static string Hash(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return "";
            }
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
            }
        }

        static CellDoc ReadFile(string file, string password)
        {
            CellDoc doc = CellDoc.FromBytes(File.ReadAllBytes(file));
            if (doc.Password.Length > 0 && doc.Password != Hash(password))
            {
                throw new UnauthorizedAccessException("Wrong password for " + file);
            }
            return doc;
        }

        /// <summary>1 when opened, 0 when the file is missing, no document or the password is wrong.</summary>
        public int OpenFile(string FileName, string Password)
        {
            try
            {
                Load(ReadFile(FileName, Password));
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int SaveFile(string FileName, int closefile)
        {
            view.CommitEdit();
            File.WriteAllBytes(FileName, Doc.ToBytes());
            return 1;
        }

        public int AppendSheetFromFile(string FileName, int Start, int Count) => InsertSheetFromFile(FileName, Start, Count, Doc.Sheets.Count);

        /// <summary>
        /// Inserts sheets Start.. (Count -1 = to the end) of an unprotected file at IntStart, with their pictures and
        /// cell and area variables (names already here are kept); returns the number inserted.
        /// </summary>
        public int InsertSheetFromFile(string FileName, int Start, int Count, int IntStart)
        {
            CellDoc src;
            try
            {
                src = ReadFile(FileName, "");
            }
            catch (Exception)
            {
                return 0;
            }
            Start = Math.Max(0, Start);
            Count = Count < 0 ? src.Sheets.Count - Start : Math.Min(Count, src.Sheets.Count - Start);
            IntStart = Math.Max(0, Math.Min(IntStart, Doc.Sheets.Count));
            if (Count <= 0)
            {
                return 0;
            }
            int imageBase = Doc.Images.Count;
            Doc.Images.AddRange(src.Images);
            Func<int, int> image = i => i < 0 ? i : i + imageBase;
            ShiftSheets(IntStart, Count);
            for (int i = 0; i < Count; i++)
            {
                Sheet s = src.Sheets[Start + i];
                s.BackImage = image(s.BackImage);
                s.Floats.ForEach(f => f.Image = image(f.Image));
                foreach (CellData d in s.Cells.Values)
                {
                    d.Image = image(d.Image);
                    d.Font = FindFontIndex(src.FontOf(d.Font), 1);
                    d.TextColor = d.TextColor < 0 ? -1 : FindColorIndex(src.ColorOf(d.TextColor, 0), 1);
                    d.BackColor = d.BackColor < 0 ? -1 : FindColorIndex(src.ColorOf(d.BackColor, 0), 1);
                }
                Doc.Sheets.Insert(IntStart + i, s);
            }
            foreach (CellVar v in src.Vars.Where(v => v.Type != CellVar.StringVar && v.Sheet >= Start && v.Sheet < Start + Count && Doc.FindVar(v.Name) == null))
            {
                v.Sheet += IntStart - Start;
                Doc.Vars.Add(v);
            }
            Changed();
            return Count;
        }

        #endregion

        #region state, editing, undo

        public void SetModified(int flag)
        {
            modified = flag != 0;
        }

        public int IsModified() => modified ? 1 : 0;

        /// <summary>The stand-in needs no registration: 1 when user, product and password are all given, 0 otherwise.</summary>
        public int Login(string UserName, string ProductId, string Password)
        {
            return !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(ProductId) && !string.IsNullOrEmpty(Password) ? 1 : 0;
        }

        /// <summary>Language of the control's own texts (2052 Chinese); sheets still named by default are renamed.</summary>
        public void LocalizeControl(int LangID)
        {
            for (int i = 0; i < Doc.Sheets.Count; i++)
            {
                if (Doc.Sheets[i].Label == DefaultLabel(langId, i + 1))
                {
                    Doc.Sheets[i].Label = DefaultLabel(LangID, i + 1);
                }
            }
            langId = LangID;
            Changed();
        }

        public void ReDraw() => view.Invalidate();

        /// <summary>Ends typing into a cell, keeping the text.</summary>
        public void SaveEdit() => view.CommitEdit();

        public void StartEdit(int Col, int Row)
        {
            MoveToCell(Col, Row);
            view.BeginEdit(null);
        }

        internal void PushUndo()
        {
            undo.Push(Doc.ToBytes());
            redo.Clear();
        }

        public void Undo() => Step(undo, redo);

        public void Redo() => Step(redo, undo);

        void Step(Stack<byte[]> from, Stack<byte[]> to)
        {
            if (from.Count == 0)
            {
                return;
            }
            view.CancelEdit();
            to.Push(Doc.ToBytes());
            CellDoc before = Doc;
            Doc = CellDoc.FromBytes(from.Pop());
            for (int i = 0; i < Math.Min(before.Sheets.Count, Doc.Sheets.Count); i++)
            {
                Sheet was = before.Sheets[i], now = Doc.Sheets[i];
                now.CurCol = was.CurCol;
                now.CurRow = was.CurRow;
                now.Selection = was.Selection;
                now.LeftCol = was.LeftCol;
                now.TopRow = was.TopRow;
            }
            Cur = Math.Min(Cur, Doc.Sheets.Count - 1);
            modified = true;
            Changed();
        }

        public void DiscardUndo()
        {
            undo.Clear();
            redo.Clear();
        }

        public int GetUndoState() => undo.Count > 0 ? 1 : 0;

        public void CopyRange(int Col1, int Row1, int Col2, int Row2)
        {
            clip = new CellData[Math.Abs(Col2 - Col1) + 1, Math.Abs(Row2 - Row1) + 1];
            for (int c = 0; c < clip.GetLength(0); c++)
            {
                for (int r = 0; r < clip.GetLength(1); r++)
                {
                    clip[c, r] = CurSheet.Find(Math.Min(Col1, Col2) + c, Math.Min(Row1, Row2) + r)?.Clone();
                }
            }
        }

        public void CutRange(int Col1, int Row1, int Col2, int Row2)
        {
            CopyRange(Col1, Row1, Col2, Row2);
            PushUndo();
            for (int c = Math.Min(Col1, Col2); c <= Math.Max(Col1, Col2); c++)
            {
                for (int r = Math.Min(Row1, Row2); r <= Math.Max(Row1, Row2); r++)
                {
                    CurSheet.Cells.Remove(Sheet.Key(c, r));
                }
            }
            modified = true;
            Changed();
        }

        /// <summary>Puts the copied cells with (Col, Row) at their top left; type 0 pastes everything, others the values only.</summary>
        public void Paste(int Col, int Row, int type, int samesize, int skipblank)
        {
            if (clip == null)
            {
                return;
            }
            PushUndo();
            for (int c = 0; c < clip.GetLength(0); c++)
            {
                for (int r = 0; r < clip.GetLength(1); r++)
                {
                    CellData src = clip[c, r] ?? CellData.Empty;
                    if (skipblank != 0 && src.IsBlank)
                    {
                        continue;
                    }
                    CellData d = CurSheet.Put(Col + c, Row + r);
                    if (type == 0)
                    {
                        CurSheet.Cells[Sheet.Key(Col + c, Row + r)] = src.Clone();
                    }
                    else
                    {
                        d.Text = src.Text;
                        d.Number = src.Number;
                        d.HasNumber = src.HasNumber;
                    }
                }
            }
            modified = true;
            Changed();
        }

        #endregion

        #region what the user does in the view, with the events it raises

        internal bool UserMove(int col, int row)
        {
            Sheet sh = CurSheet;
            int[] m = sh.MergeAt(col, row);
            col = m?[0] ?? col;
            row = m?[1] ?? row;
            int approve = 1;
            sink?.AllowMove(sh.CurCol, sh.CurRow, col, row, ref approve);
            if (approve != 0)
            {
                Select(col, row, col, row);
            }
            return approve != 0;
        }

        /// <summary>A read-only workbook takes no edit or delete from the user.</summary>
        public bool WorkbookReadonly { get; set; }

        /// <summary>Formulas are calculated on each edit unless set; CalculateAll/CalculateSheet still work.</summary>
        public bool CalcManaually { get; set; }

        internal bool AllowEdit(int col, int row)
        {
            if (WorkbookReadonly || CurSheet.Find(col, row)?.Input == CellData.ReadonlyInput)
            {
                return false;
            }
            int approve = 1;
            sink?.AllowEditCell(col, row, ref approve);
            return approve != 0;
        }

        /// <summary>The typed text, after EditFinish's handlers may change or refuse it.</summary>
        internal void FinishEdit(int col, int row, int sheet, string text)
        {
            int approve = 1;
            sink?.EditFinish(ref text, ref approve);
            if (approve == 0 || At(sheet) == null || text == Cell(col, row, sheet).Display)
            {
                return;
            }
            PushUndo();
            SetCellString(col, row, sheet, text);
            if (!CalcManaually)
            {
                Formula.CalculateSheet(At(sheet));
            }
            modified = true;
            sink?.ChangeCell(col, row, text);
        }

        internal void UserDelete()
        {
            if (WorkbookReadonly)
            {
                return;
            }
            int[] s = CurSheet.Selection;
            bool pushed = false;
            for (int c = s[0]; c <= s[2]; c++)
            {
                for (int r = s[1]; r <= s[3]; r++)
                {
                    CellData d = CurSheet.Find(c, r);
                    int approve = 1;
                    if (d == null || d.Display.Length == 0 && d.Formula.Length == 0 || d.Input == CellData.ReadonlyInput)
                    {
                        continue;
                    }
                    sink?.AllowDelCell(c, r, ref approve);
                    if (approve == 0)
                    {
                        continue;
                    }
                    if (!pushed)
                    {
                        PushUndo();
                        pushed = true;
                    }
                    SetCellString(c, r, Cur, "");
                    modified = true;
                    sink?.ChangeCell(c, r, "");
                }
            }
        }

        internal void UserToggleCheck(int col, int row)
        {
            CellData d = CurSheet.Find(col, row);
            if (d?.Type != CellData.CheckBoxType || !AllowEdit(col, row))
            {
                return;
            }
            PushUndo();
            d.Number = d.Number != 0 ? 0 : 1;
            d.HasNumber = true;
            modified = true;
            Changed();
            sink?.CheckCellChanged(col, row);
        }

        internal void RaiseMouse(MouseButtons button, bool doubleClick, int col, int row)
        {
            if (doubleClick)
            {
                sink?.MouseDClick(col, row);
            }
            else if (button == MouseButtons.Left)
            {
                sink?.MouseLClick(col, row, 0);
            }
            else if (button == MouseButtons.Right)
            {
                sink?.MouseRClick(col, row, 0);
            }
        }

        /// <summary>The key as the handlers leave it; 0 means they took it.</summary>
        internal Keys RaiseKeyDown(Keys key, Keys modifiers)
        {
            short code = (short)key;
            short shift = (short)(((modifiers & Keys.Shift) != 0 ? 1 : 0) | ((modifiers & Keys.Control) != 0 ? 2 : 0) | ((modifiers & Keys.Alt) != 0 ? 4 : 0));
            sink?.KeyDown(ref code, shift);
            return (Keys)code;
        }

        #endregion
    }
}
