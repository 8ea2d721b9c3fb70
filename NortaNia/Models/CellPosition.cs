namespace NortaNia.Models
{
    /// <summary>
    /// 单元格位置（列、行、工作表，与控件的 col, row, sheet 一致）
    /// </summary>
    public class CellPosition
    {
        /// <summary>
        /// 工作表
        /// </summary>
        public int Sheet { get; set; }

        /// <summary>
        /// 列
        /// </summary>
        public int Col { get; set; }

        /// <summary>
        /// 行
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        /// Same sheet, column and row. A null position is never equal.
        /// </summary>
        public bool EqualPosition(CellPosition position)
        {
            return position != null && Sheet == position.Sheet && Col == position.Col && Row == position.Row;
        }
    }
}
