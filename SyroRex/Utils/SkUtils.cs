using AxCELL50LibU;

namespace SyroRex.Utils
{
    /// <summary>
    /// 签章(Sk)信息：签章链接把内容放在单元格批注里
    /// </summary>
    public static class SkUtils
    {
        /// <summary>
        /// 清除表格的签章信息（所有页所有单元格的批注），打印或预览前对副本调用
        /// </summary>
        public static void ClearCellSkInfo(AxCell cell)
        {
            int sheetCount = cell.GetTotalSheets();
            for (int sheet = 0; sheet < sheetCount; sheet++)
            {
                int cols = cell.GetCols(sheet);
                int rows = cell.GetRows(sheet);
                for (int col = 1; col < cols; col++)
                {
                    for (int row = 1; row < rows; row++)
                    {
                        if (!string.IsNullOrEmpty(cell.GetCellNote(col, row, sheet)))
                        {
                            cell.SetCellNote(col, row, sheet, string.Empty);
                        }
                    }
                }
            }
        }
    }
}
