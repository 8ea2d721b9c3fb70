// Stands in for the CELL50 ActiveX spreadsheet control: page setup, printing, print preview, PDF and Excel files,
// and the control's own dialogs (cell font, cell picture, sheet background picture, page setup).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace CellStandIn
{
    public partial class CellOcx
    {
        const float PixelsPerMm = 96f / 25.4f;

        #region page setup (margins in 0.1 mm; the setters act on the current sheet)

        public void PrintSetMargin(int top, int left, int bottom, int right)
        {
            CurSheet.MarginTop = top;
            CurSheet.MarginLeft = left;
            CurSheet.MarginBottom = bottom;
            CurSheet.MarginRight = right;
        }

        /// <summary>SideFlag 0 left, 1 top, 2 right, 3 bottom.</summary>
        public int PrintGetMargin(int SideFlag)
        {
            Sheet s = CurSheet;
            return SideFlag == 0 ? s.MarginLeft : SideFlag == 1 ? s.MarginTop : SideFlag == 2 ? s.MarginRight : s.MarginBottom;
        }

        /// <summary>1 centres the printed sheet on the paper across (horiz) or down (vert).</summary>
        public void PrintSetAlign(int horiz, int vert)
        {
            CurSheet.PrintHAlign = horiz;
            CurSheet.PrintVAlign = vert;
        }

        public int PrintGetHAlign(int Sheet) => At(Sheet)?.PrintHAlign ?? 0;

        public int PrintGetVAlign(int Sheet) => At(Sheet)?.PrintVAlign ?? 0;

        /// <summary>2 landscape, otherwise portrait.</summary>
        public void PrintSetOrient(int orient) => CurSheet.Orient = orient;

        public int PrintGetOrient() => CurSheet.Orient;

        public void PrintSetScale(double Scale)
        {
            if (Scale > 0)
            {
                Doc.PrintScale = Scale;
            }
        }

        /// <summary>Flags 1 grid lines, 2 one colour, 4 extend cells, 8 print all.</summary>
        public void PrintPara(int Border, int singlecolor, int extendcell, int printall)
        {
            CurSheet.PrintPara = (Border != 0 ? 1 : 0) | (singlecolor != 0 ? 2 : 0) | (extendcell != 0 ? 4 : 0) | (printall != 0 ? 8 : 0);
        }

        public int GetPrintPara() => CurSheet.PrintPara;

        public void SetPrinter(string printername) => Doc.Printer = printername ?? "";

        public void PrintSetPrintCopies(short Copies) => Doc.PrintCopies = Math.Max((short)1, Copies);

        public int PrintGetPages(int Sheet) => At(Sheet) == null ? 0 : Pages(At(Sheet)).Count;

        public void PrintPageSetup()
        {
            Sheet s = CurSheet;
            Func<int, int> toHundredths = v => (int)Math.Round(v / 2.54);
            Func<int, int> toTenthMm = v => (int)Math.Round(v * 2.54);
            PageSettings settings = new PageSettings
            {
                Landscape = s.Orient == 2,
                Margins = new Margins(toHundredths(s.MarginLeft), toHundredths(s.MarginRight), toHundredths(s.MarginTop), toHundredths(s.MarginBottom)),
            };
            using (PageSetupDialog dialog = new PageSetupDialog { PageSettings = settings })
            {
                if (dialog.ShowDialog(view) == DialogResult.OK)
                {
                    s.Orient = settings.Landscape ? 2 : 1;
                    PrintSetMargin(toTenthMm(settings.Margins.Top), toTenthMm(settings.Margins.Left), toTenthMm(settings.Margins.Bottom), toTenthMm(settings.Margins.Right));
                    modified = true;
                }
            }
        }

        /// <summary>A4 in screen pixels, turned for landscape.</summary>
        static SizeF Paper(Sheet s)
        {
            SizeF a4 = new SizeF(210 * PixelsPerMm, 297 * PixelsPerMm);
            return s.Orient == 2 ? new SizeF(a4.Height, a4.Width) : a4;
        }

        /// <summary>The sheet cut at column and row edges into pieces that fit the paper inside the margins at the print scale.</summary>
        List<int[]> Pages(Sheet s)
        {
            SizeF paper = Paper(s);
            float scale = (float)Doc.PrintScale;
            float width = (paper.Width - (s.MarginLeft + s.MarginRight) / 10f * PixelsPerMm) / scale;
            float height = (paper.Height - (s.MarginTop + s.MarginBottom) / 10f * PixelsPerMm) / scale;
            List<int[]> cols = Bands(s.Cols - 1, s.ColWidth, width), rows = Bands(s.Rows - 1, s.RowHeight, height);
            return cols.SelectMany(c => rows.Select(r => new[] { c[0], r[0], c[1], r[1] })).ToList();
        }

        static List<int[]> Bands(int last, Func<int, int> size, float room)
        {
            List<int[]> bands = new List<int[]>();
            for (int start = 1; start <= last;)
            {
                int end = start;
                float used = size(start);
                while (end < last && used + size(end + 1) <= room) used += size(++end);
                bands.Add(new[] { start, end });
                start = end + 1;
            }
            return bands;
        }

        /// <summary>Draws one page, in screen pixels of the paper.</summary>
        void RenderPage(Graphics g, Sheet s, int[] page)
        {
            float scale = (float)Doc.PrintScale;
            SizeF paper = Paper(s);
            float left = s.MarginLeft / 10f * PixelsPerMm, top = s.MarginTop / 10f * PixelsPerMm;
            float roomX = paper.Width - left - s.MarginRight / 10f * PixelsPerMm, roomY = paper.Height - top - s.MarginBottom / 10f * PixelsPerMm;
            float width = Enumerable.Range(page[0], page[2] - page[0] + 1).Sum(s.ColWidth) * scale;
            float height = Enumerable.Range(page[1], page[3] - page[1] + 1).Sum(s.RowHeight) * scale;
            g.TranslateTransform(left + (s.PrintHAlign == 1 ? (roomX - width) / 2 : 0), top + (s.PrintVAlign == 1 ? (roomY - height) / 2 : 0));
            g.ScaleTransform(scale, scale);
            CellPainter.Paint(g, Doc, s, page[0], page[1], page[2], page[3], PointF.Empty, (s.PrintPara & 1) != 0, (s.PrintPara & 2) == 0);
        }

        #endregion

        #region printing and PDF

        PrintDocument Document(int sheet, int start, int count)
        {
            Sheet s = At(sheet) ?? CurSheet;
            List<int[]> pages = Pages(s).Skip(start).Take(count).ToList();
            int next = 0;
            PrintDocument document = new PrintDocument();
            if (Doc.Printer.Length > 0)
            {
                document.PrinterSettings.PrinterName = Doc.Printer;
            }
            document.PrinterSettings.Copies = (short)Doc.PrintCopies;
            document.DefaultPageSettings.Landscape = s.Orient == 2;
            document.PrintPage += (sender, e) =>
            {
                // Page units are hundredths of an inch; the sheet is drawn in 96-dpi pixels.
                e.Graphics.ScaleTransform(100f / 96, 100f / 96);
                if (next < pages.Count)
                {
                    RenderPage(e.Graphics, s, pages[next++]);
                }
                e.HasMorePages = next < pages.Count;
            };
            return document;
        }

        /// <summary>Prints every page of the sheet, asking for the printer first when withdlg is 1.</summary>
        public void PrintSheet(int withdlg, int valuesheet)
        {
            view.CommitEdit();
            using (PrintDocument document = Document(valuesheet, 0, int.MaxValue))
            using (PrintDialog dialog = new PrintDialog { Document = document })
            {
                if (withdlg == 0 || dialog.ShowDialog(view) == DialogResult.OK)
                {
                    document.Print();
                }
            }
        }

        /// <summary>Shows the pages of the sheet, after the page setup when pageset is 1.</summary>
        public void PrintPreview(int pageset, int valuesheet)
        {
            view.CommitEdit();
            if (pageset != 0)
            {
                PrintPageSetup();
            }
            using (PrintDocument document = Document(valuesheet, 0, int.MaxValue))
            using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = document })
            {
                dialog.ShowDialog(view);
            }
        }

        /// <summary>Sheet -1: every page of sheets Start..Start+Count-1; otherwise pages Start..Start+Count-1 of Sheet.</summary>
        public bool ExportPdfFile(string FileName, int Sheet, int Start, int Count)
        {
            view.CommitEdit();
            List<KeyValuePair<Sheet, int[]>> pages = Sheet < 0
                ? Doc.Sheets.Skip(Start).Take(Count).SelectMany(s => Pages(s).Select(p => new KeyValuePair<Sheet, int[]>(s, p))).ToList()
                : At(Sheet) == null ? new List<KeyValuePair<Sheet, int[]>>()
                : Pages(At(Sheet)).Skip(Start).Take(Count).Select(p => new KeyValuePair<Sheet, int[]>(At(Sheet), p)).ToList();
            if (pages.Count == 0)
            {
                return false;
            }
            WritePdf(FileName, pages);
            return true;
        }

        /// <summary>The control prints the pages to a PDF printer; here the same pages are written as PDF straight away.</summary>
        public int ExportPdfByPrinter(string filepath, int Sheet, int Start, int Count, string Printer)
            => ExportPdfFile(filepath, Sheet, Start, Count) ? 1 : 0;

        /// <summary>A PDF of one JPEG picture a page, drawn at twice the screen resolution.</summary>
        void WritePdf(string file, List<KeyValuePair<Sheet, int[]>> pages)
        {
            MemoryStream pdf = new MemoryStream();
            List<long> offsets = new List<long>();
            Action<string> write = t => pdf.Write(Encoding.ASCII.GetBytes(t), 0, t.Length);
            Action<string, byte[]> obj = (dict, stream) =>
            {
                offsets.Add(pdf.Position);
                write(offsets.Count + " 0 obj\n" + dict + "\n");
                if (stream != null)
                {
                    write("stream\n");
                    pdf.Write(stream, 0, stream.Length);
                    write("\nendstream\n");
                }
                write("endobj\n");
            };
            Func<float, string> num = v => v.ToString("0.##", CultureInfo.InvariantCulture);
            write("%PDF-1.4\n");
            obj("<< /Type /Catalog /Pages 2 0 R >>", null);
            obj("<< /Type /Pages /Count " + pages.Count + " /Kids [" + string.Join(" ", pages.Select((p, i) => (3 + 3 * i) + " 0 R")) + "] >>", null);
            for (int i = 0; i < pages.Count; i++)
            {
                SizeF paper = Paper(pages[i].Key);
                string w = num(paper.Width * 72 / 96), h = num(paper.Height * 72 / 96);
                byte[] jpeg;
                using (Bitmap bitmap = new Bitmap((int)(paper.Width * 2), (int)(paper.Height * 2)))
                using (MemoryStream ms = new MemoryStream())
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.White);
                        g.ScaleTransform(2, 2);
                        RenderPage(g, pages[i].Key, pages[i].Value);
                    }
                    bitmap.Save(ms, ImageFormat.Jpeg);
                    jpeg = ms.ToArray();
                    obj("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + w + " " + h + "] /Resources << /XObject << /P " + (5 + 3 * i)
                        + " 0 R >> >> /Contents " + (4 + 3 * i) + " 0 R >>", null);
                    string content = "q " + w + " 0 0 " + h + " 0 0 cm /P Do Q";
                    obj("<< /Length " + content.Length + " >>", Encoding.ASCII.GetBytes(content));
                    obj("<< /Type /XObject /Subtype /Image /Width " + bitmap.Width + " /Height " + bitmap.Height
                        + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + jpeg.Length + " >>", jpeg);
                }
            }
            long xref = pdf.Position;
            write("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => o.ToString("D10") + " 00000 n \n")));
            write("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            File.WriteAllBytes(file, pdf.ToArray());
        }

        #endregion

        #region Excel files

        /// <summary>Opens an .xls or .xlsx file as the document (values, merges, sizes, sheet names); 1 done, 0 failed.</summary>
        public int ImportExcelFile(string FileName)
        {
            IWorkbook book;
            try
            {
                using (FileStream file = File.OpenRead(FileName))
                {
                    book = WorkbookFactory.Create(file);
                }
            }
            catch (Exception)
            {
                return 0;
            }
            CellDoc doc = new CellDoc();
            DataFormatter formatter = new DataFormatter(CultureInfo.InvariantCulture);
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                ISheet xs = book.GetSheetAt(i);
                Sheet s = new Sheet { Label = xs.SheetName };
                doc.Sheets.Add(s);
                for (int r = Math.Max(0, xs.FirstRowNum); r <= xs.LastRowNum; r++)
                {
                    IRow row = xs.GetRow(r);
                    if (row == null)
                    {
                        continue;
                    }
                    s.Heights[r + 1] = (int)Math.Round(row.HeightInPoints * 96 / 72);
                    foreach (ICell xc in row.Cells)
                    {
                        CellData d = s.Put(xc.ColumnIndex + 1, r + 1);
                        NPOI.SS.UserModel.CellType type = xc.CellType == NPOI.SS.UserModel.CellType.Formula ? xc.CachedFormulaResultType : xc.CellType;
                        if (type == NPOI.SS.UserModel.CellType.Numeric && !DateUtil.IsCellDateFormatted(xc))
                        {
                            d.Number = xc.NumericCellValue;
                            d.HasNumber = true;
                        }
                        else
                        {
                            d.Text = type == NPOI.SS.UserModel.CellType.String ? xc.StringCellValue : formatter.FormatCellValue(xc);
                        }
                    }
                }
                for (int c = 0; c < s.Cols - 1; c++)
                {
                    s.Widths[c + 1] = (int)Math.Round(xs.GetColumnWidth(c) / 256.0 * 7 + 5);
                }
                foreach (CellRangeAddress m in xs.MergedRegions)
                {
                    s.Merges.Add(new[] { m.FirstColumn + 1, m.FirstRow + 1, m.LastColumn + 1, m.LastRow + 1 });
                }
            }
            if (doc.Sheets.Count == 0)
            {
                return 0;
            }
            Load(doc);
            return 1;
        }

        /// <summary>Writes the values, merges, sizes and sheet names as .xlsx, or .xls for any other extension.</summary>
        public int ExportExcelFile(string FileName)
        {
            view.CommitEdit();
            IWorkbook book = ".xlsx".Equals(Path.GetExtension(FileName), StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            foreach (Sheet s in Doc.Sheets)
            {
                string name = WorkbookUtil.CreateSafeSheetName(s.Label.Length > 0 ? s.Label : "Sheet");
                for (int n = 2; book.GetSheet(name) != null; n++)
                {
                    name = WorkbookUtil.CreateSafeSheetName(s.Label + " (" + n + ")");
                }
                ISheet xs = book.CreateSheet(name);
                for (int c = 1; c < s.Cols; c++)
                {
                    xs.SetColumnWidth(c - 1, Math.Min(255 * 256, Math.Max(0, s.ColWidth(c) - 5) * 256 / 7));
                }
                for (int r = 1; r < s.Rows; r++)
                {
                    IRow row = xs.CreateRow(r - 1);
                    row.HeightInPoints = s.RowHeight(r) * 72f / 96;
                    for (int c = 1; c < s.Cols; c++)
                    {
                        CellData d = s.Find(c, r);
                        if (d == null || d.Display.Length == 0)
                        {
                            continue;
                        }
                        ICell xc = row.CreateCell(c - 1);
                        if (d.HasNumber && d.Type != CellData.CheckBoxType && d.Text.Length == 0)
                        {
                            xc.SetCellValue(d.Number);
                        }
                        else
                        {
                            xc.SetCellValue(d.Display);
                        }
                    }
                }
                s.Merges.ForEach(m => xs.AddMergedRegion(new CellRangeAddress(m[1] - 1, m[3] - 1, m[0] - 1, m[2] - 1)));
            }
            using (FileStream file = File.Create(FileName))
            {
                book.Write(file);
            }
            return 1;
        }

        #endregion

        #region the control's dialogs

        /// <summary>Font, size, style and colour of the selected cells.</summary>
        public void CellPropertyDlg()
        {
            Sheet s = CurSheet;
            CellData d = Cell(s.CurCol, s.CurRow, Cur);
            using (FontDialog dialog = new FontDialog { ShowColor = true, Font = CellPainter.FontFor(Doc, d, 1), Color = CellPainter.FromRef(Doc.ColorOf(d.TextColor, 0)) })
            {
                if (dialog.ShowDialog(view) != DialogResult.OK)
                {
                    return;
                }
                PushUndo();
                int font = FindFontIndex(dialog.Font.Name, 1), color = FindColorIndex(CellPainter.ToRef(dialog.Color), 1);
                ForSelection((c, r) => Edit(c, r, Cur, x =>
                {
                    x.Font = font;
                    x.FontSize = dialog.Font.SizeInPoints;
                    x.FontStyle = (int)dialog.Font.Style;
                    x.TextColor = color;
                }));
                modified = true;
            }
        }

        /// <summary>A picture file for the current cell, zoomed to fit and centred.</summary>
        public void SetCellImageDlg()
        {
            int image = PickImage();
            if (image >= 0)
            {
                PushUndo();
                SetCellImage(CurSheet.CurCol, CurSheet.CurRow, Cur, image, 3, 2, 2);
                modified = true;
            }
        }

        /// <summary>A picture file as the background of the current sheet.</summary>
        public void SetGridBackImageDlg()
        {
            int image = PickImage();
            if (image >= 0)
            {
                PushUndo();
                SetBackImage(image, 0, Cur);
                modified = true;
            }
        }

        int PickImage()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Pictures|*.bmp;*.jpg;*.jpeg;*.gif;*.png|*.*|*.*" })
            {
                return dialog.ShowDialog(view) == DialogResult.OK ? AddImage(dialog.FileName) : -1;
            }
        }

        void ForSelection(Action<int, int> action)
        {
            int[] sel = CurSheet.Selection;
            for (int c = sel[0]; c <= sel[2]; c++)
            {
                for (int r = sel[1]; r <= sel[3]; r++)
                {
                    action(c, r);
                }
            }
        }

        #endregion
    }
}
