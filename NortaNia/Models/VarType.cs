namespace NortaNia.Models
{
    /// <summary>
    /// 变量类型，值为控件 EnumVar 返回的类型号。
    /// String is 1 and AreaVar is 3, as the callers compare the raw EnumVar type with them
    /// (LinkUtils.GetLinkInfo, YuanHandlers); Cell and Line take the next free numbers.
    /// </summary>
    public enum VarType
    {
        /// <summary>
        /// 字符串变量
        /// </summary>
        StringVar = 1,

        /// <summary>
        /// 单元格变量
        /// </summary>
        Cell = 2,

        /// <summary>
        /// 区域变量
        /// </summary>
        AreaVar = 3,

        /// <summary>
        /// 线条变量
        /// </summary>
        Line = 4,
    }
}
