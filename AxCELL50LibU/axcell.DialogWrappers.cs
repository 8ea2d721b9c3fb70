/*
 * Forwards calls from .NET code to the hosted ActiveX grid control (cells, sheets, formulas,
 * dialogs) through the ocx interface field, with one public method per control operation. Every
 * method follows the same two steps: it checks that ocx is set, throwing
 * AxHost.InvalidActiveXStateException with its own name if not, then passes its arguments
 * unchanged to the ocx method of the same name and returns whatever that call returns. No state is
 * kept here beyond ocx, so status codes, strings and dialog outcomes come straight from the
 * control without interpretation. The methods are virtual, so a subclass can intercept any single
 * call.
 */
namespace AxCELL50LibU
{
    using System.Windows.Forms;
    using CELL50LibU;

    public partial class AxCell : AxHost
    {
        /// <summary>
        /// Passes the file name and the column, row and sheet indices to ocx.GetCellStringEx
        /// without checking them, so an empty name or an out-of-range index reaches the control as
        /// given, and the string it returns is handed back untouched.
        /// </summary>
        public virtual string GetCellStringEx(string fileName, int col, int row, int sheet)
        {
            // The guard runs before ocx is touched, so a caller gets InvalidActiveXStateException
            // carrying the member name and the MethodInvoke kind instead of a
            // NullReferenceException; each method below repeats this check with its own name, and
            // a new wrapper should do the same.
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetCellStringEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            string ret= ocx.GetCellStringEx(fileName, col, row, sheet

);
            return ret;
        }

        /// <summary>
        /// Takes no arguments and returns nothing, so any choice made in what the control shows is
        /// applied inside the control and is not reported back to the caller.
        /// </summary>
        public virtual void SetCellImageDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetCellImageDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetCellImageDlg();
        }

        /// <summary>
        /// Same shape as SetCellImageDlg: no input, no result, only the guarded forward.
        /// </summary>
        public virtual void SetGridBackImageDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetGridBackImageDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetGridBackImageDlg();
        }

        /// <summary>
        /// The text argument is placed last although it is the formula itself; the int from
        /// ocx.SetFormula is returned as is, and no exception is raised here for any value it may
        /// carry.
        /// </summary>
        public virtual int SetFormula(int col, int row, int sheet, string text)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetFormula", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.SetFormula(col, row, sheet, text

);
            return ret;
        }

        /// <summary>
        /// Forwards sheetIndex and fileName to ocx.SaveSheet; because this wrapper raises nothing
        /// on its own, a caller that needs to detect a failed save must inspect the returned int.
        /// </summary>
        public virtual int SaveSheet(int sheetIndex, string fileName)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SaveSheet", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.SaveSheet(sheetIndex, fileName

);
            return ret;
        }

        /// <summary>
        /// Pairs with GetColorExpr below, which takes the same int index; neither method checks
        /// index, so negative or large values go to the control as given.
        /// </summary>
        public virtual void SetColorExpr(int index, string exprstr)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetColorExpr", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetColorExpr(index, exprstr);
        }

        /// <summary>
        /// Returns the string ocx.GetColorExpr yields for index with no default substituted.
        /// </summary>
        public virtual string GetColorExpr(int index)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetColorExpr", AxHost.ActiveXInvokeKind.MethodInvoke);
            string ret= ocx.GetColorExpr(index

);
            return ret;
        }

        /// <summary>
        /// colorexprindex is a plain int passed through; nothing here verifies that it matches an
        /// index used earlier with SetColorExpr.
        /// </summary>
        public virtual void SetCellTextColorExpr(int col, int row, int sheet, int colorexprindex)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetCellTextColorExpr", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetCellTextColorExpr(col, row, sheet, colorexprindex);
        }

        /// <summary>
        /// Returns the control's int for the cell at col, row, sheet unchanged;
        /// GetCellBackColorExpr below has the same shape for the background counterpart.
        /// </summary>
        public virtual int GetCellTextColorExpr(int col, int row, int sheet)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetCellTextColorExpr", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.GetCellTextColorExpr(col, row, sheet

);
            return ret;
        }

        /// <summary>
        /// Mirrors SetCellTextColorExpr argument for argument, so the two are easy to swap by
        /// mistake; only the ocx method called differs.
        /// </summary>
        public virtual void SetCellBackColorExpr(int col, int row, int sheet, int colorexprindex)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetCellBackColorExpr", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetCellBackColorExpr(col, row, sheet, colorexprindex);
        }

        public virtual int GetCellBackColorExpr(int col, int row, int sheet)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetCellBackColorExpr", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.GetCellBackColorExpr(col, row, sheet

);
            return ret;
        }

        /// <summary>
        /// repeat is an int, not a bool, and is forwarded without conversion, so the caller must
        /// use the control's own integer convention.
        /// </summary>
        public virtual void SetMergeRangePrintAttr(int sheetIndex, int repeat)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetMergeRangePrintAttr", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetMergeRangePrintAttr(sheetIndex, repeat);
        }

        /// <summary>
        /// Reads back through ocx for the same sheetIndex used by SetMergeRangePrintAttr and
        /// returns that int directly.
        /// </summary>
        public virtual int GetMergeRangePrintAttr(int sheetIndex)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetMergeRangePrintAttr", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.GetMergeRangePrintAttr(sheetIndex

);
            return ret;
        }

        /// <summary>
        /// active is an int rather than a bool; GetCellActive below returns the control's int for
        /// the same col, row, sheet.
        /// </summary>
        public virtual void SetCellActive(int col, int row, int sheet, int active)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetCellActive", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetCellActive(col, row, sheet, active);
        }

        public virtual int GetCellActive(int col, int row, int sheet)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetCellActive", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.GetCellActive(col, row, sheet

);
            return ret;
        }

        /// <summary>
        /// No arguments and no result; whatever the control holds at the time of the call is what
        /// ocx.SaveEdit acts on.
        /// </summary>
        public virtual void SaveEdit()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SaveEdit", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SaveEdit();
        }

        /// <summary>
        /// bShow is an int, so passing a value other than the control's expected ones is not caught
        /// here.
        /// </summary>
        public virtual void SetShowFormula(int bShow)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetShowFormula", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetShowFormula(bShow);
        }

        /// <summary>
        /// The string from ocx.InsertSpecialCharDlg is returned as is; this method does not insert
        /// it anywhere itself.
        /// </summary>
        public virtual string InsertSpecialCharDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("InsertSpecialCharDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            string ret= ocx.InsertSpecialCharDlg();
            return ret;
        }

        /// <summary>
        /// Unlike most cell methods here, InsertString takes only col and row and no sheet
        /// argument; the bool comes straight from ocx.
        /// </summary>
        public virtual bool InsertString(int col, int row, string str)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("InsertString", AxHost.ActiveXInvokeKind.MethodInvoke);
            bool ret= ocx.InsertString(col, row, str

);
            return ret;
        }

        /// <summary>
        /// The target is given as a cell string rather than numeric col and row, plus a sheet
        /// index; the bool result is the control's, and no parsing of cell happens in this wrapper.
        /// </summary>
        public virtual bool GoTo(string cell, int sheet)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GoTo", AxHost.ActiveXInvokeKind.MethodInvoke);
            bool ret= ocx.GoTo(cell, sheet

);
            return ret;
        }

        /// <summary>
        /// option is an int forwarded unchanged; Fill below uses the same single-int shape.
        /// </summary>
        public virtual void Clear(int option)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("Clear", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.Clear(option);
        }

        public virtual void Fill(int option)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("Fill", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.Fill(option);
        }

        /// <summary>
        /// No input or result; every change made through this dialog stays inside the control.
        /// </summary>
        public virtual void CellPropertyDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("CellPropertyDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.CellPropertyDlg();
        }

        /// <summary>
        /// Returns the int from ocx.BatchInputFormulaDlg with no meaning attached by this class.
        /// </summary>
        public virtual int BatchInputFormulaDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("BatchInputFormulaDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.BatchInputFormulaDlg();
            return ret;
        }

        /// <summary>
        /// Takes nothing and returns nothing, so it operates on whatever state the control already
        /// has.
        /// </summary>
        public virtual void FormulaFillSerial()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("FormulaFillSerial", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.FormulaFillSerial();
        }

        public virtual void SetCellFormulaShowDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetCellFormulaShowDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetCellFormulaShowDlg();
        }

        public virtual void SetCellFormulaColorDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetCellFormulaColorDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetCellFormulaColorDlg();
        }

        /// <summary>
        /// Another void, argument-free forward; the caller learns nothing of the outcome from this
        /// call.
        /// </summary>
        public virtual void FormulaListDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("FormulaListDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.FormulaListDlg();
        }

        /// <summary>
        /// Like the other argument-free methods ending in Dlg that return int, this hands back the
        /// control's result code untouched; callers decide what each value means.
        /// </summary>
        public virtual int SortStyleSheetDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SortStyleSheetDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.SortStyleSheetDlg();
            return ret;
        }

        public virtual int SortValueSheetDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SortValueSheetDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.SortValueSheetDlg();
            return ret;
        }

        /// <summary>
        /// Same pattern as SortStyleSheetDlg: guard, forward, return the control's int.
        /// </summary>
        public virtual int BlanceDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("BlanceDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.BlanceDlg();
            return ret;
        }

        /// <summary>
        /// Each Range dialog method from here down to Range3DQueryDlg is the same argument-free
        /// forward returning an int.
        /// </summary>
        public virtual int RangeRotateDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("RangeRotateDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.RangeRotateDlg();
            return ret;
        }

        public virtual int RangeSortDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("RangeSortDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.RangeSortDlg();
            return ret;
        }

        public virtual int RangeQueryDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("RangeQueryDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.RangeQueryDlg();
            return ret;
        }

        public virtual int RangeClassSumDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("RangeClassSumDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.RangeClassSumDlg();
            return ret;
        }

        /// <summary>
        /// The three-letter Range3D methods differ only in which ocx method they call; none takes a
        /// sheet or range argument here.
        /// </summary>
        public virtual int Range3DSumDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("Range3DSumDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.Range3DSumDlg();
            return ret;
        }

        public virtual int Range3DViewDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("Range3DViewDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.Range3DViewDlg();
            return ret;
        }

        public virtual int Range3DEasySumDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("Range3DEasySumDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.Range3DEasySumDlg();
            return ret;
        }

        public virtual int Range3DQueryDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("Range3DQueryDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.Range3DQueryDlg();
            return ret;
        }

        /// <summary>
        /// Unlike the Range3D dialog methods above, this one returns void, so no result code is
        /// available to the caller.
        /// </summary>
        public virtual void Sheet3DQueryDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("Sheet3DQueryDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.Sheet3DQueryDlg();
        }

        /// <summary>
        /// Void and argument-free; contrast with FormulaFillSerial, which is also void but calls a
        /// different ocx member.
        /// </summary>
        public virtual void FillSerialDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("FillSerialDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.FillSerialDlg();
        }

        /// <summary>
        /// The Wzd methods that return int pass the control's int through; WzdBarCodeDlg below
        /// returns nothing.
        /// </summary>
        public virtual int WzdGetDataFromDBDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("WzdGetDataFromDBDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.WzdGetDataFromDBDlg();
            return ret;
        }

        public virtual int WzdBigFontDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("WzdBigFontDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.WzdBigFontDlg();
            return ret;
        }

        public virtual int WzdLabelDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("WzdLabelDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.WzdLabelDlg();
            return ret;
        }

        /// <summary>
        /// The only Wzd method here with no return value.
        /// </summary>
        public virtual void WzdBarCodeDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("WzdBarCodeDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.WzdBarCodeDlg();
        }

        public virtual int WzdChartDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("WzdChartDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.WzdChartDlg();
            return ret;
        }

        /// <summary>
        /// No sheets are named in the call; any choice of source and target is left to the control.
        /// </summary>
        public virtual void FillBetweenSheet()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("FillBetweenSheet", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.FillBetweenSheet();
        }

        public virtual void DrawLineDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawLineDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.DrawLineDlg();
        }

        /// <summary>
        /// Returns the control's int unchanged; SetCellHyperLink further down sets a link without a
        /// dialog.
        /// </summary>
        public virtual int HyperlinkDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("HyperlinkDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.HyperlinkDlg();
            return ret;
        }

        /// <summary>
        /// set is an int flag for column col; IsColPageBreak below reads the same column back as an
        /// int rather than a bool.
        /// </summary>
        public virtual void SetColPageBreak(int col, int set)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetColPageBreak", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetColPageBreak(col, set);
        }

        public virtual int IsColPageBreak(int col)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("IsColPageBreak", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.IsColPageBreak(col);
            return ret;
        }

        /// <summary>
        /// startcol and endCol are forwarded as given; this wrapper does not require startcol to be
        /// less than or equal to endCol.
        /// </summary>
        public virtual void SetFixedCol(int startcol, int endCol)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetFixedCol", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetFixedCol(startcol, endCol);
        }

        /// <summary>
        /// startcol and endCol are passed by ref so ocx.GetFixedCol can write into the caller's
        /// variables; C# requires both to be assigned before the call, and the int result comes
        /// back alongside them.
        /// </summary>
        public virtual int GetFixedCol(ref int startcol, ref int endCol)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetFixedCol", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.GetFixedCol(ref startcol, ref endCol

);
            return ret;
        }

        /// <summary>
        /// Row counterpart of SetFixedCol with the same unchecked start and end order.
        /// </summary>
        public virtual void SetFixedRow(int startrow, int endRow)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetFixedRow", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetFixedRow(startrow, endRow);
        }

        /// <summary>
        /// Same ref contract as GetFixedCol: the caller's startrow and endRow variables may be
        /// overwritten by the control.
        /// </summary>
        public virtual int GetFixedRow(ref int startrow, ref int endRow)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetFixedRow", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.GetFixedRow(ref startrow, ref endRow

);
            return ret;
        }

        /// <summary>
        /// mode is an int keyed per sheet; GetSelectMode below returns the control's int for that
        /// sheet.
        /// </summary>
        public virtual void SetSelectMode(int sheet, int mode)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetSelectMode", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetSelectMode(sheet, mode);
        }

        public virtual int GetSelectMode(int sheet)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetSelectMode", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.GetSelectMode(sheet

);
            return ret;
        }

        /// <summary>
        /// The range is given as startcol, startrow, endCol, endRow, and every argument is an int,
        /// so passing col, col, row, row by mistake compiles and silently targets a different
        /// rectangle.
        /// </summary>
        public virtual void DrawGridLine(int startcol, int startrow, int endCol, int endRow, int type, int size, int colorindex)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawGridLine", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.DrawGridLine(startcol, startrow, endCol, endRow, type, size, colorindex);
        }

        /// <summary>
        /// Uses the same range order as DrawGridLine plus type, but takes no size or colorindex.
        /// </summary>
        public virtual void ClearGridLine(int startcol, int startrow, int endCol, int endRow, int type)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("ClearGridLine", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.ClearGridLine(startcol, startrow, endCol, endRow, type);
        }

        /// <summary>
        /// Forwards a double value for the cell at col, row, sheet to ocx.D; S below has the same
        /// col, row, sheet prefix and differs only in taking a string.
        /// </summary>
        public virtual void D(int col, int row, int sheet, double dblValue)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("D", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.D(col, row, sheet, dblValue);
        }

        /// <summary>
        /// String counterpart of D, forwarding strValue to ocx.S.
        /// </summary>
        public virtual void S(int col, int row, int sheet, string strValue)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("S", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.S(col, row, sheet, strValue);
        }

        /// <summary>
        /// This declaration has the same signature as Control.Invalidate() on the base class and
        /// hides it, so a call through an AxCell reference goes to ocx.Invalidate while a call
        /// through a Control or AxHost reference runs the base method instead.
        /// </summary>
        public virtual void Invalidate()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("Invalidate", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.Invalidate();
        }

        /// <summary>
        /// Returns the control's string unchanged; no path handling is done here.
        /// </summary>
        public virtual string GetFileName()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetFileName", AxHost.ActiveXInvokeKind.MethodInvoke);
            string ret= ocx.GetFileName();
            return ret;
        }

        /// <summary>
        /// Takes no file name, so the call is forwarded with nothing to identify a file.
        /// </summary>
        public virtual void closefile()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("closefile", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.closefile();
        }

        /// <summary>
        /// start and count are forwarded unchecked, so zero or negative values reach the control as
        /// given; the int result is returned as is.
        /// </summary>
        public virtual int AppendSheetFromFile(string fileName, int start, int count)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("AppendSheetFromFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.AppendSheetFromFile(fileName, start, count

);
            return ret;
        }

        /// <summary>
        /// Argument order is dest first and src second; both are ints, so a swapped call compiles
        /// and reverses the copy.
        /// </summary>
        public virtual void CopySheet(int dest, int src)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("CopySheet", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.CopySheet(dest, src);
        }

        /// <summary>
        /// oldindex comes before newindex; as with CopySheet, swapped ints are not detected here.
        /// </summary>
        public virtual void SetSheetIndex(int oldindex, int newindex)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetSheetIndex", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetSheetIndex(oldindex, newindex);
        }

        /// <summary>
        /// Takes col and row but no sheet index.
        /// </summary>
        public virtual void FormulaWizard(int col, int row)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("FormulaWizard", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.FormulaWizard(col, row);
        }

        /// <summary>
        /// pwd is forwarded as a plain string; UnProtectSheet below takes the same index and pwd
        /// and returns an int.
        /// </summary>
        public virtual void ProtectSheet(int index, string pwd)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("ProtectSheet", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.ProtectSheet(index, pwd);
        }

        /// <summary>
        /// The int from ocx.UnProtectSheet is the only sign of success or failure this wrapper
        /// gives.
        /// </summary>
        public virtual int UnProtectSheet(int index, string pwd)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("UnProtectSheet", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.UnProtectSheet(index, pwd);
            return ret;
        }

        /// <summary>
        /// Returns an int for index rather than a bool, in the control's own convention.
        /// </summary>
        public virtual int IsSheetProtect(int index)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("IsSheetProtect", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.IsSheetProtect(index

);
            return ret;
        }

        /// <summary>
        /// scale is a double applied per sheetIndex; no range check is done here, so zero or
        /// negative values reach the control.
        /// </summary>
        public virtual void SetScreenScale(int sheetIndex, double scale)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetScreenScale", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetScreenScale(sheetIndex, scale);
        }

        /// <summary>
        /// No arguments; the call is forwarded as is.
        /// </summary>
        public virtual void ResetContent()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("ResetContent", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.ResetContent();
        }

        public virtual int ImportTextDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("ImportTextDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.ImportTextDlg();
            return ret;
        }

        /// <summary>
        /// Argument order is type, splitstr, fileName, maxcols, which differs from ExportTextFile
        /// below (splitstr, fileName, valuestyle), so the two are not interchangeable by position.
        /// </summary>
        public virtual int ImportTextFile(int type, string splitstr, string fileName, int maxcols)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("ImportTextFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.ImportTextFile(type, splitstr, fileName, maxcols);
            return ret;
        }

        /// <summary>
        /// Returns the control's int; the import path is chosen inside the control, not passed from
        /// here.
        /// </summary>
        public virtual int ImportExcelDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("ImportExcelDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.ImportExcelDlg();
            return ret;
        }

        public virtual int BacthExcelDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("BacthExcelDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.BacthExcelDlg();
            return ret;
        }

        /// <summary>
        /// Export dialog counterpart to ImportTextDlg with the same argument-free int-returning
        /// shape.
        /// </summary>
        public virtual int ExportTextDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportTextDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.ExportTextDlg();
            return ret;
        }

        /// <summary>
        /// Only a file name is passed; which sheet or range is written is up to the control.
        /// </summary>
        public virtual int ExportHtmlFile(string fileName)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportHtmlFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.ExportHtmlFile(fileName

);
            return ret;
        }

        /// <summary>
        /// splitstr comes first here, whereas ImportTextFile puts type first; the int result is
        /// returned unchanged.
        /// </summary>
        public virtual int ExportTextFile(string splitstr, string fileName, int valuestyle)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportTextFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.ExportTextFile(splitstr, fileName, valuestyle);
            return ret;
        }

        public virtual int ExportExcelDlg()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportExcelDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.ExportExcelDlg();
            return ret;
        }

        /// <summary>
        /// withReplaceButton is an int, not a bool; CloseFindDialog below is the matching call with
        /// no arguments.
        /// </summary>
        public virtual void FindDialog(int withReplaceButton)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("FindDialog", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.FindDialog(withReplaceButton);
        }

        public virtual void CloseFindDialog()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("CloseFindDialog", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.CloseFindDialog();
        }

        /// <summary>
        /// imageindex, style, halign and valign are plain ints forwarded in this order; nothing
        /// here checks imageindex against values returned by AddImage.
        /// </summary>
        public virtual void SetCellImage(int col, int row, int sheet, int imageindex, int style, int halign, int valign)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetCellImage", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetCellImage(col, row, sheet, imageindex, style, halign, valign);
        }

        /// <summary>
        /// Returns the int from ocx.AddImage for the given imageFile path unchanged.
        /// </summary>
        public virtual int AddImage(string imageFile)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("AddImage", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.AddImage(imageFile

);
            return ret;
        }

        /// <summary>
        /// celltext, url and tip are all strings, so their order matters and is not checked.
        /// </summary>
        public virtual void SetCellHyperLink(int col, int row, int sheet, string celltext, string url, string tip)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetCellHyperLink", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetCellHyperLink(col, row, sheet, celltext, url, tip);
        }

        /// <summary>
        /// GetCellNote below reads through ocx for the same col, row, sheet.
        /// </summary>
        public virtual void SetCellNote(int col, int row, int sheet, string note)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetCellNote", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SetCellNote(col, row, sheet, note);
        }

        public virtual string GetCellNote(int col, int row, int sheet)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetCellNote", AxHost.ActiveXInvokeKind.MethodInvoke);
            string ret= ocx.GetCellNote(col, row, sheet

);
            return ret;
        }

        /// <summary>
        /// Returns the control's sheet count as an int with no caching, so each call goes to ocx.
        /// </summary>
        public virtual int GetTotalSheets()
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetTotalSheets", AxHost.ActiveXInvokeKind.MethodInvoke);
            int ret= ocx.GetTotalSheets();
            return ret;
        }

        /// <summary>
        /// assending is an int flag, followed by col and the four range bounds in startcol,
        /// startrow, endCol, endRow order; SortRow below takes row in place of col.
        /// </summary>
        public virtual void SortCol(int assending, int col, int startcol, int startrow, int endCol, int endRow)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SortCol", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SortCol(assending, col, startcol, startrow, endCol, endRow);
        }

        public virtual void SortRow(int assending, int row, int startcol, int startrow, int endCol, int endRow)
        {
            if (ocx == null) throw new AxHost.InvalidActiveXStateException("SortRow", AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.SortRow(assending, row, startcol, startrow, endCol, endRow);
        }
    }
}
