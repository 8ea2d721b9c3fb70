/*
 * Routes callbacks that arrive through the _DCell2000Events interface to ordinary .NET delegates.
 * One sink object holds a public delegate field for each callback. Each interface method checks
 * its own field and, when a delegate is set, invokes it with the same arguments, including
 * by-reference ones, so a handler's writes flow back to whoever called the interface method. When
 * a field is null the call does nothing, and any ref argument keeps the value the caller passed
 * in. The fields start out null and are wired by plain assignment, so no method relies on another
 * having run first.
 */
namespace CELL50LibU
{

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface for this type,
    /// so a COM client reaches it only through the interfaces it implements, here _DCell2000Events.
    /// FHidden marks the type as hidden in the exported type library.
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _DCell2000Events_SinkHelper : _DCell2000Events
    {
        
        /// <summary>
        /// Integer slot set to 0 by the constructor. Nothing in this class reads or writes it after
        /// that, so its later value depends entirely on the code that holds the sink.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// This is a plain public delegate field, not an event, so assigning to it replaces any
        /// handler already stored. Combining with += builds a multicast delegate whose members run
        /// in the order they were added. A null value means no handler and turns the matching
        /// method into a no-op.
        /// </summary>
        public _DCell2000Events_CellsChangedEventHandler m_CellsChangedDelegate;

        public _DCell2000Events_AllowEditSheetLabelEventHandler m_AllowEditSheetLabelDelegate;

        public _DCell2000Events_ChangeCellEventHandler m_ChangeCellDelegate;

        public _DCell2000Events_CompageExpandedEventHandler m_CompageExpandedDelegate;

        public _DCell2000Events_ChartItemActivedEventHandler m_ChartItemActivedDelegate;

        public _DCell2000Events_ChartSeriesActivedEventHandler m_ChartSeriesActivedDelegate;

        public _DCell2000Events_OnBeforePrintOnePageEventHandler m_OnBeforePrintOnePageDelegate;

        public _DCell2000Events_OnAfterPrintOnePageEventHandler m_OnAfterPrintOnePageDelegate;

        public _DCell2000Events_CalcFuncExEventHandler m_CalcFuncExDelegate;

        public _DCell2000Events_DroptreeItemSelectedEventHandler m_DroptreeItemSelectedDelegate;

        public _DCell2000Events_FormulaEditEventHandler m_FormulaEditDelegate;

        public _DCell2000Events_OnAddFloatImageEventHandler m_OnAddFloatImageDelegate;

        public _DCell2000Events_OnDelFloatImageEventHandler m_OnDelFloatImageDelegate;

        public _DCell2000Events_OnSelectFloatImageEventHandler m_OnSelectFloatImageDelegate;

        public _DCell2000Events_InputCellFormulaEventHandler m_InputCellFormulaDelegate;

        public _DCell2000Events_ChartItemSelectedEventHandler m_ChartItemSelectedDelegate;

        /// <summary>
        /// When a multicast delegate is stored in a field whose callback has a ref parameter, every
        /// member receives the same variable in turn. A later handler therefore sees, and can
        /// overwrite, what an earlier one wrote, and the caller reads whatever the last handler
        /// left.
        /// </summary>
        public _DCell2000Events_OnCopyEventHandler m_OnCopyDelegate;

        public _DCell2000Events_OnCutEventHandler m_OnCutDelegate;

        public _DCell2000Events_OnPasteEventHandler m_OnPasteDelegate;

        public _DCell2000Events_KeyDown2EventHandler m_KeyDown2Delegate;

        public _DCell2000Events_OnCharEventHandler m_OnCharDelegate;

        public _DCell2000Events_PagesetFinishEventHandler m_PagesetFinishDelegate;

        public _DCell2000Events_StartExtendEventHandler m_StartExtendDelegate;

        public _DCell2000Events_EndSizeRowEventHandler m_EndSizeRowDelegate;

        public _DCell2000Events_EndSizeColEventHandler m_EndSizeColDelegate;

        public _DCell2000Events_AfterPasteEventHandler m_AfterPasteDelegate;

        public _DCell2000Events_EndExtendEventHandler m_EndExtendDelegate;

        public _DCell2000Events_BeforeSheetChangeEventHandler m_BeforeSheetChangeDelegate;

        public _DCell2000Events_KeyUpEventHandler m_KeyUpDelegate;

        public _DCell2000Events_KeyDownEventHandler m_KeyDownDelegate;

        public _DCell2000Events_OnEventEventHandler m_OnEventDelegate;

        public _DCell2000Events_OnDrawCellEventHandler m_OnDrawCellDelegate;

        public _DCell2000Events_EndCalcCellEventHandler m_EndCalcCellDelegate;

        public _DCell2000Events_DropCellSelectedEventHandler m_DropCellSelectedDelegate;

        public _DCell2000Events_CheckCellChangedEventHandler m_CheckCellChangedDelegate;

        public _DCell2000Events_AllowMoveEventHandler m_AllowMoveDelegate;

        public _DCell2000Events_AllowSizeColEventHandler m_AllowSizeColDelegate;

        public _DCell2000Events_AllowInputFormulaEventHandler m_AllowInputFormulaDelegate;

        public _DCell2000Events_AllowEditCellEventHandler m_AllowEditCellDelegate;

        public _DCell2000Events_AllowDelCellEventHandler m_AllowDelCellDelegate;

        public _DCell2000Events_AllowChartGuideEventHandler m_AllowChartGuideDelegate;

        public _DCell2000Events_LeftColChangeEventHandler m_LeftColChangeDelegate;

        public _DCell2000Events_TopRowChangeEventHandler m_TopRowChangeDelegate;

        public _DCell2000Events_MouseLClickEventHandler m_MouseLClickDelegate;

        public _DCell2000Events_MouseRClickEventHandler m_MouseRClickDelegate;

        public _DCell2000Events_MouseDClickEventHandler m_MouseDClickDelegate;

        public _DCell2000Events_MouseMovingEventHandler m_MouseMovingDelegate;

        public _DCell2000Events_EditFinishEventHandler m_EditFinishDelegate;

        public _DCell2000Events_AllowSizeRowEventHandler m_AllowSizeRowDelegate;

        public _DCell2000Events_SheetChangedEventHandler m_SheetChangedDelegate;

        public _DCell2000Events_InputFormulaEventHandler m_InputFormulaDelegate;

        public _DCell2000Events_SpinCellScrolledEventHandler m_SpinCellScrolledDelegate;

        public _DCell2000Events_StartPrintDocEventHandler m_StartPrintDocDelegate;

        public _DCell2000Events_EndPrintDocEventHandler m_EndPrintDocDelegate;

        public _DCell2000Events_RadioCellChangedEventHandler m_RadioCellChangedDelegate;

        public _DCell2000Events_SelChangedEventHandler m_SelChangedDelegate;

        public _DCell2000Events_PrintFromPreviewEventHandler m_PrintFromPreviewDelegate;

        public _DCell2000Events_MenuStartEventHandler m_MenuStartDelegate;

        public _DCell2000Events_MenuCommandEventHandler m_MenuCommandDelegate;

        public _DCell2000Events_QueryFuncGuideEventHandler m_QueryFuncGuideDelegate;

        public _DCell2000Events_FuncGuideEventHandler m_FuncGuideDelegate;

        public _DCell2000Events_CalcFuncEventHandler m_CalcFuncDelegate;

        public _DCell2000Events_ButtonCellClickedEventHandler m_ButtonCellClickedDelegate;

        public _DCell2000Events_AllowMergeEventHandler m_AllowMergeDelegate;

        public _DCell2000Events_AllowDropEventHandler m_AllowDropDelegate;
        #region Methods

        /// <summary>
        /// All six integers go to the handler unchanged. There are no range checks or conversions
        /// here, so zero or negative values reach the handler exactly as the interface caller
        /// supplied them.
        /// </summary>
        public void CellsChanged(int nSheet, int nRow, int nCol, int nAbsRow, int nAbsCol, int nCount)
        {
            // With no handler assigned, nothing is invoked and no exception is thrown. The method
            // returns void either way, so the caller cannot tell whether a handler ran.
            if ((this.m_CellsChangedDelegate != null))
            {
                this.m_CellsChangedDelegate(nSheet, nRow, nCol, nAbsRow, nAbsCol, nCount);
                return;
            }
        }

        /// <summary>
        /// nAllowEdit passes straight through by reference, so the caller reads back whatever the
        /// handler assigns. For example, if the caller passes 1 and the handler sets 0, the caller
        /// sees 0. With no handler the variable is untouched and the caller's 1 stands.
        /// </summary>
        public void AllowEditSheetLabel(int nSheet, ref int nAllowEdit)
        {
            if ((this.m_AllowEditSheetLabelDelegate != null))
            {
                this.m_AllowEditSheetLabelDelegate(nSheet, ref nAllowEdit);
                return;
            }
        }

        /// <summary>
        /// The string reference is handed on as received, so a null value reaches the handler as
        /// null. Any null handling belongs to the handler, not to this method.
        /// </summary>
        public void ChangeCell(int nRow, int nCol, string value)
        {
            if ((this.m_ChangeCellDelegate != null))
            {
                this.m_ChangeCellDelegate(nRow, nCol, value);
                return;
            }
        }

        /// <summary>
        /// The four page-related ints are forwarded positionally. nPageNo and nNowPageNo are
        /// separate arguments, and the handler must read them by position.
        /// </summary>
        public void CompageExpanded(int nIndex, int nPageNo, int nTotalPageCount, int nNowPageNo)
        {
            if ((this.m_CompageExpandedDelegate != null))
            {
                this.m_CompageExpandedDelegate(nIndex, nPageNo, nTotalPageCount, nNowPageNo);
                return;
            }
        }

        public void ChartItemActived(int nSheet, int nChart, int nIndex)
        {
            if ((this.m_ChartItemActivedDelegate != null))
            {
                this.m_ChartItemActivedDelegate(nSheet, nChart, nIndex);
                return;
            }
        }

        /// <summary>
        /// Five ints go through positionally. Compared with ChartItemActived, it adds the series
        /// and point indexes after the same first three values.
        /// </summary>
        public void ChartSeriesActived(
            int nSheet, 
            int nChart, 
            int nIndex, 
            int nSeriesIndex, 
            int nPointIndex)
        {
            if ((this.m_ChartSeriesActivedDelegate != null))
            {
                this.m_ChartSeriesActivedDelegate(nSheet, nChart, nIndex, nSeriesIndex, nPointIndex);
                return;
            }
        }

        /// <summary>
        /// Both values arrive as plain 32-bit ints and are forwarded without conversion. Any use of
        /// them as window or device-context handles is left to the handler.
        /// </summary>
        public void OnBeforePrintOnePage(int hWnd, int hPrintDC)
        {
            if ((this.m_OnBeforePrintOnePageDelegate != null))
            {
                this.m_OnBeforePrintOnePageDelegate(hWnd, hPrintDC);
                return;
            }
        }

        /// <summary>
        /// With no arguments there is nothing to forward. The handler is called when set, and the
        /// call is skipped otherwise.
        /// </summary>
        public void OnAfterPrintOnePage()
        {
            if ((this.m_OnAfterPrintOnePageDelegate != null))
            {
                this.m_OnAfterPrintOnePageDelegate();
                return;
            }
        }

        /// <summary>
        /// The six values reach the handler in exactly this order, with nSheetTo after nParamCount
        /// rather than beside nSheetFrom. A handler must therefore read them by position, not by
        /// how the names pair up.
        /// </summary>
        public void CalcFuncEx(
            int nCalcMode, 
            int nSheet, 
            int nSheetFrom, 
            string bstrFountionName, 
            int nParamCount, 
            int nSheetTo)
        {
            if ((this.m_CalcFuncExDelegate != null))
            {
                this.m_CalcFuncExDelegate(nCalcMode, nSheet, nSheetFrom, bstrFountionName, nParamCount, nSheetTo);
                return;
            }
        }

        /// <summary>
        /// This is the only ref bool parameter in the class; the other ref parameters are int,
        /// short or string. The handler writes true or false directly. The caller reads back the
        /// handler's final assignment, or its own value if no handler is set.
        /// </summary>
        public void DroptreeItemSelected(
            int nSheet, 
            int nRow, 
            int nCol, 
            string Item, 
            ref bool bUseDefault)
        {
            if ((this.m_DroptreeItemSelectedDelegate != null))
            {
                this.m_DroptreeItemSelectedDelegate(nSheet, nRow, nCol, Item, ref bUseDefault);
                return;
            }
        }

        public void FormulaEdit(int nSheet, int nRow, string FormulaStr)
        {
            if ((this.m_FormulaEditDelegate != null))
            {
                this.m_FormulaEditDelegate(nSheet, nRow, FormulaStr);
                return;
            }
        }

        /// <summary>
        /// This has the same argument shape as OnDelFloatImage and OnSelectFloatImage, but each of
        /// the three reads its own delegate field. Assigning a handler for one does not wire the
        /// others.
        /// </summary>
        public void OnAddFloatImage(int nIndex, string bstrFileName, int nSheet)
        {
            if ((this.m_OnAddFloatImageDelegate != null))
            {
                this.m_OnAddFloatImageDelegate(nIndex, bstrFileName, nSheet);
                return;
            }
        }

        public void OnDelFloatImage(int nIndex, string bstrFileName, int nSheet)
        {
            if ((this.m_OnDelFloatImageDelegate != null))
            {
                this.m_OnDelFloatImageDelegate(nIndex, bstrFileName, nSheet);
                return;
            }
        }

        public void OnSelectFloatImage(int nIndex, string bstrFileName, int nSheet)
        {
            if ((this.m_OnSelectFloatImageDelegate != null))
            {
                this.m_OnSelectFloatImageDelegate(nIndex, bstrFileName, nSheet);
                return;
            }
        }

        public void InputCellFormula(int nSheet, int nRow, int nCol, string bstrFormula)
        {
            if ((this.m_InputCellFormulaDelegate != null))
            {
                this.m_InputCellFormulaDelegate(nSheet, nRow, nCol, bstrFormula);
                return;
            }
        }

        public void ChartItemSelected(
            int nSheet, 
            int nChart, 
            int nItem, 
            int nItemIndex)
        {
            if ((this.m_ChartItemSelectedDelegate != null))
            {
                this.m_ChartItemSelectedDelegate(nSheet, nChart, nItem, nItemIndex);
                return;
            }
        }

        /// <summary>
        /// bCopy is an int passed by reference, and the handler's write returns to the caller. If
        /// the caller passes 1 and the handler stores 0, the caller reads 0. With no handler
        /// assigned, the caller still reads 1.
        /// </summary>
        public void OnCopy(int nSheet, int nRow, int nCol, int nCount, ref int bCopy)
        {
            if ((this.m_OnCopyDelegate != null))
            {
                this.m_OnCopyDelegate(nSheet, nRow, nCol, nCount, ref bCopy);
                return;
            }
        }

        public void OnCut(int nSheet, int nRow, int nCol, int nCount, ref int bCut)
        {
            if ((this.m_OnCutDelegate != null))
            {
                this.m_OnCutDelegate(nSheet, nRow, nCol, nCount, ref bCut);
                return;
            }
        }

        /// <summary>
        /// Unlike OnCopy and OnCut, this callback carries no column or count, only sheet, row and
        /// the ref flag. Its handler delegate therefore has a three-parameter shape.
        /// </summary>
        public void OnPaste(int nSheet, int nRow, ref int bPaste)
        {
            if ((this.m_OnPasteDelegate != null))
            {
                this.m_OnPasteDelegate(nSheet, nRow, ref bPaste);
                return;
            }
        }

        /// <summary>
        /// KeyDown2 and KeyDown use separate fields and different signatures. This one carries
        /// sheet, absolute row and column, key code, shift state and a ref int, while KeyDown
        /// carries only a ref short and a short. Wiring one never triggers the other.
        /// </summary>
        public void KeyDown2(int nSheet, int nAbsRow, int nAbsCol, int nKeyCode, int nShift, ref int bEnd)
        {
            if ((this.m_KeyDown2Delegate != null))
            {
                this.m_KeyDown2Delegate(nSheet, nAbsRow, nAbsCol, nKeyCode, nShift, ref bEnd);
                return;
            }
        }

        public void OnChar(
            int nSheet, 
            int nRow, 
            int nCol, 
            int nOnCode, 
            ref int bEnd)
        {
            if ((this.m_OnCharDelegate != null))
            {
                this.m_OnCharDelegate(nSheet, nRow, nCol, nOnCode, ref bEnd);
                return;
            }
        }

        public void PagesetFinish(int hPrintDC)
        {
            if ((this.m_PagesetFinishDelegate != null))
            {
                this.m_PagesetFinishDelegate(hPrintDC);
                return;
            }
        }

        public void StartExtend(
            int nSheet, 
            int nRow, 
            int nCol, 
            int nCount, 
            int nMoveType)
        {
            if ((this.m_StartExtendDelegate != null))
            {
                this.m_StartExtendDelegate(nSheet, nRow, nCol, nCount, nMoveType);
                return;
            }
        }

        /// <summary>
        /// EndSizeRow and EndSizeCol mirror each other (sheet, index, new size) but read different
        /// fields. Each needs its own handler.
        /// </summary>
        public void EndSizeRow(int nSheet, int nRow, int nHeight)
        {
            if ((this.m_EndSizeRowDelegate != null))
            {
                this.m_EndSizeRowDelegate(nSheet, nRow, nHeight);
                return;
            }
        }

        public void EndSizeCol(int nSheet, int nCol, int nWidth)
        {
            if ((this.m_EndSizeColDelegate != null))
            {
                this.m_EndSizeColDelegate(nSheet, nCol, nWidth);
                return;
            }
        }

        public void AfterPaste(
            int nSheet, 
            int nSheetFrom, 
            int nRow, 
            int nCol, 
            int nCount)
        {
            if ((this.m_AfterPasteDelegate != null))
            {
                this.m_AfterPasteDelegate(nSheet, nSheetFrom, nRow, nCol, nCount);
                return;
            }
        }

        public void EndExtend(
            int nSheet, 
            int nRow, 
            int nCol, 
            int nCount, 
            int nMoveType)
        {
            if ((this.m_EndExtendDelegate != null))
            {
                this.m_EndExtendDelegate(nSheet, nRow, nCol, nCount, nMoveType);
                return;
            }
        }

        /// <summary>
        /// nNewSheet comes first and nOldSheet second here, the reverse of SheetChanged, which
        /// takes nSheetFrom then nSheetTo. A handler reused for both must not assume the same
        /// order.
        /// </summary>
        public void BeforeSheetChange(int nNewSheet, int nOldSheet)
        {
            if ((this.m_BeforeSheetChangeDelegate != null))
            {
                this.m_BeforeSheetChangeDelegate(nNewSheet, nOldSheet);
                return;
            }
        }

        public void KeyUp(
            int nSheet, 
            int nAbsRow, 
            int nAbsCol, 
            int nKeyCode, 
            int nShift)
        {
            if ((this.m_KeyUpDelegate != null))
            {
                this.m_KeyUpDelegate(nSheet, nAbsRow, nAbsCol, nKeyCode, nShift);
                return;
            }
        }

        /// <summary>
        /// nCode is a ref short, so a handler can replace the key code and the caller reads the
        /// replacement back. Because of the short type, any replacement lies between -32768 and
        /// 32767.
        /// </summary>
        public void KeyDown(ref short nCode, short nShift)
        {
            if ((this.m_KeyDownDelegate != null))
            {
                this.m_KeyDownDelegate(ref nCode, nShift);
                return;
            }
        }

        /// <summary>
        /// All three strings pass through as given. This method does no parsing of the event text,
        /// file name or line.
        /// </summary>
        public void OnEvent(string bstrEvent, string bstrFileName, string bstrLine)
        {
            if ((this.m_OnEventDelegate != null))
            {
                this.m_OnEventDelegate(bstrEvent, bstrFileName, bstrLine);
                return;
            }
        }

        /// <summary>
        /// Nine values are forwarded in one call, in the order sheet, row, col, x, y, w, h, hDC,
        /// nClipPart. The handler delegate must match this order exactly, since swapping two int
        /// parameters still compiles but silently mixes the values up.
        /// </summary>
        public void OnDrawCell(
            int nSheet, 
            int nRow, 
            int nCol, 
            int x, 
            int y, 
            int w, 
            int h, 
            int hDC, 
            int nClipPart)
        {
            if ((this.m_OnDrawCellDelegate != null))
            {
                this.m_OnDrawCellDelegate(nSheet, nRow, nCol, x, y, w, h, hDC, nClipPart);
                return;
            }
        }

        /// <summary>
        /// The double is forwarded without conversion, so values such as NaN or infinity reach the
        /// handler unchanged alongside the formula text and state.
        /// </summary>
        public void EndCalcCell(int nSheet, int nRow, int nCol, int nState, string FormulaText, double dblValue)
        {
            if ((this.m_EndCalcCellDelegate != null))
            {
                this.m_EndCalcCellDelegate(nSheet, nRow, nCol, nState, FormulaText, dblValue);
                return;
            }
        }

        /// <summary>
        /// DropCellSelected and CheckCellChanged share the same (sheet, absolute row) shape but
        /// read different fields, so a handler assigned to one is not invoked for the other.
        /// </summary>
        public void DropCellSelected(int nSheet, int nAbsRow)
        {
            if ((this.m_DropCellSelectedDelegate != null))
            {
                this.m_DropCellSelectedDelegate(nSheet, nAbsRow);
                return;
            }
        }

        public void CheckCellChanged(int nSheet, int nAbsRow)
        {
            if ((this.m_CheckCellChangedDelegate != null))
            {
                this.m_CheckCellChangedDelegate(nSheet, nAbsRow);
                return;
            }
        }

        public void AllowMove(
            int nSheetFrom, 
            int nSheetTo, 
            int nRow, 
            int nCol, 
            ref int bAllowMove)
        {
            if ((this.m_AllowMoveDelegate != null))
            {
                this.m_AllowMoveDelegate(nSheetFrom, nSheetTo, nRow, nCol, ref bAllowMove);
                return;
            }
        }

        /// <summary>
        /// AllowSizeCol and AllowSizeRow take the same (sheet, index, ref int) shape. Each writes
        /// back through its own last parameter, and each is wired separately.
        /// </summary>
        public void AllowSizeCol(int nSheet, int nCol, ref int bAllowSizeCol)
        {
            if ((this.m_AllowSizeColDelegate != null))
            {
                this.m_AllowSizeColDelegate(nSheet, nCol, ref bAllowSizeCol);
                return;
            }
        }

        public void AllowInputFormula(int nSheet, int nRow, ref int bAllow)
        {
            if ((this.m_AllowInputFormulaDelegate != null))
            {
                this.m_AllowInputFormulaDelegate(nSheet, nRow, ref bAllow);
                return;
            }
        }

        public void AllowEditCell(int nSheet, int nRow, ref int bAllowEdit)
        {
            if ((this.m_AllowEditCellDelegate != null))
            {
                this.m_AllowEditCellDelegate(nSheet, nRow, ref bAllowEdit);
                return;
            }
        }

        public void AllowDelCell(int nSheet, int nRow, ref int bAllowDel)
        {
            if ((this.m_AllowDelCellDelegate != null))
            {
                this.m_AllowDelCellDelegate(nSheet, nRow, ref bAllowDel);
                return;
            }
        }

        public void AllowChartGuide(int nReason, int nSheet, ref int bAllowGuide)
        {
            if ((this.m_AllowChartGuideDelegate != null))
            {
                this.m_AllowChartGuideDelegate(nReason, nSheet, ref bAllowGuide);
                return;
            }
        }

        public void LeftColChange(int nSheet, int nLeftCol)
        {
            if ((this.m_LeftColChangeDelegate != null))
            {
                this.m_LeftColChangeDelegate(nSheet, nLeftCol);
                return;
            }
        }

        public void TopRowChange(int nSheet, int nTopAbsRow)
        {
            if ((this.m_TopRowChangeDelegate != null))
            {
                this.m_TopRowChangeDelegate(nSheet, nTopAbsRow);
                return;
            }
        }

        /// <summary>
        /// MouseLClick and MouseRClick share the same three-int shape. MouseDClick takes only sheet
        /// and area, with no nNo, so one handler delegate type cannot serve all three.
        /// </summary>
        public void MouseLClick(int nSheet, int nArea, int nNo)
        {
            if ((this.m_MouseLClickDelegate != null))
            {
                this.m_MouseLClickDelegate(nSheet, nArea, nNo);
                return;
            }
        }

        public void MouseRClick(int nSheet, int nArea, int nNo)
        {
            if ((this.m_MouseRClickDelegate != null))
            {
                this.m_MouseRClickDelegate(nSheet, nArea, nNo);
                return;
            }
        }

        public void MouseDClick(int nSheet, int nArea)
        {
            if ((this.m_MouseDClickDelegate != null))
            {
                this.m_MouseDClickDelegate(nSheet, nArea);
                return;
            }
        }

        public void MouseMoving(
            int nSheet, 
            int nArea, 
            int nNo, 
            int nMouseHor, 
            int nMouseVer)
        {
            if ((this.m_MouseMovingDelegate != null))
            {
                this.m_MouseMovingDelegate(nSheet, nArea, nNo, nMouseHor, nMouseVer);
                return;
            }
        }

        /// <summary>
        /// Both parameters are by reference, so a handler can rewrite the edited text and set
        /// bCancel, and the caller reads both back. If the handler assigns null to bstrNewStr, the
        /// caller receives null. With no handler, the text and the flag come back as the caller
        /// passed them.
        /// </summary>
        public void EditFinish(ref string bstrNewStr, ref int bCancel)
        {
            if ((this.m_EditFinishDelegate != null))
            {
                this.m_EditFinishDelegate(ref bstrNewStr, ref bCancel);
                return;
            }
        }

        public void AllowSizeRow(int nSheet, int nRow, ref int bAllowSizeRow)
        {
            if ((this.m_AllowSizeRowDelegate != null))
            {
                this.m_AllowSizeRowDelegate(nSheet, nRow, ref bAllowSizeRow);
                return;
            }
        }

        public void SheetChanged(int nSheetFrom, int nSheetTo)
        {
            if ((this.m_SheetChangedDelegate != null))
            {
                this.m_SheetChangedDelegate(nSheetFrom, nSheetTo);
                return;
            }
        }

        public void InputFormula(int nSheet, int nRow, ref int bAllowInput)
        {
            if ((this.m_InputFormulaDelegate != null))
            {
                this.m_InputFormulaDelegate(nSheet, nRow, ref bAllowInput);
                return;
            }
        }

        public void SpinCellScrolled(int nSheet, int nDirection)
        {
            if ((this.m_SpinCellScrolledDelegate != null))
            {
                this.m_SpinCellScrolledDelegate(nSheet, nDirection);
                return;
            }
        }

        /// <summary>
        /// StartPrintDoc and EndPrintDoc take the same single int but have separate fields. A
        /// handler assigned to one is not invoked for the other.
        /// </summary>
        public void StartPrintDoc(int hPrintDC)
        {
            if ((this.m_StartPrintDocDelegate != null))
            {
                this.m_StartPrintDocDelegate(hPrintDC);
                return;
            }
        }

        public void EndPrintDoc(int hPrintDC)
        {
            if ((this.m_EndPrintDocDelegate != null))
            {
                this.m_EndPrintDocDelegate(hPrintDC);
                return;
            }
        }

        public void RadioCellChanged(int nSheet, int nRow)
        {
            if ((this.m_RadioCellChangedDelegate != null))
            {
                this.m_RadioCellChangedDelegate(nSheet, nRow);
                return;
            }
        }

        /// <summary>
        /// nOldSSheet is forwarded under that name as the fourth argument, and only its position
        /// matters to the handler.
        /// </summary>
        public void SelChanged(int nSheet, int nRow, int nCol, int nOldSSheet)
        {
            if ((this.m_SelChangedDelegate != null))
            {
                this.m_SelChangedDelegate(nSheet, nRow, nCol, nOldSSheet);
                return;
            }
        }

        /// <summary>
        /// The only argument is the ref flag, so the handler's sole effect on the caller is the
        /// value it leaves in bUseDefault.
        /// </summary>
        public void PrintFromPreview(ref int bUseDefault)
        {
            if ((this.m_PrintFromPreviewDelegate != null))
            {
                this.m_PrintFromPreviewDelegate(ref bUseDefault);
                return;
            }
        }

        /// <summary>
        /// x is forwarded as a single int alongside the sheet and menu values; no second coordinate
        /// accompanies it.
        /// </summary>
        public void MenuStart(int nSheet, int hMenu, int x)
        {
            if ((this.m_MenuStartDelegate != null))
            {
                this.m_MenuStartDelegate(nSheet, hMenu, x);
                return;
            }
        }

        public void MenuCommand(int nSheet, int hMenu, int hMenuCmd)
        {
            if ((this.m_MenuCommandDelegate != null))
            {
                this.m_MenuCommandDelegate(nSheet, hMenu, hMenuCmd);
                return;
            }
        }

        /// <summary>
        /// The string goes to the handler as received, and bDenomitor comes back by reference. With
        /// no handler, the caller reads back its own value.
        /// </summary>
        public void QueryFuncGuide(string bstrFountionName, ref int bDenomitor)
        {
            if ((this.m_QueryFuncGuideDelegate != null))
            {
                this.m_QueryFuncGuideDelegate(bstrFountionName, ref bDenomitor);
                return;
            }
        }

        public void FuncGuide(int nSheet, string bstrFountionName)
        {
            if ((this.m_FuncGuideDelegate != null))
            {
                this.m_FuncGuideDelegate(nSheet, bstrFountionName);
                return;
            }
        }

        /// <summary>
        /// The name comes first here, then sheet and column, which differs from CalcFuncEx, where
        /// the mode and sheet precede the name. The two handlers cannot share one delegate type.
        /// </summary>
        public void CalcFunc(string bstrFountionName, int nSheet, int nCol)
        {
            if ((this.m_CalcFuncDelegate != null))
            {
                this.m_CalcFuncDelegate(bstrFountionName, nSheet, nCol);
                return;
            }
        }

        public void ButtonCellClicked(int nSheet, int nRow, int nCol)
        {
            if ((this.m_ButtonCellClickedDelegate != null))
            {
                this.m_ButtonCellClickedDelegate(nSheet, nRow, nCol);
                return;
            }
        }

        /// <summary>
        /// nCol and nCount follow the sheet and row, and the ref flag is still last, so a handler
        /// reports its decision through the final parameter.
        /// </summary>
        public void AllowMerge(int nSheet, int nRow, int nCol, int nCount, ref int bAllow)
        {
            if ((this.m_AllowMergeDelegate != null))
            {
                this.m_AllowMergeDelegate(nSheet, nRow, nCol, nCount, ref bAllow);
                return;
            }
        }

        /// <summary>
        /// Among the ref callbacks, this one has the most parameters: six ints for source and
        /// destination, then bAllow by reference. For example, with bAllow passed as 1, a handler
        /// that stores 0 makes the caller read 0, while a handler that leaves it alone returns 1.
        /// </summary>
        public void AllowDrop(
            int nSheetFrom, 
            int nSheetTo, 
            int nRowFrom, 
            int nColFrom, 
            int nRowTo, 
            int nColTo, 
            ref int bAllow)
        {
            if ((this.m_AllowDropDelegate != null))
            {
                this.m_AllowDropDelegate(nSheetFrom, nSheetTo, nRowFrom, nColFrom, nRowTo, nColTo, ref bAllow);
                return;
            }
        }
        #endregion

        /// <summary>
        /// Internal, so code outside this assembly cannot construct a sink directly. The public
        /// fields can still be set on any instance such code is given.
        /// </summary>
        internal _DCell2000Events_SinkHelper()
        {
            // These assignments restate the defaults the runtime already gives fields, making the
            // starting state explicit: the integer slot is 0 and no handler is set, so every
            // callback is a no-op until its field is assigned.
            this.m_dwCookie = 0;
            this.m_CellsChangedDelegate = null;
            this.m_AllowEditSheetLabelDelegate = null;
            this.m_ChangeCellDelegate = null;
            this.m_CompageExpandedDelegate = null;
            this.m_ChartItemActivedDelegate = null;
            this.m_ChartSeriesActivedDelegate = null;
            this.m_OnBeforePrintOnePageDelegate = null;
            this.m_OnAfterPrintOnePageDelegate = null;
            this.m_CalcFuncExDelegate = null;
            this.m_DroptreeItemSelectedDelegate = null;
            this.m_FormulaEditDelegate = null;
            this.m_OnAddFloatImageDelegate = null;
            this.m_OnDelFloatImageDelegate = null;
            this.m_OnSelectFloatImageDelegate = null;
            this.m_InputCellFormulaDelegate = null;
            this.m_ChartItemSelectedDelegate = null;
            this.m_OnCopyDelegate = null;
            this.m_OnCutDelegate = null;
            this.m_OnPasteDelegate = null;
            this.m_KeyDown2Delegate = null;
            this.m_OnCharDelegate = null;
            this.m_PagesetFinishDelegate = null;
            this.m_StartExtendDelegate = null;
            this.m_EndSizeRowDelegate = null;
            this.m_EndSizeColDelegate = null;
            this.m_AfterPasteDelegate = null;
            this.m_EndExtendDelegate = null;
            this.m_BeforeSheetChangeDelegate = null;
            this.m_KeyUpDelegate = null;
            this.m_KeyDownDelegate = null;
            this.m_OnEventDelegate = null;
            this.m_OnDrawCellDelegate = null;
            this.m_EndCalcCellDelegate = null;
            this.m_DropCellSelectedDelegate = null;
            this.m_CheckCellChangedDelegate = null;
            this.m_AllowMoveDelegate = null;
            this.m_AllowSizeColDelegate = null;
            this.m_AllowInputFormulaDelegate = null;
            this.m_AllowEditCellDelegate = null;
            this.m_AllowDelCellDelegate = null;
            this.m_AllowChartGuideDelegate = null;
            this.m_LeftColChangeDelegate = null;
            this.m_TopRowChangeDelegate = null;
            this.m_MouseLClickDelegate = null;
            this.m_MouseRClickDelegate = null;
            this.m_MouseDClickDelegate = null;
            this.m_MouseMovingDelegate = null;
            this.m_EditFinishDelegate = null;
            this.m_AllowSizeRowDelegate = null;
            this.m_SheetChangedDelegate = null;
            this.m_InputFormulaDelegate = null;
            this.m_SpinCellScrolledDelegate = null;
            this.m_StartPrintDocDelegate = null;
            this.m_EndPrintDocDelegate = null;
            this.m_RadioCellChangedDelegate = null;
            this.m_SelChangedDelegate = null;
            this.m_PrintFromPreviewDelegate = null;
            this.m_MenuStartDelegate = null;
            this.m_MenuCommandDelegate = null;
            this.m_QueryFuncGuideDelegate = null;
            this.m_FuncGuideDelegate = null;
            this.m_CalcFuncDelegate = null;
            this.m_ButtonCellClickedDelegate = null;
            this.m_AllowMergeDelegate = null;
            // When a new delegate field is added to the class, it should get a matching null
            // assignment here, so the explicit starting state covers every field.
            this.m_AllowDropDelegate = null;
        }
    }
}
