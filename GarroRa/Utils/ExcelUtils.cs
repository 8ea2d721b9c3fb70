namespace GarroRa.Utils
{
    /// <summary>
    /// Excel 文件帮助类
    /// </summary>
    class ExcelUtils
    {
        /// <summary>
        /// 由表格标题得到 Excel 文件名：去掉文件名中不能用的字符，扩展名 .xlsx
        /// </summary>
        public static string GetExcelFileName(string title)
        {
            return PathUtils.ClearFileNameInvalidChars(title) + ".xlsx";
        }
    }
}
