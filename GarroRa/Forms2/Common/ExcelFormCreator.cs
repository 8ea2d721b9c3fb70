using GarroRa.Utils;
using NPOI.SS.UserModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace GarroRa.Forms2.Common
{
    /// <summary>
    /// 由 Excel 文件数据创建表格控件：显示第一个工作表的单元格文字。
    /// 控件所在的中间窗体 ID 从当前线程的上下文数据 "CenterForms_CenterFormId" 读取。
    /// </summary>
    public static class ExcelFormCreator
    {
        public static Control CreateExcelForm(string parentViewId, byte[] excelData)
        {
            var control = new ExcelGridControl()
            {
                ParentViewId = parentViewId,
                CenterFormId = (string)Thread.CurrentThread.GetContextData("CenterForms_CenterFormId"),
            };
            if (excelData != null && excelData.Length > 0)
            {
                using (var stream = new MemoryStream(excelData))
                {
                    var workbook = WorkbookFactory.Create(stream);
                    if (workbook.NumberOfSheets > 0)
                    {
                        control.Fill(workbook.GetSheetAt(0));
                    }
                }
            }
            return control;
        }

        /// <summary>
        /// 工作表的表格视图；Control(true, null) 设为只读
        /// </summary>
        private class ExcelGridControl : DataGridView, IControl<bool>
        {
            public string ParentViewId { get; set; }

            public string CenterFormId { get; set; }

            public ExcelGridControl()
            {
                AllowUserToAddRows = false;
                AllowUserToDeleteRows = false;
                RowHeadersVisible = false;
                BackgroundColor = System.Drawing.Color.White;
                Dock = DockStyle.Fill;
            }

            /// <summary>
            /// 列数取各行最后一个单元格的最大值，列名为 Excel 的列字母
            /// </summary>
            public void Fill(ISheet sheet)
            {
                var formatter = new DataFormatter();
                int columnCount = 0;
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                {
                    var row = sheet.GetRow(r);
                    if (row != null && row.LastCellNum > columnCount)
                    {
                        columnCount = row.LastCellNum;
                    }
                }
                for (int c = 0; c < columnCount; c++)
                {
                    Columns.Add("C" + c, NPOI.SS.Util.CellReference.ConvertNumToColString(c));
                }
                if (columnCount == 0)
                {
                    return;
                }
                for (int r = 0; r <= sheet.LastRowNum; r++)
                {
                    var values = new object[columnCount];
                    var row = sheet.GetRow(r);
                    if (row != null)
                    {
                        for (int c = 0; c < columnCount; c++)
                        {
                            var cell = row.GetCell(c);
                            values[c] = cell == null ? string.Empty : formatter.FormatCellValue(cell);
                        }
                    }
                    Rows.Add(values);
                }
            }

            public void Control(bool value, object parameter)
            {
                ReadOnly = value;
            }
        }
    }
}
