namespace BraroRia
{
    /// <summary>
    /// 单元格字体自动缩小设置（SetCellFontAutoZoom 的参数）
    /// </summary>
    public enum CellZOOM
    {
        /// <summary>
        /// 字体随单元格自动缩小
        /// </summary>
        CELLZOOM_ENABLE = 1,
    }
}
