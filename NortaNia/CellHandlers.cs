/*
 * Keeps at most one checkbox checked per row of a Cell grid control by handling its check-changed
 * event. The control is given once to the constructor and used by every call.
 */
using AxCELL50LibU;
using NortaNia.Models;
using System.Windows.Forms;


namespace NortaNia
{
    /// <summary>
    /// CELL控件操作类
    /// </summary>
    public class CellHandlers
    {
        AxCell _cell;
        /// <summary>
        /// CELL控件操作类
        /// </summary>
        /// <param name="cell"></param>
        public CellHandlers(AxCell cell)
        {
            this._cell = cell;
        }

        /// <summary>
        /// 复选框勾选[同一行中只能有一个选中]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Cell_CheckCellChanged_CheckOneInRow(object sender, _DCell2000Events_CheckCellChangedEvent e)
        {
            int sheetNumber = _cell.GetCurSheet();
            int checkRow = e.row;

            int colsCount = _cell.GetCols(sheetNumber);
            for (int i = 0; i < colsCount; i++)
            {
                // Skipping e.col leaves the box just clicked alone, and only CheckBox cells are
                // touched. Example: checking column 2 while column 5 is checked clears column 5.
                if (e.col != i && CellUtils.GetCellType(_cell, i, checkRow, sheetNumber) == CellType.CheckBox)
                {
                    // Only boxes that are currently checked get written back.
                    if (CellUtils.GetCheckStatus(_cell, i, e.row, sheetNumber))
                    {
                        CellUtils.SetCheckStatus(_cell, i, checkRow, sheetNumber, false);
                    }
                }
            }
        }
    }
}
