using System;

namespace NortaNia.Model
{
    /// <summary>
    /// 字形样式（可组合），值为控件 GetCellFontStyle/SetCellFontStyle 的参数
    /// </summary>
    [Flags]
    public enum FontStyle
    {
        /// <summary>
        /// 粗体
        /// </summary>
        Bold = 1,
    }
}
