namespace NortaNia.Models
{
    /// <summary>
    /// 网格线边框类型，作为 DrawGridLine 的类型参数传给控件。Every cell of the area gets the
    /// named edges.
    /// </summary>
    public enum GridLineBorderType
    {
        /// <summary>
        /// 四边
        /// </summary>
        All = 0,

        /// <summary>
        /// 左边
        /// </summary>
        LEFT = 1,

        /// <summary>
        /// 上边
        /// </summary>
        Up = 2,

        /// <summary>
        /// 右边
        /// </summary>
        RIGHT = 3,

        /// <summary>
        /// 下边
        /// </summary>
        Down = 4,

        /// <summary>
        /// 除左边以外的三边
        /// </summary>
        NOTLEFT = 5,

        /// <summary>
        /// 正斜线（左下到右上）
        /// </summary>
        Slash = 6,

        /// <summary>
        /// 反斜线（左上到右下）
        /// </summary>
        BackSlash = 7,
    }
}
