namespace SyroRex.WinForm.UserControls
{
    /// <summary>
    /// SplitContainer 折叠按钮收起的面板
    /// </summary>
    public enum SplitContainerType
    {
        /// <summary>
        /// 收起左边的面板（Panel1）
        /// </summary>
        Left,

        /// <summary>
        /// 收起右边的面板（Panel2）
        /// </summary>
        Right,

        /// <summary>
        /// 收起 Panel1（竖排时在左边，横排时在上边）
        /// </summary>
        Panel1
    }
}
