/*
 * A WinForms dialog for editing a list of MultipleRandomSetting entries, each tied to a cell
 * position in an AxCell spreadsheet control. The constructor copies the caller's entries into a
 * private working list, sorts it by sheet, row and column, and binds the grid to it. The add,
 * delete and edit handlers all change that one list, and adds and deletes rebind the grid
 * afterwards. Save publishes the list through MultipleRandomSettings and closes the dialog. Every
 * close, including Escape or the window's close button, passes that property to the closing
 * callback, and the property stays null unless Save ran first.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Exceptions;
using SyroRex.Utils;
using BraroRia.GongLus;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    public class GongLuPageMultipleRandomSettingForm : Form
    {
        /// <summary>
        /// Spreadsheet control that supplies the selected positions when adding, and that is
        /// navigated to a position when its grid cell is clicked.
        /// </summary>
        private AxCell _cell;

        /// <summary>
        /// Working list and the grid's data source, so edits typed into the grid land directly in
        /// these items. A plain List raises no change notifications, so after adds or removes the
        /// grid is detached and rebound.
        /// </summary>
        private List<MultipleRandomSetting> _multipleRandomSettings = new List<MultipleRandomSetting>();
        /// <summary>
        /// Invoked from FormClosing with the published list; it may be null, in which case closing
        /// notifies no one.
        /// </summary>
        private Action<List<MultipleRandomSetting>> _closingAction = null;

        private System.ComponentModel.IContainer components = null;

        private Panel TopPanel;
        private Button SaveButton;
        private Button AddRandomSettingButton;
        private SplitContainer splitContainer1;
        private DataGridView SettingGridView;
        private Panel panel3;
        private ContextMenuStrip SettingGridViewContextMenu;
        private ToolStripMenuItem Menu_Setting_Clear;
        private Panel panel2;
        private Panel panel11;
        private Panel panel12;
        private Panel CenterPanel;
        private LinkLabel DeleteSettingLinkLabel;
        private LinkLabel SelectAllLinkLabel;
        private DataGridViewTextBoxColumn SettingGridView_LinkPosition;
        private DataGridViewTextBoxColumn SettingGridView_MinValue;
        private DataGridViewTextBoxColumn SettingGridView_StartValue;
        private DataGridViewTextBoxColumn SettingGridView_EndValue;
        private DataGridViewTextBoxColumn SettingGridView_MaxValue;

        /// <summary>
        /// Null until Save is clicked, and then the same list instance as _multipleRandomSettings
        /// rather than a copy.
        /// </summary>
        public List<MultipleRandomSetting> MultipleRandomSettings { get; private set; }


        public GongLuPageMultipleRandomSettingForm(AxCell cell,
            List<MultipleRandomSetting> multipleRandomSettings,
            Action<List<MultipleRandomSetting>> closingAction)
        {
            InitializeComponent();

            _cell = cell;
            _closingAction = closingAction;

            this.SettingGridView.AutoGenerateColumns = false;

            if (multipleRandomSettings != null)
            {
                foreach (var setting in multipleRandomSettings)
                {
                    // Each entry is copied field by field with a fresh CellPosition, so grid edits
                    // and deletions do not reach the caller's objects.
                    _multipleRandomSettings.Add(new MultipleRandomSetting
                    {
                        LinkPosition = new CellPosition
                        {
                            Sheet = setting.LinkPosition.Sheet,
                            Col = setting.LinkPosition.Col,
                            Row = setting.LinkPosition.Row,
                        },
                        StartValue = setting.StartValue,
                        EndValue = setting.EndValue,
                        MinValue = setting.MinValue,
                        MaxValue = setting.MaxValue,
                    });
                }
            }

            // Orders ascending by sheet, then row, then column, so (sheet 0, row 2, col 5) sorts
            // before (0, 3, 1), which sorts before (1, 1, 1).
            this._multipleRandomSettings.Sort((x, y) =>
            {
                if (x.LinkPosition.Sheet == y.LinkPosition.Sheet)
                {
                    if (x.LinkPosition.Row == y.LinkPosition.Row)
                    {
                        return x.LinkPosition.Col - y.LinkPosition.Col;
                    }
                    else
                    {
                        return x.LinkPosition.Row - y.LinkPosition.Row;
                    }
                }
                else
                {
                    return x.LinkPosition.Sheet - y.LinkPosition.Sheet;
                }
            });

            // The grid is detached first and rebound only when the list has entries, so an empty
            // list leaves the grid with no data source.
            this.SettingGridView.DataSource = null;
            if (this._multipleRandomSettings.Count > 0)
            {
                this.SettingGridView.DataSource = this._multipleRandomSettings;
            }
        }


        /// <summary>
        /// Deletes only rows whose position-column cell is selected; selected cells in value
        /// columns are ignored, so selecting just a value cell deletes nothing. This method is
        /// shared by the context menu, the clear link and the Delete key.
        /// </summary>
        private void DeleteSetting()
        {
            if (this.SettingGridView.SelectedCells.Count <= 0)
            {
                return;
            }

            var deleteLst = new List<MultipleRandomSetting>();

            foreach (DataGridViewCell cell in this.SettingGridView.SelectedCells)
            {
                var currentRow = cell.OwningRow;
                MultipleRandomSetting setting = (MultipleRandomSetting)currentRow.DataBoundItem;

                if (cell.ColumnIndex == currentRow.Cells[this.SettingGridView_LinkPosition.Name].ColumnIndex)
                {
                    deleteLst.Add(setting);
                }
            }

            if (deleteLst.Count > 0)
            {
                // The grid is unbound while entries are removed, and is rebound only if any
                // remain.
                this.SettingGridView.DataSource = null;

                foreach (var item in deleteLst)
                {
                    this._multipleRandomSettings.Remove(item);
                }

                if (this._multipleRandomSettings.Count > 0)
                {
                    this.SettingGridView.DataSource = this._multipleRandomSettings;
                }
            }

            this.SettingGridView.Refresh();
        }

        /// <summary>
        /// The position column has no DataPropertyName, so its text is built here: the column name
        /// from CellUtils plus the row number. A 1-based page prefix is added only when Sheet is
        /// above 0, so sheet 1 shows as "[第2页]" followed by the name, and sheet 0 shows no prefix.
        /// </summary>
        private void SettingGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridView grid = (DataGridView)sender;
            DataGridViewRow currentRow = grid.Rows[e.RowIndex];
            MultipleRandomSetting setting = (MultipleRandomSetting)currentRow.DataBoundItem;
            if (setting == null)
            {
                return;
            }

            if (e.ColumnIndex == currentRow.Cells[this.SettingGridView_LinkPosition.Name].ColumnIndex)
            {
                var pos = setting.LinkPosition;
                string text;
                if (pos != null)
                {
                    text = string.Format("{0}{1}", CellUtils.GetExcelColumnName(pos.Col), pos.Row);
                    if (pos.Sheet > 0)
                    {
                        text = string.Format("[第{0}页]", pos.Sheet + 1) + text;
                    }
                }
                else
                {
                    // A setting without a position is shown as a dash.
                    text = "-";
                }
                e.Value = text;
            }
        }

        /// <summary>
        /// Clicking a position cell scrolls the spreadsheet to that position and selects it there;
        /// clicks in other columns only refocus the grid.
        /// </summary>
        private void SettingGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridView grid = (DataGridView)sender;
            DataGridViewRow currentRow = grid.Rows[e.RowIndex];
            MultipleRandomSetting setting = (MultipleRandomSetting)currentRow.DataBoundItem;

            if (e.ColumnIndex == currentRow.Cells[this.SettingGridView_LinkPosition.Name].ColumnIndex)
            {
                CellPosition pos = setting.LinkPosition;
                if (pos != null)
                {
                    CellUtils.Goto(_cell, pos);
                    CellUtils.SelectRange(_cell, pos);
                }
            }

            // Focus goes back to the grid so its KeyDown handler, which deletes on Delete,
            // receives the next keys.
            grid.Focus();
        }

        /// <summary>
        /// A right-click on a position cell that is not already selected replaces the selection
        /// with that cell, so the menu's clear acts on the clicked row. If the cell is already part
        /// of a multi-row selection, that selection is kept.
        /// </summary>
        private void SettingGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;

            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                DataGridViewRow currentRow = grid.Rows[e.RowIndex];

                if (e.ColumnIndex == currentRow.Cells[this.SettingGridView_LinkPosition.Name].ColumnIndex)
                {
                    var mouse_dowm_cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    if (!grid.SelectedCells.Contains(mouse_dowm_cell))
                    {
                        foreach (DataGridViewCell cell in grid.SelectedCells)
                        {
                            cell.Selected = false;
                        }
                        mouse_dowm_cell.Selected = true;
                    }

                    // MousePosition is in screen coordinates, which is what this Show overload
                    // takes.
                    this.SettingGridViewContextMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
                }
            }
        }

        /// <summary>
        /// Editing StartValue rewrites MinValue, and editing EndValue rewrites MaxValue,
        /// overwriting any bound typed in before.
        /// </summary>
        private void SettingGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridView grid = (DataGridView)sender;
            DataGridViewRow currentRow = grid.Rows[e.RowIndex];
            MultipleRandomSetting setting = (MultipleRandomSetting)currentRow.DataBoundItem;
            if (e.ColumnIndex == currentRow.Cells[this.SettingGridView_StartValue.Name].ColumnIndex)
            {
                double sv = setting.StartValue;
                double mv;
                // A positive start is halved and a negative one is scaled by 1.5, so the bound is
                // always at or below the start: 10 gives 5, and -10 gives -15.
                if (sv > 0)
                {
                    mv = sv * 0.5;
                }
                else if (sv == 0)
                {
                    mv = 0;
                }
                else
                {
                    mv = sv * 1.5;
                }
                setting.MinValue = mv;

                // Refresh redraws the grid so the derived bound column shows the new value.
                this.SettingGridView.Refresh();
            }
            else if (e.ColumnIndex == currentRow.Cells[this.SettingGridView_EndValue.Name].ColumnIndex)
            {
                double ev = setting.EndValue;
                double mv;
                // This mirrors the start case so the bound is at or above the end: 10 gives 15,
                // and -10 gives -5; zero gives zero.
                if (ev > 0)
                {
                    mv = ev * 1.5;
                }
                else if (ev == 0)
                {
                    mv = 0;
                }
                else
                {
                    mv = ev * 0.5;
                }
                setting.MaxValue = mv;

                this.SettingGridView.Refresh();
            }
        }

        private void Menu_Setting_Clear_Click(object sender, EventArgs e)
        {
            this.DeleteSetting();
        }

        private void DeleteSettingLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.DeleteSetting();
        }

        /// <summary>
        /// Turns the spreadsheet's current selection into new zero-valued settings, then rebinds,
        /// selects the new rows and scrolls to them.
        /// </summary>
        private void AddRandomSettingButton_Click(object sender, EventArgs e)
        {
            var area = CellUtils.GetSelectedArea(this._cell);

            List<CellPosition> selectedPositionLst = CellUtils.GetCellPositions(this._cell, area);
            // Only the first position is checked. A selection starting at row 1, column 1 is
            // treated as nothing chosen and rejected with an exception.
            if (selectedPositionLst.Count > 0 && selectedPositionLst[0].Row == 1 && selectedPositionLst[0].Col == 1)
            {
                throw new BizException("请先选中表格位置");
            }

            // Every selected position is checked against the existing entries before anything is
            // added, so one occupied position aborts the whole add and leaves the list unchanged.
            foreach (var pos1 in selectedPositionLst)
            {
                if (CollectionUtils.HasLength(this._multipleRandomSettings))
                {
                    foreach (var item in this._multipleRandomSettings)
                    {
                        if (pos1.EqualPosition(item.LinkPosition))
                        {
                            throw new BizException("你选中的表格位置已被占用");
                        }
                    }
                }
            }

            var addLst = new List<MultipleRandomSetting>();
            foreach (var pos1 in selectedPositionLst)
            {
                var item = new MultipleRandomSetting
                {
                    StartValue = 0,
                    EndValue = 0,
                    MinValue = 0,
                    MaxValue = 0,
                    LinkPosition = pos1,
                };

                // The position object from CellUtils is stored as-is, without copying.
                _multipleRandomSettings.Add(item);
                addLst.Add(item);
            }

            this._multipleRandomSettings.Sort((x, y) =>
            {
                if (x.LinkPosition.Sheet == y.LinkPosition.Sheet)
                {
                    if (x.LinkPosition.Row == y.LinkPosition.Row)
                    {
                        return x.LinkPosition.Col - y.LinkPosition.Col;
                    }
                    else
                    {
                        return x.LinkPosition.Row - y.LinkPosition.Row;
                    }
                }
                else
                {
                    return x.LinkPosition.Sheet - y.LinkPosition.Sheet;
                }
            });

            this.SettingGridView.DataSource = null;
            if (this._multipleRandomSettings.Count > 0)
            {
                this.SettingGridView.DataSource = this._multipleRandomSettings;
            }

            // Existing selections are cleared so only the newly added rows end up selected.
            foreach (DataGridViewCell cell in this.SettingGridView.SelectedCells)
            {
                cell.Selected = false;
            }
            // Matching is by reference against the new items. The scroll index is set for every
            // match, so it ends at the last new row in sorted order.
            foreach (DataGridViewRow row in this.SettingGridView.Rows)
            {
                MultipleRandomSetting setting = (MultipleRandomSetting)row.DataBoundItem;
                foreach (var item2 in addLst)
                {
                    if (setting == item2)
                    {
                        row.Selected = true;
                        this.SettingGridView.FirstDisplayedScrollingRowIndex = row.Index;
                    }
                }
            }
        }

        /// <summary>
        /// Publishes the working list itself, then Close raises FormClosing, which hands that list
        /// to the callback.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            this.MultipleRandomSettings = this._multipleRandomSettings;
            this.Close();
        }

        private void SettingGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.DeleteSetting();
            }
        }

        /// <summary>
        /// Escape closes without publishing, so the callback receives null unless Save ran earlier.
        /// The key still goes on to base processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Selecting every cell includes each position cell, so a following clear deletes all rows.
        /// </summary>
        private void SelectAllLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.SettingGridView.SelectAll();
            this.SettingGridView.Focus();
        }

        /// <summary>
        /// Runs on every close path, not only after Save.
        /// </summary>
        private void GongLuPageMultipleRandomSettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._closingAction != null)
            {
                _closingAction(this.MultipleRandomSettings);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout with five columns. The position column is read-only and unbound, and
        /// the other four bind by DataPropertyName; the constructor turns off AutoGenerateColumns
        /// so only these appear. The split container's first panel is collapsed, so only the grid
        /// and its link row show. EditOnEnter makes a value cell editable as soon as it gets focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle linkPositionStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle startValueStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle endValueStyle = new DataGridViewCellStyle();
            this.TopPanel = new Panel();
            this.SaveButton = new Button();
            this.AddRandomSettingButton = new Button();
            this.splitContainer1 = new SplitContainer();
            this.panel12 = new Panel();
            this.panel11 = new Panel();
            this.panel3 = new Panel();
            this.SettingGridView = new DataGridView();
            this.panel2 = new Panel();
            this.SelectAllLinkLabel = new LinkLabel();
            this.DeleteSettingLinkLabel = new LinkLabel();
            this.SettingGridViewContextMenu = new ContextMenuStrip(this.components);
            this.Menu_Setting_Clear = new ToolStripMenuItem();
            this.CenterPanel = new Panel();
            this.SettingGridView_LinkPosition = new DataGridViewTextBoxColumn();
            this.SettingGridView_MinValue = new DataGridViewTextBoxColumn();
            this.SettingGridView_StartValue = new DataGridViewTextBoxColumn();
            this.SettingGridView_EndValue = new DataGridViewTextBoxColumn();
            this.SettingGridView_MaxValue = new DataGridViewTextBoxColumn();
            this.TopPanel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SettingGridView)).BeginInit();
            this.panel2.SuspendLayout();
            this.SettingGridViewContextMenu.SuspendLayout();
            this.CenterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.SaveButton);
            this.TopPanel.Controls.Add(this.AddRandomSettingButton);
            this.TopPanel.Dock = DockStyle.Top;
            this.TopPanel.Location = new Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new Size(399, 30);
            this.TopPanel.TabIndex = 1;
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SaveButton.BackColor = Color.FromArgb(37, 146, 224);
            this.SaveButton.FlatStyle = FlatStyle.Popup;
            this.SaveButton.ForeColor = Color.White;
            this.SaveButton.Location = new Point(319, 3);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(75, 23);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.Text = "保存设置";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
            // 
            // AddRandomSettingButton
            // 
            this.AddRandomSettingButton.Location = new Point(5, 3);
            this.AddRandomSettingButton.Name = "AddRandomSettingButton";
            this.AddRandomSettingButton.Size = new Size(104, 23);
            this.AddRandomSettingButton.TabIndex = 0;
            this.AddRandomSettingButton.Text = "添加评定位置";
            this.AddRandomSettingButton.UseVisualStyleBackColor = true;
            this.AddRandomSettingButton.Click += new EventHandler(this.AddRandomSettingButton_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Location = new Point(5, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.panel12);
            this.splitContainer1.Panel1.Controls.Add(this.panel11);
            this.splitContainer1.Panel1Collapsed = true;
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new Size(389, 231);
            this.splitContainer1.SplitterDistance = 350;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 4;
            // 
            // panel12
            // 
            this.panel12.Dock = DockStyle.Fill;
            this.panel12.Location = new Point(0, 0);
            this.panel12.Name = "panel12";
            this.panel12.Size = new Size(350, 74);
            this.panel12.TabIndex = 6;
            // 
            // panel11
            // 
            this.panel11.Dock = DockStyle.Bottom;
            this.panel11.Location = new Point(0, 74);
            this.panel11.Name = "panel11";
            this.panel11.Size = new Size(350, 26);
            this.panel11.TabIndex = 5;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.SettingGridView);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(389, 205);
            this.panel3.TabIndex = 5;
            // 
            // SettingGridView
            // 
            this.SettingGridView.AllowUserToAddRows = false;
            this.SettingGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.SettingGridView.BorderStyle = BorderStyle.None;
            this.SettingGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.SettingGridView.ColumnHeadersDefaultCellStyle = headerStyle;
            this.SettingGridView.ColumnHeadersHeight = 24;
            this.SettingGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.SettingGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.SettingGridView_LinkPosition,
                this.SettingGridView_MinValue,
                this.SettingGridView_StartValue,
                this.SettingGridView_EndValue,
                this.SettingGridView_MaxValue});
            this.SettingGridView.Dock = DockStyle.Fill;
            this.SettingGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            this.SettingGridView.EnableHeadersVisualStyles = false;
            this.SettingGridView.Location = new Point(0, 0);
            this.SettingGridView.Name = "SettingGridView";
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.SettingGridView.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.SettingGridView.RowHeadersVisible = false;
            rowsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SettingGridView.RowsDefaultCellStyle = rowsStyle;
            this.SettingGridView.RowTemplate.Height = 24;
            this.SettingGridView.RowTemplate.Resizable = DataGridViewTriState.False;
            this.SettingGridView.Size = new Size(389, 205);
            this.SettingGridView.TabIndex = 3;
            this.SettingGridView.CellClick += new DataGridViewCellEventHandler(this.SettingGridView_CellClick);
            this.SettingGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.SettingGridView_CellFormatting);
            this.SettingGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(this.SettingGridView_CellMouseClick);
            this.SettingGridView.CellValueChanged += new DataGridViewCellEventHandler(this.SettingGridView_CellValueChanged);
            this.SettingGridView.KeyDown += new KeyEventHandler(this.SettingGridView_KeyDown);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.SelectAllLinkLabel);
            this.panel2.Controls.Add(this.DeleteSettingLinkLabel);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 205);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(389, 26);
            this.panel2.TabIndex = 4;
            // 
            // SelectAllLinkLabel
            // 
            this.SelectAllLinkLabel.AutoSize = true;
            this.SelectAllLinkLabel.LinkColor = Color.DodgerBlue;
            this.SelectAllLinkLabel.Location = new Point(7, 7);
            this.SelectAllLinkLabel.Name = "SelectAllLinkLabel";
            this.SelectAllLinkLabel.Size = new Size(29, 12);
            this.SelectAllLinkLabel.TabIndex = 93;
            this.SelectAllLinkLabel.TabStop = true;
            this.SelectAllLinkLabel.Text = "全选";
            this.SelectAllLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.SelectAllLinkLabel_LinkClicked);
            // 
            // DeleteSettingLinkLabel
            // 
            this.DeleteSettingLinkLabel.AutoSize = true;
            this.DeleteSettingLinkLabel.LinkColor = Color.DodgerBlue;
            this.DeleteSettingLinkLabel.Location = new Point(42, 7);
            this.DeleteSettingLinkLabel.Name = "DeleteSettingLinkLabel";
            this.DeleteSettingLinkLabel.Size = new Size(29, 12);
            this.DeleteSettingLinkLabel.TabIndex = 25;
            this.DeleteSettingLinkLabel.TabStop = true;
            this.DeleteSettingLinkLabel.Text = "清除";
            this.DeleteSettingLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DeleteSettingLinkLabel_LinkClicked);
            // 
            // SettingGridViewContextMenu
            // 
            this.SettingGridViewContextMenu.ImageScalingSize = new Size(20, 20);
            this.SettingGridViewContextMenu.Items.AddRange(new ToolStripItem[] {
                this.Menu_Setting_Clear});
            this.SettingGridViewContextMenu.Name = "contextMenuStrip2";
            this.SettingGridViewContextMenu.Size = new Size(101, 26);
            // 
            // Menu_Setting_Clear
            // 
            this.Menu_Setting_Clear.Name = "Menu_Setting_Clear";
            this.Menu_Setting_Clear.Size = new Size(100, 22);
            this.Menu_Setting_Clear.Text = "清除";
            this.Menu_Setting_Clear.Click += new EventHandler(this.Menu_Setting_Clear_Click);
            // 
            // CenterPanel
            // 
            this.CenterPanel.Controls.Add(this.splitContainer1);
            this.CenterPanel.Dock = DockStyle.Fill;
            this.CenterPanel.Location = new Point(0, 30);
            this.CenterPanel.Name = "CenterPanel";
            this.CenterPanel.Padding = new Padding(5, 0, 5, 0);
            this.CenterPanel.Size = new Size(399, 231);
            this.CenterPanel.TabIndex = 5;
            // 
            // SettingGridView_LinkPosition
            // 
            linkPositionStyle.BackColor = Color.FromArgb(224, 224, 224);
            this.SettingGridView_LinkPosition.DefaultCellStyle = linkPositionStyle;
            this.SettingGridView_LinkPosition.FillWeight = 150F;
            this.SettingGridView_LinkPosition.HeaderText = "评定位置";
            this.SettingGridView_LinkPosition.Name = "SettingGridView_LinkPosition";
            this.SettingGridView_LinkPosition.ReadOnly = true;
            // 
            // SettingGridView_MinValue
            // 
            this.SettingGridView_MinValue.DataPropertyName = "MinValue";
            this.SettingGridView_MinValue.HeaderText = "下界";
            this.SettingGridView_MinValue.Name = "SettingGridView_MinValue";
            this.SettingGridView_MinValue.Resizable = DataGridViewTriState.True;
            // 
            // SettingGridView_StartValue
            // 
            this.SettingGridView_StartValue.DataPropertyName = "StartValue";
            startValueStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SettingGridView_StartValue.DefaultCellStyle = startValueStyle;
            this.SettingGridView_StartValue.HeaderText = "最小值";
            this.SettingGridView_StartValue.Name = "SettingGridView_StartValue";
            // 
            // SettingGridView_EndValue
            // 
            this.SettingGridView_EndValue.DataPropertyName = "EndValue";
            endValueStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SettingGridView_EndValue.DefaultCellStyle = endValueStyle;
            this.SettingGridView_EndValue.HeaderText = "最大值";
            this.SettingGridView_EndValue.Name = "SettingGridView_EndValue";
            // 
            // SettingGridView_MaxValue
            // 
            this.SettingGridView_MaxValue.DataPropertyName = "MaxValue";
            this.SettingGridView_MaxValue.HeaderText = "上界";
            this.SettingGridView_MaxValue.Name = "SettingGridView_MaxValue";
            this.SettingGridView_MaxValue.Resizable = DataGridViewTriState.True;
            // 
            // GongLuPageMultipleRandomSettingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(399, 261);
            this.Controls.Add(this.CenterPanel);
            this.Controls.Add(this.TopPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GongLuPageMultipleRandomSettingForm";
            this.ShowIcon = false;
            this.Text = "公路多组示例数设置";
            this.FormClosing += new FormClosingEventHandler(this.GongLuPageMultipleRandomSettingForm_FormClosing);
            this.TopPanel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SettingGridView)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.SettingGridViewContextMenu.ResumeLayout(false);
            this.CenterPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
