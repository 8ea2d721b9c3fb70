using System;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Forms;
using NortaNia.Models;
using Xunit;

namespace NYCCPApp.Tests.Cell
{
    /// <summary>
    /// The cell layer as the program calls it (CellUtils over AxCell). Needs a display: run under
    /// xvfb-run.
    /// </summary>
    public class CellUtilsTests
    {
        [ThreadStatic]
        private static Form _uiThreadControl;

        /// <summary>
        /// CellUtils.CreateCell invokes through the UI-thread control, so the control is made (with
        /// its handle) on the thread running the test.
        /// </summary>
        private static AxCell CreateCell(byte[] content = null)
        {
            if (_uiThreadControl == null)
            {
                _uiThreadControl = new Form();
                IntPtr handle = _uiThreadControl.Handle;
            }
            CellUtils.SetUIControl(_uiThreadControl);
            return CellUtils.CreateCell(content);
        }

        private static CellPosition At(int sheet, int col, int row)
        {
            return new CellPosition { Sheet = sheet, Col = col, Row = row };
        }

        [Fact]
        public void HiddenCell_TwoSheetsOfStringsNumbersMergesAndVariables_LoadIntoSecondCell()
        {
            AxCell cell = CreateCell();
            cell.InsertSheet(1, 1);
            CellUtils.SetCellString(cell, At(0, 1, 1), "甲");
            CellUtils.SetCellString(cell, At(1, 2, 3), "乙");
            CellUtils.SetCheckStatus(cell, 4, 5, 1, true);
            CellUtils.MergeCells(cell, new CellArea { Sheet = 1, StartCol = 6, StartRow = 1, EndCol = 7, EndRow = 2 });
            CellUtils.SetStringVarContent(cell, "来源", "模板");

            AxCell second = CreateCell(CellUtils.GetContent(cell));

            Assert.Equal(2, CellUtils.GetSheetCount(second));
            Assert.Equal("甲", CellUtils.GetCellString(second, At(0, 1, 1)));
            Assert.Equal("乙", CellUtils.GetCellString(second, At(1, 2, 3)));
            Assert.Equal("", CellUtils.GetCellString(second, At(0, 2, 3)));
            Assert.True(CellUtils.GetCheckStatus(second, 4, 5, 1));
            Assert.False(CellUtils.GetCheckStatus(second, 4, 5, 0));
            Assert.True(CellUtils.GetMergeRangePostion(second, 1, 7, 2).EqualPosition(At(1, 6, 1)));
            Assert.Equal("模板", CellUtils.GetStringVarContent(second, "来源"));
        }

        [Fact]
        public void MergeCells_ReadBackAsOneArea_AndCountedOnce()
        {
            AxCell cell = CreateCell();
            var merged = new CellArea { Sheet = 0, StartCol = 1, StartRow = 1, EndCol = 2, EndRow = 2 };

            CellPosition topLeft = CellUtils.MergeCells(cell, merged);
            CellArea readBack = CellUtils.GetAreaOnPostion(cell, At(0, 2, 2));
            var positions = CellUtils.GetCellPositions(cell, new CellArea { Sheet = 0, StartCol = 1, StartRow = 1, EndCol = 3, EndRow = 3 });

            Assert.True(topLeft.EqualPosition(At(0, 1, 1)));
            Assert.Equal(new[] { 1, 1, 2, 2 }, new[] { readBack.StartCol, readBack.StartRow, readBack.EndCol, readBack.EndRow });
            Assert.True(CellUtils.GetMergeRangeEndPosition(cell, At(0, 1, 1)).EqualPosition(At(0, 2, 2)));
            // 9 cells of which a 2x2 merge counts once, at its top-left.
            Assert.Equal(6, positions.Count);
            Assert.Single(positions, p => p.Col <= 2 && p.Row <= 2);
        }

        [Fact]
        public void Variables_DefinedAndReadBackWithTheirKinds()
        {
            AxCell cell = CreateCell();
            CellUtils.SetStringVarContent(cell, "来源", "模板");
            CellUtils.DefineCellVar(cell, "容量[]", At(0, 3, 4));
            CellUtils.DefineAreaVar(cell, "区域", new CellArea { Sheet = 0, StartCol = 1, StartRow = 2, EndCol = 5, EndRow = 6 });

            Assert.Equal("模板", CellUtils.GetStringVarContent(cell, "来源"));
            Assert.Null(CellUtils.GetStringVarContent(cell, "没有"));
            Assert.True(CellUtils.GetCellPositionByCellVar(cell, "容量[]").EqualPosition(At(0, 3, 4)));
            CellArea area = CellUtils.GetAreaVarArea(cell, "区域");
            Assert.Equal(new[] { 1, 2, 5, 6 }, new[] { area.StartCol, area.StartRow, area.EndCol, area.EndRow });
            var kinds = CellUtils.GetVarInfos(cell).ToDictionary(v => v.Name, v => v.Type);
            Assert.Equal(VarType.StringVar, kinds["来源"]);
            Assert.Equal(VarType.Cell, kinds["容量[]"]);
            Assert.Equal(VarType.AreaVar, kinds["区域"]);

            CellUtils.DeleteVar(cell, "来源");
            Assert.Null(CellUtils.GetStringVarContent(cell, "来源"));
        }

        [Fact]
        public void CheckOneInRow_UnticksTheOtherCheckBoxesOfTheRow()
        {
            AxCell cell = CreateCell();
            for (int col = 1; col <= 3; col++)
            {
                cell.SetCheckCell(col, 2, 0, "", 2);
                CellUtils.SetCheckStatus(cell, col, 2, 0, true);
            }
            CellUtils.SetCellString(cell, At(0, 4, 2), "1");

            new CellHandlers(cell).Cell_CheckCellChanged_CheckOneInRow(cell, new _DCell2000Events_CheckCellChangedEvent(2, 2));

            Assert.Equal(CellType.CheckBox, CellUtils.GetCellType(cell, 2, 2, 0));
            Assert.Equal(new[] { false, true, false }, new[] { 1, 2, 3 }.Select(c => CellUtils.GetCheckStatus(cell, c, 2, 0)));
            // Not a check box, so left as it was.
            Assert.Equal("1", CellUtils.GetCellString(cell, At(0, 4, 2)));
        }

        [Fact]
        public void SheetChange_ReachesTheEditFormHandler()
        {
            using (var form = new EditFormV2())
            {
                var seen = new List<Tuple<EditFormV2, AxCell, int, int>>();
                form.OnCellSheetChanged += (f, c, e) => seen.Add(Tuple.Create(f, c, e.oldsheet, e.newsheet));
                form.Show();
                AxCell cell = form.GetCell();
                cell.InsertSheet(1, 1);

                CellUtils.SetCurrentSheet(cell, 1);

                var call = Assert.Single(seen);
                Assert.Same(form, call.Item1);
                Assert.Same(cell, call.Item2);
                Assert.Equal(0, call.Item3);
                Assert.Equal(1, call.Item4);
            }
        }

        [Fact]
        public void Variables_EnumeratedByIndexWithType_DeletedByIndex()
        {
            AxCell cell = CreateCell();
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
            AxCell cell = CreateCell();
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
                AxCell cell = CellUtils.CreateCellToControl(panel);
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
