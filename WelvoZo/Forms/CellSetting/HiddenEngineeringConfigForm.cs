/*
 * Edits, for each worksheet, which cells of the source sheet feed hidden-engineering acceptance
 * data. A grid lists the primary and general project records of a
 * HiddenEngineeringExtractionConfig loaded from the bound cell control. Link-style tools turn the
 * user's current selection in that control into new records, or into basis, result,
 * allowable-deviation, measurement-range and check-box positions on the selected grid rows. Every
 * tool edits _config in place and then calls Bind, which rebuilds the grid from _config and
 * restores selection, current row and scroll position. Changes reach storage only through Save,
 * ExtractData, or SetCell switching to another control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AxCELL50LibU;
using BraroRia.HiddenEngineering;
using NortaNia;
using NortaNia.Models;

namespace WelvoZo.Forms.CellSetting
{
    public class HiddenEngineeringConfigForm : Form
    {
        /// <summary>
        /// The control whose selection drives every tool and which stores the configuration.
        /// SetCell replaces it and can set it to null, which empties the grid.
        /// </summary>
        private AxCell _cell;
        /// <summary>
        /// Created once and configured by BuildPage. Its DataSource is replaced on every Bind,
        /// while columns and event handlers stay.
        /// </summary>
        private readonly DataGridView _grid = new DataGridView();
        /// <summary>
        /// Working copy that the tools edit in place. Grid cell edits also write into it through
        /// UnifiedRow setters, so it is the single source for Bind and Save.
        /// </summary>
        private HiddenEngineeringExtractionConfig _config;
        /// <summary>
        /// One non-empty region of a selection. Position is the region position returned by
        /// CellUtils, EndPosition is its end (or Position when no end is returned), and Name is its
        /// trimmed text. Row spans taken from Position..EndPosition drive the parent/child tests.
        /// </summary>
        private sealed class SelectionItem
        {
            public CellPosition Position;
            public CellPosition EndPosition;
            public string Name;
        }
        /// <summary>
        /// A measurement name with the source row it came from. Lists of these are sorted by Row
        /// before records are generated.
        /// </summary>
        private sealed class MeasurementItem
        {
            public string Name;
            public int Row;
        }
        /// <summary>
        /// Header selection kept between the first and second click of the two-step
        /// header-plus-measurement tool. Null means no header is pending.
        /// </summary>
        private List<CellPosition> _generalHeaderPositions;
        /// <summary>
        /// Cleared together with the other two-step fields by ClearGeneralSelectionCache.
        /// </summary>
        private List<CellPosition> _generalMeasurementPositions;
        /// <summary>
        /// Which kind started the pending header (true primary, false general), or null when none
        /// is pending. ExtractCombinedProjects compares it so that switching kinds drops the
        /// pending header.
        /// </summary>
        private bool? _combinationIsPrimary;
        /// <summary>
        /// Mirrors the detail-columns check box.
        /// </summary>
        private bool _showDetailColumns;

        /// <summary>
        /// Order matters here. Ensure runs before Get so Get finds a configuration on the control.
        /// BuildPage creates the columns before Bind binds rows. _config must be assigned before
        /// Bind, because Bind reads its two lists.
        /// </summary>
        public HiddenEngineeringConfigForm(AxCell cell)
        {
            _cell = cell;
            HiddenEngineeringConfigUtils.Ensure(cell);
            Text = "隐蔽工程验收数据提取配置";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(1184, 366);
            Controls.Add(BuildPage());
            _config = HiddenEngineeringConfigUtils.Get(cell);
            Bind();
        }

        /// <summary>
        /// Marshals itself onto the UI thread with Invoke. Passing the same control is a no-op that
        /// keeps unsaved edits and any pending header. Otherwise the current _config is saved back
        /// to the old control before switching, so edits stay with the control they were made for.
        /// The pending header is dropped because its positions refer to the old control. A null
        /// control gets an empty config, so the grid clears.
        /// </summary>
        public void SetCell(AxCell cell)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<AxCell>(SetCell), cell);
                return;
            }

            if (ReferenceEquals(_cell, cell))
                return;

            if (_cell != null && _config != null)
                HiddenEngineeringConfigUtils.Save(_cell, _config);

            _cell = cell;
            ClearGeneralSelectionCache();

            if (_cell == null)
            {
                _config = new HiddenEngineeringExtractionConfig();
                Bind();
                return;
            }

            HiddenEngineeringConfigUtils.Ensure(_cell);
            _config = HiddenEngineeringConfigUtils.Get(_cell);
            Bind();
        }

        /// <summary>
        /// Resets the two-step header state. It runs on a control switch, on Clear, after combined
        /// records are generated, and when a header is rejected or turns out empty.
        /// </summary>
        private void ClearGeneralSelectionCache()
        {
            _generalHeaderPositions = null;
            _generalMeasurementPositions = null;
            _combinationIsPrimary = null;
        }

        /// <summary>
        /// Builds the panel, grid columns, tool links and bottom buttons, and wires every tool to a
        /// method that reads the current source selection and grid selection.
        /// </summary>
        private Control BuildPage()
        {
            var page = new Panel { Dock = DockStyle.Fill };

            _grid.Dock = DockStyle.Fill;
            // Only the twelve AddColumn columns appear. Each binds through DataPropertyName to the
            // UnifiedRow property of the same name.
            _grid.AutoGenerateColumns = false;
            _grid.AllowUserToAddRows = false;
            _grid.RowHeadersVisible = false;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Batch tools read each row's Selected flag. When several rows are selected, they are
            // paired with source positions in grid order.
            _grid.MultiSelect = true;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.BorderStyle = BorderStyle.None;
            _grid.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            _grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            _grid.EnableHeadersVisualStyles = false;
            _grid.GridColor = Color.FromArgb(192, 192, 192);
            // Delete removes the selected records. Double-clicking a position cell jumps the
            // source control to that address.
            _grid.KeyDown += (s, e) => DeleteSelected(e);
            _grid.CellDoubleClick += (s, e) => SelectSourceCell(e);
            AddColumn(_grid, "Page", "工作页", 75);
            AddColumn(_grid, "SourceRow", "所在行", 60);
            AddColumn(_grid, "ProjectType", "项目类型", 85);
            AddColumn(_grid, "ProjectName", "项目名称", 190);
            AddColumn(_grid, "CheckBox", "复选框位置", 110);
            AddColumn(_grid, "SubProjectName", "子项目名称", 150);
            AddColumn(_grid, "HeaderCombination", "表头组合", 160);
            AddColumn(_grid, "MeasurementProject", "实测项目", 130);
            AddColumn(_grid, "Basis", "检查依据位置", 150);
            AddColumn(_grid, "Result", "检查结果位置", 150);
            AddColumn(_grid, "Allowable", "允许偏差位置", 150);
            AddColumn(_grid, "MeasurementRange", "实测区域", 170);
            // Sub-project, header-combination and measurement-project columns start hidden and are
            // shown by the detail check box.
            SetDetailColumnsVisible(false);

            var toolsPanel = new Panel { Dock = DockStyle.Top, Height = 58 };
            var toolsLabel = new Label { Text = "辅助工具（先在源表选择区域，再点击）：", AutoSize = true, Dock = DockStyle.Left, Padding = new Padding(4, 8, 0, 0) };
            var toolsFlow = new FlowLayoutPanel { Dock = DockStyle.Fill, Height = 54, WrapContents = true, AutoScroll = true, FlowDirection = FlowDirection.LeftToRight, Padding = new Padding(4, 2, 4, 2) };
            // WinForms docks the last-added control first, so the label takes the left edge and
            // the flow panel fills the remaining width.
            toolsPanel.Controls.Add(toolsFlow);
            toolsPanel.Controls.Add(toolsLabel);
            // Menu items pair with actions by index. Both menus have four entries, and the fourth
            // entry starts the header-plus-measurement flow for that kind.
            AddMenuTool(toolsFlow, "批量添加主控项目", new string[] { "普通单元格", "同一列多个单元格", "同一行多个子项目", "表头组合+实测项目" }, new ToolAction(() => AddPrimarySingle()), new ToolAction(() => AddPrimaryColumn()), new ToolAction(() => AddPrimaryRow()), new ToolAction(ExtractPrimaryCombinedProjects));
            // Same menu for general records. The single, column and row variants also copy the
            // name into MeasurementProject.
            AddMenuTool(toolsFlow, "批量添加一般项目", new string[] { "普通单元格", "同一列多个单元格", "同一行多个子项目", "表头组合+实测项目" }, new ToolAction(() => AddGeneralSingle()), new ToolAction(() => AddGeneralColumn()), new ToolAction(() => AddGeneralRow()), new ToolAction(ExtractGeneralProjects));
            AddTool(toolsFlow, "设置检查依据位置", new ToolAction(SetPrimaryBasis));
            AddTool(toolsFlow, "清除检查依据位置", new ToolAction(ClearPrimaryBasis));
            AddTool(toolsFlow, "设置检查结果位置", new ToolAction(SetPrimaryResult));
            AddTool(toolsFlow, "设置允许偏差位置", new ToolAction(SetGeneralAllowable));
            AddTool(toolsFlow, "清除允许偏差位置", new ToolAction(ClearGeneralAllowable));
            AddTool(toolsFlow, "设置实测区域", new ToolAction(SetMeasurementRange));
            AddTool(toolsFlow, "批量设置多行多格", new ToolAction(SetMultipleMeasurementCells));
            AddTool(toolsFlow, "设置复选框位置", new ToolAction(SetCheckBoxPositions));
            AddTool(toolsFlow, "清除复选框位置", new ToolAction(ClearCheckBoxPositions));
            AddTool(toolsFlow, "竖向批量提取复选框位置", new ToolAction(ExtractVerticalCheckBoxes));
            AddTool(toolsFlow, "横向批量提取复选框位置", new ToolAction(ExtractHorizontalCheckBoxes));
            AddTool(toolsFlow, "设置自动提取表头", new ToolAction(EditAutoExtractHeaders));
            var detailColumns = new CheckBox { Text = "显示详细列", AutoSize = true, Checked = false, Margin = new Padding(8, 5, 4, 0) };
            detailColumns.CheckedChanged += (s, e) => { _showDetailColumns = detailColumns.Checked; SetDetailColumnsVisible(_showDetailColumns); };
            toolsFlow.Controls.Add(detailColumns);

            // RightToLeft places the first-added control at the right edge. Reading from the left,
            // the buttons appear as extract, save, clear.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 36, WrapContents = false, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 3, 4, 0) };
            var btnSave = new Button { Text = "保存配置", Width = 90, Height = 27, BackColor = Color.FromArgb(0, 120, 215), ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
            var btnClear = new Button { Text = "清空设置", Width = 90, Height = 27, BackColor = Color.FromArgb(240, 240, 240), ForeColor = Color.Black, FlatStyle = FlatStyle.Standard };
            var btnExtract = new Button { Text = "一键提取", Width = 90, Height = 27, BackColor = Color.FromArgb(0, 120, 215), ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
            btnSave.FlatAppearance.BorderColor = Color.FromArgb(0, 91, 161);
            btnExtract.FlatAppearance.BorderColor = Color.FromArgb(0, 91, 161);
            btnSave.Click += (s, e) => Save();
            btnClear.Click += (s, e) => Clear();
            // Clear and Save only touch _config in memory or persist it. Extract rebuilds the
            // current sheet's records automatically.
            btnExtract.Click += (s, e) => ExtractData();
            buttons.Controls.Add(btnClear);
            buttons.Controls.Add(btnSave);
            buttons.Controls.Add(btnExtract);

            // Because the last-added control docks first, the button bar takes the top edge, the
            // tools panel docks below it, and the grid fills what is left.
            page.Controls.Add(_grid);
            page.Controls.Add(toolsPanel);
            page.Controls.Add(buttons);
            return page;
        }

        /// <summary>
        /// Looks columns up by Name, which AddColumn sets to the property name. The null checks let
        /// the call run before or without those columns.
        /// </summary>
        private void SetDetailColumnsVisible(bool visible)
        {
            if (_grid.Columns["SubProjectName"] != null) _grid.Columns["SubProjectName"].Visible = visible;
            if (_grid.Columns["HeaderCombination"] != null) _grid.Columns["HeaderCombination"].Visible = visible;
            if (_grid.Columns["MeasurementProject"] != null) _grid.Columns["MeasurementProject"].Visible = visible;
        }

        private delegate void ToolAction();

        private static void AddTool(FlowLayoutPanel panel, string text, ToolAction action)
        {
            var link = new LinkLabel { Text = text, AutoSize = true, Margin = new Padding(4, 8, 4, 0), LinkColor = Color.FromArgb(0, 102, 204), ActiveLinkColor = Color.FromArgb(0, 51, 153), VisitedLinkColor = Color.FromArgb(0, 102, 204) };
            link.LinkClicked += (s, e) => action();
            panel.Controls.Add(link);
        }

        /// <summary>
        /// Each action is copied into a loop-local variable so every menu item's lambda calls its
        /// own action. If there are fewer actions than items, the indexer throws. The menu opens
        /// just below the link on a plain Click.
        /// </summary>
        private void AddMenuTool(FlowLayoutPanel panel, string text, string[] items, params ToolAction[] actions)
        {
            var link = new LinkLabel { Text = text + " ▼", AutoSize = true, Margin = new Padding(4, 8, 4, 0), LinkColor = Color.FromArgb(0, 102, 204), ActiveLinkColor = Color.FromArgb(0, 51, 153), VisitedLinkColor = Color.FromArgb(0, 102, 204) };
            var menu = new ContextMenuStrip();
            for (int i = 0; i < items.Length; i++)
            {
                var action = actions[i];
                var menuItem = new ToolStripMenuItem(items[i]);
                menuItem.Click += (s, e) => action();
                menu.Items.Add(menuItem);
            }
            link.Click += (s, e) => menu.Show(link, 0, link.Height);
            panel.Controls.Add(link);
        }

        /// <summary>
        /// Name equals the property so columns can be found by name. In Fill mode FillWeight turns
        /// the pixel widths into proportions: 190 against 75 makes the project-name column about
        /// 2.5 times the page column. Page and ProjectType are read-only because UnifiedRow gives
        /// them only getters.
        /// </summary>
        private static void AddColumn(DataGridView grid, string property, string title, int width)
        {
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = title, Width = width, FillWeight = width, Name = property, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, ReadOnly = property == "ProjectType" || property == "Page" });
        }

        /// <summary>
        /// Moves the source control's sheet and selection to the address stored in a double-clicked
        /// position cell. Only the first address is used. For Basis that is the first list entry.
        /// Elsewhere ParseCellAddress keeps only the first token, so "B4,C4,D4" selects B4. An
        /// unset value leaves value empty, and nothing moves.
        /// </summary>
        private void SelectSourceCell(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || _cell == null) return;
            string property = _grid.Columns[e.ColumnIndex].DataPropertyName;
            if (property != "Basis" && property != "Result" && property != "Allowable" && property != "MeasurementRange" && property != "CheckBox") return;
            var row = _grid.Rows[e.RowIndex].DataBoundItem as UnifiedRow;
            if (row == null) return;

            // Stays empty when the column does not apply to this row's kind (for example Allowable
            // on a primary row), which makes ParseCellAddress return null.
            string value = string.Empty;
            int sheet = 0;
            if (property == "CheckBox" && row.CheckBoxPosition != null) { value = row.CheckBoxPosition.Cell; sheet = row.CheckBoxPosition.Sheet; }
            else if (property == "Basis" && row.IsPrimary && row.Primary.CheckBasisPositions.Count > 0) { value = row.Primary.CheckBasisPositions[0].Cell; sheet = row.Primary.CheckBasisPositions[0].Sheet; }
            else if (property == "Result" && row.IsPrimary && row.Primary.CheckResultPosition != null) { value = row.Primary.CheckResultPosition.Cell; sheet = row.Primary.CheckResultPosition.Sheet; }
            else if (property == "Allowable" && !row.IsPrimary && row.General.AllowableDeviationPosition != null) { value = row.General.AllowableDeviationPosition.Cell; sheet = row.General.AllowableDeviationPosition.Sheet; }
            else if (property == "MeasurementRange") { value = row.MeasurementRange; sheet = row.IsPrimary ? row.Primary.Sheet : row.General.Sheet; }

            // Any position outside the five listed columns has already returned, so value comes
            // from one of the branches above.
            var position = ParseCellAddress(value, sheet);
            if (position == null) return;
            // The sheet is switched first so the range is selected on the sheet the stored
            // position belongs to.
            CellUtils.SetCurrentSheet(_cell, position.Sheet);
            CellUtils.SelectRange(_cell, position);
        }

        /// <summary>
        /// Converts the first token of A1-style text into a 1-based column and row on the given
        /// sheet. Letters count in base 26 with A=1: in "AB12", A gives 1, then 1*26+2 = 28, and
        /// the row is 12. Lower case passes through ToUpper. It returns null for empty text, a
        /// leading digit ("12"), letters only ("AB"), a row of zero ("A0") or a non-numeric tail
        /// ("A1:B2" leaves "1:B2").
        /// </summary>
        private static CellPosition ParseCellAddress(string text, int sheet)
        {
            if (string.IsNullOrEmpty(text)) return null;
            // Splits on ASCII and full-width commas and semicolons, spaces, tabs and line breaks,
            // the same separator set used wherever addresses are stored.
            string[] parts = text.Split(new[] { ',', '，', ';', '；', ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            string value = parts[0].Trim();
            int index = 0;
            while (index < value.Length && char.IsLetter(value[index])) index++;
            // index 0 means there were no letters. index at the end means there were no digits
            // after them.
            if (index == 0 || index >= value.Length) return null;
            int col = 0;
            for (int i = 0; i < index; i++) col = col * 26 + (char.ToUpper(value[i]) - 'A' + 1);
            int row;
            if (!int.TryParse(value.Substring(index), out row) || row <= 0) return null;
            return new CellPosition { Sheet = sheet, Col = col, Row = row };
        }

        /// <summary>
        /// Prompts with the cell's displayed text and writes the result into the model. Basis is
        /// split into a fresh list on the project's sheet. An empty Result or Allowable clears it
        /// to null. MeasurementRange is stored trimmed. A column of the wrong kind for the row
        /// (Basis on a general row) returns without change or rebind. Cancel changes nothing.
        /// </summary>
        private void EditPositionCell(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            string property = _grid.Columns[e.ColumnIndex].DataPropertyName;
            if (property != "Basis" && property != "Result" && property != "Allowable" && property != "MeasurementRange") return;
            var row = _grid.Rows[e.RowIndex].DataBoundItem as UnifiedRow;
            if (row == null) return;
            // Convert.ToString turns a null cell value into an empty string, so the editor always
            // starts with text.
            string current = Convert.ToString(_grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value) ?? string.Empty;
            string value;
            if (!ShowPositionEditor("编辑" + _grid.Columns[e.ColumnIndex].HeaderText, current, out value)) return;
            if (property == "Basis")
            {
                if (!row.IsPrimary) return;
                row.Primary.CheckBasisPositions = new List<HiddenCellPosition>();
                string[] items = value.Split(new[] { ',', '，', ';', '；', ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string item in items) row.Primary.CheckBasisPositions.Add(new HiddenCellPosition { Cell = item.Trim(), Sheet = row.Primary.Sheet });
            }
            else if (property == "Result")
            {
                if (!row.IsPrimary) return;
                row.Primary.CheckResultPosition = string.IsNullOrEmpty(value) ? null : new HiddenCellPosition { Cell = value.Trim(), Sheet = row.Primary.Sheet };
            }
            else if (property == "Allowable")
            {
                if (row.IsPrimary) return;
                row.General.AllowableDeviationPosition = string.IsNullOrEmpty(value) ? null : new HiddenCellPosition { Cell = value.Trim(), Sheet = row.General.Sheet };
            }
            else
            {
                row.MeasurementRange = value.Trim();
            }
            Bind();
        }

        /// <summary>
        /// Shows a modal single-text dialog. On cancel it returns false and value keeps the initial
        /// text, or empty when that was null. On OK it returns the raw, untrimmed box text. The
        /// using blocks dispose the dialog and its controls when it closes.
        /// </summary>
        private static bool ShowPositionEditor(string title, string initial, out string value)
        {
            value = initial ?? string.Empty;
            using (var form = new Form())
            using (var box = new TextBox())
            using (var ok = new Button())
            using (var cancel = new Button())
            {
                form.Text = title;
                form.StartPosition = FormStartPosition.CenterParent;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(420, 120);
                box.Multiline = true;
                box.ScrollBars = ScrollBars.Vertical;
                box.Text = value;
                box.SetBounds(10, 10, 400, 55);
                ok.Text = "确定";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(250, 78, 75, 27);
                cancel.Text = "取消";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(335, 78, 75, 27);
                form.Controls.Add(box);
                form.Controls.Add(ok);
                form.Controls.Add(cancel);
                form.AcceptButton = ok;
                // Escape maps to Cancel through CancelButton, which gives the same false result as
                // the cancel button.
                form.CancelButton = cancel;
                box.SelectAll();
                box.Focus();
                if (form.ShowDialog() != DialogResult.OK) return false;
                value = box.Text;
                return true;
            }
        }

        /// <summary>
        /// Rebinding creates new UnifiedRow wrappers, so selection cannot be matched by wrapper.
        /// This method first records the underlying config objects of the selected and current
        /// rows. It then binds a freshly sorted list, reselects rows whose config objects were
        /// recorded, restores the current cell and scrolls back to the same index. Because
        /// scrolling is restored by index, rows inserted above the view shift it.
        /// </summary>
        private void Bind()
        {
            var selectedPrimary = new List<HiddenPrimaryProjectConfig>();
            var selectedGeneral = new List<HiddenGeneralProjectConfig>();
            HiddenPrimaryProjectConfig currentPrimary = null;
            HiddenGeneralProjectConfig currentGeneral = null;
            // -1 marks an empty grid so that no scroll position is restored.
            int topRow = _grid.Rows.Count == 0 ? -1 : _grid.FirstDisplayedScrollingRowIndex;
            for (int i = 0; i < _grid.Rows.Count; i++)
            {
                var details = _grid.Rows[i].DataBoundItem as UnifiedRow;
                if (details == null) continue;
                if (_grid.Rows[i].Selected)
                {
                    if (details.IsPrimary) selectedPrimary.Add(details.Primary); else selectedGeneral.Add(details.General);
                }
                if (ReferenceEquals(_grid.CurrentRow, _grid.Rows[i]))
                {
                    if (details.IsPrimary) currentPrimary = details.Primary; else currentGeneral = details.General;
                }
            }
            var rows = new List<UnifiedRow>();
            // Primary rows are added before general ones, but List.Sort is not stable. CompareRows
            // therefore breaks ties by SortNo and then by kind, and only same-kind ties with equal
            // SortNo keep an unspecified order.
            for (int i = 0; i < _config.PrimaryProjects.Count; i++) rows.Add(new UnifiedRow(_config.PrimaryProjects[i], true));
            for (int i = 0; i < _config.GeneralProjects.Count; i++) rows.Add(new UnifiedRow(_config.GeneralProjects[i], false));
            rows.Sort(CompareRows);
            // A plain List gives the grid no change notifications. That is why each tool calls
            // Bind after changing _config.
            _grid.DataSource = rows;
            for (int i = 0; i < _grid.Rows.Count; i++)
            {
                var details = _grid.Rows[i].DataBoundItem as UnifiedRow;
                if (details == null) continue;
                // Selection carries over only for records still present in _config. Deleted or
                // replaced records lose their selection.
                bool isSelected = details.IsPrimary ? selectedPrimary.Contains(details.Primary) : selectedGeneral.Contains(details.General);
                if (isSelected) _grid.Rows[i].Selected = true;
                if ((details.IsPrimary && ReferenceEquals(details.Primary, currentPrimary)) ||
                    (!details.IsPrimary && ReferenceEquals(details.General, currentGeneral))) _grid.CurrentCell = _grid.Rows[i].Cells[0];
            }
            // Bounds check for when the list shrank, for example after Delete or Clear.
            if (topRow >= 0 && topRow < _grid.Rows.Count) _grid.FirstDisplayedScrollingRowIndex = topRow;
        }

        /// <summary>
        /// Adapter that exposes one set of bindable properties over either config type. IsPrimary
        /// decides which of Primary and General is set. Setters, called by grid edits, write
        /// straight into the wrapped config object. Properties of the other kind read as empty and
        /// ignore writes.
        /// </summary>
        private sealed class UnifiedRow
        {
            public readonly bool IsPrimary;
            public readonly HiddenPrimaryProjectConfig Primary;
            public readonly HiddenGeneralProjectConfig General;
            public UnifiedRow(HiddenPrimaryProjectConfig value, bool isPrimary) { IsPrimary = isPrimary; Primary = value; }
            public UnifiedRow(HiddenGeneralProjectConfig value, bool isPrimary) { IsPrimary = isPrimary; General = value; }
            public int Sheet { get { return IsPrimary ? Primary.Sheet : General.Sheet; } }
            /// <summary>
            /// Falls back to the sheet number as text when no page name is stored.
            /// </summary>
            public string Page { get { return IsPrimary ? (Primary.PageName ?? Sheet.ToString()) : (General.PageName ?? Sheet.ToString()); } }
            public string SourceRow
            {
                // Zero or negative rows show blank. The setter ignores text that does not parse,
                // so typing "abc" or clearing the cell keeps the previous row.
                get { int row = IsPrimary ? Primary.SourceRow : General.SourceRow; return row <= 0 ? string.Empty : row.ToString(); }
                set { int row; if (int.TryParse(value, out row)) { if (IsPrimary) Primary.SourceRow = row; else General.SourceRow = row; } }
            }
            public string ProjectType { get { return IsPrimary ? "主控项目" : "一般项目"; } }
            public HiddenCellPosition CheckBoxPosition
            {
                get { return IsPrimary ? Primary.CheckBoxPosition : General.CheckBoxPosition; }
                set { if (IsPrimary) Primary.CheckBoxPosition = value; else General.CheckBoxPosition = value; }
            }
            public string CheckBox
            {
                get { return CheckBoxPosition == null ? string.Empty : CheckBoxPosition.Cell; }
                // Blank or whitespace-only text clears the position to null. Anything else becomes
                // a position on the row's own sheet.
                set { CheckBoxPosition = string.IsNullOrEmpty((value ?? string.Empty).Trim()) ? null : new HiddenCellPosition { Cell = value.Trim(), Sheet = Sheet }; }
            }
            public string ProjectName { get { return IsPrimary ? Primary.ProjectName : General.ProjectName; } set { if (IsPrimary) Primary.ProjectName = value; else General.ProjectName = value; } }
            public string SubProjectName { get { return IsPrimary ? Primary.SubProjectName : string.Empty; } set { if (IsPrimary) Primary.SubProjectName = value; } }
            public string HeaderCombination { get { return IsPrimary ? string.Empty : General.HeaderCombination; } set { if (!IsPrimary) General.HeaderCombination = value; } }
            public string MeasurementProject { get { return IsPrimary ? string.Empty : General.MeasurementProject; } set { if (!IsPrimary) General.MeasurementProject = value; } }
            /// <summary>
            /// The setter replaces the whole list by splitting on the shared separators, so
            /// "B3，C3;D3" gives three positions on the project's sheet. The getter joins them back
            /// with plain commas. General rows show nothing and ignore edits.
            /// </summary>
            public string Basis { get { return IsPrimary ? JoinPositions(Primary.CheckBasisPositions) : string.Empty; } set { if (!IsPrimary) return; Primary.CheckBasisPositions = new List<HiddenCellPosition>(); string[] items = (value ?? string.Empty).Split(new[] { ',', '，', ';', '；', ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries); foreach (string item in items) Primary.CheckBasisPositions.Add(new HiddenCellPosition { Cell = item.Trim(), Sheet = Primary.Sheet }); } }
            /// <summary>
            /// Empty text clears the result. Otherwise the trimmed text is stored as one Cell
            /// string, which may hold several comma-joined addresses.
            /// </summary>
            public string Result { get { return IsPrimary && Primary.CheckResultPosition != null ? Primary.CheckResultPosition.Cell : string.Empty; } set { if (!IsPrimary) return; Primary.CheckResultPosition = string.IsNullOrEmpty(value) ? null : new HiddenCellPosition { Cell = value.Trim(), Sheet = Primary.Sheet }; } }
            public string Allowable { get { return !IsPrimary && General.AllowableDeviationPosition != null ? General.AllowableDeviationPosition.Cell : string.Empty; } set { if (IsPrimary) return; General.AllowableDeviationPosition = string.IsNullOrEmpty(value) ? null : new HiddenCellPosition { Cell = value.Trim(), Sheet = General.Sheet }; } }
            public string MeasurementRange { get { return IsPrimary ? Primary.MeasurementRange : General.MeasurementRange; } set { if (IsPrimary) Primary.MeasurementRange = value; else General.MeasurementRange = value; } }
            /// <summary>
            /// A null list gives empty text. Null entries add empty text between commas, so [B3,
            /// null, D3] becomes "B3,,D3".
            /// </summary>
            private static string JoinPositions(List<HiddenCellPosition> positions)
            {
                string value = string.Empty;
                if (positions == null) return value;
                foreach (var position in positions) { if (value.Length > 0) value += ","; value += position == null ? string.Empty : position.Cell; }
                return value;
            }
        }

        /// <summary>
        /// Orders by sheet, then puts rows with a positive SourceRow before unset ones (zero or
        /// less), then by source row, then SortNo, and finally primary before general. For example,
        /// a row-0 record follows a row-99 record on the same sheet. Primary and general records
        /// both on row 5 with SortNo 1 put the primary first.
        /// </summary>
        private static int CompareRows(UnifiedRow left, UnifiedRow right)
        {
            int result = left.Sheet.CompareTo(right.Sheet);
            if (result != 0) return result;
            int leftRow = left.IsPrimary ? left.Primary.SourceRow : left.General.SourceRow;
            int rightRow = right.IsPrimary ? right.Primary.SourceRow : right.General.SourceRow;
            if (leftRow <= 0 && rightRow > 0) return 1;
            if (leftRow > 0 && rightRow <= 0) return -1;
            if (leftRow != rightRow) return leftRow.CompareTo(rightRow);
            int leftSort = left.IsPrimary ? left.Primary.SortNo : left.General.SortNo;
            int rightSort = right.IsPrimary ? right.Primary.SortNo : right.General.SortNo;
            if (leftSort != rightSort) return leftSort.CompareTo(rightSort);
            if (left.IsPrimary == right.IsPrimary) return 0;
            return left.IsPrimary ? -1 : 1;
        }

        /// <summary>
        /// EndEdit pushes any half-typed cell through its UnifiedRow setter before saving. Each
        /// list is then sorted by source row only, not by sheet, so stored order follows source
        /// rows. The grid is not rebound here because Bind already sorts for display.
        /// </summary>
        private void Save()
        {
            _grid.EndEdit();
            _config.PrimaryProjects.Sort((a, b) => CompareSourceRows(a, b));
            _config.GeneralProjects.Sort((a, b) => CompareSourceRows(a, b));
            HiddenEngineeringConfigUtils.Save(_cell, _config);
            MessageBox.Show(this, "隐蔽工程数据提取配置已保存。", "提示");
        }

        /// <summary>
        /// Rebuilds the current sheet's records automatically and asks before replacing them. On
        /// Yes, this sheet's records are removed from both lists and the new ones appended, leaving
        /// other sheets untouched. The result is saved at once, unlike the manual tools. If nothing
        /// is recognised, the builder's LastDiagnostic is shown and _config is left as it was.
        /// </summary>
        private void ExtractData()
        {
            _grid.EndEdit();
            try
            {
                // The sheet is read before building and used to choose which old records to
                // remove.
                int sheet = _cell.GetCurSheet();
                var config = HiddenEngineeringAutoConfigBuilder.BuildCurrentSheet(_cell);
                if (config.PrimaryProjects.Count == 0 && config.GeneralProjects.Count == 0)
                {
                    MessageBox.Show(this, "未识别到主控项目或一般项目，请改用人工配置。\r\n\r\n" + HiddenEngineeringAutoConfigBuilder.LastDiagnostic, "提示");
                    return;
                }
                var result = MessageBox.Show(this,
                    "已自动提取：\r\n主控项目：" + config.PrimaryProjects.Count + " 条\r\n一般项目：" + config.GeneralProjects.Count + " 条\r\n\r\n确认覆盖当前工作页的隐蔽工程提取配置吗？\r\n选择“否”不会修改现有配置，可继续人工调整。",
                    "确认覆盖配置",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result != DialogResult.Yes) return;

                // Removal before AddRange lets extraction run again on a sheet without duplicating
                // its records.
                _config.PrimaryProjects.RemoveAll(item => item.Sheet == sheet);
                _config.GeneralProjects.RemoveAll(item => item.Sheet == sheet);
                _config.PrimaryProjects.AddRange(config.PrimaryProjects);
                _config.GeneralProjects.AddRange(config.GeneralProjects);
                HiddenEngineeringConfigUtils.Save(_cell, _config);
                Bind();
                MessageBox.Show(this, "当前工作页提取完成，其他工作页配置已保留。", "提示");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "一键提取失败：" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the auto-extract header settings modally and disposes the dialog afterwards.
        /// _config is not touched.
        /// </summary>
        private void EditAutoExtractHeaders()
        {
            using (var form = new HiddenEngineeringAutoExtractConfigForm())
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same row-first ordering as CompareRows without the sheet and kind steps, since each list
        /// it sorts holds a single kind. Unset rows (zero or less) go last, and SortNo breaks ties.
        /// </summary>
        private static int CompareSourceRows(HiddenProjectConfig left, HiddenProjectConfig right)
        {
            if (left.SourceRow <= 0 && right.SourceRow > 0) return 1;
            if (left.SourceRow > 0 && right.SourceRow <= 0) return -1;
            if (left.SourceRow != right.SourceRow) return left.SourceRow.CompareTo(right.SourceRow);
            return left.SortNo.CompareTo(right.SortNo);
        }

        /// <summary>
        /// Empties both lists after confirmation and drops any pending header. Nothing is persisted
        /// here: the empty config is stored only by Save, ExtractData, or SetCell switching
        /// controls.
        /// </summary>
        private void Clear()
        {
            if (MessageBox.Show(this, "确定清空全部隐蔽工程配置吗？", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            _config.PrimaryProjects.Clear();
            _config.GeneralProjects.Clear();
            ClearGeneralSelectionCache();
            Bind();
        }

        /// <summary>
        /// Acts only on Delete. Wrappers are collected once each, and their config objects are
        /// removed from _config with List.Remove. The key is marked handled even when nothing was
        /// selected, so the grid does no further processing of Delete.
        /// </summary>
        private void DeleteSelected(KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete) return;
            var selected = new List<UnifiedRow>();
            foreach (DataGridViewRow row in _grid.SelectedRows)
            {
                var item = row.DataBoundItem as UnifiedRow;
                if (item != null && !selected.Contains(item)) selected.Add(item);
            }
            foreach (var row in selected)
            {
                if (row.IsPrimary) _config.PrimaryProjects.Remove(row.Primary); else _config.GeneralProjects.Remove(row.General);
            }
            if (selected.Count > 0) Bind();
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Null when there is no current row or it is not bound to a UnifiedRow.
        /// </summary>
        private UnifiedRow CurrentRow()
        {
            return _grid.CurrentRow == null ? null : _grid.CurrentRow.DataBoundItem as UnifiedRow;
        }

        private HiddenPrimaryProjectConfig CurrentPrimary()
        {
            var row = CurrentRow();
            return row != null && row.IsPrimary ? row.Primary : null;
        }

        private HiddenGeneralProjectConfig CurrentGeneral()
        {
            var row = CurrentRow();
            return row != null && !row.IsPrimary ? row.General : null;
        }

        /// <summary>
        /// Never returns null. With no control or no selected area it returns an empty list,
        /// otherwise the positions CellUtils lists for the selected area.
        /// </summary>
        private List<CellPosition> SelectedPositions()
        {
            if (_cell == null) return new List<CellPosition>();
            var area = CellUtils.GetSelectedArea(_cell);
            if (area == null) return new List<CellPosition>();
            return CellUtils.GetCellPositions(_cell, area);
        }

        /// <summary>
        /// Trimmed text of the first selected position, or empty when nothing is selected.
        /// </summary>
        private string SelectedText()
        {
            var positions = SelectedPositions();
            if (positions == null || positions.Count == 0) return string.Empty;
            return (CellUtils.GetCellString(_cell, positions[0]) ?? string.Empty).Trim();
        }

        /// <summary>
        /// Column name from CellUtils followed by the row number. This is the address format stored
        /// in every Cell and range string.
        /// </summary>
        private static string PositionText(CellPosition position)
        {
            return position == null ? string.Empty : CellUtils.GetExcelColumnName(position.Col) + position.Row;
        }

        /// <summary>
        /// Comma-joins non-empty addresses and skips null positions, so [B4, null, D4] gives
        /// "B4,D4". This is how several cells are stored in one Cell or MeasurementRange string.
        /// </summary>
        private static string PositionsText(List<CellPosition> positions)
        {
            string value = string.Empty;
            if (positions == null) return value;
            foreach (var position in positions)
            {
                string text = PositionText(position);
                if (text.Length == 0) continue;
                if (value.Length > 0) value += ",";
                value += text;
            }
            return value;
        }

        /// <summary>
        /// Trimmed cell text, or empty when the control or position is missing or the text is null.
        /// </summary>
        private string CellText(CellPosition position)
        {
            if (_cell == null || position == null) return string.Empty;
            string value = CellUtils.GetCellString(_cell, position);
            return value == null ? string.Empty : value.Trim();
        }

        /// <summary>
        /// Builds "|"-joined header paths from one selection that holds both headers and a
        /// measurement column. The leftmost column is set aside, and leaf paths are taken from the
        /// rest. Example: B1 "Size" spans B1:B2, with C1 "Length" and C2 "Width" beside it. The
        /// paths are [B1,C1] and [B1,C2], giving "Size|Length" and "Size|Width". Duplicates are
        /// kept once.
        /// </summary>
        private List<string> GetHeaderCombinations(List<CellPosition> positions)
        {
            var combinations = new List<string>();
            var items = GetSelectionItems(positions);
            int minCol = int.MaxValue;
            // With no items minCol stays int.MaxValue, measurementItems stays empty, and the
            // fallback below also yields no paths.
            foreach (var item in items) if (item.Position.Col < minCol) minCol = item.Position.Col;
            var measurementItems = new List<SelectionItem>();
            foreach (var item in items) if (item.Position.Col > minCol) measurementItems.Add(item);
            var headerPaths = GetLeafPaths(measurementItems);
            // When nothing lies right of the leftmost column, the whole selection is used instead.
            if (headerPaths.Count == 0) headerPaths = GetLeafPaths(items);

            foreach (var path in headerPaths)
            {
                // Single-item paths are dropped before the project header is stripped. A path like
                // "项目|Size" still passes and becomes "Size".
                if (path.Count < 2) continue;
                string value = string.Empty;
                foreach (var item in path)
                {
                    if (value.Length > 0) value += "|";
                    value += item.Name;
                }
                value = RemoveProjectHeader(value);
                if (value.Length == 0) continue;
                if (!combinations.Contains(value)) combinations.Add(value);
            }
            return combinations;
        }

        /// <summary>
        /// Builds one combination per column of the selection's bounding box. Each column is read
        /// top to bottom, taking each distinct region once. Example: A1:B1 holds "Steel", A2 "Dia"
        /// and B2 "Spacing". If B1 resolves to the same merged region as A1, the result is
        /// "Steel|Dia" and "Steel|Spacing". The region list resets per column, so a region spanning
        /// several columns repeats in each one.
        /// </summary>
        private List<string> GetSeparateHeaderCombinations(List<CellPosition> positions)
        {
            var combinations = new List<string>();
            if (positions == null || positions.Count == 0) return combinations;
            int minCol = int.MaxValue;
            int maxCol = int.MinValue;
            int minRow = int.MaxValue;
            int maxRow = int.MinValue;
            foreach (var position in positions)
            {
                if (position.Col < minCol) minCol = position.Col;
                if (position.Col > maxCol) maxCol = position.Col;
                if (position.Row < minRow) minRow = position.Row;
                if (position.Row > maxRow) maxRow = position.Row;
            }
            for (int col = minCol; col <= maxCol; col++)
            {
                var partNames = new List<string>();
                var regions = new List<string>();
                for (int row = minRow; row <= maxRow; row++)
                {
                    // Every cell of the box is probed, including unselected gaps in a Ctrl
                    // multi-selection, and all probes use the sheet of the first position.
                    var range = CellUtils.GetMergeRangePostion(_cell, new CellPosition { Sheet = positions[0].Sheet, Col = col, Row = row });
                    string address = PositionText(range);
                    if (address.Length == 0 || regions.Contains(address)) continue;
                    regions.Add(address);
                    string value = CellText(range);
                    // Empty text, the bare "项目" header and the two box characters are left out of
                    // the combination.
                    if (value.Length == 0 || value == "项目" || value == "□" || value == "☐") continue;
                    partNames.Add(value);
                }
                if (partNames.Count == 0) continue;
                string combination = string.Join("|", partNames.ToArray());
                if (!combinations.Contains(combination)) combinations.Add(combination);
            }
            return combinations;
        }

        /// <summary>
        /// "项目" alone becomes empty, "项目|A|B" becomes "A|B", and "项目X" is unchanged because the
        /// prefix must include the separator.
        /// </summary>
        private static string RemoveProjectHeader(string combination)
        {
            if (combination == "项目") return string.Empty;
            return combination.StartsWith("项目|") ? combination.Substring("项目|".Length) : combination;
        }

        /// <summary>
        /// Picks measurement names from a full header-plus-measurement selection. maxMergedRow is
        /// the lowest end row of any item that has something to its right, which marks the bottom
        /// of the header block. When that is positive, only childless items below it are kept. When
        /// it is 0, every childless item passes, because rows are positive. If nothing qualifies,
        /// childless items in the leftmost column are used instead.
        /// </summary>
        private List<MeasurementItem> GetMeasurementProjects(List<CellPosition> positions, List<string> headers)
        {
            var measurements = new List<MeasurementItem>();
            var items = GetSelectionItems(positions);
            int minCol = int.MaxValue;
            foreach (var item in items) if (item.Position.Col < minCol) minCol = item.Position.Col;
            int maxMergedRow = 0;
            foreach (var item in items)
            {
                if (!HasChild(item, items)) continue;
                if (item.EndPosition.Row > maxMergedRow) maxMergedRow = item.EndPosition.Row;
            }
            foreach (var item in items)
            {
                if (HasChild(item, items)) continue;
                bool isLastHeaderColumn = item.Position.Col == minCol;
                bool isBelowHeader = item.Position.Row > maxMergedRow;
                if (!isLastHeaderColumn && !isBelowHeader) continue;
                // With a header block present, a leftmost-column item inside the header rows is
                // still rejected here.
                if (maxMergedRow > 0 && !isBelowHeader) continue;
                measurements.Add(new MeasurementItem { Name = item.Name, Row = item.Position.Row });
            }
            if (measurements.Count == 0)
            {
                foreach (var item in items) if (!HasChild(item, items) && item.Position.Col == minCol) measurements.Add(new MeasurementItem { Name = item.Name, Row = item.Position.Row });
            }
            // Row order keeps generated records in source order.
            measurements.Sort((a, b) => a.Row.CompareTo(b.Row));
            return measurements;
        }

        /// <summary>
        /// Each leaf path becomes one measurement whose name joins the path texts with no separator
        /// and whose row is the leaf's row. Example: A5 "Rebar" spanning A5:A6 with B5 "Dia" gives
        /// "RebarDia" on row 5.
        /// </summary>
        private List<MeasurementItem> GetSeparateMeasurementProjects(List<CellPosition> positions)
        {
            var measurements = new List<MeasurementItem>();
            var paths = GetLeafPaths(GetSelectionItems(positions));
            foreach (var path in paths)
            {
                string name = string.Empty;
                foreach (var item in path) name += item.Name;
                if (name.Length == 0) continue;
                measurements.Add(new MeasurementItem { Name = name, Row = path[path.Count - 1].Position.Row });
            }
            measurements.Sort((a, b) => a.Row.CompareTo(b.Row));
            return measurements;
        }

        /// <summary>
        /// True when another item lies in a column to the right and starts inside this item's row
        /// span. Only the other item's start row counts: for B1:B2, C2 counts as a child. For C2, a
        /// region D1:D3 does not, because it starts on row 1.
        /// </summary>
        private static bool HasChild(SelectionItem item, List<SelectionItem> items)
        {
            foreach (var other in items)
                if (other.Position.Col > item.Position.Col && other.Position.Row >= item.Position.Row && other.Position.Row <= item.EndPosition.Row) return true;
            return false;
        }

        /// <summary>
        /// Looks for the first row, neither first nor last, that follows a row with at least two
        /// distinct texts and starts a run of two or more single-text rows. Example: rows 3, 4, 5,
        /// 6, with two texts on row 3 and one each on rows 4 and 5, returns 4. Otherwise it returns
        /// the middle row (rows[Count/2]), or int.MaxValue when there are no rows.
        /// </summary>
        private int FindMeasurementStart(List<CellPosition> positions)
        {
            var rows = new List<int>();
            foreach (var position in positions) if (!rows.Contains(position.Row)) rows.Add(position.Row);
            rows.Sort();
            for (int i = 1; i < rows.Count - 1; i++)
            {
                var previousTexts = GetRowTexts(positions, rows[i - 1]);
                if (previousTexts.Count < 2) continue;
                int singleCount = 0;
                for (int j = i; j < rows.Count; j++)
                {
                    var rowTexts = GetRowTexts(positions, rows[j]);
                    if (rowTexts.Count == 1) singleCount++; else break;
                }
                if (singleCount >= 2) return rows[i];
            }
            return rows.Count == 0 ? int.MaxValue : rows[rows.Count / 2];
        }

        /// <summary>
        /// Distinct rows of the selection in ascending order. The column tools create one record
        /// per row in this order.
        /// </summary>
        private List<int> GetRowNumbers(List<CellPosition> positions)
        {
            var rows = new List<int>();
            foreach (var position in positions) if (!rows.Contains(position.Row)) rows.Add(position.Row);
            rows.Sort();
            return rows;
        }

        /// <summary>
        /// Distinct non-empty region texts on one row, in the order of the selection list. A region
        /// is recorded only after its text proves non-empty, so an empty merged region may be
        /// looked up again but is still skipped.
        /// </summary>
        private List<string> GetRowTexts(List<CellPosition> positions, int row)
        {
            var values = new List<string>();
            var regions = new List<string>();
            foreach (var position in positions)
            {
                if (position.Row != row) continue;
                var region = CellUtils.GetMergeRangePostion(_cell, position);
                string address = PositionText(region);
                if (address.Length == 0 || regions.Contains(address)) continue;
                string text = CellText(region);
                if (text.Length == 0) continue;
                regions.Add(address);
                values.Add(text);
            }
            return values;
        }

        /// <summary>
        /// Collapses the selection into distinct regions, compared by address text, and sorts them
        /// by column and then row. It drops regions with empty text and attaches each region's end
        /// position.
        /// </summary>
        private List<SelectionItem> GetSelectionItems(List<CellPosition> positions)
        {
            var items = new List<SelectionItem>();
            var regions = new List<CellPosition>();
            foreach (var position in positions)
            {
                var region = CellUtils.GetMergeRangePostion(_cell, position);
                string address = PositionText(region);
                if (address.Length == 0 || ContainsPosition(regions, address)) continue;
                regions.Add(region);
            }
            // Column-first order puts header columns before measurement columns, and the later
            // path logic reads items in this order.
            regions.Sort((a, b) => a.Col == b.Col ? a.Row.CompareTo(b.Row) : a.Col.CompareTo(b.Col));
            foreach (var region in regions)
            {
                string name = CellText(region);
                if (name.Length == 0) continue;
                var end = CellUtils.GetMergeRangeEndPosition(_cell, region);
                if (end == null) end = region;
                items.Add(new SelectionItem { Position = region, EndPosition = end, Name = name });
            }
            return items;
        }

        /// <summary>
        /// For each item with nothing to its right inside its row span (same test as HasChild),
        /// collects every item at or left of its column whose row span covers its start row. This
        /// gives one horizontal path per leaf. With B1:B2 "Size" and C1 "Length", C1's path is [B1,
        /// C1], while B1 itself is skipped because C1 starts inside its span.
        /// </summary>
        private List<List<SelectionItem>> GetLeafPaths(List<SelectionItem> items)
        {
            var paths = new List<List<SelectionItem>>();
            foreach (var leaf in items)
            {
                bool isLeaf = false;
                foreach (var other in items)
                {
                    if (other.Position.Col > leaf.Position.Col && other.Position.Row >= leaf.Position.Row && other.Position.Row <= leaf.EndPosition.Row)
                    {
                        isLeaf = true;
                        break;
                    }
                }
                if (isLeaf) continue;
                var path = new List<SelectionItem>();
                foreach (var item in items)
                    if (item.Position.Col <= leaf.Position.Col && leaf.Position.Row >= item.Position.Row && leaf.Position.Row <= item.EndPosition.Row) path.Add(item);
                // Sorted by column so the leftmost ancestor comes first. Callers treat the last
                // entry as the leaf, which holds when no other item in the leaf's column covers
                // its row.
                path.Sort((a, b) => a.Position.Col.CompareTo(b.Position.Col));
                paths.Add(path);
            }
            return paths;
        }

        /// <summary>
        /// Compares by address text, so two positions naming the same cell count as one.
        /// </summary>
        private static bool ContainsPosition(List<CellPosition> positions, string address)
        {
            foreach (var position in positions) if (PositionText(position) == address) return true;
            return false;
        }

        /// <summary>
        /// Adds one primary record named after the text of the first selected cell's region, with
        /// that region's row as source row. SortNo is the list count plus one at the moment of
        /// adding, so it rises by one per record added in a pass.
        /// </summary>
        private void AddPrimarySingle()
        {
            var positions = SelectedPositions();
            if (positions.Count == 0) { ShowSelectMessage("主控项目单元格"); return; }
            var range = CellUtils.GetMergeRangePostion(_cell, positions[0]);
            string text = CellText(range);
            if (text.Length == 0) { ShowSelectMessage("主控项目单元格"); return; }
            _config.PrimaryProjects.Add(new HiddenPrimaryProjectConfig { Sheet = _cell.GetCurSheet(), PageName = _cell.GetSheetLabel(_cell.GetCurSheet()), ProjectName = text, SourceRow = range.Row, SortNo = _config.PrimaryProjects.Count + 1 });
            Bind();
        }

        /// <summary>
        /// Adds one primary record per distinct selected row that has text, named after the first
        /// text found on that row. An empty selection yields no rows, so the count stays 0 and the
        /// hint is shown instead of rebinding.
        /// </summary>
        private void AddPrimaryColumn()
        {
            var positions = SelectedPositions();
            int count = 0;
            var rows = GetRowNumbers(positions);
            foreach (int row in rows)
            {
                var texts = GetRowTexts(positions, row);
                if (texts.Count == 0) continue;
                string name = texts[0];
                _config.PrimaryProjects.Add(new HiddenPrimaryProjectConfig { Sheet = _cell.GetCurSheet(), PageName = _cell.GetSheetLabel(_cell.GetCurSheet()), ProjectName = name, SourceRow = row, SortNo = _config.PrimaryProjects.Count + 1 });
                count++;
            }
            if (count == 0) ShowSelectMessage("同一列主控项目"); else Bind();
        }

        /// <summary>
        /// Needs at least two leaf paths, for example a project cell with two sub-items beside it.
        /// Example: A3 "Rebar" spans A3:A4, with B3 "Grade" and B4 "Spacing" beside it. This adds
        /// "RebarGrade" (sub "Grade", row 3) and "RebarSpacing" (sub "Spacing", row 4).
        /// </summary>
        private void AddPrimaryRow()
        {
            var positions = SelectedPositions();
            if (positions.Count == 0) { ShowSelectMessage("同一行主控项目和子项目"); return; }
            var paths = GetLeafPaths(GetSelectionItems(positions));
            if (paths.Count < 2) { ShowSelectMessage("同一行主控项目和子项目"); return; }
            foreach (var path in paths)
            {
                string projectName = string.Empty;
                foreach (var item in path) projectName += item.Name;
                string subProjectName = path[path.Count - 1].Name;
                _config.PrimaryProjects.Add(new HiddenPrimaryProjectConfig { Sheet = _cell.GetCurSheet(), PageName = _cell.GetSheetLabel(_cell.GetCurSheet()), ProjectName = projectName, SubProjectName = subProjectName, SourceRow = path[path.Count - 1].Position.Row, SortNo = _config.PrimaryProjects.Count + 1 });
            }
            Bind();
        }

        /// <summary>
        /// Same as the primary single tool, but the text is also used as MeasurementProject.
        /// </summary>
        private void AddGeneralSingle()
        {
            var positions = SelectedPositions();
            if (positions.Count == 0) { ShowSelectMessage("一般项目单元格"); return; }
            var range = CellUtils.GetMergeRangePostion(_cell, positions[0]);
            string text = CellText(range);
            if (text.Length == 0) { ShowSelectMessage("一般项目单元格"); return; }
            _config.GeneralProjects.Add(new HiddenGeneralProjectConfig { Sheet = _cell.GetCurSheet(), PageName = _cell.GetSheetLabel(_cell.GetCurSheet()), ProjectName = text, MeasurementProject = text, SourceRow = range.Row, SortNo = _config.GeneralProjects.Count + 1 });
            Bind();
        }

        /// <summary>
        /// Same row-by-row rule as the primary column tool. The first text on each row becomes both
        /// name and measurement project.
        /// </summary>
        private void AddGeneralColumn()
        {
            var positions = SelectedPositions();
            int count = 0;
            var rows = GetRowNumbers(positions);
            foreach (int row in rows)
            {
                var texts = GetRowTexts(positions, row);
                if (texts.Count == 0) continue;
                string name = texts[0];
                _config.GeneralProjects.Add(new HiddenGeneralProjectConfig { Sheet = _cell.GetCurSheet(), PageName = _cell.GetSheetLabel(_cell.GetCurSheet()), ProjectName = name, MeasurementProject = name, SourceRow = row, SortNo = _config.GeneralProjects.Count + 1 });
                count++;
            }
            if (count == 0) ShowSelectMessage("同一列一般项目"); else Bind();
        }

        /// <summary>
        /// Like the primary row tool, except the path before the leaf becomes HeaderCombination and
        /// the leaf becomes MeasurementProject. In the example above, "RebarGrade" gets header
        /// "Rebar" and measurement "Grade". A path of one item gets an empty header combination.
        /// </summary>
        private void AddGeneralRow()
        {
            var positions = SelectedPositions();
            if (positions.Count == 0) { ShowSelectMessage("同一行一般项目和子项目"); return; }
            var paths = GetLeafPaths(GetSelectionItems(positions));
            if (paths.Count < 2) { ShowSelectMessage("同一行一般项目和子项目"); return; }
            foreach (var path in paths)
            {
                string projectName = string.Empty;
                for (int i = 0; i < path.Count; i++) projectName += path[i].Name;
                string headerCombination = string.Empty;
                for (int i = 0; i < path.Count - 1; i++) headerCombination += (i > 0 ? "|" : string.Empty) + path[i].Name;
                string measurementProject = path[path.Count - 1].Name;
                _config.GeneralProjects.Add(new HiddenGeneralProjectConfig { Sheet = _cell.GetCurSheet(), PageName = _cell.GetSheetLabel(_cell.GetCurSheet()), ProjectName = projectName, HeaderCombination = headerCombination, MeasurementProject = measurementProject, SourceRow = path[path.Count - 1].Position.Row, SortNo = _config.GeneralProjects.Count + 1 });
            }
            Bind();
        }

        /// <summary>
        /// Shared hint that asks the user to select the named kind of cells in the source first.
        /// </summary>
        private void ShowSelectMessage(string name)
        {
            MessageBox.Show(this, "请先在源表中选择" + name + "。", "提示");
        }

        /// <summary>
        /// Writes the first selected cell's trimmed text into the current primary record's name, or
        /// its sub-name when projectName is false, and moves its source row to that cell's row. It
        /// needs both a current primary row and non-empty text.
        /// </summary>
        private void ExtractPrimaryText(bool projectName)
        {
            var item = CurrentPrimary();
            var positions = SelectedPositions();
            string value = positions.Count == 0 ? string.Empty : CellUtils.GetCellString(_cell, positions[0]);
            value = value == null ? string.Empty : value.Trim();
            if (item == null || value.Length == 0)
            {
                MessageBox.Show(this, "请先通过批量提取项目名称生成并选中一条主控项目，然后在源表选择要提取的单元格。", "提示");
                return;
            }
            if (projectName) item.ProjectName = value; else item.SubProjectName = value;
            if (positions.Count > 0) item.SourceRow = positions[0].Row;
            Bind();
        }

        /// <summary>
        /// Adds one primary record per distinct selected row. The name concatenates every distinct
        /// region text on that row without a separator, and when there are two or more texts the
        /// last one becomes the sub-project name. Example: "Rebar" and "Grade" on row 7 give
        /// "RebarGrade" with sub "Grade".
        /// </summary>
        private void ExtractPrimaryProjects()
        {
            var positions = SelectedPositions();
            if (positions == null || positions.Count == 0)
            {
                MessageBox.Show(this, "请先在源表中选择需要批量提取的项目名称区域。", "提示");
                return;
            }

            int count = 0;
            var rows = new List<int>();
            foreach (var position in positions)
            {
                if (!rows.Contains(position.Row)) rows.Add(position.Row);
            }
            rows.Sort();
            foreach (int row in rows)
            {
                var values = new List<string>();
                var regions = new List<string>();
                foreach (var position in positions)
                {
                    if (position.Row != row) continue;
                    var region = CellUtils.GetMergeRangePostion(_cell, position);
                    string address = PositionText(region);
                    if (address.Length == 0 || regions.Contains(address)) continue;
                    string text = CellText(region);
                    if (text.Length == 0) continue;
                    regions.Add(address);
                    values.Add(text);
                }
                if (values.Count == 0) continue;
                string projectName = string.Empty;
                foreach (var text in values) projectName += text;
                _config.PrimaryProjects.Add(new HiddenPrimaryProjectConfig
                {
                    Sheet = _cell.GetCurSheet(),
                    PageName = _cell.GetSheetLabel(_cell.GetCurSheet()),
                    ProjectName = projectName,
                    SubProjectName = values.Count > 1 ? values[values.Count - 1] : string.Empty,
                    SourceRow = row,
                    SortNo = _config.PrimaryProjects.Count + 1
                });
                count++;
            }
            if (count == 0) MessageBox.Show(this, "当前选区没有可提取的主控项目。", "提示");
            else Bind();
        }

        private void ExtractGeneralProjects()
        {
            ExtractCombinedProjects(false);
        }

        private void ExtractPrimaryCombinedProjects()
        {
            ExtractCombinedProjects(true);
        }

        /// <summary>
        /// Turns headers and measurement names into records in one or two clicks. If one selection
        /// holds both a header block and rows beneath it, records are generated at once. Otherwise
        /// the first click stores the selection as the header, after confirmation. The next click
        /// must then select the measurement items, and records are generated for every header and
        /// measurement pair.
        /// </summary>
        private void ExtractCombinedProjects(bool isPrimary)
        {
            var positions = SelectedPositions();
            if (positions == null || positions.Count == 0)
            {
                MessageBox.Show(this, "请先选择" + (isPrimary ? "主控项目" : "一般项目") + "的表头和实测项目。", "提示");
                return;
            }

            // Discard an incomplete header from a prior abandoned flow.
            if (_generalHeaderPositions != null && (_combinationIsPrimary != isPrimary || _generalHeaderPositions[0].Sheet != _cell.GetCurSheet()))
                ClearGeneralSelectionCache();

            // No header is pending, so this click either completes the whole region at once or
            // becomes the header step.
            if (_generalHeaderPositions == null)
            {
                if (IsWholeGeneralRegion(positions))
                {
                    AddCombinedProjects(GetHeaderCombinations(positions), GetMeasurementProjects(positions, null), isPrimary);
                    return;
                }

                // The header step reads each column of the selection separately, so horizontal
                // header blocks work without a measurement column.
                var headerNames = GetSeparateHeaderCombinations(positions);
                if (headerNames.Count == 0)
                {
                    MessageBox.Show(this, "当前选择缺少表头，请先选择横向表头。", "提示");
                    return;
                }
                // The list is copied so that later calls cannot change the stored header
                // positions.
                _generalHeaderPositions = new List<CellPosition>(positions);
                _combinationIsPrimary = isPrimary;
                var confirmHeader = MessageBox.Show(this,
                    "已选择表头组合（共" + headerNames.Count + "条）：\r\n\r\n" + string.Join("\r\n", headerNames.ToArray()) + "\r\n\r\n选择“是”确认；选择“否”清空本次表头并重新选择。",
                    "表头组合确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Yes keeps the header and returns so the next click supplies measurements. No
                // drops it immediately.
                if (confirmHeader != DialogResult.Yes)
                    ClearGeneralSelectionCache();
                return;
            }

            // Second click: leaf paths of the new selection become the measurement names.
            var measurements = GetSeparateMeasurementProjects(positions);
            if (measurements.Count == 0)
            {
                MessageBox.Show(this, "当前选择缺少实测项目，请按住 Ctrl 选择纵向实测项目。", "提示");
                return;
            }

            // Headers are re-read from the stored positions now, so they reflect the current cell
            // texts and sheet content.
            var cachedHeaders = GetSeparateHeaderCombinations(_generalHeaderPositions);
            if (cachedHeaders.Count == 0)
            {
                MessageBox.Show(this, "已缓存的表头组合为空，请重新选择表头。", "提示");
                ClearGeneralSelectionCache();
                return;
            }

            var measurementNames = new List<string>();
            foreach (var measurement in measurements) measurementNames.Add(measurement.Name);
            var confirm = MessageBox.Show(this,
                "已选择实测项目（共" + measurementNames.Count + "条）：\r\n\r\n" + string.Join("\r\n", measurementNames.ToArray()) + "\r\n\r\n确认按表头组合 × 实测项目生成记录吗？",
                "实测项目确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Answering No here keeps the stored header, so another measurement selection can be
            // tried.
            if (confirm != DialogResult.Yes) return;

            AddCombinedProjects(cachedHeaders, measurements, isPrimary);
        }

        /// <summary>
        /// True when the selection has a header block (an item with a child) and at least one
        /// childless item starting below the block's lowest row. Example: B1:B2 "Size" with C1 and
        /// C2 beside it, plus B3 "Row1": the block ends at row 2 and B3 starts at row 3, so the
        /// result is true.
        /// </summary>
        private bool IsWholeGeneralRegion(List<CellPosition> positions)
        {
            var items = GetSelectionItems(positions);
            int maxHeaderRow = 0;
            foreach (var item in items)
            {
                if (!HasChild(item, items)) continue;
                if (item.EndPosition.Row > maxHeaderRow) maxHeaderRow = item.EndPosition.Row;
            }
            if (maxHeaderRow == 0) return false;
            foreach (var item in items)
            {
                if (HasChild(item, items)) continue;
                if (item.Position.Row > maxHeaderRow) return true;
            }
            return false;
        }

        /// <summary>
        /// Adds one record per header and measurement pair, header by header. Two headers and three
        /// measurements give six records, H1 with M1 to M3 and then H2. ProjectName is the header
        /// with "|" removed followed by the measurement name, so "A|B" and "C" give "ABC". Primary
        /// records keep only that name and the row. On the early returns the pending header stays.
        /// </summary>
        private void AddCombinedProjects(List<string> headers, List<MeasurementItem> projects, bool isPrimary)
        {
            if (headers == null || headers.Count == 0)
            {
                MessageBox.Show(this, "当前选择缺少表头，请先选择横向表头。", "提示");
                return;
            }
            if (projects == null || projects.Count == 0)
            {
                MessageBox.Show(this, "当前选择缺少实测项目，请选择纵向实测项目。", "提示");
                return;
            }
            foreach (var header in headers)
            {
                foreach (var project in projects)
                {
                    if (isPrimary)
                    {
                        _config.PrimaryProjects.Add(new HiddenPrimaryProjectConfig
                        {
                            Sheet = _cell.GetCurSheet(),
                            PageName = _cell.GetSheetLabel(_cell.GetCurSheet()),
                            ProjectName = header.Replace("|", string.Empty) + project.Name,
                            SourceRow = project.Row,
                            SortNo = _config.PrimaryProjects.Count + 1
                        });
                    }
                    else
                    {
                        _config.GeneralProjects.Add(new HiddenGeneralProjectConfig
                        {
                            Sheet = _cell.GetCurSheet(),
                            PageName = _cell.GetSheetLabel(_cell.GetCurSheet()),
                            ProjectName = header.Replace("|", string.Empty) + project.Name,
                            HeaderCombination = header,
                            MeasurementProject = project.Name,
                            SourceRow = project.Row,
                            SortNo = _config.GeneralProjects.Count + 1
                        });
                    }
                }
            }
            // Generating records ends the two-step flow, so the next click starts a new header.
            ClearGeneralSelectionCache();
            Bind();
        }

        /// <summary>
        /// Checks that every position is on every chosen row's sheet. On the first mismatch it
        /// shows one message and returns false, so callers stop before changing anything.
        /// </summary>
        private bool PositionsMatchRows(List<CellPosition> positions, List<UnifiedRow> rows)
        {
            foreach (var row in rows)
                foreach (var position in positions)
                    if (row.Sheet != position.Sheet)
                    {
                        MessageBox.Show(this, "所选单元格与项目不在同一工作页，请切换到项目所在页后重新选择。", "提示");
                        return false;
                    }
            return true;
        }

        /// <summary>
        /// For each record on the current sheet, looks for exactly one link position on the same
        /// row as one of its reference addresses (column ignored). When that cell is a check box,
        /// it fills in the record's check-box position. References are basis positions for primary
        /// rows and the allowable-deviation position for general rows. A record with neither falls
        /// back to column A of its source row.
        /// </summary>
        private void ExtractVerticalCheckBoxes()
        {
            if (_cell == null) return;
            int sheet = _cell.GetCurSheet();
            // Link positions registered on the control under this key are the only cells
            // considered.
            var checkBoxes = BraroRia.Links.LinkUtils.GetLinkPositions(_cell, "e1503");
            int added = 0, matched = 0, missingReference = 0, multiple = 0;
            var conflicts = new System.Text.StringBuilder();
            var rows = new List<UnifiedRow>();
            foreach (var item in _config.PrimaryProjects) if (item.Sheet == sheet) rows.Add(new UnifiedRow(item, true));
            foreach (var item in _config.GeneralProjects) if (item.Sheet == sheet) rows.Add(new UnifiedRow(item, false));

            foreach (var row in rows)
            {
                // Label used in the summary lines, for example "Name（第12行）".
                string name = row.ProjectName + "（第" + row.SourceRow + "行）";
                var reference = new List<HiddenCellPosition>();
                if (row.IsPrimary)
                {
                    if (row.Primary.CheckBasisPositions != null) reference.AddRange(row.Primary.CheckBasisPositions);
                }
                else if (row.General.AllowableDeviationPosition != null) reference.Add(row.General.AllowableDeviationPosition);
                // A record with neither a reference nor a positive source row is counted and
                // reported, not matched.
                if (reference.Count == 0)
                {
                    int sourceRow;
                    if (!int.TryParse(row.SourceRow, out sourceRow) || sourceRow <= 0)
                    {
                        missingReference++;
                        continue;
                    }
                    reference.Add(new HiddenCellPosition { Sheet = sheet, Cell = "A" + sourceRow });
                }

                var candidates = new List<CellPosition>();
                foreach (var item in reference)
                {
                    if (item == null || item.Sheet != sheet) continue;
                    // A stored Cell may hold several addresses, so each token is parsed and
                    // matched on its own.
                    string[] parts = (item.Cell ?? string.Empty).Split(new[] { ',', '，', ';', '；', ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string part in parts)
                    {
                        var start = ParseCellAddress(part, sheet);
                        if (start == null) continue;
                        foreach (var checkBox in checkBoxes)
                        {
                            // Vertical matching uses the row only: a link anywhere on the
                            // reference row qualifies. Two links on that row give two candidates.
                            if (checkBox.Sheet != sheet || checkBox.Row != start.Row) continue;
                            bool duplicated = false;
                            // Positions already collected from another reference token are not
                            // added again.
                            foreach (var existing in candidates) if (existing.Col == checkBox.Col && existing.Row == checkBox.Row) duplicated = true;
                            if (!duplicated) candidates.Add(checkBox);
                        }
                    }
                }

                // Only a single candidate is accepted. Several are reported as a conflict, and
                // records with none are skipped.
                if (candidates.Count != 1)
                {
                    if (candidates.Count > 1) conflicts.AppendLine(name + "：存在多个候选"); else multiple++;
                    continue;
                }
                var candidate = candidates[0];
                // A link on a cell that is not a check box is reported and not stored.
                if (CellUtils.GetCellType(_cell, candidate.Col, candidate.Row, sheet) != CellType.CheckBox)
                {
                    conflicts.AppendLine(name + "：链接位置不是复选框");
                    continue;
                }
                string found = PositionText(candidate);
                // An existing position is never overwritten. It counts as matched when it equals
                // the found address, ignoring case, and otherwise it is kept and reported.
                if (row.CheckBoxPosition != null && !string.IsNullOrEmpty((row.CheckBoxPosition.Cell ?? string.Empty).Trim()))
                {
                    if (row.CheckBoxPosition.Sheet == sheet && string.Equals(row.CheckBoxPosition.Cell.Trim(), found, StringComparison.OrdinalIgnoreCase)) matched++;
                    else conflicts.AppendLine(name + "：已有位置与匹配结果不同，已保留");
                    continue;
                }
                row.CheckBoxPosition = new HiddenCellPosition { Sheet = sheet, Cell = found };
                added++;
                matched++;
            }

            // Changes stay in memory. The message asks the user to check and save.
            if (missingReference > 0) conflicts.AppendLine("缺少参考位置和所在行：" + missingReference + " 条");
            Bind();
            MessageBox.Show(this, "识别到 " + matched + " 条（新增 " + added + " 条），请核对后保存配置。" + (conflicts.Length > 0 ? "\r\n" + conflicts : string.Empty), "竖向提取结果");
        }

        /// <summary>
        /// Like the vertical tool, but a candidate must be a link in the same column as a reference
        /// address and on a row strictly above it. Example: reference D8 with links at D3 and F5
        /// leaves only D3. A second link above in column D, such as D6, would make two candidates,
        /// which is reported as a conflict.
        /// </summary>
        private void ExtractHorizontalCheckBoxes()
        {
            if (_cell == null) return;
            int sheet = _cell.GetCurSheet();
            var checkBoxes = BraroRia.Links.LinkUtils.GetLinkPositions(_cell, "e1501");
            int added = 0, matched = 0;
            var conflicts = new System.Text.StringBuilder();
            var rows = new List<UnifiedRow>();
            foreach (var item in _config.PrimaryProjects) if (item.Sheet == sheet) rows.Add(new UnifiedRow(item, true));
            foreach (var item in _config.GeneralProjects) if (item.Sheet == sheet) rows.Add(new UnifiedRow(item, false));

            foreach (var row in rows)
            {
                string name = row.ProjectName + "（第" + row.SourceRow + "行）";
                var reference = new List<HiddenCellPosition>();
                if (row.IsPrimary) { if (row.Primary.CheckBasisPositions != null) reference.AddRange(row.Primary.CheckBasisPositions); }
                else if (row.General.AllowableDeviationPosition != null) reference.Add(row.General.AllowableDeviationPosition);
                // Records without any reference are skipped and not counted; there is no
                // source-row fallback here.
                if (reference.Count == 0) continue;
                var candidates = new List<CellPosition>();
                foreach (var item in reference)
                {
                    if (item == null || item.Sheet != sheet) continue;
                    string[] parts = (item.Cell ?? string.Empty).Split(new[] { ',', '，', ';', '；', ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string part in parts)
                    {
                        var start = ParseCellAddress(part, sheet);
                        if (start == null) continue;
                        foreach (var checkBox in checkBoxes)
                        {
                            // Keeps only links in the reference column and above the reference
                            // row.
                            if (checkBox.Sheet != sheet || checkBox.Col != start.Col || checkBox.Row >= start.Row) continue;
                            bool duplicated = false;
                            foreach (var existing in candidates) if (existing.Col == checkBox.Col && existing.Row == checkBox.Row) duplicated = true;
                            if (!duplicated) candidates.Add(checkBox);
                        }
                    }
                }
                if (candidates.Count != 1)
                {
                    if (candidates.Count > 1) conflicts.AppendLine(name + "：存在多个候选");
                    continue;
                }
                var candidate = candidates[0];
                if (CellUtils.GetCellType(_cell, candidate.Col, candidate.Row, sheet) != CellType.CheckBox)
                {
                    conflicts.AppendLine(name + "：链接位置不是复选框");
                    continue;
                }
                string found = PositionText(candidate);
                if (row.CheckBoxPosition != null && !string.IsNullOrEmpty((row.CheckBoxPosition.Cell ?? string.Empty).Trim()))
                {
                    if (row.CheckBoxPosition.Sheet == sheet && string.Equals(row.CheckBoxPosition.Cell.Trim(), found, StringComparison.OrdinalIgnoreCase)) matched++;
                    else conflicts.AppendLine(name + "：已有位置与匹配结果不同，已保留");
                    continue;
                }
                row.CheckBoxPosition = new HiddenCellPosition { Sheet = sheet, Cell = found };
                added++;
                matched++;
            }
            Bind();
            MessageBox.Show(this, "识别到 " + matched + " 条（新增 " + added + " 条），请核对后保存配置。" + (conflicts.Length > 0 ? "\r\n" + conflicts : string.Empty), "横向提取结果");
        }

        /// <summary>
        /// Assigns check boxes to the chosen records one to one. Only selected cells whose type is
        /// CheckBox count, and their number must equal the number of records. The boxes are sorted
        /// by row and then column and paired with records in grid order. Example: boxes at C5, B5
        /// and B6 sort to B5, C5, B6, so the first record gets B5.
        /// </summary>
        private void SetCheckBoxPositions()
        {
            var positions = SelectedPositions();
            var rows = SelectedConfigRows();
            if (rows.Count == 0 || positions == null || positions.Count == 0)
            {
                MessageBox.Show(this, "请先选中配置行和源表中的复选框区域。", "提示");
                return;
            }
            var checkBoxes = new List<CellPosition>();
            foreach (var position in positions)
                if (CellUtils.GetCellType(_cell, position.Col, position.Row, position.Sheet) == CellType.CheckBox) checkBoxes.Add(position);
            if (checkBoxes.Count != rows.Count)
            {
                MessageBox.Show(this, "已选择" + rows.Count + "条配置记录，所选区域中找到" + checkBoxes.Count + "个复选框。\r\n复选框数量必须与配置记录数量一致。", "复选框位置设置提示");
                return;
            }
            if (!PositionsMatchRows(checkBoxes, rows)) return;
            // Sorting by row first makes the pairing follow reading order, whatever order the
            // selection listed them in.
            checkBoxes.Sort((left, right) => left.Row == right.Row ? left.Col.CompareTo(right.Col) : left.Row.CompareTo(right.Row));
            for (int i = 0; i < rows.Count; i++)
                rows[i].CheckBoxPosition = new HiddenCellPosition { Cell = PositionText(checkBoxes[i]), Sheet = checkBoxes[i].Sheet };
            Bind();
        }

        /// <summary>
        /// Removes the check-box position from the selected records, or the current record when
        /// none is selected.
        /// </summary>
        private void ClearCheckBoxPositions()
        {
            var rows = SelectedConfigRows();
            if (rows.Count == 0) { MessageBox.Show(this, "请先选中配置行。", "提示"); return; }
            foreach (var row in rows) row.CheckBoxPosition = null;
            Bind();
        }

        /// <summary>
        /// With one primary record, every selected cell becomes its basis list in reading order.
        /// With several, the number of cells must match the number of records and each record gets
        /// one cell. Example: three records and B3, B4, B5 give one address each.
        /// </summary>
        private void SetPrimaryBasis()
        {
            var positions = SelectedPositions();
            var rows = SelectedPrimaryRows();
            if (rows.Count == 0 || positions == null || positions.Count == 0)
            {
                MessageBox.Show(this, "请先选中主控项目配置行和源表中的检查依据单元格。", "提示");
                return;
            }
            if (!PositionsMatchRows(positions, rows)) return;
            // The sort runs after the sheet check and before the count check, so pairing follows
            // reading order.
            positions.Sort((left, right) => left.Row == right.Row ? left.Col.CompareTo(right.Col) : left.Row.CompareTo(right.Row));
            if (rows.Count > 1 && rows.Count != positions.Count)
            {
                MessageBox.Show(this, "已选择" + rows.Count + "条主控项目记录，但选择了" + positions.Count + "个检查依据单元格。\r\n多条记录时两者数量必须一致。", "检查依据位置设置提示");
                return;
            }
            if (rows.Count == 1)
            {
                rows[0].Primary.CheckBasisPositions = new List<HiddenCellPosition>();
                foreach (var position in positions) rows[0].Primary.CheckBasisPositions.Add(new HiddenCellPosition { Cell = PositionText(position), Sheet = position.Sheet });
            }
            else
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    rows[i].Primary.CheckBasisPositions = new List<HiddenCellPosition> {
                        new HiddenCellPosition { Cell = PositionText(positions[i]), Sheet = positions[i].Sheet }
                    };
                }
            }
            Bind();
        }

        /// <summary>
        /// Selected primary records in grid order. General rows are ignored. With none selected,
        /// the current primary row is wrapped again, and since the wrapper points to the same
        /// config object, edits still reach _config.
        /// </summary>
        private List<UnifiedRow> SelectedPrimaryRows()
        {
            var rows = new List<UnifiedRow>();
            for (int i = 0; i < _grid.Rows.Count; i++)
            {
                var row = _grid.Rows[i];
                if (!row.Selected) continue;
                var details = row.DataBoundItem as UnifiedRow;
                if (details != null && details.IsPrimary) rows.Add(details);
            }
            var current = CurrentPrimary();
            if (rows.Count == 0 && current != null) rows.Add(new UnifiedRow(current, true));
            return rows;
        }

        /// <summary>
        /// Sets an empty list rather than null, so the Basis column and the check-box tools see no
        /// reference.
        /// </summary>
        private void ClearPrimaryBasis()
        {
            var rows = SelectedPrimaryRows();
            if (rows.Count == 0) { MessageBox.Show(this, "请先选中要清除检查依据位置的主控项目。", "提示"); return; }
            foreach (var row in rows) row.Primary.CheckBasisPositions = new List<HiddenCellPosition>();
            Bind();
        }

        /// <summary>
        /// Same pairing rule as the basis tool. A single record instead stores all selected
        /// addresses as one comma-joined Cell on the first position's sheet, for example
        /// "E5,F5,G5".
        /// </summary>
        private void SetPrimaryResult()
        {
            var positions = SelectedPositions();
            var rows = SelectedPrimaryRows();
            if (rows.Count == 0 || positions == null || positions.Count == 0)
            {
                MessageBox.Show(this, "请先选中主控项目配置行和源表中的检查结果区域。", "提示");
                return;
            }
            if (!PositionsMatchRows(positions, rows)) return;
            positions.Sort((left, right) => left.Row == right.Row ? left.Col.CompareTo(right.Col) : left.Row.CompareTo(right.Row));
            if (rows.Count > 1 && rows.Count != positions.Count)
            {
                MessageBox.Show(this, "已选择" + rows.Count + "条主控项目记录，但选择了" + positions.Count + "个检查结果单元格。\r\n多条记录时两者数量必须一致。", "检查结果位置设置提示");
                return;
            }
            if (rows.Count == 1) rows[0].Primary.CheckResultPosition = new HiddenCellPosition { Cell = PositionsText(positions), Sheet = positions[0].Sheet };
            else for (int i = 0; i < rows.Count; i++) rows[i].Primary.CheckResultPosition = new HiddenCellPosition { Cell = PositionText(positions[i]), Sheet = positions[i].Sheet };
            Bind();
        }

        /// <summary>
        /// Sets one row of cells per chosen record from the selected area's column span. Example:
        /// selecting B3:D5 with a record whose source row is 4 stores "B4,C4,D4". Primary records
        /// receive it as the check-result position and general records as the measurement range. A
        /// one-row selection supplies only columns, so records on other rows are accepted.
        /// </summary>
        private void SetMultipleMeasurementCells()
        {
            var rows = SelectedConfigRows();
            if (_cell == null || rows.Count == 0)
            {
                MessageBox.Show(this, "请先选中配置行，并在源表选择需要填写的数据区域。", "提示");
                return;
            }
            // Commits a pending cell edit first, so a just-typed source row is used.
            _grid.EndEdit();
            var selectedArea = CellUtils.GetSelectedArea(_cell);
            // Rejects an area whose columns start below 1, run backwards, or reach the control's
            // column count for that sheet.
            if (selectedArea == null || selectedArea.StartCol <= 0 || selectedArea.StartRow <= 0 || selectedArea.EndCol < selectedArea.StartCol || selectedArea.EndCol >= _cell.GetCols(selectedArea.Sheet))
            {
                MessageBox.Show(this, "所选数据区域无效，请重新选择。", "提示");
                return;
            }

            var ranges = new List<string>();
            foreach (var row in rows)
            {
                int sourceRow;
                // A record must be on the area's sheet, have a positive source row below the
                // sheet's row count, and, when the selection spans several rows, lie within them.
                if (row.Sheet != selectedArea.Sheet || !int.TryParse(row.SourceRow, out sourceRow) || sourceRow <= 0 || sourceRow >= _cell.GetRows(selectedArea.Sheet) ||
                    (selectedArea.EndRow > selectedArea.StartRow && (sourceRow < selectedArea.StartRow || sourceRow > selectedArea.EndRow)))
                {
                    MessageBox.Show(this, "所选配置行必须位于当前工作页，且所在行应在所选实测区域内。", "提示");
                    return;
                }
                var area = new CellArea { Sheet = selectedArea.Sheet, StartCol = selectedArea.StartCol, EndCol = selectedArea.EndCol, StartRow = sourceRow, EndRow = sourceRow };
                var positions = CellUtils.GetCellPositions(_cell, area);
                // The row must come back as exactly one position per column, starting at StartCol.
                // Any shorter or shifted list is rejected, which the message attributes to merged
                // cells.
                bool contiguous = positions.Count == selectedArea.EndCol - selectedArea.StartCol + 1;
                for (int i = 0; contiguous && i < positions.Count; i++) if (positions[i].Row != sourceRow || positions[i].Col != selectedArea.StartCol + i) contiguous = false;
                if (!contiguous)
                {
                    MessageBox.Show(this, "第" + sourceRow + "行的所选格子中存在合并单元格，请检查数据区域。", "提示");
                    return;
                }
                ranges.Add(PositionsText(positions));
            }

            // Values are written only after every record has passed, so a rejected record leaves
            // all records unchanged.
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].IsPrimary) rows[i].Primary.CheckResultPosition = new HiddenCellPosition { Cell = ranges[i], Sheet = selectedArea.Sheet };
                else rows[i].General.MeasurementRange = ranges[i];
            }
            Bind();
        }

        /// <summary>
        /// Same pairing rule as the basis tool, on records of either kind. A single record stores
        /// every selected address comma-joined, and several records get one address each.
        /// </summary>
        private void SetMeasurementRange()
        {
            var positions = SelectedPositions();
            var rows = SelectedConfigRows();
            if (rows.Count == 0 || positions == null || positions.Count == 0)
            {
                MessageBox.Show(this, "请先选中配置行和源表中的实测区域。", "提示");
                return;
            }
            if (!PositionsMatchRows(positions, rows)) return;
            positions.Sort((left, right) => left.Row == right.Row ? left.Col.CompareTo(right.Col) : left.Row.CompareTo(right.Row));
            if (rows.Count > 1 && rows.Count != positions.Count)
            {
                MessageBox.Show(this, "已选择" + rows.Count + "条配置记录，但选择了" + positions.Count + "个实测区域。\r\n多条记录时两者数量必须一致。", "实测区域设置提示");
                return;
            }
            if (rows.Count == 1) rows[0].MeasurementRange = PositionsText(positions);
            else for (int i = 0; i < rows.Count; i++) rows[i].MeasurementRange = PositionText(positions[i]);
            Bind();
        }

        /// <summary>
        /// Same pairing rule for general records. A single record stores all selected addresses as
        /// one comma-joined Cell on the first position's sheet.
        /// </summary>
        private void SetGeneralAllowable()
        {
            var positions = SelectedPositions();
            var rows = SelectedGeneralRows();
            if (rows.Count == 0 || positions == null || positions.Count == 0)
            {
                MessageBox.Show(this, "请先选中一般项目配置行和源表中的允许偏差单元格。", "提示");
                return;
            }
            if (!PositionsMatchRows(positions, rows)) return;
            positions.Sort((left, right) => left.Row == right.Row ? left.Col.CompareTo(right.Col) : left.Row.CompareTo(right.Row));
            if (rows.Count > 1 && rows.Count != positions.Count)
            {
                MessageBox.Show(this, "已选择" + rows.Count + "条一般项目记录，但选择了" + positions.Count + "个允许偏差单元格。\r\n多条记录时两者数量必须一致。", "允许偏差位置设置提示");
                return;
            }
            if (rows.Count == 1) rows[0].General.AllowableDeviationPosition = new HiddenCellPosition { Cell = PositionsText(positions), Sheet = positions[0].Sheet };
            else for (int i = 0; i < rows.Count; i++) rows[i].General.AllowableDeviationPosition = new HiddenCellPosition { Cell = PositionText(positions[i]), Sheet = positions[i].Sheet };
            Bind();
        }

        /// <summary>
        /// Selected general records in grid order. With none selected, it falls back to the current
        /// general row, wrapped again around the same config object.
        /// </summary>
        private List<UnifiedRow> SelectedGeneralRows()
        {
            var rows = new List<UnifiedRow>();
            for (int i = 0; i < _grid.Rows.Count; i++)
            {
                var row = _grid.Rows[i];
                if (!row.Selected) continue;
                var details = row.DataBoundItem as UnifiedRow;
                if (details != null && !details.IsPrimary) rows.Add(details);
            }
            var current = CurrentGeneral();
            if (rows.Count == 0 && current != null) rows.Add(new UnifiedRow(current, false));
            return rows;
        }

        /// <summary>
        /// Selected records of either kind in grid order, falling back to the current row. Tools
        /// that accept both kinds use this.
        /// </summary>
        private List<UnifiedRow> SelectedConfigRows()
        {
            var rows = new List<UnifiedRow>();
            for (int i = 0; i < _grid.Rows.Count; i++)
                if (_grid.Rows[i].Selected)
                {
                    var details = _grid.Rows[i].DataBoundItem as UnifiedRow;
                    if (details != null) rows.Add(details);
                }
            var current = CurrentRow();
            if (rows.Count == 0 && current != null) rows.Add(current);
            return rows;
        }

        /// <summary>
        /// Clears the allowable-deviation position to null on the selected general records, or on
        /// the current one when none is selected.
        /// </summary>
        private void ClearGeneralAllowable()
        {
            var rows = SelectedGeneralRows();
            if (rows.Count == 0) { MessageBox.Show(this, "请先选中要清除允许偏差位置的一般项目。", "提示"); return; }
            foreach (var row in rows) row.General.AllowableDeviationPosition = null;
            Bind();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "HiddenEngineeringConfigForm";
            this.ShowIcon = false;
            this.ResumeLayout(false);
        }
    }
}
