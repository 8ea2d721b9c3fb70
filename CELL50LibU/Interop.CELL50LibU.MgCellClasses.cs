/*
 * Declares managed wrappers for the COM classes of a spreadsheet-style cell component: hyperlink,
 * general and number cells, a print object and a range. Each class is a ComImport coclass.
 * Constructing one with new activates the native object by the class GUID, and the runtime
 * forwards every extern method call to the native implementation through the listed interfaces.
 * Strings cross the boundary as BSTRs and enums as their integer values. Returned objects come
 * back as runtime-callable wrappers for other interfaces of the same library, which is how callers
 * move from a range or general cell to a typed cell view and back. No state is kept on the managed
 * side; all data lives in the native objects.
 */
namespace CELL50LibU
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// This is a creatable COM class (FCanCreate) identified by the GUID below. Constructing it
    /// goes through COM activation, which throws a COMException if the class is not registered on
    /// the machine. ClassInterfaceType.None means no extra class interface is generated, so callers
    /// should hold the object through IMgHyperLinkCell or MgHyperLinkCell.
    /// </summary>
    [ComImport()]
    [Guid("CED2936F-1FC4-4495-942D-1496BBB8E5F7")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class MgHyperLinkCellClass : IMgHyperLinkCell, MgHyperLinkCell
    {
        
        /// <summary>
        /// Returns the object through the MgGeneralCell interface, so the general members such as
        /// borders and notes can be used. The result is a runtime-callable wrapper that holds a
        /// native reference until it is released or collected.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgGeneralCell AsGeneralCell();
        
        /// <summary>
        /// Both strings are marshaled as BSTRs, and a null string reaches the component as a null
        /// BSTR rather than an empty one. The int result is whatever the native method returns and
        /// is not inspected here, so callers must test it themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern int SetLinkInfo([MarshalAs(UnmanagedType.BStr)] string LinkUrl, [MarshalAs(UnmanagedType.BStr)] string Tip);
    }
    
    /// <summary>
    /// This COM class for general cell operations is created by its GUID. It is the common view
    /// that the other cell and range classes convert to through AsGeneralCell, and from it callers
    /// can convert on to the typed cell interfaces declared below.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B207ECE3-D037-4B07-8B01-216284CB6E1E")]
    public class MgGeneralCellClass : IMgGeneralCell, MgGeneralCell
    {
        
        /// <summary>
        /// Border picks the edge and BorderStyle the line style. Both enums pass as their
        /// underlying integers, so their numeric values must match what the component defines.
        /// GetBorder reads back the same pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern int SetBorder(Mg_Border Border, Mg_BorderStyle BorderStyle);
        
        /// <summary>
        /// The color is a uint aliased to stdole OLE_COLOR, so it uses the OLE color layout rather
        /// than System.Drawing.Color. ColorTranslator.ToOle produces an int in that layout, which
        /// must be cast to uint before passing it here.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern int SetBorderColor(Mg_Border Border, [ComAliasName("stdole.OLE_COLOR")] uint BorderColor);
        
        /// <summary>
        /// StartEditing, FinishEditing and CancelEditing are separate native calls. Nothing on the
        /// managed side tracks whether an edit is open, so any order required between them is
        /// enforced, if at all, by the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern int StartEditing();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern int FinishEditing();
        
        /// <summary>
        /// Returns void, so unlike FinishEditing there is no result code to check.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern void CancelEditing();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern void DeleteBorder();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern void DeleteNoteN([MarshalAs(UnmanagedType.BStr)] string Keys);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern Mg_BorderStyle GetBorder(Mg_Border Border);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint GetBorderColor(Mg_Border Border);
        
        /// <summary>
        /// The native BSTR is copied into a managed string and freed by the runtime. A null BSTR
        /// comes back as null, so callers should handle a null result.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetNoteN([MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string Sep);
        
        /// <summary>
        /// SetEditorValue and GetEditorValue move the editor text as BSTRs. The stubs hold no
        /// editing state of their own, so the text lives only in the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(33)]
        public virtual extern void SetEditorValue([MarshalAs(UnmanagedType.BStr)] string Value);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetEditorValue();
        
        /// <summary>
        /// Keys, Values and Sep travel as three separate BSTRs. No splitting or matching of Keys
        /// against Values happens in managed code, so any mismatch is handled by the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        public virtual extern int SetNoteN([MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string Values, [MarshalAs(UnmanagedType.BStr)] string Sep);
        
        /// <summary>
        /// Each As member returns the object through a different typed cell interface, wrapped in a
        /// runtime-callable wrapper. The component decides whether the conversion succeeds for this
        /// cell.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(44)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgButtonCell AsButtonCell();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(45)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgComboBoxCell AsComboBoxCell();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgHyperLinkCell AsHyperLinkCell();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(48)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgNumberCell AsNumberCell();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(49)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgTextCell AsTextCell();
        
        /// <summary>
        /// Returns a string rather than an int code, so its result carries text produced by the
        /// component. StyleId is a raw int with no enum, so valid ids come from the component's own
        /// definitions.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(52)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SetCellStyle(int StyleId, [MarshalAs(UnmanagedType.BStr)] string StyleVal, [MarshalAs(UnmanagedType.BStr)] string Extra);
    }
    
    /// <summary>
    /// This COM class is for number cells. Its declared member leads back to the general cell view,
    /// the reverse of MgGeneralCellClass.AsNumberCell.
    /// </summary>
    [ComImport()]
    [Guid("23303095-C3E3-41FD-A901-FBF8211DC7F6")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class MgNumberCellClass : IMgNumberCell, MgNumberCell
    {
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgGeneralCell AsGeneralCell();
    }
    
    /// <summary>
    /// This print COM class is created by its GUID. Both members take strings that are passed to
    /// the component without parsing.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("10BAF6D8-A8DC-4449-BAF4-CAB17A2BD58B")]
    [ClassInterface(ClassInterfaceType.None)]
    public class MgPrintClass : IMgPrint, MgPrint
    {
        
        /// <summary>
        /// DlgMode is handed over as a BSTR and an int code comes back. As with every member here,
        /// the call is synchronous and returns only when the native method does.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern int ShowPageSetupDlg([MarshalAs(UnmanagedType.BStr)] string DlgMode);
        
        /// <summary>
        /// PageStr is passed as text, so its syntax is defined by the component and not checked
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern int Option_SetPageToPrint([MarshalAs(UnmanagedType.BStr)] string PageStr);
    }
    
    /// <summary>
    /// This range COM class handles bulk work on rows, columns, borders, notes, styles and
    /// clipboard actions. Many members return further MgRange wrappers, so calls chain; for
    /// example, GetOffsetCell(1, 0) on a range yields another MgRange object from the component.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("3CCCB752-DAC3-4E20-B92A-81B95D2126E5")]
    [ClassInterface(ClassInterfaceType.None)]
    public class MgRangeClass : IMgRange, MgRange
    {
        
        /// <summary>
        /// SameContent is a C# bool, which COM interop marshals as a VARIANT_BOOL by default, so
        /// true becomes -1 and false becomes 0. MergeType passes as the enum's integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern int MergeCells(Mg_MergeMode MergeType, bool SameContent);
        
        /// <summary>
        /// Index is passed as given. Its base and its valid range are decided by the component, and
        /// the managed code does no bounds checking, which applies to RemoveArea as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgRange GetArea(int Index);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern void RemoveArea(int Index);
        
        /// <summary>
        /// The border members of a range follow the same enum and OLE_COLOR rules as those of
        /// MgGeneralCellClass.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        public virtual extern int SetBorder(Mg_Border Border, Mg_BorderStyle BorderStyle);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        public virtual extern int SetBorderColor(Mg_Border Border, [ComAliasName("stdole.OLE_COLOR")] uint BorderColor);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern Mg_BorderStyle GetBorder(Mg_Border Border);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(31)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint GetBorderColor(Mg_Border Border);
        
        /// <summary>
        /// The offsets are plain ints and may be negative as far as the signature goes. The
        /// returned wrapper comes straight from the component, so check it for null before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(32)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgRange GetOffsetCell(int RowOffset, int ColOffset);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(33)]
        public virtual extern void Calculate();
        
        /// <summary>
        /// Cut and Copy return int codes, and Paste takes an int type. The managed layer keeps no
        /// clipboard state between these calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        public virtual extern int Cut();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]
        public virtual extern int Copy();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(37)]
        public virtual extern void ClearCellType();
        
        /// <summary>
        /// Returns a raw int rather than Mg_MergeMode, so cast it before comparing it with that
        /// enum's members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]
        public virtual extern int GetCellMergeType();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        public virtual extern int SetNoteN([MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string Values, [MarshalAs(UnmanagedType.BStr)] string Sep);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(41)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetNoteN([MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string Sep);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(42)]
        public virtual extern void DeleteNoteN([MarshalAs(UnmanagedType.BStr)] string Keys);
        
        /// <summary>
        /// These range versions of the typed conversions return the same interface types as the
        /// matching members of MgGeneralCellClass.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(43)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgGeneralCell AsGeneralCell();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(44)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgButtonCell AsButtonCell();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(45)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgTextCell AsTextCell();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(46)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgNumberCell AsNumberCell();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgComboBoxCell AsComboBoxCell();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(49)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgHyperLinkCell AsHyperLinkCell();
        
        /// <summary>
        /// GetStringArr and GetNoteArr each return a single BSTR that the component builds using
        /// Sep and Ext. Callers split it themselves if they need separate values.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(52)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetStringArr([MarshalAs(UnmanagedType.BStr)] string Sep, [MarshalAs(UnmanagedType.BStr)] string Ext);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(53)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetNoteArr([MarshalAs(UnmanagedType.BStr)] string Sep, [MarshalAs(UnmanagedType.BStr)] string Ext);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(54)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgRange GetRangeByCellType(Mg_CellType CellType);
        
        /// <summary>
        /// RangeType and Option are raw ints and FillType is an enum. DataStr and Extra pass as
        /// BSTRs and are not parsed on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(55)]
        public virtual extern int FillRowData([MarshalAs(UnmanagedType.BStr)] string DataStr, int RangeType, Mg_FillType FillType, int Option, [MarshalAs(UnmanagedType.BStr)] string Extra);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern int Paste(int type);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(57)]
        public virtual extern int Clear(int Option);
        
        /// <summary>
        /// Offset and count go straight to the component. Neither is checked for zero or negative
        /// values before the call, and the same holds for the column variant and the delete and
        /// insert members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(60)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgRange GetRangeByOffsetRow(int RowOffset, int RowCount);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgRange GetRangeByOffsetCol(int ColOffset, int ColCount);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(62)]
        public virtual extern int DeleteRows(int RowOffset, int RowCount);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(63)]
        public virtual extern int DeleteCols(int ColOffset, int ColCount);
        
        /// <summary>
        /// CopyType on both insert members is a raw int whose accepted values are defined by the
        /// component.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(64)]
        public virtual extern int InsertRows(int RowOffset, int RowCount, int CopyType);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65)]
        public virtual extern int InsertCols(int ColOffset, int ColCount, int CopyType);
        
        /// <summary>
        /// SrcRg is marshaled as an IDispatch pointer, so the argument must be a COM object or a
        /// COM-visible managed object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(66)]
        public virtual extern int RangeOperate(int OperateType, [MarshalAs(UnmanagedType.IDispatch)] object SrcRg, int ColRowType);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(67)]
        public virtual extern int SetFixedColRow(int RowNum, int ColNum, int FixOption, int OptionVal);
        
        /// <summary>
        /// The native VARIANT_BOOL result is converted to a C# bool. Row, column and sheet are
        /// passed as separate ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(70)]
        public virtual extern bool ContainCell(int Row, int Col, int Sheet);
        
        /// <summary>
        /// Min and Max are passed as given to both fit members, so an inverted pair reaches the
        /// component unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(75)]
        public virtual extern int SetRowFitHeight(int Min, int Max);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(76)]
        public virtual extern int SetColFitWidth(int Min, int Max);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(77)]
        public virtual extern int ResetRangeInc(int RowInc, int ColInc, int Row2Inc, int Col2Inc);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(78)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SetStyle(int StyleId, [MarshalAs(UnmanagedType.BStr)] string StyleVal, [MarshalAs(UnmanagedType.BStr)] string Extra);
        
        /// <summary>
        /// SetStyle takes an int id, whereas SetCellStyles takes the ids as a string alongside Sep.
        /// All four strings pass as BSTRs, and none is parsed in managed code.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(79)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SetCellStyles([MarshalAs(UnmanagedType.BStr)] string StyleIds, [MarshalAs(UnmanagedType.BStr)] string StyleVals, [MarshalAs(UnmanagedType.BStr)] string Extras, [MarshalAs(UnmanagedType.BStr)] string Sep);
        
        /// <summary>
        /// jsonStr is sent as plain text with no JSON parsing or validation on the managed side.
        /// Malformed input is reported, if at all, only through what the component returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(80)]
        public virtual extern int SetBindDataOfJson([MarshalAs(UnmanagedType.BStr)] string jsonStr, [MarshalAs(UnmanagedType.BStr)] string dataKey, [MarshalAs(UnmanagedType.BStr)] string excludeKeys);
        
        /// <summary>
        /// Unlike SetBindDataOfJson, this returns an MgRange wrapper rather than an int code.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(81)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgRange SetBindDataEmpty([MarshalAs(UnmanagedType.BStr)] string jsonStr);
    }
}
