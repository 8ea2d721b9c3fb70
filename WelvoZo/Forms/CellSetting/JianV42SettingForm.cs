/*
 * Lets a user mark up the current sheet of a grid control with Jian settings: a capacity cell, the
 * sheet-wide column of each per-project value, the projects by row, and per-part amount and
 * deviation settings. SetCell gives the form a control, and BindJianModel reads the stored Jian
 * through GetJianViewModel into _jianModel, which keeps only the projects whose positions lie on
 * the current sheet. The part grid lists _jianModel.PartAndUnits, and selecting a part makes
 * LoadProjects fill the project grid with fresh copies carrying that part's settings. SaveProject
 * merges edits in those copies back into _jianModel by row, and SaveButton_Click validates
 * _jianModel, rewrites this sheet's projects into the stored Jian, saves it and sends link
 * commands for the record and result cells. A sheet change on the control rebinds everything, so
 * edits not yet saved for the old sheet leave the view.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NortaNia.Models;
using SyroRex;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.Bus;
using SyroRex.Logging;
using NPOI.HSSF.UserModel;
using Newtonsoft.Json;
using BraroRia;
using BraroRia.Commands.Links;
using BraroRia.Jians;
using SyroRex.WinForm.Dialogs;
using BraroRia.Links;
using NortaNia;
using BraroRia.Jians.JianUnity;

namespace WelvoZo.Forms.CellSetting
{
    public partial class JianV42SettingForm : Form
    {
        /// <summary>
        /// Sends the SetLinkToCellAreaCommand and ClearLinkToCellCommand messages that
        /// SaveButton_Click issues for each project's record and result cells.
        /// </summary>
        private readonly ICommandSender _commandSender;
        private readonly ILogFactory _logFactory;
        /// <summary>
        /// The grid control being configured, replaced by SetCell, which also moves the
        /// SheetChanged subscription onto it. Most methods call it without a null check, so they
        /// need SetCell to have given a control first.
        /// </summary>
        private AxCELL50LibU.AxCell _cell;
        /// <summary>
        /// Editing model for the current sheet only, rebuilt by BindJianModel on every bind or
        /// sheet change. Its Projects list is the master copy of the projects; the project grid
        /// only shows copies made by LoadProjects.
        /// </summary>
        private JianViewModel _jianModel;
        /// <summary>
        /// When false, JianV42SettingForm_Load hides the auto-detect, batch-set and auto-fill
        /// links.
        /// </summary>
        private readonly bool _isEditor;

        /// <summary>
        /// Returns the Jian stored in the control, or null when JianUtils.IsJian reports that the
        /// control carries none, so callers can start a fresh Jian in that case.
        /// </summary>
        private BraroRia.Jians.JianUnity.Jian GetJianModel(AxCELL50LibU.AxCell cell)
        {
            if (JianUtils.IsJian(cell))
            {
                return JianUtils.GetJian(cell);
            }

            return null;
        }

        /// <summary>
        ///     获取检验批 视图模型
        /// </summary>
        /// <returns></returns>
        private JianViewModel GetJianViewModel(AxCELL50LibU.AxCell cell, int sheet)
        {
            // Starts from an empty Jian with empty part and project collections when the control
            // holds none, so the rest of the method needs no null checks on the Jian itself.
            var jian = GetJianModel(cell);
            if (jian == null)
            {
                jian = new BraroRia.Jians.JianUnity.Jian();
                jian.PartAndUnits = new Dictionary<string, string>();
                jian.Projects = new List<Project>();
            }

            if (jian.PartAndUnits == null)
            {
                jian.PartAndUnits = new Dictionary<string, string>();
            }

            // The empty key is the default part, shown as (默认) in the part grid. It must exist
            // because AddPartLinkLabel_LinkClicked copies its unit and settings into new parts and
            // DeletePartlinkLabel_LinkClicked refuses to remove it.
            if (!jian.PartAndUnits.ContainsKey(string.Empty))
            {
                jian.PartAndUnits.Add(string.Empty, string.Empty);
            }

            // PartAndUnits is assigned by reference, so the view model and the loaded Jian object
            // share one dictionary until SavePartAndUnit or the part manager replaces it.
            var jianViewModel = new JianViewModel
            {
                CapacityPosition = jian.CapacityPosition,
                Sheet = sheet,
                PartAndUnits = jian.PartAndUnits,
                Projects = new List<JianViewProjectModel>(),
            };

            // Each sheet-wide column is taken from the first project, in list order, whose
            // position of that kind lies on this sheet; later projects do not change it, even if
            // their column differs.
            int? totalCol = null;
            int? minCheckAmountCol = null;
            int? checkAmountCol = null;
            int? recordCol = null;
            int? resultCol = null;
            int? passAmountCol = null;
            if (jian.Projects != null)
            {
                foreach (var project in jian.Projects)
                {
                    // Row and sheet come from the first non-null position of the project, checked
                    // in this order: minimum check amount, check amount, record, result, total,
                    // pass amount. Example: MinCheckAmountPosition null and CheckAmountPosition
                    // {Sheet 0, Row 12, Col 10} give row 12 and sheet 0, and when reading sheet 0
                    // set the check amount column to 10 unless an earlier project already set it.
                    int? row = null;
                    int? sheetNumber = null;

                    if (project.MinCheckAmountPosition != null)
                    {
                        if (row == null)
                        {
                            row = project.MinCheckAmountPosition.Row;
                        }

                        if (sheetNumber == null)
                        {
                            sheetNumber = project.MinCheckAmountPosition.Sheet;
                        }

                        if (minCheckAmountCol == null)
                        {
                            // Compares the sheet of the project's first position, not of this
                            // position, so every position of a project is judged against one
                            // sheet.
                            if (sheetNumber == sheet)
                            {
                                minCheckAmountCol = project.MinCheckAmountPosition.Col;
                            }
                        }
                    }

                    if (project.CheckAmountPosition != null)
                    {
                        if (row == null)
                        {
                            row = project.CheckAmountPosition.Row;
                        }

                        if (sheetNumber == null)
                        {
                            sheetNumber = project.CheckAmountPosition.Sheet;
                        }

                        if (checkAmountCol == null)
                        {
                            if (sheetNumber == sheet)
                            {
                                checkAmountCol = project.CheckAmountPosition.Col;
                            }
                        }
                    }

                    if (project.RecordPosition != null)
                    {
                        if (row == null)
                        {
                            row = project.RecordPosition.Row;
                        }

                        if (sheetNumber == null)
                        {
                            sheetNumber = project.RecordPosition.Sheet;
                        }

                        if (recordCol == null)
                        {
                            if (sheetNumber == sheet)
                            {
                                recordCol = project.RecordPosition.Col;
                            }
                        }
                    }

                    if (project.ResultPosition != null)
                    {
                        if (row == null)
                        {
                            row = project.ResultPosition.Row;
                        }

                        if (sheetNumber == null)
                        {
                            sheetNumber = project.ResultPosition.Sheet;
                        }

                        if (resultCol == null)
                        {
                            if (sheetNumber == sheet)
                            {
                                resultCol = project.ResultPosition.Col;
                            }
                        }
                    }

                    if (project.TotalPosition != null)
                    {
                        if (row == null)
                        {
                            row = project.TotalPosition.Row;
                        }

                        if (sheetNumber == null)
                        {
                            sheetNumber = project.TotalPosition.Sheet;
                        }

                        if (totalCol == null)
                        {
                            if (sheetNumber == sheet)
                            {
                                totalCol = project.TotalPosition.Col;
                            }
                        }
                    }

                    if (project.PassAmountPosition != null)
                    {
                        if (row == null)
                        {
                            row = project.PassAmountPosition.Row;
                        }

                        if (sheetNumber == null)
                        {
                            sheetNumber = project.PassAmountPosition.Sheet;
                        }

                        if (passAmountCol == null)
                        {
                            if (sheetNumber == sheet)
                            {
                                passAmountCol = project.PassAmountPosition.Col;
                            }
                        }
                    }

                    // Projects of other sheets are left out of the view model; SaveButton_Click
                    // later replaces only the stored projects that have a position on this sheet.
                    if (row != null && sheetNumber != null)
                    {
                        if (sheetNumber == sheet)
                        {
                            // Null per-part dictionaries and lists are replaced by empty ones,
                            // since later code calls ContainsKey, Add and foreach on them without
                            // null checks.
                            var jianViewProjectModel = new JianViewProjectModel
                            {
                                Name = project.Name,
                                Number = project.Number,
                                IsPrimary = project.IsPrimary,
                                PartCheckAmountSettings = project.PartCheckAmountSettings ?? new Dictionary<string, AmountSetting>(),
                                RandomSetting = project.RandomSetting,
                                PartTotalAmountSettings = project.PartTotalAmountSettings ?? new Dictionary<string, AmountSetting>(),
                                Row = row.Value,
                                RandomAreas = project.RandomAreas ?? new List<RandomItem>(),
                                ShowRandomAreaValueColumns = project.ShowRandomAreaValueColumns,
                                MultiRandomSetting = project.MultiRandomSettings ?? new List<Random2Setting>()
                            };

                            jianViewModel.Projects.Add(jianViewProjectModel);
                        }
                    }
                }
            }

            jianViewModel.TotalColumn = totalCol;
            jianViewModel.MinCheckAmountColumn = minCheckAmountCol;
            jianViewModel.CheckAmountColumn = checkAmountCol;
            jianViewModel.RecordColumn = recordCol;
            jianViewModel.ResultColumn = resultCol;
            jianViewModel.PassAmountColumn = passAmountCol;

            return jianViewModel;
        }

        private void BindJianModel()
        {
            // Rebinds the whole form for the control's current sheet, replacing _jianModel, so any
            // edits not yet saved through SaveButton_Click are dropped.
            var curSheet = _cell.GetCurSheet();
            _jianModel = GetJianViewModel(_cell, curSheet);

            if (_jianModel.CapacityPosition != null)
            {
                // Shows the capacity cell as column letters from CellUtils.GetExcelColumnName
                // followed by the row number.
                CapacityPositionTextBox.Text = $"{CellUtils.GetExcelColumnName(_jianModel.CapacityPosition.Col)}{_jianModel.CapacityPosition.Row}";
            }
            else
            {
                CapacityPositionTextBox.Text = string.Empty;
            }

            MinCheckAmountColumnTextBox.Text = _jianModel.MinCheckAmountColumn.HasValue ? _jianModel.MinCheckAmountColumn.Value.ToString() : string.Empty;
            CheckAmountColumnTextBox.Text = _jianModel.CheckAmountColumn.HasValue ? _jianModel.CheckAmountColumn.Value.ToString() : string.Empty;
            CheckRecordColumnTextBox.Text = _jianModel.RecordColumn.HasValue ? _jianModel.RecordColumn.Value.ToString() : string.Empty;
            CheckResultColumnTextBox.Text = _jianModel.ResultColumn.HasValue ? _jianModel.ResultColumn.Value.ToString() : string.Empty;
            SamplingColumnTextBox.Text = _jianModel.TotalColumn.HasValue ? _jianModel.TotalColumn.Value.ToString() : string.Empty;
            PassAmountColumnTextBox.Text = _jianModel.PassAmountColumn.HasValue ? _jianModel.PassAmountColumn.Value.ToString() : string.Empty;

            // Setting Checked raises hasTotalcheckBox_CheckedChanged, which also toggles the total
            // link and text box and reloads the project grid for the current part.
            ProjectGridView_TotalSetting.Visible = hasTotalcheckBox.Checked = _jianModel.TotalColumn.HasValue;

            // LoadParts rebinds the part grid; the project grid is refilled when the part grid's
            // selection handlers then call LoadProjects.
            LoadParts();
        }

        private void LoadParts()
        {
            // Builds a fresh list each time in the enumeration order of PartAndUnits;
            // SavePartAndUnit relies on the grid rows keeping that order to match old and new
            // names by index.
            var parts = new List<PartData>();
            foreach (var pair in _jianModel.PartAndUnits)
            {
                // The empty default key is shown as (默认); every method that reads part names back
                // from the grid or label maps that text to the empty string again.
                parts.Add(new PartData
                {
                    Name = pair.Key == string.Empty ? "(默认)" : pair.Key,
                    Unit = pair.Value,
                });
            }

            PartSettingGridView.DataSource = parts;
        }

        /// <summary>
        ///     加载项目
        /// </summary>
        /// <param name="partName"></param>
        private void LoadProjects(string partName)
        {
            // A null part name leaves the project grid and PartNameLabel as they are.
            if (partName == null) return;
            //记录位置
            var firstDisplayedRow = ProjectGridView.FirstDisplayedScrollingRowIndex;

            // PartNameLabel doubles as the current-part state: SaveProject, BatchSet, the delete
            // key handler and others read it back, and while it still holds its designer text ...
            // no part has been loaded.
            PartNameLabel.Text = partName;
            if (partName == "(默认)")
            {
                partName = string.Empty;
            }

            var projects = new List<JianViewProjectModel>();
            if (_jianModel.Projects?.Count > 0)
            {
                // Sorts the master list in place, primary projects first and each group by
                // ascending row. Example: rows 8 (general), 5 (primary) and 3 (general) end up in
                // the order 5, 3, 8.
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
                });

                foreach (var projectModel in _jianModel.Projects)
                {
                    // The grid gets new objects, so edits made in the grid reach _jianModel only
                    // when SaveProject copies them back by row. RandomAreas and MultiRandomSetting
                    // are assigned by reference, so the copy and the master share those lists.
                    var jianViewProjectModel = new JianViewProjectModel
                    {
                        IsPrimary = projectModel.IsPrimary,
                        Name = projectModel.Name,
                        Number = projectModel.Number,
                        Row = projectModel.Row,
                        RandomSetting = projectModel.RandomSetting,
                        RandomAreas = projectModel.RandomAreas,
                        ShowRandomAreaValueColumns = projectModel.ShowRandomAreaValueColumns,
                        MultiRandomSetting = projectModel.MultiRandomSetting
                    };

                    //根据不同部位，设置每个项目的样本1和样本2
                    if (projectModel.PartTotalAmountSettings != null)
                    {
                        // TotalSetting and CheckAmountSetting of the copy hold only the selected
                        // part's entry from the per-part dictionaries of the master project.
                        jianViewProjectModel.TotalSetting = projectModel.PartTotalAmountSettings.GetDictionaryValue(partName);
                    }

                    if (projectModel.PartCheckAmountSettings != null)
                    {
                        jianViewProjectModel.CheckAmountSetting = projectModel.PartCheckAmountSettings.GetDictionaryValue(partName);
                    }

                    projects.Add(jianViewProjectModel);
                }

                // A plain List gives the grid no change notification for property edits, which is
                // why the edit paths call Refresh or reload the grid afterwards.
                ProjectGridView.DataSource = projects;
            }
            else
            {
                ProjectGridView.DataSource = null;
            }

            ProjectGridView.Refresh();
            //重新设置位置
            if (firstDisplayedRow != -1)
            {
                // Restores the earlier scroll position only when that row still exists. Example:
                // first visible row 10 with only 8 rows left after a delete keeps the grid's
                // default position.
                if (!(ProjectGridView.Rows.Count - 1 < firstDisplayedRow))
                {
                    ProjectGridView.FirstDisplayedScrollingRowIndex = firstDisplayedRow;
                }
            }
        }

        /// <summary>
        ///     保存项目部分
        /// </summary>
        private void SaveProject()
        {
            // Copies the grid copies back into _jianModel.Projects for the part named in
            // PartNameLabel, matching each master project to the grid row with the same Row.
            if (_jianModel == null || _jianModel.Projects == null)
            {
                return;
            }

            {
                var partName = PartNameLabel.Text;
                if (partName == "(默认)")
                {
                    partName = string.Empty;
                }

                var projects = ProjectGridView.DataSource as List<JianViewProjectModel>;

                foreach (var project in _jianModel.Projects)
                {
                    // Matching is by row number, which stays unique because AddProject updates an
                    // existing row instead of adding a second project for it. The loop returns at
                    // the first master project that has no grid row, so projects after it in the
                    // list are not updated.
                    var p = projects.GetFirstOrDefault(m => m.Row == project.Row);
                    if (p == null)
                    {
                        return;
                    }

                    project.Name = p.Name;
                    project.Number = p.Number;
                    project.RandomSetting = p.RandomSetting;

                    //存储检验批容量的应抽数
                    if (project.PartCheckAmountSettings == null)
                    {
                        project.PartCheckAmountSettings = new Dictionary<string, AmountSetting>();
                    }

                    // The part's entry is removed first and added back only when the grid copy
                    // holds a setting, so clearing a setting in the grid deletes that part's entry
                    // instead of storing null.
                    if (project.PartCheckAmountSettings.ContainsKey(partName))
                    {
                        project.PartCheckAmountSettings.Remove(partName);
                    }

                    if (p.CheckAmountSetting != null)
                    {
                        project.PartCheckAmountSettings.Add(partName, p.CheckAmountSetting);
                    }

                    //存储检验批样本数
                    if (project.PartTotalAmountSettings == null)
                    {
                        project.PartTotalAmountSettings = new Dictionary<string, AmountSetting>();
                    }

                    // Same remove-then-add rule for the per-part total settings as for the check
                    // amounts above.
                    if (project.PartTotalAmountSettings.ContainsKey(partName))
                    {
                        project.PartTotalAmountSettings.Remove(partName);
                    }

                    if (p.TotalSetting != null)
                    {
                        project.PartTotalAmountSettings.Add(partName, p.TotalSetting);
                    }

                    //先把设置过的格子变回白色
                    if (project.RandomAreas != null)
                    {
                        // Old areas are first painted with the default background so areas dropped
                        // from the list lose their marking; the current areas are then painted
                        // with the marked colour, even when the list did not change.
                        foreach (var randomItem in project.RandomAreas)
                        {
                            var cellPostions = CellUtils.GetCellPositions(_cell, new CellArea
                            {
                                Sheet = randomItem.RandomArea.Sheet,
                                StartCol = randomItem.RandomArea.StartCol,
                                StartRow = randomItem.RandomArea.StartRow,
                                EndCol = randomItem.RandomArea.EndCol,
                                EndRow = randomItem.RandomArea.EndRow,
                            });
                            foreach (var cellPosition in cellPostions)
                            {
                                CellUtils.SetBackgroundColor(_cell, cellPosition, CellColors.DefaultBackgroundColor);
                            }
                        }
                    }

                    // Both values are taken from the grid copy, whose lists LoadProjects shared
                    // with the master, so an edit made by the area form is already visible here.
                    project.RandomAreas = p.RandomAreas;
                    project.ShowRandomAreaValueColumns = p.ShowRandomAreaValueColumns;
                    if (project.RandomAreas != null)
                    {
                        foreach (var randomItem in project.RandomAreas)
                        {
                            var cellPostions = CellUtils.GetCellPositions(_cell, new CellArea
                            {
                                Sheet = randomItem.RandomArea.Sheet,
                                StartCol = randomItem.RandomArea.StartCol,
                                StartRow = randomItem.RandomArea.StartRow,
                                EndCol = randomItem.RandomArea.EndCol,
                                EndRow = randomItem.RandomArea.EndRow,
                            });
                            foreach (var cellPosition in cellPostions)
                            {
                                CellUtils.SetBackgroundColor(_cell, cellPosition, CellColors.SinglePingDingBackgroundColor);
                            }
                        }
                    }
                    project.MultiRandomSetting = p.MultiRandomSetting;
                }
            }
        }

        /// <summary>
        /// Edits the check amount of every selected row at once, using the first selected row's
        /// setting as the dialog's starting values.
        /// </summary>
        private void EditSelectedCheckAmount()
        {
            if (ProjectGridView.SelectedCells.Count == 0)
            {
                return;
            }
            // Finds the grid index of the check-amount column; selected cells in any other column
            // are deselected so the loop below visits only check-amount cells, one per row.
            var checkAmountSummaryCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_CheckAmountSetting.Name].ColumnIndex;

            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                if (checkAmountSummaryCol != cell.ColumnIndex)
                {
                    cell.Selected = false;
                }
            }

            var firstSelectecedCell = ProjectGridView.SelectedCells.GetFirstOrDefault();
            if (firstSelectecedCell == null)
            {
                return;
            }

            var jianViewProjectModel = (JianViewProjectModel)firstSelectecedCell.OwningRow.DataBoundItem;
            // The dialog opens with the first row's setting split into its parts: full flag, tally
            // flag, multiple, minimum, amount and second amount, each null or false when the row
            // has no setting.
            using (var editDialog = new JianPageCheckNumberEditDialog(jianViewProjectModel.CheckAmountSetting?.Type == AmountSettingType.Full, jianViewProjectModel.CheckAmountSetting?.Type == AmountSettingType.Tally, jianViewProjectModel.CheckAmountSetting?.Multiple, jianViewProjectModel.CheckAmountSetting?.MinAmount, jianViewProjectModel.CheckAmountSetting?.Amount, jianViewProjectModel.CheckAmountSetting?.Amount2))
            {
                editDialog.StartPosition = FormStartPosition.CenterParent;
                if (editDialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                    {
                        var theJianViewProjectModel = (JianViewProjectModel)cell.OwningRow.DataBoundItem;

                        // Dialog results are read in a fixed order, full, tally, fixed amount,
                        // second amount, multiple, and the first one set decides the type; a
                        // dialog with none set clears the setting. Example: CheckMultiple 0.5 with
                        // no minimum gives Type Multiple, Multiple 0.5, MinAmount null.
                        if (editDialog.IsCheckFull)
                        {
                            theJianViewProjectModel.CheckAmountSetting = new AmountSetting
                            {
                                Type = AmountSettingType.Full,
                            };
                        }
                        else if (editDialog.IsTally)
                        {
                            theJianViewProjectModel.CheckAmountSetting = new AmountSetting
                            {
                                Type = AmountSettingType.Tally,
                            };
                        }
                        else if (editDialog.CheckNumber != null)
                        {
                            theJianViewProjectModel.CheckAmountSetting = new AmountSetting
                            {
                                Type = AmountSettingType.Amount,
                                Amount = editDialog.CheckNumber.Value
                            };
                        }
                        else if (editDialog.CheckNumber2 != null)
                        {
                            theJianViewProjectModel.CheckAmountSetting = new AmountSetting
                            {
                                Type = AmountSettingType.Between,
                                Amount2 = editDialog.CheckNumber2.Value
                            };
                        }
                        else if (editDialog.CheckMultiple != null)
                        {
                            theJianViewProjectModel.CheckAmountSetting = new AmountSetting
                            {
                                Type = AmountSettingType.Multiple,
                                Multiple = editDialog.CheckMultiple.Value,
                                MinAmount = editDialog.MinCheckNumber
                            };
                        }
                        else
                        {
                            theJianViewProjectModel.CheckAmountSetting = null;
                        }
                        // Every row edited here also gets its total setting replaced by a multiple
                        // of 1 with a minimum of 1, whatever total setting it had before.
                        theJianViewProjectModel.TotalSetting = new AmountSetting
                        {
                            Type = AmountSettingType.Multiple,
                            Multiple = 1,
                            MinAmount = 1
                        };
                    }

                    // Refresh repaints the formatted columns; the new values reach _jianModel when
                    // the caller runs SaveProject afterwards.
                    ProjectGridView.Refresh();
                }
            }
        }

        /// <summary>
        /// Same flow as EditSelectedCheckAmount, but the dialog starts from and writes to
        /// TotalSetting and the check amount of each row stays unchanged.
        /// </summary>
        private void EditSelectedTotalSetting()
        {
            if (ProjectGridView.SelectedCells.Count == 0)
            {
                return;
            }
            // Keeps only cells of the total column selected, so the dialog result is applied to
            // each selected row once.
            var checkAmountSummaryCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_TotalSetting.Name].ColumnIndex;
            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                if (checkAmountSummaryCol != cell.ColumnIndex)
                {
                    cell.Selected = false;
                }
            }

            var firstSelectecedCell = ProjectGridView.SelectedCells.GetFirstOrDefault();
            if (firstSelectecedCell == null)
            {
                return;
            }
            var jianViewProjectModel = (JianViewProjectModel)firstSelectecedCell.OwningRow.DataBoundItem;
            using (var editDialog = new JianPageCheckNumberEditDialog(jianViewProjectModel.TotalSetting?.Type == AmountSettingType.Full, jianViewProjectModel.TotalSetting?.Type == AmountSettingType.Tally, jianViewProjectModel.TotalSetting?.Multiple, jianViewProjectModel.TotalSetting?.MinAmount, jianViewProjectModel.TotalSetting?.Amount, jianViewProjectModel.TotalSetting?.Amount2))
            {
                editDialog.StartPosition = FormStartPosition.CenterParent;
                if (editDialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                    {
                        var jianViewProjectModel2 = (JianViewProjectModel)cell.OwningRow.DataBoundItem;

                        if (editDialog.IsCheckFull)
                        {
                            jianViewProjectModel2.TotalSetting = new AmountSetting
                            {
                                Type = AmountSettingType.Full,
                            };
                        }
                        else if (editDialog.IsTally)
                        {
                            jianViewProjectModel2.TotalSetting = new AmountSetting
                            {
                                Type = AmountSettingType.Tally,
                            };
                        }
                        else if (editDialog.CheckNumber != null)
                        {
                            jianViewProjectModel2.TotalSetting = new AmountSetting
                            {
                                Type = AmountSettingType.Amount,
                                Amount = editDialog.CheckNumber.Value
                            };
                        }
                        else if (editDialog.CheckNumber2 != null)
                        {
                            jianViewProjectModel2.TotalSetting = new AmountSetting
                            {
                                Type = AmountSettingType.Between,
                                Amount2 = editDialog.CheckNumber2.Value
                            };
                        }
                        else if (editDialog.CheckMultiple != null)
                        {
                            jianViewProjectModel2.TotalSetting = new AmountSetting
                            {
                                Type = AmountSettingType.Multiple,
                                Multiple = editDialog.CheckMultiple.Value,
                                MinAmount = editDialog.MinCheckNumber
                            };
                        }
                        else
                        {
                            jianViewProjectModel2.TotalSetting = null;
                        }
                    }

                    ProjectGridView.Refresh();
                }
            }
        }

        /// <summary>
        /// Applies one deviation range from JianPageRandomEditDialog to every selected row,
        /// starting the dialog from the first row's four values.
        /// </summary>
        private void EditSelectedRandom()
        {
            if (ProjectGridView.SelectedCells.Count == 0)
            {
                return;
            }
            // Cells outside the deviation column are deselected before the first selected cell is
            // read, so the starting values come from a deviation cell.
            var currentCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex;

            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                if (currentCol != cell.ColumnIndex)
                {
                    cell.Selected = false;
                }
            }

            var firstSelectecedCell = ProjectGridView.SelectedCells.GetFirstOrDefault();
            if (firstSelectecedCell == null)
            {
                return;
            }

            var jianViewProjectModel = (JianViewProjectModel)firstSelectecedCell.OwningRow.DataBoundItem;
            using (var editDialog = new JianPageRandomEditDialog(jianViewProjectModel.RandomSetting?.StartValue, jianViewProjectModel.RandomSetting?.EndValue, jianViewProjectModel.RandomSetting?.MinValue, jianViewProjectModel.RandomSetting?.MaxValue))
            {
                editDialog.StartPosition = FormStartPosition.CenterParent;
                if (editDialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                    {
                        var theJianViewProjectModel = (JianViewProjectModel)cell.OwningRow.DataBoundItem;
                        // A new RandomSetting object is built for each row, so a later edit of one
                        // row cannot change another row through a shared object.
                        theJianViewProjectModel.RandomSetting = new RandomSetting
                        {
                            StartValue = editDialog.StartValue,
                            EndValue = editDialog.EndValue,
                            MinValue = editDialog.MinValue,
                            MaxValue = editDialog.MaxValue,
                        };
                    }

                    ProjectGridView.Refresh();
                }
            }
        }

        /// <summary>
        /// Hands the first selected row's random areas to JianRandomSettingForm while this form is
        /// hidden.
        /// </summary>
        private void EditSelectedRandomArea()
        {
            if (_cell != null)
            {
                // SheetChanged is detached first because the area form can switch sheets on the
                // control, and Cell_SheetChanged would otherwise rebind _jianModel and orphan the
                // row object captured below.
                _cell.SheetChanged -= Cell_SheetChanged;

                // Remembered so the close callback can put the control back on the sheet this form
                // was editing.
                var sheet = _cell.GetCurSheet();
                if (ProjectGridView.SelectedCells.Count == 0)
                {
                    return;
                }
                var currentCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_RandomArea.Name].ColumnIndex;

                foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                {
                    if (currentCol != cell.ColumnIndex)
                    {
                        cell.Selected = false;
                    }
                }

                var firstSelectecedCell = ProjectGridView.SelectedCells.GetFirstOrDefault();
                if (firstSelectecedCell == null)
                {
                    return;
                }

                var jianViewProjectModel = (JianViewProjectModel)firstSelectecedCell.OwningRow.DataBoundItem;

                Hide();

                // The first callback stores the chosen areas on the grid copy and runs the full
                // save, so SaveProject moves them into the master and all checks of
                // SaveButton_Click apply; a failed check throws BizException from that callback.
                // The second callback restores the sheet, shows this form again and reattaches the
                // sheet handler.
                var randomSettingForm = new JianRandomSettingForm(_cell, jianViewProjectModel.RandomAreas, jianViewProjectModel.ShowRandomAreaValueColumns, (randomAreas, removeRandomAreas, showValueRangeColumns) =>
                {
                    jianViewProjectModel.RandomAreas = randomAreas;
                    jianViewProjectModel.ShowRandomAreaValueColumns = showValueRangeColumns;
                    SaveButton_Click(null, null);
                }, () =>
                {
                    _cell.SetCurSheet(sheet);
                    Show();
                    _cell.SheetChanged += Cell_SheetChanged;
                });
                randomSettingForm.Show(this);
            }
        }
        /// <summary>
        /// Same hide, edit and restore flow as EditSelectedRandomArea, for the list of
        /// Random2Setting entries edited in JianRandom2SettingForm.
        /// </summary>
        private void EditSelectedMultiRandomSetting()
        {
            if (_cell != null)
            {
                _cell.SheetChanged -= Cell_SheetChanged;

                var sheet = _cell.GetCurSheet();
                if (ProjectGridView.SelectedCells.Count == 0)
                {
                    return;
                }
                var currentCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_MultiRandomSetting.Name].ColumnIndex;

                foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                {
                    if (currentCol != cell.ColumnIndex)
                    {
                        cell.Selected = false;
                    }
                }

                var firstSelectecedCell = ProjectGridView.SelectedCells.GetFirstOrDefault();
                if (firstSelectecedCell == null)
                {
                    return;
                }

                // Only the first selected row is edited, and its list is replaced as a whole by
                // the callback below.
                var jianViewProjectModel = (JianViewProjectModel)firstSelectecedCell.OwningRow.DataBoundItem;

                Hide();

                var randomSettingForm = new JianRandom2SettingForm(_cell, jianViewProjectModel.MultiRandomSetting, (randomSettings) =>
                {
                    jianViewProjectModel.MultiRandomSetting = randomSettings;
                    SaveButton_Click(null, null);
                }, () =>
                {
                    _cell.SetCurSheet(sheet);
                    Show();
                    _cell.SheetChanged += Cell_SheetChanged;
                });
                randomSettingForm.Show(this);
            }
        }

        /// <summary>
        /// 获取选中范围的左侧列作为项目，同一行的多列合并一个字符串
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private Dictionary<CellPosition, string> GetSelectPostionAndName(AxCELL50LibU.AxCell cell)
        {
            // Builds one entry per distinct merged cell found in the selection's last column,
            // keyed by that merged cell's master position and valued by the row's joined text.
            var cells = new List<CellPosition>();

            var selectedArea = CellUtils.GetSelectedArea(cell);
            if (selectedArea != null)
            {
                for (var r = selectedArea.StartRow; r <= selectedArea.EndRow; r++)
                {
                    // Only the last column provides keys; for rows covered by one merged cell the
                    // master position repeats and is kept once. Example: a selection over columns
                    // 2 to 4 and rows 5 to 6, with column 4 merged over rows 5 and 6, gives a
                    // single key at row 5, column 4.
                    var c = selectedArea.EndCol;
                    {
                        //获取合并后的主格
                        var cellPosition = CellUtils.GetMergeRangePostion(cell, new CellPosition
                        {
                            Col = c,
                            Row = r,
                            Sheet = selectedArea.Sheet
                        });

                        if (!cells.Exists(m => m.Sheet == cellPosition.Sheet && m.Row == cellPosition.Row && m.Col == cellPosition.Col))
                        {
                            cells.Add(cellPosition);
                        }
                    }
                }
            }

            var dictionary = new Dictionary<CellPosition, string>();
            foreach (var cellPosition in cells)
            {
                var newCells = new List<CellPosition>();
                // The name joins the texts of each distinct merged cell across the selection on
                // the key's row, left to right. Example: columns 2, 3 and 4 of row 5 holding 'a',
                // 'b' and 'c' give the name 'abc'.
                for (var c = selectedArea.StartCol; c <= selectedArea.EndCol; c++)
                {
                    var cPostion = CellUtils.GetMergeRangePostion(cell, new CellPosition
                    {
                        Col = c,
                        Row = cellPosition.Row,
                        Sheet = cellPosition.Sheet
                    });

                    if (!newCells.Exists(m => m.Sheet == cPostion.Sheet && m.Row == cPostion.Row && m.Col == cPostion.Col))
                    {
                        newCells.Add(cPostion);
                    }
                }


                var name = string.Empty;
                foreach (var newCell in newCells)
                {
                    name += CellUtils.GetCellString(cell, newCell);
                }

                // Line breaks inside cells are removed so a heading wrapped over several lines
                // becomes one name.
                name = name.Replace(Environment.NewLine, string.Empty);

                dictionary.Add(cellPosition, name);
            }

            return dictionary;
        }

        private void AddProject(bool isPrimary)
        {
            // Paints the whole selection with the project colour before the projects are built
            // from it.
            var selectArea = CellUtils.GetSelectedArea(_cell);
            CellUtils.SetBackgroundColor(_cell, selectArea, CellColors.JianProjectBackgroundColor);
            var nameAndPostions = GetSelectPostionAndName(_cell);
            var checkNumberText = string.Empty;
            AmountSetting checkNumberSetting = null;

            if (!string.IsNullOrEmpty(checkNumberText))
            {
                if (checkNumberText.StartsWith("全"))
                {
                    checkNumberSetting = new AmountSetting
                    {
                        Type = AmountSettingType.Full
                    };
                }
                else if (double.TryParse(checkNumberText, out double amount))
                {
                    checkNumberSetting = new AmountSetting
                    {
                        Type = AmountSettingType.Amount,
                        Amount = amount
                    };
                }
                else if (checkNumberText.IndexOf("<") >= 0)
                {
                    var arr = checkNumberText.Split("<".ToCharArray());
                    if (arr.Length == 2)
                    {
                        if (double.TryParse(arr[0], out double multiple))
                        {
                            if (double.TryParse(arr[1], out double minAmount))
                            {
                                checkNumberSetting = new AmountSetting
                                {
                                    Type = AmountSettingType.Multiple,
                                    Multiple = multiple,
                                    MinAmount = minAmount
                                };
                            }
                        }
                    }
                }
            }

            var totalText = string.Empty;

            // The project grid is unbound before the master list changes, and LoadParts below
            // leads to it being bound again through the part grid's selection.
            ProjectGridView.DataSource = null;
            foreach (var pair in nameAndPostions)
            {
                var cellPostion = pair.Key;
                var name = pair.Value;
                // A row that already holds a project is updated in place: its name and kind are
                // replaced and its number is reset, while its per-part settings and deviation data
                // are kept.
                var jianViewProjectModel = _jianModel.Projects.GetFirstOrDefault(m => m.Row == cellPostion.Row);
                if (jianViewProjectModel != null)
                {
                    jianViewProjectModel.Name = name;
                    jianViewProjectModel.IsPrimary = isPrimary;
                    jianViewProjectModel.Number = totalText;
                }
                else
                {
                    // New projects start with empty per-part dictionaries, which other methods
                    // index and add to without null checks.
                    var jianViewProjectModelNew = new JianViewProjectModel
                    {
                        Row = cellPostion.Row,
                        Name = name,
                        IsPrimary = isPrimary,
                        Number = totalText,
                        PartCheckAmountSettings = new Dictionary<string, AmountSetting>(),
                        PartTotalAmountSettings = new Dictionary<string, AmountSetting>()
                    };

                    _jianModel.Projects.Add(jianViewProjectModelNew);
                }
            }

            LoadParts();
        }

        /// <summary>
        /// A selection whose first position is row 1, column 1 is treated the same as no selection
        /// and raises BizException; otherwise the first selected position becomes the capacity
        /// cell.
        /// </summary>
        private void GetCapacityPositionFromCell()
        {
            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }

            if (positions.Count == 0)
            {
                throw new BizException("请先选中表格位置");
            }
            _jianModel.CapacityPosition = positions[0];

            CapacityPositionTextBox.Text = $"{CellUtils.GetExcelColumnName(_jianModel.CapacityPosition.Col)}{_jianModel.CapacityPosition.Row}";
        }

        /// <summary>
        /// Same selection rules as GetCapacityPositionFromCell; only the column of the first
        /// selected position is kept, as the minimum check amount column.
        /// </summary>
        private void GetMinCheckAmountColFromCell()
        {
            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (positions.Count == 0)
            {
                throw new BizException("请先选中表格位置");
            }
            _jianModel.MinCheckAmountColumn = positions[0].Col;
            MinCheckAmountColumnTextBox.Text = _jianModel.MinCheckAmountColumn.Value.ToString();
        }

        /// <summary>
        /// Same selection rules, storing the check amount column.
        /// </summary>
        private void GetCheckAmountColFromCell()
        {
            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (positions.Count == 0)
            {
                throw new BizException("请先选中表格位置");
            }
            _jianModel.CheckAmountColumn = positions[0].Col;
            CheckAmountColumnTextBox.Text = _jianModel.CheckAmountColumn.Value.ToString();
        }

        /// <summary>
        /// Same selection rules, storing the record column.
        /// </summary>
        private void GetCheckRecordColFromCell()
        {
            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (positions.Count == 0)
            {
                throw new BizException("请先选中表格位置");
            }
            _jianModel.RecordColumn = positions[0].Col;
            CheckRecordColumnTextBox.Text = _jianModel.RecordColumn.Value.ToString();
        }

        /// <summary>
        /// Same selection rules, storing the result column.
        /// </summary>
        private void GetCheckResultColFromCell()
        {
            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (positions.Count == 0)
            {
                throw new BizException("请先选中表格位置");
            }
            _jianModel.ResultColumn = positions[0].Col;
            CheckResultColumnTextBox.Text = _jianModel.ResultColumn.Value.ToString();
        }

        /// <summary>
        /// Same selection rules, storing the total column; it also makes the total setting column
        /// of the project grid visible.
        /// </summary>
        private void GetSamplingColFromCell()
        {
            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (positions.Count == 0)
            {
                throw new BizException("请先选中表格位置");
            }
            _jianModel.TotalColumn = positions[0].Col;
            SamplingColumnTextBox.Text = _jianModel.TotalColumn.Value.ToString();
            ProjectGridView_TotalSetting.Visible = true;
        }

        /// <summary>
        ///     从单元格获取项目编号
        /// </summary>
        private void GetNumberTextFromCell()
        {
            // Needs at least one project: rows come from the projects, and only the column comes
            // from the selection.
            if (!_jianModel.Projects.HasLength())
            {
                return;
            }

            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count > 0 && positions[0].Row == 1 && positions[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }
            if (positions.Count == 0)
            {
                throw new BizException("请先选中表格位置");
            }
            var cell = positions[0];
            ProjectGridView.DataSource = null;

            // Each project's number becomes the text at its own row in the selected column, read
            // from the merged cell's master, so rows covered by one merged number cell all get the
            // same text. Example: column 3 selected and projects on rows 8 and 9 read row 8 and
            // row 9 of column 3.
            foreach (var project in _jianModel.Projects)
            {
                var cellPosition = CellUtils.GetMergeRangePostion(_cell, new CellPosition
                {
                    Sheet = cell.Sheet,
                    Row = project.Row,
                    Col = cell.Col
                });
                var value = CellUtils.GetCellString(_cell, cellPosition);
                project.Number = value;
            }

            // The numbers were written into the master list; LoadParts leads to the project grid
            // being rebuilt from it.
            LoadParts();
        }

        private void EditSelectedNumber()
        {
            //设置只能选中同一列
            var firstSelectecedCell = ProjectGridView.SelectedCells.GetFirstOrDefault();
            if (firstSelectecedCell == null)
            {
                return;
            }
            var currentCol = firstSelectecedCell.OwningRow.Cells[ProjectGridView_Number.Name].ColumnIndex;

            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                if (currentCol != cell.ColumnIndex)
                {
                    cell.Selected = false;
                }
            }

            // The dialog starts from the text of the first number cell still selected, or null
            // when it is empty.
            var number = ProjectGridView.SelectedCells.GetFirstOrDefault()?.Value?.ToString();

            // The title gets the 批量 prefix when more than one number cell stays selected.
            using (var editDialog = new EditTextDialog((ProjectGridView.SelectedCells.Count > 1 ? "批量" : "") + "修改编号", "编号", number))
            {
                editDialog.StartPosition = FormStartPosition.CenterParent;
                if (editDialog.ShowDialog(this) == DialogResult.OK)
                {
                    var number2 = editDialog.Content;

                    foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                    {
                        // Writes through the grid cells rather than the models, so the bound
                        // Number property of each copy changes and CellValueChanged runs
                        // SaveProject for each cell.
                        cell.Value = number2;
                    }
                }
            }
        }
        public JianV42SettingForm(ICommandSender commandSender, ILogFactory logFactory, bool isEditor)
        {
            _commandSender = commandSender;
            _logFactory = logFactory;
            _isEditor = isEditor;
            // Only the constructor's arguments are stored before InitializeComponent; the grid
            // control itself arrives later through SetCell.
            InitializeComponent();

            // AutoGenerateColumns is turned off so only the designer's columns appear; several of
            // them have no DataPropertyName and get their text from
            // ProjectGridView_CellFormatting.
            ProjectGridView.AutoGenerateColumns = false;
            PartSettingGridView.AutoGenerateColumns = false;
        }

        private void JianV42SettingForm_Shown(object sender, EventArgs e)
        {

        }


        private void JianV42SettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void PartSettingGridView_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
        }

        private void PartManagerButton_Click(object sender, EventArgs e)
        {
            // Replaces the whole part dictionary with the manager dialog's result and rebinds the
            // part grid; per-project settings are not renamed or removed here.
            using (var partManagerForm = new JianV4PartManagerForm(_jianModel.PartAndUnits))
            {
                partManagerForm.StartPosition = FormStartPosition.CenterParent;
                if (partManagerForm.ShowDialog(this) == DialogResult.OK)
                {
                    _jianModel.PartAndUnits = partManagerForm.PartData;
                    LoadParts();
                }
            }
        }

        private void PartSettingGridView_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            // Reloads projects for the row of whichever part cell changed state; the row's bound
            // item is used as a PartData without a null check.
            var part = e.Cell.OwningRow.DataBoundItem as PartData;
            LoadProjects(part.Name);
        }

        private void ProjectGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells arrive with a row index below 0 and keep their default text.
            if (e.RowIndex < 0)
            {
                return;
            }
            var gridView = (DataGridView)sender;
            var row = gridView.Rows[e.RowIndex];
            var jianViewProjectModel = (JianViewProjectModel)row.DataBoundItem;
            if (jianViewProjectModel == null)
            {
                return;
            }

            // Row number and kind have no data property, so their text is built here from the
            // bound copy.
            if (e.ColumnIndex == row.Cells[ProjectGridView_RowNumber.Name].ColumnIndex)
            {
                e.Value = jianViewProjectModel.Row.ToString();
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_Type.Name].ColumnIndex)
            {
                e.Value = jianViewProjectModel.IsPrimary ? "主控项目" : "一般项目";
            }

            // Converts an amount setting to display text. Example: multiple 0.2 with minimum 5
            // shows as "0.2倍,不小于5"; Between shows Amount2 and Amount shows Amount.
            XFunc<string, AmountSetting> toStringByAmountSetting = (amountSetting) =>
            {
                if (amountSetting != null)
                {
                    string text;
                    switch (amountSetting.Type)
                    {
                        case AmountSettingType.Between:
                            text = amountSetting.Amount2.Value.ToString();
                            break;
                        case AmountSettingType.Tally:
                            text = "计数抽样";
                            break;
                        case AmountSettingType.Multiple:
                            text = $"{amountSetting.Multiple}倍";

                            if (amountSetting.MinAmount != null)
                            {
                                text += $",不小于{amountSetting.MinAmount.Value}";
                            }

                            break;
                        case AmountSettingType.Amount:
                            text = amountSetting.Amount.Value.ToString();
                            break;
                        case AmountSettingType.Full:
                            text = "全";
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(AmountSetting.Type));
                    }

                    return text;
                }
                else
                {
                    return null;
                }
            };
            // Shows the four deviation values as min;start;end;max, for example -7.5;-5;5;7.5, and
            // an empty cell when the row has no deviation.
            XFunc<string, RandomSetting> toStringByRandomSetting = (randomSetting) =>
            {
                if (randomSetting == null)
                {
                    return string.Empty;
                }
                else
                {
                    return $"{randomSetting.MinValue};{randomSetting.StartValue};{randomSetting.EndValue};{randomSetting.MaxValue}";
                }
            };
            // Lists each linked position as column letters and row, each followed by a semicolon;
            // an empty list shows an empty cell.
            XFunc<string, List<Random2Setting>> toStringByMultiRandomSetting = (random2Settings) =>
            {
                if (random2Settings == null)
                {
                    return string.Empty;
                }
                else
                {
                    var sb = new StringBuilder();
                    foreach (var random2Setting in random2Settings)
                    {
                        sb.Append($"{CellUtils.GetExcelColumnName(random2Setting.LinkPosition.Col)}{random2Setting.LinkPosition.Row};");
                    }

                    return sb.ToString();
                }
            };

            if (e.ColumnIndex == row.Cells[ProjectGridView_CheckAmountSetting.Name].ColumnIndex)
            {
                e.Value = toStringByAmountSetting(jianViewProjectModel.CheckAmountSetting);
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_TotalSetting.Name].ColumnIndex)
            {
                e.Value = toStringByAmountSetting(jianViewProjectModel.TotalSetting);
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex)
            {
                e.Value = toStringByRandomSetting(jianViewProjectModel.RandomSetting);
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_Name.Name].ColumnIndex)
            {
                e.Value = jianViewProjectModel.Name;
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_RandomArea.Name].ColumnIndex)
            {
                // Only the first random area is shown, as start cell, a dash and end cell. Sheets
                // are counted from 0, so an area on sheet 1 is prefixed with 第2页 and one on sheet
                // 0 gets no prefix.
                if (jianViewProjectModel.RandomAreas != null && jianViewProjectModel.RandomAreas.Count > 0)
                {
                    var randomArea = $"{CellUtils.GetExcelColumnName(jianViewProjectModel.RandomAreas[0].RandomArea.StartCol)}{jianViewProjectModel.RandomAreas[0].RandomArea.StartRow}-{CellUtils.GetExcelColumnName(jianViewProjectModel.RandomAreas[0].RandomArea.EndCol)}{jianViewProjectModel.RandomAreas[0].RandomArea.EndRow}";
                    if (jianViewProjectModel.RandomAreas[0].RandomArea.Sheet > 0)
                    {
                        randomArea = $"[第{jianViewProjectModel.RandomAreas[0].RandomArea.Sheet + 1}页]" + randomArea;
                    }
                    e.Value = randomArea;
                }
            }
            else if (e.ColumnIndex == row.Cells[ProjectGridView_MultiRandomSetting.Name].ColumnIndex)
            {
                e.Value = toStringByMultiRandomSetting(jianViewProjectModel.MultiRandomSetting);
            }
        }

        private void ProjectGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Double clicks on headers are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            var gridView = (DataGridView)sender;
            var cell = gridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // The three dialog editors are followed by SaveProject and a reload below, while the
            // area and multi-deviation editors return early because their own callbacks save
            // through SaveButton_Click.
            if (cell.OwningRow.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex == e.ColumnIndex)
            {
                EditSelectedRandom();
            }
            else if (cell.OwningRow.Cells[ProjectGridView_CheckAmountSetting.Name].ColumnIndex == e.ColumnIndex)
            {
                EditSelectedCheckAmount();
            }
            else if (cell.OwningRow.Cells[ProjectGridView_TotalSetting.Name].ColumnIndex == e.ColumnIndex)
            {
                EditSelectedTotalSetting();
            }
            else if (cell.OwningRow.Cells[ProjectGridView_RandomArea.Name].ColumnIndex == e.ColumnIndex)
            {
                EditSelectedRandomArea();
                return;
            }
            else if (cell.OwningRow.Cells[ProjectGridView_MultiRandomSetting.Name].ColumnIndex == e.ColumnIndex)
            {
                EditSelectedMultiRandomSetting();
                return;
            }
            else
            {
                return;
            }

            SaveProject();

            var partName = PartNameLabel.Text;
            // While the label still holds its designer text no part has been loaded, so there is
            // nothing to reload.
            if (partName != "...")
            {
                LoadProjects(partName);
            }

        }



        private void ClearTotalColLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Forgets the total column and hides the total setting column; stored total positions
            // change only on the next save.
            _jianModel.TotalColumn = null;
            SamplingColumnTextBox.Text = string.Empty;
            ProjectGridView_TotalSetting.Visible = false;

        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            // On confirmation the stored Jian is removed from the control through
            // JianUtils.ClearJian and the form closes without saving anything.
            if (MessageBoxDialog.Show(this, "确定要清除检验批设置？", "提示", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                JianUtils.ClearJian(_cell);

                Close();
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            //存储项目权重
            SaveProject();
            // All four column settings and the capacity cell are required, because every project
            // written below needs those positions and the cell tip needs the capacity cell.
            if (_jianModel.CheckAmountColumn == null)
            {
                throw new BizException("请设置实际列");
            }

            if (_jianModel.MinCheckAmountColumn == null)
            {
                throw new BizException("请设置最小列");
            }

            if (_jianModel.ResultColumn == null)
            {
                throw new BizException("请设置结果列");
            }

            if (_jianModel.RecordColumn == null)
            {
                throw new BizException("请设置记录列");
            }

            if (_jianModel.CapacityPosition == null)
            {
                throw new BizException("请设置容量坐标");
            }

            // Within one project the per-part check amounts must be all full or none full.
            // Example: default part full and another part with amount 5 fails. The same rule holds
            // for the per-part totals when a total column is set.
            foreach (var project in _jianModel.Projects)
            {
                if (project.PartCheckAmountSettings.Any(m => m.Value.Type == AmountSettingType.Full) &&
                    project.PartCheckAmountSettings.Any(m => m.Value.Type != AmountSettingType.Full))
                {
                    throw new BizException($"项目“{project.Name}”的抽样数设置必须都为“全”或都不是“全”");
                }

                if (_jianModel.TotalColumn != null)
                {
                    if (project.PartTotalAmountSettings.Any(m => m.Value.Type == AmountSettingType.Full) &&
                        project.PartTotalAmountSettings.Any(m => m.Value.Type != AmountSettingType.Full))
                    {
                        {
                            throw new BizException($"项目“{project.Name}”的样本数设置必须都为“全”或都不是“全”");
                        }
                    }
                }
            }
            // The stored Jian is read again rather than built from the view model, so projects of
            // other sheets carry over unchanged.
            var jian = GetJianModel(_cell);
            if (jian == null)
            {
                jian = new BraroRia.Jians.JianUnity.Jian();
            }

            jian.CapacityPosition = _jianModel.CapacityPosition;
            jian.PartAndUnits = _jianModel.PartAndUnits;

            if (jian.Projects == null)
            {
                jian.Projects = new List<Project>();
            }

            // Collects every stored project with a minimum, check amount, record, result or total
            // position on this sheet; they are replaced by the view model's projects below.
            var removeProjects = new List<Project>();
            foreach (var project in jian.Projects)
            {
                if (project.MinCheckAmountPosition?.Sheet == _jianModel.Sheet ||
                    project.CheckAmountPosition?.Sheet == _jianModel.Sheet ||
                    project.RecordPosition?.Sheet == _jianModel.Sheet ||
                    project.ResultPosition?.Sheet == _jianModel.Sheet ||
                    project.TotalPosition?.Sheet == _jianModel.Sheet)
                {
                    removeProjects.Add(project);
                }
            }
            foreach (var removeProject in removeProjects)
            {
                jian.Projects.Remove(removeProject);
            }

            foreach (var jianViewProjectModel in _jianModel.Projects)
            {
                // Every position shares the project's row and this sheet and takes its column from
                // the sheet-wide settings. Example: row 12 with check amount column 10 and result
                // column 14 gives a check amount cell at row 12, column 10 and a result cell at
                // row 12, column 14.
                var project = new Project
                {
                    Name = jianViewProjectModel.Name,
                    Number = jianViewProjectModel.Number,
                    IsPrimary = jianViewProjectModel.IsPrimary,
                    CheckAmountPosition = new CellPosition
                    {
                        Col = _jianModel.CheckAmountColumn.Value,
                        Row = jianViewProjectModel.Row,
                        Sheet = _jianModel.Sheet
                    },
                    MinCheckAmountPosition = new CellPosition
                    {
                        Col = _jianModel.MinCheckAmountColumn.Value,
                        Row = jianViewProjectModel.Row,
                        Sheet = _jianModel.Sheet
                    },
                    ResultPosition = new CellPosition
                    {
                        Col = _jianModel.ResultColumn.Value,
                        Row = jianViewProjectModel.Row,
                        Sheet = _jianModel.Sheet
                    },
                    RecordPosition = new CellPosition
                    {
                        Col = _jianModel.RecordColumn.Value,
                        Row = jianViewProjectModel.Row,
                        Sheet = _jianModel.Sheet
                    },
                    PartCheckAmountSettings = jianViewProjectModel.PartCheckAmountSettings,
                    RandomSetting = jianViewProjectModel.RandomSetting,
                    RandomAreas = jianViewProjectModel.RandomAreas,
                    MultiRandomSettings = jianViewProjectModel.MultiRandomSetting,
                };

                // Total and pass amount positions are written only when their columns are set, and
                // per-part totals are stored only together with a total position.
                if (_jianModel.TotalColumn != null)
                {
                    project.TotalPosition = new CellPosition
                    {
                        Col = _jianModel.TotalColumn.Value,
                        Row = jianViewProjectModel.Row,
                        Sheet = _jianModel.Sheet
                    };
                    project.PartTotalAmountSettings = jianViewProjectModel.PartTotalAmountSettings;
                }

                if (_jianModel.PassAmountColumn != null)
                {
                    project.PassAmountPosition = new CellPosition
                    {
                        Col = _jianModel.PassAmountColumn.Value,
                        Row = jianViewProjectModel.Row,
                        Sheet = _jianModel.Sheet
                    };
                }

                jian.Projects.Add(project);
            }

            //清理旧数据
            var removeProjects2 = new List<Project>();
            // Drops every stored project lacking a required position. The total test uses this
            // sheet's TotalColumn, so with a total column set a stored project of another sheet
            // without a total position is dropped as well.
            foreach (var project in jian.Projects)
            {
                if (project.MinCheckAmountPosition == null ||
                    project.CheckAmountPosition == null ||
                    project.RecordPosition == null ||
                    project.ResultPosition == null ||
                    (project.TotalPosition == null && _jianModel.TotalColumn != null))
                {
                    removeProjects2.Add(project);
                }
            }
            foreach (var removeProject in removeProjects2)
            {
                jian.Projects.Remove(removeProject);
            }

            // The Jian is saved before the cell variables and links below are changed.
            JianUtils.SaveJian(_cell, jian);

            foreach (var project in jian.Projects)
            {
                if (project.TotalPosition != null)
                {
                    // Removes any cell variable from each position this Jian uses, on this sheet
                    // and on others.
                    CellUtils.DeleteCellVar(_cell, project.TotalPosition);
                }

                if (project.MinCheckAmountPosition != null)
                {
                    CellUtils.DeleteCellVar(_cell, project.MinCheckAmountPosition);
                }

                if (project.CheckAmountPosition != null)
                {
                    CellUtils.DeleteCellVar(_cell, project.CheckAmountPosition);
                }

                if (project.RecordPosition != null)
                {
                    CellUtils.DeleteCellVar(_cell, project.RecordPosition);
                }

                if (project.ResultPosition != null)
                {
                    CellUtils.DeleteCellVar(_cell, project.ResultPosition);
                }
                // The record cell gets link node b108 when any part's check amount is full and has
                // its link cleared otherwise; the result cell always gets link node b110.
                if (project.RecordPosition != null)
                {
                    if (project.PartCheckAmountSettings.Any(m => m.Value.Type == AmountSettingType.Full))
                    {
                        _commandSender.Send(new SetLinkToCellAreaCommand
                        {
                            Cell = _cell,
                            LinkNodeCode = "b108",
                            Area = new CellArea()
                            {
                                Sheet = project.RecordPosition.Sheet,
                                StartCol = project.RecordPosition.Col,
                                EndCol = project.RecordPosition.Col,
                                StartRow = project.RecordPosition.Row,
                                EndRow = project.RecordPosition.Row,
                            }
                        });
                    }
                    else
                    {
                        _commandSender.Send(new ClearLinkToCellCommand
                        {
                            Cell = _cell,
                            Area = new CellArea()
                            {
                                Sheet = project.RecordPosition.Sheet,
                                StartCol = project.RecordPosition.Col,
                                EndCol = project.RecordPosition.Col,
                                StartRow = project.RecordPosition.Row,
                                EndRow = project.RecordPosition.Row,
                            }
                        });
                    }
                }

                if (project.ResultPosition != null)
                {
                    _commandSender.Send(new SetLinkToCellAreaCommand
                    {
                        Cell = _cell,
                        LinkNodeCode = "b110",
                        Area = new CellArea()
                        {
                            Sheet = project.ResultPosition.Sheet,
                            StartCol = project.ResultPosition.Col,
                            EndCol = project.ResultPosition.Col,
                            StartRow = project.ResultPosition.Row,
                            EndRow = project.ResultPosition.Row,
                        }
                    });
                }
            }

            if (_jianModel.CapacityPosition != null)
            {
                // The capacity cell is coloured, and any cell variable or link model on it is
                // removed.
                CellUtils.SetBackgroundColor(_cell, _jianModel.CapacityPosition, CellColors.JianCapacityBackgroundColor);

                CellUtils.DeleteCellVar(_cell, _jianModel.CapacityPosition);

                LinkUtils.DeleteCellLinkModel(_cell, _jianModel.CapacityPosition);
            }

            // The tip is set only when there is more than one part, the default plus at least one
            // other; with the default part alone the tip is set to an empty string.
            _cell.SetCellTip(_jianModel.CapacityPosition.Col, _jianModel.CapacityPosition.Row, _jianModel.CapacityPosition.Sheet, (_jianModel.PartAndUnits?.Count > 1 ? "双击本格填写容量" : string.Empty));

            MessageBoxDialog.Show(this, "保存成功", "提示", MessageBoxButtons.OK);
        }

        private void ProjectGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete clears the values of pressed cells column by column and removes whole
            // projects for cells in the other columns.
            if (e.KeyCode == Keys.Delete)
            {
                if (ProjectGridView.SelectedCells.Count == 0)
                {
                    return;
                }
                // Column indexes are read once from the first selected row; they are the same for
                // every row of the grid.
                var nameCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_Name.Name].ColumnIndex;
                var numberCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_Number.Name].ColumnIndex;
                var rowCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_RowNumber.Name].ColumnIndex;
                var typeCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_Type.Name].ColumnIndex;
                var randomCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex;
                var totalCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_TotalSetting.Name].ColumnIndex;
                var checkAmountCol = ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_CheckAmountSetting.Name].ColumnIndex;
                var removeProjectModels = new List<JianViewProjectModel>();
                var partName = PartNameLabel.Text;
                if (partName == "(默认)")
                {
                    partName = string.Empty;
                }

                foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
                {
                    var jianViewProjectModel = (JianViewProjectModel)cell.OwningRow.DataBoundItem;
                    if (cell.ColumnIndex == nameCol)
                    {
                        jianViewProjectModel.Name = string.Empty;
                    }
                    else if (cell.ColumnIndex == numberCol)
                    {
                        jianViewProjectModel.Number = string.Empty;
                    }
                    else if (cell.ColumnIndex == randomCol)
                    {
                        jianViewProjectModel.RandomSetting = null;
                    }
                    else if (cell.ColumnIndex == totalCol)
                    {
                        jianViewProjectModel.TotalSetting = null;
                    }
                    else if (cell.ColumnIndex == checkAmountCol)
                    {
                        jianViewProjectModel.CheckAmountSetting = null;
                    }
                    else
                    {
                        // Cells in the row number, kind, random area or multi-deviation columns
                        // remove their project; a row is queued once even when several of its
                        // cells are selected.
                        if (!removeProjectModels.Contains(jianViewProjectModel))
                        {
                            removeProjectModels.Add(jianViewProjectModel);
                        }
                    }
                }

                if (removeProjectModels.HasLength())
                {
                    foreach (var item in removeProjectModels)
                    {
                        // Removal is from the master list by row, since the grid rows are bound to
                        // copies.
                        var jianViewProjectModel = _jianModel.Projects.GetFirstOrDefault(m => m.Row == item.Row);
                        if (jianViewProjectModel != null)
                        {
                            _jianModel.Projects.Remove(jianViewProjectModel);
                        }
                    }
                }

                // SaveProject merges the cleared values into the master before LoadProjects
                // rebuilds the grid from it.
                SaveProject();
                LoadProjects(partName);
            }
        }

        private void ProjectGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Every committed edit in the project grid is merged into _jianModel at once.
            SaveProject();
        }


        private void JianV42SettingForm_Load(object sender, EventArgs e)
        {
            // Each character of this literal becomes one choice in the unit column's list.
            var units = "㎡\uE02A樘个间件处部";
            foreach (char c in units.ToCharArray())
            {
                PartSettingGridView_Unit.Items.Add(c.ToString());
            }

            // The combo's selection change is hooked so a unit chosen from the list is saved
            // without leaving the cell.
            PartSettingGridView.EditingControlShowing += dgView_EditingControlShowing;
            //不在编辑模式进行读写操作
            if (!_isEditor)
            {
                // These three links start features that write to the grid's configuration and are
                // hidden outside the editor.
                GetCollinkLabel.Visible = false;
                BatchSetlinkLabel.Visible = false;
                AutoFillRandomlinkLabel.Visible = false;
            }
        }

        private void dgView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Editing controls are reused between cells, so the handler is removed before being
            // added to keep it attached only once.
            if (PartSettingGridView.CurrentCell.GetType().Name == "DataGridViewComboBoxCell")
            {
                ((ComboBox)e.Control).SelectedIndexChanged -= ComboBox_SelectedIndexChanged;
                ((ComboBox)e.Control).SelectedIndexChanged += ComboBox_SelectedIndexChanged;
            }
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePartAndUnit();
        }

        private void AddPartLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The new part gets this default name, made unique by CheckNewPartName.
            var newPartName = "新建部位";

            newPartName = CheckNewPartName(newPartName);

            // With a default part, the new part copies its unit and every project's default-part
            // check and total settings, so the new part starts with the same amounts.
            if (_jianModel.PartAndUnits.ContainsKey(string.Empty))
            {
                var unit = _jianModel.PartAndUnits[string.Empty];
                _jianModel.PartAndUnits.Add(newPartName, unit);

                //更新Project
                foreach (var item in _jianModel.Projects)
                {
                    if (item.PartCheckAmountSettings.ContainsKey(string.Empty))
                    {
                        if (!item.PartCheckAmountSettings.ContainsKey(newPartName))
                        {
                            item.PartCheckAmountSettings.Add(newPartName, item.PartCheckAmountSettings[string.Empty]);
                        }
                    }
                    if (item.PartTotalAmountSettings.ContainsKey(string.Empty))
                    {
                        if (!item.PartTotalAmountSettings.ContainsKey(newPartName))
                        {
                            item.PartTotalAmountSettings.Add(newPartName, item.PartTotalAmountSettings[string.Empty]);
                        }
                    }
                }

            }
            else
            {
                // Without a default part the new part gets ㎡ as its unit.
                _jianModel.PartAndUnits.Add(newPartName, "㎡");
            }

            LoadParts();
            // The code takes the last grid row as the new part and opens its name cell for
            // editing.
            PartSettingGridView.CurrentCell = PartSettingGridView.Rows[PartSettingGridView.Rows.Count - 1].Cells[0];
            PartSettingGridView.BeginEdit(false);
        }

        /// <summary>
        /// Appends 1 until the name is unused. Example: with 新建部位 and 新建部位1 taken the result is
        /// 新建部位11.
        /// </summary>
        private string CheckNewPartName(string newPartName)
        {
            foreach (var pair in _jianModel.PartAndUnits)
            {
                if (pair.Key == newPartName)
                {
                    return CheckNewPartName(newPartName + "1");
                }

            }
            return newPartName;
        }

        private void PartSettingGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any committed change of a part name or unit goes through the same validation and
            // save.
            SavePartAndUnit();
        }

        private void PartSettingGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Set while SavePartAndUnit runs: ending the edit can raise CellValueChanged again, which
        /// would save again without end.
        /// </summary>
        private bool _savingPartAndUnit;

        /// <summary>
        /// Commits pending grid edits, validates the part rows and writes names and units back to
        /// _jianModel, moving per-project settings along with renamed parts.
        /// </summary>
        private void SavePartAndUnit()
        {
            if (_savingPartAndUnit)
            {
                return;
            }
            _savingPartAndUnit = true;
            try
            {
                // Ending the edits pushes the editing text into the bound PartData objects before
                // they are read below.
                ProjectGridView.EndEdit();
                PartSettingGridView.EndEdit();
            }
            finally
            {
                _savingPartAndUnit = false;
            }
            var pUs = PartSettingGridView.DataSource as List<PartData>;
            if (pUs == null)
            {
                return;
            }
            foreach (var item in pUs)
            {
                // Maps the display name back to the empty key; the last loop of this method maps
                // it back again for display.
                if (item.Name == "(默认)")
                {
                    item.Name = string.Empty;
                }

                // A null name, left by clearing the name cell, is refused and the grid is reloaded
                // from the unchanged model.
                if (item.Name == null)
                {
                    MessageBoxDialog.Show("容量名称不可为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    LoadParts();
                    return;
                }
            }
            var oldNameS = new List<string>();
            Dictionary<string, string> temp = new Dictionary<string, string>();
            foreach (var item2 in _jianModel.PartAndUnits)
            {
                oldNameS.Add(item2.Key);
            }

            // A count mismatch between the old keys and the grid rows stops the save without a
            // message, since names are matched by index below.
            if (oldNameS.Count != pUs.Count)
            {
                return;
            }

            // Duplicate names, for example two rows named 一层, are refused and the grid is reloaded
            // from the unchanged model.
            var newNames = new HashSet<string>();
            foreach (var item in pUs)
            {
                if (!newNames.Add(item.Name))
                {
                    MessageBoxDialog.Show("容量名不可重复！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    LoadParts();
                    return;
                }
            }

            for (int i = 0; i < pUs.Count; i++)
            {
                if (temp.ContainsKey(pUs[i].Name))
                {
                    MessageBoxDialog.Show("容量名不可重复！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    LoadParts();
                    return;
                }
                temp.Add(pUs[i].Name, pUs[i].Unit);

                // Row i is taken as the edited form of the i-th old key, and each project's
                // settings move from the old key to the new one. Example: old key 一层 edited to 二层
                // moves both per-part entries of every project under 二层.
                if (pUs[i].Name != oldNameS[i])
                {
                    foreach (var project in _jianModel.Projects)
                    {
                        if (project.PartCheckAmountSettings.ContainsKey(oldNameS[i]))
                        {
                            var value = project.PartCheckAmountSettings[oldNameS[i]];
                            project.PartCheckAmountSettings.Remove(oldNameS[i]);
                            project.PartCheckAmountSettings.Add(pUs[i].Name, value);
                        }

                        if (project.PartTotalAmountSettings.ContainsKey(oldNameS[i]))
                        {
                            var value = project.PartTotalAmountSettings[oldNameS[i]];
                            project.PartTotalAmountSettings.Remove(oldNameS[i]);
                            project.PartTotalAmountSettings.Add(pUs[i].Name, value);
                        }
                    }
                }
            }

            // The rebuilt dictionary replaces the old one, so its order now follows the grid rows.
            _jianModel.PartAndUnits = temp;

            foreach (var item in pUs)
            {
                if (item.Name == string.Empty)
                {
                    item.Name = "(默认)";
                }
            }
        }

        private void DeletePartlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Deletes the parts of every selected row, refusing the whole deletion when the
            // default part is among the selected rows.
            if (PartSettingGridView.SelectedCells.Count == 0)
            {
                return;
            }

            var nameCol = PartSettingGridView.SelectedCells[0].OwningRow.Cells[PartSettingGridView_Name.Name].ColumnIndex;
            var partDatas = new List<PartData>();

            foreach (DataGridViewCell cell in PartSettingGridView.SelectedCells)
            {
                var partData = (PartData)cell.OwningRow.DataBoundItem;
                if (partData.Name == "(默认)")
                {
                    MessageBoxDialog.Show("默认容量不可删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }

                if (!partDatas.Contains(partData))
                {
                    partDatas.Add(partData);
                }
            }

            if (partDatas.HasLength())
            {
                foreach (var partData in partDatas)
                {
                    // A part is removed from the dictionary and from both per-part dictionaries of
                    // every project, so no setting is left under its name.
                    if (_jianModel.PartAndUnits.ContainsKey(partData.Name))
                    {
                        _jianModel.PartAndUnits.Remove(partData.Name);
                    }

                    //判断部位信息是否在projects里面，如果在，更新
                    foreach (var item in _jianModel.Projects)
                    {
                        if (item.PartCheckAmountSettings.ContainsKey(partData.Name))
                        {
                            item.PartCheckAmountSettings.Remove(partData.Name);
                        }

                        if (item.PartTotalAmountSettings.ContainsKey(partData.Name))
                        {
                            item.PartTotalAmountSettings.Remove(partData.Name);
                        }
                    }
                }
            }

            // The part grid is rebound from the reduced dictionary.
            LoadParts();
        }

        private void BatchSet()
        {
            // Opens one editor for a single-column selection of deviation, check amount or total
            // cells, then merges and reloads.
            if (ProjectGridView.SelectedCells.Count <= 0)
            {
                MessageBoxDialog.Show("请选择需批量设置的单元格！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;

            }
            // Every pair of selected cells is compared, so a selection spanning two columns is
            // refused before any dialog opens.
            foreach (DataGridViewCell cell1 in ProjectGridView.SelectedCells)
            {
                foreach (DataGridViewCell cell2 in ProjectGridView.SelectedCells)
                {
                    if (cell1.ColumnIndex != cell2.ColumnIndex)
                    {
                        MessageBoxDialog.Show("选择单列数据才可进行批量设置！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                        return;
                    }
                }
            }

            var currentCol = ProjectGridView.SelectedCells[0].ColumnIndex;

            if (ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex == currentCol)
            {
                EditSelectedRandom();
            }
            else if (ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_CheckAmountSetting.Name].ColumnIndex == currentCol)
            {
                EditSelectedCheckAmount();
            }
            else if (ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_TotalSetting.Name].ColumnIndex == currentCol)
            {
                EditSelectedTotalSetting();
            }

            // Runs even when the selected column has no editor, which still merges pending grid
            // values into the master.
            SaveProject();
            var partName = PartNameLabel.Text;
            if (partName != "...")
            {
                LoadProjects(partName);
            }
        }

        private void BatchSetlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BatchSet();

        }

        private void ProjectGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Moves the sheet cursor to the clicked project's row so the user sees where the
            // project comes from on the sheet.
            if (e.RowIndex == -1)
            {
                return;
            }

            if (!(ProjectGridView.SelectedCells.Count > 0))
            {
                MessageBoxDialog.Show("请选中行!", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            var gridView = (DataGridView)sender;
            var row = gridView.Rows[e.RowIndex];
            var jianViewProjectModel = (JianViewProjectModel)row.DataBoundItem;

            // Only the name, kind, row, check amount, deviation and total columns, or the row
            // header, move the sheet cursor.
            if (e.ColumnIndex != -1 &&
                e.ColumnIndex != row.Cells[ProjectGridView_Name.Name].ColumnIndex &&
                e.ColumnIndex != row.Cells[ProjectGridView_Type.Name].ColumnIndex &&
                e.ColumnIndex != row.Cells[ProjectGridView_RowNumber.Name].ColumnIndex &&
                e.ColumnIndex != row.Cells[ProjectGridView_CheckAmountSetting.Name].ColumnIndex &&
                e.ColumnIndex != row.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex &&
                e.ColumnIndex != row.Cells[ProjectGridView_TotalSetting.Name].ColumnIndex)
            {
                return;
            }

            var sheet = _jianModel.Sheet;
            // Starts at column 1 and stops before GetCols, taking the first cell whose area from
            // GetAreaOnPostion starts and ends on the same row. Example: column 1 merged over rows
            // 12 and 13 and column 2 single sends the cursor to row 12, column 2.
            for (int col = 1; col < _cell.GetCols(sheet); col++)
            {
                var cell = new CellPosition()
                {
                    Sheet = sheet,
                    Row = jianViewProjectModel.Row,
                    Col = col,
                };

                //找到这行的第一个单行格子
                var area = CellUtils.GetAreaOnPostion(_cell, cell);
                if (area.StartRow == area.EndRow)
                {
                    CellUtils.Goto(_cell, cell);
                    CellUtils.SelectRange(_cell, cell);
                    // Focus returns to the grid so keyboard use continues there after the sheet
                    // selection moved.
                    ProjectGridView.Focus();
                    break;
                }
            }
        }

        private void GetCollinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            // Guesses the capacity cell and four column settings from heading texts on the sheet
            // and shows them.
            var projectName = string.Empty;
            //查找容量
            var capacityLocation = GetCapacityLocation(_cell);

            //查找最小抽样
            var minCapcityPosition = GetFirstProjectColPosition(_cell, "抽样数量");

            // The minimum column is the column of the cell below the 抽样数量 heading, and the check
            // amount column is that of the cell two steps to its right; without the heading both
            // become null.
            int? checkamountCapcity = minCapcityPosition?.Col;

            var totalCapcityPosition = minCapcityPosition == null ? null : CellUtils.GetNextPosition(_cell, minCapcityPosition, CellUtils.NextPositionDirection.Right, 2);
            int? checkamountCol = totalCapcityPosition?.Col;
            var filterPosition = GetFirstProjectColPosition(_cell, "检查记录");

            var resultPosition = GetFirstProjectColPosition(_cell, "检查结果");

            _jianModel.CapacityPosition = capacityLocation;
            _jianModel.MinCheckAmountColumn = checkamountCapcity;
            _jianModel.CheckAmountColumn = checkamountCol;
            // Record and result columns come from the cells below the 检查记录 and 检查结果 headings; a
            // missing heading sets the column to null.
            _jianModel.RecordColumn = filterPosition?.Col;
            _jianModel.ResultColumn = resultPosition?.Col;
            if (_jianModel.CapacityPosition != null)
            {
                CapacityPositionTextBox.Text = $"{CellUtils.GetExcelColumnName(_jianModel.CapacityPosition.Col)}{_jianModel.CapacityPosition.Row}";
            }
            else
            {
                CapacityPositionTextBox.Text = string.Empty;
            }

            MinCheckAmountColumnTextBox.Text = _jianModel.MinCheckAmountColumn == null ? string.Empty : _jianModel.MinCheckAmountColumn.ToString();
            CheckAmountColumnTextBox.Text = _jianModel.CheckAmountColumn == null ? string.Empty : _jianModel.CheckAmountColumn.ToString();
            CheckRecordColumnTextBox.Text = _jianModel.RecordColumn == null ? string.Empty : _jianModel.RecordColumn.ToString();
            CheckResultColumnTextBox.Text = _jianModel.ResultColumn == null ? string.Empty : _jianModel.ResultColumn.ToString();

            // Total and pass amount columns are not guessed; this only shows the current total
            // column.
            SamplingColumnTextBox.Text = _jianModel.TotalColumn == null ? string.Empty : _jianModel.TotalColumn.ToString();
            ProjectGridView_TotalSetting.Visible = _jianModel.TotalColumn != null;

            LoadParts();


        }

        //获取容量坐标
        private CellPosition GetCapacityLocation(AxCELL50LibU.AxCell cell)
        {
            // Returns the next position to the right of the first cell whose text contains 检验批容量,
            // or null when no cell does.
            var cellPositions = CellUtils.GetCellPositions(cell, (int?)null);
            foreach (CellPosition cellPosition in cellPositions)
            {
                // Whitespace and line breaks are removed before matching, so a heading wrapped
                // over lines or padded with spaces still matches.
                var cellText = CellUtils.GetCellString(cell, cellPosition).Trim().Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
                if (cellText.Contains("检验批容量"))
                {
                    return CellUtils.GetNextPosition(cell, cellPosition, CellUtils.NextPositionDirection.Right);
                }
            }

            return null;
        }

        //获取第一个项目列的坐标位置:举例colKeyWord为抽样数量时，获取取样数量下第一个单元格坐标；当colKeyWord为检查记录时，检查记录下第一个单元格坐标
        private CellPosition GetFirstProjectColPosition(AxCELL50LibU.AxCell cell, string colKeyWord)
        {
            // Passes the control's current sheet to GetCellPositions, where GetCapacityLocation
            // passes null.
            int sheet = cell.GetCurSheet();
            var cellPositions = CellUtils.GetCellPositions(cell, sheet);
            foreach (CellPosition cellPosition in cellPositions)
            {
                var cellText = CellUtils.GetCellString(cell, cellPosition).Trim().Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
                if (cellText.Contains(colKeyWord))
                {
                    return CellUtils.GetNextPosition(cell, cellPosition, CellUtils.NextPositionDirection.Bottom);
                }
            }

            return null;
        }

        private void AutoFillRandomlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Fills the deviation of each selected deviation cell from the requirement text found
            // on the sheet row of its project.
            if (!(ProjectGridView.SelectedCells.Count > 0))
            {
                MessageBoxDialog.Show("请选中行!", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            var partName = PartNameLabel.Text == "(默认)" ? string.Empty : PartNameLabel.Text;
            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                if (cell.ColumnIndex != cell.OwningRow.Cells[ProjectGridView_RandomSetting.Name].ColumnIndex)
                {
                    continue;
                }
                var project = (JianViewProjectModel)cell.OwningRow.DataBoundItem;
                //自动计算偏差并自动填入
                var sheet = _jianModel.Sheet;
                //判断最小抽样列是否存在
                if (_jianModel.MinCheckAmountColumn == null)
                {
                    // Stops at the first row without a minimum column, with earlier rows already
                    // filled but not yet shown.
                    MessageBoxDialog.Show("请先设置最小抽样列！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
                // The requirement text is read one position left of the project's minimum check
                // amount cell, or two positions left when a total column exists.
                var minCheckAmountPos = new CellPosition
                {
                    Col = _jianModel.MinCheckAmountColumn.Value,
                    Row = project.Row,
                    Sheet = sheet,
                };
                //获得最小容量格值，按照规则填充偏差值
                var contentPos = CellUtils.GetNextPosition(_cell, minCheckAmountPos, CellUtils.NextPositionDirection.Left);
                if (_jianModel.TotalColumn != null)
                {
                    contentPos = CellUtils.GetNextPosition(_cell, contentPos, CellUtils.NextPositionDirection.Left);
                }
                var contentCellValue = CellUtils.GetCellString(_cell, contentPos);

                // The master project with the same row is updated, not the grid copy, so the
                // LoadProjects call at the end shows the new values.
                JianViewProjectModel theProject = null;
                foreach (var item in _jianModel.Projects)
                {
                    if (item.Row == project.Row)
                    {
                        theProject = item;
                        break;
                    }
                }

                if (theProject == null)
                {
                    MessageBoxDialog.Show("未找到对应数据！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
                // Text that SetRandom cannot parse leaves the project's deviation unchanged.
                SetRandom(theProject, partName, contentCellValue);
            }
            LoadProjects(partName);
        }

        /// <summary>
        /// Parses a tolerance text into four values: min, start, end, and the one stored as
        /// MaxValue, held in minStart.
        /// </summary>
        private void SetRandom(JianViewProjectModel project, string partName, string content)
        {
            //建立bool，n默认为false，当成功计算偏差值时赋为true
            bool isCorrect = false;
            //判断字符串并取出值，分别赋值给min、start、end、max
            double minStart = 0;
            double start = 0;
            double min = 0;
            double end = 0;
            double max = 0;
            double cNum = 0;

            // Normalises the text: full-width and plain tildes, 、 and full-width commas become
            // commas, the em dash a hyphen and full-width < a plain <; percent signs, plus signs
            // and every m or M are removed, so ≤10mm becomes ≤10.
            content = content.Replace("～", ",").
                Replace("—", "-").
                Replace("，", ",")
                .Replace("、",",")
                .Replace("%", "")
                .Replace("＜", "<")
                .Replace("m", "")
                .Replace("+", "")
                .Replace("~", ",")
                .Replace("％", "")
                .Replace("～", ",")
                .Replace("M", "")
                .Trim();

            // Branch order matters: a comma wins over every sign, and exactly two hyphens are
            // tested before ± and the comparison signs.
            if (content.Contains(","))
            {
                // Two numbers: the larger becomes end and the smaller start, MaxValue is 1.5 times
                // end, and min is start halved when not negative or times 1.5 when negative.
                // Example: 5～10 gives start 5, end 10, min 2.5, MaxValue 15; -3~3 gives start -3,
                // end 3, min -4.5, MaxValue 4.5.
                if (double.TryParse(content.Split(new[] { ',' })[0], out max) && double.TryParse(content.Split(new[] { ',' })[1], out cNum))
                {
                    if (max < cNum)
                    {
                        var t = max;
                        max = cNum;
                        cNum = t;
                    }

                    min = cNum < 0 ? cNum * 1.5 : cNum / 2;
                    start = cNum;
                    end = max;
                    minStart = max * 1.5;
                    isCorrect = true;
                }
            }
            else if (content.Contains("-") && content.Split(new[] { '-' }).Length - 1 == 2)
            {
                // Exactly two hyphens, as in -5-5 from -5—+5: the middle and last pieces give
                // start -5 and end 5, then min -7.5 and MaxValue 7.5.
                if (double.TryParse(content.Split(new[] { '-' })[1], out start) && double.TryParse(content.Split(new[] { '-' })[2], out end))
                {
                    start *= -1;
                    min = start * 1.5;
                    minStart = end * 1.5;
                    isCorrect = true;
                }
            }
            else if (content.Contains("±"))
            {
                //判断完整度
                content = content.Substring(content.IndexOf("±") + 1);
                // Symmetric range after ±: ±8 gives start -8, end 8, min -12, MaxValue 12.
                if (double.TryParse(content, out end))
                {
                    start = end * (-1);
                    min = start * 1.5;
                    minStart = end * 1.5;
                    isCorrect = true;
                }
            }
            else if (content.Contains("≤"))
            {
                // Upper bound only: ≤10 gives start 0, min 0, end 10, MaxValue 15.
                content = content.Substring(content.IndexOf("≤") + 1);
                if (double.TryParse(content, out end))
                {
                    start = 0;
                    min = 0;
                    minStart = end * 1.5;
                    isCorrect = true;
                }
            }
            else if (content.Contains("≥"))
            {
                // Lower bound only: ≥20 gives start 20, end 30, min 10, MaxValue 30.
                content = content.Substring(content.IndexOf("≥") + 1);
                if (double.TryParse(content, out start))
                {
                    end = start * 1.5;
                    min = start / 2;
                    minStart = end;
                    isCorrect = true;
                }
            }
            else if (content.Contains("≯"))
            {
                // Handled like ≤: ≯10 gives start 0, min 0, end 10, MaxValue 15.
                content = content.Substring(content.IndexOf("≯") + 1);
                if (double.TryParse(content, out end))
                {
                    start = 0;
                    min = 0;
                    minStart = end * 1.5;
                    isCorrect = true;
                }
            }
            else if (content.Contains("≮"))
            {
                // Handled like ≥: ≮20 gives start 20, end 30, min 10, MaxValue 30.
                content = content.Substring(content.IndexOf("≮") + 1);
                if (double.TryParse(content, out start))
                {
                    end = start * 1.5;
                    min = start / 2;
                    minStart = end;
                    isCorrect = true;
                }
            }
            else if (content.Contains("<"))
            {
                // Strict upper bound lowered by 0.01: <5 gives start 0, min 0, end 4.99, MaxValue
                // 7.485.
                content = content.Substring(content.IndexOf("<") + 1);
                if (double.TryParse(content, out end))
                {
                    min = 0;
                    start = 0;
                    end -= 0.01;
                    minStart = end * 1.5;
                    isCorrect = true;
                }
            }
            else if (content.Contains(">"))
            {
                // Strict lower bound raised by 0.01 before scaling: >4 gives start 4.01, min
                // 2.005, end 6.015, MaxValue 9.0225.
                content = content.Substring(content.IndexOf(">") + 1);
                if (double.TryParse(content, out end))
                {
                    end += 0.01;
                    min = end / 2;
                    start = end;
                    end *= 1.5;
                    minStart = end * 1.5;
                    isCorrect = true;
                }
            }
            else if (content.Contains("-"))
            {
                // One hyphen between numbers: 3-8 gives start 3, end 8, min 1.5, MaxValue 12. A
                // leading hyphen instead reads a single negative number: -6 gives start -6, end 0,
                // min -9, MaxValue 0.
                if (!string.IsNullOrEmpty(content.Split(new[] { '-' })[0]))
                {
                    if (double.TryParse(content.Split(new[] { '-' })[0], out start) && double.TryParse(content.Split(new[] { '-' })[1], out end))
                    {
                        min = start / 2;
                        minStart = end * 1.5;
                        isCorrect = true;
                    }
                }
                else
                {
                    if (double.TryParse(content, out start))
                    {
                        end = 0;
                        min = start * 1.5;
                        minStart = 0;
                        isCorrect = true;
                    }
                }
            }
            //只有数字则min=0，start=0，max=数字*1.5
            else if (double.TryParse(content, out end))
            {
                // Example: 6 gives start 0, min 0, end 6 and MaxValue 9; 0 or a negative number
                // leaves isCorrect false and writes nothing.
                if (end > 0)
                {
                    start = 0;
                    min = start * 1.5;
                    minStart = end * 1.5;
                    isCorrect = true;
                }
            }
            else
            {
                // Text matching no branch leaves isCorrect false, so these assignments never reach
                // the project.
                if (double.TryParse(content, out end)) min = 0;
                start = 0;
                minStart = end * 1.5;
            }

            // The project's setting is replaced only after a successful parse, with minStart going
            // to MaxValue.
            if (isCorrect)
            {
                var randomSetting = new RandomSetting
                {
                    EndValue = end,
                    MaxValue = minStart,
                    StartValue = start,
                    MinValue = min
                };
                project.RandomSetting = randomSetting;
            }
        }

        //使能样本列
        private void hasTotalcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // One check box drives the total link, the total settings column and the total text
            // box; unchecking also forgets the total column, and the grid is reloaded for the
            // current part.
            getTotallinkLabel.Visible = ProjectGridView_TotalSetting.Visible = SamplingColumnTextBox.Visible = hasTotalcheckBox.Checked;
            if (hasTotalcheckBox.Checked == false)
            {
                _jianModel.TotalColumn = null;
                SamplingColumnTextBox.Text = "";
            }
            var partName = PartNameLabel.Text;
            if (partName != "...")
            {
                LoadProjects(partName);
            }

        }

        private void getTotallinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Uses the control's current cursor cell rather than the selection; with no current
            // cell nothing changes.
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.TotalColumn = position.Col;
                SamplingColumnTextBox.Text = position.Col + "";
            }
        }

        private void getCapcityPositionlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Unlike the column links, a null current position is stored too and clears the
            // capacity display.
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

        private void getMinColumnlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same cursor-cell rule as getTotallinkLabel_LinkClicked, for the minimum check amount
            // column.
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.MinCheckAmountColumn = position.Col;
                MinCheckAmountColumnTextBox.Text = position.Col + "";
            }
        }

        private void getCheckAmountColumnlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same cursor-cell rule, for the check amount column.
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.CheckAmountColumn = position.Col;
                CheckAmountColumnTextBox.Text = position.Col + "";
            }
        }

        private void getCheckRecordColumnlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same cursor-cell rule, for the record column.
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.RecordColumn = position.Col;
                CheckRecordColumnTextBox.Text = position.Col + "";
            }
        }

        private void getCheckResultColumnlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same cursor-cell rule, for the result column.
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.ResultColumn = position.Col;
                CheckResultColumnTextBox.Text = position.Col + "";
            }
        }

        private void getPassAmountColumnlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same cursor-cell rule, for the pass amount column, which SaveButton_Click writes
            // only as an optional position.
            var position = CellUtils.GetCurrentPosition(_cell);
            if (position != null)
            {
                _jianModel.PassAmountColumn = position.Col;
                PassAmountColumnTextBox.Text = position.Col + "";
            }
        }

        private void PartSettingGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Reloads projects for the part whose row has become current; no current row, or a row
            // without a PartData, is ignored.
            if (PartSettingGridView.CurrentRow == null)
            {
                return;
            }

            var part = PartSettingGridView.CurrentRow.DataBoundItem as PartData;
            if (part == null)
            {
                return;
            }
            LoadProjects(part.Name);
        }

        /// <summary>
        /// Row type of the part grid: a part name, with the default part shown as (默认), and its
        /// unit, bound through the Name and Unit data properties.
        /// </summary>
        private class PartData
        {
            public string Name { get; set; }
            public string Unit { get; set; }
        }

        /// <summary>
        /// Editable state of one sheet: the capacity cell, the sheet-wide columns (null while
        /// unset), the sheet's projects and the part dictionary. Sheet is the sheet it was read
        /// from and the one SaveButton_Click writes back to.
        /// </summary>
        private class JianViewModel
        {
            public int Sheet { get; set; }
            public CellPosition CapacityPosition { get; set; }
            public int? TotalColumn { get; set; }
            public int? MinCheckAmountColumn { get; set; }
            public int? CheckAmountColumn { get; set; }
            public int? RecordColumn { get; set; }
            public int? ResultColumn { get; set; }
            public List<JianViewProjectModel> Projects { get; set; }

            public Dictionary<string, string> PartAndUnits { get; set; }

            public int? PassAmountColumn { get; set; }
        }

        /// <summary>
        /// One project row. Row is both its sheet row and its identity for matching; TotalSetting
        /// and CheckAmountSetting hold the selected part's values in the copies made by
        /// LoadProjects, while the per-part dictionaries hold every part's values in the master
        /// list.
        /// </summary>
        private class JianViewProjectModel
        {
            public bool IsPrimary { get; set; }
            public string Name { get; set; }
            public string Number { get; set; }
            public int Row { get; set; }
            public AmountSetting TotalSetting { get; set; }
            public AmountSetting CheckAmountSetting { get; set; }
            public RandomSetting RandomSetting { get; set; }
            public Dictionary<string, AmountSetting> PartTotalAmountSettings { get; set; }
            public Dictionary<string, AmountSetting> PartCheckAmountSettings { get; set; }
            public List<RandomItem> RandomAreas { get; set; }
            public bool ShowRandomAreaValueColumns { get; set; }
            public List<Random2Setting> MultiRandomSetting { get; set; }
        }


        private void BatchSetNumberlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Requires a selection inside the number column only, then edits all selected numbers
            // at once and reloads the grid for the current part.
            if (ProjectGridView.SelectedCells.Count <= 0)
            {
                MessageBoxDialog.Show("请选择需批量设置的单元格！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;

            }
            foreach (DataGridViewCell cell1 in ProjectGridView.SelectedCells)
            {
                foreach (DataGridViewCell cell2 in ProjectGridView.SelectedCells)
                {
                    if (cell1.ColumnIndex != cell2.ColumnIndex)
                    {
                        MessageBoxDialog.Show("选择单列数据才可进行批量设置！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                        return;
                    }
                }
            }

            var currentCol = ProjectGridView.SelectedCells[0].ColumnIndex;

            if (ProjectGridView.SelectedCells[0].OwningRow.Cells[ProjectGridView_Number.Name].ColumnIndex == currentCol)
            {
                EditSelectedNumber();
            }
            else
            {
                MessageBoxDialog.Show("请选中编号列！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            var partName = PartNameLabel.Text;
            if (partName != "...")
            {
                LoadProjects(partName);
            }
        }

        private void AddPrimaryProjectsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Turns the rows of the sheet selection into primary projects.
            AddProject(true);
        }

        private void AddCommonProjectsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Turns the rows of the sheet selection into general projects.
            AddProject(false);
        }

        private void GetNumberLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetNumberTextFromCell();
        }

        private void Cell_SheetChanged(object sender, AxCELL50LibU._DCell2000Events_SheetChangedEvent e)
        {
            // Rebinds only on a real sheet change, since _jianModel holds one sheet's projects;
            // the switch drops edits of the old sheet that were not saved.
            if (e.oldsheet == e.newsheet)
            {
                return;
            }
            BindJianModel();
        }


        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form; the key is still passed on to the base handling.
            if (keyData == Keys.Escape)
            {
                Close();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        public void SetCell(AxCELL50LibU.AxCell cell)
        {
            // Runs through the form's Invoke. The old control's SheetChanged handler is removed
            // first so it can no longer rebind this form; a new control is bound before its
            // handler is attached, and a null control hides both panels instead of binding.
            this.Invoke(() =>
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

                    BindJianModel();
                    _cell.SheetChanged += Cell_SheetChanged;
                }
                else
                {
                    DataPanel.Visible = false;
                    TopPanel.Visible = false;
                }
            });

        }
    }
}
