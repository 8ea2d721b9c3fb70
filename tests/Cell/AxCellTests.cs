using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AxCELL50LibU;
using Xunit;

namespace NYCCPApp.Tests.Cell
{
    /// <summary>
    /// AxCell made and called in the sequences of NortaNia.CellUtils (CreateHideCell, CreateCellToControl, GetContent,
    /// SetContent). Needs a display: run under xvfb-run.
    /// </summary>
    public class AxCellTests
    {
        /// <summary>CellUtils.CreateHideCell.</summary>
        private static AxCell CreateHideCell(byte[] content = null)
        {
            Form form = new Form();
            AxCell cell = new AxCell();
            ((System.ComponentModel.ISupportInitialize)(cell)).BeginInit();
            form.Controls.Add(cell);
            ((System.ComponentModel.ISupportInitialize)(cell)).EndInit();
            cell.Login("user", "product", "password");
            cell.LocalizeControl(2052);
            cell.Visible = false;
            if (content != null)
            {
                cell.ReadFromBuffer(content);
            }
            return cell;
        }

        /// <summary>CellUtils.CreateCellToControl.</summary>
        private static AxCell CreateCellToControl(Control control)
        {
            AxCell cell = new AxCell();
            ((System.ComponentModel.ISupportInitialize)(cell)).BeginInit();
            control.Controls.Add(cell);
            ((System.ComponentModel.ISupportInitialize)(cell)).EndInit();
            cell.Login("user", "product", "password");
            return cell;
        }

        /// <summary>CellUtils.GetContent.</summary>
        private static byte[] GetContent(AxCell cell)
        {
            object objContent = null;
            cell.SaveToBuffer(ref objContent);
            return (byte[])objContent;
        }

        [Fact]
        public void Variables_EnumeratedByIndexWithType_DeletedByIndex()
        {
            AxCell cell = CreateHideCell();
            cell.DefineStringVar("s", "v");
            cell.DefineCellVar("c", 1, 2, 0);
            cell.DefineAreaVar("a", 1, 1, 3, 3, 0);
            cell.DefineStringVar("s", "w");

            string name = null;
            int type = 0;
            Assert.Equal(3, cell.GetVarCount());
            Assert.True(cell.EnumVar(2, ref name, ref type));
            Assert.Equal(("a", 3), (name, type));
            Assert.False(cell.EnumVar(3, ref name, ref type));

            cell.DeleteVar(cell.GetIndex("s"));

            string value = null;
            Assert.False(cell.GetStringVar("s", ref value));
            Assert.Equal(0, cell.GetIndex("c"));
            Assert.Equal(-1, cell.GetIndex("s"));
        }

        [Fact]
        public void InsertAndDeleteSheet_MoveCellVariablesWithTheirSheet()
        {
            AxCell cell = CreateHideCell();
            cell.InsertSheet(1, 2);
            cell.DefineCellVar("last", 1, 1, 2);
            cell.SetSheetLabel(2, "末页");

            cell.DeleteSheet(0, 1);

            int col = 0, row = 0, sheet = 0;
            Assert.True(cell.GetCellVar("last", ref col, ref row, ref sheet));
            Assert.Equal(1, sheet);
            Assert.Equal("末页", cell.GetSheetLabel(1));
        }

        [Fact]
        public void CellInShownForm_ClickOnView_MovesCurrentCellAndRaisesSelChangedAndMouseLClick()
        {
            using (Form form = new Form { ClientSize = new Size(640, 400) })
            {
                Panel panel = new Panel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                AxCell cell = CreateCellToControl(panel);
                cell.Dock = DockStyle.Fill;
                _DCell2000Events_SelChangedEvent moved = null;
                _DCell2000Events_MouseLClickEvent clicked = null;
                cell.SelChanged += (sender, e) => moved = e;
                cell.MouseLClick += (sender, e) => clicked = e;
                Application.DoEvents();

                // Column 3, row 3: past the 40-pixel row labels and two 72-pixel columns, the 20-pixel column labels and two rows.
                Control view = cell.Controls[0];
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 40 + 144 + 10, 20 + 40 + 5, 0) });

                Assert.True(cell.IsHandleCreated);
                Assert.Equal(new[] { 1, 1, 3, 3 }, new[] { moved.oldcol, moved.oldrow, moved.newcol, moved.newrow });
                Assert.Equal((3, 3), (clicked.col, clicked.row));
                Assert.Equal((3, 3), (cell.GetCurrentCol(), cell.GetCurrentRow()));
                cell.Visible = false;
                cell.Visible = true;
            }
        }
    }
}
