namespace NortaNia.Models
{
    /// <summary>
    /// 单元格区域（起止列行都包含在内）
    /// </summary>
    public class CellArea
    {
        /// <summary>
        /// 工作表
        /// </summary>
        public int Sheet { get; set; }

        public int StartCol { get; set; }

        public int StartRow { get; set; }

        public int EndCol { get; set; }

        public int EndRow { get; set; }

        /// <summary>
        /// 区域左上角的位置
        /// </summary>
        public CellPosition GetFistPosition()
        {
            return new CellPosition { Sheet = Sheet, Col = StartCol, Row = StartRow };
        }

        /// <summary>
        /// 检查区域包含单元格
        /// </summary>
        public bool CheckAreaIncludePostion(CellPosition position)
        {
            return CellUtils.CheckAreaIncludePostion(this, position);
        }
    }
}
