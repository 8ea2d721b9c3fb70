// Stands in for the CELL50 ActiveX spreadsheet control: how a sheet looks, on screen and on paper (background
// picture, grid, merged areas, fills, pictures, check boxes, text in its font, colour and alignment, drawn lines,
// floating pictures).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;

namespace CellStandIn
{
    internal static class CellPainter
    {
        static readonly ConditionalWeakTable<byte[], Image> images = new ConditionalWeakTable<byte[], Image>();
        static readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

        public static Color FromRef(int colorRef)
        {
            return Color.FromArgb(colorRef & 0xFF, (colorRef >> 8) & 0xFF, (colorRef >> 16) & 0xFF);
        }

        public static int ToRef(Color color)
        {
            return color.R | color.G << 8 | color.B << 16;
        }

        public static Font FontFor(CellDoc doc, CellData d, float zoom)
        {
            string key = doc.FontOf(d.Font) + "|" + d.FontSize * zoom + "|" + d.FontStyle;
            lock (fonts)
            {
                if (!fonts.TryGetValue(key, out Font font))
                {
                    fonts[key] = font = new Font(doc.FontOf(d.Font), Math.Max(1, d.FontSize * zoom), (FontStyle)d.FontStyle);
                }
                return font;
            }
        }

        static Image ImageOf(CellDoc doc, int index)
        {
            if (index < 0 || index >= doc.Images.Count)
            {
                return null;
            }
            return images.GetValue(doc.Images[index], data => Image.FromStream(new MemoryStream(data)));
        }

        /// <summary>Paints columns col0..col1 and rows row0..row1 of the sheet, cell (col0, row0) at origin.</summary>
        public static void Paint(Graphics g, CellDoc doc, Sheet sh, int col0, int row0, int col1, int row1, PointF origin, bool gridLines, bool colors)
        {
            Func<int, float> x = c => Offset(origin.X, col0, c, sh.ColWidth);
            Func<int, float> y = r => Offset(origin.Y, row0, r, sh.RowHeight);
            Func<int[], RectangleF> rect = m => RectangleF.FromLTRB(x(m[0]), y(m[1]), x(m[2] + 1), y(m[3] + 1));
            RectangleF area = rect(new[] { col0, row0, col1, row1 });
            Image back = ImageOf(doc, sh.BackImage);
            if (back != null && colors)
            {
                using (TextureBrush brush = new TextureBrush(back))
                {
                    brush.TranslateTransform(x(1), y(1));
                    g.FillRectangle(brush, area);
                }
            }
            if (gridLines)
            {
                for (int c = col0; c <= col1 + 1; c++) g.DrawLine(Pens.LightGray, x(c), area.Top, x(c), area.Bottom);
                for (int r = row0; r <= row1 + 1; r++) g.DrawLine(Pens.LightGray, area.Left, y(r), area.Right, y(r));
            }
            foreach (int[] m in sh.Merges)
            {
                if (m[0] <= col1 && m[2] >= col0 && m[1] <= row1 && m[3] >= row0)
                {
                    PaintCell(g, doc, sh.Find(m[0], m[1]) ?? CellData.Empty, rect(m), colors, gridLines);
                }
            }
            for (int c = col0; c <= col1; c++)
            {
                for (int r = row0; r <= row1; r++)
                {
                    CellData d = sh.Find(c, r);
                    if (d != null && sh.MergeAt(c, r) == null)
                    {
                        PaintCell(g, doc, d, rect(new[] { c, r, c, r }), colors, false);
                    }
                }
            }
            for (int c = col0; c <= col1; c++)
            {
                for (int r = row0; r <= row1; r++)
                {
                    CellData d = sh.Find(c, r);
                    if (d != null)
                    {
                        PaintLines(g, doc, d, rect(new[] { c, r, c, r }), sh.MergeAt(c, r), c, r, colors);
                    }
                }
            }
            foreach (FloatImage f in sh.Floats)
            {
                Image image = ImageOf(doc, f.Image);
                if (image != null)
                {
                    g.DrawImage(image, x(1) + f.X, y(1) + f.Y, f.Width, f.Height);
                }
            }
        }

        static float Offset(float origin, int from, int to, Func<int, int> size)
        {
            float v = origin;
            for (int i = from; i < to; i++) v += size(i);
            for (int i = to; i < from; i++) v -= size(i);
            return v;
        }

        static void PaintCell(Graphics g, CellDoc doc, CellData d, RectangleF r, bool colors, bool opaque)
        {
            RectangleF inner = new RectangleF(r.X + 1, r.Y + 1, Math.Max(0, r.Width - 1), Math.Max(0, r.Height - 1));
            if (colors && d.BackColor >= 0)
            {
                using (SolidBrush brush = new SolidBrush(FromRef(doc.ColorOf(d.BackColor, 0xFFFFFF))))
                {
                    g.FillRectangle(brush, inner);
                }
            }
            else if (opaque)
            {
                g.FillRectangle(Brushes.White, inner);
            }
            Image image = ImageOf(doc, d.Image);
            if (image != null)
            {
                PaintImage(g, image, d, inner);
            }
            RectangleF text = RectangleF.Inflate(inner, -2, 0);
            if (d.Type == CellData.CheckBoxType)
            {
                RectangleF box = new RectangleF(text.X, text.Y + (text.Height - 11) / 2, 11, 11);
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
                if (d.Number != 0)
                {
                    g.DrawLines(Pens.Black, new[] { new PointF(box.X + 2, box.Y + 5), new PointF(box.X + 4.5f, box.Y + 8.5f), new PointF(box.X + 9, box.Y + 2) });
                }
                text = RectangleF.FromLTRB(box.Right + 3, text.Top, Math.Max(box.Right + 3, text.Right), text.Bottom);
            }
            string s = d.Display;
            if (s.Length == 0 || text.Width <= 0)
            {
                return;
            }
            Font font = FontFor(doc, d, 1);
            if (d.AutoZoom != 0 && g.MeasureString(s, font).Width > text.Width)
            {
                float size = d.FontSize * text.Width / g.MeasureString(s, font).Width;
                font = FontFor(doc, new CellData { Font = d.Font, FontSize = Math.Max(1, size), FontStyle = d.FontStyle }, 1);
            }
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(colors && d.TextColor >= 0 ? FromRef(doc.ColorOf(d.TextColor, 0)) : Color.Black))
            {
                format.Alignment = (d.Align & 4) != 0 ? StringAlignment.Center : (d.Align & 2) != 0 ? StringAlignment.Far
                    : (d.Align & 1) != 0 || !d.HasNumber || d.Type == CellData.CheckBoxType ? StringAlignment.Near : StringAlignment.Far;
                format.LineAlignment = (d.Align & 8) != 0 ? StringAlignment.Near : (d.Align & 16) != 0 ? StringAlignment.Far : StringAlignment.Center;
                format.Trimming = StringTrimming.None;
                g.DrawString(s, font, brush, text, format);
            }
        }

        static void PaintImage(Graphics g, Image image, CellData d, RectangleF r)
        {
            if (d.ImageStyle == 4)
            {
                using (TextureBrush brush = new TextureBrush(image))
                {
                    brush.TranslateTransform(r.X, r.Y);
                    g.FillRectangle(brush, r);
                }
                return;
            }
            SizeF size = image.Size;
            if (d.ImageStyle == 1)
            {
                size = r.Size;
            }
            else if (d.ImageStyle == 2 || d.ImageStyle == 3)
            {
                float k = Math.Min(r.Width / size.Width, r.Height / size.Height);
                size = new SizeF(size.Width * k, size.Height * k);
            }
            Func<int, float, float, float, float> place = (align, start, room, used) => align == 1 ? start : align == 3 ? start + room - used : start + (room - used) / 2;
            RectangleF target = new RectangleF(place(d.ImageHAlign, r.X, r.Width, size.Width), place(d.ImageVAlign, r.Y, r.Height, size.Height), size.Width, size.Height);
            GraphicsState state = g.Save();
            g.IntersectClip(r);
            g.DrawImage(image, target);
            g.Restore(state);
        }

        /// <summary>A merged cell draws only the lines on the edge of its area.</summary>
        static void PaintLines(Graphics g, CellDoc doc, CellData d, RectangleF r, int[] merge, int col, int row, bool colors)
        {
            bool[] onEdge = { merge == null || col == merge[0], merge == null || row == merge[1], merge == null || col == merge[2], merge == null || row == merge[3], true, true };
            PointF[][] lines =
            {
                new[] { new PointF(r.Left, r.Top), new PointF(r.Left, r.Bottom) },
                new[] { new PointF(r.Left, r.Top), new PointF(r.Right, r.Top) },
                new[] { new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom) },
                new[] { new PointF(r.Left, r.Bottom), new PointF(r.Right, r.Bottom) },
                new[] { new PointF(r.Left, r.Bottom), new PointF(r.Right, r.Top) },
                new[] { new PointF(r.Left, r.Top), new PointF(r.Right, r.Bottom) },
            };
            for (int e = 0; e < 6; e++)
            {
                if (d.Lines[e] > 0 && onEdge[e])
                {
                    using (Pen pen = new Pen(colors && d.LineColor >= 0 ? FromRef(doc.ColorOf(d.LineColor, 0)) : Color.Black, d.Lines[e]))
                    {
                        g.DrawLine(pen, lines[e][0], lines[e][1]);
                    }
                }
            }
        }
    }
}
