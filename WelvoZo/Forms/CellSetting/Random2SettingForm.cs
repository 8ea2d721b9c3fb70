/*
 * Edits, for the sheet currently shown in an AxCell control, the MultiplePingDingModel formulas
 * grouped by the cell area they cover, plus optional result-cell variables for each area and one
 * average pass rate variable. SetCell attaches the control and calls BindPingDing, which parses
 * every link model on the current sheet into a list of RandomAreaItem objects, each holding its
 * RandomSetting rows. GridView1 shows the areas, and GridView2 shows the settings of the area in
 * GridView1's current row. Link, button and menu handlers change only this in-memory list, taking
 * positions from the control's own selection, until SaveButton_Click removes the sheet's existing
 * formulas and writes the list back. A sheet change on the control rebuilds the list and discards
 * unsaved edits.
 */
using AxCELL50LibU;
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    /// <summary>
    /// 多组示例数设置窗口
    /// </summary>
    public partial class Random2SettingForm : Form
    {
        /// <summary>
        /// Spreadsheet control being edited. It is replaced only through SetCell, which also moves
        /// the SheetChanged subscription. Handlers read it without a null check and rely on a
        /// non-null control having been set; with null, SetCell hides both panels.
        /// </summary>
        private AxCell _cell;
        /// <summary>
        /// Areas of the current sheet, kept sorted by sheet, start row, then start column, and
        /// bound directly as GridView1's DataSource. Edits change these objects only; nothing
        /// reaches the control until SaveButton_Click.
        /// </summary>
        private List<RandomAreaItem> _randomItems;
        /// <summary>
        /// Target cell of the "平均合格率[]" cell variable; null means the variable is deleted when
        /// saving.
        /// </summary>
        private CellPosition _averatePassRatePosition;
        /// <summary>
        /// Setting row last clicked in GridView2, which GetJianProjectNameLinkLabel_LinkClicked
        /// appends text to. Only GridView2_CellClick sets it; BindPingDing and DeleteSetting do not
        /// clear it.
        /// </summary>
        private RandomSetting _currentRandomSetting;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Random2SettingForm()
        {
            InitializeComponent();

            // Columns come only from the designer. GridView1's columns have no DataPropertyName
            // and get their text in GridView1_CellFormatting, while GridView2's columns bind by
            // DataPropertyName to RandomSetting. Turning off auto-generation stops binding from
            // adding a column for every public property of the bound items.
            GridView1.AutoGenerateColumns = false;
            GridView2.AutoGenerateColumns = false;
        }

        /// <summary>
        /// 设置获取平均合格率格的位置
        /// </summary>
        /// <param name="position"></param>
        private void SetAveragePassRatePosition(CellPosition position)
        {
            // A null position clears both the field and the read-only text box; otherwise the box
            // shows the column name followed by the row, with no page prefix.
            if (position != null)
            {
                _averatePassRatePosition = position;
                AveragePassRatePositionTextBox.Text = $"{CellUtils.GetExcelColumnName(_averatePassRatePosition.Col)}{_averatePassRatePosition.Row}";
            }
            else
            {
                _averatePassRatePosition = null;
                AveragePassRatePositionTextBox.Text = null;
            }
        }

        /// <summary>
        /// 获取表单中的所有评定信息
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private List<RandomAreaItem> GetAllPingDings(AxCell cell, int sheet)
        {
            // Builds one RandomAreaItem for each distinct area found in the MultiplePingDingModel
            // formulas of link models on the given sheet, and adds one RandomSetting to it for
            // each such formula.
            List<RandomAreaItem> results = new List<RandomAreaItem>();
            List<LinkModel> linkModels = LinkUtils.GetCellLinkModels(cell);
            foreach (var model in linkModels)
            {
                // Models without formulas, or on another sheet, are skipped. One link model may
                // hold several formulas, and each formula is analysed on its own.
                if (!CollectionUtils.HasLength(model.Formula))
                {
                    continue;
                }

                if (model.Sheet != sheet)
                {
                    continue;
                }

                foreach (var f in model.Formula)
                {
                    FormulaModelBase formulaModel = Analyzer.AnalyzeModel(f);
                    // AnalyzeModel may return null or another model type. Only
                    // MultiplePingDingModel results are collected; other formulas on the same cell
                    // are left out of the list.
                    if (formulaModel != null && formulaModel is MultiplePingDingModel)
                    {
                        MultiplePingDingModel pingDing = (MultiplePingDingModel)formulaModel;
                        // Areas match on sheet and all four bounds. For example, formulas in two
                        // different cells over the same sheet and bounds give one row in GridView1
                        // with two rows in GridView2.
                        RandomAreaItem existPingDing = results.Find(m => m.RandomArea.Sheet == pingDing.Sheet && m.RandomArea.StartCol == pingDing.StartCol && m.RandomArea.StartRow == pingDing.StartRow && m.RandomArea.EndCol == pingDing.EndCol && m.RandomArea.EndRow == pingDing.EndRow);
                        if (existPingDing == null)
                        {
                            existPingDing = new RandomAreaItem()
                            {
                                RandomArea = new CellArea()
                                {
                                    Sheet = pingDing.Sheet,
                                    StartCol = pingDing.StartCol,
                                    StartRow = pingDing.StartRow,
                                    EndCol = pingDing.EndCol,
                                    EndRow = pingDing.EndRow
                                },
                                Settings = new List<RandomSetting>()
                            };
                            // Each of the three optional result cells is found through the cell
                            // variable whose name SinglePingDingModel derives from the area.
                            // SaveButton_Click deletes and redefines variables under these same
                            // names.
                            existPingDing.PassRateCellPosition = CellUtils.GetCellPositionByCellVar(cell, SinglePingDingModel.GetPassRateVarName(existPingDing.RandomArea));
                            existPingDing.PassNumberCellPosition = CellUtils.GetCellPositionByCellVar(cell, SinglePingDingModel.GetPassNumberVarName(existPingDing.RandomArea));
                            existPingDing.CheckNumberCellPosition = CellUtils.GetCellPositionByCellVar(cell, SinglePingDingModel.GetCheckNumberVarName(existPingDing.RandomArea));
                            results.Add(existPingDing);
                        }
                        // SourceModel keeps the parsed formula so that SaveButton_Click can carry
                        // over its PassRatePercent, which has no column in this form.
                        existPingDing.Settings.Add(new RandomSetting()
                        {
                            AllowMaxValue = pingDing.AllowMaxValue,
                            AllowMinValue = pingDing.AllowMinValue,
                            LimitedMaxValue = pingDing.LimitedMaxValue,
                            LimitedMinValue = pingDing.LimitedMinValue,
                            OverweightMultiples = pingDing.OverweightMultiples,
                            LinkPosition = model.GetPosition(),
                            Name = model.Name,
                            SourceModel = pingDing
                        });
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// 绑定多组表格示例数
        /// </summary>
        private void BindPingDing()
        {
            // Only the sheet shown now is read, so the list always mirrors a single sheet.
            int sheet = _cell.GetCurSheet();
            // The DataSource is cleared before the list is replaced, so the grid drops rows tied
            // to the old objects.
            GridView1.DataSource = null;
            _randomItems = GetAllPingDings(_cell, sheet);
            // Orders by sheet, then start row, then start column. On one sheet, areas starting at
            // (row 3, column 5) and (row 3, column 2) sort with column 2 first, and an area
            // starting at row 1 comes before both.
            _randomItems.Sort((x, y) =>
            {
                if (x.RandomArea.Sheet == y.RandomArea.Sheet)
                {
                    if (x.RandomArea.StartRow == y.RandomArea.StartRow)
                    {
                        return x.RandomArea.StartCol - y.RandomArea.StartCol;
                    }
                    return x.RandomArea.StartRow - y.RandomArea.StartRow;
                }
                else
                {
                    return x.RandomArea.Sheet - y.RandomArea.Sheet;
                }
            });

            // GridView2 is emptied because no area row is current yet; GridView1_CellEnter fills
            // it when a row gets the focus.
            GridView2.DataSource = null;

            // An empty list is bound as null rather than as an empty List.
            if (_randomItems.Count > 0)
            {
                GridView1.DataSource = _randomItems;
            }
            else
            {
                GridView1.DataSource = null;
            }

            // This is called before the checkbox is set because assigning Checked raises
            // CheckedChanged only when the value changes. On a first bind with no stored positions
            // the box stays unchecked, and without this call the designer's visible columns would
            // stay shown.
            UpdateGridViewUIState();
            // The extra columns are switched on when any area already has any of its three
            // positions stored.
            bool showPassNumber = false;
            if (_randomItems != null)
            {
                foreach (RandomAreaItem item in _randomItems)
                {
                    if (item.CheckNumberCellPosition != null || item.PassNumberCellPosition != null || item.PassRateCellPosition != null)
                    {
                        showPassNumber = true;
                        break;
                    }
                }
            }
            ShowPassNumberCheckBox.Checked = showPassNumber;
            // The average pass rate target is read from the "平均合格率[]" cell variable, the same name
            // that SaveButton_Click writes or deletes.
            SetAveragePassRatePosition(CellUtils.GetCellPositionByCellVar(_cell, "平均合格率[]"));
        }

        /// <summary>
        /// 更新UI视图状态
        /// </summary>
        private void UpdateGridViewUIState()
        {
            // The three position columns, their link labels and AutoSetCheckBox follow the
            // checkbox. The splitter moves to 350 pixels to fit the extra columns, or to 150 when
            // only the area column shows.
            GridView_PassNumber.Visible = ShowPassNumberCheckBox.Checked;
            GridView_PassRate.Visible = ShowPassNumberCheckBox.Checked;
            GridView_CheckNumber.Visible = ShowPassNumberCheckBox.Checked;
            splitContainer1.SplitterDistance = ShowPassNumberCheckBox.Checked ? 350 : 150;
            SetCheckNumberCellLinkLabel.Visible = ShowPassNumberCheckBox.Checked;
            SetPassNumberCellLinkLabel.Visible = ShowPassNumberCheckBox.Checked;
            SetPassRateCellLinkLabel.Visible = ShowPassNumberCheckBox.Checked;
            AutoSetCheckBox.Visible = ShowPassNumberCheckBox.Checked;
        }

        /// <summary>
        /// Removes a position from every slot of every area before it is assigned elsewhere. As a
        /// result, one sheet cell sits in at most one check-number, pass-number or pass-rate slot
        /// across all areas. Returns at once when the list is null or empty.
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
        /// 删除分组
        /// </summary>
        private void DeleteSetting()
        {
            // Only selected cells in the link position column mark their setting for removal.
            // Selected cells in value columns are ignored, so selecting just a minimum value and
            // pressing Delete removes nothing.
            if (GridView2.SelectedCells.Count == 0)
            {
                return;
            }

            List<RandomSetting> deleteItems = new List<RandomSetting>();
            foreach (DataGridViewCell cell in GridView2.SelectedCells)
            {
                DataGridViewRow row = cell.OwningRow;
                RandomSetting setting = (RandomSetting)row.DataBoundItem;
                if (cell.ColumnIndex == row.Cells[GridView2_LinkPosition.Name].ColumnIndex)
                {
                    deleteItems.Add(setting);
                }
            }

            if (deleteItems.Count > 0)
            {
                // The grid is unbound before the list changes and bound again only if rows remain.
                // A bound List does not report removals, so rebinding is what makes them show.
                GridView2.DataSource = null;
                // The settings are removed from GridView1's current area. With no current row,
                // GridView2 stays unbound and nothing is removed.
                if (GridView1.CurrentRow == null)
                {
                    return;
                }
                RandomAreaItem item = (RandomAreaItem)GridView1.CurrentRow.DataBoundItem;
                if (item.Settings != null)
                {
                    foreach (var i in deleteItems)
                    {
                        item.Settings.Remove(i);
                    }
                }
                if (item.Settings != null && item.Settings.Count > 0)
                {
                    GridView2.DataSource = item.Settings;
                }
            }
            GridView2.Refresh();
        }


        /// <summary>
        /// 清除选择内容
        /// </summary>
        private void ClearSelect()
        {
            // The result depends on the column of each selected cell. A position column clears
            // just that slot of the row's area, while the area column marks the whole area, with
            // all its settings, for removal from _randomItems.
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }

            List<RandomAreaItem> deleteItems = new List<RandomAreaItem>();
            foreach (DataGridViewCell cell in GridView1.SelectedCells)
            {
                DataGridViewRow row = cell.OwningRow;
                RandomAreaItem item = (RandomAreaItem)row.DataBoundItem;
                if (cell.ColumnIndex == row.Cells[GridView_CheckNumber.Name].ColumnIndex)
                {
                    item.CheckNumberCellPosition = null;
                }
                else if (cell.ColumnIndex == row.Cells[GridView_PassNumber.Name].ColumnIndex)
                {
                    item.PassNumberCellPosition = null;
                }
                else if (cell.ColumnIndex == row.Cells[GridView_PassRate.Name].ColumnIndex)
                {
                    item.PassRateCellPosition = null;
                }
                else if (cell.ColumnIndex == row.Cells[GridView_RandomArea.Name].ColumnIndex)
                {
                    deleteItems.Add(item);
                }
            }
            if (deleteItems.Count > 0)
            {
                // The grid is unbound while items are removed and bound again only if any remain.
                // Refresh then repaints cleared slots as "-".
                GridView1.DataSource = null;
                foreach (var deleteItem in deleteItems)
                {
                    _randomItems.Remove(deleteItem);
                }
                if (_randomItems.Count > 0)
                {
                    GridView1.DataSource = _randomItems;
                }
            }
            GridView1.Refresh();
        }

        /// <summary>
        /// One area row of GridView1: the sheet area, its settings, and up to three result cells.
        /// </summary>
        private class RandomAreaItem
        {
            public CellArea RandomArea { get; set; }
            public List<RandomSetting> Settings { get; set; }
            public CellPosition PassNumberCellPosition { get; set; }
            public CellPosition PassRateCellPosition { get; set; }
            public CellPosition CheckNumberCellPosition { get; set; }
        }

        /// <summary>
        /// One row of GridView2: a cell that holds a MultiplePingDingModel formula over the owning
        /// area, together with the bounds that formula carries.
        /// </summary>
        private class RandomSetting
        {
            public CellPosition LinkPosition { get; set; }
            public double AllowMinValue { get; set; }
            public double AllowMaxValue { get; set; }
            public double OverweightMultiples { get; set; }
            public bool LimitedMinValue { get; set; }
            public bool LimitedMaxValue { get; set; }

            /// <summary>
            /// 评定指标名称
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// Null for settings added in this form; set only for settings read from existing
            /// formulas.
            /// </summary>
            public MultiplePingDingModel SourceModel { get; set; }

        }

        #region 窗体事件

        private void Random2SettingForm_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps columns and link labels in step with the checkbox, including when BindPingDing
        /// changes it.
        /// </summary>
        private void ShowPassNumberCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateGridViewUIState();
        }

        private void GridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header rows have index -1 and no bound item.
            if (e.RowIndex < 0)
            {
                return;
            }
            DataGridView grid = (DataGridView)sender;
            DataGridViewRow row = grid.Rows[e.RowIndex];
            RandomAreaItem item = (RandomAreaItem)row.DataBoundItem;
            // These columns have no DataPropertyName, so every displayed value is built here. An
            // area shows as its start cell, a dash, and its end cell.
            if (e.ColumnIndex == row.Cells[GridView_RandomArea.Name].ColumnIndex)
            {
                string randomArea = $"{CellUtils.GetExcelColumnName(item.RandomArea.StartCol)}{item.RandomArea.StartRow}-{CellUtils.GetExcelColumnName(item.RandomArea.EndCol)}{item.RandomArea.EndRow}";
                // Sheet indexes are zero-based. Sheet 0 shows no prefix, while sheet 2 shows
                // "[第3页]" before the range.
                if (item.RandomArea.Sheet > 0)
                {
                    randomArea = $"[第{item.RandomArea.Sheet + 1}页]" + randomArea;
                }
                e.Value = randomArea;
            }
            // Each of the three position columns shows its cell name with the same page prefix
            // rule, or "-" when no position is set.
            if (e.ColumnIndex == row.Cells[GridView_CheckNumber.Name].ColumnIndex)
            {
                CellPosition checkNumberPosition = item.CheckNumberCellPosition;
                string checkNumber;
                if (checkNumberPosition != null)
                {
                    checkNumber = $"{CellUtils.GetExcelColumnName(checkNumberPosition.Col)}{checkNumberPosition.Row}";
                    if (checkNumberPosition.Sheet > 0)
                    {
                        checkNumber = $"[第{checkNumberPosition.Sheet + 1}页]" + checkNumber;
                    }
                }
                else
                {
                    checkNumber = "-";
                }
                e.Value = checkNumber;
            }

            if (e.ColumnIndex == row.Cells[GridView_PassRate.Name].ColumnIndex)
            {
                CellPosition passRatePosition = item.PassRateCellPosition;
                string passRate;
                if (passRatePosition != null)
                {
                    passRate = $"{CellUtils.GetExcelColumnName(passRatePosition.Col)}{passRatePosition.Row}";
                    if (passRatePosition.Sheet > 0)
                    {
                        passRate = $"[第{passRatePosition.Sheet + 1}页]" + passRate;
                    }
                }
                else
                {
                    passRate = "-";
                }
                e.Value = passRate;
            }

            if (e.ColumnIndex == row.Cells[GridView_PassNumber.Name].ColumnIndex)
            {
                CellPosition passNumberPosition = item.PassNumberCellPosition;
                string passNumber;
                if (passNumberPosition != null)
                {
                    passNumber = $"{CellUtils.GetExcelColumnName(passNumberPosition.Col)}{passNumberPosition.Row}";
                    if (passNumberPosition.Sheet > 0)
                    {
                        passNumber = $"[第{passNumberPosition.Sheet + 1}页]" + passNumber;
                    }
                }
                else
                {
                    passNumber = "-";
                }
                e.Value = passNumber;
            }
        }

        private void GridView2_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridView grid = (DataGridView)sender;
            DataGridViewRow row = grid.Rows[e.RowIndex];
            RandomSetting settiing = (RandomSetting)row.DataBoundItem;
            // A null bound item is skipped before any property is read.
            if (settiing == null)
            {
                return;
            }

            // Only the link position column needs formatting here; the other columns bind by
            // DataPropertyName to RandomSetting.
            if (e.ColumnIndex == row.Cells[GridView2_LinkPosition.Name].ColumnIndex)
            {
                CellPosition linkPosition = settiing.LinkPosition;
                string link;
                if (linkPosition != null)
                {
                    link = $"{CellUtils.GetExcelColumnName(linkPosition.Col)}{linkPosition.Row}";
                    if (linkPosition.Sheet > 0)
                    {
                        link = $"[第{linkPosition.Sheet + 1}页]" + link;
                    }
                }
                else
                {
                    link = "-";
                }
                e.Value = link;
            }
        }

        private void GridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridView grid = (DataGridView)sender;
            DataGridViewRow row = grid.Rows[e.RowIndex];
            RandomAreaItem item = (RandomAreaItem)row.DataBoundItem;
            // Moves the control to whatever was clicked. A position column jumps to that single
            // cell and selects it, but only if it is set. Any other column jumps to the area's
            // first cell and selects the whole area.
            if (e.ColumnIndex == row.Cells[GridView_PassNumber.Name].ColumnIndex)
            {
                CellPosition position = item.PassNumberCellPosition;
                if (position != null)
                {
                    CellUtils.Goto(_cell, position);
                    CellUtils.SelectRange(_cell, position);
                }
            }
            else if (e.ColumnIndex == row.Cells[GridView_CheckNumber.Name].ColumnIndex)
            {
                CellPosition position = item.CheckNumberCellPosition;
                if (position != null)
                {
                    CellUtils.Goto(_cell, position);
                    CellUtils.SelectRange(_cell, position);
                }
            }
            else if (e.ColumnIndex == row.Cells[GridView_PassRate.Name].ColumnIndex)
            {
                CellPosition position = item.PassRateCellPosition;
                if (position != null)
                {
                    CellUtils.Goto(_cell, position);
                    CellUtils.SelectRange(_cell, position);
                }
            }
            else
            {
                CellUtils.Goto(_cell, item.RandomArea.GetFistPosition());
                CellUtils.SelectRange(_cell, item.RandomArea);
            }
            // Focus is taken back after the control moves, so GridView1_KeyDown keeps receiving
            // the Delete key.
            grid.Focus();
        }

        private void GridView2_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridView grid = (DataGridView)sender;
            DataGridViewRow row = grid.Rows[e.RowIndex];
            RandomSetting item = (RandomSetting)row.DataBoundItem;
            // A click on any column of a data row makes that setting the target of
            // GetJianProjectNameLinkLabel_LinkClicked.
            _currentRandomSetting = item;
            // Only the link position column moves the control, and focus is taken back only in
            // that case.
            if (e.ColumnIndex == row.Cells[GridView2_LinkPosition.Name].ColumnIndex)
            {
                CellPosition position = item.LinkPosition;
                if (position != null)
                {
                    CellUtils.Goto(_cell, position);
                    CellUtils.SelectRange(_cell, position);
                    grid.Focus();
                }
            }
        }

        private void GridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }

            if (GridView1.CurrentRow == null)
            {
                return;
            }

            RandomAreaItem item = (RandomAreaItem)GridView1.CurrentRow.DataBoundItem;
            if (item == null)
            {
                return;
            }

            if (item.Settings != null)
            {
                // Settings are sorted in place by the sheet, row and column of LinkPosition before
                // binding, so GridView2 lists them in sheet order. The comparator reads
                // LinkPosition directly and so expects every setting to have one.
                item.Settings.Sort((x, y) =>
                {
                    if (x.LinkPosition.Sheet == y.LinkPosition.Sheet)
                    {
                        if (x.LinkPosition.Row == y.LinkPosition.Row)
                        {
                            return x.LinkPosition.Col - y.LinkPosition.Col;
                        }
                        return x.LinkPosition.Row - y.LinkPosition.Row;
                    }
                    else
                    {
                        return x.LinkPosition.Sheet - y.LinkPosition.Sheet;
                    }
                });
            }
            // An area without settings leaves GridView2 unbound rather than showing an empty list.
            if (item.Settings != null && item.Settings.Count > 0)
            {
                GridView2.DataSource = item.Settings;
            }
            else
            {
                GridView2.DataSource = null;
            }
        }


        private void GridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            // Right-clicking a data cell keeps an existing multi-cell selection when the clicked
            // cell is part of it. Otherwise the selection is replaced by that cell, so the menu
            // acts on what is shown as selected.
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                DataGridViewRow row = grid.Rows[e.RowIndex];
                List<int> validColumns = new List<int>()
                {
                    row.Cells[GridView_CheckNumber.Name].ColumnIndex,
                    row.Cells[GridView_PassNumber.Name].ColumnIndex,
                    row.Cells[GridView_PassRate.Name].ColumnIndex
                };

                DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (!grid.SelectedCells.Contains(cell))
                {
                    foreach (DataGridViewCell selectedCell in grid.SelectedCells)
                    {
                        selectedCell.Selected = false;
                    }
                    cell.Selected = true;
                }

                // The menu opens at the screen cursor position, and its item runs ClearSelect on
                // the current selection.
                contextMenuStrip1.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }
        private void GridView2_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                DataGridViewRow row = grid.Rows[e.RowIndex];
                // Only the link position column opens contextMenuStrip2, whose item runs
                // DeleteSetting. Right-clicks elsewhere in GridView2 do nothing.
                if (e.ColumnIndex == row.Cells[GridView2_LinkPosition.Name].ColumnIndex)
                {
                    DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    if (!grid.SelectedCells.Contains(cell))
                    {
                        foreach (DataGridViewCell selectedCell in grid.SelectedCells)
                        {
                            selectedCell.Selected = false;
                        }
                        cell.Selected = true;
                    }

                    contextMenuStrip2.Show(Control.MousePosition.X, Control.MousePosition.Y);
                }
            }
        }

        private void Menu_Clear_Click(object sender, EventArgs e)
        {
            ClearSelect();
        }

        private void Menu_Setting_Clear_Click(object sender, EventArgs e)
        {
            DeleteSetting();
        }

        #endregion

        #region 控制按钮事件

        private void SetCheckNumberCellLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The GridView1 selection only gates the action. Positions come from the control's
            // cell selection, not from the selected rows.
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }

            if (!CollectionUtils.HasLength(_randomItems))
            {
                throw new BizException("请先添加示例数区域");
            }
            List<CellPosition> positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            // A first selected position at row 1, column 1 is treated as having no real selection
            // and is rejected.
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }

            // With AutoSetCheckBox checked, the column and sheet of the first selected cell are
            // paired with each area's start row, then mapped through GetMergeRangePostion. For
            // example, picking a cell in column 8 with areas starting at rows 3 and 12 assigns
            // (column 8, row 3) and (column 8, row 12), each adjusted for merges.
            if (AutoSetCheckBox.Checked)
            {
                int col = positions[0].Col;
                int sheet = positions[0].Sheet;
                foreach (var item in _randomItems)
                {
                    CellPosition position = CellUtils.GetMergeRangePostion(_cell, new CellPosition()
                    {
                        Sheet = sheet,
                        Col = col,
                        Row = item.RandomArea.StartRow
                    });

                    ClearPostionIfExists(position);
                    item.CheckNumberCellPosition = position;
                }
            }
            else
            {
                // Otherwise each selected cell goes to the areas whose start row equals its row.
                // Because ClearPostionIfExists runs before each assignment, when two areas share a
                // start row the later one in the sorted list keeps the cell.
                foreach (CellPosition position in positions)
                {
                    foreach (var item in _randomItems)
                    {
                        if (item.RandomArea.StartRow == position.Row)
                        {
                            ClearPostionIfExists(position);
                            item.CheckNumberCellPosition = position;
                        }
                    }
                }
            }

            // Refresh reformats the cells. The bound objects changed but the list did not, so no
            // rebinding is needed.
            GridView1.Refresh();
        }

        private void SetPassNumberCellLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (GridView1.SelectedCells.Count == 0)
            {
                return;
            }

            if (!CollectionUtils.HasLength(_randomItems))
            {
                throw new BizException("请先添加示例数区域");
            }

            List<CellPosition> positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }

            // Same assignment rules as for the check number, here writing the pass number slot.
            if (AutoSetCheckBox.Checked)
            {
                int col = positions[0].Col;
                int sheet = positions[0].Sheet;
                foreach (var item in _randomItems)
                {
                    CellPosition position = CellUtils.GetMergeRangePostion(_cell, new CellPosition()
                    {
                        Sheet = sheet,
                        Col = col,
                        Row = item.RandomArea.StartRow
                    });

                    ClearPostionIfExists(position);
                    item.PassNumberCellPosition = position;
                }
            }
            else
            {
                foreach (CellPosition position in positions)
                {
                    foreach (var item in _randomItems)
                    {
                        if (item.RandomArea.StartRow == position.Row)
                        {
                            ClearPostionIfExists(position);
                            item.PassNumberCellPosition = position;
                        }
                    }
                }
            }

            GridView1.Refresh();
        }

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

            List<CellPosition> positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }

            // Same assignment rules as for the check number, here writing the pass rate slot.
            if (AutoSetCheckBox.Checked)
            {
                int col = positions[0].Col;
                int sheet = positions[0].Sheet;
                foreach (var item in _randomItems)
                {
                    CellPosition position = CellUtils.GetMergeRangePostion(_cell, new CellPosition()
                    {
                        Sheet = sheet,
                        Col = col,
                        Row = item.RandomArea.StartRow
                    });

                    ClearPostionIfExists(position);
                    item.PassRateCellPosition = position;
                }
            }
            else
            {
                foreach (CellPosition position in positions)
                {
                    foreach (var item in _randomItems)
                    {
                        if (item.RandomArea.StartRow == position.Row)
                        {
                            ClearPostionIfExists(position);
                            item.PassRateCellPosition = position;
                        }
                    }
                }
            }

            GridView1.Refresh();
        }

        private void AddSettingLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CellArea selectArea = CellUtils.GetSelectedArea(_cell);
            List<CellPosition> positions = CellUtils.GetCellPositions(_cell, selectArea);
            // Row 1, column 1 as the first selected position is rejected here as well.
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }

            // Every selected cell must not already be the link position of any setting in any
            // area, so one cell carries at most one setting from this form. The first clash aborts
            // before anything is added.
            foreach (var pos in positions)
            {
                if (CollectionUtils.HasLength(_randomItems))
                {
                    foreach (var item in _randomItems)
                    {
                        if (item.Settings != null)
                        {
                            foreach (var setting in item.Settings)
                            {
                                if (pos.EqualPosition(setting.LinkPosition))
                                {
                                    throw new BizException("你选中的表格位置已被占用");
                                }
                            }
                        }
                    }
                }
            }

            // New settings go to GridView1's current area; with no current row there is nothing to
            // add them to.
            if (GridView1.CurrentRow == null)
            {
                throw new BizException("请先添加示例数区域");
            }
            RandomAreaItem randomArea = (RandomAreaItem)GridView1.CurrentRow.DataBoundItem;
            if (randomArea.Settings == null)
            {
                randomArea.Settings = new List<RandomSetting>();
            }

            List<RandomSetting> newSettings = new List<RandomSetting>();
            foreach (CellPosition position in positions)
            {
                // Defaults are bounds 0 and 0, multiple 1.5, both limit flags false, no name and
                // no SourceModel, so saving falls back to a pass rate of 80.
                RandomSetting newSetting = new RandomSetting()
                {
                    AllowMaxValue = 0,
                    AllowMinValue = 0,
                    OverweightMultiples = 1.5,
                    LinkPosition = position
                };
                randomArea.Settings.Add(newSetting);
                newSettings.Add(newSetting);
            }
            // Uses the same sheet, row, column order as GridView1_CellEnter, so new cells slot in
            // among existing rows by position.
            randomArea.Settings.Sort((x, y) =>
            {
                if (x.LinkPosition.Sheet == y.LinkPosition.Sheet)
                {
                    if (x.LinkPosition.Row == y.LinkPosition.Row)
                    {
                        return x.LinkPosition.Col - y.LinkPosition.Col;
                    }
                    return x.LinkPosition.Row - y.LinkPosition.Row;
                }
                else
                {
                    return x.LinkPosition.Sheet - y.LinkPosition.Sheet;
                }
            });
            // Rebinding makes the added rows appear, since a List does not announce additions.
            GridView2.DataSource = null;
            if (randomArea.Settings.Count > 0)
            {
                GridView2.DataSource = randomArea.Settings;
            }

            // The new rows are selected and scrolled into view. After the loop, the scroll rests
            // on the last new row in sorted order.
            foreach (DataGridViewCell cell in GridView2.SelectedCells)
            {
                cell.Selected = false;
            }
            foreach (DataGridViewRow row in GridView2.Rows)
            {
                RandomSetting settiing = (RandomSetting)row.DataBoundItem;
                foreach (var n in newSettings)
                {
                    if (settiing == n)
                    {
                        row.Selected = true;
                        GridView2.FirstDisplayedScrollingRowIndex = row.Index;
                    }
                }
            }
        }

        private void DeleteSettingLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DeleteSetting();
        }

        private void GetJianProjectNameLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A setting must have been clicked in GridView2 first; otherwise nothing happens.
            if (_currentRandomSetting != null)
            {
                CellArea selectArea = CellUtils.GetSelectedArea(_cell);
                List<CellPosition> postions = new List<CellPosition>();
                if (selectArea != null)
                {
                    // Walks only the first row of the selection, one column at a time. Merged
                    // cells map to the same merge range position, which is added once. For
                    // example, columns 2 to 4 of a row where columns 2 and 3 are merged yield two
                    // positions.
                    for (int col = selectArea.StartCol; col <= selectArea.EndCol; col++)
                    {
                        CellPosition position = CellUtils.GetMergeRangePostion(_cell, new CellPosition()
                        {
                            Col = col,
                            Row = selectArea.StartRow,
                            Sheet = selectArea.Sheet
                        });
                        if (!postions.Exists(m=>m.Sheet == position.Sheet && m.Row == position.Row && m.Col == position.Col))
                        {
                            postions.Add(position);
                        }
                    }

                    StringBuilder name = new StringBuilder();
                    foreach (CellPosition position in postions)
                    {
                        // Each cell's text loses carriage returns and line feeds and is trimmed,
                        // and the pieces are joined with no separator.
                        name.Append(CellUtils.GetCellString(_cell, position).Replace("\r", "").Replace("\n", "").Trim());
                    }
                    // The text is appended to the existing name rather than replacing it; a null
                    // Name simply yields the new text.
                    _currentRandomSetting.Name = _currentRandomSetting.Name + name.ToString();

                    GridView2.Refresh();
                }
            }
        }

        private void RemoveRandomLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClearSelect();
        }

        private void AddRandomButton_Click(object sender, EventArgs e)
        {
            // The whole selected area becomes a new area. It is rejected if CheckAreaOverlap
            // reports an overlap with any existing area.
            CellArea selectArea = CellUtils.GetSelectedArea(_cell);
            List<CellPosition> positions = CellUtils.GetCellPositions(_cell, selectArea);
            if (CollectionUtils.HasLength(_randomItems))
            {
                foreach (var item in _randomItems)
                {
                    if (CellUtils.CheckAreaOverlap(item.RandomArea, selectArea))
                    {
                        throw new BizException("您选择的区域已设置过示例数了");
                    }
                }
            }
            // Settings starts null. AddSettingLinkLabel_LinkClicked creates the list on the first
            // add, and SaveButton_Click refuses to save while an area has no settings.
            RandomAreaItem newItem = new RandomAreaItem()
            {
                RandomArea = selectArea,
                Settings = null
            };

            // _randomItems must already exist, which BindPingDing ensures when a control is set.
            _randomItems.Add(newItem);
            _randomItems.Sort((x, y) =>
            {
                if (x.RandomArea.Sheet == y.RandomArea.Sheet)
                {
                    if (x.RandomArea.StartRow == y.RandomArea.StartRow)
                    {
                        return x.RandomArea.StartCol - y.RandomArea.StartCol;
                    }
                    return x.RandomArea.StartRow - y.RandomArea.StartRow;
                }
                else
                {
                    return x.RandomArea.Sheet - y.RandomArea.Sheet;
                }
            });
            // Rebinding makes the new row appear in sorted position.
            GridView1.DataSource = null;
            if (_randomItems.Count > 0)
            {
                GridView1.DataSource = _randomItems;
            }

            foreach (DataGridViewCell cell in GridView1.SelectedCells)
            {
                cell.Selected = false;
            }
            foreach (DataGridViewRow row in GridView1.Rows)
            {
                RandomAreaItem r = (RandomAreaItem)row.DataBoundItem;
                if (r == newItem)
                {
                    row.Selected = true;
                    // Setting CurrentCell raises CellEnter, which rebinds GridView2 for the new
                    // area and leaves it empty.
                    GridView1.CurrentCell = row.Cells[0];
                    if (newItem.Settings != null && newItem.Settings.Count > 0)
                    {
                        GridView2.DataSource = newItem.Settings;
                    }
                    GridView1.FirstDisplayedScrollingRowIndex = row.Index;
                }
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Validation runs first, so a single area without settings stops the whole save before
            // the control is touched.
            if (_randomItems != null)
            {
                foreach (RandomAreaItem item in _randomItems)
                {
                    if (!CollectionUtils.HasLength(item.Settings))
                    {
                        string randomArea = $"{CellUtils.GetExcelColumnName(item.RandomArea.StartCol)}{item.RandomArea.StartRow}-{CellUtils.GetExcelColumnName(item.RandomArea.EndCol)}{item.RandomArea.EndRow}";
                        throw new BizException($"示例数区域{randomArea}未添加任何评定，请先添加评定");
                    }
                }
            }

            // Phase one removes every MultiplePingDingModel formula on the current sheet,
            // including those of areas still in the list; phase two writes the list back in full.
            // Removing first makes deleted areas and settings disappear from the sheet.
            int sheet = _cell.GetCurSheet();
            List<LinkModel> linkModels = LinkUtils.GetCellLinkModels(_cell);
            foreach (var model in linkModels)
            {
                if (model == null || !CollectionUtils.HasLength(model.Formula))
                {
                    continue;
                }

                if (model.Sheet != sheet)
                {
                    continue;
                }

                // Matching formula strings are collected and removed after the loop, because
                // model.Formula cannot change while it is being enumerated.
                List<string> removeValues = new List<string>();
                foreach (var f in model.Formula)
                {
                    FormulaModelBase formulaModel = Analyzer.AnalyzeModel(f);
                    if (formulaModel != null && formulaModel is MultiplePingDingModel)
                    {
                        removeValues.Add(f);
                        MultiplePingDingModel pingDing = (MultiplePingDingModel)formulaModel;
                        CellArea randomArea = new CellArea()
                        {
                            StartCol = pingDing.StartCol,
                            StartRow = pingDing.StartRow,
                            EndCol = pingDing.EndCol,
                            EndRow = pingDing.EndRow,
                            Sheet = pingDing.Sheet
                        };
                        // The three result-cell variables of each removed formula's area are
                        // deleted too, so variables of areas or slots cleared in this form do not
                        // remain.
                        _cell.DeleteVar(_cell.GetIndex(SinglePingDingModel.GetPassRateVarName(randomArea)));
                        _cell.DeleteVar(_cell.GetIndex(SinglePingDingModel.GetPassNumberVarName(randomArea)));
                        _cell.DeleteVar(_cell.GetIndex(SinglePingDingModel.GetCheckNumberVarName(randomArea)));
                    }
                }
                if (removeValues.Count > 0)
                {
                    foreach (string removeValue in removeValues)
                    {
                        model.Formula.Remove(removeValue);
                    }
                    // A link model that still has other formulas is written back, and one left
                    // empty is deleted. Either way the cell's background is reset, and phase two
                    // recolours the cells that still hold settings.
                    if (model.Formula.Count > 0)
                    {
                        LinkUtils.SetLinkModel(_cell, model.GetPosition(), model);
                    }
                    else
                    {
                        LinkUtils.DeleteCellLinkModel(_cell, model.GetPosition());
                    }
                    CellUtils.SetBackgroundColor(_cell, model.GetPosition(), CellColors.DefaultBackgroundColor);
                }
            }

            if (_randomItems != null)
            {
                foreach (RandomAreaItem randomItem in _randomItems)
                {
                    // Each setting becomes one formula over its area. Min and max are reordered,
                    // so entering minimum 10 and maximum 5 saves minimum 5 and maximum 10.
                    // PassRatePercent comes from the parsed formula, or is 80 for settings added
                    // here.
                    foreach (RandomSetting setting in randomItem.Settings)
                    {
                        MultiplePingDingModel multipleRandomModel = new MultiplePingDingModel()
                        {
                            AllowMaxValue = Math.Max(setting.AllowMaxValue, setting.AllowMinValue),
                            AllowMinValue = Math.Min(setting.AllowMaxValue, setting.AllowMinValue),
                            LimitedMaxValue = setting.LimitedMaxValue,
                            LimitedMinValue = setting.LimitedMinValue,
                            OverweightMultiples = setting.OverweightMultiples,
                            PassRatePercent = setting.SourceModel?.PassRatePercent ?? 80,
                            Sheet = randomItem.RandomArea.Sheet,
                            StartCol = randomItem.RandomArea.StartCol,
                            StartRow = randomItem.RandomArea.StartRow,
                            EndCol = randomItem.RandomArea.EndCol,
                            EndRow = randomItem.RandomArea.EndRow
                        };
                        string formula = ((FormulaModelBase)multipleRandomModel).SerializeFormula();
                        // An existing link model at the position is reused so that its other
                        // formulas stay; otherwise a new one is built from the position's column,
                        // row and sheet.
                        LinkModel oldLinkModel = LinkUtils.GetCellLinkModel(_cell, setting.LinkPosition) ?? new LinkModel(setting.LinkPosition.Col, setting.LinkPosition.Row, setting.LinkPosition.Sheet, null, null);
                        if (oldLinkModel.Formula == null)
                        {
                            oldLinkModel.Formula = new List<string>();
                        }
                        // The formula text is added only if it is not already present. Name is
                        // overwritten with the setting's name.
                        if (!oldLinkModel.Formula.Contains(formula))
                        {
                            oldLinkModel.Formula.Add(formula);
                        }
                        oldLinkModel.Name = setting.Name;
                        LinkUtils.SetLinkModel(_cell, setting.LinkPosition, oldLinkModel);
                        CellUtils.SetBackgroundColor(_cell, setting.LinkPosition, CellColors.MultiplePingdingCellBackgroundColor);
                    }
                    // Variables are defined only for positions that are set; slots cleared in the
                    // form stay deleted from phase one.
                    if (randomItem.CheckNumberCellPosition != null)
                    {
                        CellUtils.DefineCellVar(_cell, SinglePingDingModel.GetCheckNumberVarName(randomItem.RandomArea), randomItem.CheckNumberCellPosition);
                    }
                    if (randomItem.PassNumberCellPosition != null)
                    {
                        CellUtils.DefineCellVar(_cell, SinglePingDingModel.GetPassNumberVarName(randomItem.RandomArea), randomItem.PassNumberCellPosition);
                    }
                    if (randomItem.PassRateCellPosition != null)
                    {
                        CellUtils.DefineCellVar(_cell, SinglePingDingModel.GetPassRateVarName(randomItem.RandomArea), randomItem.PassRateCellPosition);
                    }
                }
            }

            // The average pass rate variable is defined at the chosen cell. If the field was
            // cleared, it is deleted at wherever it currently points.
            if (_averatePassRatePosition != null)
            {
                CellUtils.DefineCellVar(_cell, "平均合格率[]", _averatePassRatePosition);
            }
            else
            {
                CellPosition position = CellUtils.GetCellPositionByCellVar(_cell, "平均合格率[]");
                if (position != null)
                {
                    CellUtils.DeleteCellVar(_cell, position);
                }
            }

            MessageBoxDialog.Show("保存成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        private void Cell_SheetChanged(object sender, _DCell2000Events_SheetChangedEvent e)
        {
            // The lists are rebuilt only on a real sheet switch, because everything is filtered by
            // the current sheet; unsaved edits are discarded.
            if (e.oldsheet == e.newsheet)
            {
                return;
            }

            BindPingDing();
        }

        private void GridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                ClearSelect();
            }
        }

        private void SelectAllLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Selects every cell, including the area column, so a following Delete or menu clear
            // removes all areas. Focus is taken so the Delete key reaches GridView1_KeyDown.
            GridView1.SelectAll();
            GridView1.Focus();
        }

        private void GridView2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSetting();
            }
        }

        private void GetAveragePassRatePositionLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The first selected cell becomes the target. An empty selection, or one starting at
            // row 1, column 1, is rejected.
            List<CellPosition> positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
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
        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form and is still passed on to the base key handling.
            if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public void SetCell(AxCell cell)
        {
            // The swap runs through Invoke, which executes on the thread that owns the form's
            // handle, so the handle must already exist.
            this.Invoke(() =>
            {
                // The handler is removed from the old control before replacing it, so the form
                // reacts to sheet changes of only one control.
                if (_cell != null)
                {
                    _cell.SheetChanged -= Cell_SheetChanged;
                }
                _cell = cell;
                if (_cell != null)
                {
                    // With a control, the panels show and the lists are bound before subscribing.
                    // With null, both panels are hidden so no handler can be used.
                    this.TopPanel.Visible = true;
                    this.CenterPanel.Visible = true;
                    BindPingDing();
                    _cell.SheetChanged += Cell_SheetChanged;
                }
                else
                {
                    this.TopPanel.Visible = false;
                    this.CenterPanel.Visible = false;
                }
            });
        }
    }
}
