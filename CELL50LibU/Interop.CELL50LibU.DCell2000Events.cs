namespace CELL50LibU
{
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  
  /// <summary>
  ///_DCell2000Events
  ///</summary>
  [TypeLibType(TypeLibTypeFlags.FDispatchable)]
  [Guid("5A75B15F-0A13-467F-AEDC-B67BAED74982")]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  [ComImport()]
  public interface _DCell2000Events
  {
    
    /// <summary>
    ///DropCellSelected
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(1)]
    void DropCellSelected(int Col, int Row);
    
    /// <summary>
    ///CheckCellChanged
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(2)]
    void CheckCellChanged(int Col, int Row);
    
    /// <summary>
    ///AllowMove
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(3)]
    void AllowMove(int oldcol, int oldrow, int newcol, int newrow, ref int approve);
    
    /// <summary>
    ///AllowSizeCol
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(4)]
    void AllowSizeCol(int Col, int Row, ref int approve);
    
    /// <summary>
    ///AllowInputFormula
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(5)]
    void AllowInputFormula(int Col, int Row, ref int approve);
    
    /// <summary>
    ///AllowEditCell
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(6)]
    void AllowEditCell(int Col, int Row, ref int approve);
    
    /// <summary>
    ///AllowDelCell
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(7)]
    void AllowDelCell(int Col, int Row, ref int approve);
    
    /// <summary>
    ///AllowChartGuide
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(8)]
    void AllowChartGuide(int Col, int Row, ref int approve);
    
    /// <summary>
    ///LeftColChange
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(9)]
    void LeftColChange(int oldcol, int newcol);
    
    /// <summary>
    ///TopRowChange
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(10)]
    void TopRowChange(int oldrow, int newrow);
    
    /// <summary>
    ///MouseLClick
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(11)]
    void MouseLClick(int Col, int Row, int updn);
    
    /// <summary>
    ///MouseRClick
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(12)]
    void MouseRClick(int Col, int Row, int updn);
    
    /// <summary>
    ///MouseDClick
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(13)]
    void MouseDClick(int Col, int Row);
    
    /// <summary>
    ///MouseMoving
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(14)]
    void MouseMoving(int nFlags, int Col, int Row, int X, int Y);
    
    /// <summary>
    ///EditFinish
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(15)]
    void EditFinish([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Text, ref int approve);
    
    /// <summary>
    ///AllowSizeRow
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(16)]
    void AllowSizeRow(int Col, int Row, ref int approve);
    
    /// <summary>
    ///SheetChanged
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(17)]
    void SheetChanged(int oldsheet, int newsheet);
    
    /// <summary>
    ///InputFormula
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(18)]
    void InputFormula(int Col, int Row, ref int processed);
    
    /// <summary>
    ///SpinCellScrolled
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(19)]
    void SpinCellScrolled(int Col, int Row);
    
    /// <summary>
    ///StartPrintDoc
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(20)]
    void StartPrintDoc(int DC);
    
    /// <summary>
    ///EndPrintDoc
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(21)]
    void EndPrintDoc(int DC);
    
    /// <summary>
    ///RadioCellChanged
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(22)]
    void RadioCellChanged(int Col, int Row);
    
    /// <summary>
    ///SelChanged
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(23)]
    void SelChanged(int oldcol, int oldrow, int newcol, int newrow);
    
    /// <summary>
    ///PrintFromPreview
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(24)]
    void PrintFromPreview(ref int processed);
    
    /// <summary>
    ///MenuStart
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(25)]
    void MenuStart(int Col, int Row, int Section);
    
    /// <summary>
    ///MenuCommand
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(26)]
    void MenuCommand(int Col, int Row, int itemid);
    
    /// <summary>
    ///QueryFuncGuide
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(27)]
    void QueryFuncGuide([In()] [MarshalAs(UnmanagedType.BStr)] string Name, ref int hasguide);
    
    /// <summary>
    ///FuncGuide
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(28)]
    void FuncGuide(int parentwnd, [In()] [MarshalAs(UnmanagedType.BStr)] string Name);
    
    /// <summary>
    ///CalcFunc
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(29)]
    void CalcFunc([In()] [MarshalAs(UnmanagedType.BStr)] string Name, int rettype, int paranum);
    
    /// <summary>
    ///ButtonCellClicked
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(30)]
    void ButtonCellClicked(int Col, int Row, int SheetIndex);
    
    /// <summary>
    ///AllowMerge
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(31)]
    void AllowMerge(int c1, int r1, int c2, int r2, ref int approve);
    
    /// <summary>
    ///AllowDrop
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(32)]
    void AllowDrop(int Col1, int Row1, int Col2, int Row2, int dropcol, int droprow, ref int approve);
    
    /// <summary>
    ///AllowEditSheetLabel
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(33)]
    void AllowEditSheetLabel(int Sheet, ref int approve);
    
    /// <summary>
    ///ChangeCell
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(34)]
    void ChangeCell(int Col, int Row, [In()] [MarshalAs(UnmanagedType.BStr)] string Text);
    
    /// <summary>
    ///CompageExpanded
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(35)]
    void CompageExpanded(int type, int Start, int end, int expand);
    
    /// <summary>
    ///ChartItemActived
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(36)]
    void ChartItemActived(int Col, int Row, int Sheet);
    
    /// <summary>
    ///ChartSeriesActived
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(37)]
    void ChartSeriesActived(int Col1, int Row1, int Col2, int Row2, int Sheet);
    
    /// <summary>
    ///OnBeforePrintOnePage
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(38)]
    void OnBeforePrintOnePage(int PageNo, int TotalPages);
    
    /// <summary>
    ///OnAfterPrintOnePage
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(39)]
    void OnAfterPrintOnePage();
    
    /// <summary>
    ///CalcFuncEx
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(40)]
    void CalcFuncEx(int Col, int Row, int Sheet, [In()] [MarshalAs(UnmanagedType.BStr)] string Name, int rettype, int paramnum);
    
    /// <summary>
    ///DroptreeItemSelected
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(41)]
    void DroptreeItemSelected(int Col, int Row, int Sheet, [In()] [MarshalAs(UnmanagedType.BStr)] string szItemData, ref bool bAccepted);
    
    /// <summary>
    ///FormulaEdit
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(42)]
    void FormulaEdit(int Col, int Row, [In()] [MarshalAs(UnmanagedType.BStr)] string Formula);
    
    /// <summary>
    ///OnAddFloatImage
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(43)]
    void OnAddFloatImage(int Sheet, [In()] [MarshalAs(UnmanagedType.BStr)] string Name, int ImgIndex);
    
    /// <summary>
    ///OnDelFloatImage
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(44)]
    void OnDelFloatImage(int Sheet, [In()] [MarshalAs(UnmanagedType.BStr)] string Name, int ImgIndex);
    
    /// <summary>
    ///OnSelectFloatImage
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(45)]
    void OnSelectFloatImage(int Sheet, [In()] [MarshalAs(UnmanagedType.BStr)] string Name, int ImgIndex);
    
    /// <summary>
    ///InputCellFormula
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(46)]
    void InputCellFormula(int Col, int Row, int Sheet, [In()] [MarshalAs(UnmanagedType.BStr)] string Formula);
    
    /// <summary>
    ///ChartItemSelected
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(47)]
    void ChartItemSelected(int Sheet, int chartIndex, int series, int point);
    
    /// <summary>
    ///OnCopy
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(48)]
    void OnCopy(int Col1, int Row1, int Col2, int Row2, ref int approve);
    
    /// <summary>
    ///OnCut
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(49)]
    void OnCut(int Col1, int Row1, int Col2, int Row2, ref int approve);
    
    /// <summary>
    ///OnPaste
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(50)]
    void OnPaste(int Col, int Row, ref int approve);
    
    /// <summary>
    ///KeyDown2
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(51)]
    void KeyDown2(int Col, int Row, int Sheet, int keycode, int shift, ref int approve);
    
    /// <summary>
    ///OnChar
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(52)]
    void OnChar(int Col, int Row, int Sheet, int nchar, ref int approve);
    
    /// <summary>
    ///PagesetFinish
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(53)]
    void PagesetFinish(int loption);
    
    /// <summary>
    ///StartExtend
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(54)]
    void StartExtend(int Col1, int Row1, int Col2, int Row2, int Sheet);
    
    /// <summary>
    ///EndSizeRow
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(55)]
    void EndSizeRow(int r1, int r2, int Height);
    
    /// <summary>
    ///EndSizeCol
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(56)]
    void EndSizeCol(int c1, int c2, int Width);
    
    /// <summary>
    ///AfterPaste
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(57)]
    void AfterPaste(int Sheet, int c1, int r1, int c2, int r2);
    
    /// <summary>
    ///EndExtend
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(58)]
    void EndExtend(int Col1, int Row1, int Col2, int Row2, int Sheet);
    
    /// <summary>
    ///BeforeSheetChange
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(59)]
    void BeforeSheetChange(int CurPage, int NewPage);
    
    /// <summary>
    ///KeyUp
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(60)]
    void KeyUp(int Col, int Row, int Sheet, int keycode, int shift);
    
    /// <summary>
    ///KeyDown
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId((-602))]
    void KeyDown(ref short keycode, short shift);
    
    /// <summary>
    ///OnEvent
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(61)]
    void OnEvent([In()] [MarshalAs(UnmanagedType.BStr)] string strId, [In()] [MarshalAs(UnmanagedType.BStr)] string strEvent, [In()] [MarshalAs(UnmanagedType.BStr)] string strExtra);
    
    /// <summary>
    ///OnDrawCell
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(62)]
    void OnDrawCell(int hdc, int Sheet, int Row, int Col, int X, int Y, int X2, int Y2, int PrintState);
    
    /// <summary>
    ///EndCalcCell
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(63)]
    void EndCalcCell(int Col, int Row, int Sheet, int valType, [In()] [MarshalAs(UnmanagedType.BStr)] string strVal, double dblVal);
    
    /// <summary>
    ///CellsChanged
    ///</summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(64)]
    void CellsChanged(int c1, int r1, int c2, int r2, int Sheet, int ChangeType);
  }
  
  /// <summary>
  ///_DCell2000Events_DropCellSelectedEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_DropCellSelectedEventHandler(int Col, int Row);
  
  /// <summary>
  ///_DCell2000Events_CheckCellChangedEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_CheckCellChangedEventHandler(int Col, int Row);
  
  /// <summary>
  ///_DCell2000Events_AllowMoveEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_AllowMoveEventHandler(int oldcol, int oldrow, int newcol, int newrow, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_AllowSizeColEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_AllowSizeColEventHandler(int Col, int Row, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_AllowInputFormulaEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_AllowInputFormulaEventHandler(int Col, int Row, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_AllowEditCellEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_AllowEditCellEventHandler(int Col, int Row, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_AllowDelCellEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_AllowDelCellEventHandler(int Col, int Row, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_AllowChartGuideEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_AllowChartGuideEventHandler(int Col, int Row, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_LeftColChangeEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_LeftColChangeEventHandler(int oldcol, int newcol);
  
  /// <summary>
  ///_DCell2000Events_MouseLClickEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_MouseLClickEventHandler(int Col, int Row, int updn);
  
  /// <summary>
  ///_DCell2000Events_MouseRClickEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_MouseRClickEventHandler(int Col, int Row, int updn);
  
  /// <summary>
  ///_DCell2000Events_MouseDClickEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_MouseDClickEventHandler(int Col, int Row);
  
  /// <summary>
  ///_DCell2000Events_MouseMovingEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_MouseMovingEventHandler(int nFlags, int Col, int Row, int X, int Y);
  
  /// <summary>
  ///_DCell2000Events_EditFinishEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_EditFinishEventHandler([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Text, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_AllowSizeRowEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_AllowSizeRowEventHandler(int Col, int Row, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_InputFormulaEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_InputFormulaEventHandler(int Col, int Row, ref int processed);
  
  /// <summary>
  ///_DCell2000Events_MenuStartEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_MenuStartEventHandler(int Col, int Row, int Section);
  
  /// <summary>
  ///_DCell2000Events_MenuCommandEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_MenuCommandEventHandler(int Col, int Row, int itemid);
  
  /// <summary>
  ///_DCell2000Events_FuncGuideEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_FuncGuideEventHandler(int parentwnd, [In()] [MarshalAs(UnmanagedType.BStr)] string Name);
  
  /// <summary>
  ///_DCell2000Events_CalcFuncEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_CalcFuncEventHandler([In()] [MarshalAs(UnmanagedType.BStr)] string Name, int rettype, int paranum);
  
  /// <summary>
  ///_DCell2000Events_ButtonCellClickedEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_ButtonCellClickedEventHandler(int Col, int Row, int SheetIndex);
  
  /// <summary>
  ///_DCell2000Events_AllowMergeEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_AllowMergeEventHandler(int c1, int r1, int c2, int r2, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_AllowDropEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_AllowDropEventHandler(int Col1, int Row1, int Col2, int Row2, int dropcol, int droprow, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_AllowEditSheetLabelEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_AllowEditSheetLabelEventHandler(int Sheet, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_ChangeCellEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_ChangeCellEventHandler(int Col, int Row, [In()] [MarshalAs(UnmanagedType.BStr)] string Text);
  
  /// <summary>
  ///_DCell2000Events_CompageExpandedEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_CompageExpandedEventHandler(int type, int Start, int end, int expand);
  
  /// <summary>
  ///_DCell2000Events_ChartItemActivedEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_ChartItemActivedEventHandler(int Col, int Row, int Sheet);
  
  /// <summary>
  ///_DCell2000Events_ChartSeriesActivedEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_ChartSeriesActivedEventHandler(int Col1, int Row1, int Col2, int Row2, int Sheet);
  
  /// <summary>
  ///_DCell2000Events_CalcFuncExEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_CalcFuncExEventHandler(int Col, int Row, int Sheet, [In()] [MarshalAs(UnmanagedType.BStr)] string Name, int rettype, int paramnum);
  
  /// <summary>
  ///_DCell2000Events_DroptreeItemSelectedEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_DroptreeItemSelectedEventHandler(int Col, int Row, int Sheet, [In()] [MarshalAs(UnmanagedType.BStr)] string szItemData, ref bool bAccepted);
  
  /// <summary>
  ///_DCell2000Events_FormulaEditEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_FormulaEditEventHandler(int Col, int Row, [In()] [MarshalAs(UnmanagedType.BStr)] string Formula);
  
  /// <summary>
  ///_DCell2000Events_OnAddFloatImageEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_OnAddFloatImageEventHandler(int Sheet, [In()] [MarshalAs(UnmanagedType.BStr)] string Name, int ImgIndex);
  
  /// <summary>
  ///_DCell2000Events_InputCellFormulaEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_InputCellFormulaEventHandler(int Col, int Row, int Sheet, [In()] [MarshalAs(UnmanagedType.BStr)] string Formula);
  
  /// <summary>
  ///_DCell2000Events_ChartItemSelectedEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_ChartItemSelectedEventHandler(int Sheet, int chartIndex, int series, int point);
  
  /// <summary>
  ///_DCell2000Events_KeyDown2EventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_KeyDown2EventHandler(int Col, int Row, int Sheet, int keycode, int shift, ref int approve);
  
  /// <summary>
  ///_DCell2000Events_KeyUpEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_KeyUpEventHandler(int Col, int Row, int Sheet, int keycode, int shift);
  
  /// <summary>
  ///_DCell2000Events_KeyDownEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_KeyDownEventHandler(ref short keycode, short shift);
  
  /// <summary>
  ///_DCell2000Events_EndCalcCellEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_EndCalcCellEventHandler(int Col, int Row, int Sheet, int valType, [In()] [MarshalAs(UnmanagedType.BStr)] string strVal, double dblVal);
  
  /// <summary>
  ///_DCell2000Events_EndSizeRowEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_EndSizeRowEventHandler(int r1, int r2, int Height);
  
  /// <summary>
  ///_DCell2000Events_EndSizeColEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_EndSizeColEventHandler(int c1, int c2, int Width);
  
  /// <summary>
  ///_DCell2000Events_AfterPasteEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_AfterPasteEventHandler(int Sheet, int c1, int r1, int c2, int r2);
  
  /// <summary>
  ///_DCell2000Events_EndExtendEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_EndExtendEventHandler(int Col1, int Row1, int Col2, int Row2, int Sheet);
  
  /// <summary>
  ///_DCell2000Events_EndPrintDocEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_EndPrintDocEventHandler(int DC);
  
  /// <summary>
  ///_DCell2000Events_BeforeSheetChangeEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_BeforeSheetChangeEventHandler(int CurPage, int NewPage);
  
  /// <summary>
  ///_DCell2000Events_CellsChangedEventHandler
  ///</summary>
  [ComVisible(false)]
  public delegate void _DCell2000Events_CellsChangedEventHandler(int c1, int r1, int c2, int r2, int Sheet, int ChangeType);
}
