// Stands in for the CELL50 ActiveX spreadsheet control: its window. Paints the current sheet with column and row
// labels, the selection and the sheet tabs; turns mouse and keys into moves, selections, typing into cells,
// deleting, check-box clicks and sheet changes, which CellOcx raises as the control's events.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CellStandIn
{
    internal class CellView : Control
    {
        const int TabHeight = 22;
        readonly CellOcx ocx;
        readonly VScrollBar vscroll = new VScrollBar { Dock = DockStyle.Right, Minimum = 1, LargeChange = 1 };
        readonly HScrollBar hscroll = new HScrollBar { Dock = DockStyle.Bottom, Minimum = 1, LargeChange = 1 };
        readonly TextBox editor = new TextBox { Visible = false };
        readonly List<Rectangle> tabs = new List<Rectangle>();
        int editCol, editRow, editSheet = -1;
        bool dragging;

        public CellView(CellOcx ocx)
        {
            this.ocx = ocx;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            Controls.AddRange(new Control[] { editor, vscroll, hscroll });
            vscroll.Scroll += (s, e) => { Sh.TopRow = vscroll.Value; Invalidate(); };
            hscroll.Scroll += (s, e) => { Sh.LeftCol = hscroll.Value; Invalidate(); };
            editor.KeyDown += EditorKeyDown;
            editor.Leave += (s, e) => CommitEdit();
        }

        Sheet Sh => ocx.CurSheet;

        float Zoom => Sh.Scale > 0 ? (float)Sh.Scale : 1;

        int HeadW => Sh.ShowSide != 0 ? Sh.ColWidth(0) : 0;

        int HeadH => Sh.ShowTop != 0 ? Sh.RowHeight(0) : 0;

        Rectangle GridArea => new Rectangle(0, 0, Math.Max(0, ClientSize.Width - vscroll.Width), Math.Max(0, ClientSize.Height - hscroll.Height - TabHeight));

        /// <summary>Left edge of a column, in unzoomed pixels of the grid area.</summary>
        int X(int col)
        {
            int x = HeadW;
            for (int i = Sh.LeftCol; i < col; i++) x += Sh.ColWidth(i);
            for (int i = col; i < Sh.LeftCol; i++) x -= Sh.ColWidth(i);
            return x;
        }

        int Y(int row)
        {
            int y = HeadH;
            for (int i = Sh.TopRow; i < row; i++) y += Sh.RowHeight(i);
            for (int i = row; i < Sh.TopRow; i++) y -= Sh.RowHeight(i);
            return y;
        }

        /// <summary>The last column at least partly shown (full = wholly shown).</summary>
        int LastCol(bool full)
        {
            int c = Sh.LeftCol;
            while (c < Sh.Cols - 1 && X(c + 1) + (full ? Sh.ColWidth(c + 1) : 0) < GridArea.Width / Zoom) c++;
            return c;
        }

        int LastRow(bool full)
        {
            int r = Sh.TopRow;
            while (r < Sh.Rows - 1 && Y(r + 1) + (full ? Sh.RowHeight(r + 1) : 0) < GridArea.Height / Zoom) r++;
            return r;
        }

        /// <summary>Column and row under a point: 0 on the labels, -1 past the sheet.</summary>
        void Hit(Point p, out int col, out int row)
        {
            float x = p.X / Zoom, y = p.Y / Zoom;
            col = x < HeadW ? 0 : Sh.LeftCol;
            while (col > 0 && col < Sh.Cols && X(col + 1) <= x) col++;
            row = y < HeadH ? 0 : Sh.TopRow;
            while (row > 0 && row < Sh.Rows && Y(row + 1) <= y) row++;
            col = col < Sh.Cols ? col : -1;
            row = row < Sh.Rows ? row : -1;
        }

        Rectangle AreaBounds(int[] area)
        {
            return Rectangle.Round(RectangleF.FromLTRB(X(area[0]) * Zoom, Y(area[1]) * Zoom, X(area[2] + 1) * Zoom, Y(area[3] + 1) * Zoom));
        }

        internal void ScrollTo(int col, int row)
        {
            if (!IsHandleCreated || GridArea.Width <= HeadW || GridArea.Height <= HeadH)
            {
                return;
            }
            Sheet sh = Sh;
            if (col < sh.LeftCol) sh.LeftCol = Math.Max(1, col);
            while (col > LastCol(true) && sh.LeftCol < col) sh.LeftCol++;
            if (row < sh.TopRow) sh.TopRow = Math.Max(1, row);
            while (row > LastRow(true) && sh.TopRow < row) sh.TopRow++;
        }

        static string ColumnName(int col)
        {
            string name = "";
            for (; col > 0; col = (col - 1) / 26) name = (char)('A' + (col - 1) % 26) + name;
            return name;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Sheet sh = Sh;
            Rectangle area = GridArea;
            g.FillRectangle(Brushes.White, area);
            var state = g.Save();
            g.SetClip(area);
            g.ScaleTransform(Zoom, Zoom);
            int lastCol = LastCol(false), lastRow = LastRow(false);
            CellPainter.Paint(g, ocx.Doc, sh, sh.LeftCol, sh.TopRow, lastCol, lastRow, new PointF(HeadW, HeadH), sh.ShowGrid != 0, true);
            int[] sel = sh.Selection;
            RectangleF selRect = RectangleF.FromLTRB(X(sel[0]), Y(sel[1]), X(sel[2] + 1), Y(sel[3] + 1));
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(40, 0, 90, 200)))
            {
                g.FillRectangle(brush, selRect);
            }
            int[] cur = sh.MergeAt(sh.CurCol, sh.CurRow) ?? new[] { sh.CurCol, sh.CurRow, sh.CurCol, sh.CurRow };
            using (Pen pen = new Pen(Color.FromArgb(0, 60, 150), 2))
            {
                g.DrawRectangle(pen, X(cur[0]), Y(cur[1]), X(cur[2] + 1) - X(cur[0]), Y(cur[3] + 1) - Y(cur[1]));
            }
            using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                for (int c = sh.LeftCol; HeadH > 0 && c <= lastCol; c++)
                {
                    PaintLabel(g, new RectangleF(X(c), 0, sh.ColWidth(c), HeadH), ColumnName(c), c >= sel[0] && c <= sel[2], center);
                }
                for (int r = sh.TopRow; HeadW > 0 && r <= lastRow; r++)
                {
                    PaintLabel(g, new RectangleF(0, Y(r), HeadW, sh.RowHeight(r)), r.ToString(), r >= sel[1] && r <= sel[3], center);
                }
                if (HeadW > 0 && HeadH > 0)
                {
                    PaintLabel(g, new RectangleF(0, 0, HeadW, HeadH), "", false, center);
                }
            }
            g.Restore(state);
            PaintTabs(g, area.Bottom);
            SetBar(vscroll, sh.Rows - 1, sh.TopRow);
            SetBar(hscroll, sh.Cols - 1, sh.LeftCol);
        }

        void PaintLabel(Graphics g, RectangleF r, string text, bool selected, StringFormat format)
        {
            g.FillRectangle(selected ? Brushes.LightSteelBlue : SystemBrushes.Control, r);
            g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width, r.Height);
            g.DrawString(text, Font, SystemBrushes.ControlText, r, format);
        }

        void PaintTabs(Graphics g, int top)
        {
            g.FillRectangle(SystemBrushes.Control, 0, top, ClientSize.Width, TabHeight);
            tabs.Clear();
            int x = 2;
            for (int i = 0; i < ocx.Doc.Sheets.Count; i++)
            {
                string label = ocx.Doc.Sheets[i].Label;
                Rectangle r = new Rectangle(x, top, TextRenderer.MeasureText(label, Font).Width + 16, TabHeight - 2);
                g.FillRectangle(i == ocx.Cur ? Brushes.White : SystemBrushes.ControlLight, r);
                g.DrawRectangle(SystemPens.ControlDark, r);
                TextRenderer.DrawText(g, label, Font, r, SystemColors.ControlText);
                tabs.Add(r);
                x = r.Right + 1;
            }
        }

        static void SetBar(ScrollBar bar, int max, int value)
        {
            bar.Maximum = Math.Max(1, max);
            bar.Value = Math.Max(1, Math.Min(value, bar.Maximum));
        }

        #region typing into a cell

        internal void BeginEdit(string typed)
        {
            Sheet sh = Sh;
            CellData d = sh.Find(sh.CurCol, sh.CurRow) ?? CellData.Empty;
            if (editSheet >= 0 || d.Type == CellData.CheckBoxType || !ocx.AllowEdit(sh.CurCol, sh.CurRow))
            {
                return;
            }
            editCol = sh.CurCol;
            editRow = sh.CurRow;
            editSheet = ocx.Cur;
            editor.Font = CellPainter.FontFor(ocx.Doc, d, Zoom);
            editor.Bounds = AreaBounds(sh.MergeAt(editCol, editRow) ?? new[] { editCol, editRow, editCol, editRow });
            editor.Text = typed ?? d.Display;
            editor.Visible = true;
            editor.Focus();
            editor.SelectionStart = editor.TextLength;
        }

        /// <summary>Ends typing and hands the text to the control.</summary>
        internal void CommitEdit()
        {
            if (editSheet < 0)
            {
                return;
            }
            int sheet = editSheet;
            editSheet = -1;
            bool focused = editor.Focused;
            editor.Visible = false;
            ocx.FinishEdit(editCol, editRow, sheet, editor.Text);
            if (focused)
            {
                Focus();
            }
            Invalidate();
        }

        internal void CancelEdit()
        {
            editSheet = -1;
            editor.Visible = false;
        }

        internal string EditingText(int col, int row, int sheet)
        {
            return editSheet == sheet && editCol == col && editRow == row ? editor.Text : null;
        }

        void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CommitEdit();
                Step(0, 1);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                CancelEdit();
                Focus();
            }
            else
            {
                return;
            }
            e.Handled = e.SuppressKeyPress = true;
        }

        #endregion

        #region mouse and keys

        void Step(int dc, int dr)
        {
            Sheet sh = Sh;
            int[] m = sh.MergeAt(sh.CurCol, sh.CurRow) ?? new[] { sh.CurCol, sh.CurRow, sh.CurCol, sh.CurRow };
            int col = dc > 0 ? m[2] + 1 : sh.CurCol + dc, row = dr > 0 ? m[3] + 1 : sh.CurRow + dr;
            ocx.UserMove(Math.Max(1, Math.Min(col, sh.Cols - 1)), Math.Max(1, Math.Min(row, sh.Rows - 1)));
        }

        void ExtendTo(int col, int row)
        {
            Sheet sh = Sh;
            sh.Selection = new[] { Math.Min(sh.CurCol, col), Math.Min(sh.CurRow, row), Math.Max(sh.CurCol, col), Math.Max(sh.CurRow, row) };
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            CommitEdit();
            int tab = tabs.FindIndex(t => t.Contains(e.Location));
            if (tab >= 0)
            {
                ocx.SetCurSheet(tab);
                return;
            }
            Hit(e.Location, out int col, out int row);
            if (!GridArea.Contains(e.Location) || col < 0 || row < 0)
            {
                return;
            }
            Sheet sh = Sh;
            if (col == 0 || row == 0)
            {
                ocx.Select(Math.Max(col, 1), Math.Max(row, 1), col == 0 ? sh.Cols - 1 : col, row == 0 ? sh.Rows - 1 : row);
                return;
            }
            int[] sel = sh.Selection;
            bool inSelection = col >= sel[0] && col <= sel[2] && row >= sel[1] && row <= sel[3];
            if (e.Button == MouseButtons.Left && (ModifierKeys & Keys.Shift) != 0)
            {
                ExtendTo(col, row);
            }
            else if ((e.Button == MouseButtons.Left || !inSelection) && !ocx.UserMove(col, row))
            {
                return;
            }
            dragging = e.Button == MouseButtons.Left;
            ocx.RaiseMouse(e.Button, false, col, row);
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                ocx.UserToggleCheck(col, row);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Hit(e.Location, out int col, out int row);
            if (dragging && col > 0 && row > 0)
            {
                ExtendTo(col, row);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Hit(e.Location, out int col, out int row);
            if (GridArea.Contains(e.Location) && col > 0 && row > 0)
            {
                ocx.RaiseMouse(e.Button, true, col, row);
                BeginEdit(null);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Sh.TopRow = Math.Max(1, Math.Min(Sh.TopRow - e.Delta / 40, Sh.Rows - 1));
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down || key == Keys.Enter || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Keys key = ocx.RaiseKeyDown(e.KeyCode, e.Modifiers);
            int[] sel = Sh.Selection;
            e.Handled = e.SuppressKeyPress = true;
            switch (key)
            {
                case Keys.Left: Step(-1, 0); break;
                case Keys.Right: Step(1, 0); break;
                case Keys.Up: Step(0, -1); break;
                case Keys.Down:
                case Keys.Enter: Step(0, 1); break;
                case Keys.Delete: ocx.UserDelete(); break;
                case Keys.F2: BeginEdit(null); break;
                case Keys.Space when (Sh.Find(Sh.CurCol, Sh.CurRow)?.Type == CellData.CheckBoxType):
                    ocx.UserToggleCheck(Sh.CurCol, Sh.CurRow);
                    break;
                case Keys.C when e.Control: ocx.CopyRange(sel[0], sel[1], sel[2], sel[3]); break;
                case Keys.X when e.Control: ocx.CutRange(sel[0], sel[1], sel[2], sel[3]); break;
                case Keys.V when e.Control: ocx.Paste(Sh.CurCol, Sh.CurRow, 0, 0, 0); break;
                case Keys.Z when e.Control: ocx.Undo(); break;
                case Keys.Y when e.Control: ocx.Redo(); break;
                default: e.Handled = e.SuppressKeyPress = key == Keys.None; break;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!char.IsControl(e.KeyChar))
            {
                BeginEdit(e.KeyChar.ToString());
                e.Handled = true;
            }
        }

        #endregion
    }
}
