/*
 * Exposes a spreadsheet ActiveX control's cell, sheet, file, print and chart methods to Windows
 * Forms code as virtual members of an AxHost subclass. Every method follows one pattern: it checks
 * the ocx field and throws AxHost.InvalidActiveXStateException naming itself when that field is
 * null. Otherwise it forwards its arguments, unchanged and in the same order, to the matching ocx
 * member and hands back the reply cast to its declared type. The ocx field is the only state these
 * methods touch, so any call needs the control already attached. No wrapper checks ranges, nulls
 * or file names; that is left to the control.
 */
using System.Windows.Forms;

namespace AxCELL50LibU {
    public partial class AxCell : AxHost {
        /// <summary>
        /// Like every wrapper in this class it is public virtual, so a subclass can override a
        /// single call, for example to log it, and still reach the control through base. Only the
        /// sheet number is sent; the int that comes back is the control's own reply.
        /// </summary>
        public virtual int GetFixedLinesState(int sheet) {
            if (this.ocx == null) {
                // The exception carries the wrapper's name as a string literal and the
                // MethodInvoke kind, so a caller can tell which member was used while ocx was
                // null. Each wrapper repeats its own literal, so renaming a method leaves the old
                // name in the message unless the string is changed too.
                throw new AxHost.InvalidActiveXStateException("GetFixedLinesState", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The reply is stored in a local and returned as is. Nothing here caches, adjusts or
            // checks it, so any sentinel or error code the control uses reaches the caller
            // unchanged.
            System.Int32 returnValue = (System.Int32)(this.ocx.GetFixedLinesState(sheet));
            return returnValue;
        }
        /// <summary>
        /// Takes no arguments, not even a sheet. A false reply is passed through rather than turned
        /// into an exception, so callers have to test the returned Boolean themselves.
        /// </summary>
        public virtual bool PrintSetDefaultPrinter() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintSetDefaultPrinter", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.PrintSetDefaultPrinter());
            return returnValue;
        }
        /// <summary>
        /// Pairs with GetDefaultFontSize below. Each is a separate round trip to the control, so
        /// reading name and size costs two calls.
        /// </summary>
        public virtual System.String GetDefaultFontName() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetDefaultFontName", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // A null reply stays null, because no wrapper here substitutes an empty string.
            System.String returnValue = (System.String)(this.ocx.GetDefaultFontName());
            return returnValue;
        }
        public virtual int GetDefaultFontSize() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetDefaultFontSize", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetDefaultFontSize());
            return returnValue;
        }
        /// <summary>
        /// Cell methods in this class take the column first, then the row, then the sheet. For
        /// example, (2, 5, 0) asks about column 2, row 5 of sheet 0 in whatever numbering the
        /// control uses. Swapping col and row still compiles, because both are int.
        /// </summary>
        public virtual int GetCellImageIndex(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCellImageIndex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetCellImageIndex(col, row, sheet));
            return returnValue;
        }
        /// <summary>
        /// Takes no file name and no sheet. The document content comes back as the returned String
        /// rather than through any parameter.
        /// </summary>
        public virtual System.String SaveToExcelXML() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SaveToExcelXML", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.String returnValue = (System.String)(this.ocx.SaveToExcelXML());
            return returnValue;
        }
        /// <summary>
        /// Horizontal and vertical alignment are read by two separate per-sheet calls; this one and
        /// PrintGetVAlign below differ only in the ocx member they call.
        /// </summary>
        public virtual int PrintGetHAlign(int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetHAlign", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetHAlign(sheet));
            return returnValue;
        }
        public virtual int PrintGetVAlign(int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetVAlign", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetVAlign(sheet));
            return returnValue;
        }
        /// <summary>
        /// The getter takes a sheet, but PrintSetPaperStartNo further down takes only startNo.
        /// Setting and reading back therefore do not address a sheet the same way.
        /// </summary>
        public virtual int PrintGetPaperStartNo(int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetPaperStartNo", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetPaperStartNo(sheet));
            return returnValue;
        }
        public virtual int PrintGetPageBreak(int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetPageBreak", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetPageBreak(sheet));
            return returnValue;
        }
        /// <summary>
        /// tagSide comes before sheet and is forwarded unchecked; the values it accepts are defined
        /// by the control, not here.
        /// </summary>
        public virtual int PrintGetPrintArea(int tagSide, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetPrintArea", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetPrintArea(tagSide, sheet));
            return returnValue;
        }
        public virtual int PrintGetAdjustPageLen(int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetAdjustPageLen", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetAdjustPageLen(sheet));
            return returnValue;
        }
        /// <summary>
        /// Takes only a file name, with no sheet or password. Success or failure is reported
        /// through the returned Boolean, not through an exception from this wrapper.
        /// </summary>
        public virtual bool ReadDBFFile(System.String fileName) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ReadDBFFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.ReadDBFFile(fileName));
            return returnValue;
        }
        /// <summary>
        /// Width and height are read one call each, both per sheet. They match the width, height,
        /// sheet order that PrintSetCustomPaper below takes.
        /// </summary>
        public virtual int PrintGetPaperWidth(int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetPaperWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetPaperWidth(sheet));
            return returnValue;
        }
        public virtual int PrintGetPaperHeight(int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetPaperHeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetPaperHeight(sheet));
            return returnValue;
        }
        /// <summary>
        /// Returns nothing, so the only failure this wrapper can surface is an exception raised by
        /// the interop call itself.
        /// </summary>
        public virtual void PrintSetCustomPaper(int width, int height, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintSetCustomPaper", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintSetCustomPaper(width, height, sheet);
        }
        /// <summary>
        /// The source file and its password come first, then start and count. AppendSheetToFileEx
        /// below puts start and count before the file name, so the two cannot share one argument
        /// list.
        /// </summary>
        public virtual int AppendSheetFromFileEx(System.String fileName, System.String password, int start, int count) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("AppendSheetFromFileEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.AppendSheetFromFileEx(fileName, password, start, count));
            return returnValue;
        }
        /// <summary>
        /// start and count come first here, and the file name and password last, the reverse of
        /// AppendSheetFromFileEx.
        /// </summary>
        public virtual int AppendSheetToFileEx(int start, int count, System.String fileName, System.String password) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("AppendSheetToFileEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.AppendSheetToFileEx(start, count, fileName, password));
            return returnValue;
        }
        /// <summary>
        /// Same as AppendSheetFromFileEx plus a trailing intStart, which is forwarded as an int.
        /// </summary>
        public virtual int InsertSheetFromFileEx(System.String fileName, System.String password, int start, int count, int intStart) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("InsertSheetFromFileEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.InsertSheetFromFileEx(fileName, password, start, count, intStart));
            return returnValue;
        }
        /// <summary>
        /// Here intStart is an int, while InsertSheetToFile further down declares it as Int16.
        /// Moving a call between the two can therefore need a cast.
        /// </summary>
        public virtual int InsertSheetToFileEx(int start, int count, System.String fileName, System.String password, int intStart) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("InsertSheetToFileEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.InsertSheetToFileEx(start, count, fileName, password, intStart));
            return returnValue;
        }
        /// <summary>
        /// Unlike the Append and Insert pairs, both copy directions share one parameter order:
        /// fileName, password, sheetFrom, sheetTo.
        /// </summary>
        public virtual bool CopySheetFromFileEx(System.String fileName, System.String password, int sheetFrom, int sheetTo) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("CopySheetFromFileEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.CopySheetFromFileEx(fileName, password, sheetFrom, sheetTo));
            return returnValue;
        }
        public virtual bool CopySheetToFileEx(System.String fileName, System.String password, int sheetFrom, int sheetTo) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("CopySheetToFileEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.CopySheetToFileEx(fileName, password, sheetFrom, sheetTo));
            return returnValue;
        }
        /// <summary>
        /// min, max and step go through as doubles without any check that min is at most max or
        /// that step is positive. For example, (1, 1, 0, 10.0, 0.0, 0.5, 0) reaches the control
        /// exactly as given.
        /// </summary>
        public virtual void SetSpinCellEx(int col, int row, int sheet, double min, double max, double step, int option) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetSpinCellEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetSpinCellEx(col, row, sheet, min, max, step, option);
        }
        /// <summary>
        /// Addresses the cell column, row, sheet like the other cell methods and returns the
        /// control's String, null included.
        /// </summary>
        public virtual System.String GetCellString2(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCellString2", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.String returnValue = (System.String)(this.ocx.GetCellString2(col, row, sheet));
            return returnValue;
        }
        /// <summary>
        /// Takes no sheet, unlike most Print getters in this class, and returns the control's int.
        /// </summary>
        public virtual int PrintGetSheetOpt() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetSheetOpt", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetSheetOpt());
            return returnValue;
        }
        /// <summary>
        /// label is passed by value here; the matching GetDataSign below passes it by ref.
        /// </summary>
        public virtual void SetDataSign(System.String label, int pointIndex, int seriesindex, int chartIndex, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetDataSign", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetDataSign(label, pointIndex, seriesindex, chartIndex, sheet);
        }
        /// <summary>
        /// Because label is by ref, the caller's current string goes in and whatever the control
        /// writes comes back in the same variable. The method itself returns nothing.
        /// </summary>
        public virtual void GetDataSign(ref System.String label, int pointIndex, int seriesindex, int chartIndex, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetDataSign", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetDataSign(ref label, pointIndex, seriesindex, chartIndex, sheet);
        }
        /// <summary>
        /// The file name comes first, then sheet, then start and count, and all four are forwarded
        /// as given.
        /// </summary>
        public virtual bool ExportPdfFile(System.String fileName, int sheet, int start, int count) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ExportPdfFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.ExportPdfFile(fileName, sheet, start, count));
            return returnValue;
        }
        /// <summary>
        /// Exports one sheet per call; ImportCSVFile below takes the same file name and sheet pair.
        /// </summary>
        public virtual bool ExportCSVFile(System.String fileName, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ExportCSVFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.ExportCSVFile(fileName, sheet));
            return returnValue;
        }
        public virtual bool ImportCSVFile(System.String fileName, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ImportCSVFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.ImportCSVFile(fileName, sheet));
            return returnValue;
        }
        /// <summary>
        /// Forwards a single Boolean switch and returns nothing.
        /// </summary>
        public virtual void SetUseInDephi(bool bDephi) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetUseInDephi", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetUseInDephi(bDephi);
        }
        /// <summary>
        /// Takes the row and then the sheet. IsColHidden below has the same shape with a column in
        /// place of the row.
        /// </summary>
        public virtual bool IsRowHidden(int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("IsRowHidden", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.IsRowHidden(row, sheet));
            return returnValue;
        }
        public virtual bool IsColHidden(int col, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("IsColHidden", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.IsColHidden(col, sheet));
            return returnValue;
        }
        /// <summary>
        /// Sends a formula string and returns the control's Boolean. No cell or sheet is passed
        /// with it.
        /// </summary>
        public virtual bool InputFormulaToBar(System.String strFormula) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("InputFormulaToBar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.InputFormulaToBar(strFormula));
            return returnValue;
        }
        /// <summary>
        /// Returns the control's page count for the given sheet as an int.
        /// </summary>
        public virtual int PrintGetPages(int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetPages", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetPages(sheet));
            return returnValue;
        }
        /// <summary>
        /// Takes nothing and returns the control's Boolean. Calling it just forwards to the
        /// control's member of the same name and does no idle work of its own.
        /// </summary>
        public virtual bool OnIdle() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("OnIdle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.OnIdle());
            return returnValue;
        }
        /// <summary>
        /// sideFlag is the only argument, with no sheet. Its values are defined by the control.
        /// </summary>
        public virtual int PrintGetMargin(int sideFlag) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetMargin", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetMargin(sideFlag));
            return returnValue;
        }
        /// <summary>
        /// Addresses one cell by column, row and sheet and returns the control's String unchanged.
        /// </summary>
        public virtual System.String GetDroplistCellItemString(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetDroplistCellItemString", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.String returnValue = (System.String)(this.ocx.GetDroplistCellItemString(col, row, sheet));
            return returnValue;
        }
        /// <summary>
        /// Takes one password with no file name. The Ex file methods above take a password with
        /// each call instead.
        /// </summary>
        public virtual void SetFilePassword(System.String strPassword) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetFilePassword", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetFilePassword(strPassword);
        }
        public virtual void PrintSetPaperStartNo(int startNo) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintSetPaperStartNo", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintSetPaperStartNo(startNo);
        }
        /// <summary>
        /// copies is Int16, so callers holding an int must cast. In an unchecked context
        /// (short)40000 becomes -25536 (40000 minus 65536), and that value is what would be
        /// forwarded.
        /// </summary>
        public virtual void PrintSetPrintCopies(System.Int16 copies) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintSetPrintCopies", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintSetPrintCopies(copies);
        }
        /// <summary>
        /// printRange is a String whose form is defined by the control; the int reply is returned
        /// as is.
        /// </summary>
        public virtual int PrintSetPrintRange(int printType, System.String printRange) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintSetPrintRange", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintSetPrintRange(printType, printRange));
            return returnValue;
        }
        /// <summary>
        /// Both pageSetOption and valuesheet are ints and bEmbed a Boolean, all forwarded
        /// unchanged.
        /// </summary>
        public virtual void PrintPreviewEx(int pageSetOption, int valuesheet, bool bEmbed) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintPreviewEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPreviewEx(pageSetOption, valuesheet, bEmbed);
        }
        /// <summary>
        /// withReplaceButton is declared as an int, not a Boolean as in the Show chart methods.
        /// </summary>
        public virtual void FindDialogEx(int withReplaceButton, System.String strFind) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("FindDialogEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.FindDialogEx(withReplaceButton, strFind);
        }
        public virtual void ReplaceDialog(System.String strFind, System.String strReplace) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ReplaceDialog", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ReplaceDialog(strFind, strReplace);
        }
        /// <summary>
        /// Takes no sheet. The four edges are by ref, so the caller's variables receive whatever
        /// the control writes. With left, top, right and bottom all set to 0 beforehand, any edge
        /// the control leaves alone stays 0.
        /// </summary>
        public virtual void GetCellRect(int col, int row, ref int left, ref int top, ref int right, ref int bottom, bool bWithJoin, bool bIntersect) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCellRect", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetCellRect(col, row, ref left, ref top, ref right, ref bottom, bWithJoin, bIntersect);
        }
        /// <summary>
        /// Takes the start column and row, then the end column and row, then sheet and option.
        /// Nothing here checks that the start lies before the end.
        /// </summary>
        public virtual void ClearArea(int startcol, int startrow, int endCol, int endRow, int sheet, int option) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ClearArea", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ClearArea(startcol, startrow, endCol, endRow, sheet, option);
        }
        /// <summary>
        /// The sheet comes last here, while GetPrintRangeEx below takes the sheet first and the
        /// four corners after it.
        /// </summary>
        public virtual void PrintRangeEx(int col1, int row1, int col2, int row2, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintRangeEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintRangeEx(col1, row1, col2, row2, sheet);
        }
        /// <summary>
        /// The four corners are by ref and receive the control's values; the method returns
        /// nothing.
        /// </summary>
        public virtual void GetPrintRangeEx(int sheet, ref int col1, ref int row1, ref int col2, ref int row2) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetPrintRangeEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetPrintRangeEx(sheet, ref col1, ref row1, ref col2, ref row2);
        }
        /// <summary>
        /// Takes the sheet and then iSelectPage, both forwarded unchecked.
        /// </summary>
        public virtual void PrintPageSetupEx(int sheet, int iSelectPage) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintPageSetupEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPageSetupEx(sheet, iSelectPage);
        }
        /// <summary>
        /// Looks up by name and returns the control's int for it.
        /// </summary>
        public virtual int GetVarType(System.String name) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetVarType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetVarType(name));
            return returnValue;
        }
        /// <summary>
        /// Selects a sheet by name; GetSheetIndex below maps a name to an index through the same
        /// kind of call.
        /// </summary>
        public virtual void SetCurSheetEx(System.String sheetName) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCurSheetEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCurSheetEx(sheetName);
        }
        public virtual int GetSheetIndex(System.String sheetName) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetSheetIndex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetSheetIndex(sheetName));
            return returnValue;
        }
        /// <summary>
        /// Same as InsertSheetFromFileEx without the password argument.
        /// </summary>
        public virtual int InsertSheetFromFile(System.String fileName, int start, int count, int intStart) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("InsertSheetFromFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.InsertSheetFromFile(fileName, start, count, intStart));
            return returnValue;
        }
        /// <summary>
        /// intStart is Int16 here, unlike the int in InsertSheetToFileEx, so a caller's int must be
        /// cast. For example, (short)32768 wraps to -32768 in an unchecked context.
        /// </summary>
        public virtual int InsertSheetToFile(int start, int count, System.String fileName, System.Int16 intStart) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("InsertSheetToFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.InsertSheetToFile(start, count, fileName, intStart));
            return returnValue;
        }
        /// <summary>
        /// Same as AppendSheetToFileEx without the password; start and count still come before the
        /// file name.
        /// </summary>
        public virtual int AppendSheetToFile(int start, int count, System.String fileName) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("AppendSheetToFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.AppendSheetToFile(start, count, fileName));
            return returnValue;
        }
        /// <summary>
        /// Chart methods take the chart's index followed by the sheet, so a chart is addressed by
        /// its position within one sheet.
        /// </summary>
        public virtual void SetXAxisTittle(System.String strTittle, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetXAxisTittle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetXAxisTittle(strTittle, index, sheet);
        }
        /// <summary>
        /// The title comes back through the ref strTittle and the returned Boolean; these are two
        /// separate outputs of one call.
        /// </summary>
        public virtual bool GetXAxisTittle(ref System.String strTittle, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetXAxisTittle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.GetXAxisTittle(ref strTittle, index, sheet));
            return returnValue;
        }
        public virtual void SetYAxisTittle(System.String strTittle, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetYAxisTittle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetYAxisTittle(strTittle, index, sheet);
        }
        /// <summary>
        /// Mirrors GetXAxisTittle for the Y axis, with the same ref string and Boolean reply.
        /// </summary>
        public virtual bool GetYAxisTittle(ref System.String strTittle, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetYAxisTittle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.GetYAxisTittle(ref strTittle, index, sheet));
            return returnValue;
        }
        /// <summary>
        /// Each Show method forwards a Boolean, then the chart index, then the sheet. They differ
        /// only in which ocx member they call.
        /// </summary>
        public virtual void ShowChartTittle(bool bShow, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowChartTittle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowChartTittle(bShow, index, sheet);
        }
        public virtual void ShowXAxisTittle(bool bShow, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowXAxisTittle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowXAxisTittle(bShow, index, sheet);
        }
        public virtual void ShowYAxisTittle(bool bShow, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowYAxisTittle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowYAxisTittle(bShow, index, sheet);
        }
        public virtual void ShowXAxis(bool bShow, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowXAxis", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowXAxis(bShow, index, sheet);
        }
        public virtual void ShowYAxis(bool bShow, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowYAxis", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowYAxis(bShow, index, sheet);
        }
        public virtual void ShowChartMainGrid(bool bShow, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowChartMainGrid", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowChartMainGrid(bShow, index, sheet);
        }
        public virtual void ShowChartHypGrid(bool bShow, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowChartHypGrid", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowChartHypGrid(bShow, index, sheet);
        }
        public virtual void ShowLegend(bool bShow, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowLegend", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowLegend(bShow, index, sheet);
        }
        public virtual void ShowDataSign(bool bShow, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowDataSign", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowDataSign(bShow, index, sheet);
        }
        /// <summary>
        /// The font name and size are set together; the size is an int.
        /// </summary>
        public virtual void SetChartFont(System.String fontName, int fontsize, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetChartFont", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetChartFont(fontName, fontsize, index, sheet);
        }
        /// <summary>
        /// Both name and size are by ref. Unlike GetChartElementFont below, this one also returns a
        /// Boolean.
        /// </summary>
        public virtual bool GetChartFont(ref System.String fontName, ref int fontsize, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetChartFont", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.GetChartFont(ref fontName, ref fontsize, index, sheet));
            return returnValue;
        }
        /// <summary>
        /// rgb is one packed int colour, forwarded unchanged.
        /// </summary>
        public virtual void SetChartFontColor(int rgb, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetChartFontColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetChartFontColor(rgb, index, sheet);
        }
        /// <summary>
        /// The colour comes back through the ref rgb, not through a return value.
        /// </summary>
        public virtual void GetChartFontColor(ref int rgb, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetChartFontColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetChartFontColor(ref rgb, index, sheet);
        }
        /// <summary>
        /// Takes a cell rectangle as two column and row corners, then the chart index and sheet,
        /// all forwarded unchecked.
        /// </summary>
        public virtual void MoveChartOnArea(int col1, int row1, int col2, int row2, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("MoveChartOnArea", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MoveChartOnArea(col1, row1, col2, row2, index, sheet);
        }
        /// <summary>
        /// Needs only the chart index and sheet; there are no coordinates to supply.
        /// </summary>
        public virtual void FillGridWithChart(int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("FillGridWithChart", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.FillGridWithChart(index, sheet);
        }
        /// <summary>
        /// elementtype sits between the font arguments and index, and this order holds for every
        /// ChartElement method below.
        /// </summary>
        public virtual void SetChartElementFont(System.String fontName, int fontsize, int elementtype, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetChartElementFont", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetChartElementFont(fontName, fontsize, elementtype, index, sheet);
        }
        /// <summary>
        /// Name and size come back through ref arguments; the method returns void, unlike
        /// GetChartFont.
        /// </summary>
        public virtual void GetChartElementFont(ref System.String fontName, ref int fontsize, int elementtype, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetChartElementFont", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetChartElementFont(ref fontName, ref fontsize, elementtype, index, sheet);
        }
        /// <summary>
        /// All four style flags are ints passed by ref, not Booleans, and each receives the
        /// control's value.
        /// </summary>
        public virtual void GetChartElementFontStyle(ref int underline, ref int italic, ref int bold, ref int strikeout, int elementtype, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetChartElementFontStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetChartElementFontStyle(ref underline, ref italic, ref bold, ref strikeout, elementtype, index, sheet);
        }
        /// <summary>
        /// Sets an element colour with rgb, elementtype, index, sheet, the same order that
        /// GetChartElementFontColor uses.
        /// </summary>
        public virtual void SetChartElementFontColor(int rgb, int elementtype, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetChartElementFontColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetChartElementFontColor(rgb, elementtype, index, sheet);
        }
        public virtual void GetChartElementFontColor(ref int rgb, int elementtype, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetChartElementFontColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetChartElementFontColor(ref rgb, elementtype, index, sheet);
        }
        /// <summary>
        /// Despite the name, it takes elementtype like the element methods, so one border is chosen
        /// per call.
        /// </summary>
        public virtual void SetChartBorderColor(int rgb, int elementtype, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetChartBorderColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetChartBorderColor(rgb, elementtype, index, sheet);
        }
        /// <summary>
        /// The border colour comes back through the ref rgb; the method returns nothing.
        /// </summary>
        public virtual void GetChartBorderColor(ref int rgb, int elementtype, int index, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetChartBorderColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetChartBorderColor(ref rgb, elementtype, index, sheet);
        }
    }
}
