/*
 * Exposes spreadsheet, chart, image and OLE-item operations on the AxCell Windows Forms host, each
 * by forwarding one call to the hosted ActiveX control held in the ocx field. Each method here
 * first checks that ocx is not null, then passes its arguments to the same-named method on ocx and
 * returns that method's result unchanged. The wrapper keeps no state of its own: getters query the
 * control on every call, and setters cache nothing. Pairs such as
 * GetFirstFloatImage/GetNextFloatImage and StartFormulaEdit/EndFormulaEdit carry no cursor or
 * token between calls, so any ordering between them is kept inside the control and is not enforced
 * here.
 */
namespace AxCELL50LibU
{
    public partial class AxCell : global::System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Returns the control's bool as is. The four corner coordinates and areasheet are passed
        /// by reference, so their current values go in and whatever the control writes to them
        /// comes back in the caller's variables. chartIndex and chartsheet are input only.
        /// </summary>
        public virtual bool GetChartDataArea2(ref int col1, ref int row1, ref int col2, ref int row2, ref int areasheet, int chartIndex, int chartsheet)
        {
            // The guard at the top of each method turns a call made while ocx is null into
            // InvalidActiveXStateException instead of a NullReferenceException on the forwarding
            // line. Because it runs before any argument reaches the control, a failed call has no
            // effect on the control.
            if ((this.ocx == null))
            {
                // The method name is a string literal rather than nameof, so renaming this method
                // leaves the old name in the exception unless the literal is edited too.
                // MethodInvoke marks the failed access as a method call, as opposed to a property
                // get or set.
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetChartDataArea2", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The ref arguments are the caller's own variables passed straight through, so the
            // control's writes land in them directly without an intermediate copy in this method.
            bool returnValue = this.ocx.GetChartDataArea2(ref col1, ref row1, ref col2, ref row2, ref areasheet, chartIndex, chartsheet);
            return returnValue;
        }
        
        /// <summary>
        /// startcol, count and sheetIndex are forwarded exactly as given. Nothing here checks
        /// ranges, so a zero or negative count, or an out-of-range sheet, reaches the control
        /// unchanged and the control's handling decides the outcome.
        /// </summary>
        public virtual void InsertCleanCol(int startcol, int count, int sheetIndex)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("InsertCleanCol", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsertCleanCol(startcol, count, sheetIndex);
        }
        
        /// <summary>
        /// The parameter is a short, so a caller holding an int must narrow it explicitly. A value
        /// above 32767 would be truncated by that cast before this method ever sees it.
        /// </summary>
        public virtual void SetInitPreviewScale(short scale)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetInitPreviewScale", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetInitPreviewScale(scale);
        }
        
        /// <summary>
        /// The flag is forwarded as a bool with no state recorded here. Reading the setting back,
        /// where the control allows it, has to go through the control.
        /// </summary>
        public virtual void AutoLenUseMergedCells(bool bUse)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("AutoLenUseMergedCells", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AutoLenUseMergedCells(bUse);
        }
        
        /// <summary>
        /// Forwards the bool directly. The wrapper has no getter counterpart for this setting and
        /// does not remember the last value passed.
        /// </summary>
        public virtual void SetOnlyDateType(bool bOnlyDate)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetOnlyDateType", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetOnlyDateType(bOnlyDate);
        }
        
        /// <summary>
        /// The password character is a string, not a char, and it is forwarded with no length or
        /// null check. A multi-character or empty string reaches the control as given, and how it
        /// is treated is up to the control.
        /// </summary>
        public virtual void SetCellPasswordChar(int col, int row, int sheet, string ch)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellPasswordChar", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellPasswordChar(col, row, sheet, ch);
        }
        
        /// <summary>
        /// Returns the control's string as is; the value may differ from what SetCellPasswordChar
        /// was given if the control normalises it, since no copy of the set value is kept here.
        /// </summary>
        public virtual string GetCellPasswordChar(int col, int row, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellPasswordChar", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetCellPasswordChar(col, row, sheet);
            return returnValue;
        }
        
        /// <summary>
        /// print is a plain int rather than a bool, so any integer the caller passes is forwarded;
        /// the wrapper does not restrict it to 0 or 1.
        /// </summary>
        public virtual void SetChartPrint(int print, int chartIndex, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetChartPrint", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetChartPrint(print, chartIndex, sheet);
        }
        
        /// <summary>
        /// Forwards the cell address (col, row, sheet) and the flag in the control's argument
        /// order, which matches the other per-cell methods in this class.
        /// </summary>
        public virtual void SetCellEnableSubSup(int col, int row, int sheet, bool bSet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellEnableSubSup", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellEnableSubSup(col, row, sheet, bSet);
        }
        
        /// <summary>
        /// lmax is a short, which caps the limit a caller can express through this wrapper at
        /// 32767. Negative values are not rejected here.
        /// </summary>
        public virtual void SetCellLimitText(int col, int row, int sheet, short lmax)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellLimitText", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellLimitText(col, row, sheet, lmax);
        }
        
        /// <summary>
        /// name and xmlsrc are forwarded as raw strings; no XML is parsed or validated in this
        /// method. The int result and flag are passed through without interpretation.
        /// </summary>
        public virtual int RSDefXmlSet(string name, string xmlsrc, int flag)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("RSDefXmlSet", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.RSDefXmlSet(name, xmlsrc, flag);
            return returnValue;
        }
        
        /// <summary>
        /// Workbook-wide switch with no sheet or cell argument. It is independent of
        /// SetXLineDisabled, which takes a cell address; the wrapper does not reconcile the two.
        /// </summary>
        public virtual void SetWorkbookXLineEnable(bool bEnable)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetWorkbookXLineEnable", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetWorkbookXLineEnable(bEnable);
        }
        
        /// <summary>
        /// Queries the control on each call rather than echoing the last SetWorkbookXLineEnable
        /// argument, so the result reflects the control's own state.
        /// </summary>
        public virtual bool IsWorkbookXLineEnable()
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("IsWorkbookXLineEnable", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.IsWorkbookXLineEnable();
            return returnValue;
        }
        
        /// <summary>
        /// Row counterpart of InsertCleanCol with the same argument shape; as there, count and
        /// indices are forwarded without range checks.
        /// </summary>
        public virtual void InsertCleanRow(int startrow, int count, int sheetIndex)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("InsertCleanRow", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsertCleanRow(startrow, count, sheetIndex);
        }
        
        /// <summary>
        /// showexprindex is a plain int. The wrapper does not check it against any index previously
        /// passed to SetShowExpr, so an index that has no expression reaches the control as given.
        /// </summary>
        public virtual void SetCellShowExpr(int col, int row, int sheet, int showexprindex)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellShowExpr", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellShowExpr(col, row, sheet, showexprindex);
        }
        
        /// <summary>
        /// Stores an expression string under an int index by forwarding both. Nothing here prevents
        /// overwriting an index that is already in use or rejects a null exprstr.
        /// </summary>
        public virtual void SetShowExpr(int index, string exprstr)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetShowExpr", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetShowExpr(index, exprstr);
        }
        
        /// <summary>
        /// Returns whatever string the control holds for index. GetShowExpr and SetShowExpr share
        /// only the index value the caller supplies; no mapping exists in this class.
        /// </summary>
        public virtual string GetShowExpr(int index)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetShowExpr", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetShowExpr(index);
            return returnValue;
        }
        
        /// <summary>
        /// Returns the int the control reports for this cell; the wrapper does not resolve it to
        /// the expression text, which would take a separate GetShowExpr call with this value.
        /// </summary>
        public virtual int GetCellShowExpr(int col, int row, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellShowExpr", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetCellShowExpr(col, row, sheet);
            return returnValue;
        }
        
        /// <summary>
        /// Per-sheet flag, unlike SetCellShowExpr which is per cell. The wrapper forwards each
        /// independently and does not combine them.
        /// </summary>
        public virtual void SetShowExprEnabled(int sheet, bool bEnable)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetShowExprEnabled", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetShowExprEnabled(sheet, bEnable);
        }
        
        /// <summary>
        /// Reads the per-sheet flag from the control on every call.
        /// </summary>
        public virtual bool IsShowExprEnabled(int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("IsShowExprEnabled", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.IsShowExprEnabled(sheet);
            return returnValue;
        }
        
        /// <summary>
        /// The spacing is taken as a double and forwarded unchanged; the int result from the
        /// control is returned without inspection, so a failure value, if the control returns one,
        /// does not raise an exception here.
        /// </summary>
        public virtual int SetCellTextLineSpace(int col, int row, int sheet, double linespace)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellTextLineSpace", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.SetCellTextLineSpace(col, row, sheet, linespace);
            return returnValue;
        }
        
        /// <summary>
        /// Returns int while the setter takes double, so a fractional setting such as 1.5 cannot
        /// come back through this return type; the control decides how the stored value is turned
        /// into this int.
        /// </summary>
        public virtual int GetCellTextLineSpace(int col, int row, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellTextLineSpace", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetCellTextLineSpace(col, row, sheet);
            return returnValue;
        }
        
        /// <summary>
        /// autozoom is an int, not a bool, and the control's int result is returned as is.
        /// IsCellFontAutoZoom reads the setting back as a bool.
        /// </summary>
        public virtual int SetCellFontAutoZoom(int col, int row, int sheet, int autozoom)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellFontAutoZoom", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.SetCellFontAutoZoom(col, row, sheet, autozoom);
            return returnValue;
        }
        
        /// <summary>
        /// Returns bool for a setting that SetCellFontAutoZoom writes as an int, so any distinction
        /// between non-zero values passed to the setter cannot be seen through this getter.
        /// </summary>
        public virtual bool IsCellFontAutoZoom(int col, int row, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("IsCellFontAutoZoom", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.IsCellFontAutoZoom(col, row, sheet);
            return returnValue;
        }
        
        /// <summary>
        /// Forwards the cell address, an image name and an image index. The name passed here is the
        /// same kind of identifier that MoveFloatImage, GetFloatImagePos and DeleteFloatImage take
        /// along with the sheet.
        /// </summary>
        public virtual int SetCellFloatImage(int col, int row, int sheet, string name, int imageindex)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellFloatImage", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.SetCellFloatImage(col, row, sheet, name, imageindex);
            return returnValue;
        }
        
        /// <summary>
        /// Identifies the image by sheet plus name; position and size go in as four plain ints with
        /// no checks for negative width or height.
        /// </summary>
        public virtual int MoveFloatImage(int sheet, string name, int xPos, int yPos, int width, int height)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("MoveFloatImage", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.MoveFloatImage(sheet, name, xPos, yPos, width, height);
            return returnValue;
        }
        
        /// <summary>
        /// xPos, yPos, width and height are passed by reference so the control can write the
        /// image's geometry into the caller's variables. The int result is returned unchanged;
        /// callers should check it before trusting the ref values.
        /// </summary>
        public virtual int GetFloatImagePos(int sheet, string name, ref int xPos, ref int yPos, ref int width, ref int height)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFloatImagePos", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetFloatImagePos(sheet, name, ref xPos, ref yPos, ref width, ref height);
            return returnValue;
        }
        
        /// <summary>
        /// Returns nothing, so a caller cannot learn from this call whether an image with that name
        /// existed on the sheet.
        /// </summary>
        public virtual void DeleteFloatImage(int sheet, string name)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteFloatImage", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteFloatImage(sheet, name);
        }
        
        /// <summary>
        /// Takes only the sheet and returns a name string. GetNextFloatImage takes no position
        /// argument, so the progress of a walk over the images lives in the control, and starting a
        /// new walk with this call on the same control affects any walk already in progress.
        /// </summary>
        public virtual string GetFirstFloatImage(int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFirstFloatImage", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetFirstFloatImage(sheet);
            return returnValue;
        }
        
        /// <summary>
        /// Carries no cursor of its own; it depends on an earlier GetFirstFloatImage on the same
        /// control. What it returns after the last image is whatever string the control supplies.
        /// </summary>
        public virtual string GetNextFloatImage(int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNextFloatImage", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetNextFloatImage(sheet);
            return returnValue;
        }
        
        /// <summary>
        /// Both names and the flag are forwarded as given; the wrapper does not check that srcname
        /// and dstname differ or exist.
        /// </summary>
        public virtual int SetFloatImageOrder(int sheet, string srcname, string dstname, int flag)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetFloatImageOrder", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.SetFloatImageOrder(sheet, srcname, dstname, flag);
            return returnValue;
        }
        
        /// <summary>
        /// Renames by forwarding old and new names. Any cached name a caller keeps for later
        /// MoveFloatImage or DeleteFloatImage calls is not updated here.
        /// </summary>
        public virtual int ChangeFloatImageName(int sheet, string srcname, string dstname)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("ChangeFloatImageName", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.ChangeFloatImageName(sheet, srcname, dstname);
            return returnValue;
        }
        
        /// <summary>
        /// Unlike MoveFloatImage, the position is given as a column and row rather than x and y,
        /// while width and height are still plain ints.
        /// </summary>
        public virtual int MoveFloatImageToCell(int sheet, string name, int col, int row, int width, int height)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("MoveFloatImageToCell", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.MoveFloatImageToCell(sheet, name, col, row, width, height);
            return returnValue;
        }
        
        /// <summary>
        /// attribute selects which setting to change and bSet its new state; both are forwarded
        /// without validation.
        /// </summary>
        public virtual void SetFloatImageAttribute(int sheet, string name, int attribute, bool bSet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetFloatImageAttribute", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetFloatImageAttribute(sheet, name, attribute, bSet);
        }
        
        /// <summary>
        /// Returns int while the setter takes a bool, so the caller must interpret the int the
        /// control returns for that attribute.
        /// </summary>
        public virtual int GetFloatImageAttribute(int sheet, string name, int attribute)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFloatImageAttribute", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetFloatImageAttribute(sheet, name, attribute);
            return returnValue;
        }
        
        /// <summary>
        /// Takes a rectangle and a type but no sheet argument, unlike most cell methods here; which
        /// sheet is used is decided by the control.
        /// </summary>
        public virtual int AutoFill(int col1, int row1, int col2, int row2, int type)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("AutoFill", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.AutoFill(col1, row1, col2, row2, type);
            return returnValue;
        }
        
        /// <summary>
        /// Workbook-wide flag, forwarded with no sheet argument.
        /// </summary>
        public virtual void SetWorkbookCalcAsDisplayed(bool bSet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetWorkbookCalcAsDisplayed", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetWorkbookCalcAsDisplayed(bSet);
        }
        
        /// <summary>
        /// Reads the workbook-wide flag from the control on every call.
        /// </summary>
        public virtual bool IsWorkbookCalcAsDisplayed()
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("IsWorkbookCalcAsDisplayed", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.IsWorkbookCalcAsDisplayed();
            return returnValue;
        }
        
        /// <summary>
        /// Forwards the bool directly; there is no getter for this setting in this class.
        /// </summary>
        public virtual void SetNoteExtended(bool bExtended)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetNoteExtended", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetNoteExtended(bExtended);
        }
        
        /// <summary>
        /// No sheet argument, so the range is selected on whatever sheet the control treats as
        /// current.
        /// </summary>
        public virtual void SelectRange2(int col1, int row1, int col2, int row2)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectRange2", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SelectRange2(col1, row1, col2, row2);
        }
        
        /// <summary>
        /// data is passed by reference as object, so the control can replace the caller's variable
        /// with an object of its choosing. Callers read data after the call and must cast it
        /// themselves; the bool result is the control's and is returned unchanged.
        /// </summary>
        public virtual bool GetRangeData(int sheet, int col1, int row1, int col2, int row2, ref object data, int flag)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetRangeData", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.GetRangeData(sheet, col1, row1, col2, row2, ref data, flag);
            return returnValue;
        }
        
        /// <summary>
        /// Forwards the bool; the wrapper keeps no copy and provides no getter here.
        /// </summary>
        public virtual void EnableFormulaNearRangeAjust(bool bEnable)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("EnableFormulaNearRangeAjust", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EnableFormulaNearRangeAjust(bEnable);
        }
        
        /// <summary>
        /// Unlike its neighbours, this method passes the control's result through an explicit cast
        /// to double before returning it.
        /// </summary>
        public virtual double GetCellDouble2(int col, int row, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellDouble2", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = ((double)(this.ocx.GetCellDouble2(col, row, sheet)));
            return returnValue;
        }
        
        /// <summary>
        /// The image file path is forwarded as a string; no file check happens in the wrapper, so a
        /// missing file surfaces only through the control's bool result or its own error.
        /// </summary>
        public virtual bool UpdateImage(int imageindex, string imageFile)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("UpdateImage", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.UpdateImage(imageindex, imageFile);
            return returnValue;
        }
        
        /// <summary>
        /// Returns the control's string for the cell as is; the same shape applies to
        /// GetCheckCellString and GetRadioCellString.
        /// </summary>
        public virtual string GetBtnCellString(int col, int row, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetBtnCellString", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetBtnCellString(col, row, sheet);
            return returnValue;
        }
        
        /// <summary>
        /// Same forwarding as GetBtnCellString with a different control method, so the string's
        /// form is whatever the control uses for that cell type.
        /// </summary>
        public virtual string GetCheckCellString(int col, int row, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCheckCellString", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetCheckCellString(col, row, sheet);
            return returnValue;
        }
        
        /// <summary>
        /// Same forwarding as GetBtnCellString and GetCheckCellString with a different control
        /// method.
        /// </summary>
        public virtual string GetRadioCellString(int col, int row, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetRadioCellString", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetRadioCellString(col, row, sheet);
            return returnValue;
        }
        
        /// <summary>
        /// The date and time are passed as a string, not a DateTime, and are neither formatted nor
        /// parsed here, so the caller chooses the text format and the control's bool result reports
        /// whether it was accepted.
        /// </summary>
        public virtual bool SetCellDateTime(int col, int row, int sheet, string dateTime)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellDateTime", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetCellDateTime(col, row, sheet, dateTime);
            return returnValue;
        }
        
        /// <summary>
        /// para is an int rather than a bool and is forwarded as given; GetSheetHideZero reads it
        /// back as an int.
        /// </summary>
        public virtual void SetSheetHideZero(int para, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSheetHideZero", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetSheetHideZero(para, sheet);
        }
        
        /// <summary>
        /// Returns the control's int for the sheet unchanged.
        /// </summary>
        public virtual int GetSheetHideZero(int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSheetHideZero", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetSheetHideZero(sheet);
            return returnValue;
        }
        
        /// <summary>
        /// The whole argument is forwarded as one string with no parsing or size check in the
        /// wrapper.
        /// </summary>
        public virtual bool ReadFromExcelXML(string excelXML)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("ReadFromExcelXML", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.ReadFromExcelXML(excelXML);
            return returnValue;
        }
        
        /// <summary>
        /// The colour is a plain int, not System.Drawing.Color, so the caller is responsible for
        /// packing it in the form the control expects.
        /// </summary>
        public virtual void SetSheetGridLineColor(int sheet, int rgb)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSheetGridLineColor", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetSheetGridLineColor(sheet, rgb);
        }
        
        /// <summary>
        /// Returns the colour as the control's int; no conversion to System.Drawing.Color is done
        /// here.
        /// </summary>
        public virtual int GetSheetGridLineColor(int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSheetGridLineColor", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetSheetGridLineColor(sheet);
            return returnValue;
        }
        
        /// <summary>
        /// Forwards a parameter value and sheet with no interpretation of para in this method.
        /// </summary>
        public virtual void PrintPara1(int para, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPara1", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPara1(para, sheet);
        }
        
        /// <summary>
        /// Forwards the language id as a plain int; the wrapper does not check it against any list
        /// of languages.
        /// </summary>
        public virtual void LocalizeControl(int langID)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("LocalizeControl", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LocalizeControl(langID);
        }
        
        /// <summary>
        /// Seven arguments forwarded in order, including the xml string and two image indices; the
        /// wrapper does not parse xml or range-check the indices.
        /// </summary>
        public virtual void SetDroptreeCell(int col, int row, int sheet, string xml, int nLeafIamgeIndex, int nBranchImageIndex, int option)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetDroptreeCell", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetDroptreeCell(col, row, sheet, xml, nLeafIamgeIndex, nBranchImageIndex, option);
        }
        
        /// <summary>
        /// Exports via the control and returns its int result unchanged; the file name is not
        /// checked here.
        /// </summary>
        public virtual int ExportExcelFileEx(string fileName, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("ExportExcelFileEx", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.ExportExcelFileEx(fileName, sheet);
            return returnValue;
        }
        
        /// <summary>
        /// Per-cell read, separate from the workbook-wide IsWorkbookXLineEnable; the wrapper does
        /// not combine the two results.
        /// </summary>
        public virtual bool GetXLineDisabled(int col, int row, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetXLineDisabled", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.GetXLineDisabled(col, row, sheet);
            return returnValue;
        }
        
        /// <summary>
        /// Per-cell counterpart of GetXLineDisabled; the flag is forwarded as given.
        /// </summary>
        public virtual void SetXLineDisabled(int col, int row, int sheet, bool bDisable)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetXLineDisabled", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetXLineDisabled(col, row, sheet, bDisable);
        }
        
        /// <summary>
        /// Only the file name is passed; all file access, if any, happens in the control.
        /// </summary>
        public virtual bool IsFileProtected(string fileName)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("IsFileProtected", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.IsFileProtected(fileName);
            return returnValue;
        }
        
        /// <summary>
        /// Returns the control's bool for the cell, with the same cell address order as
        /// SetCellShowHide.
        /// </summary>
        public virtual bool GetCellShowHide(int col, int row, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellShowHide", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.GetCellShowHide(col, row, sheet);
            return returnValue;
        }
        
        /// <summary>
        /// Forwards bHide for one cell; nothing is cached, so GetCellShowHide still asks the
        /// control.
        /// </summary>
        public virtual void SetCellShowHide(int col, int row, int sheet, bool bHide)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellShowHide", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellShowHide(col, row, sheet, bHide);
        }
        
        /// <summary>
        /// The wrapper records no edit-in-progress state, so nothing here enforces that
        /// EndFormulaEdit is called afterwards or for the same cell.
        /// </summary>
        public virtual void StartFormulaEdit(int col, int row)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("StartFormulaEdit", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.StartFormulaEdit(col, row);
        }
        
        /// <summary>
        /// accept is forwarded as given; calling this without a prior StartFormulaEdit is not
        /// rejected by the wrapper.
        /// </summary>
        public virtual void EndFormulaEdit(int col, int row, bool accept)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("EndFormulaEdit", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EndFormulaEdit(col, row, accept);
        }
        
        /// <summary>
        /// descriptor is the string that every later OLE method in this class takes as its key, so
        /// the caller needs to keep it. clsid and filepath are forwarded without format checks, and
        /// the int result is returned as is.
        /// </summary>
        public virtual int CreateOleItem(int x, int y, int sheet, string clsid, string filepath, string descriptor)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("CreateOleItem", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.CreateOleItem(x, y, sheet, clsid, filepath, descriptor);
            return returnValue;
        }
        
        /// <summary>
        /// Returns nothing, so a descriptor that matches no item gives no signal through this call.
        /// </summary>
        public virtual void DeleteOleItem(string descriptor)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteOleItem", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteOleItem(descriptor);
        }
        
        /// <summary>
        /// The control's result comes back as object with no cast, so the caller must cast it to
        /// the type it expects.
        /// </summary>
        public virtual object ActivateOleItem(string descriptor, int flag)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("ActivateOleItem", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object returnValue = this.ocx.ActivateOleItem(descriptor, flag);
            return returnValue;
        }
        
        /// <summary>
        /// Takes no sheet argument and returns a descriptor string; the walk's position is held by
        /// the control, since GetNextOleItem takes no argument.
        /// </summary>
        public virtual string GetFirstOleItem()
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFirstOleItem", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetFirstOleItem();
            return returnValue;
        }
        
        /// <summary>
        /// Depends on an earlier GetFirstOleItem on the same control; the wrapper keeps no position
        /// of its own.
        /// </summary>
        public virtual string GetNextOleItem()
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNextOleItem", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetNextOleItem();
            return returnValue;
        }
        
        /// <summary>
        /// Forwards descriptor and flag; the int result is returned without interpretation.
        /// </summary>
        public virtual int GetOleItemState(string descriptor, int flag)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetOleItemState", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetOleItemState(descriptor, flag);
            return returnValue;
        }
        
        /// <summary>
        /// Position and size go in as four ints plus a flag; the bool result is the control's and
        /// is not turned into an exception.
        /// </summary>
        public virtual bool MoveOleItem(string descriptor, int x, int y, int cx, int cy, int flag)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("MoveOleItem", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.MoveOleItem(descriptor, x, y, cx, cy, flag);
            return returnValue;
        }
        
        /// <summary>
        /// Returns nothing, so whether the item was active beforehand cannot be seen from this
        /// call.
        /// </summary>
        public virtual void DeactivateOleItem(string descriptor)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("DeactivateOleItem", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeactivateOleItem(descriptor);
        }
        
        /// <summary>
        /// lAdd and lRemove are forwarded as two separate ints; the wrapper does not merge them or
        /// check for bits that appear in both.
        /// </summary>
        public virtual bool SetOleItemStyle(string descriptor, int lAdd, int lRemove)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetOleItemStyle", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetOleItemStyle(descriptor, lAdd, lRemove);
            return returnValue;
        }
        
        /// <summary>
        /// Both descriptors are forwarded as given; any copy of the old descriptor that a caller
        /// keeps is not updated here.
        /// </summary>
        public virtual bool ChangeOleItemDescriptor(string descriptor, string newDescriptor)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("ChangeOleItemDescriptor", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.ChangeOleItemDescriptor(descriptor, newDescriptor);
            return returnValue;
        }
        
        /// <summary>
        /// Forwards the file name and both sheet indices; the bool result is the control's and no
        /// file check happens in the wrapper.
        /// </summary>
        public virtual bool CopySheetFromFile(string fileName, int sheetFrom, int sheetTo)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("CopySheetFromFile", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.CopySheetFromFile(fileName, sheetFrom, sheetTo);
            return returnValue;
        }
        
        /// <summary>
        /// Both arguments are plain ints forwarded without validation.
        /// </summary>
        public virtual void SetGridCursor(int section, int typeCursor)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetGridCursor", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetGridCursor(section, typeCursor);
        }
        
        /// <summary>
        /// Returns the tip string stored in the control for the cell.
        /// </summary>
        public virtual string GetCellTip(int col, int row, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellTip", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetCellTip(col, row, sheet);
            return returnValue;
        }
        
        /// <summary>
        /// strTip is forwarded as given, including null or empty values.
        /// </summary>
        public virtual void SetCellTip(int col, int row, int sheet, string strTip)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellTip", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellTip(col, row, sheet, strTip);
        }
        
        /// <summary>
        /// Takes only column and row, with no sheet argument, so the sheet used is decided by the
        /// control.
        /// </summary>
        public virtual void StartEdit(int col, int row)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("StartEdit", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.StartEdit(col, row);
        }
        
        /// <summary>
        /// Counterpart of CopySheetFromFile with the same argument shape and bool result.
        /// </summary>
        public virtual bool CopySheetToFile(string fileName, int sheetFrom, int sheetTo)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("CopySheetToFile", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.CopySheetToFile(fileName, sheetFrom, sheetTo);
            return returnValue;
        }
        
        /// <summary>
        /// Passes the index and target path through; the control's bool result is returned
        /// unchanged.
        /// </summary>
        public virtual bool SaveImageFile(int imageindex, string imageFile)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("SaveImageFile", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SaveImageFile(imageindex, imageFile);
            return returnValue;
        }
        
        /// <summary>
        /// show is an int and is forwarded without being limited to 0 or 1.
        /// </summary>
        public virtual void ShowFixedLines(int show, int sheet)
        {
            if ((this.ocx == null))
            {
                throw new global::System.Windows.Forms.AxHost.InvalidActiveXStateException("ShowFixedLines", global::System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowFixedLines(show, sheet);
        }
    }
}
