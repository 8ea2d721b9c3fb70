using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    /// <summary>
    /// 公路报告单、评定表设置窗体的共用部分：项目表格、从表格取位置、保存和清除。
    /// Each project is one grid row. A position or area column is set from the sheet selection
    /// for every selected row ("设为选中格") and cleared with "清除位置"; the other columns are
    /// typed in or edited by double-click through the subclass. The model is the whole workbook's,
    /// so positions keep their sheet and switching sheets needs no rebind.
    /// </summary>
    public abstract class GongLuSettingFormBase<TProject> : Form where TProject : class
    {
        protected ICommandSender _commandSender;
        protected ILogFactory _logFactory;
        protected AxCell _cell;
        protected List<TProject> _projects = new List<TProject>();
        private List<ColumnSpec> _columns = new List<ColumnSpec>();

        protected Panel TopPanel;
        protected Panel DataPanel;
        protected Panel SettingPanel;
        protected DataGridView ProjectGridView;
        private Button SaveButton;
        private Button ClearButton;
        private Panel BottomPanel;
        private LinkLabel AddProjectsLinkLabel;
        private LinkLabel DeleteProjectsLinkLabel;
        private LinkLabel SetPositionLinkLabel;
        private LinkLabel ClearPositionLinkLabel;

        protected GongLuSettingFormBase(ICommandSender commandSender, ILogFactory logFactory, string title)
        {
            _commandSender = commandSender;
            _logFactory = logFactory;
            InitializeComponent();
            this.Text = title;
            ProjectGridView.AutoGenerateColumns = false;
        }

        #region 子类实现
        /// <summary>
        /// 从表格读出项目（没有设置时为空列表），并显示其他设置
        /// </summary>
        protected abstract List<TProject> LoadProjects(AxCell cell);

        /// <summary>
        /// 保存全部设置到表格
        /// </summary>
        protected abstract void SaveProjects(AxCell cell, List<TProject> projects);

        /// <summary>
        /// 清除表格中的设置
        /// </summary>
        protected abstract void ClearProjects(AxCell cell);

        /// <summary>
        /// 由选中格新建项目：名称为格中文字，位置为该格
        /// </summary>
        protected abstract TProject CreateProject(CellPosition position, string name);

        /// <summary>
        /// 项目所在位置，用于排序和避免同一格重复添加
        /// </summary>
        protected abstract CellPosition GetProjectPosition(TProject project);
        #endregion

        #region 列
        protected class ColumnSpec
        {
            public DataGridViewColumn Column { get; set; }
            public XFunc<string, TProject> Display { get; set; }
            public XFunc<CellPosition, TProject> Start { get; set; }
            public Action<TProject, CellArea> SetFromSelection { get; set; }
            public Action<TProject> Clear { get; set; }
            public Action<List<TProject>> Edit { get; set; }
        }

        /// <summary>
        /// 绑定属性的可编辑文字列
        /// </summary>
        protected void AddTextColumn(string header, string propertyName, float fillWeight = 100F)
        {
            AddColumn(new ColumnSpec() { Column = new DataGridViewTextBoxColumn() { DataPropertyName = propertyName, HeaderText = header, FillWeight = fillWeight } });
        }

        /// <summary>
        /// 绑定属性的勾选列
        /// </summary>
        protected void AddCheckColumn(string header, string propertyName)
        {
            AddColumn(new ColumnSpec() { Column = new DataGridViewCheckBoxColumn() { DataPropertyName = propertyName, HeaderText = header, FillWeight = 50F } });
        }

        /// <summary>
        /// 单元格位置列：设为选区的第一个格
        /// </summary>
        protected void AddPositionColumn(string header, XFunc<CellPosition, TProject> get, Action<TProject, CellPosition> set)
        {
            AddColumn(new ColumnSpec()
            {
                Column = NewReadOnlyColumn(header),
                Display = m => PositionText(get(m)),
                Start = get,
                SetFromSelection = (m, area) => set(m, new CellPosition() { Sheet = area.Sheet, Col = area.StartCol, Row = area.StartRow }),
                Clear = m => set(m, null),
            });
        }

        /// <summary>
        /// 区域列：设为整个选区
        /// </summary>
        protected void AddAreaColumn(string header, XFunc<CellArea, TProject> get, Action<TProject, CellArea> set)
        {
            AddColumn(new ColumnSpec()
            {
                Column = NewReadOnlyColumn(header),
                Display = m =>
                {
                    var area = get(m);
                    return area == null ? "-" : $"{PositionText(new CellPosition() { Sheet = area.Sheet, Col = area.StartCol, Row = area.StartRow })}-{CellUtils.GetExcelColumnName(area.EndCol)}{area.EndRow}";
                },
                Start = m =>
                {
                    var area = get(m);
                    return area == null ? null : new CellPosition() { Sheet = area.Sheet, Col = area.StartCol, Row = area.StartRow };
                },
                SetFromSelection = set,
                Clear = m => set(m, null),
            });
        }

        /// <summary>
        /// 双击编辑的列，编辑对选中的所有行生效
        /// </summary>
        protected void AddEditColumn(string header, XFunc<string, TProject> display, Action<List<TProject>> edit, float fillWeight = 100F)
        {
            var column = NewReadOnlyColumn(header);
            column.FillWeight = fillWeight;
            AddColumn(new ColumnSpec() { Column = column, Display = display, Edit = edit });
        }

        private DataGridViewColumn NewReadOnlyColumn(string header)
        {
            var column = new DataGridViewTextBoxColumn() { HeaderText = header, ReadOnly = true };
            column.DefaultCellStyle.BackColor = Color.FromArgb(240, 240, 240);
            return column;
        }

        private void AddColumn(ColumnSpec spec)
        {
            spec.Column.Name = "ProjectGridView_" + _columns.Count;
            _columns.Add(spec);
            ProjectGridView.Columns.Add(spec.Column);
        }

        /// <summary>
        /// 如 B5，第 2 页起加 [第2页]
        /// </summary>
        protected static string PositionText(CellPosition position)
        {
            if (position == null)
            {
                return "-";
            }
            var text = $"{CellUtils.GetExcelColumnName(position.Col)}{position.Row}";
            return position.Sheet > 0 ? $"[第{position.Sheet + 1}页]{text}" : text;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 指向新的表格；为 null 时隐藏设置区
        /// </summary>
        public void SetCell(AxCell cell)
        {
            FormExtensions.Invoke(this, new XAction(() =>
            {
                _cell = cell;
                TopPanel.Visible = _cell != null;
                DataPanel.Visible = _cell != null;
                if (_cell != null)
                {
                    try
                    {
                        _projects = LoadProjects(_cell);
                    }
                    catch (Exception ex)
                    {
                        _logFactory.Create(GetType().Name).Error(ex);
                        throw;
                    }
                    ReLoadProjects();
                }
            }));
        }

        protected void ReLoadProjects()
        {
            ProjectGridView.DataSource = null;
            if (_projects.Count > 0)
            {
                _projects.Sort((x, y) => ComparePosition(GetProjectPosition(x), GetProjectPosition(y)));
                ProjectGridView.DataSource = new List<TProject>(_projects);
            }
            ProjectGridView.Refresh();
        }

        private static int ComparePosition(CellPosition x, CellPosition y)
        {
            if (x == null || y == null)
            {
                return (x == null ? 0 : 1) - (y == null ? 0 : 1);
            }
            if (x.Sheet != y.Sheet)
            {
                return x.Sheet - y.Sheet;
            }
            return x.Row != y.Row ? x.Row - y.Row : x.Col - y.Col;
        }

        protected List<TProject> GetSelectedProjects()
        {
            var projects = new List<TProject>();
            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                var project = (TProject)cell.OwningRow.DataBoundItem;
                if (!projects.Contains(project))
                {
                    projects.Add(project);
                }
            }
            return projects;
        }

        /// <summary>
        /// 表格中的选区；A1 视为未选择
        /// </summary>
        protected CellArea GetSelectedArea()
        {
            var area = CellUtils.GetSelectedArea(_cell);
            if (area == null || (area.StartCol == 1 && area.StartRow == 1 && area.EndCol == 1 && area.EndRow == 1))
            {
                throw new BizException("请先选中表格位置");
            }
            return area;
        }
        #endregion

        #region 事件处理器
        /// <summary>
        /// 选区每行一个项目，名称取该行第一个格的文字；已有项目的格跳过。
        /// </summary>
        private void AddProjectsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var area = GetSelectedArea();
            for (int row = area.StartRow; row <= area.EndRow; row++)
            {
                var position = CellUtils.GetMergeRangePostion(_cell, new CellPosition() { Sheet = area.Sheet, Col = area.StartCol, Row = row });
                if (_projects.Exists(m => position.EqualPosition(GetProjectPosition(m))))
                {
                    continue;
                }
                var name = (CellUtils.GetCellString(_cell, position) ?? string.Empty).Replace(Environment.NewLine, string.Empty).Trim();
                _projects.Add(CreateProject(position, name));
            }
            ReLoadProjects();
        }

        private void DeleteProjectsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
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
                    _projects.Remove(project);
                }
                ReLoadProjects();
            }
        }

        /// <summary>
        /// 选中的位置列或区域列设为表格选区，作用于选中的所有行
        /// </summary>
        private void SetPositionLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ProjectGridView.SelectedCells.Count == 0)
            {
                return;
            }
            var area = GetSelectedArea();
            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                _columns[cell.ColumnIndex].SetFromSelection?.Invoke((TProject)cell.OwningRow.DataBoundItem, area);
            }
            ProjectGridView.Refresh();
        }

        private void ClearPositionLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                _columns[cell.ColumnIndex].Clear?.Invoke((TProject)cell.OwningRow.DataBoundItem);
            }
            ProjectGridView.Refresh();
        }

        private void ProjectGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || _columns[e.ColumnIndex].Display == null)
            {
                return;
            }
            var project = (TProject)ProjectGridView.Rows[e.RowIndex].DataBoundItem;
            if (project != null)
            {
                e.Value = _columns[e.ColumnIndex].Display(project);
            }
        }

        private void ProjectGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || _columns[e.ColumnIndex].Edit == null)
            {
                return;
            }
            foreach (DataGridViewCell cell in ProjectGridView.SelectedCells)
            {
                if (cell.ColumnIndex != e.ColumnIndex)
                {
                    cell.Selected = false;
                }
            }
            var projects = GetSelectedProjects();
            if (projects.Count > 0)
            {
                _columns[e.ColumnIndex].Edit(projects);
                ProjectGridView.Refresh();
            }
        }

        /// <summary>
        /// 点击位置列时表格跳到该位置
        /// </summary>
        private void ProjectGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || _columns[e.ColumnIndex].Start == null)
            {
                return;
            }
            var position = _columns[e.ColumnIndex].Start((TProject)ProjectGridView.Rows[e.RowIndex].DataBoundItem);
            if (position != null)
            {
                CellUtils.Goto(_cell, position);
                CellUtils.SelectRange(_cell, position);
                ProjectGridView.Focus();
            }
        }

        private void ProjectGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && !ProjectGridView.IsCurrentCellInEditMode)
            {
                ClearPositionLinkLabel_LinkClicked(sender, null);
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            ProjectGridView.EndEdit();
            SaveProjects(_cell, _projects);
            MessageBoxDialog.Show(this, "保存成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            if (MessageBoxDialog.Show(this, "确定要清除设置？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.OK)
            {
                ClearProjects(_cell);
                this.Close();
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

        private LinkLabel NewLinkLabel(string text, int left, LinkLabelLinkClickedEventHandler handler)
        {
            var linkLabel = new LinkLabel();
            linkLabel.AutoSize = true;
            linkLabel.LinkColor = Color.DodgerBlue;
            linkLabel.Location = new Point(left, 7);
            linkLabel.Text = text;
            linkLabel.LinkClicked += handler;
            return linkLabel;
        }

        private void InitializeComponent()
        {
            this.TopPanel = new Panel();
            this.SaveButton = new Button();
            this.ClearButton = new Button();
            this.DataPanel = new Panel();
            this.SettingPanel = new Panel();
            this.ProjectGridView = new DataGridView();
            this.BottomPanel = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ProjectGridView)).BeginInit();
            this.SuspendLayout();
            this.AddProjectsLinkLabel = NewLinkLabel("选中行为项目", 7, this.AddProjectsLinkLabel_LinkClicked);
            this.DeleteProjectsLinkLabel = NewLinkLabel("删除项目", 100, this.DeleteProjectsLinkLabel_LinkClicked);
            this.SetPositionLinkLabel = NewLinkLabel("设为选中格", 170, this.SetPositionLinkLabel_LinkClicked);
            this.ClearPositionLinkLabel = NewLinkLabel("清除位置", 250, this.ClearPositionLinkLabel_LinkClicked);
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.SaveButton);
            this.TopPanel.Controls.Add(this.ClearButton);
            this.TopPanel.Dock = DockStyle.Top;
            this.TopPanel.Size = new Size(900, 32);
            this.ClearButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ClearButton.Location = new Point(735, 4);
            this.ClearButton.Size = new Size(75, 23);
            this.ClearButton.Text = "清除设置";
            this.ClearButton.Click += new EventHandler(this.ClearButton_Click);
            this.SaveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SaveButton.BackColor = Color.FromArgb(37, 146, 224);
            this.SaveButton.FlatStyle = FlatStyle.Popup;
            this.SaveButton.ForeColor = Color.White;
            this.SaveButton.Location = new Point(817, 4);
            this.SaveButton.Size = new Size(75, 23);
            this.SaveButton.Text = "保存设置";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
            // 
            // SettingPanel: the subclass puts its own settings here.
            // 
            this.SettingPanel.Dock = DockStyle.Top;
            this.SettingPanel.Size = new Size(900, 0);
            // 
            // ProjectGridView
            // 
            this.ProjectGridView.AllowUserToAddRows = false;
            this.ProjectGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.ProjectGridView.BackgroundColor = Color.White;
            this.ProjectGridView.Dock = DockStyle.Fill;
            this.ProjectGridView.Name = "ProjectGridView";
            this.ProjectGridView.RowHeadersVisible = false;
            this.ProjectGridView.RowTemplate.Height = 24;
            this.ProjectGridView.CellClick += new DataGridViewCellEventHandler(this.ProjectGridView_CellClick);
            this.ProjectGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.ProjectGridView_CellFormatting);
            this.ProjectGridView.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.ProjectGridView_CellMouseDoubleClick);
            this.ProjectGridView.KeyDown += new KeyEventHandler(this.ProjectGridView_KeyDown);
            // 
            // BottomPanel
            // 
            this.BottomPanel.Controls.Add(this.AddProjectsLinkLabel);
            this.BottomPanel.Controls.Add(this.DeleteProjectsLinkLabel);
            this.BottomPanel.Controls.Add(this.SetPositionLinkLabel);
            this.BottomPanel.Controls.Add(this.ClearPositionLinkLabel);
            this.BottomPanel.Dock = DockStyle.Bottom;
            this.BottomPanel.Size = new Size(900, 26);
            // 
            // DataPanel
            // 
            this.DataPanel.Controls.Add(this.ProjectGridView);
            this.DataPanel.Controls.Add(this.BottomPanel);
            this.DataPanel.Controls.Add(this.SettingPanel);
            this.DataPanel.Dock = DockStyle.Fill;
            // 
            // form
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(900, 460);
            this.Controls.Add(this.DataPanel);
            this.Controls.Add(this.TopPanel);
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.ProjectGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
