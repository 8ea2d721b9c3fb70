/*
 * Wraps an ActiveX spreadsheet control for Windows Forms by forwarding calls to the control
 * interface held in ocx. Every property and method checks ocx first. When ocx is null, it throws
 * AxHost.InvalidActiveXStateException with the member's name and the kind of call. Otherwise it
 * passes the arguments through unchanged and returns whatever the control returns. The events only
 * keep lists of subscribers: add and remove combine delegates into per-event backing fields under
 * a lock on the instance, and no code here invokes those fields. No state is shared between
 * members except ocx and those fields.
 */
namespace AxCELL50LibU {
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    
    public partial class AxCell : AxHost {
        
        /// <summary>
        /// DispId(35) gives this property dispatch ID 35 for COM late binding. Hidden stops the
        /// Windows Forms designer from writing the value into generated form code, so any value
        /// needed at run time must be set in code.
        /// </summary>
        [DispId(35)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AllowDbClickTopLabel {
            // Reads from the control on every call and keeps no cached copy, so the result is
            // whatever the control currently holds.
            get {
                // The guard runs before any use of ocx. Without it a missing interface would
                // surface as a bare NullReferenceException; this exception instead names the
                // property and marks the failure as a PropertyGet.
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("AllowDbClickTopLabel", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // The bool comes straight from the ocx property with no conversion or default
                // applied.
                return this.ocx.AllowDbClickTopLabel;
            }
            // The setter repeats the guard but reports PropertySet, so a failed write can be told
            // apart from a failed read of the same property.
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("AllowDbClickTopLabel", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The value reaches the control exactly as given; nothing here validates it or
                // raises a change notification.
                this.ocx.AllowDbClickTopLabel = value;
            }
        }
        
        /// <summary>
        /// Works the same way as the top-label property above but with dispatch ID 36. The two
        /// flags are separate properties on the control, so setting one leaves the other untouched.
        /// </summary>
        [DispId(36)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AllowDbClickSideLabel {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("AllowDbClickSideLabel", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AllowDbClickSideLabel;
            }
            set {
                // The member name in this exception is a literal string, so renaming the property
                // means also changing this literal and the one in the getter.
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("AllowDbClickSideLabel", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AllowDbClickSideLabel = value;
            }
        }

        /// <summary>
        /// Custom accessors replace the compiler's default field-like event, so subscribers are
        /// stored in cellsChangedHandler. Every event below follows this same pattern, each with
        /// its own delegate type and its own backing field.
        /// </summary>
        public event _DCell2000Events_CellsChangedEventHandler CellsChanged {
            // Synchronized on an instance accessor takes a lock on this object. A concurrent add
            // and remove therefore cannot both read the old delegate and lose one update.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                // += builds a new combined delegate rather than changing the old one. If the field
                // is null it simply becomes value; adding a null value leaves it as it was. Adding
                // the same handler twice means it is called twice.
                this.cellsChangedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                // -= removes the last matching occurrence. For example, with handlers A, B, A
                // subscribed, removing A leaves A, B. Removing a handler that was never added
                // changes nothing, and removing the only handler sets the field back to null.
                this.cellsChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// Each delegate in this field holds a reference to its target object, so a subscriber
        /// stays reachable for as long as this control holds the handler. Unsubscribe objects that
        /// should be collected earlier.
        /// </summary>
        public event _DCell2000Events_AllowEditSheetLabelEventHandler AllowEditSheetLabel {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.allowEditSheetLabelHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                // Removal compares delegates by target and method. A method group passed again
                // matches, but a new lambda with the same body is a different delegate and removes
                // nothing.
                this.allowEditSheetLabelHandler -= value;
            }
        }
        
        /// <summary>
        /// ChangeCell keeps its own subscriber list, separate from CellsChanged above, so a handler
        /// attached to one is never in the other's field.
        /// </summary>
        public event _DCell2000Events_ChangeCellEventHandler ChangeCell {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.changeCellHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.changeCellHandler -= value;
            }
        }
        
        /// <summary>
        /// Like the other accessors, this only stores the delegate; adding or removing a handler
        /// calls nothing on ocx.
        /// </summary>
        public event _DCell2000Events_CompageExpandedEventHandler CompageExpanded {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.compageExpandedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.compageExpandedHandler -= value;
            }
        }
        
        /// <summary>
        /// ChartItemActived and ChartSeriesActived below use different delegate types and fields,
        /// so a handler written for one does not compile as a handler for the other.
        /// </summary>
        public event _DCell2000Events_ChartItemActivedEventHandler ChartItemActived {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.chartItemActivedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.chartItemActivedHandler -= value;
            }
        }
        
        public event _DCell2000Events_ChartSeriesActivedEventHandler ChartSeriesActived {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.chartSeriesActivedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.chartSeriesActivedHandler -= value;
            }
        }
        
        /// <summary>
        /// This print-time event has its own delegate type, while its after-page counterpart below
        /// uses the plain EventHandler type.
        /// </summary>
        public event _DCell2000Events_OnBeforePrintOnePageEventHandler OnBeforePrintOnePage {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.onBeforePrintOnePageHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.onBeforePrintOnePageHandler -= value;
            }
        }
        
        /// <summary>
        /// Declared with EventHandler, so subscribers get the standard (object, EventArgs)
        /// signature instead of the dedicated delegate type that OnBeforePrintOnePage uses.
        /// </summary>
        public event EventHandler OnAfterPrintOnePage {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.onAfterPrintOnePageHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.onAfterPrintOnePageHandler -= value;
            }
        }
        
        /// <summary>
        /// CalcFuncEx and CalcFunc further down are separate events with separate fields.
        /// Subscribing to one does not subscribe to the other.
        /// </summary>
        public event _DCell2000Events_CalcFuncExEventHandler CalcFuncEx {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.calcFuncExHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.calcFuncExHandler -= value;
            }
        }
        
        /// <summary>
        /// The selection event for drop-tree items is distinct from DropCellSelected further down,
        /// and each has its own backing field.
        /// </summary>
        public event _DCell2000Events_DroptreeItemSelectedEventHandler DroptreeItemSelected {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.droptreeItemSelectedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.droptreeItemSelectedHandler -= value;
            }
        }
        
        /// <summary>
        /// FormulaEdit, InputCellFormula, InputFormula and AllowInputFormula each keep their own
        /// subscriber lists.
        /// </summary>
        public event _DCell2000Events_FormulaEditEventHandler FormulaEdit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.formulaEditHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.formulaEditHandler -= value;
            }
        }
        
        /// <summary>
        /// OnAddFloatImage, OnDelFloatImage and OnSelectFloatImage form a group, but adding a
        /// handler to one has no effect on the other two.
        /// </summary>
        public event _DCell2000Events_OnAddFloatImageEventHandler OnAddFloatImage {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.onAddFloatImageHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.onAddFloatImageHandler -= value;
            }
        }
        
        public event _DCell2000Events_OnDelFloatImageEventHandler OnDelFloatImage {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.onDelFloatImageHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.onDelFloatImageHandler -= value;
            }
        }
        
        public event _DCell2000Events_OnSelectFloatImageEventHandler OnSelectFloatImage {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.onSelectFloatImageHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.onSelectFloatImageHandler -= value;
            }
        }
        
        /// <summary>
        /// Handlers must match the dedicated delegate type for this event; a method with a
        /// different signature is rejected at compile time, not at subscription time.
        /// </summary>
        public event _DCell2000Events_InputCellFormulaEventHandler InputCellFormula {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.inputCellFormulaHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.inputCellFormulaHandler -= value;
            }
        }
        
        /// <summary>
        /// ChartItemSelected sits beside ChartItemActived above as a separate event with its own
        /// field.
        /// </summary>
        public event _DCell2000Events_ChartItemSelectedEventHandler ChartItemSelected {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.chartItemSelectedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.chartItemSelectedHandler -= value;
            }
        }
        
        /// <summary>
        /// OnCopy, OnCut, OnPaste and AfterPaste below are four independent events with four
        /// separate fields.
        /// </summary>
        public event _DCell2000Events_OnCopyEventHandler OnCopy {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.onCopyHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.onCopyHandler -= value;
            }
        }
        
        public event _DCell2000Events_OnCutEventHandler OnCut {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.onCutHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.onCutHandler -= value;
            }
        }
        
        /// <summary>
        /// The lock taken here is the same one taken by every other synchronized accessor on this
        /// instance, so subscribing to different events from several threads at once runs one
        /// accessor at a time.
        /// </summary>
        public event _DCell2000Events_OnPasteEventHandler OnPaste {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.onPasteHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.onPasteHandler -= value;
            }
        }
        
        /// <summary>
        /// KeyDown2 is separate from KeyDownEvent further down and from the KeyDown event that
        /// Control declares; each has its own handler list.
        /// </summary>
        public event _DCell2000Events_KeyDown2EventHandler KeyDown2 {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.keyDown2Handler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.keyDown2Handler -= value;
            }
        }
        
        /// <summary>
        /// OnChar is declared here with its own delegate type and is unrelated to Control's
        /// KeyPress event.
        /// </summary>
        public event _DCell2000Events_OnCharEventHandler OnChar {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.onCharHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.onCharHandler -= value;
            }
        }
        
        /// <summary>
        /// PagesetFinish stores handlers only; as with every event here, whether they ever run
        /// depends on code outside these accessors.
        /// </summary>
        public event _DCell2000Events_PagesetFinishEventHandler PagesetFinish {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.pagesetFinishHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.pagesetFinishHandler -= value;
            }
        }
        
        /// <summary>
        /// StartExtend and EndExtend further down are separate events, so a handler attached to one
        /// does not receive the other.
        /// </summary>
        public event _DCell2000Events_StartExtendEventHandler StartExtend {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.startExtendHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.startExtendHandler -= value;
            }
        }
        
        /// <summary>
        /// EndSizeRow and EndSizeCol below are separate; a handler that needs both must be added to
        /// each.
        /// </summary>
        public event _DCell2000Events_EndSizeRowEventHandler EndSizeRow {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.endSizeRowHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.endSizeRowHandler -= value;
            }
        }
        
        public event _DCell2000Events_EndSizeColEventHandler EndSizeCol {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.endSizeColHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.endSizeColHandler -= value;
            }
        }
        
        /// <summary>
        /// AfterPaste has its own field apart from OnPaste, so removing a handler from one leaves
        /// it on the other.
        /// </summary>
        public event _DCell2000Events_AfterPasteEventHandler AfterPaste {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.afterPasteHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.afterPasteHandler -= value;
            }
        }
        
        public event _DCell2000Events_EndExtendEventHandler EndExtend {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.endExtendHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.endExtendHandler -= value;
            }
        }
        
        /// <summary>
        /// BeforeSheetChange and SheetChanged further down use separate fields and delegate types.
        /// </summary>
        public event _DCell2000Events_BeforeSheetChangeEventHandler BeforeSheetChange {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.beforeSheetChangeHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.beforeSheetChangeHandler -= value;
            }
        }
        
        /// <summary>
        /// The name KeyUpEvent lets this event sit beside the KeyUp event that Control already
        /// declares without hiding it. Handlers attached to Control.KeyUp never go into
        /// keyUpHandler.
        /// </summary>
        public event _DCell2000Events_KeyUpEventHandler KeyUpEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.keyUpHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.keyUpHandler -= value;
            }
        }
        
        /// <summary>
        /// The name KeyDownEvent likewise avoids hiding Control.KeyDown, and the two handler lists
        /// stay separate.
        /// </summary>
        public event _DCell2000Events_KeyDownEventHandler KeyDownEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.keyDownHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.keyDownHandler -= value;
            }
        }
        
        /// <summary>
        /// OnEvent has its own delegate type and field, and it does not combine or forward the
        /// other events declared here.
        /// </summary>
        public event _DCell2000Events_OnEventEventHandler OnEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.onEventHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.onEventHandler -= value;
            }
        }
        
        /// <summary>
        /// A handler added twice here is stored twice, following the += rule above.
        /// </summary>
        public event _DCell2000Events_OnDrawCellEventHandler OnDrawCell {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.onDrawCellHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.onDrawCellHandler -= value;
            }
        }
        
        /// <summary>
        /// EndCalcCell's subscriber list is independent of CalcFunc and CalcFuncEx.
        /// </summary>
        public event _DCell2000Events_EndCalcCellEventHandler EndCalcCell {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.endCalcCellHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.endCalcCellHandler -= value;
            }
        }
        
        public event _DCell2000Events_DropCellSelectedEventHandler DropCellSelected {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.dropCellSelectedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.dropCellSelectedHandler -= value;
            }
        }
        
        /// <summary>
        /// CheckCellChanged and RadioCellChanged further down keep separate handler lists.
        /// </summary>
        public event _DCell2000Events_CheckCellChangedEventHandler CheckCellChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.checkCellChangedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.checkCellChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// AllowMove, AllowSizeCol, AllowInputFormula, AllowEditCell, AllowDelCell,
        /// AllowChartGuide, AllowSizeRow, AllowMerge and AllowDropEvent each keep their own
        /// delegate type and field.
        /// </summary>
        public event _DCell2000Events_AllowMoveEventHandler AllowMove {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.allowMoveHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.allowMoveHandler -= value;
            }
        }
        
        public event _DCell2000Events_AllowSizeColEventHandler AllowSizeCol {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.allowSizeColHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.allowSizeColHandler -= value;
            }
        }
        
        public event _DCell2000Events_AllowInputFormulaEventHandler AllowInputFormula {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.allowInputFormulaHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.allowInputFormulaHandler -= value;
            }
        }
        
        public event _DCell2000Events_AllowEditCellEventHandler AllowEditCell {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.allowEditCellHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.allowEditCellHandler -= value;
            }
        }
        
        public event _DCell2000Events_AllowDelCellEventHandler AllowDelCell {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.allowDelCellHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.allowDelCellHandler -= value;
            }
        }
        
        public event _DCell2000Events_AllowChartGuideEventHandler AllowChartGuide {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.allowChartGuideHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.allowChartGuideHandler -= value;
            }
        }
        
        /// <summary>
        /// LeftColChange and TopRowChange below are separate events, so code that reacts to both
        /// scroll directions must subscribe twice.
        /// </summary>
        public event _DCell2000Events_LeftColChangeEventHandler LeftColChange {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.leftColChangeHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.leftColChangeHandler -= value;
            }
        }
        
        public event _DCell2000Events_TopRowChangeEventHandler TopRowChange {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.topRowChangeHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.topRowChangeHandler -= value;
            }
        }
        
        /// <summary>
        /// MouseLClick, MouseRClick, MouseDClick and MouseMoving are declared here with their own
        /// delegate types and are separate from Control's MouseClick, MouseDoubleClick and
        /// MouseMove events.
        /// </summary>
        public event _DCell2000Events_MouseLClickEventHandler MouseLClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.mouseLClickHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.mouseLClickHandler -= value;
            }
        }
        
        public event _DCell2000Events_MouseRClickEventHandler MouseRClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.mouseRClickHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.mouseRClickHandler -= value;
            }
        }
        
        public event _DCell2000Events_MouseDClickEventHandler MouseDClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.mouseDClickHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.mouseDClickHandler -= value;
            }
        }
        
        public event _DCell2000Events_MouseMovingEventHandler MouseMoving {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.mouseMovingHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.mouseMovingHandler -= value;
            }
        }
        
        /// <summary>
        /// EditFinish keeps its own list and is not linked to FormulaEdit or AllowEditCell.
        /// </summary>
        public event _DCell2000Events_EditFinishEventHandler EditFinish {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.editFinishHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.editFinishHandler -= value;
            }
        }
        
        public event _DCell2000Events_AllowSizeRowEventHandler AllowSizeRow {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.allowSizeRowHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.allowSizeRowHandler -= value;
            }
        }
        
        /// <summary>
        /// SheetChanged follows the same accessor pattern; removing every handler leaves its field
        /// null.
        /// </summary>
        public event _DCell2000Events_SheetChangedEventHandler SheetChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.sheetChangedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.sheetChangedHandler -= value;
            }
        }
        
        public event _DCell2000Events_InputFormulaEventHandler InputFormula {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.inputFormulaHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.inputFormulaHandler -= value;
            }
        }
        
        /// <summary>
        /// SpinCellScrolled is one of the cell-widget events, alongside ButtonCellClicked,
        /// CheckCellChanged and RadioCellChanged, and each keeps its own field.
        /// </summary>
        public event _DCell2000Events_SpinCellScrolledEventHandler SpinCellScrolled {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.spinCellScrolledHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.spinCellScrolledHandler -= value;
            }
        }
        
        /// <summary>
        /// StartPrintDoc and EndPrintDoc below are a separate pair with separate fields.
        /// </summary>
        public event _DCell2000Events_StartPrintDocEventHandler StartPrintDoc {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.startPrintDocHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.startPrintDocHandler -= value;
            }
        }
        
        public event _DCell2000Events_EndPrintDocEventHandler EndPrintDoc {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.endPrintDocHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.endPrintDocHandler -= value;
            }
        }
        
        public event _DCell2000Events_RadioCellChangedEventHandler RadioCellChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.radioCellChangedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.radioCellChangedHandler -= value;
            }
        }
        
        public event _DCell2000Events_SelChangedEventHandler SelChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.selChangedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.selChangedHandler -= value;
            }
        }
        
        /// <summary>
        /// PrintFromPreview has its own subscriber list, apart from StartPrintDoc and the per-page
        /// print events.
        /// </summary>
        public event _DCell2000Events_PrintFromPreviewEventHandler PrintFromPreview {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.printFromPreviewHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.printFromPreviewHandler -= value;
            }
        }
        
        /// <summary>
        /// MenuStart and MenuCommand below are separate events with separate fields.
        /// </summary>
        public event _DCell2000Events_MenuStartEventHandler MenuStart {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.menuStartHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.menuStartHandler -= value;
            }
        }
        
        public event _DCell2000Events_MenuCommandEventHandler MenuCommand {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.menuCommandHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.menuCommandHandler -= value;
            }
        }
        
        /// <summary>
        /// QueryFuncGuide and FuncGuide below keep separate handler lists, and AllowChartGuide is
        /// separate from both.
        /// </summary>
        public event _DCell2000Events_QueryFuncGuideEventHandler QueryFuncGuide {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.queryFuncGuideHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.queryFuncGuideHandler -= value;
            }
        }
        
        public event _DCell2000Events_FuncGuideEventHandler FuncGuide {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.funcGuideHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.funcGuideHandler -= value;
            }
        }
        
        public event _DCell2000Events_CalcFuncEventHandler CalcFunc {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.calcFuncHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.calcFuncHandler -= value;
            }
        }
        
        public event _DCell2000Events_ButtonCellClickedEventHandler ButtonCellClicked {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.buttonCellClickedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.buttonCellClickedHandler -= value;
            }
        }
        
        /// <summary>
        /// AllowMerge follows the same add and remove rules as the other Allow events.
        /// </summary>
        public event _DCell2000Events_AllowMergeEventHandler AllowMerge {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.allowMergeHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.allowMergeHandler -= value;
            }
        }
        
        /// <summary>
        /// The name AllowDropEvent avoids a clash with the AllowDrop property that Control already
        /// declares.
        /// </summary>
        public event _DCell2000Events_AllowDropEventHandler AllowDropEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.allowDropHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.allowDropHandler -= value;
            }
        }
        
        /// <summary>
        /// Passes all three arguments to ocx in the order received. The MgFloat it gets back is
        /// returned as is, without any check, so callers get exactly what the control returns.
        /// </summary>
        public virtual CELL50LibU.MgFloat GetChart(int sheetIndex, string chartName, int floatType) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("GetChart", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The result goes into a local first and is then returned; nothing happens between the
            // two steps.
            CELL50LibU.MgFloat retVal = this.ocx.GetChart(sheetIndex, chartName, floatType);
            return retVal;
        }
        
        /// <summary>
        /// Returns the control's int result unchanged; this wrapper attaches no meaning to the
        /// value and does not turn any value into an exception.
        /// </summary>
        public virtual int DeleteSheetChart(int sheetIndex, string chartName) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DeleteSheetChart", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DeleteSheetChart(sheetIndex, chartName);
            return retVal;
        }
        
        /// <summary>
        /// Takes no arguments and still runs the same ocx guard, so it throws with the MethodInvoke
        /// kind when ocx is null.
        /// </summary>
        public virtual CELL50LibU.CellPlus GetCellPlus2() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("GetCellPlus2", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            CELL50LibU.CellPlus retVal = this.ocx.GetCellPlus2();
            return retVal;
        }
        
        /// <summary>
        /// Passes the five arguments straight through. Nothing here checks filepath or printer, so
        /// null or empty strings reach the control unchanged, and start and count are not
        /// range-checked.
        /// </summary>
        public virtual int ExportPdfByPrinter(string filepath, int sheet, int start, int count, string printer) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("ExportPdfByPrinter", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.ExportPdfByPrinter(filepath, sheet, start, count, printer);
            return retVal;
        }
        
        /// <summary>
        /// The arguments go in the order column, row, sheet, the same order the two
        /// figure-correction methods below use.
        /// </summary>
        public virtual int GetCellSignDigital(int col, int row, int sheet) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("GetCellSignDigital", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetCellSignDigital(col, row, sheet);
            return retVal;
        }
        
        /// <summary>
        /// Returns nothing, so a caller who needs to confirm the change must read it back with
        /// GetCellFigureCorrection using the same column, row and sheet.
        /// </summary>
        public virtual void SetCellFigureCorrection(int col, int row, int sheet, int type) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("SetCellFigureCorrection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellFigureCorrection(col, row, sheet, type);
        }
        
        /// <summary>
        /// Reads the value for the cell given as column, row, sheet and returns the control's int
        /// unchanged. This is the read half of the pair with SetCellFigureCorrection above.
        /// </summary>
        public virtual int GetCellFigureCorrection(int col, int row, int sheet) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("GetCellFigureCorrection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetCellFigureCorrection(col, row, sheet);
            return retVal;
        }
    }
}
