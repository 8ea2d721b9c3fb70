namespace NortaNia.Model
{
    /// <summary>
    /// 文字样式，值为控件 GetCellTextStyle/SetCellTextStyle 的参数
    /// </summary>
    public enum TextStyle
    {
        /// <summary>
        /// 多行（自动换行）
        /// </summary>
        EditLine = 1,
    }
}
