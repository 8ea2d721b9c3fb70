/*
 * Shows a checkable tree of tables under one folder node, collects project fields and an optional
 * check date, and hands the result to the caller's callback. The constructor builds the tree,
 * embeds a read-only cell control in CellPanel, lays out the compact window and prefills fields
 * from the given model. Toggling the view checkbox flips _viewTableMode; UpdateUI then resizes the
 * window and ShowCellIfNot loads the current table's bytes into the cell control. OkButton_Click
 * validates the inputs before invoking the callback, and closing the form disposes the cell
 * control.
 */
using GarroRa.Models;
using NortaNia;
using SyroRex.Delegates;
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarroRa.FormWbs1.Common
{
    public partial class AddTableFolderForm : DialogBase
    {
        /// <summary>
        /// Matches the designer's CustomFormat; a single space is used as the format instead when
        /// the picker is unchecked, so it shows blank.
        /// </summary>
        private const string DateTimeFormat = "yyyy.MM.dd";
        /// <summary>
        /// Created in the constructor inside CellPanel and set to null once FormClosing disposes
        /// it.
        /// </summary>
        private AxCELL50LibU.AxCell _cell;
        private Action<SelectInfoModel> _selectCallback;
        public long _FolderId; //选中的文件夹Id
        /// <summary>
        /// 工序表格的信息
        /// </summary>
        public class TableModel
        {
            /// <summary>
            /// Its ToString() is used as the node's image key, so it must match a key in
            /// TreeViewNodeImageList (Bu, Zhi, Xiang, Jian, Shi, Folder, Process) for an icon to
            /// appear.
            /// </summary>
            public MbNodeType NodeType { get; set; }
            public string Name { get; set; }
            public long Id { get; set; }
            /// <summary>
            /// Invoked only in preview mode, on every node change; a null function or a null result
            /// hides the cell control.
            /// </summary>
            public XFunc<byte[]> GetCellDataFunc { get; set; }
            public bool DefaultChecked { get; set; }
        }
        /// <summary>
        /// Strings are trimmed before they are set; CheckDate is null when the picker is unchecked
        /// and otherwise holds only the date part.
        /// </summary>
        public class SelectInfoModel
        {
            public List<TableModel> SelectedTables { get; set; }
            public string UnitName { get; set; }
            public string DivisionName { get; set; }
            public string SubItemName { get; set; }
            public string EngineeringPart { get; set; }
            public string Prefix { get; set; }
            public DateTime? CheckDate { get; set; }
        }

        /// <summary>
        /// Replaced by the constructor argument, which may be null, so later reads check for null.
        /// </summary>
        public GarroRa.Models.FolderUnitPropertyModel _folderunit = new Models.FolderUnitPropertyModel();
        public AddTableFolderForm(string packageTitle, List<TableModel> tables, Action<SelectInfoModel> selectCallback, GarroRa.Models.FolderUnitPropertyModel model)
        {
            _selectCallback = selectCallback;
            InitializeComponent();
            _folderunit = model;
            // Needs CellPanel, which exists only after InitializeComponent has run.
            _cell = CellUtils.CreateCellToControl(CellPanel, null);
            _cell.Dock = DockStyle.Fill;
            CellUtils.Register(_cell);
            _cell.WorkbookReadonly = true;
            groupBox1.Dock = DockStyle.Fill;
            TableTreeView.Dock = DockStyle.Fill;
            CellPanel.Dock = DockStyle.Fill;
            TableTreeView.Nodes.Clear();
            LoadTableTree(packageTitle, tables);
            // _viewTableMode is still false here, so this sets the compact 800x330 layout.
            UpdateUI();
            // Prefill happens only when UnitName is non-empty; the other fields are then copied as
            // they are, even when empty.
            if (_folderunit != null && !string.IsNullOrEmpty(_folderunit.UnitName))
            {
                this.txtUnit.Text = _folderunit.UnitName;
                this.txtDivision.Text = _folderunit.DivisionName;
                this.txtSubItem.Text = _folderunit.SubItemName;
                this.txtEngineeringPart.Text = _folderunit.EngineeringPart;
                this.txtPrefix.Text = _folderunit.Prefix;
            }

            #region 检验批日期
            
            CheckDateTimePicker.ShowCheckBox = true;
            CheckDateTimePicker.Format = DateTimePickerFormat.Custom;
            // With no stored date the picker starts unchecked and blank, so OK yields a null
            // CheckDate unless the user ticks it.
            if (_folderunit != null && _folderunit.CheckDate.HasValue)
            {
                CheckDateTimePicker.Value = _folderunit.CheckDate.Value;
                CheckDateTimePicker.CustomFormat = DateTimeFormat;
            }
            else
            {
                CheckDateTimePicker.Checked = false;
                CheckDateTimePicker.CustomFormat = " ";
            }
            #endregion
        }

        protected override bool HandleEnterKey => false;

        private bool _viewTableMode = false;
        /// <summary>
        /// Compact size, the same as the designer's MinimumSize.
        /// </summary>
        int minWidth = 800; int minHeight = 330;

        /// <summary>
        /// Table nodes carry their model in Tag; a non-null Tag is how AfterCheck and ShowCellIfNot
        /// tell them apart from the folder node.
        /// </summary>
        private TreeNode CreateTableNode(TableModel model)
        {
            var node = new TreeNode();
            node.Text = model.Name;
            node.Tag = model;
            node.Name = model.Id.ToString();
            node.ImageKey = model.NodeType.ToString();
            node.SelectedImageKey = model.NodeType.ToString();
            return node;
        }

        private TreeNode CreateTableFolderNode(string title)
        {
            TreeNode node = new TreeNode();
            node.Text = title;
            node.ImageKey = "Folder";
            node.SelectedImageKey = node.ImageKey;
            return node;
        }

        private void LoadTableTree(string packageTitle, List<TableModel> tables)
        {
            // The check is false for both null and empty lists, so title "A" with no tables
            // becomes "A（暂无表格）".
            TreeNode rootNode = CreateTableFolderNode(packageTitle + ((tables?.Count > 0) ? "" : "（暂无表格）"));
            this.TableTreeView.Nodes.Add(rootNode);
            foreach (TableModel model in tables ?? new List<TableModel>())
            {
                TreeNode node = CreateTableNode(model);
                // Table nodes have a Tag, so AfterCheck ignores these check changes.
                node.Checked = model.DefaultChecked;
                rootNode.Nodes.Add(node);
            }
            rootNode.Expand();
        }

        /// <summary>
        /// Scans only the direct children of the first root node, then validates in order: at least
        /// one table, unit, division, sub-item, engineering part. Prefix and date are optional.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            List<TableModel> selectedTables = new List<TableModel>();
            if (TableTreeView.Nodes.Count > 0)
            {
                TreeNode node = TableTreeView.Nodes[0];
                // An empty root means the package has no tables; the form returns before the other
                // checks.
                if (node.Nodes.Count == 0)
                {
                    MessageBox.Show("该工序暂无表格");
                    return;
                }
                foreach (TreeNode tableNode in node.Nodes)
                {
                    if (tableNode.Checked)
                    {
                        TableModel tag = tableNode.Tag as TableModel;
                        selectedTables.Add(tag);
                    }
                }
            }
            if (selectedTables.Count == 0)
            {
                MessageBox.Show("请选择工序表格");
            }
            else if (string.IsNullOrEmpty(this.txtUnit.Text.Trim()))
            {
                MessageBox.Show("请填写单位工程名称");
            }
            else if (string.IsNullOrEmpty(this.txtDivision.Text.Trim()))
            {
                MessageBox.Show("请填写分部工程名称");
            }
            else if (string.IsNullOrEmpty(this.txtSubItem.Text.Trim()))
            {
                MessageBox.Show("请填写分项工程名称");
            }
            else if(string.IsNullOrEmpty(this.txtEngineeringPart.Text.Trim()))
            {
                MessageBox.Show("请填写工程部位");
            }
            else
            {
                _selectCallback.Invoke(new SelectInfoModel()
                {
                    SelectedTables = selectedTables,
                    UnitName = this.txtUnit.Text.Trim(),
                    DivisionName = this.txtDivision.Text.Trim(),
                    SubItemName = this.txtSubItem.Text.Trim(),
                    EngineeringPart = this.txtEngineeringPart.Text.Trim(),
                    Prefix = this.txtPrefix.Text.Trim(),
                    CheckDate = CheckDateTimePicker.Checked ? CheckDateTimePicker.Value.Date : (DateTime?)null
                });
            }
        }

        /// <summary>
        /// Hides the cell unless preview mode is on, a current node exists, it carries a TableModel
        /// (the folder node does not) and the data function returns bytes.
        /// </summary>
        private void ShowCellIfNot()
        {
            if (!_viewTableMode)
            {
                _cell.Visible = false;
                return;
            }
            var node = TableTreeView.CurrentNode;
            if (node == null)
            {
                _cell.Visible = false;
                return;
            }
            var model = node.Tag as TableModel;
            if (model == null)
            {
                _cell.Visible = false;
                return;
            }
            byte[] data = model.GetCellDataFunc?.Invoke();
            if (data == null)
            {
                _cell.Visible = false;
                return;
            }
            _cell.Visible = true;
            CellUtils.SetContent(_cell, data);
        }

        /// <summary>
        /// In preview the window takes 80% of the primary working area, e.g. 1920x1040 gives
        /// 1536x832 placed at (192, 104); otherwise it uses 800x330, centred the same way.
        /// </summary>
        private void UpdateUI()
        {
            int width, height;
            if (_viewTableMode)
            {
                width = (int)(Screen.PrimaryScreen.WorkingArea.Width * 0.8);
                height = (int)(Screen.PrimaryScreen.WorkingArea.Height * 0.8);
            }
            else
            {
                width = minWidth;
                height = minHeight;
            }
            Left = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Top = (Screen.PrimaryScreen.WorkingArea.Height - height) / 2;

            if (_viewTableMode)
            {
                CellPanel.Visible = true;
                // In preview the list keeps the left 300 pixels and the cell panel fills the rest;
                // in compact mode the list fills everything.
                ListPanel.Dock = DockStyle.Left;
            }
            else
            {
                CellPanel.Visible = false;
                ListPanel.Dock = DockStyle.Fill;
            }
            // MinimumSize is lowered before Width and Height are set; otherwise leaving preview
            // could not shrink the window below the old 80% minimum.
            this.MinimumSize = new System.Drawing.Size(width, height);
            Width = width;
            Height = height;

            // Read after the resize, so the cell control takes panel2's new height.
            var cellHeight = panel2.Height;
            CellPanel.Width = ClientSize.Width;
            CellPanel.Height = ClientSize.Height;
            CellPanel.Dock = DockStyle.Fill;
            CellPanel.Invalidate();
            CellPanel.Update();
            _cell.Height = cellHeight;

        }
        /// <summary>
        /// Keeps the tree's current node in step with the event's node before refreshing the
        /// preview.
        /// </summary>
        private void TableTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            if (TableTreeView.CurrentNode != node)
            {
                TableTreeView.SetCurrentNode(node, false);
            }
            ShowCellIfNot();
        }

        private void DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            var dtp = sender as DateTimePicker;
            if (dtp == null) return;
            // Unchecking only blanks the display; the Value stays, but OkButton_Click ignores it
            // when unchecked.
            dtp.CustomFormat = dtp.Checked ? DateTimeFormat : " ";
        }

        private void AddTableFolderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Setting the field to null keeps a second closing event from disposing the control
            // twice.
            if (_cell != null)
            {
                _cell.Dispose();
                _cell = null;
            }
        }

        private void ViewTableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The resize runs first, so the cell content loads into the already sized panel.
            _viewTableMode = ViewTableCheckBox.Checked;
            UpdateUI();
            ShowCellIfNot();
        }
        /// <summary>
        /// Only the folder node (null Tag) pushes its state down to its direct children; their own
        /// events return at the Tag check, so this does not recurse. Unchecking a child leaves the
        /// folder's state unchanged.
        /// </summary>
        private void TableTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            if (node.Tag != null)
            {
                return;
            }
            if (node.Checked)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    child.Checked = true;
                }
            }
            else
            {
                foreach (TreeNode child in node.Nodes)
                {
                    child.Checked = false;
                }
            }
        }
    }
}
