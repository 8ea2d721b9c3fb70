/*
 * Edits one worksheet's inspection-lot layout inside a cell control, then writes it back as a
 * JianTF object. BindJianModel turns the stored JianTF into a JianViewModel for the current sheet:
 * the shared column numbers, the capacity cell, the parts list and one JianViewProjectModel per
 * project row. The two grids, the link labels and the edit dialogs all change that in-memory model
 * through _jianModel and _currentPartName. Nothing reaches the cell until SaveButton_Click
 * validates the model and rebuilds the projects for this sheet. SetCell must run before any
 * handler that reads _cell or _jianModel, and each sheet change rebinds from the stored data.
 */
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using BraroRia;
using BraroRia.Jians.JianTF;
using BraroRia.Links;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    public partial class JianTFSettingForm : Form
    {
        #region 域
        /// <summary>
        /// Stored by the constructor; nothing in this class reads it.
        /// </summary>
        private SyroRex.Bus.ICommandSender _commandSender;
        /// <summary>
        /// Used only in SetCell, to log a failed bind before the exception is rethrown.
        /// </summary>
        private SyroRex.Logging.ILogFactory _logFactory;
        /// <summary>
        /// The cell control being edited. It is assigned and unassigned only in SetCell, which also
        /// moves the SheetChanged subscription to the new control.
        /// </summary>
        private AxCELL50LibU.AxCell _cell;
        /// <summary>
        /// Working copy for the current sheet, rebuilt by BindJianModel. Grid rows are bound to the
        /// objects inside it, so grid edits change it directly, and SaveButton_Click reads it back.
        /// </summary>
        private JianViewModel _jianModel;
        /// <summary>
        /// When false, Load hides the automatic column detection link and the batch-set link.
        /// </summary>
        private bool _isEditor;

        /// <summary>
        /// Name of the part row last entered in PartSettingGridView. It is an empty string for the
        /// default row 0 and null right after BindJianModel, until a row is entered. The relation
        /// checkbox column is read and toggled against this name.
        /// </summary>
        private string _currentPartName;

        #endregion

        #region 方法

        /// <summary>
        /// Returns a part name no existing part uses, appending "1" and checking again while there
        /// is a match. If "新建部位" and "新建部位1" already exist, the calls go "新建部位" → "新建部位1" →
        /// "新建部位11", which is returned. The comparison is exact and case-sensitive.
        /// </summary>
        private string CheckNewPartName(string newPartName)
        {
            foreach (var part in _jianModel.Parts)
            {
                if (part.Name == newPartName)
                {
                    return CheckNewPartName(newPartName + "1");
                }
            }
            return newPartName;
        }

        /// <summary>
        /// Adds the current part to the RelationParts of each project that owns a selected cell.
        /// The Contains check keeps the name from being added twice when several cells of one row
        /// are selected. The refresh makes CellFormatting re-read the relation column.
        /// </summary>
        private void BatchRelation()
        {
            if (ProjectGridView.SelectedCells.Count <= 0)
            {
                MessageBoxDialog.Show("请选择需批量关联的单元格！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            else
            {
                // A selection can span any columns here; only the owning rows matter.
                foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                {
                    var project = (JianViewProjectModel)cell.OwningRow.DataBoundItem;
                    if (!project.RelationParts.Contains(_currentPartName))
                    {
                        project.RelationParts.Add(_currentPartName);
                    }
                }
                ProjectGridView.Refresh();
            }
        }
        /// <summary>
        /// Opens the batch editor that matches the single selected column: random setting, result
        /// format or sampling plan. Selecting any other single column only refreshes the grid.
        /// </summary>
        private void BatchSet()
        {
            if (ProjectGridView.SelectedCells.Count <= 0)
            {
                MessageBoxDialog.Show("请选择需批量设置的单元格！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            else
            {
                // Pairwise check that every selected cell shares one column. Any mixed selection
                // shows the message and stops before a dialog opens.
                foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                {
                    foreach (DataGridViewCell cellTemp in ProjectGridView.SelectedCells)
                    {
                        if (cell.ColumnIndex != cellTemp.ColumnIndex)
                        {
                            MessageBoxDialog.Show("选择单列数据才可进行批量设置！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                            return;
                        }
                    }
                }
                // The first selected cell's column decides which editor runs. Because of the check
                // above, it stands for all of them.
                var index = ProjectGridView.SelectedCells[0].ColumnIndex;
                if (ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex == index)
                {
                    this.EditSelectedRandom();
                }
                else if (ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_ResultFormat.Name].ColumnIndex == index)
                {
                    this.EditSelectedResultFormat();
                }
                else if (ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_IsFull.Name].ColumnIndex == index)
                {
                    this.EditSelectedIsFull();
                }
                ProjectGridView.Refresh();
            }
        }

        /// <summary>
        /// Returns the JianTF stored in the cell, or null when JianTFUtils.IsJian reports that the
        /// cell holds none.
        /// </summary>
        private JianTF GetJianModel(AxCELL50LibU.AxCell cell)
        {
            if (JianTFUtils.IsJian(cell))
            {
                var jian = JianTFUtils.GetJian(cell);
                return jian;
            }
            return null;
        }

        /// <summary>
        /// Builds the view model for one sheet from the stored JianTF. When nothing is stored, an
        /// empty JianTF with empty parts and projects is used. Either way the empty-name default
        /// part is ensured, so the parts grid always has a row 0.
        /// </summary>
        private JianViewModel GetJianViewModel(AxCELL50LibU.AxCell cell, int sheet)
        {
            var jian = GetJianModel(cell);
            if (jian == null)
            {
                jian = new JianTF();
                jian.PartAndUnits = new Dictionary<string, string>();
                jian.Projects = new List<Project>();
            }
            if (jian.PartAndUnits == null)
            {
                jian.PartAndUnits = new Dictionary<string, string>();
            }
            // Row 0 of the parts grid stands for the default part, and SaveButton_Click writes row
            // 0 back under the empty key. Adding the key here keeps a JianTF saved without it
            // still showing that row.
            if (!jian.PartAndUnits.ContainsKey(string.Empty))
            {
                jian.PartAndUnits.Add(string.Empty, string.Empty);
            }
            var jianView = new JianViewModel()
            {
                CapacityPosition = jian.CapacityPosition,
                Sheet = sheet,
                Parts = jian.PartAndUnits.Mapping(
                    m =>
                    new PartModel()
                    {
                        Name = m.Key,
                        Unit = m.Value
                    }
                ),
                Projects = new List<JianViewProjectModel>(),
            };
            // Only projects whose record cell lies on this sheet are shown. Projects on other
            // sheets stay in the stored JianTF untouched until the next save.
            var projects = jian.Projects?.FindAll(m => m.RecordPosition.Sheet == sheet);
            if (projects?.Count > 0)
            {
                // SaveButton_Click gives every project on a sheet the same columns, so the first
                // project's positions supply all column settings. Optional positions that are null
                // leave their column unset.
                var project = projects.FirstOrDefault();
                jianView.RecordColumn = project.RecordPosition.Col;
                jianView.CheckAmountColumn = project.CheckAmountPosition.Col;
                jianView.ResultColumn = project.ResultPosition.Col;
                if (project.AmountPosition != null)
                {
                    jianView.AmountColumn = project.AmountPosition.Col;
                }
                if (project.AmountTotalPosition != null)
                {
                    jianView.AmountTotalColumn = project.AmountTotalPosition.Col;
                }
                if (project.CheckAmountTotalPosition != null)
                {
                    jianView.CheckAmountTotalColumn = project.CheckAmountTotalPosition.Col;
                }
                if (project.UnqualifiedAmountPosition != null)
                {
                    jianView.UnqualifiedAmountColumn = project.UnqualifiedAmountPosition.Col;
                }
                if (project.MinCheckAmountPosition != null)
                {
                    jianView.MinCheckAmountColumn = project.MinCheckAmountPosition.Col;
                }

                // Each stored project becomes a row model keyed by the row of its record cell. A
                // null RelationParts becomes an empty list, so the relation toggles can call
                // Contains, Add and Remove on it without a null check.
                foreach (var item in projects)
                {
                    jianView.Projects.Add(new JianViewProjectModel()
                    {
                        Name = item.Name,
                        Number = item.Number,
                        IsPrimary = item.IsPrimary,
                        IsFull = item.IsCheckAll,
                        IsReserve = item.IsReserve,
                        RelationParts = item.RelationParts ?? new List<string>(),
                        ResultFormat = item.ResultFormat,
                        RandomSetting = item.RandomSetting,
                        Row = item.RecordPosition.Row,
                    }
                    );
                }
            }
            return jianView;
        }

        /// <summary>
        /// Reloads everything from the cell for its current sheet and fills the text boxes. The
        /// capacity cell is shown as column letter plus row, and each column as its number or
        /// blank. Unsaved edits in _jianModel are replaced. _currentPartName is cleared before the
        /// grids are reloaded, so the relation column has no part selected until a part row is
        /// entered.
        /// </summary>
        private void BindJianModel()
        {
            var sheet = _cell.GetCurSheet();
            _jianModel = this.GetJianViewModel(_cell, sheet);
            if (_jianModel.CapacityPosition != null)
            {
                // Renders the capacity cell as column letters plus row number, e.g. column 3, row
                // 5 shows as C5 if GetExcelColumnName maps 3 to "C".
                CapacityPositionTextBox.Text = $"{CellUtils.GetExcelColumnName(_jianModel.CapacityPosition.Col)}{_jianModel.CapacityPosition.Row}";
            }
            else
            {
                CapacityPositionTextBox.Text = string.Empty;
            }
            RecordColumnTextBox.Text = _jianModel.RecordColumn.HasValue ? _jianModel.RecordColumn.Value.ToString() : string.Empty;
            AmountColumnTextBox.Text = _jianModel.AmountColumn.HasValue ? _jianModel.AmountColumn.Value.ToString() : string.Empty;
            CheckAmountColumnTextBox.Text = _jianModel.CheckAmountColumn.HasValue ? _jianModel.CheckAmountColumn.Value.ToString() : string.Empty;
            AmountTotalColumnTextBox.Text = _jianModel.AmountTotalColumn.HasValue ? _jianModel.AmountTotalColumn.Value.ToString() : string.Empty;
            CheckAmountTotalColumnTextBox.Text = _jianModel.CheckAmountTotalColumn.HasValue ? _jianModel.CheckAmountTotalColumn.Value.ToString() : string.Empty;
            UnqualifiedAmountColumnTextBox.Text = _jianModel.UnqualifiedAmountColumn.HasValue ? _jianModel.UnqualifiedAmountColumn.Value.ToString() : string.Empty;
            ResultColumnTextBox.Text = _jianModel.ResultColumn.HasValue ? _jianModel.ResultColumn.Value.ToString() : string.Empty;
            MinCheckAmountColumnTextBox.Text = _jianModel.MinCheckAmountColumn.HasValue ? _jianModel.MinCheckAmountColumn.Value.ToString() : string.Empty;
            _currentPartName = null;
            ReLoadParts();
            ReLoadProjects();
        }

        /// <summary>
        /// Clearing DataSource first makes the grid rebind the same Parts list, so added or removed
        /// parts show up.
        /// </summary>
        private void ReLoadParts()
        {
            PartSettingGridView.DataSource = null;
            PartSettingGridView.DataSource = _jianModel.Parts;
            PartSettingGridView.Refresh();
        }

        /// <summary>
        /// Rebinds the project grid sorted with primary projects first, each group ordered by row.
        /// For example, common row 5, primary row 9 and primary row 3 end up as primary 3, primary
        /// 9, common 5. The first visible row is restored when the new row count still reaches it.
        /// </summary>
        private void ReLoadProjects()
        {
            // Read before DataSource is cleared, because unbinding empties the rows. A value of -1
            // means no row was displayed.
            var firstDisplayedScrollingRowIndex = ProjectGridView.FirstDisplayedScrollingRowIndex;
            ProjectGridView.DataSource = null;
            // The grid is bound to a fresh list holding the same row objects. Cell edits still
            // reach _jianModel.Projects, but adding or removing projects there needs another
            // ReLoadProjects to show.
            List<JianViewProjectModel> list = new List<JianViewProjectModel>();
            if (_jianModel.Projects?.Count > 0)
            {
                // Sorts _jianModel.Projects in place, so the model keeps this order after the
                // reload.
                _jianModel.Projects.Sort((x, y) =>
                {
                    if (x.IsPrimary == y.IsPrimary)
                    {
                        return x.Row - y.Row;
                    }
                    else
                    {
                        if (x.IsPrimary)
                        {
                            return -1;
                        }
                        return 1;
                    }

                }
                );
                foreach (var item in _jianModel.Projects)
                {
                    list.Add(item);
                }
                ProjectGridView.DataSource = list;
            }
            ProjectGridView.Refresh();
            if (firstDisplayedScrollingRowIndex != -1)
            {
                // Restoring an index beyond the last row would be out of range, for example after
                // deleting projects, so the scroll position is kept only when it still fits.
                if (ProjectGridView.Rows.Count - 1 >= firstDisplayedScrollingRowIndex)
                {
                    ProjectGridView.FirstDisplayedScrollingRowIndex = firstDisplayedScrollingRowIndex;
                }
            }

        }

        /// <summary>
        /// Edits the sampling plan (IsFull and IsReserve) for every selected cell in the IsFull
        /// column. Cells in other columns are deselected first. The dialog starts from the first
        /// remaining cell's project, and on OK both values are copied to each selected row's
        /// project.
        /// </summary>
        private void EditSelectedIsFull()
        {
            if (ProjectGridView.SelectedCells.Count == 0)
            {
                return;
            }
            // The column index of the IsFull column, taken from any row, since every row shares
            // the column layout.
            var index = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_IsFull.Name].ColumnIndex;
            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                if (index != cell.ColumnIndex)
                {
                    cell.Selected = false;
                }
            }
            // Nothing is left to edit when the selection held no cell in the IsFull column.
            var firstCell = ProjectGridView.SelectedCells.GetFirstOrDefault();
            if (firstCell == null)
            {
                return;
            }
            var projectModel = (JianViewProjectModel)firstCell.OwningRow.DataBoundItem;
            using (var dialogForm = new JianTFPageCheckNumberEditDialog(projectModel.IsFull, projectModel.IsReserve))
            {
                dialogForm.StartPosition = FormStartPosition.CenterParent;
                if (dialogForm.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                    {
                        var projectModelTemp = (JianViewProjectModel)cell.OwningRow.DataBoundItem;
                        projectModelTemp.IsFull = dialogForm.IsCheckFull;
                        projectModelTemp.IsReserve = dialogForm.IsReserve;
                    }
                    ProjectGridView.Refresh();
                }
            }

        }

        /// <summary>
        /// Same flow as EditSelectedIsFull, for the ResultFormat column. The current format is
        /// copied into the dialog's own ResultFormatModel, or null when the project uses the
        /// default. On OK each selected project gets its own new ResultFormat, so no two rows share
        /// one object.
        /// </summary>
        private void EditSelectedResultFormat()
        {
            if (ProjectGridView.SelectedCells.Count == 0)
            {
                return;
            }
            var index = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_ResultFormat.Name].ColumnIndex;
            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                if (index != cell.ColumnIndex)
                {
                    cell.Selected = false;
                }
            }
            var firstCell = ProjectGridView.SelectedCells.GetFirstOrDefault();
            if (firstCell == null)
            {
                return;
            }
            var projectModel = (JianViewProjectModel)firstCell.OwningRow.DataBoundItem;
            // A null passed to the dialog stands for the default format, which CellFormatting
            // shows as "默认".
            JianTFResultFormatEditDialog.ResultFormatModel resultFormat;
            if (projectModel.ResultFormat != null)
            {
                resultFormat = new JianTFResultFormatEditDialog.ResultFormatModel()
                {
                    QualifiedContent = projectModel.ResultFormat.QualifiedContent,
                    UnqualifiedContent = projectModel.ResultFormat.UnqualifiedContent,
                };
            }
            else
            {
                resultFormat = null;
            }
            using (var dialogForm = new JianTFResultFormatEditDialog(resultFormat))
            {
                dialogForm.StartPosition = FormStartPosition.CenterParent;
                if (dialogForm.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                    {
                        var projectModelTemp = (JianViewProjectModel)cell.OwningRow.DataBoundItem;
                        // A null result from the dialog resets the selected projects to the
                        // default format.
                        if (dialogForm.ResultFormat != null)
                        {
                            projectModelTemp.ResultFormat = new ResultFormat()
                            {
                                QualifiedContent = dialogForm.ResultFormat.QualifiedContent,
                                UnqualifiedContent = dialogForm.ResultFormat.UnqualifiedContent,
                            };
                        }
                        else
                        {
                            projectModelTemp.ResultFormat = null;
                        }

                    }
                    ProjectGridView.Refresh();
                }
            }
        }

        /// <summary>
        /// Same flow for the random setting column. The dialog opens with the first selected
        /// project's four values, or nulls when it has no setting. On OK every selected project
        /// gets a new RandomSetting holding the dialog's Start, End, Min and Max values.
        /// </summary>
        private void EditSelectedRandom()
        {
            if (ProjectGridView.SelectedCells.Count == 0)
            {
                return;
            }
            var index = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex;
            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                if (index != cell.ColumnIndex)
                {
                    cell.Selected = false;
                }
            }
            var firstCell = ProjectGridView.SelectedCells.GetFirstOrDefault();
            if (firstCell == null)
            {
                return;
            }
            var projectModel = (JianViewProjectModel)firstCell.OwningRow.DataBoundItem;
            using (var dialogForm = new JianPageRandomEditDialog(projectModel.RandomSetting?.StartValue, projectModel.RandomSetting?.EndValue, projectModel.RandomSetting?.MinValue, projectModel.RandomSetting?.MaxValue))
            {
                dialogForm.StartPosition = FormStartPosition.CenterParent;
                if (dialogForm.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                    {
                        var projectModelTemp = (JianViewProjectModel)cell.OwningRow.DataBoundItem;
                        projectModelTemp.RandomSetting = new RandomSetting()
                        {
                            StartValue = dialogForm.StartValue,
                            EndValue = dialogForm.EndValue,
                            MinValue = dialogForm.MinValue,
                            MaxValue = dialogForm.MaxValue,
                        };
                    }
                    ProjectGridView.Refresh();
                }
            }
        }

        /// <summary>
        /// Turns the current cell selection into one entry per distinct row start, mapped to the
        /// row's joined text. Rows are found by resolving each selected row's last column through
        /// GetMergeRangePostion and dropping duplicate positions, so a block merged over rows 4–6
        /// gives one key. Each key's text joins the distinct positions across the selected columns
        /// of that row, left to right, with newlines removed.
        /// </summary>
        private Dictionary<CellPosition, string> GetSelectPostionAndName(AxCELL50LibU.AxCell cell)
        {
            var selectArea = CellUtils.GetSelectedArea(cell);
            List<CellPosition> cellPositions = new List<CellPosition>();
            if (selectArea != null)
            {
                for (int row = selectArea.StartRow; row <= selectArea.EndRow; row++)
                {
                    // Only the rightmost selected column is used to find row keys. A merge
                    // covering several rows there collapses them into one project.
                    var col = selectArea.EndCol;
                    {
                        var cellPosition = CellUtils.GetMergeRangePostion(cell, new CellPosition()
                        {
                            Col = col,
                            Row = row,
                            Sheet = selectArea.Sheet
                        });
                        // The duplicate check compares sheet, row and column values, not
                        // references, because each call returns a new CellPosition.
                        if (!cellPositions.Exists(m => m.Sheet == cellPosition.Sheet && m.Row == cellPosition.Row && m.Col == cellPosition.Col))
                        {
                            cellPositions.Add(cellPosition);
                        }
                    }
                }
            }
            // With no selection, cellPositions is empty and an empty dictionary is returned.
            Dictionary<CellPosition, string> values = new Dictionary<CellPosition, string>();
            foreach (var item in cellPositions)
            {
                List<CellPosition> cellPositions1 = new List<CellPosition>();
                // Columns are walked from StartCol to EndCol at the key's row. A merged cell
                // spanning several of them adds its text once. For example, cells "a" and "b" side
                // by side give "ab".
                for (int col = selectArea.StartCol; col <= selectArea.EndCol; col++)
                {
                    var cellPosition = CellUtils.GetMergeRangePostion(cell, new CellPosition()
                    {
                        Col = col,
                        Row = item.Row,
                        Sheet = item.Sheet
                    });
                    if (!cellPositions1.Exists(m => m.Sheet == cellPosition.Sheet && m.Row == cellPosition.Row && m.Col == cellPosition.Col))
                    {
                        cellPositions1.Add(cellPosition);
                    }
                }
                string text = string.Empty;
                foreach (var item1 in cellPositions1)
                {
                    text = $"{text}{CellUtils.GetCellString(cell, item1)}";
                }
                text = text.Replace(Environment.NewLine, string.Empty);
                values.Add(item, text);
            }
            return values;
        }

        /// <summary>
        /// Colors the selection and creates or updates one project per row key from
        /// GetSelectPostionAndName, with isPrimary giving the type. A key whose row already has a
        /// project renames and retypes that project. Any other key adds a new project related to
        /// every current part. Number is set to an empty string in both cases.
        /// </summary>
        private void AddProject(bool isPrimary)
        {
            var selectArea = CellUtils.GetSelectedArea(_cell);
            CellUtils.SetBackgroundColor(_cell, selectArea, CellColors.JianProjectBackgroundColor);
            var values = this.GetSelectPostionAndName(this._cell);
            var number = string.Empty;
            foreach (var item in values)
            {
                var cellPosition = item.Key;
                var text = item.Value;
                // Projects are matched by row alone. Re-adding a row as the other type converts it
                // instead of adding a second project.
                var cellPositions = _jianModel.Projects.GetFirstOrDefault(m => m.Row == cellPosition.Row);
                if (cellPositions != null)
                {
                    cellPositions.Name = text;
                    cellPositions.IsPrimary = isPrimary;
                    cellPositions.Number = number;
                }
                else
                {
                    // New projects start related to every current part name, including the default
                    // part's empty name.
                    var relationParts = _jianModel.Parts.Mapping(m => m.Name);
                    _jianModel.Projects.Add(
                    new JianViewProjectModel()
                    {
                        Row = cellPosition.Row,
                        Name = text,
                        IsPrimary = isPrimary,
                        Number = number,
                        RelationParts = relationParts
                    });
                }
            }
            ReLoadProjects();
        }

        /// <summary>
        /// Stores the first position of the current selection as the capacity cell and shows it as
        /// a letter-and-row name. A selection that starts at row 1, column 1 is treated as no
        /// selection, the same as an empty one. Both cases throw BizException.
        /// </summary>
        private void GetCapacityPositionFromCell()
        {
            var selectedPositions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (selectedPositions.Count > 0 && selectedPositions[0].Row == 1 && selectedPositions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (selectedPositions.Count == 0)
            {
                throw new BizException("请先选中表格位置");
            }

            _jianModel.CapacityPosition = selectedPositions[0];
            CapacityPositionTextBox.Text = $"{CellUtils.GetExcelColumnName(_jianModel.CapacityPosition.Col)}{_jianModel.CapacityPosition.Row}";
        }

        /// <summary>
        /// Reads each project's number from the selected column: for every project, the text at
        /// that column and the project's row, after merge resolution, becomes its Number. Only the
        /// column of the first selected position is used. Nothing happens when there are no
        /// projects.
        /// </summary>
        private void GetNumberTextFromCell()
        {
            if (!_jianModel.Projects.HasLength())
            {
                return;
            }
            var selectedPositions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            // A first position at row 1, column 1 counts as nothing selected and throws, the same
            // as an empty selection.
            if (selectedPositions.Count > 0 && selectedPositions[0].Row == 1 && selectedPositions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (selectedPositions.Count == 0)
            {
                throw new BizException("请先选中表格位置");
            }
            var selectedPosition = selectedPositions[0];
            foreach (var item in _jianModel.Projects)
            {
                // Resolves each project's row in the chosen column through GetMergeRangePostion,
                // so rows covered by one merged number cell read the same text.
                var cellPosition = CellUtils.GetMergeRangePostion(_cell, new CellPosition()
                {
                    Sheet = selectedPosition.Sheet,
                    Row = item.Row,
                    Col = selectedPosition.Col,
                }
                );
                var text = CellUtils.GetCellString(_cell, cellPosition);
                item.Number = text;
            }
            ProjectGridView.Refresh();
        }

        /// <summary>
        /// Sets one number on every selected cell of the Number column. Cells in other columns are
        /// deselected, and the dialog opens with the first remaining cell's value. The title gains
        /// "批量" when more than one cell remains. Writing cell.Value goes through the column's
        /// "Number" data property into each row's project.
        /// </summary>
        private void EditSelectedNumber()
        {
            var firstCell = ProjectGridView.SelectedCells.GetFirstOrDefault();
            if (firstCell == null)
            {
                return;
            }
            var index = firstCell.OwningRow.Cells[ProjectGridView_Number.Name].ColumnIndex;

            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                if (index != cell.ColumnIndex)
                {
                    cell.Selected = false;
                }
            }
            // Read again after deselecting, because the first cell may have been in another column
            // and dropped out.
            var value = ProjectGridView.SelectedCells.GetFirstOrDefault()?.Value?.ToString();
            using (var dialogForm = new SyroRex.WinForm.Dialogs.EditTextDialog($"{(ProjectGridView.SelectedCells.Count > 1 ? "批量" : "")}修改编号", "编号", value))
            {
                dialogForm.StartPosition = FormStartPosition.CenterParent;
                if (dialogForm.ShowDialog(this) == DialogResult.OK)
                {
                    var text = dialogForm.Content;
                    foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                    {
                        cell.Value = text;
                    }
                }
            }
        }
        #endregion


        #region 事件处理器

        /// <summary>
        /// Fills the unit drop-down with one item per character of the string, in order, and hides
        /// the editor-only links for non-editors.
        /// </summary>
        private void JianTFSettingForm_Load(object sender, EventArgs e)
        {
            char[] chars = "㎡\uE02A樘个间件处部".ToCharArray();
            foreach (var item in chars)
            {
                PartSettingGridView_Unit.Items.Add(item.ToString());
            }
            if (!_isEditor)
            {
                GetCollinkLabel.Visible = false;
                BatchSetlinkLabel.Visible = false;
            }
        }

        private void JianTFSettingForm_Shown(object sender, EventArgs e)
        {
        }

        private void JianTFSettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// After confirmation, removes the inspection-lot data from the cell through
        /// JianTFUtils.ClearJian and closes the form without touching _jianModel.
        /// </summary>
        private void ClearButton_Click(object sender, EventArgs e)
        {
            if (MessageBoxDialog.Show(this, $"确定要清除检验批设置？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.OK)
            {
                JianTFUtils.ClearJian(_cell);
                this.Close();
            }
        }

        /// <summary>
        /// Validates the view model, then rewrites this sheet's projects inside the stored JianTF
        /// and saves it. Afterwards it clears cell variables at every project position and sets up
        /// the capacity cell. Each failed rule throws BizException with a message, and nothing is
        /// written. Projects on other sheets are kept as they were.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (_jianModel.CapacityPosition == null)
            {
                throw new BizException("请设置容量坐标");
            }
            if (!_jianModel.RecordColumn.HasValue)
            {
                throw new BizException("请设置记录列");
            }
            if (!_jianModel.CheckAmountColumn.HasValue)
            {
                throw new BizException("请设置抽样列");
            }
            if (!_jianModel.ResultColumn.HasValue)
            {
                throw new BizException("请设置结果列");
            }
            // The amount, amount-total, check-amount-total and unqualified columns form one group:
            // setting any of them requires all four. Without the group the minimum column is
            // required. For example, AmountColumn 5 with no AmountTotalColumn stops at "请设置数量汇总列",
            // and all four unset with no MinCheckAmountColumn stops at "请设置最小列".
            if (_jianModel.AmountColumn.HasValue
                || _jianModel.AmountTotalColumn.HasValue
                || _jianModel.CheckAmountTotalColumn.HasValue
                || _jianModel.UnqualifiedAmountColumn.HasValue
                )
            {
                if (!_jianModel.AmountColumn.HasValue)
                {
                    throw new BizException("请设置数量列");
                }
                if (!_jianModel.AmountTotalColumn.HasValue)
                {
                    throw new BizException("请设置数量汇总列");
                }
                if (!_jianModel.CheckAmountTotalColumn.HasValue)
                {
                    throw new BizException("请设置抽样汇总列");
                }
                if (!_jianModel.UnqualifiedAmountColumn.HasValue)
                {
                    throw new BizException("请设置不合格列");
                }
            }
            else
            {
                if (!_jianModel.MinCheckAmountColumn.HasValue)
                {
                    throw new BizException("请设置最小列");
                }
            }

            // Rebuilds the part-to-unit map from the grid order. Index 0 is always stored under
            // the empty key, whatever its name. Every later part must have a name. Names are kept
            // distinct by PartSettingGridView_CellValidating, and a repeated name here would make
            // Dictionary.Add throw.
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            for (int i = 0; i < _jianModel.Parts.Count; i++)
            {
                var part = _jianModel.Parts[i];
                if (i == 0)
                {
                    dictionary.Add(string.Empty, part.Unit);
                }
                else
                {
                    if (string.IsNullOrEmpty(part.Name))
                    {
                        throw new BizException("请设置部位名称");
                    }
                    dictionary.Add(part.Name, part.Unit);
                }
            }
            // The stored JianTF is reloaded instead of built from _jianModel, so projects on other
            // sheets survive the save.
            var jian = this.GetJianModel(_cell);
            if (jian == null)
            {
                jian = new JianTF();
            }
            jian.CapacityPosition = _jianModel.CapacityPosition;
            jian.PartAndUnits = dictionary;
            if (jian.Projects == null)
            {
                jian.Projects = new List<Project>();
            }
            // Collected first and removed afterwards, because removing from jian.Projects while
            // enumerating it would throw.
            List<Project> removeItems = new List<Project>();
            foreach (var item in jian.Projects)
            {
                if (item.RecordPosition.Sheet == _jianModel.Sheet)
                {
                    removeItems.Add(item);
                }
            }
            foreach (var item in removeItems)
            {
                jian.Projects.Remove(item);
            }
            // Every project on this sheet gets the same record, check-amount and result columns at
            // its own row. This is the invariant GetJianViewModel relies on when it reads columns
            // from the first project.
            foreach (var projectView in _jianModel.Projects)
            {
                Project project = new Project()
                {
                    Name = projectView.Name,
                    Number = projectView.Number,
                    IsPrimary = projectView.IsPrimary,
                    CheckAmountPosition = new CellPosition()
                    {
                        Col = _jianModel.CheckAmountColumn.Value,
                        Row = projectView.Row,
                        Sheet = _jianModel.Sheet,
                    },
                    ResultPosition = new CellPosition()
                    {
                        Col = _jianModel.ResultColumn.Value,
                        Row = projectView.Row,
                        Sheet = _jianModel.Sheet,
                    },
                    RecordPosition = new CellPosition()
                    {
                        Col = _jianModel.RecordColumn.Value,
                        Row = projectView.Row,
                        Sheet = _jianModel.Sheet,
                    },
                    IsCheckAll = projectView.IsFull,
                    IsReserve = projectView.IsReserve,
                    ResultFormat = projectView.ResultFormat,
                    RelationParts = projectView.RelationParts,
                    RandomSetting = projectView.RandomSetting,
                };
                if (_jianModel.AmountColumn.HasValue)
                {
                    project.AmountPosition = new CellPosition()
                    {
                        Col = _jianModel.AmountColumn.Value,
                        Row = projectView.Row,
                        Sheet = _jianModel.Sheet,
                    };
                }
                if (_jianModel.AmountTotalColumn.HasValue)
                {
                    // The two total positions are resolved through GetMergeRangePostion, so rows
                    // covered by one merged total cell store the same position. Other positions
                    // keep the raw column and row.
                    project.AmountTotalPosition = CellUtils.GetMergeRangePostion(_cell,
                        new CellPosition()
                        {
                            Col = _jianModel.AmountTotalColumn.Value,
                            Row = projectView.Row,
                            Sheet = _jianModel.Sheet,
                        });
                }
                if (_jianModel.CheckAmountTotalColumn.HasValue)
                {
                    project.CheckAmountTotalPosition = CellUtils.GetMergeRangePostion(_cell,
                        new CellPosition()
                        {
                            Col = _jianModel.CheckAmountTotalColumn.Value,
                            Row = projectView.Row,
                            Sheet = _jianModel.Sheet,
                        });
                }
                if (_jianModel.UnqualifiedAmountColumn.HasValue)
                {
                    project.UnqualifiedAmountPosition = new CellPosition()
                    {
                        Col = _jianModel.UnqualifiedAmountColumn.Value,
                        Row = projectView.Row,
                        Sheet = _jianModel.Sheet,
                    };
                }
                if (_jianModel.MinCheckAmountColumn.HasValue)
                {
                    project.MinCheckAmountPosition = new CellPosition()
                    {
                        Col = _jianModel.MinCheckAmountColumn.Value,
                        Row = projectView.Row,
                        Sheet = _jianModel.Sheet,
                    };
                }
                jian.Projects.Add(project);
            }
            // Saved before the clean-up below. The loop then clears cell variables at the project
            // positions, covering every project in the JianTF, not only this sheet's.
            JianTFUtils.SaveJian(_cell, jian);
            foreach (var item in jian.Projects)
            {
                if (item.RecordPosition != null)
                {
                    CellUtils.DeleteCellVar(_cell, item.RecordPosition);
                }
                if (item.AmountPosition != null)
                {
                    CellUtils.DeleteCellVar(_cell, item.AmountPosition);
                }
                if (item.CheckAmountPosition != null)
                {
                    CellUtils.DeleteCellVar(_cell, item.CheckAmountPosition);
                }
                if (item.AmountTotalPosition != null)
                {
                    CellUtils.DeleteCellVar(_cell, item.AmountTotalPosition);
                }
                if (item.CheckAmountTotalPosition != null)
                {
                    CellUtils.DeleteCellVar(_cell, item.CheckAmountTotalPosition);
                }
                if (item.UnqualifiedAmountPosition != null)
                {
                    CellUtils.DeleteCellVar(_cell, item.UnqualifiedAmountPosition);
                }
                if (item.ResultPosition != null)
                {
                    CellUtils.DeleteCellVar(_cell, item.ResultPosition);
                }
            }
            // The capacity cell gets the capacity color, loses any cell variable and link, and
            // gets a tip only when a part besides the default exists. With Parts.Count of 1,
            // meaning only row 0, the tip is set to an empty string.
            CellUtils.SetBackgroundColor(_cell, _jianModel.CapacityPosition, CellColors.JianCapacityBackgroundColor);
            CellUtils.DeleteCellVar(_cell, _jianModel.CapacityPosition);
            LinkUtils.DeleteCellLinkModel(_cell, _jianModel.CapacityPosition);
            _cell.SetCellTip(_jianModel.CapacityPosition.Col, _jianModel.CapacityPosition.Row, _jianModel.CapacityPosition.Sheet,
                _jianModel.Parts?.Count > 1 ? "双击本格填写容量" : string.Empty);
            MessageBoxDialog.Show(this, "保存成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// Appends a uniquely named part with an empty unit. After the rebind, the new last row's
        /// name cell becomes current and opens for editing.
        /// </summary>
        private void AddPartLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var newPartName = CheckNewPartName("新建部位");
            _jianModel.Parts.Add(new PartModel()
            {
                Name = newPartName,
                Unit = string.Empty,
            }
            );
            this.ReLoadParts();
            PartSettingGridView.CurrentCell = PartSettingGridView.Rows[PartSettingGridView.Rows.Count - 1].Cells[0];
            PartSettingGridView.BeginEdit(false);
        }


        #region PartListView

        /// <summary>
        /// Supplies display text for the project grid from each row's bound model. Row number,
        /// type, sampling plan, result format, random setting and relation are computed here, not
        /// read from bound properties. Header rows and unbound rows are skipped.
        /// </summary>
        private void ProjectGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var gridView = (DataGridView)sender;
            var row = gridView.Rows[e.RowIndex];
            var projectModel = (JianViewProjectModel)row.DataBoundItem;
            if (projectModel == null)
            {
                return;
            }

            // Formats a random setting as Min;Start;End;Max, or an empty string when there is
            // none. For example, Min 1, Start 2, End 5, Max 9 shows as "1;2;5;9".
            XFunc<string, RandomSetting> getRandomSettingText = (RandomSetting randomSetting) =>
            {
                if (randomSetting == null)
                {
                    return string.Empty;
                }
                return $"{randomSetting.MinValue};{randomSetting.StartValue};{randomSetting.EndValue};{randomSetting.MaxValue}";
            };
            if (e.ColumnIndex == row.Cells[ProjectGridView_RowNumber.Name].ColumnIndex)
            {
                e.Value = $"{projectModel.Row}";
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_Type.Name].ColumnIndex)
            {
                e.Value = projectModel.IsPrimary ? "主控项目" : "一般项目";
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_Name.Name].ColumnIndex)
            {
                e.Value = projectModel.Name;
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_IsFull.Name].ColumnIndex)
            {
                // A reserved project shows blank. Otherwise IsFull picks "全" or "对照表".
                e.Value = projectModel.IsReserve ? "" : projectModel.IsFull ? "全" : "对照表";
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_ResultFormat.Name].ColumnIndex)
            {
                e.Value = projectModel.ResultFormat == null ? "默认" : $"{projectModel.ResultFormat.QualifiedContent};{projectModel.ResultFormat.UnqualifiedContent}";
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex)
            {
                e.Value = getRandomSettingText(projectModel.RandomSetting);
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_Relation.Name].ColumnIndex)
            {
                // The checkbox shows whether the project is related to the part selected in the
                // parts grid. It is false when RelationParts is null.
                e.Value = projectModel.RelationParts?.Contains(_currentPartName) ?? false;
            }
        }

        /// <summary>
        /// Double-clicking a random-setting, sampling-plan or result-format cell opens that
        /// column's editor for the current selection. Clicks on headers or on other columns do
        /// nothing.
        /// </summary>
        private void ProjectGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex < 0)
                return;
            var gridView = (DataGridView)sender;
            var cell = gridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.OwningRow.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex == e.ColumnIndex)
            {
                EditSelectedRandom();
            }
            else if (cell.OwningRow.Cells[ProjectGridView_IsFull.Name].ColumnIndex == e.ColumnIndex)
            {
                EditSelectedIsFull();
            }
            else if (cell.OwningRow.Cells[ProjectGridView_ResultFormat.Name].ColumnIndex == e.ColumnIndex)
            {
                this.EditSelectedResultFormat();
            }
            else
            {
                return;
            }
            ProjectGridView.Refresh();
        }

        /// <summary>
        /// The Delete key first clears fields in the selected cells: name and number become empty,
        /// random setting and result format become null, and IsFull becomes false. Then every fully
        /// selected row, one selected through its row header, is removed from _jianModel.Projects.
        /// Removal needs ReLoadProjects, because the grid is bound to a copy of the list.
        /// </summary>
        private void ProjectGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (ProjectGridView.SelectedCells.Count == 0)
                {
                    return;
                }
                var nameIndex = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_Name.Name].ColumnIndex;
                var numberIndex = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_Number.Name].ColumnIndex;
                var indexRow = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_RowNumber.Name].ColumnIndex;
                var typeIndex = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_Type.Name].ColumnIndex;

                var randomIndex = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex;
                var resultFormatIndex = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_ResultFormat.Name].ColumnIndex;
                var isFullIndex = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_IsFull.Name].ColumnIndex;

                List<JianViewProjectModel> itemRow = new List<JianViewProjectModel>();
                // SelectedRows holds only rows selected as a whole, so cells picked one by one
                // clear fields without deleting their project.
                foreach (DataGridViewRow item in ProjectGridView.SelectedRows)
                {
                    var projectModelTemp = (JianViewProjectModel)item.DataBoundItem;
                    if (!itemRow.Contains(projectModelTemp))
                    {
                        itemRow.Add(projectModelTemp);
                    }
                }
                foreach (DataGridViewCell cell1 in ProjectGridView.SelectedCells)
                {
                    var projectModelTemp = (JianViewProjectModel)cell1.OwningRow.DataBoundItem;
                    if (cell1.ColumnIndex == nameIndex)
                    {
                        projectModelTemp.Name = string.Empty;
                    }
                    if (cell1.ColumnIndex == numberIndex)
                    {
                        projectModelTemp.Number = string.Empty;
                    }
                    if (cell1.ColumnIndex == randomIndex)
                    {
                        projectModelTemp.RandomSetting = null;
                    }
                    if (cell1.ColumnIndex == resultFormatIndex)
                    {
                        projectModelTemp.ResultFormat = null;
                    }
                    if (cell1.ColumnIndex == isFullIndex)
                    {
                        projectModelTemp.IsFull = false;
                    }
                }
                if (itemRow.Count > 0)
                {
                    foreach (var item in itemRow)
                    {
                        _jianModel.Projects.Remove(item);
                    }
                    ReLoadProjects();
                }
                ProjectGridView.Refresh();
            }
        }

        private void ProjectGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Clicking a row-number, type, result-format, random-setting or sampling-plan cell moves
        /// the cell control to the project's row. A message appears when the grid has no selection.
        /// </summary>
        private void ProjectGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                //点击列标题需排除
                return;
            }
            if (ProjectGridView.SelectedCells.Count <= 0)
            {
                MessageBoxDialog.Show($"请选中行!", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            var gridView = (DataGridView)sender;
            var row = gridView.Rows[e.RowIndex];
            var projectModel = (JianViewProjectModel)row.DataBoundItem;
            if ((e.ColumnIndex == row.Cells[ProjectGridView_Type.Name].ColumnIndex)
                || (e.ColumnIndex == row.Cells[ProjectGridView_RowNumber.Name].ColumnIndex)
                || (e.ColumnIndex == row.Cells[ProjectGridView_ResultFormat.Name].ColumnIndex)
                || (e.ColumnIndex == row.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex)
                || (e.ColumnIndex == row.Cells[ProjectGridView_IsFull.Name].ColumnIndex)
                )
            {
                var sheet = _jianModel.Sheet;
                // Scans columns from 1 at the project's row and goes to the first position whose
                // area covers a single row. For example, when columns 1–2 are merged over rows
                // 4–5, column 3 is chosen. Focus then returns to the grid so keyboard handling
                // stays there.
                for (int col = 1; col < _cell.GetCols(sheet); col++)
                {
                    var cellPosition = new CellPosition()
                    {
                        Col = col,
                        Row = projectModel.Row,
                        Sheet = sheet,
                    };
                    var area = CellUtils.GetAreaOnPostion(_cell, cellPosition);
                    if (area.StartRow == area.EndRow)
                    {
                        CellUtils.Goto(_cell, cellPosition);
                        CellUtils.SelectRange(_cell, cellPosition);
                        ProjectGridView.Focus();
                        break;
                    }
                }
            }
        }

        #endregion

        #region PartSettingGridView

        /// <summary>
        /// Row 0 always shows "(默认)" in the name column in place of its stored name, marking it as
        /// the default part.
        /// </summary>
        private void PartSettingGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var gridView = (DataGridView)sender;
            var row = gridView.Rows[e.RowIndex];
            var partModel = (PartModel)row.DataBoundItem;
            if (e.ColumnIndex == row.Cells[PartSettingGridView_Name.Name].ColumnIndex)
            {
                if (e.RowIndex == 0)
                {
                    e.Value = "(默认)";
                }
                else
                {
                    e.Value = partModel.Name;
                }
            }
        }

        #endregion

        /// <summary>
        /// Clicking the relation checkbox toggles the current part in that project's RelationParts
        /// and refreshes the grid. The toggle follows the list itself, not the checkbox value, and
        /// CellFormatting then recomputes what the box shows.
        /// </summary>
        private void ProjectGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            var gridView = (DataGridView)sender;
            if (e.RowIndex < 0)
                return;
            var row = gridView.Rows[e.RowIndex];
            var projectModel = (JianViewProjectModel)row.DataBoundItem;
            var relationIndex = row.Cells[ProjectGridView_Relation.Name].ColumnIndex;
            if (e.ColumnIndex == relationIndex)
            {
                var checkBoxCell = (DataGridViewCheckBoxCell)gridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                bool Checked = Convert.ToBoolean(checkBoxCell.Value);
                if (projectModel.RelationParts.Contains(_currentPartName))
                {
                    projectModel.RelationParts.Remove(_currentPartName);
                }
                else
                {
                    projectModel.RelationParts.Add(_currentPartName);
                }
                gridView.Refresh();
            }
        }

        private void PartSettingGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == 0)
            {
                var row = PartSettingGridView.Rows[e.RowIndex];
                if (e.ColumnIndex == row.Cells[PartSettingGridView_Name.Name].ColumnIndex)
                {
                }
            }
        }

        private void PartSettingGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Entering a part row makes it the current part: an empty name for row 0, otherwise the
        /// row's name. The label shows it, and the project grid is refreshed so the relation column
        /// reflects this part.
        /// </summary>
        private void PartSettingGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            var row = PartSettingGridView.Rows[e.RowIndex];
            var partModel = (PartModel)PartSettingGridView.Rows[e.RowIndex].DataBoundItem;
            string partName;
            if (row.Index == 0)
            {
                partName = string.Empty;
            }
            else
            {
                partName = partModel.Name;
            }
            _currentPartName = partName;
            PartNameLabel.Text = string.IsNullOrEmpty(partName) ? "(默认)" : partName;
            ProjectGridView.Refresh();
        }

        /// <summary>
        /// Blocks a part name that matches any existing part's name, ignoring case, by cancelling
        /// the edit after a message. It only checks when the typed text differs from both the
        /// model's name and the cell's value. The editing row's own name also counts, so changing
        /// only the case of a name, such as "abc" to "ABC", is rejected. Empty names pass here and
        /// are caught on save.
        /// </summary>
        private void PartSettingGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var gridView = (DataGridView)sender;
            var row = gridView.Rows[e.RowIndex];
            var partModel = (PartModel)row.DataBoundItem;
            if (e.ColumnIndex == row.Cells[PartSettingGridView_Name.Name].ColumnIndex)
            {
                var newValue = e.FormattedValue?.ToString();
                if (partModel.Name != newValue)
                {
                    var value = gridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
                    if (value != newValue)
                    {
                        if (!string.IsNullOrEmpty(newValue))
                        {
                            if (_jianModel.Parts.XAny(m => m.Name?.Equals(newValue, StringComparison.OrdinalIgnoreCase) == true))
                            {
                                MessageBoxDialog.Show(this, $"{newValue}已存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the parts of fully selected rows, except row 0, the default part. Each deleted
        /// name is also removed from every project's RelationParts, so no project stays related to
        /// a part that no longer exists.
        /// </summary>
        private void DeletePartlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (PartSettingGridView.SelectedCells.Count == 0)
            {
                return;
            }

            List<PartModel> removeItems = new List<PartModel>();
            foreach (DataGridViewRow item in PartSettingGridView.SelectedRows)
            {
                if (item.Index == 0)
                {
                    continue;
                }
                var part = (PartModel)item.DataBoundItem;
                if (!removeItems.Contains(part))
                {
                    removeItems.Add(part);
                }
            }
            if (removeItems.HasLength())
            {
                foreach (var item in removeItems)
                {
                    _jianModel.Parts.Remove(item);
                    foreach (var project in _jianModel.Projects)
                    {
                        project.RelationParts.Remove(item.Name);
                    }
                }
                ReLoadParts();
                ProjectGridView.Refresh();
            }
        }

        private void BatchSetlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.BatchSet();
        }

        private void BatchRelationlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.BatchRelation();
        }

        /// <summary>
        /// Fills the settings by finding header text on the current sheet instead of using the
        /// user's selection. Record, amount, amount-total, check-amount-total, unqualified and
        /// result columns come from the cell below each header, and the check-amount column is one
        /// to the right of the amount position. A header that is not found leaves its setting null.
        /// The minimum column is not changed.
        /// </summary>
        private void GetCollinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var unit = string.Empty;
            var value1 = this.GetCapacityLocation(this._cell);
            var value2 = this.GetFirstProjectColPosition(this._cell, "评定记录");
            var value5 = this.GetFirstProjectColPosition(this._cell, "单项检验批产品数量");
            // One step right of the cell below "单项检验批产品数量". Null when that header is missing.
            var value3 = value5 != null ? CellUtils.GetNextPosition(this._cell, value5, CellUtils.NextPositionDirection.Right, 1)?.Col : null;
            var smaple = GetFirstProjectColPosition(this._cell, "检验批汇总数量");
            var smaple2 = GetFirstProjectColPosition(this._cell, "抽样样本汇总数量");
            var value4 = GetFirstProjectColPosition(this._cell, "抽样检验不合格数量");

            var value0 = this.GetFirstProjectColPosition(this._cell, "评判结果");
            _jianModel.CapacityPosition = value1;
            _jianModel.RecordColumn = value2?.Col;
            _jianModel.AmountColumn = value5?.Col;
            _jianModel.CheckAmountColumn = value3;
            _jianModel.AmountTotalColumn = smaple?.Col;
            _jianModel.CheckAmountTotalColumn = smaple2?.Col;
            _jianModel.UnqualifiedAmountColumn = value4?.Col;
            _jianModel.ResultColumn = value0?.Col;

            if (_jianModel.CapacityPosition != null)
            {
                CapacityPositionTextBox.Text = $"{CellUtils.GetExcelColumnName(_jianModel.CapacityPosition.Col)}{_jianModel.CapacityPosition.Row}";
            }
            else
            {
                CapacityPositionTextBox.Text = string.Empty;
            }
            RecordColumnTextBox.Text = _jianModel.RecordColumn == null ? string.Empty : _jianModel.RecordColumn.ToString();
            AmountColumnTextBox.Text = _jianModel.AmountColumn == null ? string.Empty : _jianModel.AmountColumn.ToString();
            CheckAmountColumnTextBox.Text = _jianModel.CheckAmountColumn == null ? string.Empty : _jianModel.CheckAmountColumn.ToString();
            AmountTotalColumnTextBox.Text = _jianModel.AmountTotalColumn == null ? string.Empty : _jianModel.AmountTotalColumn.ToString();
            CheckAmountTotalColumnTextBox.Text = _jianModel.CheckAmountTotalColumn == null ? string.Empty : _jianModel.CheckAmountTotalColumn.ToString();
            UnqualifiedAmountColumnTextBox.Text = _jianModel.UnqualifiedAmountColumn == null ? string.Empty : _jianModel.UnqualifiedAmountColumn.ToString();
            ResultColumnTextBox.Text = _jianModel.ResultColumn == null ? string.Empty : _jianModel.ResultColumn.ToString();
        }
        /// <summary>
        /// A second header layout: record from "检查记录", result from "检查结果", and the minimum column
        /// from below "最小/实际抽样数量", moved one more row down. The check-amount column is two steps
        /// right of that shifted position. The amount-group columns keep their previous values, and
        /// that decides whether SaveButton_Click requires the group or the minimum column.
        /// </summary>
        private void GetCollink2Label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string unit = string.Empty;
            var value1 = GetCapacityLocation(this._cell);
            var value2 = GetFirstProjectColPosition(this._cell, "检查记录");
            var value3 = GetFirstProjectColPosition(this._cell, "最小/实际抽样数量");
            if (value3 != null)
            {
                // Moves the position returned below the header down one more row before the
                // right-hand search. This changes the row passed to GetNextPosition.
                value3.Row = value3.Row + 1;
            }
            var value4 = value3 == null ? null : CellUtils.GetNextPosition(this._cell, value3, CellUtils.NextPositionDirection.Right, 2)?.Col;

            var value5 = GetFirstProjectColPosition(this._cell, "检查结果");

            _jianModel.CapacityPosition = value1;
            _jianModel.RecordColumn = value2?.Col;
            _jianModel.CheckAmountColumn = value4;
            _jianModel.ResultColumn = value5?.Col;
            _jianModel.MinCheckAmountColumn = value3?.Col;
            if (_jianModel.CapacityPosition != null)
            {
                CapacityPositionTextBox.Text = $"{CellUtils.GetExcelColumnName(_jianModel.CapacityPosition.Col)}{_jianModel.CapacityPosition.Row}";
            }
            else
            {
                CapacityPositionTextBox.Text = string.Empty;
            }
            RecordColumnTextBox.Text = _jianModel.RecordColumn == null ? string.Empty : _jianModel.RecordColumn.ToString();
            CheckAmountColumnTextBox.Text = _jianModel.CheckAmountColumn == null ? string.Empty : _jianModel.CheckAmountColumn.ToString();
            ResultColumnTextBox.Text = _jianModel.ResultColumn == null ? string.Empty : _jianModel.ResultColumn.ToString();
            MinCheckAmountColumnTextBox.Text = _jianModel.MinCheckAmountColumn == null ? string.Empty : _jianModel.MinCheckAmountColumn.ToString();
        }
        /// <summary>
        /// 容量
        /// </summary>
        private CellPosition GetCapacityLocation(AxCELL50LibU.AxCell cell)
        {
            // Unlike GetFirstProjectColPosition, a null sheet is passed here instead of the
            // current sheet.
            var valueList = CellUtils.GetCellPositions(cell, (int?)null);
            foreach (var item in valueList)
            {
                // Whitespace and line breaks are stripped before matching, so a header split over
                // lines still contains "检验批容量". The capacity cell is the next position to the
                // right of the first match.
                if (CellUtils.GetCellString(cell, item).Trim().Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "").Contains("检验批容量"))
                {
                    return CellUtils.GetNextPosition(cell, item, CellUtils.NextPositionDirection.Right);
                }
            }
            return null;
        }
        /// <summary>
        /// 项目列坐标
        /// </summary>
        private CellPosition GetFirstProjectColPosition(AxCELL50LibU.AxCell cell, string colKeyWord)
        {
            // Searches only the current sheet. The first cell whose stripped text contains the
            // keyword wins, and its next position below is returned.
            var sheet = cell.GetCurSheet();
            var valueList = CellUtils.GetCellPositions(cell, sheet);
            foreach (var item in valueList)
            {
                if (CellUtils.GetCellString(cell, item).Trim().Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "").Contains(colKeyWord))
                {
                    return CellUtils.GetNextPosition(cell, item, CellUtils.NextPositionDirection.Bottom);
                }
            }
            return null;
        }

        /// <summary>
        /// The Get*Column handlers below each copy the current cell's column number into one
        /// setting and its text box. With no current position, both stay unchanged.
        /// </summary>
        private void GetAmountColumnLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.AmountColumn = position.Col;
                AmountColumnTextBox.Text = position.Col.ToString();
            }
        }

        /// <summary>
        /// Unlike the column handlers, a null position is stored too and clears the capacity cell
        /// and its text.
        /// </summary>
        private void GetCapcityPositionlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var position = CellUtils.GetCurrentPosition(_cell);
            _jianModel.CapacityPosition = position;
            if (_jianModel.CapacityPosition != null)
            {
                CapacityPositionTextBox.Text = $"{CellUtils.GetExcelColumnName(_jianModel.CapacityPosition.Col)}{_jianModel.CapacityPosition.Row}";
            }
            else
            {
                CapacityPositionTextBox.Text = string.Empty;
            }
        }

        private void GetUnqualifiedAmountColumnLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.UnqualifiedAmountColumn = position.Col;
                UnqualifiedAmountColumnTextBox.Text = position.Col.ToString();
            }
        }

        private void GetCheckAmountColumnlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.CheckAmountColumn = position.Col;
                CheckAmountColumnTextBox.Text = position.Col.ToString();
            }
        }

        private void GetMinCheckAmountColumnlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.MinCheckAmountColumn = position.Col;
                MinCheckAmountColumnTextBox.Text = position.Col.ToString();
            }
        }

        private void GetRecordColumnlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.RecordColumn = position.Col;
                RecordColumnTextBox.Text = position.Col.ToString();
            }
        }

        private void GetCheckAmountTotalColumnLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.CheckAmountTotalColumn = position.Col;
                CheckAmountTotalColumnTextBox.Text = position.Col.ToString();
            }
        }

        private void GetAmountTotalColumnLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.AmountTotalColumn = position.Col;
                AmountTotalColumnTextBox.Text = position.Col.ToString();
            }
        }

        private void GetResultColumnlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.ResultColumn = position.Col;
                ResultColumnTextBox.Text = position.Col.ToString();
            }
        }

        /// <summary>
        /// Requires a single-column selection in the Number column, then opens the batch number
        /// editor. Selecting any other column shows a message instead.
        /// </summary>
        private void BatchSetNumberlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ProjectGridView.SelectedCells.Count <= 0)
            {
                MessageBoxDialog.Show("请选择需批量设置的单元格！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            else
            {
                foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                {
                    foreach (DataGridViewCell cellTemp in ProjectGridView.SelectedCells)
                    {
                        if (cell.ColumnIndex != cellTemp.ColumnIndex)
                        {
                            MessageBoxDialog.Show("选择单列数据才可进行批量设置！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                            return;
                        }
                    }
                }
                var index = ProjectGridView.SelectedCells[0].ColumnIndex;
                if (ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_Number.Name].ColumnIndex == index)
                {
                    this.EditSelectedNumber();
                }
                else
                {
                    MessageBoxDialog.Show("请选中编号列！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
                ProjectGridView.Refresh();
            }
        }

        /// <summary>
        /// Adds the selected rows as primary projects.
        /// </summary>
        private void AddPrimaryProjectsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.AddProject(true);
        }

        /// <summary>
        /// Adds the selected rows as common projects.
        /// </summary>
        private void AddCommonProjectsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.AddProject(false);
        }

        private void GetNumberLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetNumberTextFromCell();
        }

        /// <summary>
        /// A real sheet change rebinds the form to the new sheet's stored data. Unsaved edits made
        /// for the old sheet are dropped.
        /// </summary>
        private void Cell_SheetChanged(object sender, AxCELL50LibU._DCell2000Events_SheetChangedEvent e)
        {
            if (e.oldsheet == e.newsheet)
                return;
            BindJianModel();
        }

        /// <summary>
        /// Escape closes the form. The key still goes on to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Attaches the form to a cell control, or detaches it with null, through
        /// FormExtensions.Invoke. The old control's SheetChanged handler is removed first, so only
        /// one control feeds the form. With a control, the panels are shown and the model is bound.
        /// The handler is attached only after binding succeeds, and a failed bind is logged and
        /// rethrown. With null, both panels are hidden.
        /// </summary>
        public void SetCell(AxCELL50LibU.AxCell cell)
        {
            FormExtensions.Invoke(this, new XAction(() =>
            {
                if (_cell != null)
                {
                    _cell.SheetChanged -= Cell_SheetChanged;
                }
                _cell = cell;
                if (_cell != null)
                {
                    DataPanel.Visible = true;
                    TopPanel.Visible = true;
                    try
                    {
                        this.BindJianModel();
                    }
                    catch (Exception ex)
                    {
                        _logFactory.Create<JianTFSettingForm>().Error(ex);
                        throw;
                    }
                    _cell.SheetChanged += Cell_SheetChanged;
                }
                else
                {
                    DataPanel.Visible = false;
                    TopPanel.Visible = false;
                }
            }
            ));
        }


        #endregion

        #region 构造函数

        /// <summary>
        /// Columns are not generated from the bound models, so only the designer's columns appear
        /// and the computed ones are filled by CellFormatting. This must be set after
        /// InitializeComponent has created the grids.
        /// </summary>
        public JianTFSettingForm(ICommandSender commandSender, ILogFactory logFactory, bool isEditor)
        {
            _commandSender = commandSender;
            _logFactory = logFactory;
            _isEditor = isEditor;
            InitializeComponent();
            ProjectGridView.AutoGenerateColumns = false;
            PartSettingGridView.AutoGenerateColumns = false;
        }



        #endregion

        #region 子类
        /// <summary>
        /// One project row in the grid. Row is the sheet row of its record cell and also the key
        /// AddProject uses to find existing projects. IsFull and IsReserve map to the stored
        /// IsCheckAll and IsReserve. RelationParts holds related part names, with an empty string
        /// for the default part.
        /// </summary>
        private class JianViewProjectModel
        {
            public bool IsPrimary { get; set; }
            public string Name { get; set; }
            public string Number { get; set; }

            public int Row { get; set; }

            public bool IsFull { get; set; }
            public bool IsReserve { get; set; }
            public ResultFormat ResultFormat { get; set; }
            public RandomSetting RandomSetting { get; set; }
            public List<string> RelationParts { get; set; }
        }

        /// <summary>
        /// Per-sheet settings. Sheet and CapacityPosition identify where the data lives. Each
        /// column property holds a column number shared by all projects, or null when unset. Parts
        /// index 0 is the default part.
        /// </summary>
        private class JianViewModel
        {
            public int Sheet { get; set; }
            public CellPosition CapacityPosition { get; set; }
            public int? AmountColumn { get; set; }
            public int? CheckAmountColumn { get; set; }
            public int? MinCheckAmountColumn { get; set; }
            public int? UnqualifiedAmountColumn { get; set; }
            public int? RecordColumn { get; set; }
            public int? ResultColumn { get; set; }
            public int? AmountTotalColumn { get; set; }
            public int? CheckAmountTotalColumn { get; set; }
            public List<JianViewProjectModel> Projects { get; set; }
            public List<PartModel> Parts { get; set; }
        }
        /// <summary>
        /// One row of the parts grid. Name and Unit are bound to its two columns and become a
        /// key-value pair of PartAndUnits on save.
        /// </summary>
        private class PartModel
        {
            public string Name { get; set; }
            public string Unit { get; set; }
        }

        #endregion
    }
}
