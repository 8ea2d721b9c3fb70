#pragma warning disable 1591

namespace CELL50LibU
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Delegate to handle the OnAfterPrintOnePage event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_OnAfterPrintOnePageEventHandler();
    
    /// <summary>
    /// Delegate to handle the OnBeforePrintOnePage event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_OnBeforePrintOnePageEventHandler(int PageNo, int TotalPages);
    
    /// <summary>
    /// Delegate to handle the OnChar event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_OnCharEventHandler(int Col, int Row, int Sheet, int nchar, ref int approve);
    
    /// <summary>
    /// Delegate to handle the OnCopy event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_OnCopyEventHandler(int Col1, int Row1, int Col2, int Row2, ref int approve);
    
    /// <summary>
    /// Delegate to handle the OnCut event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_OnCutEventHandler(int Col1, int Row1, int Col2, int Row2, ref int approve);
    
    /// <summary>
    /// Delegate to handle the OnDelFloatImage event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_OnDelFloatImageEventHandler(int Sheet, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, int ImgIndex);
    
    /// <summary>
    /// Delegate to handle the OnDrawCell event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_OnDrawCellEventHandler(int hdc, int Sheet, int Row, int Col, int X, int Y, int X2, int Y2, int PrintState);
    
    /// <summary>
    /// Delegate to handle the OnEvent event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_OnEventEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strEvent, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strExtra);
    
    /// <summary>
    /// Delegate to handle the OnPaste event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_OnPasteEventHandler(int Col, int Row, ref int approve);
    
    /// <summary>
    /// Delegate to handle the OnSelectFloatImage event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_OnSelectFloatImageEventHandler(int Sheet, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, int ImgIndex);
    
    /// <summary>
    /// Delegate to handle the PagesetFinish event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_PagesetFinishEventHandler(int loption);
    
    /// <summary>
    /// Delegate to handle the PrintFromPreview event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_PrintFromPreviewEventHandler(ref int processed);
    
    /// <summary>
    /// Delegate to handle the QueryFuncGuide event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_QueryFuncGuideEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, ref int hasguide);
    
    /// <summary>
    /// Delegate to handle the RadioCellChanged event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_RadioCellChangedEventHandler(int Col, int Row);
    
    /// <summary>
    /// Delegate to handle the SelChanged event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_SelChangedEventHandler(int oldcol, int oldrow, int newcol, int newrow);
    
    /// <summary>
    /// Delegate to handle the SheetChanged event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_SheetChangedEventHandler(int oldsheet, int newsheet);
    
    /// <summary>
    /// Delegate to handle the SpinCellScrolled event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_SpinCellScrolledEventHandler(int Col, int Row);
    
    /// <summary>
    /// Delegate to handle the StartExtend event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_StartExtendEventHandler(int Col1, int Row1, int Col2, int Row2, int Sheet);
    
    /// <summary>
    /// Delegate to handle the StartPrintDoc event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_StartPrintDocEventHandler(int DC);
    
    /// <summary>
    /// Delegate to handle the TopRowChange event of the _DCell2000Events interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DCell2000Events_TopRowChangeEventHandler(int oldrow, int newrow);
}
#pragma warning restore 1591
