namespace AxCELL50LibU
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using CellStandIn;

    /// <summary>
    /// The part of AxCell that creates and connects the control. Mono cannot host the ActiveX control (AxHost never
    /// creates it, so the shipped AttachInterfaces and CreateSink are not reached), so AxCell hosts the managed
    /// stand-in CellOcx (stubs/CellStandIn): it becomes `ocx`, the wrappers reach it by name at run time, its window
    /// fills AxCell, and its events come through the shipped AxCellEventMulticaster.
    /// </summary>
    public partial class AxCell : AxHost
    {
        /// <summary>
        /// The control object. Typed dynamic so every wrapper binds by name to the stand-in's method of the
        /// _DCell2000 signature.
        /// </summary>
        private dynamic ocx;

        private AxCellEventMulticaster eventMulticaster;

        /// <summary>
        /// Connection of the shipped CreateSink. Never made here: on Mono a ConnectionPointCookie's finalizer throws and
        /// ends the process.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        public AxCell() : base(typeof(CellOcx).GUID.ToString())
        {
            CellOcx control = new CellOcx();
            this.ocx = control;
            this.eventMulticaster = new AxCellEventMulticaster(this);
            control.Advise(this.eventMulticaster);
            control.View.Dock = DockStyle.Fill;
            this.Controls.Add(control.View);
        }

        #region Handlers of the events (the accessors add to the first name, the Raise methods read the second)

        private _DCell2000Events_CellsChangedEventHandler cellsChangedHandler;
        private _DCell2000Events_CellsChangedEventHandler OnCellsChanged => this.cellsChangedHandler;

        private _DCell2000Events_AllowEditSheetLabelEventHandler allowEditSheetLabelHandler;
        private _DCell2000Events_AllowEditSheetLabelEventHandler OnAllowEditSheetLabel => this.allowEditSheetLabelHandler;

        private _DCell2000Events_ChangeCellEventHandler changeCellHandler;
        private _DCell2000Events_ChangeCellEventHandler OnChangeCell => this.changeCellHandler;

        private _DCell2000Events_CompageExpandedEventHandler compageExpandedHandler;
        private _DCell2000Events_CompageExpandedEventHandler OnCompageExpanded => this.compageExpandedHandler;

        private _DCell2000Events_ChartItemActivedEventHandler chartItemActivedHandler;
        private _DCell2000Events_ChartItemActivedEventHandler OnChartItemActived => this.chartItemActivedHandler;

        private _DCell2000Events_ChartSeriesActivedEventHandler chartSeriesActivedHandler;
        private _DCell2000Events_ChartSeriesActivedEventHandler OnChartSeriesActived => this.chartSeriesActivedHandler;

        private _DCell2000Events_OnBeforePrintOnePageEventHandler onBeforePrintOnePageHandler;
        private _DCell2000Events_OnBeforePrintOnePageEventHandler OnOnBeforePrintOnePage => this.onBeforePrintOnePageHandler;

        private EventHandler onAfterPrintOnePageHandler;
        private EventHandler OnOnAfterPrintOnePage => this.onAfterPrintOnePageHandler;

        private _DCell2000Events_CalcFuncExEventHandler calcFuncExHandler;
        private _DCell2000Events_CalcFuncExEventHandler OnCalcFuncEx => this.calcFuncExHandler;

        private _DCell2000Events_DroptreeItemSelectedEventHandler droptreeItemSelectedHandler;
        private _DCell2000Events_DroptreeItemSelectedEventHandler OnDroptreeItemSelected => this.droptreeItemSelectedHandler;

        private _DCell2000Events_FormulaEditEventHandler formulaEditHandler;
        private _DCell2000Events_FormulaEditEventHandler OnFormulaEdit => this.formulaEditHandler;

        private _DCell2000Events_OnAddFloatImageEventHandler onAddFloatImageHandler;
        private _DCell2000Events_OnAddFloatImageEventHandler OnOnAddFloatImage => this.onAddFloatImageHandler;

        private _DCell2000Events_OnDelFloatImageEventHandler onDelFloatImageHandler;
        private _DCell2000Events_OnDelFloatImageEventHandler OnOnDelFloatImage => this.onDelFloatImageHandler;

        private _DCell2000Events_OnSelectFloatImageEventHandler onSelectFloatImageHandler;
        private _DCell2000Events_OnSelectFloatImageEventHandler OnOnSelectFloatImage => this.onSelectFloatImageHandler;

        private _DCell2000Events_InputCellFormulaEventHandler inputCellFormulaHandler;
        private _DCell2000Events_InputCellFormulaEventHandler OnInputCellFormula => this.inputCellFormulaHandler;

        private _DCell2000Events_ChartItemSelectedEventHandler chartItemSelectedHandler;
        private _DCell2000Events_ChartItemSelectedEventHandler OnChartItemSelected => this.chartItemSelectedHandler;

        private _DCell2000Events_OnCopyEventHandler onCopyHandler;
        private _DCell2000Events_OnCopyEventHandler OnOnCopy => this.onCopyHandler;

        private _DCell2000Events_OnCutEventHandler onCutHandler;
        private _DCell2000Events_OnCutEventHandler OnOnCut => this.onCutHandler;

        private _DCell2000Events_OnPasteEventHandler onPasteHandler;
        private _DCell2000Events_OnPasteEventHandler OnOnPaste => this.onPasteHandler;

        private _DCell2000Events_KeyDown2EventHandler keyDown2Handler;
        private _DCell2000Events_KeyDown2EventHandler OnKeyDown2 => this.keyDown2Handler;

        private _DCell2000Events_OnCharEventHandler onCharHandler;
        private _DCell2000Events_OnCharEventHandler OnOnChar => this.onCharHandler;

        private _DCell2000Events_PagesetFinishEventHandler pagesetFinishHandler;
        private _DCell2000Events_PagesetFinishEventHandler OnPagesetFinish => this.pagesetFinishHandler;

        private _DCell2000Events_StartExtendEventHandler startExtendHandler;
        private _DCell2000Events_StartExtendEventHandler OnStartExtend => this.startExtendHandler;

        private _DCell2000Events_EndSizeRowEventHandler endSizeRowHandler;
        private _DCell2000Events_EndSizeRowEventHandler OnEndSizeRow => this.endSizeRowHandler;

        private _DCell2000Events_EndSizeColEventHandler endSizeColHandler;
        private _DCell2000Events_EndSizeColEventHandler OnEndSizeCol => this.endSizeColHandler;

        private _DCell2000Events_AfterPasteEventHandler afterPasteHandler;
        private _DCell2000Events_AfterPasteEventHandler OnAfterPaste => this.afterPasteHandler;

        private _DCell2000Events_EndExtendEventHandler endExtendHandler;
        private _DCell2000Events_EndExtendEventHandler OnEndExtend => this.endExtendHandler;

        private _DCell2000Events_BeforeSheetChangeEventHandler beforeSheetChangeHandler;
        private _DCell2000Events_BeforeSheetChangeEventHandler OnBeforeSheetChange => this.beforeSheetChangeHandler;

        private _DCell2000Events_KeyUpEventHandler keyUpHandler;
        private _DCell2000Events_KeyUpEventHandler OnKeyUpEvent => this.keyUpHandler;

        private _DCell2000Events_KeyDownEventHandler keyDownHandler;
        private _DCell2000Events_KeyDownEventHandler OnKeyDownEvent => this.keyDownHandler;

        private _DCell2000Events_OnEventEventHandler onEventHandler;
        private _DCell2000Events_OnEventEventHandler OnOnEvent => this.onEventHandler;

        private _DCell2000Events_OnDrawCellEventHandler onDrawCellHandler;
        private _DCell2000Events_OnDrawCellEventHandler OnOnDrawCell => this.onDrawCellHandler;

        private _DCell2000Events_EndCalcCellEventHandler endCalcCellHandler;
        private _DCell2000Events_EndCalcCellEventHandler OnEndCalcCell => this.endCalcCellHandler;

        private _DCell2000Events_DropCellSelectedEventHandler dropCellSelectedHandler;
        private _DCell2000Events_DropCellSelectedEventHandler OnDropCellSelected => this.dropCellSelectedHandler;

        private _DCell2000Events_CheckCellChangedEventHandler checkCellChangedHandler;
        private _DCell2000Events_CheckCellChangedEventHandler OnCheckCellChanged => this.checkCellChangedHandler;

        private _DCell2000Events_AllowMoveEventHandler allowMoveHandler;
        private _DCell2000Events_AllowMoveEventHandler OnAllowMove => this.allowMoveHandler;

        private _DCell2000Events_AllowSizeColEventHandler allowSizeColHandler;
        private _DCell2000Events_AllowSizeColEventHandler OnAllowSizeCol => this.allowSizeColHandler;

        private _DCell2000Events_AllowInputFormulaEventHandler allowInputFormulaHandler;
        private _DCell2000Events_AllowInputFormulaEventHandler OnAllowInputFormula => this.allowInputFormulaHandler;

        private _DCell2000Events_AllowEditCellEventHandler allowEditCellHandler;
        private _DCell2000Events_AllowEditCellEventHandler OnAllowEditCell => this.allowEditCellHandler;

        private _DCell2000Events_AllowDelCellEventHandler allowDelCellHandler;
        private _DCell2000Events_AllowDelCellEventHandler OnAllowDelCell => this.allowDelCellHandler;

        private _DCell2000Events_AllowChartGuideEventHandler allowChartGuideHandler;
        private _DCell2000Events_AllowChartGuideEventHandler OnAllowChartGuide => this.allowChartGuideHandler;

        private _DCell2000Events_LeftColChangeEventHandler leftColChangeHandler;
        private _DCell2000Events_LeftColChangeEventHandler OnLeftColChange => this.leftColChangeHandler;

        private _DCell2000Events_TopRowChangeEventHandler topRowChangeHandler;
        private _DCell2000Events_TopRowChangeEventHandler OnTopRowChange => this.topRowChangeHandler;

        private _DCell2000Events_MouseLClickEventHandler mouseLClickHandler;
        private _DCell2000Events_MouseLClickEventHandler OnMouseLClick => this.mouseLClickHandler;

        private _DCell2000Events_MouseRClickEventHandler mouseRClickHandler;
        private _DCell2000Events_MouseRClickEventHandler OnMouseRClick => this.mouseRClickHandler;

        private _DCell2000Events_MouseDClickEventHandler mouseDClickHandler;
        private _DCell2000Events_MouseDClickEventHandler OnMouseDClick => this.mouseDClickHandler;

        private _DCell2000Events_MouseMovingEventHandler mouseMovingHandler;
        private _DCell2000Events_MouseMovingEventHandler OnMouseMoving => this.mouseMovingHandler;

        private _DCell2000Events_EditFinishEventHandler editFinishHandler;
        private _DCell2000Events_EditFinishEventHandler OnEditFinish => this.editFinishHandler;

        private _DCell2000Events_AllowSizeRowEventHandler allowSizeRowHandler;
        private _DCell2000Events_AllowSizeRowEventHandler OnAllowSizeRow => this.allowSizeRowHandler;

        private _DCell2000Events_SheetChangedEventHandler sheetChangedHandler;
        private _DCell2000Events_SheetChangedEventHandler OnSheetChanged => this.sheetChangedHandler;

        private _DCell2000Events_InputFormulaEventHandler inputFormulaHandler;
        private _DCell2000Events_InputFormulaEventHandler OnInputFormula => this.inputFormulaHandler;

        private _DCell2000Events_SpinCellScrolledEventHandler spinCellScrolledHandler;
        private _DCell2000Events_SpinCellScrolledEventHandler OnSpinCellScrolled => this.spinCellScrolledHandler;

        private _DCell2000Events_StartPrintDocEventHandler startPrintDocHandler;
        private _DCell2000Events_StartPrintDocEventHandler OnStartPrintDoc => this.startPrintDocHandler;

        private _DCell2000Events_EndPrintDocEventHandler endPrintDocHandler;
        private _DCell2000Events_EndPrintDocEventHandler OnEndPrintDoc => this.endPrintDocHandler;

        private _DCell2000Events_RadioCellChangedEventHandler radioCellChangedHandler;
        private _DCell2000Events_RadioCellChangedEventHandler OnRadioCellChanged => this.radioCellChangedHandler;

        private _DCell2000Events_SelChangedEventHandler selChangedHandler;
        private _DCell2000Events_SelChangedEventHandler OnSelChanged => this.selChangedHandler;

        private _DCell2000Events_PrintFromPreviewEventHandler printFromPreviewHandler;
        private _DCell2000Events_PrintFromPreviewEventHandler OnPrintFromPreview => this.printFromPreviewHandler;

        private _DCell2000Events_MenuStartEventHandler menuStartHandler;
        private _DCell2000Events_MenuStartEventHandler OnMenuStart => this.menuStartHandler;

        private _DCell2000Events_MenuCommandEventHandler menuCommandHandler;
        private _DCell2000Events_MenuCommandEventHandler OnMenuCommand => this.menuCommandHandler;

        private _DCell2000Events_QueryFuncGuideEventHandler queryFuncGuideHandler;
        private _DCell2000Events_QueryFuncGuideEventHandler OnQueryFuncGuide => this.queryFuncGuideHandler;

        private _DCell2000Events_FuncGuideEventHandler funcGuideHandler;
        private _DCell2000Events_FuncGuideEventHandler OnFuncGuide => this.funcGuideHandler;

        private _DCell2000Events_CalcFuncEventHandler calcFuncHandler;
        private _DCell2000Events_CalcFuncEventHandler OnCalcFunc => this.calcFuncHandler;

        private _DCell2000Events_ButtonCellClickedEventHandler buttonCellClickedHandler;
        private _DCell2000Events_ButtonCellClickedEventHandler OnButtonCellClicked => this.buttonCellClickedHandler;

        private _DCell2000Events_AllowMergeEventHandler allowMergeHandler;
        private _DCell2000Events_AllowMergeEventHandler OnAllowMerge => this.allowMergeHandler;

        private _DCell2000Events_AllowDropEventHandler allowDropHandler;
        private _DCell2000Events_AllowDropEventHandler OnAllowDropEvent => this.allowDropHandler;

        #endregion

        #region AxHost members that throw on Mono, or skip Control's message handling, run Control's own code (see stubs/CellStandIn/ControlBaseCall.cs)

        private static readonly Action<Control> controlCreateHandle = ControlBaseCall.Bind<Action<Control>>("CreateHandle");
        private static readonly Action<Control, bool> controlSetVisibleCore = ControlBaseCall.Bind<Action<Control, bool>>("SetVisibleCore", typeof(bool));
        private static readonly Action<Control, EventArgs> controlOnHandleCreated = ControlBaseCall.Bind<Action<Control, EventArgs>>("OnHandleCreated", typeof(EventArgs));
        private static readonly Action<Control, EventArgs> controlOnLostFocus = ControlBaseCall.Bind<Action<Control, EventArgs>>("OnLostFocus", typeof(EventArgs));
        private static readonly Func<Control, char, bool> controlIsInputChar = ControlBaseCall.Bind<Func<Control, char, bool>>("IsInputChar", typeof(char));
        private static readonly Func<Control, char, bool> controlProcessMnemonic = ControlBaseCall.Bind<Func<Control, char, bool>>("ProcessMnemonic", typeof(char));
        private static readonly ControlMessageFunc controlPreProcessMessage = ControlBaseCall.Bind<ControlMessageFunc>("PreProcessMessage", typeof(Message).MakeByRefType());
        private static readonly ControlMessageAction controlWndProc = ControlBaseCall.Bind<ControlMessageAction>("WndProc", typeof(Message).MakeByRefType());
        private static readonly Action<Control, ISite> controlSetSite = ControlBaseCall.Bind<Action<Control, ISite>>("set_Site", typeof(ISite));

        protected override void CreateHandle()
        {
            controlCreateHandle(this);
        }

        protected override void SetVisibleCore(bool value)
        {
            controlSetVisibleCore(this, value);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            controlOnHandleCreated(this, e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            controlOnLostFocus(this, e);
        }

        protected override bool IsInputChar(char charCode)
        {
            return controlIsInputChar(this, charCode);
        }

        protected override bool ProcessMnemonic(char charCode)
        {
            return controlProcessMnemonic(this, charCode);
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            return controlPreProcessMessage(this, ref msg);
        }

        protected override void WndProc(ref Message m)
        {
            controlWndProc(this, ref m);
        }

        public override ISite Site
        {
            set { controlSetSite(this, value); }
        }

        #endregion
    }
}
