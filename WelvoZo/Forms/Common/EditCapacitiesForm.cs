using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using SyroRex.Models;
using SyroRex.WinForm.Dialogs;

namespace WelvoZo.Forms.Common
{
    /// <summary>
    ///     编辑各部位的检验批容量
    /// </summary>
    public class EditCapacitiesForm : DialogBase
    {
        private readonly Dictionary<string, string> _partAndUnits;

        private DataGridView CapacityGridView;
        private DataGridViewTextBoxColumn PartColumn;
        private DataGridViewTextBoxColumn AmountColumn;
        private DataGridViewTextBoxColumn UnitColumn;
        private Button SubmitButton;
        private Button CancelButton2;

        /// <param name="partAndUnits">部位与容量单位</param>
        /// <param name="capacityText">容量格当前内容，如 “一层12m³ 二层8m³”</param>
        public EditCapacitiesForm(Dictionary<string, string> partAndUnits, string capacityText)
        {
            InitializeComponent();
            _partAndUnits = partAndUnits ?? throw new ArgumentNullException(nameof(partAndUnits));
            // Amounts already in the cell start the grid; a part missing from the text starts empty.
            var amounts = BraroRia.Utils.CommonUtils.AnayleCapacityAmountAndUnit(capacityText);
            foreach (var pu in _partAndUnits)
            {
                var amount = amounts.ContainsKey(pu.Key) ? amounts[pu.Key].Item1.ToString(CultureInfo.InvariantCulture) : string.Empty;
                CapacityGridView.Rows.Add(pu.Key, amount, pu.Value);
            }
        }

        /// <summary>
        /// 新的容量格内容：有数量的部位按 “部位数量单位” 以空格连接，如 “一层12m³ 二层8m³”
        /// </summary>
        public string GetCapacityText { get; private set; }

        protected override bool HandleEnterKey => false;

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            CapacityGridView.EndEdit();
            var data = new Dictionary<string, XTuple<double, string>>();
            foreach (DataGridViewRow row in CapacityGridView.Rows)
            {
                var part = (string)row.Cells[0].Value;
                var text = Convert.ToString(row.Cells[1].Value)?.Trim();
                // An empty amount leaves the part out of the capacity.
                if (string.IsNullOrEmpty(text))
                {
                    continue;
                }
                if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var amount) || amount <= 0)
                {
                    MessageBoxDialog.Show(this, $"“{part}”的数量不正确", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
                data.Add(part, new XTuple<double, string>(amount, _partAndUnits[part]));
            }
            if (data.Count == 0)
            {
                MessageBoxDialog.Show(this, "请输入数量", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            GetCapacityText = BraroRia.Utils.CommonUtils.ComposeCapacityAmountAndUnit(data);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.CapacityGridView = new System.Windows.Forms.DataGridView();
            this.PartColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AmountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.CancelButton2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.CapacityGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // CapacityGridView
            // 
            this.CapacityGridView.AllowUserToAddRows = false;
            this.CapacityGridView.AllowUserToDeleteRows = false;
            this.CapacityGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CapacityGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PartColumn,
            this.AmountColumn,
            this.UnitColumn});
            this.CapacityGridView.Location = new System.Drawing.Point(12, 12);
            this.CapacityGridView.Name = "CapacityGridView";
            this.CapacityGridView.RowHeadersVisible = false;
            this.CapacityGridView.Size = new System.Drawing.Size(360, 200);
            this.CapacityGridView.TabIndex = 0;
            // 
            // PartColumn
            // 
            this.PartColumn.HeaderText = "部位";
            this.PartColumn.Name = "PartColumn";
            this.PartColumn.ReadOnly = true;
            this.PartColumn.Width = 160;
            // 
            // AmountColumn
            // 
            this.AmountColumn.HeaderText = "数量";
            this.AmountColumn.Name = "AmountColumn";
            this.AmountColumn.Width = 110;
            // 
            // UnitColumn
            // 
            this.UnitColumn.HeaderText = "单位";
            this.UnitColumn.Name = "UnitColumn";
            this.UnitColumn.ReadOnly = true;
            this.UnitColumn.Width = 80;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(216, 222);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 1;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // CancelButton2
            // 
            this.CancelButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton2.Location = new System.Drawing.Point(297, 222);
            this.CancelButton2.Name = "CancelButton2";
            this.CancelButton2.Size = new System.Drawing.Size(75, 23);
            this.CancelButton2.TabIndex = 2;
            this.CancelButton2.Text = "取消";
            this.CancelButton2.UseVisualStyleBackColor = true;
            // 
            // EditCapacitiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelButton2;
            this.ClientSize = new System.Drawing.Size(384, 257);
            this.Controls.Add(this.CapacityGridView);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.CancelButton2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditCapacitiesForm";
            this.ShowIcon = false;
            this.Text = "编辑容量";
            ((System.ComponentModel.ISupportInitialize)(this.CapacityGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
