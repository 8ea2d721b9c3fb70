/*
 * Lets the user pick one average-pass-rate cell and a list of pass-rate cells in an AxCell sheet
 * control, and saves them as named cell variables through CellUtils. SetCell attaches the control
 * and calls LoadData, which reads the variables back into _pzhglPosition and _hglPositions. The
 * link labels and grid edit those two fields in memory only. SaveButton_Click then deletes every
 * matching variable and writes the current values again. A sheet change in the control reloads
 * from the variables, so unsaved edits are lost.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    public partial class HglSettingForm : Form
    {
        public HglSettingForm()
        {
            InitializeComponent();
            // The grid is bound to CellPosition objects, so automatic columns are turned off; the
            // two designer columns get their text from GridView1_CellFormatting instead.
            GridView1.AutoGenerateColumns = false;
        }
        private AxCell _cell;
        public void SetCell(AxCell cell)
        {
            // The body runs through this.Invoke, so SetCell may be called from another thread.
            this.Invoke(() =>
            {
                if (_cell != null)
                {
                    // Unsubscribing the previous control stops its sheet changes from reloading
                    // this form after it has been replaced.
                    _cell.SheetChanged -= Cell_SheetChanged;
                }
                _cell = cell;
                if (_cell != null)
                {
                    TopPanel.Visible = true;
                    DataPanel.Visible = true;
                    LoadData();
                    _cell.SheetChanged += Cell_SheetChanged;
                }
                else
                {
                    // A null cell hides both panels, because every handler below uses _cell.
                    TopPanel.Visible = false;
                    DataPanel.Visible = false;
                }
            });
        }

        private CellPosition _pzhglPosition;
        private List<CellPosition> _hglPositions = new List<CellPosition>();

        private void SetAveragePassRatePosition(CellPosition position)
        {
            if (position != null)
            {
                _pzhglPosition = position;
                // Sheet is zero-based and shown one-based: Sheet 0, Row 5 is shown as 第1页, then
                // the column name, then 5.
                AveragePassRatePositionTextBox.Text = $"第{_pzhglPosition.Sheet + 1}页{CellUtils.GetExcelColumnName(_pzhglPosition.Col)}{_pzhglPosition.Row}";
            }
            else
            {
                _pzhglPosition = null;
                AveragePassRatePositionTextBox.Text = null;
            }
        }

        private void RefreshGridView()
        {
            // Orders by sheet, then row, then column, so the index each position gets on save
            // follows this order.
            _hglPositions.Sort((x, y) =>
            {
                if (x.Sheet == y.Sheet)
                {
                    if (x.Row == y.Row)
                    {
                        return x.Col - y.Col;
                    }
                    return x.Row - y.Row;
                }
                return x.Sheet - y.Sheet;
            });
            // Clearing DataSource first makes the grid rebind even when it is given the same list
            // instance. An empty list leaves the grid unbound.
            GridView1.DataSource = null;
            if (_hglPositions.Count > 0)
            {
                GridView1.DataSource = _hglPositions;
            }
            // Clears any selection, so a later Delete key press removes only rows the user
            // selected.
            foreach (DataGridViewCell dataGridViewCell in GridView1.SelectedCells)
            {
                dataGridViewCell.Selected = false;
            }
            GridView1.Refresh();
        }
        private void ClearAll()
        {
            // Removes the average variable and every Cell variable whose name starts with
            // 合格率位置[0]. Saved names have the form 合格率位置[0][i], so all of them match.
            CellUtils.DeleteVar(_cell, "平均合格率位置[0]");
            var oldMatchs = CellUtils.GetVarInfos(_cell).FindAll(m => m.Type == NortaNia.Models.VarType.Cell && m.Name.StartsWith("合格率位置[0]"));
            foreach (var item in oldMatchs)
            {
                CellUtils.DeleteVar(_cell, item.Name);
            }
        }

        private void LoadData()
        {
            CellPosition mYCellPosition = CellUtils.GetCellPositionByCellVar(_cell, "平均合格率位置[0]");
            SetAveragePassRatePosition(mYCellPosition);


            // A null result becomes an empty list, so later Count and Add calls need no null
            // check.
            _hglPositions = CellUtils.GetCellPositionsByCellVarNamePrefix(_cell, "合格率位置[0]") ?? new List<CellPosition>();
            RefreshGridView();
        }

        private void GetAveragePassRatePositionLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var list = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            // A first position at row 1, column 1 is refused with the same message as an empty
            // selection. Only the first selected position is kept.
            if (list.Count > 0 && list[0].Row == 1 && list[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (list.Count == 0)
            {
                throw new BizException("请先选中表格位置");
            }
            SetAveragePassRatePosition(list[0]);
        }

        private void ClearAveragePassRatePositionLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetAveragePassRatePosition(null);
        }

        private void HglSettingForm_Shown(object sender, EventArgs e)
        {
        }
        private void GridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (GridView1.SelectedCells.Count == 0)
                {
                    return;
                }
                // Each row has two cells, so one selected row can appear twice; poss keeps each
                // bound item once. Items are removed from _hglPositions by reference.
                List<CellPosition> poss = new List<CellPosition>();
                foreach (DataGridViewCell item in GridView1.SelectedCells)
                {
                    DataGridViewRow row = item.OwningRow;
                    CellPosition cellVarPosition = (CellPosition)row.DataBoundItem;
                    if (!poss.Contains(cellVarPosition))
                    {
                        poss.Add(cellVarPosition);
                    }
                }
                if (poss.Count > 0)
                {
                    GridView1.DataSource = null;
                    foreach (CellPosition p in poss)
                    {
                        this._hglPositions.Remove(p);
                    }
                    if (this._hglPositions.Count > 0)
                    {
                        GridView1.DataSource = _hglPositions;
                    }
                }
                GridView1.Refresh();
                return;
            }
        }

        //保存
        private void SaveButton_Click(object sender, EventArgs e)
        {
            // The old variables are cleared before new ones are defined, so removed positions do
            // not stay stored and indices restart at 0.
            ClearAll();
            if (_pzhglPosition != null)
            {
                CellUtils.DefineCellVar(_cell, "平均合格率位置[0]", _pzhglPosition);
                // Sets a number type on the chosen cell in the control, with the code 5.
                _cell.SetCellNumType(_pzhglPosition.Col, _pzhglPosition.Row, _pzhglPosition.Sheet, 5);
            }
            if (_hglPositions.Count > 0)
            {
                for (int i = 0; i < this._hglPositions.Count; i++)
                {
                    // Each position is saved under 合格率位置[0][i], using its index in the current
                    // list order.
                    CellUtils.DefineCellVar(_cell, $"{"合格率位置"}[0][{i}]", _hglPositions[i]);
                }
            }
            MessageBoxDialog.Show("保存成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        private void GridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            DataGridView gridview = (DataGridView)sender;
            DataGridViewRow row = gridview.Rows[e.RowIndex];
            // Rows have no text properties bound, so the display text is built here from the bound
            // CellPosition.
            CellPosition value = (CellPosition)row.DataBoundItem;
            if (value == null)
            {
                return;
            }
            if (e.ColumnIndex == row.Cells[this.GridView_Sheet.Name].ColumnIndex)
            {
                e.Value = $"第{value.Sheet + 1}页";
                return;
            }
            if (e.ColumnIndex == row.Cells[this.GridView_Name.Name].ColumnIndex)
            {
                e.Value = $"{CellUtils.GetExcelColumnName(value.Col)}{value.Row}";
                return;
            }
        }

        private void GridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            DataGridView gridview = (DataGridView)sender;
            DataGridViewRow row = gridview.Rows[e.RowIndex];
            CellPosition cellVarPosition = (CellPosition)row.DataBoundItem;

            CellPosition position = cellVarPosition;
            if (position != null)
            {
                // Moves the cell control to the clicked position and selects it, then gives focus
                // back to the grid so that keys such as Delete still go to the grid.
                CellUtils.Goto(_cell, position);
                CellUtils.SelectRange(_cell, position);
                this.GridView1.Focus();
            }
        }

        private void AddPositionsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CellArea cellArea = CellUtils.GetSelectedArea(_cell);
            var list = CellUtils.GetCellPositions(_cell, cellArea);
            foreach (var position in list)
            {
                // Duplicates are found with EqualPosition rather than by reference, because
                // GetCellPositions returns new objects.
                if (!_hglPositions.XAny(m => m.EqualPosition(position)))
                {
                    _hglPositions.Add(position);
                }
            }
            RefreshGridView();
        }

        private void Cell_SheetChanged(object sender, _DCell2000Events_SheetChangedEvent e)
        {
            // A change event that keeps the same sheet is ignored, and any real change reloads the
            // saved variables.
            if (e.oldsheet == e.newsheet)
            {
                return;
            }
            LoadData();
        }
    }
}
