/*
 * Exposes cell notes, styles, validation, clipboard ranges, printing, charts, sheet aliases, and
 * XML/Base64 persistence as virtual methods on an AxHost-derived Windows Forms wrapper. Every
 * method here follows one path: it tests the shared ocx reference, throws
 * AxHost.InvalidActiveXStateException when that reference is null, and otherwise forwards its
 * arguments in the same order to the same-named method on ocx. Each non-void method hands back
 * ocx's result unchanged. Nothing is validated, converted or cached here, so index bases, ranges,
 * flag meanings and status codes are whatever ocx accepts and reports. Ref parameters are filled
 * by ocx and so change only when the forwarded call actually runs.
 */
namespace AxCELL50LibU
{
    using System.Windows.Forms;

    public partial class AxCell : AxHost
    {
        /// <summary>
        /// Returns ocx's int as is. No check here ties key or style to any range, so the meaning of
        /// the returned code comes entirely from ocx.
        /// </summary>
        public virtual int SetCellNoteN(int col, int row, int sheet, string key, int style, string noteValue)
        {
            // The null test comes before any use of the arguments in every method of this class,
            // so nothing reaches ocx while the reference is unset.
            if ((ocx == null))
            {
                // The exception carries this method's name and the MethodInvoke kind, so a
                // caller's catch block can tell which wrapper failed. Every other method repeats
                // this with its own name.
                throw new AxHost.InvalidActiveXStateException("SetCellNoteN", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.SetCellNoteN(col, row, sheet, key, style, noteValue);
            return ret;
        }
        /// <summary>
        /// Takes the same col, row, sheet, key and style as SetCellNoteN, without noteValue. The
        /// string is passed back exactly as ocx returns it, with no trimming or null substitution.
        /// </summary>
        public virtual string GetCellNoteN(int col, int row, int sheet, string key, int style)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCellNoteN", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.GetCellNoteN(col, row, sheet, key, style);
            return ret;
        }
        /// <summary>
        /// Forms a pair with GetCellBkColorTranspar, both addressed by col, row and sheet. The bool
        /// from ocx is returned without being inspected, so the caller must check it to learn
        /// whether the change took.
        /// </summary>
        public virtual bool SetCellBkColorTranspar(int col, int row, int sheet, bool isTranspar)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCellBkColorTranspar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.SetCellBkColorTranspar(col, row, sheet, isTranspar);
            return ret;
        }
        public virtual bool GetCellBkColorTranspar(int col, int row, int sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCellBkColorTranspar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.GetCellBkColorTranspar(col, row, sheet);
            return ret;
        }
        /// <summary>
        /// Returns nothing, so this wrapper gives the caller no status for the change. The sheet
        /// here is an int.
        /// </summary>
        public virtual void SetBarCodeCellHideText(int col, int row, int sheet, bool bHide)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetBarCodeCellHideText", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetBarCodeCellHideText(col, row, sheet, bHide);
        }
        /// <summary>
        /// Unlike its setter, this takes sheet as a short. A caller reusing one int sheet variable
        /// for both needs an explicit cast here, e.g. GetBarCodeCellHideText(c, r, (short)sheet).
        /// </summary>
        public virtual bool GetBarCodeCellHideText(int col, int row, short sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetBarCodeCellHideText", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.GetBarCodeCellHideText(col, row, sheet);
            return ret;
        }
        /// <summary>
        /// Reads back the string that SetCellCustomValidChars stores for the same col, row and
        /// sheet, exactly as ocx returns it.
        /// </summary>
        public virtual string GetCellCustomValidChars(int col, int row, int sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCellCustomValidChars", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.GetCellCustomValidChars(col, row, sheet);
            return ret;
        }
        /// <summary>
        /// strValidChars is forwarded as given; an empty or null string reaches ocx unchanged,
        /// because no check is made here.
        /// </summary>
        public virtual void SetCellCustomValidChars(int col, int row, int sheet, string strValidChars)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCellCustomValidChars", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetCellCustomValidChars(col, row, sheet, strValidChars);
        }
        /// <summary>
        /// The copy range is given only as two corners, with no sheet argument, unlike most cell
        /// methods here. The corners are not reordered, so col1 greater than col2 reaches ocx as
        /// is.
        /// </summary>
        public virtual void mfCopyRange(int col1, int row1, int col2, int row2)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("mfCopyRange", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.mfCopyRange(col1, row1, col2, row2);
        }
        /// <summary>
        /// type, samesize and skipblank are all ints rather than bools, so whatever integer the
        /// caller supplies is forwarded without mapping to 0 or 1.
        /// </summary>
        public virtual void mfPaste(int col, int row, int type, int samesize, int skipblank)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("mfPaste", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.mfPaste(col, row, type, samesize, skipblank);
        }
        /// <summary>
        /// lDc is a plain int passed straight through; the wrapper does no handle conversion. A
        /// caller holding an IntPtr device context must convert it first, e.g. with ToInt32().
        /// </summary>
        public virtual int PrintToDC(int lDc, int sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintToDC", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.PrintToDC(lDc, sheet);
            return ret;
        }
        /// <summary>
        /// The null guard applies even though there are no arguments, so this throws the same
        /// exception as the others when ocx is unset.
        /// </summary>
        public virtual void AboutBox()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.AboutBox();
        }
        /// <summary>
        /// Returns ocx's int as is; this wrapper never sets or clears the value itself. A null ocx
        /// throws instead of returning a code.
        /// </summary>
        public virtual int GetLastError()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetLastError", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.GetLastError();
            return ret;
        }
        /// <summary>
        /// lIndex is not compared with GetPictureCount here, so an index of 0, a negative one or
        /// one past the count goes to ocx as given.
        /// </summary>
        public virtual bool HasPicture(int lIndex)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("HasPicture", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.HasPicture(lIndex);
            return ret;
        }
        public virtual int GetPictureCount()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetPictureCount", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.GetPictureCount();
            return ret;
        }
        /// <summary>
        /// Returns ocx's int without mapping; PrintSetDuplex forwards its nOri value through the
        /// same unchanged path.
        /// </summary>
        public virtual int PrintGetDuplex()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintGetDuplex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.PrintGetDuplex();
            return ret;
        }
        /// <summary>
        /// Both the strCommonXML argument and the returned string pass through untouched; no XML
        /// parsing or escaping happens in this wrapper.
        /// </summary>
        public virtual string SaveToXml(string strCommonXML)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SaveToXml", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.SaveToXml(strCommonXML);
            return ret;
        }
        /// <summary>
        /// The bool from ocx is the only success signal; a false result is returned, not turned
        /// into an exception.
        /// </summary>
        public virtual bool ReadFromXml(string strXml)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ReadFromXml", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.ReadFromXml(strXml);
            return ret;
        }
        /// <summary>
        /// cellProperty selects which property and set carries the value. Both are raw ints, and
        /// the int result from ocx comes back unchanged.
        /// </summary>
        public virtual int SetCellProperty(int col, int row, int sheet, int cellProperty, int set)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCellProperty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.SetCellProperty(col, row, sheet, cellProperty, set);
            return ret;
        }
        /// <summary>
        /// Uses the same cellProperty selector as SetCellProperty but has no value argument, so a
        /// get/set round trip must use matching selector numbers.
        /// </summary>
        public virtual int GetCellProperty(int col, int row, int sheet, int cellProperty)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCellProperty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.GetCellProperty(col, row, sheet, cellProperty);
            return ret;
        }
        public virtual int PrintSetDuplex(int nOri)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintSetDuplex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.PrintSetDuplex(nOri);
            return ret;
        }
        /// <summary>
        /// The four ref ints are written by ocx. If ocx is null, the exception fires before the
        /// call, so a caller that preset startcol, startrow, endCol and endRow to 0 still sees 0 in
        /// all four. page comes last, after the outputs.
        /// </summary>
        public virtual int GetMergeRange2(int col, int row, ref int startcol, ref int startrow, ref int endCol, ref int endRow, int page)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetMergeRange2", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.GetMergeRange2(col, row, ref startcol, ref startrow, ref endCol, ref endRow, page);
            return ret;
        }
        /// <summary>
        /// Returns a plain object with no cast, so the caller must cast to whatever runtime type
        /// ocx produces. The corners are passed as column, row, column, row, followed by page.
        /// </summary>
        public virtual object GetRange(int c1, int r1, int c2, int r2, int page)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetRange", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object ret = ocx.GetRange(c1, r1, c2, r2, page);
            return ret;
        }
        /// <summary>
        /// Takes the range as one string instead of numbers; the string is forwarded with no
        /// parsing here.
        /// </summary>
        public virtual object GetRange2(string rgStr)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetRange2", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object ret = ocx.GetRange2(rgStr);
            return ret;
        }
        public virtual object GetSelectRangeObj()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetSelectRangeObj", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object ret = ocx.GetSelectRangeObj();
            return ret;
        }
        /// <summary>
        /// Takes only a style flag and a bool with no cell address. GetCellCtrlProp reads the flag
        /// back by the same lStyle value.
        /// </summary>
        public virtual void SetCellCtrlProp(int lStyle, bool bSet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCellCtrlProp", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetCellCtrlProp(lStyle, bSet);
        }
        public virtual bool GetCellCtrlProp(int lStyle)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCellCtrlProp", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.GetCellCtrlProp(lStyle);
            return ret;
        }
        /// <summary>
        /// The three strings go to ocx unchanged and its string result comes back as is; no ID
        /// lookup happens in this class.
        /// </summary>
        public virtual string DoWork(string workID, string workName, string extra)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("DoWork", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.DoWork(workID, workName, extra);
            return ret;
        }
        /// <summary>
        /// Here row comes before col, unlike the col-then-row order of the cell methods. To place a
        /// chart at column 3, row 5, pass row = 5 as the third argument and col = 3 as the fourth.
        /// The three area strings are forwarded without parsing.
        /// </summary>
        public virtual int AddChart(string chartName, int sheetIndex, int row, int col, int width, int height, int chartType, string dataArea, string xArea, string yArea)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AddChart", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.AddChart(chartName, sheetIndex, row, col, width, height, chartType, dataArea, xArea, yArea);
            return ret;
        }
        /// <summary>
        /// Returns ocx's int for the cell as is.
        /// </summary>
        public virtual int GetCellLimitText(int col, int row, int sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCellLimitText", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.GetCellLimitText(col, row, sheet);
            return ret;
        }
        public virtual void IgnoreImgDimension(int ignore)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("IgnoreImgDimension", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.IgnoreImgDimension(ignore);
        }
        /// <summary>
        /// All four ref ints are filled by ocx in one call. The bool result is returned alongside
        /// them, so callers should check it before trusting the outputs.
        /// </summary>
        public virtual bool PrintGetHeaderFont(ref int font, ref int size, ref int style, ref int color)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintGetHeaderFont", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.PrintGetHeaderFont(ref font, ref size, ref style, ref color);
            return ret;
        }
        /// <summary>
        /// Unlike most setters here, this returns a string, which comes straight from ocx.
        /// </summary>
        public virtual string SetDroplistCellKey(int col, int row, int sheet, string key)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetDroplistCellKey", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.SetDroplistCellKey(col, row, sheet, key);
            return ret;
        }
        public virtual string GetDroplistCellKey(int col, int row, int sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetDroplistCellKey", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.GetDroplistCellKey(col, row, sheet);
            return ret;
        }
        /// <summary>
        /// Takes only col and row, with no sheet argument.
        /// </summary>
        public virtual bool IsCellEditing(int col, int row)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("IsCellEditing", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.IsCellEditing(col, row);
            return ret;
        }
        public virtual void ClearTrashData()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ClearTrashData", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ClearTrashData();
        }
        public virtual int PrintSetBlank(int lheiht)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintSetBlank", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.PrintSetBlank(lheiht);
            return ret;
        }
        /// <summary>
        /// posName and the returned string both pass through unchanged.
        /// </summary>
        public virtual string SetHelpFunsPos(string posName)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetHelpFunsPos", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.SetHelpFunsPos(posName);
            return ret;
        }
        public virtual int SetCellControl(int lControl)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCellControl", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.SetCellControl(lControl);
            return ret;
        }
        /// <summary>
        /// Yields two outputs from one call: printType through the ref parameter and a string as
        /// the return value. printType keeps the caller's value if the null guard throws.
        /// </summary>
        public virtual string PrintGetPrintRange(ref int printType)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintGetPrintRange", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.PrintGetPrintRange(ref printType);
            return ret;
        }
        /// <summary>
        /// Returns nothing; the bool is forwarded as given.
        /// </summary>
        public virtual void SetEventProcessed(bool bProcessed)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetEventProcessed", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetEventProcessed(bProcessed);
        }
        /// <summary>
        /// Takes no cell address. SetSingleCellStyle uses the same lStyle and bSet but adds col,
        /// row and sheet to target one cell.
        /// </summary>
        public virtual bool SetCellStyle(int lStyle, bool bSet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCellStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.SetCellStyle(lStyle, bSet);
            return ret;
        }
        public virtual bool SetSingleCellStyle(int col, int row, int sheet, int lStyle, bool bSet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetSingleCellStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.SetSingleCellStyle(col, row, sheet, lStyle, bSet);
            return ret;
        }
        /// <summary>
        /// Four ref outputs plus an int return. For example, with imageindex preset to -1, a thrown
        /// null-guard exception leaves it at -1, because ocx is never reached.
        /// </summary>
        public virtual int GetCellImage(int col, int row, int sheet, ref int imageindex, ref int style, ref int halign, ref int valign)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCellImage", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.GetCellImage(col, row, sheet, ref imageindex, ref style, ref halign, ref valign);
            return ret;
        }
        /// <summary>
        /// fileName is forwarded as given; this wrapper does not create folders, check the path or
        /// open the file.
        /// </summary>
        public virtual int ExportSheetToImage(int sheet, string fileName)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ExportSheetToImage", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.ExportSheetToImage(sheet, fileName);
            return ret;
        }
        /// <summary>
        /// imageindex and option are ref outputs filled by ocx; the int return comes back alongside
        /// them.
        /// </summary>
        public virtual int GetBackImage(int sheet, ref int imageindex, ref int option)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetBackImage", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.GetBackImage(sheet, ref imageindex, ref option);
            return ret;
        }
        /// <summary>
        /// min and max are forwarded without a min &lt;= max check. A call with min 10 and max 5
        /// reaches ocx with those values unchanged.
        /// </summary>
        public virtual bool SetChartYMinMax(int type, double min, double max, int index, int sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetChartYMinMax", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.SetChartYMinMax(type, min, max, index, sheet);
            return ret;
        }
        public virtual bool PrintSetPrintCollate(bool bCollate)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintSetPrintCollate", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.PrintSetPrintCollate(bCollate);
            return ret;
        }
        /// <summary>
        /// list is one string forwarded without splitting; lStyle is a raw int.
        /// </summary>
        public virtual void SetRadioCell2(int col, int row, int sheet, string list, int lStyle)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetRadioCell2", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetRadioCell2(col, row, sheet, list, lStyle);
        }
        /// <summary>
        /// isExpand is a short, not a bool. ExpandRowCompages takes the identical parameter list,
        /// so the two differ only in which ocx method receives it.
        /// </summary>
        public virtual void ExpandColCompages(int sheet, int compagesRowIndex, int compagesColIndex, short isExpand)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ExpandColCompages", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ExpandColCompages(sheet, compagesRowIndex, compagesColIndex, isExpand);
        }
        public virtual void ExpandRowCompages(int sheet, int compagesRowIndex, int compagesColIndex, short isExpand)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ExpandRowCompages", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ExpandRowCompages(sheet, compagesRowIndex, compagesColIndex, isExpand);
        }
        /// <summary>
        /// count is not checked for zero or a negative value, and InsertCol2 has the same shape.
        /// Both forward sheetIndex and type as given.
        /// </summary>
        public virtual void InsertRow2(int startrow, int count, int sheetIndex, int type)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("InsertRow2", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.InsertRow2(startrow, count, sheetIndex, type);
        }
        public virtual void InsertCol2(int startcol, int count, int sheetIndex, int type)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("InsertCol2", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.InsertCol2(startcol, count, sheetIndex, type);
        }
        /// <summary>
        /// sheet is a short here, like GetBarCodeCellHideText, while chartIndex and style are ints.
        /// </summary>
        public virtual void SetDisplayDataSign(int style, int chartIndex, short sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetDisplayDataSign", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetDisplayDataSign(style, chartIndex, sheet);
        }
        /// <summary>
        /// Takes only a style int and returns ocx's int unchanged.
        /// </summary>
        public virtual int SetFixedRangeStyle(int lStyle)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetFixedRangeStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.SetFixedRangeStyle(lStyle);
            return ret;
        }
        /// <summary>
        /// Takes no sheet or range argument. The Base64 string comes straight from ocx, and
        /// ReadFromBase64Str below takes the same kind of string back.
        /// </summary>
        public virtual string SaveToBase64Str()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SaveToBase64Str", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.SaveToBase64Str();
            return ret;
        }
        /// <summary>
        /// Returns nothing, so any status from loading the string is not surfaced by this wrapper.
        /// </summary>
        public virtual void ReadFromBase64Str(string strBase64)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ReadFromBase64Str", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ReadFromBase64Str(strBase64);
        }
        /// <summary>
        /// Void, with both results delivered through ref. nextcol and nextrow keep the caller's
        /// values if the null guard throws.
        /// </summary>
        public virtual void GetCellNextPos(int col, int row, int sheet, ref int nextcol, ref int nextrow)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCellNextPos", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.GetCellNextPos(col, row, sheet, ref nextcol, ref nextrow);
        }
        /// <summary>
        /// roundType is a raw int; GetCellBankRoundType below reads it back for the same col, row
        /// and sheet.
        /// </summary>
        public virtual void SetCellBankRoundType(int col, int row, int sheet, int roundType)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCellBankRoundType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetCellBankRoundType(col, row, sheet, roundType);
        }
        public virtual int GetCellBankRoundType(int col, int row, int sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCellBankRoundType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int ret = ocx.GetCellBankRoundType(col, row, sheet);
            return ret;
        }
        /// <summary>
        /// signDigital is forwarded as a raw int without a range check.
        /// </summary>
        public virtual void SetCellSignDigital(int col, int row, int sheet, int signDigital)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCellSignDigital", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetCellSignDigital(col, row, sheet, signDigital);
        }
        /// <summary>
        /// data is a plain object passed through as is, so its shape and element types must be ones
        /// ocx accepts. flag is a raw int.
        /// </summary>
        public virtual bool SetRangeData(int sheet, int startcol, int startrow, object data, int flag)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetRangeData", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.SetRangeData(sheet, startcol, startrow, data, flag);
            return ret;
        }
        public virtual void PrintSetPageMode(int mode)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintSetPageMode", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.PrintSetPageMode(mode);
        }
        /// <summary>
        /// bSingle is an int, not a bool, so callers pass an integer value. dpi is not checked for
        /// zero or negative values.
        /// </summary>
        public virtual bool ExportUcBmpFile(string fileName, int dpi, int bSingle)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ExportUcBmpFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.ExportUcBmpFile(fileName, dpi, bSingle);
            return ret;
        }
        public virtual void ShowCurPageInFormulaBar(bool bShow)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowCurPageInFormulaBar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ShowCurPageInFormulaBar(bShow);
        }
        /// <summary>
        /// Returns ocx's string for the given sheet unchanged.
        /// </summary>
        public virtual string GetSelectedFloatImage(int sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetSelectedFloatImage", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.GetSelectedFloatImage(sheet);
            return ret;
        }
        /// <summary>
        /// lEdit is an int, not a bool, and any integer is forwarded.
        /// </summary>
        public virtual void SetCellEnableEdit(int col, int row, int sheet, int lEdit)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCellEnableEdit", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetCellEnableEdit(col, row, sheet, lEdit);
        }
        public virtual string GetVersionStr()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetVersionStr", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.GetVersionStr();
            return ret;
        }
        /// <summary>
        /// Forms a pair with IsSheetVisible; sheet is an int in both.
        /// </summary>
        public virtual void SetSheetVisible(int sheet, bool bVisible)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetSheetVisible", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetSheetVisible(sheet, bVisible);
        }
        public virtual bool IsSheetVisible(int sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("IsSheetVisible", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.IsSheetVisible(sheet);
            return ret;
        }
        /// <summary>
        /// Set, change, delete and get alias calls all key on the same int sheet. Only
        /// DeleteSheetLabelAlias returns nothing.
        /// </summary>
        public virtual bool SetSheetLabelAlias(int sheet, string alias)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetSheetLabelAlias", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.SetSheetLabelAlias(sheet, alias);
            return ret;
        }
        /// <summary>
        /// Takes a display flag with no sheet; IsShowSheetLabelAlias reads the flag back.
        /// </summary>
        public virtual bool ShowSheetLabelAlias(bool bShow)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowSheetLabelAlias", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.ShowSheetLabelAlias(bShow);
            return ret;
        }
        public virtual bool ChangeSheetLabelAlias(int sheet, string alias)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ChangeSheetLabelAlias", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.ChangeSheetLabelAlias(sheet, alias);
            return ret;
        }
        public virtual void DeleteSheetLabelAlias(int sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("DeleteSheetLabelAlias", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.DeleteSheetLabelAlias(sheet);
        }
        public virtual string GetSheetLabelAlias(int sheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetSheetLabelAlias", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.GetSheetLabelAlias(sheet);
            return ret;
        }
        /// <summary>
        /// lmode is forwarded as a raw int with no range check.
        /// </summary>
        public virtual void PrintSetMergedCellMode(int lmode)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintSetMergedCellMode", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.PrintSetMergedCellMode(lmode);
        }
        public virtual bool IsShowSheetLabelAlias()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("IsShowSheetLabelAlias", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.IsShowSheetLabelAlias();
            return ret;
        }
        public virtual string PrintGetPaperSource()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintGetPaperSource", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.PrintGetPaperSource();
            return ret;
        }
        /// <summary>
        /// Takes a single source string and returns ocx's bool; PrintGetAllPaperSource returns all
        /// sources as one string, which is not split here.
        /// </summary>
        public virtual bool PrintSetPaperSource(string source)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintSetPaperSource", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.PrintSetPaperSource(source);
            return ret;
        }
        public virtual string PrintGetAllPaperSource()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintGetAllPaperSource", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.PrintGetAllPaperSource();
            return ret;
        }
        /// <summary>
        /// Returns every formula as one string from ocx, with no parsing in this wrapper.
        /// </summary>
        public virtual string GetAllFormulas()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetAllFormulas", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.GetAllFormulas();
            return ret;
        }
        /// <summary>
        /// bfile is forwarded as a bool alongside source; this wrapper opens and reads no file
        /// itself.
        /// </summary>
        public virtual string SetAllFormulas(string source, bool bfile)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetAllFormulas", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = ocx.SetAllFormulas(source, bfile);
            return ret;
        }
        /// <summary>
        /// Takes two sheet arguments: areasheet for the data corners and chartsheet for the sheet
        /// holding the chart. For example, data on sheet 0 feeding chart 1 on sheet 2 passes
        /// areasheet = 0, chartIndex = 1 and chartsheet = 2.
        /// </summary>
        public virtual bool SetChartDataArea2(int col1, int row1, int col2, int row2, int areasheet, int chartIndex, int chartsheet)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetChartDataArea2", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool ret = ocx.SetChartDataArea2(col1, row1, col2, row2, areasheet, chartIndex, chartsheet);
            return ret;
        }
    }
}
