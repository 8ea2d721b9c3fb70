/*
 * Exposes a COM spreadsheet control to Windows Forms code through an AxHost subclass. Each public
 * method checks that the COM object held in ocx has been obtained, then forwards its column, row,
 * sheet and value arguments in order to the same-named method on that object and returns the
 * result unchanged. AttachInterfaces fills ocx from GetOcx. CreateSink then uses ocx to connect an
 * AxCellEventMulticaster to the control's _DCell2000Events connection point and keeps the cookie
 * that DetachSink later disconnects. The Raise methods pass a sender and an argument object to the
 * matching .NET event when it has subscribers, and the argument classes are plain holders whose
 * public fields are filled by their constructors.
 */
#pragma warning disable 1591

namespace AxCELL50LibU {
    using System;
    using System.Windows.Forms;
    
    
    public partial class AxCell : System.Windows.Forms.AxHost {
        
        #region  --- Public Methods ---
        
        /// <summary>
        /// Forwards a per-cell setting, addressed by column, row and sheet, together with an
        /// integer para, to the COM object. The wrapper does not inspect or range-check any of the
        /// four integers, so the control alone decides what happens with out-of-range indices. The
        /// method is virtual, so a derived control can intercept the call before it reaches COM.
        /// </summary>
        public virtual void SetCellValidChars(int col, int row, int sheet, int para) {
            // Every method in this region repeats this guard. ocx stays null until
            // AttachInterfaces has cast the result of GetOcx, for example when a method is called
            // before the control's COM object has been created.
            if ((this.ocx == null)) {
                // The exception carries the method name and MethodInvoke as the invoke kind. A
                // call such as SetCellValidChars(1, 1, 0, 5) on a control whose COM object does
                // not exist fails here naming SetCellValidChars, rather than with a
                // NullReferenceException from the next line.
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellValidChars", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The call goes straight to the COM object. Nothing here catches what it throws, so
            // any exception it raises propagates to the caller unchanged.
            this.ocx.SetCellValidChars(col, row, sheet, para);
        }
        
        /// <summary>
        /// Reads back the integer the control keeps for the cell at col, row and sheet. It takes
        /// the same three addressing arguments as the setter but no para.
        /// </summary>
        public virtual int GetCellValidChars(int col, int row, int sheet) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellValidChars", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The value is returned exactly as the control produced it. Nothing is cached or
            // translated on the .NET side, so two successive calls query the COM object twice.
            int retval = this.ocx.GetCellValidChars(col, row, sheet);
            return retval;
        }
        
        /// <summary>
        /// Has the same shape as SetCellValidChars: three addressing integers followed by the value
        /// in para, all passed through in the order they were received.
        /// </summary>
        public virtual void SetCellCase(int col, int row, int sheet, int para) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellCase", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellCase(col, row, sheet, para);
        }
        
        /// <summary>
        /// This is a sheet-level call, and the sheet index comes last, after the count. SetCols(20,
        /// 0) passes 20 as cols and 0 as sheetIndex. Swapping the two arguments still compiles
        /// because both are int, so argument order must be checked by eye.
        /// </summary>
        public virtual void SetCols(int cols, int sheetIndex) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCols", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCols(cols, sheetIndex);
        }
        
        /// <summary>
        /// Asks the COM object about sheetIndex on every call and returns its integer without
        /// storing it.
        /// </summary>
        public virtual int GetCols(int sheetIndex) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCols", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retval = this.ocx.GetCols(sheetIndex);
            return retval;
        }
        
        /// <summary>
        /// Row counterpart of SetCols, with the same order: the count comes first and sheetIndex
        /// second, and neither is checked before forwarding.
        /// </summary>
        public virtual void SetRows(int rows, int sheetIndex) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetRows", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetRows(rows, sheetIndex);
        }
        
        /// <summary>
        /// Returns the control's integer for sheetIndex unchanged. A caller that holds this value
        /// across other calls is holding a copy, not a live link.
        /// </summary>
        public virtual int GetRows(int sheetIndex) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetRows", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retval = this.ocx.GetRows(sheetIndex);
            return retval;
        }
        
        /// <summary>
        /// Passes startcol, count and sheetIndex in that order. InsertCol(3, 2, 0) hands 3, 2 and 0
        /// to the control, and nothing here checks that count is positive or that the start lies
        /// within the sheet.
        /// </summary>
        public virtual void InsertCol(int startcol, int count, int sheetIndex) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsertCol", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsertCol(startcol, count, sheetIndex);
        }
        
        /// <summary>
        /// Row counterpart of InsertCol. It uses the same argument order and does no validation in
        /// the wrapper either.
        /// </summary>
        public virtual void InsertRow(int startrow, int count, int sheetIndex) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsertRow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsertRow(startrow, count, sheetIndex);
        }
        
        /// <summary>
        /// Uses the same argument order as InsertCol: start, count, then sheet. Zero or negative
        /// counts reach the control as given.
        /// </summary>
        public virtual void DeleteCol(int startcol, int count, int sheetIndex) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteCol", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteCol(startcol, count, sheetIndex);
        }
        
        /// <summary>
        /// Row counterpart of DeleteCol, with start, count and sheet passed positionally to the COM
        /// method.
        /// </summary>
        public virtual void DeleteRow(int startrow, int count, int sheetIndex) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteRow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteRow(startrow, count, sheetIndex);
        }
        
        /// <summary>
        /// Operates on whole sheets, so it takes no sheet index. start and counts are forwarded as
        /// given.
        /// </summary>
        public virtual void InsertSheet(int start, int counts) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsertSheet", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsertSheet(start, counts);
        }
        
        /// <summary>
        /// The second parameter is named count here and counts in InsertSheet. The names have no
        /// effect on the COM call, because both are passed positionally.
        /// </summary>
        public virtual void DeleteSheet(int start, int count) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteSheet", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteSheet(start, count);
        }
        
        /// <summary>
        /// Writes strValue into the addressed cell. The string is passed on without any null,
        /// length or content check in this wrapper.
        /// </summary>
        public virtual void SetCellString(int col, int row, int sheet, string strValue) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellString(col, row, sheet, strValue);
        }
        
        /// <summary>
        /// Numeric counterpart of SetCellString. The double reaches the control unchanged,
        /// including values such as NaN or infinity, because nothing here filters them.
        /// </summary>
        public virtual void SetCellDouble(int col, int row, int sheet, double dblValue) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellDouble", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellDouble(col, row, sheet, dblValue);
        }
        
        /// <summary>
        /// Returns the string the control reports for the cell, with no conversion or trimming on
        /// the .NET side.
        /// </summary>
        public virtual string GetCellString(int col, int row, int sheet) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The local only holds the COM result for the return. No other code sees it, and it is
            // not retained between calls.
            string retval = this.ocx.GetCellString(col, row, sheet);
            return retval;
        }
        
        /// <summary>
        /// Reads the cell through the control's double getter. Which cells yield meaningful numbers
        /// is decided by the control, not by this method.
        /// </summary>
        public virtual double GetCellDouble(int col, int row, int sheet) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellDouble", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The explicit cast turns whatever numeric type the COM method returns into double
            // before it is handed back.
            double retval = ((double)(this.ocx.GetCellDouble(col, row, sheet)));
            return retval;
        }
        
        /// <summary>
        /// Returns the integer the control reports for the cell. The meaning of each value comes
        /// from the control, and this wrapper does not map it to an enum.
        /// </summary>
        public virtual int GetCellDataType(int col, int row, int sheet) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellDataType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retval = this.ocx.GetCellDataType(col, row, sheet);
            return retval;
        }
        
        /// <summary>
        /// A cell setter forwarded in col, row, sheet, para order, like the other cell setters.
        /// para is any int, and no range is enforced here.
        /// </summary>
        public virtual void SetCellAlign(int col, int row, int sheet, int para) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellAlign", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellAlign(col, row, sheet, para);
        }
        
        /// <summary>
        /// Getter paired with SetCellAlign. It takes the same three addressing arguments without
        /// para and returns the control's integer unchanged.
        /// </summary>
        public virtual int GetCellAlign(int col, int row, int sheet) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellAlign", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retval = this.ocx.GetCellAlign(col, row, sheet);
            return retval;
        }
        
        /// <summary>
        /// Stores an integer setting for the addressed cell by forwarding all four arguments
        /// untouched.
        /// </summary>
        public virtual void SetCellTextStyle(int col, int row, int sheet, int para) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellTextStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellTextStyle(col, row, sheet, para);
        }
        
        /// <summary>
        /// Returns the integer the control holds for this cell's setting. There is no local copy,
        /// so each call goes through COM.
        /// </summary>
        public virtual int GetCellTextStyle(int col, int row, int sheet) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellTextStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retval = this.ocx.GetCellTextStyle(col, row, sheet);
            return retval;
        }
        
        /// <summary>
        /// Cell setter with the usual col, row, sheet, para order. Since every argument is int, a
        /// misordered call still compiles.
        /// </summary>
        public virtual void SetCellNumType(int col, int row, int sheet, int para) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellNumType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellNumType(col, row, sheet, para);
        }
        
        /// <summary>
        /// Getter paired with SetCellNumType. It forwards the three addressing integers and returns
        /// the control's answer.
        /// </summary>
        public virtual int GetCellNumType(int col, int row, int sheet) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellNumType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retval = this.ocx.GetCellNumType(col, row, sheet);
            return retval;
        }
        
        /// <summary>
        /// Forwards para for the addressed cell to the COM object, with no range check in the
        /// wrapper.
        /// </summary>
        public virtual void SetCellDigital(int col, int row, int sheet, int para) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellDigital", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellDigital(col, row, sheet, para);
        }
        
        /// <summary>
        /// Reads back the value set through SetCellDigital for the same col, row and sheet, as
        /// reported by the control.
        /// </summary>
        public virtual int GetCellDigital(int col, int row, int sheet) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCellDigital", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retval = this.ocx.GetCellDigital(col, row, sheet);
            return retval;
        }
        
        /// <summary>
        /// Forwards para for the addressed cell. Like the other setters it returns nothing, so any
        /// failure surfaces only as an exception from the COM call.
        /// </summary>
        public virtual void SetCellHideZero(int col, int row, int sheet, int para) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCellHideZero", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellHideZero(col, row, sheet, para);
        }
        #endregion
        
        #region Event Sinks

        /// <summary>
        /// Attach the underlying event handler to the control
        /// </summary>
        protected override void CreateSink() {
            // AxHost calls this to wire up events. It reads ocx, so it relies on AttachInterfaces
            // having already set that field. If ocx is still null, the cookie constructor throws
            // and the catch below discards the exception.
            try {
                // The multicaster is constructed with this control as its argument. It must exist
                // before the cookie is created, because it is the sink object being connected.
                eventMulticaster = new AxCellEventMulticaster(this);
                // ConnectionPointCookie connects the sink to ocx's connection point for the
                // _DCell2000Events interface and throws if that fails. The empty catch then leaves
                // the control usable for method calls, but no events arrive through this sink.
                cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, eventMulticaster, typeof(global::CELL50LibU._DCell2000Events));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Detach the underlying event handler on the control
        /// </summary>
        protected override void DetachSink() {
            // Undoes CreateSink by disconnecting the cookie. If CreateSink never assigned it, the
            // resulting NullReferenceException is caught and dropped like any other failure from
            // Disconnect, so teardown continues.
            try {
                cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// Instantiate the underlying Activex control
        /// </summary>
        protected override void AttachInterfaces() {
            // GetOcx returns the underlying COM object, and the cast fails if that object does not
            // implement _DCell2000. Either failure is swallowed and ocx is not assigned, so the
            // null guards in the public methods report the problem on first use.
            try {
                this.ocx = ((global::CELL50LibU._DCell2000)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Handler for CellsChanged event to raise AxCell.OnCellsChanged event.
        /// </summary>
        internal void RaiseOnCellsChanged(object sender, _DCell2000Events_CellsChangedEvent e) {
            // The null test skips the call when nothing is subscribed, because invoking a null
            // delegate throws NullReferenceException. Every Raise method below follows this
            // check-then-invoke pattern and passes sender and e through unchanged.
            if ((this.OnCellsChanged != null)) {
                this.OnCellsChanged(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for AllowEditSheetLabel event to raise AxCell.OnAllowEditSheetLabel event.
        /// </summary>
        internal void RaiseOnAllowEditSheetLabel(object sender, _DCell2000Events_AllowEditSheetLabelEvent e) {
            // Handlers run synchronously in subscription order before this method returns. Each
            // one receives the same argument instance, so a field one handler writes is seen by
            // the handlers after it.
            if ((this.OnAllowEditSheetLabel != null)) {
                this.OnAllowEditSheetLabel(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for ChangeCell event to raise AxCell.OnChangeCell event.
        /// </summary>
        internal void RaiseOnChangeCell(object sender, _DCell2000Events_ChangeCellEvent e) {
            // If a subscribed handler throws, the exception leaves this method and the handlers
            // later in the chain do not run.
            if ((this.OnChangeCell != null)) {
                this.OnChangeCell(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for CompageExpanded event to raise AxCell.OnCompageExpanded event.
        /// </summary>
        internal void RaiseOnCompageExpanded(object sender, _DCell2000Events_CompageExpandedEvent e) {
            // Forwards the argument object as received. The wrapper neither copies nor validates
            // its fields before handlers see them.
            if ((this.OnCompageExpanded != null)) {
                this.OnCompageExpanded(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for ChartItemActived event to raise AxCell.OnChartItemActived event.
        /// </summary>
        internal void RaiseOnChartItemActived(object sender, _DCell2000Events_ChartItemActivedEvent e) {
            if ((this.OnChartItemActived != null)) {
                this.OnChartItemActived(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for ChartSeriesActived event to raise AxCell.OnChartSeriesActived event.
        /// </summary>
        internal void RaiseOnChartSeriesActived(object sender, _DCell2000Events_ChartSeriesActivedEvent e) {
            if ((this.OnChartSeriesActived != null)) {
                this.OnChartSeriesActived(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for OnBeforePrintOnePage event to raise AxCell.OnOnBeforePrintOnePage event.
        /// </summary>
        internal void RaiseOnOnBeforePrintOnePage(object sender, _DCell2000Events_OnBeforePrintOnePageEvent e) {
            // Handlers read pageNo and totalPages from the same object that was passed in. Nothing
            // here adjusts or bounds them.
            if ((this.OnOnBeforePrintOnePage != null)) {
                this.OnOnBeforePrintOnePage(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for OnAfterPrintOnePage event to raise AxCell.OnOnAfterPrintOnePage event.
        /// </summary>
        internal void RaiseOnOnAfterPrintOnePage(object sender, System.EventArgs e) {
            // Unlike its neighbours, this method carries a plain System.EventArgs, so subscribers
            // receive no event-specific data from it.
            if ((this.OnOnAfterPrintOnePage != null)) {
                this.OnOnAfterPrintOnePage(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for CalcFuncEx event to raise AxCell.OnCalcFuncEx event.
        /// </summary>
        internal void RaiseOnCalcFuncEx(object sender, _DCell2000Events_CalcFuncExEvent e) {
            // The argument object has public, writable fields, and handlers receive that instance
            // itself, not a copy.
            if ((this.OnCalcFuncEx != null)) {
                this.OnCalcFuncEx(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for DroptreeItemSelected event to raise AxCell.OnDroptreeItemSelected event.
        /// </summary>
        internal void RaiseOnDroptreeItemSelected(object sender, _DCell2000Events_DroptreeItemSelectedEvent e) {
            if ((this.OnDroptreeItemSelected != null)) {
                this.OnDroptreeItemSelected(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for FormulaEdit event to raise AxCell.OnFormulaEdit event.
        /// </summary>
        internal void RaiseOnFormulaEdit(object sender, _DCell2000Events_FormulaEditEvent e) {
            // Runs every subscribed handler on the calling thread before returning. A slow handler
            // therefore delays the return to whoever called this method.
            if ((this.OnFormulaEdit != null)) {
                this.OnFormulaEdit(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for OnAddFloatImage event to raise AxCell.OnOnAddFloatImage event.
        /// </summary>
        internal void RaiseOnOnAddFloatImage(object sender, _DCell2000Events_OnAddFloatImageEvent e) {
            if ((this.OnOnAddFloatImage != null)) {
                this.OnOnAddFloatImage(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for OnDelFloatImage event to raise AxCell.OnOnDelFloatImage event.
        /// </summary>
        internal void RaiseOnOnDelFloatImage(object sender, _DCell2000Events_OnDelFloatImageEvent e) {
            if ((this.OnOnDelFloatImage != null)) {
                this.OnOnDelFloatImage(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for OnSelectFloatImage event to raise AxCell.OnOnSelectFloatImage event.
        /// </summary>
        internal void RaiseOnOnSelectFloatImage(object sender, _DCell2000Events_OnSelectFloatImageEvent e) {
            if ((this.OnOnSelectFloatImage != null)) {
                this.OnOnSelectFloatImage(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for InputCellFormula event to raise AxCell.OnInputCellFormula event.
        /// </summary>
        internal void RaiseOnInputCellFormula(object sender, _DCell2000Events_InputCellFormulaEvent e) {
            if ((this.OnInputCellFormula != null)) {
                this.OnInputCellFormula(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for ChartItemSelected event to raise AxCell.OnChartItemSelected event.
        /// </summary>
        internal void RaiseOnChartItemSelected(object sender, _DCell2000Events_ChartItemSelectedEvent e) {
            if ((this.OnChartItemSelected != null)) {
                this.OnChartItemSelected(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for OnCopy event to raise AxCell.OnOnCopy event.
        /// </summary>
        internal void RaiseOnOnCopy(object sender, _DCell2000Events_OnCopyEvent e) {
            // The OnCopyEvent instance is shared by all subscribed handlers. A change one handler
            // makes to approve is visible to the next handler in the chain.
            if ((this.OnOnCopy != null)) {
                this.OnOnCopy(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for OnCut event to raise AxCell.OnOnCut event.
        /// </summary>
        internal void RaiseOnOnCut(object sender, _DCell2000Events_OnCutEvent e) {
            // Same sharing rule as RaiseOnOnCopy: one OnCutEvent object travels through every
            // subscribed handler in turn.
            if ((this.OnOnCut != null)) {
                this.OnOnCut(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for OnPaste event to raise AxCell.OnOnPaste event.
        /// </summary>
        internal void RaiseOnOnPaste(object sender, _DCell2000Events_OnPasteEvent e) {
            // Passes the OnPasteEvent object, including its approve field, to each subscribed
            // handler in sequence.
            if ((this.OnOnPaste != null)) {
                this.OnOnPaste(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for KeyDown2 event to raise AxCell.OnKeyDown2 event.
        /// </summary>
        internal void RaiseOnKeyDown2(object sender, _DCell2000Events_KeyDown2Event e) {
            // Uses the int-based KeyDown2Event, unlike RaiseOnKeyDownEvent, which carries short
            // fields.
            if ((this.OnKeyDown2 != null)) {
                this.OnKeyDown2(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for OnChar event to raise AxCell.OnOnChar event.
        /// </summary>
        internal void RaiseOnOnChar(object sender, _DCell2000Events_OnCharEvent e) {
            if ((this.OnOnChar != null)) {
                this.OnOnChar(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for PagesetFinish event to raise AxCell.OnPagesetFinish event.
        /// </summary>
        internal void RaiseOnPagesetFinish(object sender, _DCell2000Events_PagesetFinishEvent e) {
            if ((this.OnPagesetFinish != null)) {
                this.OnPagesetFinish(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for StartExtend event to raise AxCell.OnStartExtend event.
        /// </summary>
        internal void RaiseOnStartExtend(object sender, _DCell2000Events_StartExtendEvent e) {
            if ((this.OnStartExtend != null)) {
                this.OnStartExtend(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for EndSizeRow event to raise AxCell.OnEndSizeRow event.
        /// </summary>
        internal void RaiseOnEndSizeRow(object sender, _DCell2000Events_EndSizeRowEvent e) {
            if ((this.OnEndSizeRow != null)) {
                this.OnEndSizeRow(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for EndSizeCol event to raise AxCell.OnEndSizeCol event.
        /// </summary>
        internal void RaiseOnEndSizeCol(object sender, _DCell2000Events_EndSizeColEvent e) {
            if ((this.OnEndSizeCol != null)) {
                this.OnEndSizeCol(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for AfterPaste event to raise AxCell.OnAfterPaste event.
        /// </summary>
        internal void RaiseOnAfterPaste(object sender, _DCell2000Events_AfterPasteEvent e) {
            if ((this.OnAfterPaste != null)) {
                this.OnAfterPaste(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for EndExtend event to raise AxCell.OnEndExtend event.
        /// </summary>
        internal void RaiseOnEndExtend(object sender, _DCell2000Events_EndExtendEvent e) {
            if ((this.OnEndExtend != null)) {
                this.OnEndExtend(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for BeforeSheetChange event to raise AxCell.OnBeforeSheetChange event.
        /// </summary>
        internal void RaiseOnBeforeSheetChange(object sender, _DCell2000Events_BeforeSheetChangeEvent e) {
            if ((this.OnBeforeSheetChange != null)) {
                this.OnBeforeSheetChange(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for KeyUp event to raise AxCell.OnKeyUpEvent event.
        /// </summary>
        internal void RaiseOnKeyUpEvent(object sender, _DCell2000Events_KeyUpEvent e) {
            // Forwards the int-based key-up argument object. No key translation happens in this
            // method.
            if ((this.OnKeyUpEvent != null)) {
                this.OnKeyUpEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for KeyDown event to raise AxCell.OnKeyDownEvent event.
        /// </summary>
        internal void RaiseOnKeyDownEvent(object sender, _DCell2000Events_KeyDownEvent e) {
            // The KeyDownEvent argument holds short fields, so handlers here read keycode and
            // shift as short, not int.
            if ((this.OnKeyDownEvent != null)) {
                this.OnKeyDownEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for OnEvent event to raise AxCell.OnOnEvent event.
        /// </summary>
        internal void RaiseOnOnEvent(object sender, _DCell2000Events_OnEventEvent e) {
            if ((this.OnOnEvent != null)) {
                this.OnOnEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for OnDrawCell event to raise AxCell.OnOnDrawCell event.
        /// </summary>
        internal void RaiseOnOnDrawCell(object sender, _DCell2000Events_OnDrawCellEvent e) {
            if ((this.OnOnDrawCell != null)) {
                // Handlers for this event run synchronously inside the raising call, so their cost
                // is paid each time this method is invoked.
                this.OnOnDrawCell(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for EndCalcCell event to raise AxCell.OnEndCalcCell event.
        /// </summary>
        internal void RaiseOnEndCalcCell(object sender, _DCell2000Events_EndCalcCellEvent e) {
            if ((this.OnEndCalcCell != null)) {
                this.OnEndCalcCell(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for DropCellSelected event to raise AxCell.OnDropCellSelected event.
        /// </summary>
        internal void RaiseOnDropCellSelected(object sender, _DCell2000Events_DropCellSelectedEvent e) {
            if ((this.OnDropCellSelected != null)) {
                this.OnDropCellSelected(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for CheckCellChanged event to raise AxCell.OnCheckCellChanged event.
        /// </summary>
        internal void RaiseOnCheckCellChanged(object sender, _DCell2000Events_CheckCellChangedEvent e) {
            if ((this.OnCheckCellChanged != null)) {
                this.OnCheckCellChanged(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for AllowMove event to raise AxCell.OnAllowMove event.
        /// </summary>
        internal void RaiseOnAllowMove(object sender, _DCell2000Events_AllowMoveEvent e) {
            if ((this.OnAllowMove != null)) {
                this.OnAllowMove(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for AllowSizeCol event to raise AxCell.OnAllowSizeCol event.
        /// </summary>
        internal void RaiseOnAllowSizeCol(object sender, _DCell2000Events_AllowSizeColEvent e) {
            if ((this.OnAllowSizeCol != null)) {
                this.OnAllowSizeCol(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for AllowInputFormula event to raise AxCell.OnAllowInputFormula event.
        /// </summary>
        internal void RaiseOnAllowInputFormula(object sender, _DCell2000Events_AllowInputFormulaEvent e) {
            if ((this.OnAllowInputFormula != null)) {
                this.OnAllowInputFormula(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for AllowEditCell event to raise AxCell.OnAllowEditCell event.
        /// </summary>
        internal void RaiseOnAllowEditCell(object sender, _DCell2000Events_AllowEditCellEvent e) {
            if ((this.OnAllowEditCell != null)) {
                // When no handler is attached, the argument object is simply dropped and any field
                // values it holds go unread.
                this.OnAllowEditCell(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for AllowDelCell event to raise AxCell.OnAllowDelCell event.
        /// </summary>
        internal void RaiseOnAllowDelCell(object sender, _DCell2000Events_AllowDelCellEvent e) {
            if ((this.OnAllowDelCell != null)) {
                this.OnAllowDelCell(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for AllowChartGuide event to raise AxCell.OnAllowChartGuide event.
        /// </summary>
        internal void RaiseOnAllowChartGuide(object sender, _DCell2000Events_AllowChartGuideEvent e) {
            if ((this.OnAllowChartGuide != null)) {
                this.OnAllowChartGuide(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for LeftColChange event to raise AxCell.OnLeftColChange event.
        /// </summary>
        internal void RaiseOnLeftColChange(object sender, _DCell2000Events_LeftColChangeEvent e) {
            if ((this.OnLeftColChange != null)) {
                this.OnLeftColChange(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for TopRowChange event to raise AxCell.OnTopRowChange event.
        /// </summary>
        internal void RaiseOnTopRowChange(object sender, _DCell2000Events_TopRowChangeEvent e) {
            if ((this.OnTopRowChange != null)) {
                this.OnTopRowChange(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for MouseLClick event to raise AxCell.OnMouseLClick event.
        /// </summary>
        internal void RaiseOnMouseLClick(object sender, _DCell2000Events_MouseLClickEvent e) {
            if ((this.OnMouseLClick != null)) {
                this.OnMouseLClick(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for MouseRClick event to raise AxCell.OnMouseRClick event.
        /// </summary>
        internal void RaiseOnMouseRClick(object sender, _DCell2000Events_MouseRClickEvent e) {
            if ((this.OnMouseRClick != null)) {
                this.OnMouseRClick(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for MouseDClick event to raise AxCell.OnMouseDClick event.
        /// </summary>
        internal void RaiseOnMouseDClick(object sender, _DCell2000Events_MouseDClickEvent e) {
            if ((this.OnMouseDClick != null)) {
                this.OnMouseDClick(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for MouseMoving event to raise AxCell.OnMouseMoving event.
        /// </summary>
        internal void RaiseOnMouseMoving(object sender, _DCell2000Events_MouseMovingEvent e) {
            if ((this.OnMouseMoving != null)) {
                this.OnMouseMoving(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for EditFinish event to raise AxCell.OnEditFinish event.
        /// </summary>
        internal void RaiseOnEditFinish(object sender, _DCell2000Events_EditFinishEvent e) {
            if ((this.OnEditFinish != null)) {
                this.OnEditFinish(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for AllowSizeRow event to raise AxCell.OnAllowSizeRow event.
        /// </summary>
        internal void RaiseOnAllowSizeRow(object sender, _DCell2000Events_AllowSizeRowEvent e) {
            if ((this.OnAllowSizeRow != null)) {
                // Same pattern as the others: if nothing is subscribed the method returns without
                // touching e.
                this.OnAllowSizeRow(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for SheetChanged event to raise AxCell.OnSheetChanged event.
        /// </summary>
        internal void RaiseOnSheetChanged(object sender, _DCell2000Events_SheetChangedEvent e) {
            if ((this.OnSheetChanged != null)) {
                this.OnSheetChanged(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for InputFormula event to raise AxCell.OnInputFormula event.
        /// </summary>
        internal void RaiseOnInputFormula(object sender, _DCell2000Events_InputFormulaEvent e) {
            if ((this.OnInputFormula != null)) {
                this.OnInputFormula(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for SpinCellScrolled event to raise AxCell.OnSpinCellScrolled event.
        /// </summary>
        internal void RaiseOnSpinCellScrolled(object sender, _DCell2000Events_SpinCellScrolledEvent e) {
            if ((this.OnSpinCellScrolled != null)) {
                this.OnSpinCellScrolled(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for StartPrintDoc event to raise AxCell.OnStartPrintDoc event.
        /// </summary>
        internal void RaiseOnStartPrintDoc(object sender, _DCell2000Events_StartPrintDocEvent e) {
            if ((this.OnStartPrintDoc != null)) {
                this.OnStartPrintDoc(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for EndPrintDoc event to raise AxCell.OnEndPrintDoc event.
        /// </summary>
        internal void RaiseOnEndPrintDoc(object sender, _DCell2000Events_EndPrintDocEvent e) {
            if ((this.OnEndPrintDoc != null)) {
                this.OnEndPrintDoc(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for RadioCellChanged event to raise AxCell.OnRadioCellChanged event.
        /// </summary>
        internal void RaiseOnRadioCellChanged(object sender, _DCell2000Events_RadioCellChangedEvent e) {
            if ((this.OnRadioCellChanged != null)) {
                this.OnRadioCellChanged(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for SelChanged event to raise AxCell.OnSelChanged event.
        /// </summary>
        internal void RaiseOnSelChanged(object sender, _DCell2000Events_SelChangedEvent e) {
            if ((this.OnSelChanged != null)) {
                // Handlers receive the SelChanged argument object that was passed in and the same
                // sender, unchanged.
                this.OnSelChanged(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for PrintFromPreview event to raise AxCell.OnPrintFromPreview event.
        /// </summary>
        internal void RaiseOnPrintFromPreview(object sender, _DCell2000Events_PrintFromPreviewEvent e) {
            if ((this.OnPrintFromPreview != null)) {
                this.OnPrintFromPreview(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for MenuStart event to raise AxCell.OnMenuStart event.
        /// </summary>
        internal void RaiseOnMenuStart(object sender, _DCell2000Events_MenuStartEvent e) {
            if ((this.OnMenuStart != null)) {
                this.OnMenuStart(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for MenuCommand event to raise AxCell.OnMenuCommand event.
        /// </summary>
        internal void RaiseOnMenuCommand(object sender, _DCell2000Events_MenuCommandEvent e) {
            if ((this.OnMenuCommand != null)) {
                this.OnMenuCommand(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for QueryFuncGuide event to raise AxCell.OnQueryFuncGuide event.
        /// </summary>
        internal void RaiseOnQueryFuncGuide(object sender, _DCell2000Events_QueryFuncGuideEvent e) {
            if ((this.OnQueryFuncGuide != null)) {
                this.OnQueryFuncGuide(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for FuncGuide event to raise AxCell.OnFuncGuide event.
        /// </summary>
        internal void RaiseOnFuncGuide(object sender, _DCell2000Events_FuncGuideEvent e) {
            if ((this.OnFuncGuide != null)) {
                this.OnFuncGuide(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for CalcFunc event to raise AxCell.OnCalcFunc event.
        /// </summary>
        internal void RaiseOnCalcFunc(object sender, _DCell2000Events_CalcFuncEvent e) {
            if ((this.OnCalcFunc != null)) {
                this.OnCalcFunc(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for ButtonCellClicked event to raise AxCell.OnButtonCellClicked event.
        /// </summary>
        internal void RaiseOnButtonCellClicked(object sender, _DCell2000Events_ButtonCellClickedEvent e) {
            if ((this.OnButtonCellClicked != null)) {
                this.OnButtonCellClicked(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for AllowMerge event to raise AxCell.OnAllowMerge event.
        /// </summary>
        internal void RaiseOnAllowMerge(object sender, _DCell2000Events_AllowMergeEvent e) {
            if ((this.OnAllowMerge != null)) {
                this.OnAllowMerge(sender, e);
            }
        }
        
        /// <summary>
        /// Handler for AllowDrop event to raise AxCell.OnAllowDropEvent event.
        /// </summary>
        internal void RaiseOnAllowDropEvent(object sender, _DCell2000Events_AllowDropEvent e) {
            if ((this.OnAllowDropEvent != null)) {
                // Last of the Raise methods. It forwards an AllowDrop argument object to
                // OnAllowDropEvent when at least one handler is attached.
                this.OnAllowDropEvent(sender, e);
            }
        }
        #endregion
    }
}
namespace AxCELL50LibU {
    using System;
    
    
    /// <summary>
    ///CellsChangedEvent delegate
    ///</summary>
    public class _DCell2000Events_CellsChangedEvent {
        
        /// <summary>
        /// All six fields are public and not readonly, so any handler that receives this object can
        /// overwrite them.
        /// </summary>
        public int c1;
        
        public int r1;
        
        public int c2;
        
        public int r2;
        
        public int sheet;
        
        public int changeType;
        
        /// <summary>
        /// CellsChangedEvent delegate constructor
        /// </summary>
        public _DCell2000Events_CellsChangedEvent(int c1, int r1, int c2, int r2, int sheet, int changeType) {
            // Each field is assigned from the constructor parameter of the same name. The this.
            // prefix is needed because the parameters shadow the fields.
            this.c1 = c1;
            this.r1 = r1;
            this.c2 = c2;
            this.r2 = r2;
            this.sheet = sheet;
            this.changeType = changeType;
        }
    }
    
    /// <summary>
    ///AllowEditSheetLabelEvent delegate
    ///</summary>
    public class _DCell2000Events_AllowEditSheetLabelEvent {
        
        public int sheet;
        
        /// <summary>
        /// Stored as an int, not a bool. Because handlers share this instance, a value one handler
        /// writes here is visible to later handlers of OnAllowEditSheetLabel.
        /// </summary>
        public int approve;
        
        /// <summary>
        /// AllowEditSheetLabelEvent delegate constructor
        /// </summary>
        public _DCell2000Events_AllowEditSheetLabelEvent(int sheet, int approve) {
            this.sheet = sheet;
            this.approve = approve;
        }
    }
    
    /// <summary>
    ///ChangeCellEvent delegate
    ///</summary>
    public class _DCell2000Events_ChangeCellEvent {
        
        public int col;
        
        public int row;
        
        /// <summary>
        /// The string is stored by reference as received. A null passed to the constructor stays
        /// null here.
        /// </summary>
        public string text;
        
        /// <summary>
        /// ChangeCellEvent delegate constructor
        /// </summary>
        public _DCell2000Events_ChangeCellEvent(int col, int row, string text) {
            // The constructor copies its three arguments into the fields of the same names. It
            // performs no validation.
            this.col = col;
            this.row = row;
            this.text = text;
        }
    }
    
    /// <summary>
    ///CompageExpandedEvent delegate
    ///</summary>
    public class _DCell2000Events_CompageExpandedEvent {
        
        public int type;
        
        public int start;
        
        public int end;
        
        public int expand;
        
        /// <summary>
        /// CompageExpandedEvent delegate constructor
        /// </summary>
        public _DCell2000Events_CompageExpandedEvent(int type, int start, int end, int expand) {
            // Four ints are stored in parameter order, each field from the same-named parameter.
            this.type = type;
            this.start = start;
            this.end = end;
            this.expand = expand;
        }
    }
    
    /// <summary>
    ///ChartItemActivedEvent delegate
    ///</summary>
    public class _DCell2000Events_ChartItemActivedEvent {
        
        public int col;
        
        public int row;
        
        public int sheet;
        
        /// <summary>
        /// ChartItemActivedEvent delegate constructor
        /// </summary>
        public _DCell2000Events_ChartItemActivedEvent(int col, int row, int sheet) {
            // Assigns col, row and sheet straight from the constructor arguments.
            this.col = col;
            this.row = row;
            this.sheet = sheet;
        }
    }
    
    /// <summary>
    ///ChartSeriesActivedEvent delegate
    ///</summary>
    public class _DCell2000Events_ChartSeriesActivedEvent {
        
        public int col1;
        
        public int row1;
        
        public int col2;
        
        public int row2;
        
        public int sheet;
        
        /// <summary>
        /// ChartSeriesActivedEvent delegate constructor
        /// </summary>
        public _DCell2000Events_ChartSeriesActivedEvent(int col1, int row1, int col2, int row2, int sheet) {
            // All five values are copied in declaration order. Nothing enforces any relation
            // between col1 and col2 or between row1 and row2.
            this.col1 = col1;
            this.row1 = row1;
            this.col2 = col2;
            this.row2 = row2;
            this.sheet = sheet;
        }
    }
    
    /// <summary>
    ///OnBeforePrintOnePageEvent delegate
    ///</summary>
    public class _DCell2000Events_OnBeforePrintOnePageEvent {
        
        /// <summary>
        /// Stored as given. The constructor does not check that it lies within totalPages.
        /// </summary>
        public int pageNo;
        
        public int totalPages;
        
        /// <summary>
        /// OnBeforePrintOnePageEvent delegate constructor
        /// </summary>
        public _DCell2000Events_OnBeforePrintOnePageEvent(int pageNo, int totalPages) {
            // Both page values are copied without checks, so a handler can receive any pair the
            // caller supplied.
            this.pageNo = pageNo;
            this.totalPages = totalPages;
        }
    }
    
    /// <summary>
    ///CalcFuncExEvent delegate
    ///</summary>
    public class _DCell2000Events_CalcFuncExEvent {
        
        public int col;
        
        public int row;
        
        public int sheet;
        
        /// <summary>
        /// Held as a plain string reference and assigned exactly as passed in.
        /// </summary>
        public string name;
        
        public int rettype;
        
        public int paramnum;
        
        /// <summary>
        /// CalcFuncExEvent delegate constructor
        /// </summary>
        public _DCell2000Events_CalcFuncExEvent(int col, int row, int sheet, string name, int rettype, int paramnum) {
            // Copies six constructor arguments into the same-named fields. The string name is not
            // copied, only its reference is stored.
            this.col = col;
            this.row = row;
            this.sheet = sheet;
            this.name = name;
            this.rettype = rettype;
            this.paramnum = paramnum;
        }
    }
    
    /// <summary>
    ///DroptreeItemSelectedEvent delegate
    ///</summary>
    public class _DCell2000Events_DroptreeItemSelectedEvent {
        
        public int col;
        
        public int row;
        
        public int sheet;
        
        public string szItemData;
        
        /// <summary>
        /// A bool, unlike the int approve fields in the other argument classes, so it holds only
        /// true or false.
        /// </summary>
        public bool bAccepted;
        
        /// <summary>
        /// DroptreeItemSelectedEvent delegate constructor
        /// </summary>
        public _DCell2000Events_DroptreeItemSelectedEvent(int col, int row, int sheet, string szItemData, bool bAccepted) {
            // All five fields are set from the constructor parameters of the same names.
            this.col = col;
            this.row = row;
            this.sheet = sheet;
            this.szItemData = szItemData;
            this.bAccepted = bAccepted;
        }
    }
    
    /// <summary>
    ///FormulaEditEvent delegate
    ///</summary>
    public class _DCell2000Events_FormulaEditEvent {
        
        public int col;
        
        public int row;
        
        /// <summary>
        /// A string stored as received. The constructor does not parse or trim it.
        /// </summary>
        public string formula;
        
        /// <summary>
        /// FormulaEditEvent delegate constructor
        /// </summary>
        public _DCell2000Events_FormulaEditEvent(int col, int row, string formula) {
            // Assigns col, row and formula one to one from the constructor parameters.
            this.col = col;
            this.row = row;
            this.formula = formula;
        }
    }
    
    /// <summary>
    ///OnAddFloatImageEvent delegate
    ///</summary>
    public class _DCell2000Events_OnAddFloatImageEvent {
        
        public int sheet;
        
        public string name;
        
        /// <summary>
        /// An int stored as given, with no bound check against any image count.
        /// </summary>
        public int imgIndex;
        
        /// <summary>
        /// OnAddFloatImageEvent delegate constructor
        /// </summary>
        public _DCell2000Events_OnAddFloatImageEvent(int sheet, string name, int imgIndex) {
            // Copies sheet, name and imgIndex. OnDelFloatImageEvent and OnSelectFloatImageEvent
            // use the same three fields in the same order.
            this.sheet = sheet;
            this.name = name;
            this.imgIndex = imgIndex;
        }
    }
    
    /// <summary>
    ///OnDelFloatImageEvent delegate
    ///</summary>
    public class _DCell2000Events_OnDelFloatImageEvent {
        
        public int sheet;
        
        public string name;
        
        public int imgIndex;
        
        /// <summary>
        /// OnDelFloatImageEvent delegate constructor
        /// </summary>
        public _DCell2000Events_OnDelFloatImageEvent(int sheet, string name, int imgIndex) {
            // Same assignments as OnAddFloatImageEvent. The two classes are separate types, so
            // handlers cannot be shared between the two events without adaptation.
            this.sheet = sheet;
            this.name = name;
            this.imgIndex = imgIndex;
        }
    }
    
    /// <summary>
    ///OnSelectFloatImageEvent delegate
    ///</summary>
    public class _DCell2000Events_OnSelectFloatImageEvent {
        
        public int sheet;
        
        public string name;
        
        public int imgIndex;
        
        /// <summary>
        /// OnSelectFloatImageEvent delegate constructor
        /// </summary>
        public _DCell2000Events_OnSelectFloatImageEvent(int sheet, string name, int imgIndex) {
            // Third class with the sheet, name and imgIndex layout, again filled straight from the
            // constructor.
            this.sheet = sheet;
            this.name = name;
            this.imgIndex = imgIndex;
        }
    }
    
    /// <summary>
    ///InputCellFormulaEvent delegate
    ///</summary>
    public class _DCell2000Events_InputCellFormulaEvent {
        
        public int col;
        
        public int row;
        
        public int sheet;
        
        /// <summary>
        /// Stored by reference. The constructor does not check it for null or empty.
        /// </summary>
        public string formula;
        
        /// <summary>
        /// InputCellFormulaEvent delegate constructor
        /// </summary>
        public _DCell2000Events_InputCellFormulaEvent(int col, int row, int sheet, string formula) {
            // Copies col, row, sheet and formula in order.
            this.col = col;
            this.row = row;
            this.sheet = sheet;
            this.formula = formula;
        }
    }
    
    /// <summary>
    ///ChartItemSelectedEvent delegate
    ///</summary>
    public class _DCell2000Events_ChartItemSelectedEvent {
        
        public int sheet;
        
        public int chartIndex;
        
        public int series;
        
        public int point;
        
        /// <summary>
        /// ChartItemSelectedEvent delegate constructor
        /// </summary>
        public _DCell2000Events_ChartItemSelectedEvent(int sheet, int chartIndex, int series, int point) {
            // Four ints assigned from the same-named parameters, with no cross-checks between
            // them.
            this.sheet = sheet;
            this.chartIndex = chartIndex;
            this.series = series;
            this.point = point;
        }
    }
    
    /// <summary>
    ///OnCopyEvent delegate
    ///</summary>
    public class _DCell2000Events_OnCopyEvent {
        
        public int col1;
        
        public int row1;
        
        public int col2;
        
        public int row2;
        
        /// <summary>
        /// A public int that every handler of the event shares, so a value one handler writes is
        /// what the next handler reads.
        /// </summary>
        public int approve;
        
        /// <summary>
        /// OnCopyEvent delegate constructor
        /// </summary>
        public _DCell2000Events_OnCopyEvent(int col1, int row1, int col2, int row2, int approve) {
            // Copies all five constructor arguments into the same-named fields.
            this.col1 = col1;
            this.row1 = row1;
            this.col2 = col2;
            this.row2 = row2;
            this.approve = approve;
        }
    }
    
    /// <summary>
    ///OnCutEvent delegate
    ///</summary>
    public class _DCell2000Events_OnCutEvent {
        
        public int col1;
        
        public int row1;
        
        public int col2;
        
        public int row2;
        
        /// <summary>
        /// Shared int field, like OnCopyEvent's approve. Handlers can both read and overwrite it.
        /// </summary>
        public int approve;
        
        /// <summary>
        /// OnCutEvent delegate constructor
        /// </summary>
        public _DCell2000Events_OnCutEvent(int col1, int row1, int col2, int row2, int approve) {
            // Same five assignments as OnCopyEvent, in the same order.
            this.col1 = col1;
            this.row1 = row1;
            this.col2 = col2;
            this.row2 = row2;
            this.approve = approve;
        }
    }
    
    /// <summary>
    ///OnPasteEvent delegate
    ///</summary>
    public class _DCell2000Events_OnPasteEvent {
        
        public int col;
        
        public int row;
        
        /// <summary>
        /// Public and writable, so a handler can change it before later handlers run.
        /// </summary>
        public int approve;
        
        /// <summary>
        /// OnPasteEvent delegate constructor
        /// </summary>
        public _DCell2000Events_OnPasteEvent(int col, int row, int approve) {
            // Assigns col, row and approve from the constructor.
            this.col = col;
            this.row = row;
            this.approve = approve;
        }
    }
    
    /// <summary>
    ///KeyDown2Event delegate
    ///</summary>
    public class _DCell2000Events_KeyDown2Event {
        
        public int col;
        
        public int row;
        
        public int sheet;
        
        /// <summary>
        /// Held as int here, while KeyDownEvent stores its key code as short.
        /// </summary>
        public int keycode;
        
        public int shift;
        
        public int approve;
        
        /// <summary>
        /// KeyDown2Event delegate constructor
        /// </summary>
        public _DCell2000Events_KeyDown2Event(int col, int row, int sheet, int keycode, int shift, int approve) {
            // Copies the six constructor arguments into the same-named fields.
            this.col = col;
            this.row = row;
            this.sheet = sheet;
            this.keycode = keycode;
            this.shift = shift;
            this.approve = approve;
        }
    }
    
    /// <summary>
    ///OnCharEvent delegate
    ///</summary>
    public class _DCell2000Events_OnCharEvent {
        
        public int col;
        
        public int row;
        
        public int sheet;
        
        /// <summary>
        /// An int copied straight from the constructor argument nchar.
        /// </summary>
        public int nchar;
        
        public int approve;
        
        /// <summary>
        /// OnCharEvent delegate constructor
        /// </summary>
        public _DCell2000Events_OnCharEvent(int col, int row, int sheet, int nchar, int approve) {
            // Copies five values, ending with the writable approve field.
            this.col = col;
            this.row = row;
            this.sheet = sheet;
            this.nchar = nchar;
            this.approve = approve;
        }
    }
    
    /// <summary>
    ///PagesetFinishEvent delegate
    ///</summary>
    public class _DCell2000Events_PagesetFinishEvent {
        
        /// <summary>
        /// The only field of this class, copied from the constructor parameter of the same name.
        /// </summary>
        public int loption;
        
        /// <summary>
        /// PagesetFinishEvent delegate constructor
        /// </summary>
        public _DCell2000Events_PagesetFinishEvent(int loption) {
            this.loption = loption;
        }
    }
    
    /// <summary>
    ///StartExtendEvent delegate
    ///</summary>
    public class _DCell2000Events_StartExtendEvent {
        
        public int col1;
        
        public int row1;
        
        public int col2;
        
        public int row2;
        
        public int sheet;
        
        /// <summary>
        /// StartExtendEvent delegate constructor
        /// </summary>
        public _DCell2000Events_StartExtendEvent(int col1, int row1, int col2, int row2, int sheet) {
            // Copies the five int arguments. EndExtendEvent has the same layout.
            this.col1 = col1;
            this.row1 = row1;
            this.col2 = col2;
            this.row2 = row2;
            this.sheet = sheet;
        }
    }
    
    /// <summary>
    ///EndSizeRowEvent delegate
    ///</summary>
    public class _DCell2000Events_EndSizeRowEvent {
        
        public int r1;
        
        public int r2;
        
        public int height;
        
        /// <summary>
        /// EndSizeRowEvent delegate constructor
        /// </summary>
        public _DCell2000Events_EndSizeRowEvent(int r1, int r2, int height) {
            // Stores r1, r2 and height as given, with no ordering check between r1 and r2.
            this.r1 = r1;
            this.r2 = r2;
            this.height = height;
        }
    }
    
    /// <summary>
    ///EndSizeColEvent delegate
    ///</summary>
    public class _DCell2000Events_EndSizeColEvent {
        
        public int c1;
        
        public int c2;
        
        public int width;
        
        /// <summary>
        /// EndSizeColEvent delegate constructor
        /// </summary>
        public _DCell2000Events_EndSizeColEvent(int c1, int c2, int width) {
            // Column counterpart of EndSizeRowEvent. It copies c1, c2 and width.
            this.c1 = c1;
            this.c2 = c2;
            this.width = width;
        }
    }
    
    /// <summary>
    ///AfterPasteEvent delegate
    ///</summary>
    public class _DCell2000Events_AfterPasteEvent {
        
        /// <summary>
        /// Comes first in this class, whereas CellsChangedEvent puts sheet after its four range
        /// values. The constructor argument order follows the field order.
        /// </summary>
        public int sheet;
        
        public int c1;
        
        public int r1;
        
        public int c2;
        
        public int r2;
        
        /// <summary>
        /// AfterPasteEvent delegate constructor
        /// </summary>
        public _DCell2000Events_AfterPasteEvent(int sheet, int c1, int r1, int c2, int r2) {
            // Assigns sheet first, then the four range values, matching the parameter order.
            this.sheet = sheet;
            this.c1 = c1;
            this.r1 = r1;
            this.c2 = c2;
            this.r2 = r2;
        }
    }
    
    /// <summary>
    ///EndExtendEvent delegate
    ///</summary>
    public class _DCell2000Events_EndExtendEvent {
        
        public int col1;
        
        public int row1;
        
        public int col2;
        
        public int row2;
        
        public int sheet;
        
        /// <summary>
        /// EndExtendEvent delegate constructor
        /// </summary>
        public _DCell2000Events_EndExtendEvent(int col1, int row1, int col2, int row2, int sheet) {
            // Same five assignments as StartExtendEvent.
            this.col1 = col1;
            this.row1 = row1;
            this.col2 = col2;
            this.row2 = row2;
            this.sheet = sheet;
        }
    }
    
    /// <summary>
    ///BeforeSheetChangeEvent delegate
    ///</summary>
    public class _DCell2000Events_BeforeSheetChangeEvent {
        
        /// <summary>
        /// Both ints are stored exactly as given. Nothing checks that they differ.
        /// </summary>
        public int curPage;
        
        public int newPage;
        
        /// <summary>
        /// BeforeSheetChangeEvent delegate constructor
        /// </summary>
        public _DCell2000Events_BeforeSheetChangeEvent(int curPage, int newPage) {
            // Copies curPage and newPage from the constructor.
            this.curPage = curPage;
            this.newPage = newPage;
        }
    }
    
    /// <summary>
    ///KeyUpEvent delegate
    ///</summary>
    public class _DCell2000Events_KeyUpEvent {
        
        public int col;
        
        public int row;
        
        public int sheet;
        
        public int keycode;
        
        public int shift;
        
        /// <summary>
        /// KeyUpEvent delegate constructor
        /// </summary>
        public _DCell2000Events_KeyUpEvent(int col, int row, int sheet, int keycode, int shift) {
            // Copies the five int arguments. There is no approve field here, unlike KeyDown2Event.
            this.col = col;
            this.row = row;
            this.sheet = sheet;
            this.keycode = keycode;
            this.shift = shift;
        }
    }
    
    /// <summary>
    ///KeyDownEvent delegate
    ///</summary>
    public class _DCell2000Events_KeyDownEvent {
        
        /// <summary>
        /// A short, unlike the int keycode in KeyUpEvent and KeyDown2Event, so it can hold only
        /// values from -32768 to 32767.
        /// </summary>
        public short keycode;
        
        public short shift;
        
        /// <summary>
        /// KeyDownEvent delegate constructor
        /// </summary>
        public _DCell2000Events_KeyDownEvent(short keycode, short shift) {
            // Copies both short arguments. A caller holding int values must narrow them before
            // constructing this object.
            this.keycode = keycode;
            this.shift = shift;
        }
    }
}
#pragma warning restore 1591
