using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyroRex.WinForm.UserControls
{
    /// <summary>
    /// 可编辑的下拉列：下拉中可选 Items，也可以直接输入列表里没有的值。
    /// </summary>
    public class DataGridViewComboEditBoxColumn : DataGridViewComboBoxColumn
    {
        public DataGridViewComboEditBoxColumn()
        {
            CellTemplate = new DataGridViewComboEditBoxCell();
        }
    }

    /// <summary>
    /// 可编辑的下拉单元格：编辑框为 DropDown 样式，值不在 Items 中时按文字原样显示和保存。
    /// </summary>
    public class DataGridViewComboEditBoxCell : DataGridViewComboBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            ComboBox comboBox = DataGridView.EditingControl as ComboBox;
            if (comboBox != null)
            {
                // The style change clears the text, so the cell's text is put back after it.
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                comboBox.Text = initialFormattedValue as string;
            }
        }

        /// <summary>
        /// A value missing from Items is shown as its own text instead of being an error.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (value != null && value != DBNull.Value && !Items.Contains(value))
            {
                return Convert.ToString(value);
            }
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        /// <summary>
        /// Typed text is kept as the value as it is.
        /// </summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            string text = formattedValue as string;
            if (text != null && !Items.Contains(text))
            {
                return text;
            }
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
    }
}
