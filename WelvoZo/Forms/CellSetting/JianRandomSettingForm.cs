/*
 * Edits a list of sheet areas, each of which can have linked cells for a check count, pass count,
 * pass rate and part position. The sheet areas and cells are read from a sheet control, and the
 * result goes to a save callback supplied by the caller. The constructor copies the incoming items
 * into a private list, sorts it and binds it to the grid. Every later change to the list is
 * followed by rebinding the grid or calling Refresh, because a plain List raises no change events.
 * Linked cells come from the current sheet selection and are applied to the items of the rows
 * selected in the grid; any slot already holding that cell is unlinked first. Clearing an area
 * cell moves that item to a removed list, and Save passes the removed list on together with the
 * kept items and the range-column flag.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Utils;
using RandomItem = BraroRia.Jians.JianUnity.RandomItem;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    public partial class JianRandomSettingForm : Form
    {
        /// <summary>
        /// Working copies of the items, bound to the grid and kept sorted by sheet, start row and
        /// start column.
        /// </summary>
        private List<RandomItem> _randomAreas = new List<RandomItem>();
        /// <summary>
        /// Items dropped through ClearSelected. The list only grows while the form is open and is
        /// handed to the save callback so the caller can drop them too.
        /// </summary>
        private List<RandomItem> _removeRandomAreas = new List<RandomItem>();
        /// <summary>
        /// Sheet control that every selection read and every navigation goes through.
        /// </summary>
        private AxCell _cell;
        /// <summary>
        /// Called by Save with the current items, the removed items and the checkbox state; when it
        /// is null, Save only validates.
        /// </summary>
        private XAction<List<RandomItem>, List<RandomItem>, bool> _saveAction = null;
        /// <summary>
        /// Only used in the constructor to seed the checkbox; after that, the checkbox state is
        /// what the rest of the code reads.
        /// </summary>
        private bool _showValueRangeColumns;
        /// <summary>
        /// Run from FormClosing on every close, including the Escape close in ProcessCmdKey.
        /// </summary>
        private XAction _closingAction = null;

        /// <summary>
        /// The caller's list is never modified: each item is rebuilt with a new CellArea, so
        /// adding, removing or relinking here does not change the caller's items.
        /// </summary>
        public JianRandomSettingForm(AxCell cell, List<RandomItem> randomAreas, bool showValueRangeColumns, XAction<List<RandomItem>, List<RandomItem>, bool> saveAction, XAction closingAction)
        {
            InitializeComponent();
            _cell = cell;
            _saveAction = saveAction;
            _closingAction = closingAction;
            _showValueRangeColumns = showValueRangeColumns;
            // If this changes the checkbox, CheckedChanged already updates the columns. The
            // explicit call at the end covers the case where it stays unchecked.
            ShowValueRangeCheckBox.Checked = _showValueRangeColumns;
            // Without this the grid would add its own columns for every public property of
            // RandomItem next to the designer columns.
            GridView1.AutoGenerateColumns = false;
            // A null list simply starts the form with no areas.
            if (randomAreas != null)
            {
                foreach (var randomArea in randomAreas)
                {
                    _randomAreas.Add(new RandomItem()
                    {
                        RandomArea = new CellArea()
                        {
                            Sheet = randomArea.RandomArea.Sheet,
                            StartCol = randomArea.RandomArea.StartCol,
                            StartRow = randomArea.RandomArea.StartRow,
                            EndCol = randomArea.RandomArea.EndCol,
                            EndRow = randomArea.RandomArea.EndRow
                        },
                        CheckNumberCellPosition = randomArea.CheckNumberCellPosition,
                        PassNumberCellPosition = randomArea.PassNumberCellPosition,
                        PassRateCellPosition = randomArea.PassRateCellPosition,
                        LimitedMinValue = randomArea.LimitedMinValue,
                        AllowMinValue = randomArea.AllowMinValue,
                        AllowMaxValue = randomArea.AllowMaxValue,
                        LimitedMaxValue = randomArea.LimitedMaxValue,
                        RandomAreaGroupKey = randomArea.RandomAreaGroupKey,
                        RandomSampleOffset = randomArea.RandomSampleOffset,
                        PartPosition = randomArea.PartPosition
                    });
                }
            }
            // The field is initialised at declaration, so this branch always runs.
            if (_randomAreas != null)
            {
                // Orders by sheet, then start row, then start column. For example, (sheet 0, row
                // 3, col 2), (sheet 1, row 1, col 1) and (sheet 0, row 3, col 1) sort to (0,3,1),
                // (0,3,2), (1,1,1).
                _randomAreas.Sort((x, y) =>
                {
                    if (x.RandomArea.Sheet == y.RandomArea.Sheet)
                    {
                        if (x.RandomArea.StartRow == y.RandomArea.StartRow)
                        {
                            return x.RandomArea.StartCol - y.RandomArea.StartCol;
                        }
                        else
                        {
                            return x.RandomArea.StartRow - y.RandomArea.StartRow;
                        }
                    }
                    else
                    {
                        return x.RandomArea.Sheet - y.RandomArea.Sheet;
                    }
                });
                // Clearing DataSource first forces the grid to drop its old rows and reread the
                // list. An empty list leaves DataSource null, so the grid shows no rows.
                GridView1.DataSource = null;
                if (_randomAreas.Count > 0)
                {
                    GridView1.DataSource = _randomAreas;
                }
            }
            UpdateValueRangeColumnsVisibility();
        }

        /// <summary>
        /// 更新取值范围列的可见性
        /// </summary>
        private void UpdateValueRangeColumnsVisibility()
        {
            // Reads the checkbox rather than the field, so it reflects any toggling done after
            // construction.
            bool visible = ShowValueRangeCheckBox.Checked;
            GridView_LimitedMinValue.Visible = visible;
            GridView_AllowMinValue.Visible = visible;
            GridView_AllowMaxValue.Visible = visible;
            GridView_LimitedMaxValue.Visible = visible;
            // Unchecking the box hides the part position column again, even after
            // SetPartPositionCellLinkLabel has made it visible.
            GridView_PartPosition.Visible = visible;
            // 根据是否显示取值范围列调整窗口宽度
            this.Width = visible ? 1000 : 444;
        }

        /// <summary>
        /// Unlinks the given sheet cell from every check, pass count, pass rate and part slot of
        /// every item. The set handlers call it before they assign that cell again.
        /// </summary>
        private void ClearPostionIfExists(CellPosition position)
        {
            // No items means nothing can hold the cell.
            if (!CollectionUtils.HasLength(_randomAreas))
            {
                return;
            }
            foreach (var tempItem in _randomAreas)
            {
                if (position.EqualPosition(tempItem.CheckNumberCellPosition))
                {
                    tempItem.CheckNumberCellPosition = null;
                }
                if (position.EqualPosition(tempItem.PassNumberCellPosition))
                {
                    tempItem.PassNumberCellPosition = null;
                }
                if (position.EqualPosition(tempItem.PassRateCellPosition))
                {
                    tempItem.PassRateCellPosition = null;
                }
                if (position.EqualPosition(tempItem.PartPosition))
                {
                    tempItem.PartPosition = null;
                }
            }
        }

        /// <summary>
        /// Handles clearing for the context menu, the clear link and the Delete key. Position cells
        /// lose their link; an area cell removes its whole item. Cells in the limit, min and max
        /// columns are ignored.
        /// </summary>
        private void ClearSelected()
        {
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }
            foreach (DataGridViewCell cell in GridView1.SelectedCells)
            {
                // Many selected cells can share one row; clearing the same slot twice does nothing
                // more.
                DataGridViewRow row = cell.OwningRow;
                RandomItem randomArea = (RandomItem)row.DataBoundItem;
                if (cell.ColumnIndex == row.Cells[GridView_CheckNumber.Name].ColumnIndex)
                {
                    randomArea.CheckNumberCellPosition = null;
                }
                else if (cell.ColumnIndex == row.Cells[GridView_PassNumber.Name].ColumnIndex)
                {
                    randomArea.PassNumberCellPosition = null;
                }
                else if (cell.ColumnIndex == row.Cells[GridView_PassRate.Name].ColumnIndex)
                {
                    randomArea.PassRateCellPosition = null;
                }
                else if (cell.ColumnIndex == row.Cells[GridView_PartPosition.Name].ColumnIndex)
                {
                    randomArea.PartPosition = null;
                }
                else if (cell.ColumnIndex == row.Cells[GridView_RandomArea.Name].ColumnIndex)
                {
                    // The check stops an item from being recorded twice when it is selected again
                    // or was removed in an earlier call.
                    if (!_removeRandomAreas.Contains(randomArea))
                    {
                        _removeRandomAreas.Add(randomArea);
                    }
                }
            }
            // Removal waits until every selected cell has been read, because rebinding replaces
            // the grid rows that SelectedCells refers to.
            if (_removeRandomAreas.Count > 0)
            {
                GridView1.DataSource = null;
                foreach (RandomItem item in _removeRandomAreas)
                {
                    // Items removed in earlier calls are no longer in the list, so removing them
                    // again changes nothing.
                    _randomAreas.Remove(item);
                }
                if (_randomAreas.Count > 0)
                {
                    GridView1.DataSource = _randomAreas;
                }
            }
            // Position changes happen on the bound items without change events, so the grid must
            // repaint to run CellFormatting again.
            GridView1.Refresh();
        }

        /// <summary>
        /// Builds the display text for the area and position columns from the bound item; the
        /// stored values are never shown directly.
        /// </summary>
        private void GridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells have no bound item.
            if (e.RowIndex < 0)
            {
                return;
            }
            DataGridView gridView = (DataGridView)sender;
            DataGridViewRow row = gridView.Rows[e.RowIndex];
            RandomItem item = (RandomItem)row.DataBoundItem;
            if (item == null)
            {
                return;
            }
            if (e.ColumnIndex == row.Cells[GridView_RandomArea.Name].ColumnIndex)
            {
                // The area is shown as start column name and row, a dash, then end column name and
                // row, with names from CellUtils.GetExcelColumnName.
                string tempValue = string.Format("{0}{1}-{2}{3}",
                    CellUtils.GetExcelColumnName(item.RandomArea.StartCol),
                    item.RandomArea.StartRow,
                    CellUtils.GetExcelColumnName(item.RandomArea.EndCol),
                    item.RandomArea.EndRow);
                // Sheet 0 gets no prefix, and later sheets are shown counted from one, so Sheet 2
                // is prefixed with [第3页].
                if (item.RandomArea.Sheet > 0)
                {
                    tempValue = string.Format("[第{0}页]", item.RandomArea.Sheet + 1) + tempValue;
                }
                e.Value = tempValue;
            }
            // These blocks are separate ifs but the column indexes differ, so each cell matches at
            // most one block.
            if (e.ColumnIndex == row.Cells[GridView_CheckNumber.Name].ColumnIndex)
            {
                CellPosition position = item.CheckNumberCellPosition;
                string tempValue;
                if (position != null)
                {
                    tempValue = string.Format("{0}{1}",
                        CellUtils.GetExcelColumnName(position.Col),
                        position.Row);
                    if (position.Sheet > 0)
                    {
                        tempValue = string.Format("[第{0}页]", position.Sheet + 1) + tempValue;
                    }
                }
                else
                {
                    // An unlinked slot is shown as a single dash.
                    tempValue = "-";
                }
                e.Value = tempValue;
            }
            if (e.ColumnIndex == row.Cells[GridView_PassRate.Name].ColumnIndex)
            {
                CellPosition position = item.PassRateCellPosition;
                string tempValue;
                if (position != null)
                {
                    tempValue = string.Format("{0}{1}",
                        CellUtils.GetExcelColumnName(position.Col),
                        position.Row);
                    if (position.Sheet > 0)
                    {
                        tempValue = string.Format("[第{0}页]", position.Sheet + 1) + tempValue;
                    }
                }
                else
                {
                    tempValue = "-";
                }
                e.Value = tempValue;
            }
            if (e.ColumnIndex == row.Cells[GridView_PassNumber.Name].ColumnIndex)
            {
                CellPosition position = item.PassNumberCellPosition;
                string tempValue;
                if (position != null)
                {
                    tempValue = string.Format("{0}{1}",
                        CellUtils.GetExcelColumnName(position.Col),
                        position.Row);
                    if (position.Sheet > 0)
                    {
                        tempValue = string.Format("[第{0}页]", position.Sheet + 1) + tempValue;
                    }
                }
                else
                {
                    tempValue = "-";
                }
                e.Value = tempValue;
            }
            // Unlike the other position columns, this text never gets a page prefix.
            if (e.ColumnIndex == row.Cells[GridView_PartPosition.Name].ColumnIndex)
            {
                CellPosition position = item.PartPosition;
                if (position == null)
                {
                    e.Value = "-";
                }
                else
                {
                    e.Value = string.Format("{0}{1}",
                        CellUtils.GetExcelColumnName(position.Col),
                        position.Row);
                }
            }
        }

        /// <summary>
        /// Clicking the area or a linked check, pass count or pass rate cell scrolls the sheet to
        /// it and selects it there. Empty slots and the part position column do nothing.
        /// </summary>
        private void GridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            DataGridView gridView = (DataGridView)sender;
            DataGridViewRow row = gridView.Rows[e.RowIndex];
            RandomItem item = (RandomItem)row.DataBoundItem;
            if (e.ColumnIndex == row.Cells[GridView_PassNumber.Name].ColumnIndex)
            {
                CellPosition cellPosition = item.PassNumberCellPosition;
                if (cellPosition != null)
                {
                    CellUtils.Goto(_cell, cellPosition);
                    CellUtils.SelectRange(_cell, cellPosition);
                    // Focus goes back to the grid so that keys such as Delete still reach
                    // GridView1_KeyDown.
                    GridView1.Focus();
                }
            }
            else if (e.ColumnIndex == row.Cells[GridView_CheckNumber.Name].ColumnIndex)
            {
                CellPosition cellPosition = item.CheckNumberCellPosition;
                if (cellPosition != null)
                {
                    CellUtils.Goto(_cell, cellPosition);
                    CellUtils.SelectRange(_cell, cellPosition);
                    GridView1.Focus();
                }
            }
            else if (e.ColumnIndex == row.Cells[GridView_PassRate.Name].ColumnIndex)
            {
                CellPosition cellPosition = item.PassRateCellPosition;
                if (cellPosition != null)
                {
                    CellUtils.Goto(_cell, cellPosition);
                    CellUtils.SelectRange(_cell, cellPosition);
                    GridView1.Focus();
                }
            }
            else if (e.ColumnIndex == row.Cells[GridView_RandomArea.Name].ColumnIndex)
            {
                // The sheet is scrolled to the area's first cell, and then the whole area is
                // selected.
                CellUtils.Goto(_cell, item.RandomArea.GetFistPosition());
                CellUtils.SelectRange(_cell, item.RandomArea);
                GridView1.Focus();
            }
        }

        /// <summary>
        /// The context menu is opened by hand on a right click in the area, check, pass count or
        /// pass rate column. A right click in any other column shows no menu.
        /// </summary>
        private void GridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView gridView = (DataGridView)sender;
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                DataGridViewRow row = gridView.Rows[e.RowIndex];
                List<int> columnIndexes = new List<int>()
                {
                    row.Cells[GridView_CheckNumber.Name].ColumnIndex,
                    row.Cells[GridView_PassNumber.Name].ColumnIndex,
                    row.Cells[GridView_PassRate.Name].ColumnIndex
                };
                if (e.ColumnIndex == row.Cells[GridView_RandomArea.Name].ColumnIndex || columnIndexes.Contains(e.ColumnIndex))
                {
                    DataGridViewCell cell = gridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    // A right click inside the current selection keeps it, so the menu acts on all
                    // selected cells. A right click outside it makes the clicked cell the only
                    // selection.
                    if (!gridView.SelectedCells.Contains(cell))
                    {
                        foreach (DataGridViewCell selectedCell in gridView.SelectedCells)
                        {
                            selectedCell.Selected = false;
                        }
                        cell.Selected = true;
                    }
                    contextMenuStrip1.Show(Control.MousePosition.X, Control.MousePosition.Y);
                }
            }
        }

        /// <summary>
        /// Keeps the menu closed when there is nothing for Clear to act on.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (GridView1.SelectedCells.Count == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Adds the area currently selected on the sheet as a new item with no linked cells.
        /// </summary>
        private void AddRandomButton_Click(object sender, System.EventArgs e)
        {
            CellArea area = CellUtils.GetSelectedArea(_cell);
            if (CollectionUtils.HasLength(_randomAreas))
            {
                foreach (var tempItem in _randomAreas)
                {
                    // An area that overlaps any existing area is rejected with a BizException, and
                    // the list is left unchanged.
                    if (CellUtils.CheckAreaOverlap(tempItem.RandomArea, area))
                    {
                        throw new BizException("您选择的区域已设置过了");
                    }
                }
            }
            RandomItem item = new RandomItem()
            {
                RandomArea = area
            };
            _randomAreas.Add(item);
            // Same ordering as the constructor, so the new row appears in sheet, row and column
            // order and not at the end.
            _randomAreas.Sort((x, y) =>
            {
                if (x.RandomArea.Sheet == y.RandomArea.Sheet)
                {
                    if (x.RandomArea.StartRow == y.RandomArea.StartRow)
                    {
                        return x.RandomArea.StartCol - y.RandomArea.StartCol;
                    }
                    else
                    {
                        return x.RandomArea.StartRow - y.RandomArea.StartRow;
                    }
                }
                else
                {
                    return x.RandomArea.Sheet - y.RandomArea.Sheet;
                }
            });
            GridView1.DataSource = null;
            if (_randomAreas.Count > 0)
            {
                GridView1.DataSource = _randomAreas;
            }
            // Existing selection is dropped so that the new row ends up as the only selection,
            // ready for the set links.
            foreach (DataGridViewCell cell in GridView1.SelectedCells)
            {
                cell.Selected = false;
            }
            foreach (DataGridViewRow row in GridView1.Rows)
            {
                RandomItem tempItem = (RandomItem)row.DataBoundItem;
                // The new item is found by reference, because rebinding created new rows.
                if (tempItem == item)
                {
                    row.Selected = true;
                    // Scrolls the grid so the new row is the first row displayed.
                    GridView1.FirstDisplayedScrollingRowIndex = row.Index;
                }
            }
            GridView1.Refresh();
        }

        private void Menu_Clear_Click(object sender, System.EventArgs e)
        {
            ClearSelected();
        }

        /// <summary>
        /// Links one sheet cell as the check count cell of every item with a selected grid cell.
        /// The cell comes from the current sheet selection.
        /// </summary>
        private void SetCheckNumberCellLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }
            if (!CollectionUtils.HasLength(_randomAreas))
            {
                throw new BizException("请先添加原始记录区域");
            }
            // All cells of the sheet selection are listed, but the break below means only the
            // first one returned is used. For example, selecting four cells links just one.
            List<CellPosition> positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count <= 0)
            {
                throw new BizException("请先选中表格位置");
            }
            foreach (var position in positions)
            {
                // The cell is unlinked from every slot first. After that, every selected row gets
                // it, so selecting two rows links the same cell to both items.
                ClearPostionIfExists(position);
                foreach (DataGridViewCell cell in GridView1.SelectedCells)
                {
                    DataGridViewRow row = cell.OwningRow;
                    RandomItem randomArea = (RandomItem)row.DataBoundItem;
                    randomArea.CheckNumberCellPosition = position;
                }
                break;
            }
            GridView1.Refresh();
        }

        /// <summary>
        /// Same flow as SetCheckNumberCellLinkLabel_LinkClicked, but it sets the pass count slot.
        /// </summary>
        private void SetPassNumbeCellLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }
            if (!CollectionUtils.HasLength(_randomAreas))
            {
                throw new BizException("请先添加原始记录区域");
            }
            List<CellPosition> positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count <= 0)
            {
                throw new BizException("请先选中表格位置");
            }
            foreach (var position in positions)
            {
                ClearPostionIfExists(position);
                foreach (DataGridViewCell cell in GridView1.SelectedCells)
                {
                    DataGridViewRow row = cell.OwningRow;
                    RandomItem randomArea = (RandomItem)row.DataBoundItem;
                    randomArea.PassNumberCellPosition = position;
                }
                break;
            }
            GridView1.Refresh();
        }

        /// <summary>
        /// Same flow as SetCheckNumberCellLinkLabel_LinkClicked, but it sets the pass rate slot.
        /// </summary>
        private void SetPassRateCellLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }
            if (!CollectionUtils.HasLength(_randomAreas))
            {
                throw new BizException("请先添加原始记录区域");
            }
            List<CellPosition> positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count <= 0)
            {
                throw new BizException("请先选中表格位置");
            }
            foreach (var position in positions)
            {
                ClearPostionIfExists(position);
                foreach (DataGridViewCell cell in GridView1.SelectedCells)
                {
                    DataGridViewRow row = cell.OwningRow;
                    RandomItem randomArea = (RandomItem)row.DataBoundItem;
                    randomArea.PassRateCellPosition = position;
                }
                break;
            }
            GridView1.Refresh();
        }

        /// <summary>
        /// 获取部位位置
        /// </summary>
        private void SetPartPositionCellLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // With no grid selection this returns before the column is made visible. Unlike the
            // other set handlers, it does not check that any items exist.
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }
            // 点击获取按钮时确保列可见
            GridView_PartPosition.Visible = true;
            List<CellPosition> positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count <= 0)
            {
                throw new BizException("请先选中部位位置");
            }
            // 支持批量获取或单个获取
            // 如果 positions.Count == 1：单个获取，应用到所有选中的行
            // 如果 positions.Count == selectedRows.Count：批量获取（一一对应）
            List<RandomItem> selectedItems = new List<RandomItem>();
            // Gives each row one entry, in the order SelectedCells returns them, however many of
            // its cells are selected.
            foreach (DataGridViewCell cell in GridView1.SelectedCells)
            {
                RandomItem item = (RandomItem)cell.OwningRow.DataBoundItem;
                if (!selectedItems.Contains(item))
                {
                    selectedItems.Add(item);
                }
            }
            // For example, three rows with two sheet cells is rejected; three rows with one or
            // three cells is accepted.
            if (positions.Count != 1 && positions.Count != selectedItems.Count)
            {
                throw new BizException("批量获取时，部位位置数量必须为1个，或与选中的原始记录行数相同");
            }
            // 批量更新部位位置
            for (int i = 0; i < selectedItems.Count; i++)
            {
                // In batch mode the pairing is reversed. With three items and three positions,
                // item 0 gets positions[2], item 1 gets positions[1] and item 2 gets positions[0].
                CellPosition position = positions.Count == 1 ? positions[0] : positions[positions.Count - 1 - i];
                // Every slot in every area that already points at this cell is cleared before it
                // is assigned here. With one sheet cell, this happens only before the first row.
                if (positions.Count != 1 || i == 0)
                {
                    ClearPostionIfExists(position);
                }
                // Each item gets its own new CellPosition, so items linked to the same sheet cell
                // do not share one instance.
                selectedItems[i].PartPosition = new CellPosition
                {
                    Col = position.Col,
                    Row = position.Row,
                    Sheet = position.Sheet
                };
            }
            GridView1.Refresh();
        }

        /// <summary>
        /// Selects every cell, including the area column. A Clear after this therefore unlinks all
        /// positions and removes every item.
        /// </summary>
        private void SelectAllLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GridView1.SelectAll();
            // Focus goes back to the grid so that a following Delete key reaches
            // GridView1_KeyDown.
            GridView1.Focus();
        }

        private void ClearLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClearSelected();
        }

        private void GridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                ClearSelected();
            }
        }

        /// <summary>
        /// Nothing here cancels the close; the callback only gets notified.
        /// </summary>
        private void JianRandomSettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_closingAction != null)
            {
                _closingAction();
            }
        }

        /// <summary>
        /// Validates the items and passes them to the callback. The form stays open afterwards.
        /// </summary>
        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            // Commits a cell that is still being edited, so the min and max checks and the
            // callback see the typed value.
            GridView1.EndEdit();
            foreach (RandomItem randomArea in _randomAreas)
            {
                // The first item whose minimum is above its maximum stops the save with a
                // BizException, and the callback is not called.
                if (randomArea.AllowMinValue > randomArea.AllowMaxValue)
                {
                    throw new BizException("附表原始记录的最小值不能大于最大值");
                }
            }
            if (_saveAction != null)
            {
                // The lists are passed as they are, not as copies, so the callback sees the form's
                // own working list and removed list.
                _saveAction(_randomAreas, _removeRandomAreas, ShowValueRangeCheckBox.Checked);
            }
        }

        /// <summary>
        /// 是否显示取值范围列变化
        /// </summary>
        private void ShowValueRangeCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateValueRangeColumnsVisibility();
        }

        /// <summary>
        /// Escape closes the form from any focused control; the key is still passed to the base
        /// class afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
