using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 设置日期：为每个表格设置报验日期（可一次设置全部），并选择写入主表、报验单、原始记录中的哪些。
    /// </summary>
    public class SetDateForm : DialogBase
    {
        public class ItemModel
        {
            public string Id { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// 日期；null 表示不设置日期
            /// </summary>
            public DateTime? Date { get; set; }
        }

        public class ResultModel
        {
            /// <summary>
            /// 每个表格的日期，与传入的表格一一对应
            /// </summary>
            public List<ItemModel> Dates { get; set; }

            public bool Primary { get; set; }

            public bool BaoYan { get; set; }

            public bool YuanShi { get; set; }
        }

        private readonly List<ItemModel> _items;

        private IContainer components = null;
        private DataGridView DateGridView;
        private DataGridViewTextBoxColumn NameColumn;
        private DataGridViewTextBoxColumn DateColumn;
        private Label AllDateLabel;
        private DateTimePicker AllDatePicker;
        private Button SetAllButton;
        private CheckBox PrimaryCheckBox;
        private CheckBox BaoYanCheckBox;
        private CheckBox YuanShiCheckBox;
        private Panel ButtonPanel;
        private Button SubmitButton;
        private new Button CancelButton;

        public SetDateForm(List<ItemModel> items)
        {
            _items = items;
            InitializeComponent();
            foreach (var item in items)
            {
                DateGridView.Rows.Add(item.Name, item.Date?.ToString("yyyy-MM-dd"));
            }
        }

        public ResultModel Result { get; private set; }

        protected override bool HandleEnterKey => false;

        private void SetAllButton_Click(object sender, EventArgs e)
        {
            var text = AllDatePicker.Value.ToString("yyyy-MM-dd");
            foreach (DataGridViewRow row in DateGridView.Rows)
            {
                row.Cells[DateColumn.Index].Value = text;
            }
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            DateGridView.EndEdit();
            if (!PrimaryCheckBox.Checked && !BaoYanCheckBox.Checked && !YuanShiCheckBox.Checked)
            {
                MessageBoxDialog.Show(this, "请选择要设置日期的表格", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            // A blank cell keeps no date; anything else must read as a date.
            var dates = new List<ItemModel>();
            for (var i = 0; i < _items.Count; i++)
            {
                var text = Convert.ToString(DateGridView.Rows[i].Cells[DateColumn.Index].Value)?.Trim();
                DateTime? date = null;
                if (!string.IsNullOrEmpty(text))
                {
                    if (!DateTime.TryParse(text, out var parsed))
                    {
                        MessageBoxDialog.Show(this, $"【{_items[i].Name}】的日期格式不正确", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                        DateGridView.CurrentCell = DateGridView.Rows[i].Cells[DateColumn.Index];
                        return;
                    }
                    date = parsed.Date;
                }
                dates.Add(new ItemModel { Id = _items[i].Id, Name = _items[i].Name, Date = date });
            }

            Result = new ResultModel
            {
                Dates = dates,
                Primary = PrimaryCheckBox.Checked,
                BaoYan = BaoYanCheckBox.Checked,
                YuanShi = YuanShiCheckBox.Checked
            };
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.DateGridView = new DataGridView();
            this.NameColumn = new DataGridViewTextBoxColumn();
            this.DateColumn = new DataGridViewTextBoxColumn();
            this.AllDateLabel = new Label();
            this.AllDatePicker = new DateTimePicker();
            this.SetAllButton = new Button();
            this.PrimaryCheckBox = new CheckBox();
            this.BaoYanCheckBox = new CheckBox();
            this.YuanShiCheckBox = new CheckBox();
            this.ButtonPanel = new Panel();
            this.SubmitButton = new Button();
            this.CancelButton = new Button();
            ((ISupportInitialize)(this.DateGridView)).BeginInit();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DateGridView
            // 
            this.DateGridView.AllowUserToAddRows = false;
            this.DateGridView.AllowUserToDeleteRows = false;
            this.DateGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DateGridView.Columns.AddRange(new DataGridViewColumn[] { this.NameColumn, this.DateColumn });
            this.DateGridView.Location = new Point(12, 12);
            this.DateGridView.Name = "DateGridView";
            this.DateGridView.RowHeadersVisible = false;
            this.DateGridView.Size = new Size(460, 260);
            this.DateGridView.TabIndex = 0;
            // 
            // NameColumn
            // 
            this.NameColumn.HeaderText = "表格";
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.ReadOnly = true;
            this.NameColumn.Width = 320;
            // 
            // DateColumn
            // 
            this.DateColumn.HeaderText = "日期";
            this.DateColumn.Name = "DateColumn";
            this.DateColumn.Width = 120;
            // 
            // AllDateLabel
            // 
            this.AllDateLabel.AutoSize = true;
            this.AllDateLabel.Location = new Point(12, 286);
            this.AllDateLabel.Name = "AllDateLabel";
            this.AllDateLabel.Text = "全部日期：";
            // 
            // AllDatePicker
            // 
            this.AllDatePicker.Format = DateTimePickerFormat.Short;
            this.AllDatePicker.Location = new Point(80, 282);
            this.AllDatePicker.Name = "AllDatePicker";
            this.AllDatePicker.Size = new Size(120, 21);
            this.AllDatePicker.TabIndex = 1;
            // 
            // SetAllButton
            // 
            this.SetAllButton.Location = new Point(210, 281);
            this.SetAllButton.Name = "SetAllButton";
            this.SetAllButton.Size = new Size(80, 23);
            this.SetAllButton.TabIndex = 2;
            this.SetAllButton.Text = "设置全部";
            this.SetAllButton.UseVisualStyleBackColor = true;
            this.SetAllButton.Click += new EventHandler(this.SetAllButton_Click);
            // 
            // PrimaryCheckBox
            // 
            this.PrimaryCheckBox.AutoSize = true;
            this.PrimaryCheckBox.Checked = true;
            this.PrimaryCheckBox.Location = new Point(12, 316);
            this.PrimaryCheckBox.Name = "PrimaryCheckBox";
            this.PrimaryCheckBox.TabIndex = 3;
            this.PrimaryCheckBox.Text = "主表";
            // 
            // BaoYanCheckBox
            // 
            this.BaoYanCheckBox.AutoSize = true;
            this.BaoYanCheckBox.Checked = true;
            this.BaoYanCheckBox.Location = new Point(90, 316);
            this.BaoYanCheckBox.Name = "BaoYanCheckBox";
            this.BaoYanCheckBox.TabIndex = 4;
            this.BaoYanCheckBox.Text = "报验单";
            // 
            // YuanShiCheckBox
            // 
            this.YuanShiCheckBox.AutoSize = true;
            this.YuanShiCheckBox.Checked = true;
            this.YuanShiCheckBox.Location = new Point(180, 316);
            this.YuanShiCheckBox.Name = "YuanShiCheckBox";
            this.YuanShiCheckBox.TabIndex = 5;
            this.YuanShiCheckBox.Text = "原始记录";
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.SubmitButton);
            this.ButtonPanel.Controls.Add(this.CancelButton);
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new Size(484, 44);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new Point(298, 9);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(80, 26);
            this.SubmitButton.TabIndex = 6;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new Point(390, 9);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(80, 26);
            this.CancelButton.TabIndex = 7;
            this.CancelButton.Text = "取消";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // SetDateForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(484, 390);
            this.Controls.Add(this.DateGridView);
            this.Controls.Add(this.AllDateLabel);
            this.Controls.Add(this.AllDatePicker);
            this.Controls.Add(this.SetAllButton);
            this.Controls.Add(this.PrimaryCheckBox);
            this.Controls.Add(this.BaoYanCheckBox);
            this.Controls.Add(this.YuanShiCheckBox);
            this.Controls.Add(this.ButtonPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetDateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "设置日期";
            ((ISupportInitialize)(this.DateGridView)).EndInit();
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
