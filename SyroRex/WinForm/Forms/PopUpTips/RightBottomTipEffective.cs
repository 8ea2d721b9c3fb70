namespace SyroRex.WinForm.Forms.PopUpTips
{
    /// <summary>
    /// 右下角弹出窗体的动画效果
    /// </summary>
    public enum RightBottomTipEffective
    {
        /// <summary>
        /// 透明渐显/渐隐
        /// </summary>
        Style1,

        /// <summary>
        /// 向上升起打开/向下落下关闭
        /// </summary>
        Style2
    }
}
