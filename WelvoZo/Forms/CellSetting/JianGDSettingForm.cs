using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using BraroRia;
using BraroRia.Jians.JianGD;
using BraroRia.Links;
using BraroRia.Models.Jians;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    /// <summary>
    /// 合格评定批范围（工登）设置：容量格、各管理列、部位与单位、检查项目及其样本量、随机数和范围计算公式。
    /// Like JianTFSettingForm it edits the projects of the current sheet only; projects stored for
    /// other sheets are kept on save. Amount settings are edited for the part chosen in the part
    /// list. The formula variables of the template are edited through ShowFormulaVariables.
    /// </summary>
    public partial class JianGDSettingForm : Form
    {
        #region 域
        private ICommandSender _commandSender;
        private ILogFactory _logFactory;
        private AxCell _cell;
        private bool _isEditor;
        private bool _canManageFormulaVariables;
        private JianViewModel _jianModel;
        #endregion

        #region 构造函数
        public JianGDSettingForm(ICommandSender commandSender, ILogFactory logFactory, bool isEditor)
        {
            _commandSender = commandSender;
            _logFactory = logFactory;
            _isEditor = isEditor;
            InitializeComponent();
            ProjectGridView.AutoGenerateColumns = false;
            // Clearing the whole setting is an editor action.
            ClearButton.Visible = _isEditor;
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 指向新的表格；为 null 时隐藏设置区。
        /// The SheetChanged handler follows the cell, the same way as in JianTFSettingForm.
        /// </summary>
        public void SetCell(AxCell cell)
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
                        BindJianModel();
                    }
                    catch (Exception ex)
                    {
                        _logFactory.Create<JianGDSettingForm>().Error(ex);
                        throw;
                    }
                    _cell.SheetChanged += Cell_SheetChanged;
                }
                else
                {
                    DataPanel.Visible = false;
                    TopPanel.Visible = false;
                }
            }));
        }

        /// <summary>
        /// 是否允许管理公式变量（新增、删除、改名和定位）；不允许时仍可填写变量值。
        /// </summary>
        public void SetFormulaVariableManagementPermission(bool canManage)
        {
            _canManageFormulaVariables = canManage;
        }

        /// <summary>
        /// 显示模板的范围计算变量，填写（管理员还可编辑）后写回表格。
        /// Returns true when the dialog is confirmed: every variable then has a position and a
        /// value, the values are written to their cells and, for a manager, the variable list is
        /// saved. Cancelling returns false and changes nothing.
        /// </summary>
        public static bool ShowFormulaVariables(AxCell cell, bool canManage, IWin32Window owner)
        {
            using (var dialog = new FormulaVariableDialog(cell, canManage))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                return dialog.ShowDialog(owner) == DialogResult.OK;
            }
        }
        #endregion

        #region 方法
        private JianViewModel GetJianViewModel(AxCell cell, int sheet)
        {
            var jian = JianGDUtils.IsJian(cell) ? JianGDUtils.GetJian(cell) : null;
            var jianView = new JianViewModel()
            {
                Sheet = sheet,
                CapacityPosition = jian?.CapacityPosition,
                PartAndUnits = jian?.PartAndUnits ?? new Dictionary<string, string>(),
                Projects = new List<JianViewProjectModel>(),
            };
            // The empty key is the default part; it is always present.
            if (!jianView.PartAndUnits.ContainsKey(string.Empty))
            {
                jianView.PartAndUnits.Add(string.Empty, string.Empty);
            }
            var projects = jian?.Projects?.FindAll(m => GetProjectSheet(m) == sheet);
            if (projects?.Count > 0)
            {
                // Columns are shared by every project of a sheet, so the first one that has a
                // position gives the column.
                foreach (var project in projects)
                {
                    jianView.TotalColumn = jianView.TotalColumn ?? project.TotalPosition?.Col;
                    jianView.MinCheckAmountColumn = jianView.MinCheckAmountColumn ?? project.MinCheckAmountPosition?.Col;
                    jianView.CheckAmountColumn = jianView.CheckAmountColumn ?? project.CheckAmountPosition?.Col;
                    jianView.ResultColumn = jianView.ResultColumn ?? project.ResultPosition?.Col;
                    jianView.PassAmountColumn = jianView.PassAmountColumn ?? project.PassAmountPosition?.Col;
                    jianView.RecordStartColumn = jianView.RecordStartColumn ?? project.RecordArea?.StartCol;
                    jianView.RecordEndColumn = jianView.RecordEndColumn ?? project.RecordArea?.EndCol;
                    jianView.Projects.Add(new JianViewProjectModel()
                    {
                        Name = project.Name,
                        Number = project.Number,
                        IsPrimary = project.IsPrimary,
                        Row = GetProjectRow(project).Value,
                        PartTotalAmountSettings = project.PartTotalAmountSettings ?? new Dictionary<string, AmountSetting>(),
                        PartCheckAmountSettings = project.PartCheckAmountSettings ?? new Dictionary<string, AmountSetting>(),
                        RandomSetting = project.RandomSetting,
                        FormulaSetting = project.FormulaSetting,
                        MultipleRandomSettings = project.MultipleRandomSettings,
                    });
                }
            }
            return jianView;
        }

        /// <summary>
        /// 项目所在页：取第一个存在的管理格
        /// </summary>
        private static int? GetProjectSheet(ProjectGD project)
        {
            return project.CheckAmountPosition?.Sheet ?? project.ResultPosition?.Sheet ?? project.RecordArea?.Sheet
                ?? project.TotalPosition?.Sheet ?? project.MinCheckAmountPosition?.Sheet ?? project.PassAmountPosition?.Sheet;
        }

        private static int? GetProjectRow(ProjectGD project)
        {
            return project.CheckAmountPosition?.Row ?? project.ResultPosition?.Row ?? project.RecordArea?.StartRow
                ?? project.TotalPosition?.Row ?? project.MinCheckAmountPosition?.Row ?? project.PassAmountPosition?.Row;
        }

        private void BindJianModel()
        {
            _jianModel = GetJianViewModel(_cell, _cell.GetCurSheet());
            CapacityPositionTextBox.Text = _jianModel.CapacityPosition != null
                ? $"{CellUtils.GetExcelColumnName(_jianModel.CapacityPosition.Col)}{_jianModel.CapacityPosition.Row}"
                : string.Empty;
            TotalColumnTextBox.Text = _jianModel.TotalColumn?.ToString() ?? string.Empty;
            MinCheckAmountColumnTextBox.Text = _jianModel.MinCheckAmountColumn?.ToString() ?? string.Empty;
            CheckAmountColumnTextBox.Text = _jianModel.CheckAmountColumn?.ToString() ?? string.Empty;
            RecordColumnTextBox.Text = _jianModel.RecordStartColumn.HasValue
                ? $"{_jianModel.RecordStartColumn}-{_jianModel.RecordEndColumn}"
                : string.Empty;
            ResultColumnTextBox.Text = _jianModel.ResultColumn?.ToString() ?? string.Empty;
            PassAmountColumnTextBox.Text = _jianModel.PassAmountColumn?.ToString() ?? string.Empty;
            LoadParts();
            ReLoadProjects();
        }

        private void LoadParts()
        {
            var selected = PartComboBox.SelectedItem as string;
            PartComboBox.Items.Clear();
            foreach (var part in _jianModel.PartAndUnits)
            {
                PartComboBox.Items.Add(part.Key);
            }
            // The default part is shown as "(默认)" through Format; it is listed first.
            var index = selected != null ? PartComboBox.Items.IndexOf(selected) : -1;
            PartComboBox.SelectedIndex = Math.Max(index, PartComboBox.Items.IndexOf(string.Empty));
        }

        private string CurrentPartName
        {
            get { return PartComboBox.SelectedItem as string ?? string.Empty; }
        }

        private void ReLoadProjects()
        {
            var firstDisplayedScrollingRowIndex = ProjectGridView.FirstDisplayedScrollingRowIndex;
            ProjectGridView.DataSource = null;
            if (_jianModel.Projects.Count > 0)
            {
                // Primary projects first, each group in sheet row order.
                _jianModel.Projects.Sort((x, y) => x.IsPrimary == y.IsPrimary ? x.Row - y.Row : (x.IsPrimary ? -1 : 1));
                ProjectGridView.DataSource = new List<JianViewProjectModel>(_jianModel.Projects);
                if (firstDisplayedScrollingRowIndex >= 0 && firstDisplayedScrollingRowIndex < ProjectGridView.Rows.Count)
                {
                    ProjectGridView.FirstDisplayedScrollingRowIndex = firstDisplayedScrollingRowIndex;
                }
            }
            ProjectGridView.Refresh();
        }

        /// <summary>
        /// 选区左侧列作为项目名称，每个合并主格一行，同一行多列文字合并为一个名称。
        /// </summary>
        private Dictionary<CellPosition, string> GetSelectPostionAndName(AxCell cell)
        {
            var values = new Dictionary<CellPosition, string>();
            var selectArea = CellUtils.GetSelectedArea(cell);
            if (selectArea == null)
            {
                return values;
            }
            var rows = new List<CellPosition>();
            for (int row = selectArea.StartRow; row <= selectArea.EndRow; row++)
            {
                var position = CellUtils.GetMergeRangePostion(cell, new CellPosition() { Col = selectArea.EndCol, Row = row, Sheet = selectArea.Sheet });
                if (!rows.Exists(m => m.EqualPosition(position)))
                {
                    rows.Add(position);
                }
            }
            foreach (var rowPosition in rows)
            {
                var texts = new List<CellPosition>();
                for (int col = selectArea.StartCol; col <= selectArea.EndCol; col++)
                {
                    var position = CellUtils.GetMergeRangePostion(cell, new CellPosition() { Col = col, Row = rowPosition.Row, Sheet = rowPosition.Sheet });
                    if (!texts.Exists(m => m.EqualPosition(position)))
                    {
                        texts.Add(position);
                    }
                }
                var text = string.Empty;
                foreach (var position in texts)
                {
                    text += CellUtils.GetCellString(cell, position);
                }
                values.Add(rowPosition, text.Replace(Environment.NewLine, string.Empty));
            }
            return values;
        }

        private void AddProject(bool isPrimary)
        {
            var selectArea = CellUtils.GetSelectedArea(_cell);
            CellUtils.SetBackgroundColor(_cell, selectArea, CellColors.JianProjectBackgroundColor);
            foreach (var item in GetSelectPostionAndName(_cell))
            {
                // A row that already has a project is renamed and retyped in place.
                var project = _jianModel.Projects.XFind(m => m.Row == item.Key.Row);
                if (project != null)
                {
                    project.Name = item.Value;
                    project.IsPrimary = isPrimary;
                }
                else
                {
                    _jianModel.Projects.Add(new JianViewProjectModel()
                    {
                        Row = item.Key.Row,
                        Name = item.Value,
                        Number = string.Empty,
                        IsPrimary = isPrimary,
                        PartTotalAmountSettings = new Dictionary<string, AmountSetting>(),
                        PartCheckAmountSettings = new Dictionary<string, AmountSetting>(),
                    });
                }
            }
            ReLoadProjects();
        }

        private List<JianViewProjectModel> GetSelectedProjects()
        {
            var projects = new List<JianViewProjectModel>();
            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                var project = (JianViewProjectModel)cell.OwningRow.DataBoundItem;
                if (!projects.Contains(project))
                {
                    projects.Add(project);
                }
            }
            return projects;
        }

        private void DeleteSelectedProjects()
        {
            var projects = GetSelectedProjects();
            if (projects.Count == 0)
            {
                return;
            }
            if (MessageBoxDialog.Show(this, $"确定删除选中的{projects.Count}个项目？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.OK)
            {
                foreach (var project in projects)
                {
                    _jianModel.Projects.Remove(project);
                }
                ReLoadProjects();
            }
        }

        /// <summary>
        /// 选区第一个格；A1 视为未选择
        /// </summary>
        private CellPosition GetSelectedPosition()
        {
            var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
            if (positions.Count == 0 || (positions[0].Row == 1 && positions[0].Col == 1))
            {
                throw new BizException("请先选中表格位置");
            }
            return positions[0];
        }

        /// <summary>
        /// 用当前部位的样本量设置打开数量对话框，确定后写入所有选中行。
        /// </summary>
        private void EditSelectedAmount(bool isTotal)
        {
            var projects = GetSelectedProjects();
            if (projects.Count == 0)
            {
                return;
            }
            var partName = CurrentPartName;
            var settings = isTotal ? projects[0].PartTotalAmountSettings : projects[0].PartCheckAmountSettings;
            AmountSetting setting;
            settings.TryGetValue(partName, out setting);
            using (var dialog = new JianPageCheckNumberEditDialog(setting?.Type == AmountSettingType.Full, setting?.Type == AmountSettingType.Tally,
                setting?.Multiple, setting?.MinAmount, setting?.Type == AmountSettingType.Amount ? setting.Amount : null, setting?.BetweenAmount))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                foreach (var project in projects)
                {
                    var target = isTotal ? project.PartTotalAmountSettings : project.PartCheckAmountSettings;
                    AmountSetting newSetting = null;
                    if (dialog.IsCheckFull)
                    {
                        newSetting = new AmountSetting() { Type = AmountSettingType.Full };
                    }
                    else if (dialog.IsTally)
                    {
                        newSetting = new AmountSetting() { Type = AmountSettingType.Tally };
                    }
                    else if (dialog.CheckNumber != null)
                    {
                        newSetting = new AmountSetting() { Type = AmountSettingType.Amount, Amount = dialog.CheckNumber.Value };
                    }
                    else if (dialog.CheckNumber2 != null)
                    {
                        newSetting = new AmountSetting() { Type = AmountSettingType.Between, BetweenAmount = dialog.CheckNumber2.Value };
                    }
                    else if (dialog.CheckMultiple != null)
                    {
                        newSetting = new AmountSetting() { Type = AmountSettingType.Multiple, Multiple = dialog.CheckMultiple.Value, MinAmount = dialog.MinCheckNumber };
                    }
                    target[partName] = newSetting;
                }
            }
            ProjectGridView.Refresh();
        }

        private void EditSelectedRandom()
        {
            var projects = GetSelectedProjects();
            if (projects.Count == 0)
            {
                return;
            }
            var setting = projects[0].RandomSetting;
            using (var dialog = new JianPageRandomEditDialog(setting?.StartValue, setting?.EndValue, setting?.MinValue, setting?.MaxValue))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var project in projects)
                    {
                        project.RandomSetting = new RandomSetting()
                        {
                            StartValue = dialog.StartValue,
                            EndValue = dialog.EndValue,
                            MinValue = dialog.MinValue,
                            MaxValue = dialog.MaxValue,
                        };
                    }
                }
            }
            ProjectGridView.Refresh();
        }

        /// <summary>
        /// 编辑范围计算公式；公式为空表示不用公式。
        /// The formula is test-calculated with every variable set to 1, so a wrong comparator,
        /// bracket or unknown variable is reported before it is stored.
        /// </summary>
        private void EditSelectedFormula()
        {
            var projects = GetSelectedProjects();
            if (projects.Count == 0)
            {
                return;
            }
            var setting = projects[0].FormulaSetting;
            var variableNames = JianGDFormula.GetVariables(_cell).Mapping(m => m.Name);
            using (var dialog = new EditTextDialog("范围计算公式", "公式（如 ＞{E10-E09}）;倍数", setting == null ? string.Empty : $"{setting.Formula};{setting.Multiplier}", text =>
            {
                if (string.IsNullOrEmpty(text))
                {
                    return true;
                }
                try
                {
                    JianGDFormula.Calculate(ParseFormulaSetting(text), name =>
                    {
                        if (!variableNames.Contains(name))
                        {
                            throw new FormatException($"变量{{{name}}}不存在");
                        }
                        return 1;
                    });
                    return true;
                }
                catch (FormatException ex)
                {
                    MessageBoxDialog.Show(this, ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return false;
                }
            }))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var project in projects)
                    {
                        project.FormulaSetting = string.IsNullOrEmpty(dialog.Content) ? null : ParseFormulaSetting(dialog.Content);
                    }
                }
            }
            ProjectGridView.Refresh();
        }

        /// <summary>
        /// “公式;倍数”，倍数省略时为 1.5
        /// </summary>
        private static JianGDFormulaSetting ParseFormulaSetting(string text)
        {
            var setting = new JianGDFormulaSetting();
            var index = text.LastIndexOf(';');
            double multiplier;
            if (index >= 0 && double.TryParse(text.Substring(index + 1), out multiplier))
            {
                setting.Formula = text.Substring(0, index).Trim();
                setting.Multiplier = multiplier;
            }
            else
            {
                setting.Formula = text.Trim();
            }
            return setting;
        }

        private static string AmountSettingText(AmountSetting setting)
        {
            if (setting == null)
            {
                return string.Empty;
            }
            switch (setting.Type)
            {
                case AmountSettingType.Full:
                    return "全";
                case AmountSettingType.Tally:
                    return "计数抽样";
                case AmountSettingType.Amount:
                    return setting.Amount?.ToString();
                case AmountSettingType.Between:
                    return $"两井之间{setting.BetweenAmount}";
                case AmountSettingType.Multiple:
                    return setting.MinAmount != null ? $"{setting.Multiple}倍,不小于{setting.MinAmount}" : $"{setting.Multiple}倍";
                default:
                    return string.Empty;
            }
        }

        private CellPosition ProjectPosition(int? col, int row)
        {
            return col.HasValue ? new CellPosition() { Col = col.Value, Row = row, Sheet = _jianModel.Sheet } : null;
        }

        private void SaveProjects()
        {
            if (_jianModel.CapacityPosition == null)
            {
                throw new BizException("请设置容量坐标");
            }
            if (!_jianModel.CheckAmountColumn.HasValue)
            {
                throw new BizException("请设置抽样列");
            }
            if (!_jianModel.RecordStartColumn.HasValue)
            {
                throw new BizException("请设置记录列");
            }
            if (!_jianModel.ResultColumn.HasValue)
            {
                throw new BizException("请设置结果列");
            }
            // The stored model is reused, so projects of other sheets survive the save.
            var jian = JianGDUtils.GetJian(_cell) ?? new JianGD();
            jian.CapacityPosition = _jianModel.CapacityPosition;
            jian.PartAndUnits = _jianModel.PartAndUnits;
            jian.Projects = jian.Projects?.FindAll(m => GetProjectSheet(m) != _jianModel.Sheet) ?? new List<ProjectGD>();
            foreach (var view in _jianModel.Projects)
            {
                jian.Projects.Add(new ProjectGD()
                {
                    Name = view.Name,
                    Number = view.Number,
                    IsPrimary = view.IsPrimary,
                    PartTotalAmountSettings = view.PartTotalAmountSettings,
                    PartCheckAmountSettings = view.PartCheckAmountSettings,
                    RandomSetting = view.RandomSetting,
                    FormulaSetting = view.FormulaSetting,
                    MultipleRandomSettings = view.MultipleRandomSettings,
                    TotalPosition = ProjectPosition(_jianModel.TotalColumn, view.Row),
                    MinCheckAmountPosition = ProjectPosition(_jianModel.MinCheckAmountColumn, view.Row),
                    CheckAmountPosition = ProjectPosition(_jianModel.CheckAmountColumn, view.Row),
                    ResultPosition = ProjectPosition(_jianModel.ResultColumn, view.Row),
                    PassAmountPosition = ProjectPosition(_jianModel.PassAmountColumn, view.Row),
                    RecordArea = new CellArea()
                    {
                        Sheet = _jianModel.Sheet,
                        StartCol = _jianModel.RecordStartColumn.Value,
                        EndCol = _jianModel.RecordEndColumn ?? _jianModel.RecordStartColumn.Value,
                        StartRow = view.Row,
                        EndRow = view.Row,
                    },
                });
            }
            JianGDUtils.SaveJian(_cell, jian);
            // The capacity cell is marked and freed of variables and links, as for the other
            // checklist formats; the tip tells the user to double-click it when there are parts.
            CellUtils.SetBackgroundColor(_cell, _jianModel.CapacityPosition, CellColors.JianCapacityBackgroundColor);
            CellUtils.DeleteCellVar(_cell, _jianModel.CapacityPosition);
            LinkUtils.DeleteCellLinkModel(_cell, _jianModel.CapacityPosition);
            _cell.SetCellTip(_jianModel.CapacityPosition.Col, _jianModel.CapacityPosition.Row, _jianModel.CapacityPosition.Sheet,
                _jianModel.PartAndUnits.Count > 1 ? "双击本格填写容量" : string.Empty);
        }
        #endregion

        #region 事件处理器
        private void Cell_SheetChanged(object sender, _DCell2000Events_SheetChangedEvent e)
        {
            if (e.oldsheet == e.newsheet)
            {
                return;
            }
            BindJianModel();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            ProjectGridView.EndEdit();
            SaveProjects();
            MessageBoxDialog.Show(this, "保存成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            if (MessageBoxDialog.Show(this, "确定要清除检验批设置？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.OK)
            {
                JianGDUtils.ClearJian(_cell);
                this.Close();
            }
        }

        private void PartManagerButton_Click(object sender, EventArgs e)
        {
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

        private void FormulaVariablesButton_Click(object sender, EventArgs e)
        {
            ShowFormulaVariables(_cell, _canManageFormulaVariables, this);
        }

        private void GetCapacityLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _jianModel.CapacityPosition = GetSelectedPosition();
            CapacityPositionTextBox.Text = $"{CellUtils.GetExcelColumnName(_jianModel.CapacityPosition.Col)}{_jianModel.CapacityPosition.Row}";
        }

        private void GetColumnLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var col = GetSelectedPosition().Col;
            if (sender == GetTotalColumnLinkLabel)
            {
                _jianModel.TotalColumn = col;
                TotalColumnTextBox.Text = col.ToString();
            }
            else if (sender == GetMinCheckAmountColumnLinkLabel)
            {
                _jianModel.MinCheckAmountColumn = col;
                MinCheckAmountColumnTextBox.Text = col.ToString();
            }
            else if (sender == GetCheckAmountColumnLinkLabel)
            {
                _jianModel.CheckAmountColumn = col;
                CheckAmountColumnTextBox.Text = col.ToString();
            }
            else if (sender == GetResultColumnLinkLabel)
            {
                _jianModel.ResultColumn = col;
                ResultColumnTextBox.Text = col.ToString();
            }
            else if (sender == GetPassAmountColumnLinkLabel)
            {
                _jianModel.PassAmountColumn = col;
                PassAmountColumnTextBox.Text = col.ToString();
            }
        }

        /// <summary>
        /// 记录列取选区的起止列，每个项目的记录区域为其所在行的这几列。
        /// </summary>
        private void GetRecordColumnLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetSelectedPosition();
            var area = CellUtils.GetSelectedArea(_cell);
            _jianModel.RecordStartColumn = area.StartCol;
            _jianModel.RecordEndColumn = area.EndCol;
            RecordColumnTextBox.Text = $"{area.StartCol}-{area.EndCol}";
        }

        private void AddPrimaryProjectsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AddProject(true);
        }

        private void AddCommonProjectsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AddProject(false);
        }

        private void DeleteProjectsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DeleteSelectedProjects();
        }

        private void PartComboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            if (string.IsNullOrEmpty(e.ListItem as string))
            {
                e.Value = "(默认)";
            }
        }

        private void PartComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The amount columns show the settings of the chosen part.
            ReLoadProjects();
        }

        private void ProjectGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var project = (JianViewProjectModel)ProjectGridView.Rows[e.RowIndex].DataBoundItem;
            if (project == null)
            {
                return;
            }
            AmountSetting setting;
            if (e.ColumnIndex == ProjectGridView_IsPrimary.Index)
            {
                e.Value = project.IsPrimary ? "主控项目" : "一般项目";
            }
            else if (e.ColumnIndex == ProjectGridView_TotalSetting.Index)
            {
                project.PartTotalAmountSettings.TryGetValue(CurrentPartName, out setting);
                e.Value = AmountSettingText(setting);
            }
            else if (e.ColumnIndex == ProjectGridView_CheckAmountSetting.Index)
            {
                project.PartCheckAmountSettings.TryGetValue(CurrentPartName, out setting);
                e.Value = AmountSettingText(setting);
            }
            else if (e.ColumnIndex == ProjectGridView_RandomSetting.Index)
            {
                var random = project.RandomSetting;
                e.Value = random == null ? string.Empty : $"{random.MinValue};{random.StartValue};{random.EndValue};{random.MaxValue}";
            }
            else if (e.ColumnIndex == ProjectGridView_Formula.Index)
            {
                e.Value = project.FormulaSetting == null ? string.Empty : $"{project.FormulaSetting.Formula} ×{project.FormulaSetting.Multiplier}";
            }
        }

        private void ProjectGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // Only cells of the clicked column stay selected, so a batch edit is one column.
            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                if (cell.ColumnIndex != e.ColumnIndex)
                {
                    cell.Selected = false;
                }
            }
            if (e.ColumnIndex == ProjectGridView_TotalSetting.Index)
            {
                EditSelectedAmount(true);
            }
            else if (e.ColumnIndex == ProjectGridView_CheckAmountSetting.Index)
            {
                EditSelectedAmount(false);
            }
            else if (e.ColumnIndex == ProjectGridView_RandomSetting.Index)
            {
                EditSelectedRandom();
            }
            else if (e.ColumnIndex == ProjectGridView_Formula.Index)
            {
                EditSelectedFormula();
            }
        }

        private void ProjectGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && !ProjectGridView.IsCurrentCellInEditMode)
            {
                DeleteSelectedProjects();
            }
        }

        private void JianGDSettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_cell != null)
            {
                _cell.SheetChanged -= Cell_SheetChanged;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region 子类
        /// <summary>
        /// 当前页的一个检查项目；Row 为其所在行，也是项目的键。
        /// </summary>
        private class JianViewProjectModel
        {
            public bool IsPrimary { get; set; }
            public string Name { get; set; }
            public string Number { get; set; }
            public int Row { get; set; }
            public Dictionary<string, AmountSetting> PartTotalAmountSettings { get; set; }
            public Dictionary<string, AmountSetting> PartCheckAmountSettings { get; set; }
            public RandomSetting RandomSetting { get; set; }
            public JianGDFormulaSetting FormulaSetting { get; set; }
            public List<PositionRandomSetting> MultipleRandomSettings { get; set; }
        }

        /// <summary>
        /// 一页的编辑状态，各列对该页所有项目相同，未设置为 null。
        /// </summary>
        private class JianViewModel
        {
            public int Sheet { get; set; }
            public CellPosition CapacityPosition { get; set; }
            public Dictionary<string, string> PartAndUnits { get; set; }
            public int? TotalColumn { get; set; }
            public int? MinCheckAmountColumn { get; set; }
            public int? CheckAmountColumn { get; set; }
            public int? RecordStartColumn { get; set; }
            public int? RecordEndColumn { get; set; }
            public int? ResultColumn { get; set; }
            public int? PassAmountColumn { get; set; }
            public List<JianViewProjectModel> Projects { get; set; }
        }

        /// <summary>
        /// 范围计算变量：名称、位置、说明与当前值。
        /// Values are written to the variable cells only on OK; a manager may also add variables
        /// from the selected cell, delete them and change names and descriptions.
        /// </summary>
        private class FormulaVariableDialog : DialogBase
        {
            private AxCell _cell;
            private bool _canManage;
            private List<VariableRow> _rows;
            private DataGridView VariableGridView;
            private DataGridViewTextBoxColumn VariableGridView_Name;
            private DataGridViewTextBoxColumn VariableGridView_Position;
            private DataGridViewTextBoxColumn VariableGridView_Description;
            private DataGridViewTextBoxColumn VariableGridView_Value;
            private Panel ButtonPanel;
            private Button AddButton;
            private Button DeleteButton;
            private Button SubmitButton;

            public FormulaVariableDialog(AxCell cell, bool canManage)
            {
                _cell = cell;
                _canManage = canManage;
                InitializeComponent();
                _rows = JianGDFormula.GetVariables(cell).Mapping(m => new VariableRow()
                {
                    Name = m.Name,
                    Description = m.Description,
                    Position = m.Position,
                    Value = m.Position != null ? CellUtils.GetCellString(cell, m.Position) : string.Empty,
                });
                AddButton.Visible = canManage;
                DeleteButton.Visible = canManage;
                VariableGridView_Name.ReadOnly = !canManage;
                VariableGridView_Description.ReadOnly = !canManage;
                Bind();
            }

            protected override bool HandleEnterKey => false;

            private void Bind()
            {
                VariableGridView.DataSource = null;
                VariableGridView.DataSource = new List<VariableRow>(_rows);
            }

            private void AddButton_Click(object sender, EventArgs e)
            {
                var positions = CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell));
                if (positions.Count == 0)
                {
                    throw new BizException("请先选中表格位置");
                }
                var position = positions[0];
                if (_rows.Exists(m => position.EqualPosition(m.Position)))
                {
                    throw new BizException("你选中的表格位置已被占用");
                }
                // A new variable is named after its cell, e.g. {E10}.
                var name = $"{CellUtils.GetExcelColumnName(position.Col)}{position.Row}";
                while (_rows.Exists(m => m.Name == name))
                {
                    name += "1";
                }
                _rows.Add(new VariableRow()
                {
                    Name = name,
                    Position = position,
                    Value = CellUtils.GetCellString(_cell, position),
                });
                Bind();
            }

            private void DeleteButton_Click(object sender, EventArgs e)
            {
                foreach (DataGridViewCell cell in VariableGridView.SelectedCells)
                {
                    _rows.Remove((VariableRow)cell.OwningRow.DataBoundItem);
                }
                Bind();
            }

            private void SubmitButton_Click(object sender, EventArgs e)
            {
                VariableGridView.EndEdit();
                foreach (var row in _rows)
                {
                    if (string.IsNullOrEmpty(row.Name) || row.Name.IndexOfAny(new[] { '{', '}' }) >= 0)
                    {
                        throw new BizException("变量名不能为空，且不能包含{}");
                    }
                    if (_rows.FindAll(m => m.Name == row.Name).Count > 1)
                    {
                        throw new BizException($"变量名{row.Name}重复");
                    }
                    if (row.Position == null)
                    {
                        throw new BizException($"变量{row.Name}未设置位置");
                    }
                    if (StringUtils.IsNullOrWhiteSpace(row.Value))
                    {
                        throw new BizException($"请填写变量{row.Name}的值");
                    }
                }
                foreach (var row in _rows)
                {
                    CellUtils.SetCellString(_cell, row.Position, row.Value);
                }
                if (_canManage)
                {
                    JianGDFormula.SaveVariables(_cell, _rows.Mapping(m => new JianGDVariable()
                    {
                        Name = m.Name,
                        Position = m.Position,
                        Description = m.Description,
                    }));
                }
                this.DialogResult = DialogResult.OK;
            }

            private void VariableGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
            {
                if (e.RowIndex < 0 || e.ColumnIndex != VariableGridView_Position.Index)
                {
                    return;
                }
                var row = (VariableRow)VariableGridView.Rows[e.RowIndex].DataBoundItem;
                e.Value = row?.Position == null ? "-" : $"{CellUtils.GetExcelColumnName(row.Position.Col)}{row.Position.Row}";
            }

            private void InitializeComponent()
            {
                this.VariableGridView = new DataGridView();
                this.VariableGridView_Name = new DataGridViewTextBoxColumn();
                this.VariableGridView_Position = new DataGridViewTextBoxColumn();
                this.VariableGridView_Description = new DataGridViewTextBoxColumn();
                this.VariableGridView_Value = new DataGridViewTextBoxColumn();
                this.ButtonPanel = new Panel();
                this.AddButton = new Button();
                this.DeleteButton = new Button();
                this.SubmitButton = new Button();
                ((System.ComponentModel.ISupportInitialize)(this.VariableGridView)).BeginInit();
                this.ButtonPanel.SuspendLayout();
                this.SuspendLayout();
                this.VariableGridView.AllowUserToAddRows = false;
                this.VariableGridView.AutoGenerateColumns = false;
                this.VariableGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                this.VariableGridView.Columns.AddRange(new DataGridViewColumn[] {
                    this.VariableGridView_Name,
                    this.VariableGridView_Position,
                    this.VariableGridView_Description,
                    this.VariableGridView_Value});
                this.VariableGridView.Dock = DockStyle.Fill;
                this.VariableGridView.EditMode = DataGridViewEditMode.EditOnEnter;
                this.VariableGridView.Name = "VariableGridView";
                this.VariableGridView.RowHeadersVisible = false;
                this.VariableGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.VariableGridView_CellFormatting);
                this.VariableGridView_Name.DataPropertyName = "Name";
                this.VariableGridView_Name.HeaderText = "变量名";
                this.VariableGridView_Name.Name = "VariableGridView_Name";
                this.VariableGridView_Position.HeaderText = "位置";
                this.VariableGridView_Position.Name = "VariableGridView_Position";
                this.VariableGridView_Position.ReadOnly = true;
                this.VariableGridView_Description.DataPropertyName = "Description";
                this.VariableGridView_Description.HeaderText = "说明";
                this.VariableGridView_Description.Name = "VariableGridView_Description";
                this.VariableGridView_Value.DataPropertyName = "Value";
                this.VariableGridView_Value.HeaderText = "值";
                this.VariableGridView_Value.Name = "VariableGridView_Value";
                this.ButtonPanel.Controls.Add(this.AddButton);
                this.ButtonPanel.Controls.Add(this.DeleteButton);
                this.ButtonPanel.Controls.Add(this.SubmitButton);
                this.ButtonPanel.Dock = DockStyle.Bottom;
                this.ButtonPanel.Name = "ButtonPanel";
                this.ButtonPanel.Size = new Size(480, 34);
                this.AddButton.Location = new Point(8, 6);
                this.AddButton.Name = "AddButton";
                this.AddButton.Size = new Size(110, 23);
                this.AddButton.Text = "选中格为变量";
                this.AddButton.Click += new EventHandler(this.AddButton_Click);
                this.DeleteButton.Location = new Point(124, 6);
                this.DeleteButton.Name = "DeleteButton";
                this.DeleteButton.Size = new Size(75, 23);
                this.DeleteButton.Text = "删除";
                this.DeleteButton.Click += new EventHandler(this.DeleteButton_Click);
                this.SubmitButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                this.SubmitButton.Location = new Point(397, 6);
                this.SubmitButton.Name = "SubmitButton";
                this.SubmitButton.Size = new Size(75, 23);
                this.SubmitButton.Text = "确定";
                this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
                this.AutoScaleDimensions = new SizeF(6F, 12F);
                this.AutoScaleMode = AutoScaleMode.Font;
                this.ClientSize = new Size(480, 300);
                this.Controls.Add(this.VariableGridView);
                this.Controls.Add(this.ButtonPanel);
                this.MinimizeBox = false;
                this.Name = "FormulaVariableDialog";
                this.ShowIcon = false;
                this.ShowInTaskbar = false;
                this.Text = "范围计算变量";
                ((System.ComponentModel.ISupportInitialize)(this.VariableGridView)).EndInit();
                this.ButtonPanel.ResumeLayout(false);
                this.ResumeLayout(false);
            }

            private class VariableRow
            {
                public string Name { get; set; }
                public CellPosition Position { get; set; }
                public string Description { get; set; }
                public string Value { get; set; }
            }
        }
        #endregion
    }
}
