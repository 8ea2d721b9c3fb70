using GarroRa.Models;
using SyroRex.Delegates;
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.FormWbs1.Common
{
    /// <summary>
    /// 新建批次：勾选表格，填写起始批次、批次数量、桩号及部位和日期；确定时把选择交给调用方
    /// </summary>
    public class CreateBatchForm : DialogBase
    {
        private const string DateTimeFormat = "yyyy.MM.dd";
        private readonly Action<SelectInfoModel> _selectCallback;
        private TreeView _tableTreeView;
        private NumericUpDown _serialNumberUpDown;
        private NumericUpDown _amountUpDown;
        private TextBox _pileTextBox;
        private TextBox _pilePartTextBox;
        private DateTimePicker _constructDatePicker;
        private DateTimePicker _constructEndDatePicker;
        private DateTimePicker _checkDatePicker;

        public CreateBatchForm(string packageTitle, List<TableModel> tables, Action<SelectInfoModel> selectCallback, int serial = 1, int amount = 1, string part = null)
        {
            _selectCallback = selectCallback;
            Text = "新建批次";
            ShowIcon = false;
            ShowInTaskbar = false;
            Size = new Size(820, 460);
            MinimumSize = new Size(640, 400);

            var settingPanel = new Panel { Dock = DockStyle.Right, Width = 330 };
            int y = 12;
            _serialNumberUpDown = AddRow(settingPanel, "起始批次：", new NumericUpDown { Minimum = 1, Maximum = 100000, Value = Math.Max(1, serial) }, ref y);
            _amountUpDown = AddRow(settingPanel, "批次数量：", new NumericUpDown { Minimum = 1, Maximum = 1000, Value = Math.Max(1, amount) }, ref y);
            _pileTextBox = AddRow(settingPanel, "桩号及部位：", new TextBox { Text = part }, ref y);
            _pilePartTextBox = AddRow(settingPanel, "部位：", new TextBox { Text = part }, ref y);
            _constructDatePicker = AddRow(settingPanel, "施工开始：", CreateDatePicker(), ref y);
            _constructEndDatePicker = AddRow(settingPanel, "施工结束：", CreateDatePicker(), ref y);
            _checkDatePicker = AddRow(settingPanel, "检验日期：", CreateDatePicker(), ref y);
            var okButton = new Button { Text = "确定", Location = new Point(226, y + 8), Size = new Size(90, 30) };
            okButton.Click += (s, e) => Submit();
            settingPanel.Controls.Add(okButton);

            _tableTreeView = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true, HideSelection = false };
            // Checking the folder node checks or clears every table under it.
            _tableTreeView.AfterCheck += (s, e) =>
            {
                if (e.Action != TreeViewAction.Unknown && e.Node.Tag == null)
                {
                    foreach (TreeNode child in e.Node.Nodes)
                    {
                        child.Checked = e.Node.Checked;
                    }
                }
            };
            Controls.Add(_tableTreeView);
            Controls.Add(settingPanel);
            LoadTableTree(packageTitle, tables);
        }

        protected override bool HandleEnterKey { get { return false; } }

        private static T AddRow<T>(Panel panel, string label, T control, ref int y) where T : Control
        {
            panel.Controls.Add(new Label { Text = label, Location = new Point(8, y + 4), Size = new Size(90, 20) });
            control.Location = new Point(100, y);
            control.Width = 216;
            panel.Controls.Add(control);
            y += 34;
            return control;
        }

        /// <summary>
        /// An unchecked picker means no date; its text is blank until it is checked.
        /// </summary>
        private static DateTimePicker CreateDatePicker()
        {
            var picker = new DateTimePicker { ShowCheckBox = true, Format = DateTimePickerFormat.Custom, CustomFormat = " ", Checked = false };
            picker.ValueChanged += (s, e) => picker.CustomFormat = picker.Checked ? DateTimeFormat : " ";
            return picker;
        }

        private void LoadTableTree(string packageTitle, List<TableModel> tables)
        {
            var packageNode = new TreeNode(packageTitle + ((tables?.Count > 0) ? "" : "（暂无表格）"));
            _tableTreeView.Nodes.Add(packageNode);
            foreach (var table in tables ?? new List<TableModel>())
            {
                // Every table starts checked.
                packageNode.Nodes.Add(new TreeNode(table.Title ?? table.Name) { Tag = table, Checked = true });
            }
            packageNode.Checked = packageNode.Nodes.Count > 0;
            packageNode.Expand();
        }

        private void Submit()
        {
            var selectedTables = new List<TableModel>();
            foreach (TreeNode node in _tableTreeView.Nodes[0].Nodes)
            {
                if (node.Checked)
                {
                    selectedTables.Add((TableModel)node.Tag);
                }
            }
            if (selectedTables.Count == 0)
            {
                MessageBox.Show("请选择表格");
                return;
            }
            DateTime? constructDate = _constructDatePicker.Checked ? _constructDatePicker.Value.Date : (DateTime?)null;
            DateTime? constructEndDate = _constructEndDatePicker.Checked ? _constructEndDatePicker.Value.Date : (DateTime?)null;
            DateTime? checkDate = _checkDatePicker.Checked ? _checkDatePicker.Value.Date : (DateTime?)null;
            // Same date rules as the import dialog: an end date needs a start date and may not be
            // earlier than it.
            if (constructEndDate.HasValue && !constructDate.HasValue)
            {
                MessageBox.Show("请填写施工开始日期");
                return;
            }
            if (constructDate.HasValue && constructEndDate.HasValue && constructEndDate.Value < constructDate.Value)
            {
                MessageBox.Show("施工结束日期不能小于施工开始日期");
                return;
            }
            // The dialog stays open; the caller closes it when the batches are made.
            _selectCallback(new SelectInfoModel
            {
                SelectedTables = selectedTables,
                SerialNumber = (int)_serialNumberUpDown.Value,
                Amount = (int)_amountUpDown.Value,
                Pile = _pileTextBox.Text.Trim(),
                PilePart = _pilePartTextBox.Text.Trim(),
                ConstructDate = constructDate,
                ConstructEndDate = constructEndDate,
                CheckDate = checkDate,
            });
        }

        /// <summary>
        /// 可选的表格
        /// </summary>
        public class TableModel
        {
            public long Id { get; set; }

            public MbNodeType NodeType { get; set; }

            public string Name { get; set; }

            public string Title { get; set; }

            /// <summary>
            /// 取模板表格内容
            /// </summary>
            public XFunc<byte[]> GetCellDataFunc { get; set; }
        }

        /// <summary>
        /// 确定时的选择
        /// </summary>
        public class SelectInfoModel
        {
            public List<TableModel> SelectedTables { get; set; }

            /// <summary>
            /// 起始批次
            /// </summary>
            public int SerialNumber { get; set; }

            /// <summary>
            /// 批次数量
            /// </summary>
            public int Amount { get; set; }

            public string Pile { get; set; }

            public string PilePart { get; set; }

            public DateTime? ConstructDate { get; set; }

            public DateTime? ConstructEndDate { get; set; }

            public DateTime? CheckDate { get; set; }
        }
    }
}
