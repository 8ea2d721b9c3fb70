using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;

namespace WelvoZo.Utils.XlsXlsxUtils
{
    /// <summary>
    /// 把 xlsx 文件复制为 xls 临时文件（表格控件只能导入 xls）。
    /// The temporary file is written next to the source file, so DeleteTempFile is given that
    /// folder. Values, formulas, merged areas, column widths, row heights, fonts, alignment and
    /// borders are copied; pictures and charts are not.
    /// </summary>
    public static class CopyATableFile
    {
        /// <summary>
        /// 临时文件的名称（不含目录）
        /// </summary>
        private const string TempFileName = "~import_temp.xls";

        /// <summary>
        /// 转换状态
        /// </summary>
        public enum ProcessStatus
        {
            /// <summary>源文件不存在</summary>
            NoExists,
            /// <summary>源文件被占用</summary>
            IsOccupied,
            /// <summary>临时文件已生成</summary>
            GenerateSuccess,
            /// <summary>转换成功</summary>
            ConvertSuccess,
            /// <summary>临时文件已删除</summary>
            DeleteSuccess,
            /// <summary>临时文件删除失败</summary>
            DeleteFail,
            /// <summary>其他错误</summary>
            UnknownError,
        }

        /// <summary>
        /// 最近一次转换生成的 xls 文件的完整路径
        /// </summary>
        public static string ExcelName { get; private set; }

        /// <summary>
        /// 转换 xlsx 为 xls。
        /// An existing temporary file is replaced when overwrite is set; otherwise the new copy gets
        /// a numbered name, and ExcelName points at it.
        /// </summary>
        public static ProcessStatus CopyWorkbook(string filePath, bool overwrite = true)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return ProcessStatus.NoExists;
            }
            IWorkbook source;
            try
            {
                using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    source = new XSSFWorkbook(stream);
                }
            }
            catch (IOException)
            {
                return ProcessStatus.IsOccupied;
            }
            catch (Exception)
            {
                return ProcessStatus.UnknownError;
            }

            var folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
            var target = Path.Combine(folder, TempFileName);
            if (File.Exists(target))
            {
                if (overwrite)
                {
                    File.Delete(target);
                }
                else
                {
                    int index = 1;
                    while (File.Exists(target))
                    {
                        target = Path.Combine(folder, $"~import_temp{index++}.xls");
                    }
                }
            }
            try
            {
                var workbook = new HSSFWorkbook();
                var styles = new Dictionary<short, ICellStyle>();
                for (int i = 0; i < source.NumberOfSheets; i++)
                {
                    CopySheet(source.GetSheetAt(i), workbook.CreateSheet(source.GetSheetName(i)), source, workbook, styles);
                }
                using (var stream = new FileStream(target, FileMode.Create, FileAccess.Write))
                {
                    workbook.Write(stream);
                }
            }
            catch (Exception)
            {
                return ProcessStatus.UnknownError;
            }
            ExcelName = target;
            return ProcessStatus.ConvertSuccess;
        }

        /// <summary>
        /// 删除 folder 中最近一次转换生成的临时文件
        /// </summary>
        public static ProcessStatus DeleteTempFile(string folder)
        {
            if (string.IsNullOrEmpty(ExcelName) || !string.Equals(Path.GetDirectoryName(ExcelName), Path.GetFullPath(folder), StringComparison.OrdinalIgnoreCase))
            {
                return ProcessStatus.NoExists;
            }
            try
            {
                if (File.Exists(ExcelName))
                {
                    File.Delete(ExcelName);
                }
                return ProcessStatus.DeleteSuccess;
            }
            catch (Exception)
            {
                return ProcessStatus.DeleteFail;
            }
        }

        private static void CopySheet(ISheet from, ISheet to, IWorkbook fromBook, HSSFWorkbook toBook, Dictionary<short, ICellStyle> styles)
        {
            int maxCol = 0;
            for (int r = from.FirstRowNum; r <= from.LastRowNum; r++)
            {
                var fromRow = from.GetRow(r);
                if (fromRow == null)
                {
                    continue;
                }
                var toRow = to.CreateRow(r);
                toRow.Height = fromRow.Height;
                for (int c = Math.Max((int)fromRow.FirstCellNum, 0); c < fromRow.LastCellNum; c++)
                {
                    var fromCell = fromRow.GetCell(c);
                    if (fromCell == null)
                    {
                        continue;
                    }
                    maxCol = Math.Max(maxCol, c);
                    var toCell = toRow.CreateCell(c);
                    toCell.CellStyle = GetStyle(fromCell.CellStyle, fromBook, toBook, styles);
                    CopyValue(fromCell, toCell);
                }
            }
            for (int c = 0; c <= maxCol; c++)
            {
                to.SetColumnWidth(c, Math.Min(from.GetColumnWidth(c), 255 * 256));
            }
            for (int i = 0; i < from.NumMergedRegions; i++)
            {
                var region = from.GetMergedRegion(i);
                to.AddMergedRegion(new CellRangeAddress(region.FirstRow, region.LastRow, region.FirstColumn, region.LastColumn));
            }
        }

        /// <summary>
        /// 公式原样复制，xls 不支持的公式改为复制其计算结果
        /// </summary>
        private static void CopyValue(ICell from, ICell to)
        {
            var type = from.CellType;
            if (type == CellType.Formula)
            {
                try
                {
                    to.SetCellFormula(from.CellFormula);
                    return;
                }
                catch (Exception)
                {
                    type = from.CachedFormulaResultType;
                }
            }
            switch (type)
            {
                case CellType.Numeric:
                    to.SetCellValue(from.NumericCellValue);
                    break;
                case CellType.String:
                    to.SetCellValue(from.StringCellValue);
                    break;
                case CellType.Boolean:
                    to.SetCellValue(from.BooleanCellValue);
                    break;
                case CellType.Error:
                    to.SetCellErrorValue(from.ErrorCellValue);
                    break;
            }
        }

        private static ICellStyle GetStyle(ICellStyle from, IWorkbook fromBook, HSSFWorkbook toBook, Dictionary<short, ICellStyle> styles)
        {
            ICellStyle style;
            if (styles.TryGetValue(from.Index, out style))
            {
                return style;
            }
            style = toBook.CreateCellStyle();
            style.Alignment = from.Alignment;
            style.VerticalAlignment = from.VerticalAlignment;
            style.WrapText = from.WrapText;
            style.BorderTop = from.BorderTop;
            style.BorderBottom = from.BorderBottom;
            style.BorderLeft = from.BorderLeft;
            style.BorderRight = from.BorderRight;
            style.DataFormat = toBook.CreateDataFormat().GetFormat(from.GetDataFormatString() ?? "General");
            var fromFont = from.GetFont(fromBook);
            var font = toBook.CreateFont();
            font.FontName = fromFont.FontName;
            font.FontHeightInPoints = fromFont.FontHeightInPoints;
            font.IsBold = fromFont.IsBold;
            font.IsItalic = fromFont.IsItalic;
            font.Underline = fromFont.Underline;
            style.SetFont(font);
            styles.Add(from.Index, style);
            return style;
        }
    }
}
