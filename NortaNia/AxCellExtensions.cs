using System.Collections.Generic;
using System.Drawing;
using AxCELL50LibU;
using NortaNia.Models;

namespace NortaNia
{
    /// <summary>
    /// CellUtils 的扩展方法写法：每个方法都转给同名（或同义）的 CellUtils 方法。
    /// </summary>
    public static class AxCellExtensions
    {
        #region 文档

        /// <summary>
        /// 从文档内容取一个池中的 Cell（见 CellUtils.GetCell）
        /// </summary>
        public static AxCell GetCell(this byte[] content)
        {
            return CellUtils.GetCellFromPool(content);
        }

        /// <summary>
        /// 从文档内容取一个池中的 Cell
        /// </summary>
        public static AxCell GetCellFromPool(this byte[] content)
        {
            return CellUtils.GetCellFromPool(content);
        }

        public static byte[] GetContent(this AxCell cell)
        {
            return CellUtils.GetContent(cell);
        }

        public static void SetContent(this AxCell cell, byte[] content)
        {
            CellUtils.SetContent(cell, content);
        }

        /// <summary>
        /// 放回池中（见 CellUtils.Release）
        /// </summary>
        public static void Release(this AxCell cell)
        {
            CellUtils.ReleaseCellToPool(cell);
        }

        public static void ReleaseCellToPool(this AxCell cell)
        {
            CellUtils.ReleaseCellToPool(cell);
        }

        public static bool CheckModified(this AxCell cell)
        {
            return CellUtils.CheckModified(cell);
        }

        public static void SetModified(this AxCell cell, bool modified)
        {
            CellUtils.SetModified(cell, modified);
        }

        public static int GetSheetCount(this AxCell cell)
        {
            return CellUtils.GetSheetCount(cell);
        }

        public static void ImportExcel(this AxCell cell, string fileName)
        {
            CellUtils.ImportExcel(cell, fileName);
        }

        public static void ExportExcel(this AxCell cell, string fileName, bool color)
        {
            CellUtils.ExportExcel(cell, fileName, color);
        }

        public static void ExportPdf(this AxCell cell, string fileName, bool color)
        {
            CellUtils.ExportPdf(cell, fileName, color);
        }

        public static void PrintView(this AxCell cell, bool color, bool showDialog)
        {
            CellUtils.PrintView(cell, color, showDialog);
        }

        #endregion

        #region 变量

        public static string GetStringVarContent(this AxCell cell, string stringVarName)
        {
            return CellUtils.GetStringVarContent(cell, stringVarName);
        }

        public static void SetStringVarContent(this AxCell cell, string key, string value)
        {
            CellUtils.SetStringVarContent(cell, key, value);
        }

        public static CellArea GetAreaVarArea(this AxCell cell, string areaVarName)
        {
            return CellUtils.GetAreaVarArea(cell, areaVarName);
        }

        public static void DefineAreaVar(this AxCell cell, string varName, CellArea area)
        {
            CellUtils.DefineAreaVar(cell, varName, area);
        }

        public static List<VarInfo> GetVarInfos(this AxCell cell)
        {
            return CellUtils.GetVarInfos(cell);
        }

        public static void DeleteAllVar(this AxCell cell)
        {
            CellUtils.DeleteAllVar(cell);
        }

        #endregion

        #region 位置与区域

        public static CellPosition GetCurrentPosition(this AxCell cell)
        {
            return CellUtils.GetCurrentPosition(cell);
        }

        public static CellArea GetSelectedArea(this AxCell cell)
        {
            return CellUtils.GetSelectedArea(cell);
        }

        public static CellArea GetAreaOnPostion(this AxCell cell, CellPosition position)
        {
            return CellUtils.GetAreaOnPostion(cell, position);
        }

        public static List<CellPosition> GetCellPositions(this AxCell cell, CellArea area)
        {
            return CellUtils.GetCellPositions(cell, area);
        }

        public static CellPosition MergeCells(this AxCell cell, CellArea area)
        {
            return CellUtils.MergeCells(cell, area);
        }

        public static void UnMergeCells(this AxCell cell, CellArea area)
        {
            CellUtils.UnMergeCells(cell, area);
        }

        #endregion

        #region 内容

        public static string GetCellString(this AxCell cell, CellPosition position)
        {
            return CellUtils.GetCellString(cell, position);
        }

        /// <summary>
        /// 按单元格变量名取内容（见 CellUtils.GetCellStringByCellVar）
        /// </summary>
        public static string GetCellString(this AxCell cell, string cellVarName)
        {
            return CellUtils.GetCellStringByCellVar(cell, cellVarName);
        }

        public static string GetCellStringInEditing(this AxCell cell, CellPosition position)
        {
            return CellUtils.GetCellStringInEditing(cell, position);
        }

        public static void SetCellString(this AxCell cell, CellPosition position, string content)
        {
            CellUtils.SetCellString(cell, position, content);
        }

        public static void SetCellNote(this AxCell cell, CellPosition position, string content)
        {
            CellUtils.SetCellNote(cell, position, content);
        }

        public static bool GetCheckStatusInEditing(this AxCell cell, int col, int row, int sheet)
        {
            return CellUtils.GetCheckStatusInEditing(cell, col, row, sheet);
        }

        #endregion

        #region 颜色

        public static void SetBackgroundColor(this AxCell cell, CellPosition position, Color color)
        {
            CellUtils.SetBackgroundColor(cell, position, color);
        }

        public static void SetEmptyBackgroundColor(this AxCell cell, CellPosition position)
        {
            CellUtils.SetEmptyBackgroundColor(cell, position);
        }

        public static void SetEmptyBackgroundColor(this AxCell cell, CellArea area)
        {
            CellUtils.SetEmptyBackgroundColor(cell, area);
        }

        public static void SetTextColor(this AxCell cell, int sheet, int col, int row, Color color)
        {
            CellUtils.SetTextColor(cell, sheet, col, row, color);
        }

        #endregion
    }
}
