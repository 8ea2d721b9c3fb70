/*
 * A window that edits the SinglePingDing formulas of one cell control sheet. SetCell attaches the
 * control, and BindSinglePingDing parses the link formulas of the current sheet into RandomItem
 * rows bound to GridView1. The user edits limits in the grid, adds areas from the sheet selection,
 * and points each row at check-number, pass-number and pass-rate cells taken from the sheet
 * selection. SaveButton_Click then strips every SinglePingDing formula, cell variable and
 * highlight on that sheet and rewrites them from the list. The list, the grid binding and the
 * sheet stay in step only because every change rebinds or refreshes the grid, and a sheet switch
 * reloads everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NortaNia;
using NortaNia.Models;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using BraroRia;
using BraroRia.Formulas;
using BraroRia.Links;

namespace WelvoZo.Forms.CellSetting
{
    public partial class RandomSettingForm : Form
    {
        /// <summary>
        /// The attached cell control. It is null until SetCell runs, and every handler that touches
        /// the sheet assumes it has been set.
        /// </summary>
        private AxCELL50LibU.AxCell _cell;
        /// <summary>
        /// The rows shown in the grid, scoped to the current sheet and kept sorted by sheet, start
        /// row and start column. It is bound directly as the DataSource, so additions and removals
        /// need a rebind to show up.
        /// </summary>
        private List<RandomItem> _randomItems;
        /// <summary>
        /// The cell chosen for the shared average pass-rate variable, or null when none is set. It
        /// is written back or deleted on save.
        /// </summary>
        private CellPosition _averatePassRatePosition;
        /// <summary>
        /// The row last clicked in the grid. GetJianProjectNameLinkLabel writes the project name
        /// into it.
        /// </summary>
        private RandomItem _currentRandomItem;

        public RandomSettingForm()
        {
            InitializeComponent();

            // Only the designer columns should appear. Columns with a DataPropertyName bind to
            // RandomItem properties, and the three position columns and the area column are filled
            // in GridView1_CellFormatting.
            GridView1.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Builds one RandomItem for each formula that the Analyzer parses as a
        /// SinglePingDingModel, taking only link models on the given sheet. The link model's own
        /// cell becomes LinkPosition, so save can write the formula back to the same place.
        /// </summary>
        private List<RandomItem> GetAllSinglePingDings(AxCELL50LibU.AxCell cell, int sheet)
        {
            var result = new List<RandomItem>();
            var linkModels = LinkUtils.GetCellLinkModels(cell);
            foreach (var m in linkModels)
            {
                // A link model with no formulas cannot hold a SinglePingDing entry.
                if (!CollectionUtils.HasLength(m.Formula))
                {
                    continue;
                }
                // Only the requested sheet is loaded, which is why Cell_SheetChanged has to reload
                // on a sheet switch.
                if (m.Sheet != sheet)
                {
                    continue;
                }
                foreach (var str in m.Formula)
                {
                    // One link cell can carry several formulas, so it can yield several rows, one
                    // per SinglePingDing formula.
                    var resultModel = Analyzer.AnalyzeModel(str);
                    if (resultModel is SinglePingDingModel model)
                    {
                        var item = new RandomItem()
                        {
                            LinkPosition = new CellPosition()
                            {
                                Col = m.Col,
                                Row = m.Row,
                                Sheet = m.Sheet
                            },
                            RandomArea = new CellArea()
                            {
                                StartCol = model.StartCol,
                                StartRow = model.StartRow,
                                EndCol = model.EndCol,
                                EndRow = model.EndRow,
                                Sheet = model.Sheet
                            },
                            AllowMaxValue = model.AllowMaxValue,
                            AllowMinValue = model.AllowMinValue,
                            LimitedMaxValue = model.LimitedMaxValue,
                            LimitedMinValue = model.LimitedMinValue,
                            OverweightMultiples = model.OverweightMultiples,
                            SourceModel = model,
                            Name=m.Name
                        };
                        // The three result cells are stored as named cell variables whose names
                        // derive from the area. Each lookup finds where that variable currently
                        // lives, and a missing variable leaves the property as whatever the lookup
                        // returns.
                        item.PassRateCellPosition = CellUtils.GetCellPositionByCellVar(cell, SinglePingDingModel.GetPassRateVarName(item.RandomArea));
                        item.PassNumberCellPosition = CellUtils.GetCellPositionByCellVar(cell, SinglePingDingModel.GetPassNumberVarName(item.RandomArea));
                        item.CheckNumberCellPosition = CellUtils.GetCellPositionByCellVar(cell, SinglePingDingModel.GetCheckNumberVarName(item.RandomArea));
                        result.Add(item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reloads the grid from the sheet the control is currently showing. It also restores the
        /// visibility of the extra columns and the average pass-rate position.
        /// </summary>
        private void BindSinglePingDing()
        {
            int sheet = _cell.GetCurSheet();
            // The grid is unbound before the list is replaced, so it never formats rows of the old
            // list against the new one.
            GridView1.DataSource = null;
            _randomItems = GetAllSinglePingDings(_cell, sheet);
            // The sort orders by sheet, then start row, then start column. For example, areas
            // starting at (sheet 0, row 3, col 5), (0, 3, col 2) and (0, 1, col 9) end up as row 1
            // first, then row 3 col 2, then row 3 col 5.
            _randomItems.Sort((x, y) =>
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
            // The list is bound only when it has rows, so an empty list leaves the grid with no
            // DataSource.
            if (_randomItems.Count > 0)
            {
                GridView1.DataSource = _randomItems;
            }
            // Visibility is applied here for the current checkbox state. Setting Checked below
            // re-applies it through CheckedChanged only when the value actually changes.
            UpdateGridViewUIState();

            var showPassNumber = false;
            if (_randomItems != null)
            {
                foreach (var i in _randomItems)
                {
                    // The extra columns are switched on automatically as soon as any row already
                    // has one of the three result cells defined.
                    if (i.CheckNumberCellPosition != null || i.PassNumberCellPosition != null || i.PassRateCellPosition != null)
                    {
                        showPassNumber = true;
                        break;
                    }
                }
            }
            ShowPassNumberCheckBox.Checked = showPassNumber;

            // The average pass-rate cell is found through its fixed variable name. A sheet without
            // that variable clears the text box through the null branch of
            // SetAveragePassRatePosition.
            SetAveragePassRatePosition(CellUtils.GetCellPositionByCellVar(_cell, "平均合格率[]"));
        }

        /// <summary>
        /// A single checkbox controls the three result-cell columns, their three link labels and
        /// the same-column option, so these controls always show or hide together.
        /// </summary>
        private void UpdateGridViewUIState()
        {
            GridView_PassNumber.Visible = ShowPassNumberCheckBox.Checked;
            GridView_PassRate.Visible = ShowPassNumberCheckBox.Checked;
            GridView_CheckNumber.Visible = ShowPassNumberCheckBox.Checked;
            SetCheckNumberCellLinkLabel.Visible = ShowPassNumberCheckBox.Checked;
            SetPassNumberCellLinkLabel.Visible = ShowPassNumberCheckBox.Checked;
            SetPassRateCellLinkLabel.Visible = ShowPassNumberCheckBox.Checked;
            AutoSetCheckBox.Visible = ShowPassNumberCheckBox.Checked;
        }

        /// <summary>
        /// Removes the given sheet cell from every slot of every row, so that after an assignment
        /// the cell belongs to only one slot across the whole list. With no rows there is nothing
        /// to clear.
        /// </summary>
        private void ClearPostionIfExists(CellPosition position)
        {
            if (!CollectionUtils.HasLength(_randomItems))
            {
                return;
            }
            foreach (var item in _randomItems)
            {
                if (position.EqualPosition(item.CheckNumberCellPosition))
                {
                    item.CheckNumberCellPosition = null;
                }
                if (position.EqualPosition(item.PassNumberCellPosition))
                {
                    item.PassNumberCellPosition = null;
                }
                if (position.EqualPosition(item.PassRateCellPosition))
                {
                    item.PassRateCellPosition = null;
                }
            }
        }

        /// <summary>
        /// Acts on the grid selection cell by cell. A selected result-cell column clears just that
        /// slot, and a selected area cell deletes the whole row. Cells in other columns are
        /// ignored.
        /// </summary>
        private void ClearSelected()
        {
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }
            var deleteRowItems = new List<RandomItem>();
            foreach (DataGridViewCell cell in GridView1.SelectedCells)
            {
                DataGridViewRow row = cell.OwningRow;
                // This cast relies on every row being bound to a RandomItem, which holds because
                // the grid only ever binds _randomItems.
                var randomItem = (RandomItem)row.DataBoundItem;
                if (cell.ColumnIndex == row.Cells[GridView_CheckNumber.Name].ColumnIndex)
                {
                    randomItem.CheckNumberCellPosition = null;
                }
                else if (cell.ColumnIndex == row.Cells[GridView_PassNumber.Name].ColumnIndex)
                {
                    randomItem.PassNumberCellPosition = null;
                }
                else if (cell.ColumnIndex == row.Cells[GridView_PassRate.Name].ColumnIndex)
                {
                    randomItem.PassRateCellPosition = null;
                }
                else if (cell.ColumnIndex == row.Cells[GridView_RandomArea.Name].ColumnIndex)
                {
                    // Several selected cells in the same row add that row only once.
                    if (!deleteRowItems.Contains(randomItem))
                    {
                        deleteRowItems.Add(randomItem);
                    }
                }
            }
            if (deleteRowItems.Count > 0)
            {
                // Rows are removed while the grid is unbound, then the list is rebound only if
                // rows remain. Removing items from a bound plain list would not update the grid.
                GridView1.DataSource = null;
                foreach (var item in deleteRowItems)
                {
                    _randomItems.Remove(item);
                }
                if (_randomItems.Count > 0)
                {
                    GridView1.DataSource = _randomItems;
                }
            }
            // A refresh is needed even when no row was removed, so cleared slots redraw as "-"
            // through CellFormatting.
            GridView1.Refresh();
        }

        private void SetAveragePassRatePosition(CellPosition position)
        {
            if (position != null)
            {
                _averatePassRatePosition = position;
                // The text box shows a column name followed by the row number, and the sheet is
                // not shown.
                AveragePassRatePositionTextBox.Text = $"{CellUtils.GetExcelColumnName(_averatePassRatePosition.Col)}{_averatePassRatePosition.Row}";
            }
            else
            {
                _averatePassRatePosition = null;
                AveragePassRatePositionTextBox.Text = null;
            }
        }

        /// <summary>
        /// Inserts a new row, keeps the same ordering as BindSinglePingDing, rebinds, then selects
        /// the new row and scrolls to it.
        /// </summary>
        private void AddRandom(RandomItem newRandomItem)
        {
            _randomItems.Add(newRandomItem);
            _randomItems.Sort((x, y) =>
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
            // Rebinding here is what makes the added item appear, since the list is not a
            // binding-aware collection.
            GridView1.DataSource = null;
            if (_randomItems.Count > 0)
            {
                GridView1.DataSource = _randomItems;
            }
            //清除选中
            foreach (DataGridViewCell i in GridView1.SelectedCells)
            {
                i.Selected = false;
            }
            //选中当前行
            foreach (DataGridViewRow row in GridView1.Rows)
            {
                var i = (RandomItem)row.DataBoundItem;
                // Rows are matched by reference, so exactly the newly created item is selected.
                if (i == newRandomItem)
                {
                    row.Selected = true;
                    // Scrolling makes sure the added row is visible even when the sort placed it
                    // far down the list.
                    GridView1.FirstDisplayedScrollingRowIndex = row.Index;
                }
            }
            GridView1.Refresh();
        }

        private void RandomSettingForm_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds display text for the columns that have no bound property. The area column shows
        /// start cell and end cell joined by a dash, and each result column shows its cell or "-"
        /// when none is set.
        /// </summary>
        private void GridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells have no bound item.
            if (e.RowIndex < 0)
            {
                return;
            }
            var dataGridView = (DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];
            var randomItem = (RandomItem)row.DataBoundItem;
            if (randomItem == null)
            {
                return;
            }
            if (e.ColumnIndex == row.Cells[GridView_RandomArea.Name].ColumnIndex)
            {
                var value = $"{CellUtils.GetExcelColumnName(randomItem.RandomArea.StartCol)}{randomItem.RandomArea.StartRow}-{CellUtils.GetExcelColumnName(randomItem.RandomArea.EndCol)}{randomItem.RandomArea.EndRow}";
                // The first sheet shows no prefix. Any later sheet gets a prefix with the
                // one-based sheet number, so Sheet 1 is displayed as page 2.
                if (randomItem.RandomArea.Sheet > 0)
                {
                    value = $"[第{randomItem.RandomArea.Sheet + 1}页]" + value;
                }
                e.Value = value;
            }
            if (e.ColumnIndex == row.Cells[GridView_CheckNumber.Name].ColumnIndex)
            {
                var position = randomItem.CheckNumberCellPosition;
                var value = position != null ? $"{CellUtils.GetExcelColumnName(position.Col)}{position.Row}" : "-";
                if (position != null && position.Sheet > 0)
                {
                    value = $"[第{position.Sheet + 1}页]" + value;
                }
                e.Value = value;
            }
            if (e.ColumnIndex == row.Cells[GridView_PassRate.Name].ColumnIndex)
            {
                var position = randomItem.PassRateCellPosition;
                var value = position != null ? $"{CellUtils.GetExcelColumnName(position.Col)}{position.Row}" : "-";
                if (position != null && position.Sheet > 0)
                {
                    value = $"[第{position.Sheet + 1}页]" + value;
                }
                e.Value = value;
            }
            if (e.ColumnIndex == row.Cells[GridView_PassNumber.Name].ColumnIndex)
            {
                var position = randomItem.PassNumberCellPosition;
                var value = position != null ? $"{CellUtils.GetExcelColumnName(position.Col)}{position.Row}" : "-";
                if (position != null && position.Sheet > 0)
                {
                    value = $"[第{position.Sheet + 1}页]" + value;
                }
                e.Value = value;
            }
        }

        /// <summary>
        /// Remembers the clicked row for the project-name action. Clicking a position or area
        /// column then jumps the sheet to that place and selects it.
        /// </summary>
        private void GridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var dataGridView = (DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];
            var randomItem = (RandomItem)row.DataBoundItem;
            _currentRandomItem = randomItem;
            if (e.ColumnIndex == row.Cells[GridView_PassNumber.Name].ColumnIndex)
            {
                var position = randomItem.PassNumberCellPosition;
                if (position != null)
                {
                    // Goto brings the cell into view and SelectRange highlights it. Focus then
                    // returns to the grid so that keys such as Delete still reach
                    // GridView1_KeyDown.
                    CellUtils.Goto(_cell, position);
                    CellUtils.SelectRange(_cell, position);
                    GridView1.Focus();
                }
            }
            else if (e.ColumnIndex == row.Cells[GridView_CheckNumber.Name].ColumnIndex)
            {
                var position = randomItem.CheckNumberCellPosition;
                if (position != null)
                {
                    CellUtils.Goto(_cell, position);
                    CellUtils.SelectRange(_cell, position);
                    GridView1.Focus();
                }
            }
            else if (e.ColumnIndex == row.Cells[GridView_PassRate.Name].ColumnIndex)
            {
                var position = randomItem.PassRateCellPosition;
                if (position != null)
                {
                    CellUtils.Goto(_cell, position);
                    CellUtils.SelectRange(_cell, position);
                    GridView1.Focus();
                }
            }
            else if (e.ColumnIndex == row.Cells[GridView_RandomArea.Name].ColumnIndex)
            {
                // For the area column, the view goes to the area's first position and the whole
                // area is selected.
                CellUtils.Goto(_cell, randomItem.RandomArea.GetFistPosition());
                CellUtils.SelectRange(_cell, randomItem.RandomArea);
                GridView1.Focus();
            }
        }

        /// <summary>
        /// A right-click opens the clear menu only over the area column or one of the three
        /// result-cell columns. Header cells and the other columns get no menu.
        /// </summary>
        private void GridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var dataGridView = (DataGridView)sender;
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                var row = dataGridView.Rows[e.RowIndex];
                //指定列
                var cells = new List<int>()
                {
                    row.Cells[GridView_CheckNumber.Name].ColumnIndex,
                    row.Cells[GridView_PassNumber.Name].ColumnIndex,
                    row.Cells[GridView_PassRate.Name].ColumnIndex
                };
                if (e.ColumnIndex == row.Cells[GridView_RandomArea.Name].ColumnIndex
                || cells.Contains(e.ColumnIndex))
                {
                    var selectedCell = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    //如果鼠标右键所在的单元格没有被选中
                    if (!dataGridView.SelectedCells.Contains(selectedCell))
                    {
                        foreach (DataGridViewCell item in dataGridView.SelectedCells)
                        {
                            item.Selected = false;
                        }
                        selectedCell.Selected = true;
                    }
                    contextMenuStrip1.Show(Control.MousePosition.X, Control.MousePosition.Y);
                }
            }
        }

        /// <summary>
        /// The menu is suppressed when nothing is selected, because Menu_Clear would have nothing
        /// to act on.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (GridView1.SelectedCells.Count == 0)
            {
                e.Cancel = true;
            }
        }

        private void ShowPassNumberCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateGridViewUIState();
        }

        /// <summary>
        /// Creates a row for the area currently selected in the sheet. Any overlap with an existing
        /// area stops it with a BizException and nothing is added.
        /// </summary>
        private void AddRandomButton_Click(object sender, EventArgs e)
        {
            CellArea area = CellUtils.GetSelectedArea(_cell);
            if (_randomItems != null)
            {
                foreach (var i in _randomItems)
                {
                    if (CellUtils.CheckAreaOverlap(i.RandomArea, area))
                    {
                        throw new BizException("您选择的区域已设置过示例数了");
                    }
                }
            }
            // New rows start with both limits at 0, neither bound enforced and a multiple of 1.5.
            // The formula will be stored at the area's top-left cell.
            var newRandomItem = new RandomItem()
            {
                RandomArea = area,
                AllowMinValue = 0,
                AllowMaxValue = 0,
                LimitedMinValue = false,
                LimitedMaxValue = false,
                OverweightMultiples = 1.5,
                LinkPosition = new CellPosition()
                {
                    Sheet = area.Sheet,
                    Col = area.StartCol,
                    Row = area.StartRow
                }
            };

            AddRandom(newRandomItem);
        }

        /// <summary>
        /// Blocks non-numeric text in the minimum, maximum and overweight-multiple columns before
        /// it reaches the double properties. Cancelling keeps the user in the cell until the value
        /// parses.
        /// </summary>
        private void GridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex == -1)
            {
                return;
            }
            var dataGridView = (DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];
            if (e.ColumnIndex == row.Cells[GridView_AllowMaxValue.Name].ColumnIndex
                || e.ColumnIndex == row.Cells[GridView_AllowMinValue.Name].ColumnIndex
                || e.ColumnIndex == row.Cells[GridView_OverweightMultiples.Name].ColumnIndex)
            {
                if (!double.TryParse(e.FormattedValue.ToString(), out var value))
                {
                    e.Cancel = true;
                    MessageBoxDialog.Show("请输入数字", "提示", MessageBoxButtons.OK);
                    return;
                }
            }
        }

        /// <summary>
        /// Save works in two phases. First it removes every existing SinglePingDing formula on the
        /// current sheet together with its three cell variables and its highlight. Then it rewrites
        /// all of them from _randomItems, so a row deleted in the grid disappears from the sheet
        /// and an edited row replaces its old formula.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            int sheet = _cell.GetCurSheet();
            var linkModels = LinkUtils.GetCellLinkModels(_cell);
            foreach (var m in linkModels)
            {
                if (!CollectionUtils.HasLength(m.Formula))
                {
                    continue;
                }
                // Only the current sheet is cleaned, which matches the rows loaded by
                // BindSinglePingDing.
                if (m.Sheet != sheet)
                {
                    continue;
                }
                // Matching formulas are collected first and removed after the loop, because
                // removing from m.Formula while enumerating it would break the foreach.
                var hasChange = new List<string>();
                foreach (var str in m.Formula)
                {
                    var resultModel = Analyzer.AnalyzeModel(str);
                    if (resultModel is SinglePingDingModel model)
                    {
                        hasChange.Add(str);
                        var area = new CellArea()
                        {
                            StartCol = model.StartCol,
                            StartRow = model.StartRow,
                            EndCol = model.EndCol,
                            EndRow = model.EndRow,
                            Sheet = model.Sheet
                        };
                        // The variables of the old area are deleted before the rows are re-saved.
                        // An area that changed or was removed therefore leaves no stale
                        // result-cell variables behind.
                        _cell.DeleteVar(_cell.GetIndex(SinglePingDingModel.GetPassRateVarName(area)));
                        _cell.DeleteVar(_cell.GetIndex(SinglePingDingModel.GetPassNumberVarName(area)));
                        _cell.DeleteVar(_cell.GetIndex(SinglePingDingModel.GetCheckNumberVarName(area)));

                        var model1 = (SinglePingDingModel)resultModel;
                        var positions = CellUtils.GetCellPositions(_cell, new CellArea()
                        {
                            Sheet = model1.Sheet,
                            StartCol = model1.StartCol,
                            StartRow = model1.StartRow,
                            EndCol = model1.EndCol,
                            EndRow = model1.EndRow
                        });
                        foreach (var position in positions)
                        {
                            // The old area goes back to the default background, and areas still
                            // present are re-coloured in the second phase.
                            CellUtils.SetBackgroundColor(_cell, position, CellColors.DefaultBackgroundColor);
                        }
                    }
                }
                if (hasChange.Count > 0)
                {
                    foreach (var i in hasChange)
                    {
                        m.Formula.Remove(i);
                    }
                    // Only link models that actually lost a formula are written back.
                    LinkUtils.SetLinkModel(_cell, m.GetPosition(), m);
                }
            }

            if (_randomItems != null)
            {
                foreach (var i in _randomItems)
                {
                    var singlePingDingModel = new SinglePingDingModel()
                    {
                        AllowMaxValue = Math.Max(i.AllowMaxValue,i.AllowMinValue),
                        AllowMinValue = Math.Min(i.AllowMaxValue,i.AllowMinValue),
                        LimitedMaxValue = i.LimitedMaxValue,
                        LimitedMinValue = i.LimitedMinValue,
                        OverweightMultiples = i.OverweightMultiples,
                        PassRatePercent = i.SourceModel?.PassRatePercent ?? 80,
                        Sheet = i.RandomArea.Sheet,
                        StartCol = i.RandomArea.StartCol,
                        StartRow = i.RandomArea.StartRow,
                        EndCol = i.RandomArea.EndCol,
                        EndRow = i.RandomArea.EndRow
                    };
                    var singlePingDingformula = singlePingDingModel.SerializeFormula();
                    var model = LinkUtils.GetCellLinkModel(_cell, i.LinkPosition);
                    // A cell without a link model gets a new one at LinkPosition, so new rows can
                    // be saved to cells that had no link yet.
                    if (model == null)
                    {
                        model = new LinkModel(i.LinkPosition.Col, i.LinkPosition.Row, i.LinkPosition.Sheet, null, null);
                    }
                    if (model.Formula == null)
                    {
                        model.Formula = new List<string>();
                    }
                    // The serialized formula is added only once, so saving twice does not
                    // duplicate it in the same cell.
                    if (!model.Formula.Contains(singlePingDingformula))
                    {
                        model.Formula.Add(singlePingDingformula);
                    }
                    // The row's name overwrites the link model's name. When a cell carries several
                    // formulas, the last row saved for that cell decides the name.
                    model.Name = i.Name;
                    LinkUtils.SetLinkModel(_cell, i.LinkPosition, model);

                    var listPosition = CellUtils.GetCellPositions(_cell, new CellArea()
                    {
                        Sheet = i.RandomArea.Sheet,
                        StartCol = i.RandomArea.StartCol,
                        StartRow = i.RandomArea.StartRow,
                        EndCol = i.RandomArea.EndCol,
                        EndRow = i.RandomArea.EndRow
                    });
                    foreach (var position in listPosition)
                    {
                        CellUtils.SetBackgroundColor(_cell, position, CellColors.SinglePingDingBackgroundColor);
                    }
                    // A result-cell variable is defined only for slots that are set. Cleared slots
                    // stay deleted from the first phase.
                    if (i.CheckNumberCellPosition != null)
                    {
                        CellUtils.DefineCellVar(_cell, SinglePingDingModel.GetCheckNumberVarName(i.RandomArea), i.CheckNumberCellPosition);
                    }
                    if (i.PassNumberCellPosition != null)
                    {
                        CellUtils.DefineCellVar(_cell, SinglePingDingModel.GetPassNumberVarName(i.RandomArea), i.PassNumberCellPosition);
                    }
                    if (i.PassRateCellPosition != null)
                    {
                        CellUtils.DefineCellVar(_cell, SinglePingDingModel.GetPassRateVarName(i.RandomArea), i.PassRateCellPosition);
                    }
                }
            }

            // The shared average pass-rate variable is defined when a position is chosen.
            // Otherwise any existing definition is removed, so clearing the text box and saving
            // deletes it from the sheet.
            if (_averatePassRatePosition != null)
            {
                CellUtils.DefineCellVar(_cell, "平均合格率[]", _averatePassRatePosition);
            }
            else
            {
                var p = CellUtils.GetCellPositionByCellVar(_cell, "平均合格率[]");
                if (p != null)
                {
                    CellUtils.DeleteCellVar(_cell, p);
                }
            }
            MessageBoxDialog.Show("保存成功", "提示", MessageBoxButtons.OK);
        }

        private void Menu_Clear_Click(object sender, EventArgs e)
        {
            ClearSelected();
        }

        /// <summary>
        /// Assigns check-number cells from the sheet selection. With AutoSetCheckBox on, every row
        /// gets the cell in the selected column at its own start row; otherwise each selected cell
        /// goes to the rows whose area starts on that cell's row.
        /// </summary>
        private void SetCheckNumberCellLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }
            if (!CollectionUtils.HasLength(_randomItems))
            {
                throw new BizException("请先添加示例数区域");
            }
            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            // A selection whose first cell is row 1, column 1 is rejected with a prompt to select
            // a position first.
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (AutoSetCheckBox.Checked)
            {
                var col = positions[0].Col;
                var sheet = positions[0].Sheet;
                foreach (var i in _randomItems)
                {
                    // In same-column mode, the sheet and column of the first selected cell are
                    // used for every row. Each target is passed through GetMergeRangePostion
                    // before it is stored.
                    var position = CellUtils.GetMergeRangePostion(_cell, new CellPosition()
                    {
                        Sheet = sheet,
                        Col = col,
                        Row = i.RandomArea.StartRow
                    });
                    // Freeing the cell from other slots first keeps each sheet cell bound to a
                    // single slot.
                    ClearPostionIfExists(position);
                    i.CheckNumberCellPosition = position;
                }
            }
            else
            {
                foreach (var position in positions)
                {
                    foreach (var i in _randomItems)
                    {
                        // Rows whose area starts on a row with no selected cell are left
                        // unchanged. For example, selecting F3:F5 with areas starting on rows 3
                        // and 5 sets F3 and F5, and row 4 matches nothing. If two areas start on
                        // the same row, the later one in the list keeps the cell, because
                        // ClearPostionIfExists takes it from the earlier one.
                        if (i.RandomArea.StartRow == position.Row)
                        {
                            ClearPostionIfExists(position);
                            i.CheckNumberCellPosition = position;
                        }
                    }
                }
            }
            // Refresh redraws the position columns, since those values only come from
            // CellFormatting.
            GridView1.Refresh();
        }

        /// <summary>
        /// Works the same way as the check-number handler but fills PassNumberCellPosition. The
        /// same selection rules, same-column mode and single-slot clearing apply.
        /// </summary>
        private void SetPassNumbeCellLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }
            if (!CollectionUtils.HasLength(_randomItems))
            {
                throw new BizException("请先添加示例数区域");
            }
            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (AutoSetCheckBox.Checked)
            {
                var col = positions[0].Col;
                var sheet = positions[0].Sheet;
                foreach (var i in _randomItems)
                {
                    var position = CellUtils.GetMergeRangePostion(_cell, new CellPosition()
                    {
                        Sheet = sheet,
                        Col = col,
                        Row = i.RandomArea.StartRow
                    });
                    ClearPostionIfExists(position);
                    i.PassNumberCellPosition = position;
                }
            }
            else
            {
                foreach (var position in positions)
                {
                    foreach (var i in _randomItems)
                    {
                        if (i.RandomArea.StartRow == position.Row)
                        {
                            ClearPostionIfExists(position);
                            i.PassNumberCellPosition = position;
                        }
                    }
                }
            }
            GridView1.Refresh();
        }

        /// <summary>
        /// Works the same way as the check-number handler but fills PassRateCellPosition.
        /// </summary>
        private void SetPassRateCellLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }
            if (!CollectionUtils.HasLength(_randomItems))
            {
                throw new BizException("请先添加示例数区域");
            }
            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (AutoSetCheckBox.Checked)
            {
                var col = positions[0].Col;
                var sheet = positions[0].Sheet;
                foreach (var i in _randomItems)
                {
                    var position = CellUtils.GetMergeRangePostion(_cell, new CellPosition()
                    {
                        Sheet = sheet,
                        Col = col,
                        Row = i.RandomArea.StartRow
                    });
                    ClearPostionIfExists(position);
                    i.PassRateCellPosition = position;
                }
            }
            else
            {
                foreach (var position in positions)
                {
                    foreach (var i in _randomItems)
                    {
                        if (i.RandomArea.StartRow == position.Row)
                        {
                            ClearPostionIfExists(position);
                            i.PassRateCellPosition = position;
                        }
                    }
                }
            }
            GridView1.Refresh();
        }

        private void SelectAllLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // After selecting every grid cell, the clear actions can act on every row, and
            // clearing an area cell removes its row.
            GridView1.SelectAll();
            GridView1.Focus();
        }

        private void ClearLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClearSelected();
        }

        /// <summary>
        /// Builds the clicked row's name from the first row of the sheet selection, reading left to
        /// right. Nothing happens until a grid row has been clicked.
        /// </summary>
        private void GetJianProjectNameLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_currentRandomItem != null)
            {
                var area = CellUtils.GetSelectedArea(_cell);
                var cellPositions = new List<CellPosition>();
                if (area != null)
                {
                    for (int col = area.StartCol; col <= area.EndCol; col++)
                    {
                        // Each column is resolved through GetMergeRangePostion, and positions
                        // already collected are skipped, so a cell that several columns resolve to
                        // is read only once.
                        CellPosition pos = CellUtils.GetMergeRangePostion(_cell, new CellPosition()
                        {
                            Col = col,
                            Row = area.StartRow,
                            Sheet = area.Sheet
                        });
                        if (!cellPositions.Exists(m => m.Sheet == pos.Sheet && m.Row == pos.Row && m.Col == pos.Col))
                        {
                            cellPositions.Add(pos);
                        }
                    }
                    var sb = new System.Text.StringBuilder();
                    foreach (CellPosition pos in cellPositions)
                    {
                        // Line breaks are removed and each part is trimmed before the parts are
                        // joined with no separator. For example, parts "Lead " and "\r\nContent"
                        // become "LeadContent".
                        sb.Append(CellUtils.GetCellString(_cell, pos).Replace("\r", "").Replace("\n", "").Trim());
                    }
                    _currentRandomItem.Name = sb.ToString();
                    GridView1.Refresh();
                }
            }
        }

        private void GridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key clears the selected slots or rows exactly as the context menu does.
            if (e.KeyCode == Keys.Delete)
            {
                ClearSelected();
            }
        }

        /// <summary>
        /// Takes the first cell of the sheet selection as the average pass-rate cell. It is kept
        /// only in the form until Save.
        /// </summary>
        private void GetAveragePassRatePositionLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            // A selection starting at row 1, column 1 is refused in the same way as in the
            // result-cell handlers.
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (positions.Count == 0)
            {
                throw new BizException("请先选中表格位置");
            }
            SetAveragePassRatePosition(positions[0]);
        }

        private void ClearAveragePassRatePositionLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetAveragePassRatePosition(null);
        }

        /// <summary>
        /// The grid holds rows for a single sheet, so a real sheet switch reloads them. Any unsaved
        /// edits are discarded by the reload.
        /// </summary>
        private void Cell_SheetChanged(object sender, AxCELL50LibU._DCell2000Events_SheetChangedEvent e)
        {
            if (e.oldsheet == e.newsheet)
            {
                return;
            }
            BindSinglePingDing();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form, and the key is still passed on to the base handler.
            if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Attaches a cell control, or detaches with null. The body runs through
        /// FormExtensions.Invoke.
        /// </summary>
        public void SetCell(AxCELL50LibU.AxCell cell)
        {
            FormExtensions.Invoke(this, new XAction(() =>
            {
                if (_cell != null)
                {
                    // The handler is removed from the previous control first, so only the attached
                    // control's sheet changes trigger a reload.
                    _cell.SheetChanged -= Cell_SheetChanged;
                }
                _cell = cell;
                if (_cell != null)
                {
                    this.TopPanel.Visible = true;
                    this.DataPanel.Visible = true;
                    this.BottomPanel.Visible = true;
                    // Binding happens before subscribing, so the first load is not repeated by a
                    // sheet event during setup.
                    BindSinglePingDing();
                    _cell.SheetChanged += Cell_SheetChanged;
                }
                else
                {
                    // With no control attached, all three panels are hidden, which keeps the
                    // handlers that use _cell out of reach.
                    this.TopPanel.Visible = false;
                    this.DataPanel.Visible = false;
                    this.BottomPanel.Visible = false;
                }
            }));
        }

        /// <summary>
        /// One grid row: a sheet area with its limits, the cell that stores its formula, and the
        /// three optional result cells. The bound columns use the property names AllowMinValue,
        /// AllowMaxValue, LimitedMinValue, LimitedMaxValue, OverweightMultiples and Name.
        /// </summary>
        private class RandomItem
        {
            /// <summary>
            /// The cell whose link model holds this row's formula. It is set from the parsed link
            /// model or from the area's top-left cell.
            /// </summary>
            public CellPosition LinkPosition { get; set; }
            public CellArea RandomArea { get; set; }
            public double AllowMinValue { get; set; }
            public double AllowMaxValue { get; set; }
            public double OverweightMultiples { get; set; }
            public bool LimitedMinValue { get; set; }
            public bool LimitedMaxValue { get; set; }
            /// <summary>
            /// The three result-cell positions are each null when unset. Save turns each set one
            /// into a named variable derived from RandomArea.
            /// </summary>
            public CellPosition PassNumberCellPosition { get; set; }
            public CellPosition PassRateCellPosition { get; set; }
            public CellPosition CheckNumberCellPosition { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// The parsed model this row came from, or null for rows added in the window. Save
            /// reads its pass-rate percent.
            /// </summary>
            public SinglePingDingModel SourceModel { get; set; }
        }
    }
}
