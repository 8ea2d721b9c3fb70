namespace NortaNia.Models
{
    /// <summary>
    /// 单元格类型，值为控件 GetCellType 返回的类型号。
    /// The control's cell-type setters are declared in the order normal, button, radio, drop
    /// list, check box, so the check box is type 4.
    /// </summary>
    public enum CellType
    {
        /// <summary>
        /// 复选框
        /// </summary>
        CheckBox = 4,
    }
}
