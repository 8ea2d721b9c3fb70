/*
 * Turns callbacks from the grid control's _DCell2000Events COM source interface into .NET events
 * on an AxCell. AxCellEventMulticaster implements that interface. Each callback packs its
 * arguments into a new argument object and passes it, with the AxCell as sender, to the matching
 * RaiseOn method on the parent. That object is one of the _DCell2000Events_*Event classes, or a
 * plain EventArgs for OnAfterPrintOnePage. For callbacks with by-ref parameters, such as the
 * Allow* approvals, the field is read back from the argument object after the raise call returns,
 * so a handler's change reaches the COM caller. The delegate types at the end give the handler
 * signatures; the parent reference is the only state kept.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CELL50LibU;

namespace AxCELL50LibU
{
    /// <summary>
    /// Argument object for OnEvent. The three strings are stored as given, null included. OnEvent
    /// reads nothing back, so a handler that edits these fields does not affect the control.
    /// </summary>
    public class _DCell2000Events_OnEventEvent
    {
        public string strId;
        public string strEvent;
        public string strExtra;

        /// <summary>
        /// Copies each argument into the field of the same name, with no validation or trimming.
        /// </summary>
        public _DCell2000Events_OnEventEvent(string strId, string strEvent, string strExtra)
        {
            this.strId = strId;
            this.strEvent = strEvent;
            this.strExtra = strExtra;
        }
    }

    /// <summary>
    /// Carries the nine OnDrawCell values as plain ints. OnDrawCell copies nothing back, so every
    /// field is input only for handlers.
    /// </summary>
    public class _DCell2000Events_OnDrawCellEvent
    {
        public int hdc;
        public int sheet;
        public int row;
        public int col;
        public int x;
        public int y;
        public int x2;
        public int y2;
        public int printState;

        /// <summary>
        /// The parameter order is hdc, sheet, row, col, which puts row before col, unlike most
        /// argument classes here. Positional calls must keep this order, or the row and col values
        /// are swapped without any error.
        /// </summary>
        public _DCell2000Events_OnDrawCellEvent(int hdc, int sheet, int row, int col, int x, int y, int x2, int y2, int printState)
        {
            this.hdc = hdc;
            this.sheet = sheet;
            this.row = row;
            this.col = col;
            this.x = x;
            this.y = y;
            this.x2 = x2;
            this.y2 = y2;
            this.printState = printState;
        }
    }

    /// <summary>
    /// Result of EndCalcCell. strVal and dblVal are both stored whatever valType holds, and nothing
    /// in this class chooses between them, so a handler has to check valType itself before trusting
    /// either field.
    /// </summary>
    public class _DCell2000Events_EndCalcCellEvent
    {
        public int col;
        public int row;
        public int sheet;
        public int valType;
        public string strVal;
        public double dblVal;

        /// <summary>
        /// Takes col, row, sheet, in that order, matching the EndCalcCell callback signature
        /// one-to-one.
        /// </summary>
        public _DCell2000Events_EndCalcCellEvent(int col, int row, int sheet, int valType, string strVal, double dblVal)
        {
            this.col = col;
            this.row = row;
            this.sheet = sheet;
            this.valType = valType;
            this.strVal = strVal;
            this.dblVal = dblVal;
        }
    }

    /// <summary>
    /// Column and row for DropCellSelected. It is informational only, because DropCellSelected
    /// reads nothing back after raising.
    /// </summary>
    public class _DCell2000Events_DropCellSelectedEvent
    {
        public int col;
        public int row;

        public _DCell2000Events_DropCellSelectedEvent(int col, int row)
        {
            this.col = col;
            this.row = row;
        }
    }

    /// <summary>
    /// Column and row for CheckCellChanged. As with the other notification-only classes, a handler
    /// that changes the fields does not affect the control.
    /// </summary>
    public class _DCell2000Events_CheckCellChangedEvent
    {
        public int col;
        public int row;

        public _DCell2000Events_CheckCellChangedEvent(int col, int row)
        {
            this.col = col;
            this.row = row;
        }
    }

    /// <summary>
    /// Argument object for AllowMove. Both the old and the new position are given, but approve is
    /// the only field that AllowMove copies back to the control's by-ref parameter.
    /// </summary>
    public class _DCell2000Events_AllowMoveEvent
    {
        public int oldcol;
        public int oldrow;
        public int newcol;
        public int newrow;
        /// <summary>
        /// Handlers may overwrite this. Whatever value is here when RaiseOnAllowMove returns is
        /// what AllowMove writes back. For example, an incoming 1 that no handler touches goes back
        /// as 1.
        /// </summary>
        public int approve;

        public _DCell2000Events_AllowMoveEvent(int oldcol, int oldrow, int newcol, int newrow, int approve)
        {
            this.oldcol = oldcol;
            this.oldrow = oldrow;
            this.newcol = newcol;
            this.newrow = newrow;
            this.approve = approve;
        }
    }

    /// <summary>
    /// Argument object for AllowSizeCol. It carries the starting approve value, and AllowSizeCol
    /// returns it to the control once handlers have run.
    /// </summary>
    public class _DCell2000Events_AllowSizeColEvent
    {
        public int col;
        public int row;
        public int approve;

        public _DCell2000Events_AllowSizeColEvent(int col, int row, int approve)
        {
            this.col = col;
            this.row = row;
            this.approve = approve;
        }
    }

    /// <summary>
    /// Argument object for AllowInputFormula. approve is read back after the raise, so it is the
    /// only field through which a handler can answer.
    /// </summary>
    public class _DCell2000Events_AllowInputFormulaEvent
    {
        public int col;
        public int row;
        public int approve;

        public _DCell2000Events_AllowInputFormulaEvent(int col, int row, int approve)
        {
            this.col = col;
            this.row = row;
            this.approve = approve;
        }
    }

    /// <summary>
    /// Argument object for AllowEditCell. It has the same col, row and approve shape as the other
    /// Allow* classes but is a distinct type, so each needs its own handler delegate.
    /// </summary>
    public class _DCell2000Events_AllowEditCellEvent
    {
        public int col;
        public int row;
        public int approve;

        public _DCell2000Events_AllowEditCellEvent(int col, int row, int approve)
        {
            this.col = col;
            this.row = row;
            this.approve = approve;
        }
    }

    /// <summary>
    /// Argument object for AllowDelCell. AllowDelCell writes approve back to the control after
    /// RaiseOnAllowDelCell returns. col and row are input only.
    /// </summary>
    public class _DCell2000Events_AllowDelCellEvent
    {
        public int col;
        public int row;
        public int approve;

        public _DCell2000Events_AllowDelCellEvent(int col, int row, int approve)
        {
            this.col = col;
            this.row = row;
            this.approve = approve;
        }
    }

    /// <summary>
    /// Argument object for AllowChartGuide. A handler answers only by assigning approve, which is
    /// copied back by reference.
    /// </summary>
    public class _DCell2000Events_AllowChartGuideEvent
    {
        public int col;
        public int row;
        public int approve;

        public _DCell2000Events_AllowChartGuideEvent(int col, int row, int approve)
        {
            this.col = col;
            this.row = row;
            this.approve = approve;
        }
    }

    /// <summary>
    /// The old and new values for LeftColChange, passed through unchanged. Nothing is read back, so
    /// the change cannot be undone through this object.
    /// </summary>
    public class _DCell2000Events_LeftColChangeEvent
    {
        public int oldcol;
        public int newcol;

        public _DCell2000Events_LeftColChangeEvent(int oldcol, int newcol)
        {
            this.oldcol = oldcol;
            this.newcol = newcol;
        }
    }

    /// <summary>
    /// The old and new values for TopRowChange. Like LeftColChange, this is a pure notification:
    /// handler edits are not returned to the control.
    /// </summary>
    public class _DCell2000Events_TopRowChangeEvent
    {
        public int oldrow;
        public int newrow;

        public _DCell2000Events_TopRowChangeEvent(int oldrow, int newrow)
        {
            this.oldrow = oldrow;
            this.newrow = newrow;
        }
    }

    /// <summary>
    /// Argument object for MouseLClick. col, row and updn are stored exactly as received, and
    /// nothing is returned.
    /// </summary>
    public class _DCell2000Events_MouseLClickEvent
    {
        public int col;
        public int row;
        public int updn;

        public _DCell2000Events_MouseLClickEvent(int col, int row, int updn)
        {
            this.col = col;
            this.row = row;
            this.updn = updn;
        }
    }

    /// <summary>
    /// Argument object for MouseRClick. It has the same layout as the left-click class but is a
    /// separate type with its own delegate.
    /// </summary>
    public class _DCell2000Events_MouseRClickEvent
    {
        public int col;
        public int row;
        public int updn;

        public _DCell2000Events_MouseRClickEvent(int col, int row, int updn)
        {
            this.col = col;
            this.row = row;
            this.updn = updn;
        }
    }

    /// <summary>
    /// Column and row for MouseDClick. There is no third value, unlike the single-click classes.
    /// </summary>
    public class _DCell2000Events_MouseDClickEvent
    {
        public int col;
        public int row;

        public _DCell2000Events_MouseDClickEvent(int col, int row)
        {
            this.col = col;
            this.row = row;
        }
    }

    /// <summary>
    /// Argument object for MouseMoving. nFlags, col, row, x and y are stored in that order. The
    /// constructor puts nFlags first, so positional calls must match.
    /// </summary>
    public class _DCell2000Events_MouseMovingEvent
    {
        public int nFlags;
        public int col;
        public int row;
        public int x;
        public int y;

        public _DCell2000Events_MouseMovingEvent(int nFlags, int col, int row, int x, int y)
        {
            this.nFlags = nFlags;
            this.col = col;
            this.row = row;
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// Argument object for EditFinish. Both fields are copied back by EditFinish. A handler may
    /// replace text as well as change approve, and if it assigns null to text, null is returned
    /// through the ref string.
    /// </summary>
    public class _DCell2000Events_EditFinishEvent
    {
        public string text;
        public int approve;

        public _DCell2000Events_EditFinishEvent(string text, int approve)
        {
            this.text = text;
            this.approve = approve;
        }
    }

    /// <summary>
    /// Argument object for AllowSizeRow. Its fields match the column variant, but row sizing raises
    /// through RaiseOnAllowSizeRow with this type. approve is read back afterwards.
    /// </summary>
    public class _DCell2000Events_AllowSizeRowEvent
    {
        public int col;
        public int row;
        public int approve;

        public _DCell2000Events_AllowSizeRowEvent(int col, int row, int approve)
        {
            this.col = col;
            this.row = row;
            this.approve = approve;
        }
    }

    /// <summary>
    /// The old and new sheet values for SheetChanged. SheetChanged reads nothing back after
    /// raising.
    /// </summary>
    public class _DCell2000Events_SheetChangedEvent
    {
        public int oldsheet;
        public int newsheet;

        public _DCell2000Events_SheetChangedEvent(int oldsheet, int newsheet)
        {
            this.oldsheet = oldsheet;
            this.newsheet = newsheet;
        }
    }

    /// <summary>
    /// Argument object for InputFormula. processed starts as the incoming ref value and is written
    /// back after handlers run, so a handler reports its outcome here.
    /// </summary>
    public class _DCell2000Events_InputFormulaEvent
    {
        public int col;
        public int row;
        public int processed;

        public _DCell2000Events_InputFormulaEvent(int col, int row, int processed)
        {
            this.col = col;
            this.row = row;
            this.processed = processed;
        }
    }

    /// <summary>
    /// Column and row for SpinCellScrolled. This is a notification only.
    /// </summary>
    public class _DCell2000Events_SpinCellScrolledEvent
    {
        public int col;
        public int row;

        public _DCell2000Events_SpinCellScrolledEvent(int col, int row)
        {
            this.col = col;
            this.row = row;
        }
    }

    /// <summary>
    /// Holds the single dC value from StartPrintDoc, as an int. Nothing is read back.
    /// </summary>
    public class _DCell2000Events_StartPrintDocEvent
    {
        public int dC;

        public _DCell2000Events_StartPrintDocEvent(int dC)
        {
            this.dC = dC;
        }
    }

    /// <summary>
    /// Holds the single dC value from EndPrintDoc. It mirrors the start-of-print class and is
    /// likewise not read back.
    /// </summary>
    public class _DCell2000Events_EndPrintDocEvent
    {
        public int dC;

        public _DCell2000Events_EndPrintDocEvent(int dC)
        {
            this.dC = dC;
        }
    }

    /// <summary>
    /// Column and row for RadioCellChanged. This is a notification only.
    /// </summary>
    public class _DCell2000Events_RadioCellChangedEvent
    {
        public int col;
        public int row;

        public _DCell2000Events_RadioCellChangedEvent(int col, int row)
        {
            this.col = col;
            this.row = row;
        }
    }

    /// <summary>
    /// The old and new column and row values for SelChanged. The constructor order is oldcol,
    /// oldrow, newcol, newrow. Nothing is returned to the control.
    /// </summary>
    public class _DCell2000Events_SelChangedEvent
    {
        public int oldcol;
        public int oldrow;
        public int newcol;
        public int newrow;

        public _DCell2000Events_SelChangedEvent(int oldcol, int oldrow, int newcol, int newrow)
        {
            this.oldcol = oldcol;
            this.oldrow = oldrow;
            this.newcol = newcol;
            this.newrow = newrow;
        }
    }

    /// <summary>
    /// Argument object for PrintFromPreview. processed is the only field, and PrintFromPreview
    /// copies it back into its ref parameter once RaiseOnPrintFromPreview returns.
    /// </summary>
    public class _DCell2000Events_PrintFromPreviewEvent
    {
        public int processed;

        public _DCell2000Events_PrintFromPreviewEvent(int processed)
        {
            this.processed = processed;
        }
    }

    /// <summary>
    /// Argument object for MenuStart. col, row and section are passed through, and none is read
    /// back.
    /// </summary>
    public class _DCell2000Events_MenuStartEvent
    {
        public int col;
        public int row;
        public int section;

        public _DCell2000Events_MenuStartEvent(int col, int row, int section)
        {
            this.col = col;
            this.row = row;
            this.section = section;
        }
    }

    /// <summary>
    /// Argument object for MenuCommand. col, row and itemid are stored as given, and MenuCommand
    /// returns nothing.
    /// </summary>
    public class _DCell2000Events_MenuCommandEvent
    {
        public int col;
        public int row;
        public int itemid;

        public _DCell2000Events_MenuCommandEvent(int col, int row, int itemid)
        {
            this.col = col;
            this.row = row;
            this.itemid = itemid;
        }
    }

    /// <summary>
    /// Argument object for QueryFuncGuide. name is input, and hasguide is copied back to the
    /// control's ref parameter after handlers run.
    /// </summary>
    public class _DCell2000Events_QueryFuncGuideEvent
    {
        public string name;
        public int hasguide;

        public _DCell2000Events_QueryFuncGuideEvent(string name, int hasguide)
        {
            this.name = name;
            this.hasguide = hasguide;
        }
    }

    /// <summary>
    /// Argument object for FuncGuide. parentwnd is kept as a plain int and name as given. FuncGuide
    /// reads neither back.
    /// </summary>
    public class _DCell2000Events_FuncGuideEvent
    {
        public int parentwnd;
        public string name;

        public _DCell2000Events_FuncGuideEvent(int parentwnd, string name)
        {
            this.parentwnd = parentwnd;
            this.name = name;
        }
    }

    /// <summary>
    /// Argument object for CalcFunc. CalcFunc copies nothing back from this object, so a handler
    /// cannot return a value through its fields.
    /// </summary>
    public class _DCell2000Events_CalcFuncEvent
    {
        public string name;
        public int rettype;
        public int paranum;

        public _DCell2000Events_CalcFuncEvent(string name, int rettype, int paranum)
        {
            this.name = name;
            this.rettype = rettype;
            this.paranum = paranum;
        }
    }

    /// <summary>
    /// Argument object for ButtonCellClicked. The third value is named sheetIndex here, where most
    /// other classes use sheet.
    /// </summary>
    public class _DCell2000Events_ButtonCellClickedEvent
    {
        public int col;
        public int row;
        public int sheetIndex;

        public _DCell2000Events_ButtonCellClickedEvent(int col, int row, int sheetIndex)
        {
            this.col = col;
            this.row = row;
            this.sheetIndex = sheetIndex;
        }
    }

    /// <summary>
    /// Argument object for AllowMerge. c1, r1, c2 and r2 are input only, and approve is the field
    /// AllowMerge returns to the control.
    /// </summary>
    public class _DCell2000Events_AllowMergeEvent
    {
        public int c1;
        public int r1;
        public int c2;
        public int r2;
        public int approve;

        public _DCell2000Events_AllowMergeEvent(int c1, int r1, int c2, int r2, int approve)
        {
            this.c1 = c1;
            this.r1 = r1;
            this.c2 = c2;
            this.r2 = r2;
            this.approve = approve;
        }
    }

    /// <summary>
    /// Argument object for AllowDrop, with seven values. Only approve, the last one, is copied
    /// back. The constructor order must follow the callback exactly: col1, row1, col2, row2,
    /// dropcol, droprow, approve.
    /// </summary>
    public class _DCell2000Events_AllowDropEvent
    {
        public int col1;
        public int row1;
        public int col2;
        public int row2;
        public int dropcol;
        public int droprow;
        public int approve;

        public _DCell2000Events_AllowDropEvent(int col1, int row1, int col2, int row2, int dropcol, int droprow, int approve)
        {
            this.col1 = col1;
            this.row1 = row1;
            this.col2 = col2;
            this.row2 = row2;
            this.dropcol = dropcol;
            this.droprow = droprow;
            this.approve = approve;
        }
    }

    /// <summary>
    /// COM event sink for the control. ClassInterface(None) stops COM interop from generating a
    /// class interface, so callers see only _DCell2000Events. Every callback is virtual, so a
    /// subclass can intercept one before, or instead of, the parent's raise.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxCellEventMulticaster : _DCell2000Events 
    {
        /// <summary>
        /// The sole state of the sink. It is set once in the constructor and serves both as the
        /// target of every RaiseOn call and as the sender given to handlers. It is never
        /// null-checked, so a null parent throws NullReferenceException on the first callback.
        /// </summary>
        AxCell parent;

        /// <summary>
        /// Stores the AxCell whose RaiseOn methods will receive every forwarded callback.
        /// </summary>
        public AxCellEventMulticaster(AxCell parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Notification only: the six values are forwarded and nothing is read back. The sender
        /// passed is parent, not this sink, so handlers see the AxCell.
        /// </summary>
        public virtual void CellsChanged(int c1, int r1, int c2, int r2, int sheet, int changeType) 
        {
            _DCell2000Events_CellsChangedEvent e = new _DCell2000Events_CellsChangedEvent(c1, r1, c2, r2, sheet, changeType);
            parent.RaiseOnCellsChanged(parent, e);
        }

        /// <summary>
        /// This is the by-ref round trip used throughout. approve is copied into e, handlers may
        /// overwrite e.approve, and the final value is written back. For example, with an incoming
        /// 1 and a handler that sets e.approve to 0, the control receives 0. The copy-back must
        /// come after the raise call. If a handler throws, that line is skipped and approve keeps
        /// its incoming value.
        /// </summary>
        public virtual void AllowEditSheetLabel(int sheet, ref int approve) 
        {
            _DCell2000Events_AllowEditSheetLabelEvent e = new _DCell2000Events_AllowEditSheetLabelEvent(sheet, approve);
            parent.RaiseOnAllowEditSheetLabel(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// Forwards the column, row and new text. The text string may be null and is passed on as
        /// given.
        /// </summary>
        public virtual void ChangeCell(int col, int row, String text) 
        {
            _DCell2000Events_ChangeCellEvent e = new _DCell2000Events_ChangeCellEvent(col, row, text);
            parent.RaiseOnChangeCell(this.parent, e);
        }

        /// <summary>
        /// Forwards type, start, end and expand in that order. There is no ref parameter, so
        /// nothing returns.
        /// </summary>
        public virtual void CompageExpanded(int type, int start, int end, int expand) 
        {
            _DCell2000Events_CompageExpandedEvent e = new _DCell2000Events_CompageExpandedEvent(type, start, end, expand);
            parent.RaiseOnCompageExpanded(this.parent, e);
        }

        /// <summary>
        /// Forwards col, row and sheet as a new argument object for each call.
        /// </summary>
        public virtual void ChartItemActived(int col, int row, int sheet) 
        {
            _DCell2000Events_ChartItemActivedEvent e = new _DCell2000Events_ChartItemActivedEvent(col, row, sheet);
            parent.RaiseOnChartItemActived(this.parent, e);
        }

        /// <summary>
        /// Forwards the five values unchanged. Handlers cannot influence the control through them.
        /// </summary>
        public virtual void ChartSeriesActived(int col1, int row1, int col2, int row2, int sheet) 
        {
            _DCell2000Events_ChartSeriesActivedEvent e = new _DCell2000Events_ChartSeriesActivedEvent(col1, row1, col2, row2, sheet);
            parent.RaiseOnChartSeriesActived(this.parent, e);
        }

        /// <summary>
        /// Forwards pageNo and totalPages before each page prints, as received. Nothing is read
        /// back.
        /// </summary>
        public virtual void OnBeforePrintOnePage(int pageNo, int totalPages) 
        {
            _DCell2000Events_OnBeforePrintOnePageEvent e = new _DCell2000Events_OnBeforePrintOnePageEvent(pageNo, totalPages);
            parent.RaiseOnOnBeforePrintOnePage(this.parent, e);
        }

        /// <summary>
        /// This callback has no arguments, so a fresh empty EventArgs is raised and handlers get
        /// only the sender.
        /// </summary>
        public virtual void OnAfterPrintOnePage() 
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnOnAfterPrintOnePage(this.parent, e);
        }

        /// <summary>
        /// Forwards six values, including name. Nothing is read back, so a handler cannot return a
        /// result through e.
        /// </summary>
        public virtual void CalcFuncEx(int col, int row, int sheet, String name, int rettype, int paramnum) 
        {
            _DCell2000Events_CalcFuncExEvent e = new _DCell2000Events_CalcFuncExEvent(col, row, sheet, name, rettype, paramnum);
            parent.RaiseOnCalcFuncEx(this.parent, e);
        }

        /// <summary>
        /// The same round trip as the approve callbacks, but with a bool. bAccepted is copied into
        /// e and, after the raise, e.bAccepted is written back to the control's ref parameter.
        /// </summary>
        public virtual void DroptreeItemSelected(int col, int row, int sheet, String szItemData, ref bool bAccepted) 
        {
            _DCell2000Events_DroptreeItemSelectedEvent e = new _DCell2000Events_DroptreeItemSelectedEvent(col, row, sheet, szItemData, bAccepted);
            parent.RaiseOnDroptreeItemSelected(this.parent, e);
            bAccepted = e.bAccepted;
        }

        /// <summary>
        /// Forwards col, row and the formula text. It is a notification only.
        /// </summary>
        public virtual void FormulaEdit(int col, int row, String formula) 
        {
            _DCell2000Events_FormulaEditEvent e = new _DCell2000Events_FormulaEditEvent(col, row, formula);
            parent.RaiseOnFormulaEdit(this.parent, e);
        }

        /// <summary>
        /// Forwards sheet, name and imgIndex. The add, delete and select image callbacks share this
        /// shape but raise different events.
        /// </summary>
        public virtual void OnAddFloatImage(int sheet, String name, int imgIndex) 
        {
            _DCell2000Events_OnAddFloatImageEvent e = new _DCell2000Events_OnAddFloatImageEvent(sheet, name, imgIndex);
            parent.RaiseOnOnAddFloatImage(this.parent, e);
        }

        /// <summary>
        /// Forwards the same three values as the add callback, through its own argument type and
        /// raise method.
        /// </summary>
        public virtual void OnDelFloatImage(int sheet, String name, int imgIndex) 
        {
            _DCell2000Events_OnDelFloatImageEvent e = new _DCell2000Events_OnDelFloatImageEvent(sheet, name, imgIndex);
            parent.RaiseOnOnDelFloatImage(this.parent, e);
        }

        /// <summary>
        /// Forwards sheet, name and imgIndex for the select notification. Nothing is returned.
        /// </summary>
        public virtual void OnSelectFloatImage(int sheet, String name, int imgIndex) 
        {
            _DCell2000Events_OnSelectFloatImageEvent e = new _DCell2000Events_OnSelectFloatImageEvent(sheet, name, imgIndex);
            parent.RaiseOnOnSelectFloatImage(this.parent, e);
        }

        /// <summary>
        /// Forwards col, row, sheet and formula. Unlike InputFormula, there is no ref parameter
        /// here, so no result goes back.
        /// </summary>
        public virtual void InputCellFormula(int col, int row, int sheet, String formula) 
        {
            _DCell2000Events_InputCellFormulaEvent e = new _DCell2000Events_InputCellFormulaEvent(col, row, sheet, formula);
            parent.RaiseOnInputCellFormula(this.parent, e);
        }

        /// <summary>
        /// Forwards sheet, chartIndex, series and point in that order.
        /// </summary>
        public virtual void ChartItemSelected(int sheet, int chartIndex, int series, int point) 
        {
            _DCell2000Events_ChartItemSelectedEvent e = new _DCell2000Events_ChartItemSelectedEvent(sheet, chartIndex, series, point);
            parent.RaiseOnChartItemSelected(this.parent, e);
        }

        /// <summary>
        /// A by-ref approve round trip for the copy range. Only approve returns; the four
        /// coordinates are input only.
        /// </summary>
        public virtual void OnCopy(int col1, int row1, int col2, int row2, ref int approve) 
        {
            _DCell2000Events_OnCopyEvent e = new _DCell2000Events_OnCopyEvent(col1, row1, col2, row2, approve);
            parent.RaiseOnOnCopy(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// The same pattern as OnCopy, with its own argument type. approve reflects the last value
        /// a handler left in e.
        /// </summary>
        public virtual void OnCut(int col1, int row1, int col2, int row2, ref int approve) 
        {
            _DCell2000Events_OnCutEvent e = new _DCell2000Events_OnCutEvent(col1, row1, col2, row2, approve);
            parent.RaiseOnOnCut(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// A by-ref approve round trip for a paste at col and row. The final e.approve goes back to
        /// the control.
        /// </summary>
        public virtual void OnPaste(int col, int row, ref int approve) 
        {
            _DCell2000Events_OnPasteEvent e = new _DCell2000Events_OnPasteEvent(col, row, approve);
            parent.RaiseOnOnPaste(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// approve is copied back, but keycode and shift are passed by value. A handler that
        /// changes e.keycode or e.shift has no effect on the control.
        /// </summary>
        public virtual void KeyDown2(int col, int row, int sheet, int keycode, int shift, ref int approve) 
        {
            _DCell2000Events_KeyDown2Event e = new _DCell2000Events_KeyDown2Event(col, row, sheet, keycode, shift, approve);
            parent.RaiseOnKeyDown2(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// approve returns through ref after the raise. nchar is by value, so replacing it in e
        /// changes nothing on the control side.
        /// </summary>
        public virtual void OnChar(int col, int row, int sheet, int nchar, ref int approve) 
        {
            _DCell2000Events_OnCharEvent e = new _DCell2000Events_OnCharEvent(col, row, sheet, nchar, approve);
            parent.RaiseOnOnChar(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// Forwards loption alone. It is a notification only.
        /// </summary>
        public virtual void PagesetFinish(int loption) 
        {
            _DCell2000Events_PagesetFinishEvent e = new _DCell2000Events_PagesetFinishEvent(loption);
            parent.RaiseOnPagesetFinish(this.parent, e);
        }

        /// <summary>
        /// Forwards col1, row1, col2, row2 and sheet. This starts a pair with EndExtend, which
        /// carries the same five values.
        /// </summary>
        public virtual void StartExtend(int col1, int row1, int col2, int row2, int sheet) 
        {
            _DCell2000Events_StartExtendEvent e = new _DCell2000Events_StartExtendEvent(col1, row1, col2, row2, sheet);
            parent.RaiseOnStartExtend(this.parent, e);
        }

        /// <summary>
        /// Forwards r1, r2 and height. Nothing is read back.
        /// </summary>
        public virtual void EndSizeRow(int r1, int r2, int height) 
        {
            _DCell2000Events_EndSizeRowEvent e = new _DCell2000Events_EndSizeRowEvent(r1, r2, height);
            parent.RaiseOnEndSizeRow(this.parent, e);
        }

        /// <summary>
        /// Forwards c1, c2 and width as a column counterpart of EndSizeRow.
        /// </summary>
        public virtual void EndSizeCol(int c1, int c2, int width) 
        {
            _DCell2000Events_EndSizeColEvent e = new _DCell2000Events_EndSizeColEvent(c1, c2, width);
            parent.RaiseOnEndSizeCol(this.parent, e);
        }

        /// <summary>
        /// sheet comes first here, before the four coordinates, which differs from StartExtend and
        /// EndExtend where sheet is last.
        /// </summary>
        public virtual void AfterPaste(int sheet, int c1, int r1, int c2, int r2) 
        {
            _DCell2000Events_AfterPasteEvent e = new _DCell2000Events_AfterPasteEvent(sheet, c1, r1, c2, r2);
            parent.RaiseOnAfterPaste(this.parent, e);
        }

        /// <summary>
        /// Forwards the same five values as StartExtend, in the same order.
        /// </summary>
        public virtual void EndExtend(int col1, int row1, int col2, int row2, int sheet) 
        {
            _DCell2000Events_EndExtendEvent e = new _DCell2000Events_EndExtendEvent(col1, row1, col2, row2, sheet);
            parent.RaiseOnEndExtend(this.parent, e);
        }

        /// <summary>
        /// Although this is raised before the sheet change, nothing is read back, so a handler
        /// cannot veto the change through e.
        /// </summary>
        public virtual void BeforeSheetChange(int curPage, int newPage) 
        {
            _DCell2000Events_BeforeSheetChangeEvent e = new _DCell2000Events_BeforeSheetChangeEvent(curPage, newPage);
            parent.RaiseOnBeforeSheetChange(this.parent, e);
        }

        /// <summary>
        /// Forwards five values by value and raises through RaiseOnKeyUpEvent, which is named
        /// differently from most raise methods here.
        /// </summary>
        public virtual void KeyUp(int col, int row, int sheet, int keycode, int shift) 
        {
            _DCell2000Events_KeyUpEvent e = new _DCell2000Events_KeyUpEvent(col, row, sheet, keycode, shift);
            parent.RaiseOnKeyUpEvent(this.parent, e);
        }

        /// <summary>
        /// keycode is a short passed by ref and is the only value copied back. shift is by value,
        /// so a change to e.shift is discarded. A handler can replace the key code, for example
        /// setting e.keycode to 0, and the control receives the new code.
        /// </summary>
        public virtual void KeyDown(ref short keycode, short shift) 
        {
            _DCell2000Events_KeyDownEvent e = new _DCell2000Events_KeyDownEvent(keycode, shift);
            parent.RaiseOnKeyDownEvent(this.parent, e);
            keycode = e.keycode;
        }

        /// <summary>
        /// Forwards the three strings as given. It is a notification only.
        /// </summary>
        public virtual void OnEvent(String strId, String strEvent, String strExtra) 
        {
            _DCell2000Events_OnEventEvent e = new _DCell2000Events_OnEventEvent(strId, strEvent, strExtra);
            parent.RaiseOnOnEvent(this.parent, e);
        }

        /// <summary>
        /// Keeps the callback's row-before-col order when building e, so the argument object's
        /// fields line up with their names.
        /// </summary>
        public virtual void OnDrawCell(int hdc, int sheet, int row, int col, int x, int y, int x2, int y2, int printState) 
        {
            _DCell2000Events_OnDrawCellEvent e = new _DCell2000Events_OnDrawCellEvent(hdc, sheet, row, col, x, y, x2, y2, printState);
            parent.RaiseOnOnDrawCell(this.parent, e);
        }

        /// <summary>
        /// Forwards the value type together with both the string and the numeric value. Nothing
        /// returns.
        /// </summary>
        public virtual void EndCalcCell(int col, int row, int sheet, int valType, String strVal, double dblVal) 
        {
            _DCell2000Events_EndCalcCellEvent e = new _DCell2000Events_EndCalcCellEvent(col, row, sheet, valType, strVal, dblVal);
            parent.RaiseOnEndCalcCell(this.parent, e);
        }

        /// <summary>
        /// Forwards col and row only.
        /// </summary>
        public virtual void DropCellSelected(int col, int row) 
        {
            _DCell2000Events_DropCellSelectedEvent e = new _DCell2000Events_DropCellSelectedEvent(col, row);
            parent.RaiseOnDropCellSelected(this.parent, e);
        }

        /// <summary>
        /// Forwards col and row only. It is a notification only.
        /// </summary>
        public virtual void CheckCellChanged(int col, int row) 
        {
            _DCell2000Events_CheckCellChangedEvent e = new _DCell2000Events_CheckCellChangedEvent(col, row);
            parent.RaiseOnCheckCellChanged(this.parent, e);
        }

        /// <summary>
        /// approve comes back from e after RaiseOnAllowMove, so the last handler to assign it
        /// decides the value the control sees.
        /// </summary>
        public virtual void AllowMove(int oldcol, int oldrow, int newcol, int newrow, ref int approve) 
        {
            _DCell2000Events_AllowMoveEvent e = new _DCell2000Events_AllowMoveEvent(oldcol, oldrow, newcol, newrow, approve);
            parent.RaiseOnAllowMove(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// By-ref approve round trip for column sizing. The copy-back follows the raise.
        /// </summary>
        public virtual void AllowSizeCol(int col, int row, ref int approve) 
        {
            _DCell2000Events_AllowSizeColEvent e = new _DCell2000Events_AllowSizeColEvent(col, row, approve);
            parent.RaiseOnAllowSizeCol(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// approve is written back after handlers run. col and row are input only.
        /// </summary>
        public virtual void AllowInputFormula(int col, int row, ref int approve) 
        {
            _DCell2000Events_AllowInputFormulaEvent e = new _DCell2000Events_AllowInputFormulaEvent(col, row, approve);
            parent.RaiseOnAllowInputFormula(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// By-ref approve round trip for editing a cell. With no handler change, approve returns
        /// exactly as it arrived.
        /// </summary>
        public virtual void AllowEditCell(int col, int row, ref int approve) 
        {
            _DCell2000Events_AllowEditCellEvent e = new _DCell2000Events_AllowEditCellEvent(col, row, approve);
            parent.RaiseOnAllowEditCell(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// approve is copied back from e once RaiseOnAllowDelCell returns.
        /// </summary>
        public virtual void AllowDelCell(int col, int row, ref int approve) 
        {
            _DCell2000Events_AllowDelCellEvent e = new _DCell2000Events_AllowDelCellEvent(col, row, approve);
            parent.RaiseOnAllowDelCell(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// approve is copied back from e once RaiseOnAllowChartGuide returns.
        /// </summary>
        public virtual void AllowChartGuide(int col, int row, ref int approve) 
        {
            _DCell2000Events_AllowChartGuideEvent e = new _DCell2000Events_AllowChartGuideEvent(col, row, approve);
            parent.RaiseOnAllowChartGuide(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// Forwards oldcol and newcol without reading anything back.
        /// </summary>
        public virtual void LeftColChange(int oldcol, int newcol) 
        {
            _DCell2000Events_LeftColChangeEvent e = new _DCell2000Events_LeftColChangeEvent(oldcol, newcol);
            parent.RaiseOnLeftColChange(this.parent, e);
        }

        /// <summary>
        /// Forwards oldrow and newrow without reading anything back.
        /// </summary>
        public virtual void TopRowChange(int oldrow, int newrow) 
        {
            _DCell2000Events_TopRowChangeEvent e = new _DCell2000Events_TopRowChangeEvent(oldrow, newrow);
            parent.RaiseOnTopRowChange(this.parent, e);
        }

        /// <summary>
        /// Forwards col, row and updn.
        /// </summary>
        public virtual void MouseLClick(int col, int row, int updn) 
        {
            _DCell2000Events_MouseLClickEvent e = new _DCell2000Events_MouseLClickEvent(col, row, updn);
            parent.RaiseOnMouseLClick(this.parent, e);
        }

        /// <summary>
        /// Forwards col, row and updn to the right-click event.
        /// </summary>
        public virtual void MouseRClick(int col, int row, int updn) 
        {
            _DCell2000Events_MouseRClickEvent e = new _DCell2000Events_MouseRClickEvent(col, row, updn);
            parent.RaiseOnMouseRClick(this.parent, e);
        }

        /// <summary>
        /// Forwards col and row to the double-click event.
        /// </summary>
        public virtual void MouseDClick(int col, int row) 
        {
            _DCell2000Events_MouseDClickEvent e = new _DCell2000Events_MouseDClickEvent(col, row);
            parent.RaiseOnMouseDClick(this.parent, e);
        }

        /// <summary>
        /// Forwards nFlags, col, row, x and y. This may be called often, and each call allocates a
        /// new argument object.
        /// </summary>
        public virtual void MouseMoving(int nFlags, int col, int row, int x, int y) 
        {
            _DCell2000Events_MouseMovingEvent e = new _DCell2000Events_MouseMovingEvent(nFlags, col, row, x, y);
            parent.RaiseOnMouseMoving(this.parent, e);
        }

        /// <summary>
        /// Both ref parameters are written back, text first and then approve. A handler may
        /// therefore rewrite the finished text as well as set approve.
        /// </summary>
        public virtual void EditFinish(ref String text, ref int approve) 
        {
            _DCell2000Events_EditFinishEvent e = new _DCell2000Events_EditFinishEvent(text, approve);
            parent.RaiseOnEditFinish(this.parent, e);
            text = e.text;
            approve = e.approve;
        }

        /// <summary>
        /// By-ref approve round trip for row sizing through RaiseOnAllowSizeRow.
        /// </summary>
        public virtual void AllowSizeRow(int col, int row, ref int approve) 
        {
            _DCell2000Events_AllowSizeRowEvent e = new _DCell2000Events_AllowSizeRowEvent(col, row, approve);
            parent.RaiseOnAllowSizeRow(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// Forwards oldsheet and newsheet. It is a notification only.
        /// </summary>
        public virtual void SheetChanged(int oldsheet, int newsheet) 
        {
            _DCell2000Events_SheetChangedEvent e = new _DCell2000Events_SheetChangedEvent(oldsheet, newsheet);
            parent.RaiseOnSheetChanged(this.parent, e);
        }

        /// <summary>
        /// processed is copied into e and written back after the raise, so a handler reports its
        /// outcome by assigning e.processed.
        /// </summary>
        public virtual void InputFormula(int col, int row, ref int processed) 
        {
            _DCell2000Events_InputFormulaEvent e = new _DCell2000Events_InputFormulaEvent(col, row, processed);
            parent.RaiseOnInputFormula(this.parent, e);
            processed = e.processed;
        }

        /// <summary>
        /// Forwards col and row only.
        /// </summary>
        public virtual void SpinCellScrolled(int col, int row) 
        {
            _DCell2000Events_SpinCellScrolledEvent e = new _DCell2000Events_SpinCellScrolledEvent(col, row);
            parent.RaiseOnSpinCellScrolled(this.parent, e);
        }

        /// <summary>
        /// Forwards dC unchanged.
        /// </summary>
        public virtual void StartPrintDoc(int dC) 
        {
            _DCell2000Events_StartPrintDocEvent e = new _DCell2000Events_StartPrintDocEvent(dC);
            parent.RaiseOnStartPrintDoc(this.parent, e);
        }

        /// <summary>
        /// Forwards dC unchanged, paired with StartPrintDoc.
        /// </summary>
        public virtual void EndPrintDoc(int dC) 
        {
            _DCell2000Events_EndPrintDocEvent e = new _DCell2000Events_EndPrintDocEvent(dC);
            parent.RaiseOnEndPrintDoc(this.parent, e);
        }

        /// <summary>
        /// Forwards col and row only.
        /// </summary>
        public virtual void RadioCellChanged(int col, int row) 
        {
            _DCell2000Events_RadioCellChangedEvent e = new _DCell2000Events_RadioCellChangedEvent(col, row);
            parent.RaiseOnRadioCellChanged(this.parent, e);
        }

        /// <summary>
        /// Forwards the old and new column and row values in the order oldcol, oldrow, newcol,
        /// newrow.
        /// </summary>
        public virtual void SelChanged(int oldcol, int oldrow, int newcol, int newrow) 
        {
            _DCell2000Events_SelChangedEvent e = new _DCell2000Events_SelChangedEvent(oldcol, oldrow, newcol, newrow);
            parent.RaiseOnSelChanged(this.parent, e);
        }

        /// <summary>
        /// processed is the only value, and it round-trips through e like approve does elsewhere.
        /// </summary>
        public virtual void PrintFromPreview(ref int processed) 
        {
            _DCell2000Events_PrintFromPreviewEvent e = new _DCell2000Events_PrintFromPreviewEvent(processed);
            parent.RaiseOnPrintFromPreview(this.parent, e);
            processed = e.processed;
        }

        /// <summary>
        /// Forwards col, row and section.
        /// </summary>
        public virtual void MenuStart(int col, int row, int section) 
        {
            _DCell2000Events_MenuStartEvent e = new _DCell2000Events_MenuStartEvent(col, row, section);
            parent.RaiseOnMenuStart(this.parent, e);
        }

        /// <summary>
        /// Forwards col, row and itemid. Nothing is read back.
        /// </summary>
        public virtual void MenuCommand(int col, int row, int itemid) 
        {
            _DCell2000Events_MenuCommandEvent e = new _DCell2000Events_MenuCommandEvent(col, row, itemid);
            parent.RaiseOnMenuCommand(this.parent, e);
        }

        /// <summary>
        /// name goes in, and hasguide comes back from e after handlers run. If no handler changes
        /// it, the incoming value is returned.
        /// </summary>
        public virtual void QueryFuncGuide(String name, ref int hasguide) 
        {
            _DCell2000Events_QueryFuncGuideEvent e = new _DCell2000Events_QueryFuncGuideEvent(name, hasguide);
            parent.RaiseOnQueryFuncGuide(this.parent, e);
            hasguide = e.hasguide;
        }

        /// <summary>
        /// Forwards parentwnd and name. It is a notification only.
        /// </summary>
        public virtual void FuncGuide(int parentwnd, String name) 
        {
            _DCell2000Events_FuncGuideEvent e = new _DCell2000Events_FuncGuideEvent(parentwnd, name);
            parent.RaiseOnFuncGuide(this.parent, e);
        }

        /// <summary>
        /// Forwards name, rettype and paranum. Because there is no ref parameter, nothing a handler
        /// sets in e reaches the control.
        /// </summary>
        public virtual void CalcFunc(String name, int rettype, int paranum) 
        {
            _DCell2000Events_CalcFuncEvent e = new _DCell2000Events_CalcFuncEvent(name, rettype, paranum);
            parent.RaiseOnCalcFunc(this.parent, e);
        }

        /// <summary>
        /// Forwards col, row and sheetIndex.
        /// </summary>
        public virtual void ButtonCellClicked(int col, int row, int sheetIndex) 
        {
            _DCell2000Events_ButtonCellClickedEvent e = new _DCell2000Events_ButtonCellClickedEvent(col, row, sheetIndex);
            parent.RaiseOnButtonCellClicked(this.parent, e);
        }

        /// <summary>
        /// By-ref approve round trip for a merge. The four coordinates are input only.
        /// </summary>
        public virtual void AllowMerge(int c1, int r1, int c2, int r2, ref int approve) 
        {
            _DCell2000Events_AllowMergeEvent e = new _DCell2000Events_AllowMergeEvent(c1, r1, c2, r2, approve);
            parent.RaiseOnAllowMerge(this.parent, e);
            approve = e.approve;
        }

        /// <summary>
        /// Raises through RaiseOnAllowDropEvent, then copies approve back. The six coordinates are
        /// input only.
        /// </summary>
        public virtual void AllowDrop(int col1, int row1, int col2, int row2, int dropcol, int droprow, ref int approve) 
        {
            _DCell2000Events_AllowDropEvent e = new _DCell2000Events_AllowDropEvent(col1, row1, col2, row2, dropcol, droprow, approve);
            parent.RaiseOnAllowDropEvent(this.parent, e);
            approve = e.approve;
        }
    }

    /// <summary>
    /// Handler signatures for the events raised above. sender is the AxCell, and e is the argument
    /// object built by the matching multicaster method. Handlers of by-ref events answer by
    /// assigning e's fields before returning.
    /// </summary>
    public delegate void _DCell2000Events_AfterPasteEventHandler(object sender, _DCell2000Events_AfterPasteEvent e);
    public delegate void _DCell2000Events_AllowChartGuideEventHandler(object sender, _DCell2000Events_AllowChartGuideEvent e);
    public delegate void _DCell2000Events_AllowDelCellEventHandler(object sender, _DCell2000Events_AllowDelCellEvent e);
    public delegate void _DCell2000Events_AllowDropEventHandler(object sender, _DCell2000Events_AllowDropEvent e);
    public delegate void _DCell2000Events_AllowEditCellEventHandler(object sender, _DCell2000Events_AllowEditCellEvent e);
    public delegate void _DCell2000Events_AllowEditSheetLabelEventHandler(object sender, _DCell2000Events_AllowEditSheetLabelEvent e);
    public delegate void _DCell2000Events_AllowInputFormulaEventHandler(object sender, _DCell2000Events_AllowInputFormulaEvent e);
    public delegate void _DCell2000Events_AllowMergeEventHandler(object sender, _DCell2000Events_AllowMergeEvent e);
    public delegate void _DCell2000Events_AllowMoveEventHandler(object sender, _DCell2000Events_AllowMoveEvent e);
    public delegate void _DCell2000Events_AllowSizeColEventHandler(object sender, _DCell2000Events_AllowSizeColEvent e);
    public delegate void _DCell2000Events_AllowSizeRowEventHandler(object sender, _DCell2000Events_AllowSizeRowEvent e);
    public delegate void _DCell2000Events_BeforeSheetChangeEventHandler(object sender, _DCell2000Events_BeforeSheetChangeEvent e);
    public delegate void _DCell2000Events_ButtonCellClickedEventHandler(object sender, _DCell2000Events_ButtonCellClickedEvent e);
    public delegate void _DCell2000Events_CalcFuncEventHandler(object sender, _DCell2000Events_CalcFuncEvent e);
    public delegate void _DCell2000Events_CalcFuncExEventHandler(object sender, _DCell2000Events_CalcFuncExEvent e);
    public delegate void _DCell2000Events_CellsChangedEventHandler(object sender, _DCell2000Events_CellsChangedEvent e);
    public delegate void _DCell2000Events_ChangeCellEventHandler(object sender, _DCell2000Events_ChangeCellEvent e);
    public delegate void _DCell2000Events_ChartItemActivedEventHandler(object sender, _DCell2000Events_ChartItemActivedEvent e);
    public delegate void _DCell2000Events_ChartItemSelectedEventHandler(object sender, _DCell2000Events_ChartItemSelectedEvent e);
    public delegate void _DCell2000Events_ChartSeriesActivedEventHandler(object sender, _DCell2000Events_ChartSeriesActivedEvent e);
    public delegate void _DCell2000Events_CheckCellChangedEventHandler(object sender, _DCell2000Events_CheckCellChangedEvent e);
    public delegate void _DCell2000Events_CompageExpandedEventHandler(object sender, _DCell2000Events_CompageExpandedEvent e);
    public delegate void _DCell2000Events_DropCellSelectedEventHandler(object sender, _DCell2000Events_DropCellSelectedEvent e);
    public delegate void _DCell2000Events_DroptreeItemSelectedEventHandler(object sender, _DCell2000Events_DroptreeItemSelectedEvent e);
    public delegate void _DCell2000Events_EditFinishEventHandler(object sender, _DCell2000Events_EditFinishEvent e);
    public delegate void _DCell2000Events_EndCalcCellEventHandler(object sender, _DCell2000Events_EndCalcCellEvent e);
    public delegate void _DCell2000Events_EndExtendEventHandler(object sender, _DCell2000Events_EndExtendEvent e);
    public delegate void _DCell2000Events_EndPrintDocEventHandler(object sender, _DCell2000Events_EndPrintDocEvent e);
    public delegate void _DCell2000Events_EndSizeColEventHandler(object sender, _DCell2000Events_EndSizeColEvent e);
    public delegate void _DCell2000Events_EndSizeRowEventHandler(object sender, _DCell2000Events_EndSizeRowEvent e);
    public delegate void _DCell2000Events_FormulaEditEventHandler(object sender, _DCell2000Events_FormulaEditEvent e);
    public delegate void _DCell2000Events_FuncGuideEventHandler(object sender, _DCell2000Events_FuncGuideEvent e);
    public delegate void _DCell2000Events_InputCellFormulaEventHandler(object sender, _DCell2000Events_InputCellFormulaEvent e);
    public delegate void _DCell2000Events_InputFormulaEventHandler(object sender, _DCell2000Events_InputFormulaEvent e);
    public delegate void _DCell2000Events_KeyDown2EventHandler(object sender, _DCell2000Events_KeyDown2Event e);
    public delegate void _DCell2000Events_KeyDownEventHandler(object sender, _DCell2000Events_KeyDownEvent e);
    public delegate void _DCell2000Events_KeyUpEventHandler(object sender, _DCell2000Events_KeyUpEvent e);
    public delegate void _DCell2000Events_LeftColChangeEventHandler(object sender, _DCell2000Events_LeftColChangeEvent e);
    public delegate void _DCell2000Events_MenuCommandEventHandler(object sender, _DCell2000Events_MenuCommandEvent e);
    public delegate void _DCell2000Events_MenuStartEventHandler(object sender, _DCell2000Events_MenuStartEvent e);
    public delegate void _DCell2000Events_MouseDClickEventHandler(object sender, _DCell2000Events_MouseDClickEvent e);
    public delegate void _DCell2000Events_MouseLClickEventHandler(object sender, _DCell2000Events_MouseLClickEvent e);
    public delegate void _DCell2000Events_MouseMovingEventHandler(object sender, _DCell2000Events_MouseMovingEvent e);
    public delegate void _DCell2000Events_MouseRClickEventHandler(object sender, _DCell2000Events_MouseRClickEvent e);
    public delegate void _DCell2000Events_OnAddFloatImageEventHandler(object sender, _DCell2000Events_OnAddFloatImageEvent e);
    public delegate void _DCell2000Events_OnBeforePrintOnePageEventHandler(object sender, _DCell2000Events_OnBeforePrintOnePageEvent e);
    public delegate void _DCell2000Events_OnCharEventHandler(object sender, _DCell2000Events_OnCharEvent e);
    public delegate void _DCell2000Events_OnCopyEventHandler(object sender, _DCell2000Events_OnCopyEvent e);
    public delegate void _DCell2000Events_OnCutEventHandler(object sender, _DCell2000Events_OnCutEvent e);
    public delegate void _DCell2000Events_OnDelFloatImageEventHandler(object sender, _DCell2000Events_OnDelFloatImageEvent e);
    public delegate void _DCell2000Events_OnDrawCellEventHandler(object sender, _DCell2000Events_OnDrawCellEvent e);
    public delegate void _DCell2000Events_OnEventEventHandler(object sender, _DCell2000Events_OnEventEvent e);
    public delegate void _DCell2000Events_OnPasteEventHandler(object sender, _DCell2000Events_OnPasteEvent e);
    public delegate void _DCell2000Events_OnSelectFloatImageEventHandler(object sender, _DCell2000Events_OnSelectFloatImageEvent e);
    public delegate void _DCell2000Events_PagesetFinishEventHandler(object sender, _DCell2000Events_PagesetFinishEvent e);
    public delegate void _DCell2000Events_PrintFromPreviewEventHandler(object sender, _DCell2000Events_PrintFromPreviewEvent e);
    public delegate void _DCell2000Events_QueryFuncGuideEventHandler(object sender, _DCell2000Events_QueryFuncGuideEvent e);
    public delegate void _DCell2000Events_RadioCellChangedEventHandler(object sender, _DCell2000Events_RadioCellChangedEvent e);
    public delegate void _DCell2000Events_SelChangedEventHandler(object sender, _DCell2000Events_SelChangedEvent e);
    public delegate void _DCell2000Events_SheetChangedEventHandler(object sender, _DCell2000Events_SheetChangedEvent e);
    public delegate void _DCell2000Events_SpinCellScrolledEventHandler(object sender, _DCell2000Events_SpinCellScrolledEvent e);
    public delegate void _DCell2000Events_StartExtendEventHandler(object sender, _DCell2000Events_StartExtendEvent e);
    public delegate void _DCell2000Events_StartPrintDocEventHandler(object sender, _DCell2000Events_StartPrintDocEvent e);
    public delegate void _DCell2000Events_TopRowChangeEventHandler(object sender, _DCell2000Events_TopRowChangeEvent e);
}
