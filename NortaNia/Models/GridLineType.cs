namespace NortaNia.Models
{
    /// <summary>
    /// 网格线线型，作为 DrawGridLine 的线型参数传给控件
    /// </summary>
    public enum GridLineType
    {
        /// <summary>
        /// 无线（去掉网格线）
        /// </summary>
        None = 0,

        /// <summary>
        /// 细实线
        /// </summary>
        Thin = 1,

        /// <summary>
        /// 白色线（盖住原有的线）
        /// </summary>
        WhiteTwoRect = 2,
    }
}
