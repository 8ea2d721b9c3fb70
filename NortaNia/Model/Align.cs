using System;

namespace NortaNia.Model
{
    /// <summary>
    /// 对齐方式（可组合），值为控件 GetCellAlign/SetCellAlign 的对齐位：水平为 1、2、4 位，垂直为
    /// 8、16、32 位
    /// </summary>
    [Flags]
    public enum Align
    {
        /// <summary>
        /// 左对齐
        /// </summary>
        Left = 1,

        /// <summary>
        /// 水平居中
        /// </summary>
        HCenter = 4,

        /// <summary>
        /// 垂直居中
        /// </summary>
        VCenter = 32,
    }
}
