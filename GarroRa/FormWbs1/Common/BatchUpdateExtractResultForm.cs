using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.FormWbs1.Common
{
    /// <summary>
    /// 一键修改提取结果：输入表名称、页码、行范围、要改的字段和新值
    /// </summary>
    public class BatchUpdateExtractResultForm : DialogBase
    {
        private TextBox _tableNameTextBox;
        private NumericUpDown _sheetUpDown;
        private TextBox _startRowTextBox;
        private TextBox _endRowTextBox;
        private ComboBox _fieldComboBox;
        private TextBox _replaceValueTextBox;

        /// <summary>
        /// 字段名称和显示文本（提取结果、设计值中可改的文本字段）
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("value", "值"),
            new KeyValuePair<string, string>("valueDesign", "设计值"),
            new KeyValuePair<string, string>("valueMeasured", "实测值"),
            new KeyValuePair<string, string>("valueDeviation", "偏差值"),
            new KeyValuePair<string, string>("valueMinMaxDeviation", "规定值或允许偏差"),
        };

        public BatchUpdateExtractResultForm()
        {
            Text = "一键修改提取结果";
            ShowIcon = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(360, 250);
            int y = 14;
            _tableNameTextBox = AddRow("表名称：", new TextBox(), ref y);
            _sheetUpDown = AddRow("页码：", new NumericUpDown { Minimum = 1, Maximum = 1000, Value = 1 }, ref y);
            _startRowTextBox = AddRow("起始行：", new TextBox(), ref y);
            _endRowTextBox = AddRow("结束行：", new TextBox(), ref y);
            _fieldComboBox = AddRow("字段：", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value", ValueMember = "Key" }, ref y);
            _fieldComboBox.DataSource = Fields;
            _replaceValueTextBox = AddRow("修改为：", new TextBox(), ref y);
            var okButton = new Button { Text = "确定", Location = new Point(176, y + 6), Size = new Size(80, 28) };
            okButton.Click += (s, e) => EnterHandler();
            var cancelButton = new Button { Text = "取消", Location = new Point(266, y + 6), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            CancelButton = cancelButton;
        }

        private T AddRow<T>(string label, T control, ref int y) where T : Control
        {
            Controls.Add(new Label { Text = label, Location = new Point(14, y + 4), Size = new Size(80, 20) });
            control.Location = new Point(96, y);
            control.Width = 250;
            Controls.Add(control);
            y += 32;
            return control;
        }

        protected override void EnterHandler()
        {
            // The row range may be left open at either end, but what is entered must be a number.
            if (!IsEmptyOrNumber(StartRowNum) || !IsEmptyOrNumber(EndRowNum))
            {
                MessageBox.Show(this, "起始行、结束行须为数字", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private static bool IsEmptyOrNumber(string text)
        {
            return string.IsNullOrEmpty(text) || int.TryParse(text, out _);
        }

        /// <summary>
        /// 表名称（按包含匹配，为空时匹配全部表格）
        /// </summary>
        public string TableName => _tableNameTextBox.Text.Trim();

        /// <summary>
        /// 页序号（从 0 开始）
        /// </summary>
        public int SheetIndex => (int)_sheetUpDown.Value - 1;

        /// <summary>
        /// 起始行（为空表示不限）
        /// </summary>
        public string StartRowNum => _startRowTextBox.Text.Trim();

        /// <summary>
        /// 结束行（为空表示不限）
        /// </summary>
        public string EndRowNum => _endRowTextBox.Text.Trim();

        /// <summary>
        /// 要修改的字段
        /// </summary>
        public string FieldName => (string)_fieldComboBox.SelectedValue;

        /// <summary>
        /// 新值
        /// </summary>
        public string ReplaceValue => _replaceValueTextBox.Text;
    }
}
