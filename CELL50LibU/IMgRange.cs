/*
 * Declares a managed view of a COM range object so .NET code can call its members without any
 * managed implementation. Each call is routed by the runtime through IDispatch using the member's
 * DispId, and arguments are converted as the MarshalAs attributes say: 32-bit integers, BSTR
 * strings, enum values and interface pointers. Several members return another MgRange or a typed
 * cell interface, so callers can narrow or derive ranges and keep calling on the results. Nothing
 * here interprets the int or string results; they are passed through exactly as the COM object
 * returns them.
 */
namespace CELL50LibU
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport means instances come only from an existing COM object cast to this interface,
    /// never from new. The Guid is the interface ID the runtime asks the object for during that
    /// cast, so changing it makes the cast fail. InterfaceIsIDispatch makes every call a late-bound
    /// Invoke keyed by DispId, not a vtable slot, so member order here has no effect but each
    /// DispId must match the object's.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("21246545-5F55-44C8-80B9-18851117524B")]
    [ComImport()]
    public interface IMgRange
    {
        
        /// <summary>
        /// MergeType travels as the underlying integer of Mg_MergeMode. Because of PreserveSig the
        /// int result reaches the caller unchanged and is not turned into an exception.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int MergeCells(
                        Mg_MergeMode MergeType, 
                        bool SameContent);
        
        /// <summary>
        /// Index is sent as a signed 32-bit value; the returned interface pointer is wrapped as a
        /// new managed MgRange, and a null pointer arrives as null.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgRange GetArea([In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Index);
        
        /// <summary>
        /// Returns nothing, so a caller gets no status value back from this call; the same Index
        /// convention as GetArea is sent as an I4.
        /// </summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        void RemoveArea([In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Index);
        
        /// <summary>
        /// Both parameters are enums sent as their integer values; pair with GetBorder, which takes
        /// the same Mg_Border selector.
        /// </summary>
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetBorder(
                        Mg_Border Border, 
                        Mg_BorderStyle BorderStyle);
        
        /// <summary>
        /// The colour uses the stdole OLE_COLOR alias, so it is marshaled as a plain unsigned
        /// 32-bit value and the caller must supply it already in that format.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetBorderColor(
                        Mg_Border Border, 
                        [ComAliasName("stdole.OLE_COLOR")] uint BorderColor);
        
        /// <summary>
        /// Reads back a value of the same Mg_BorderStyle type that SetBorder accepts, for the
        /// border chosen by the Mg_Border argument.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        Mg_BorderStyle GetBorder(Mg_Border Border);
        
        /// <summary>
        /// Returns the colour as an unsigned 32-bit OLE_COLOR value, matching what SetBorderColor
        /// takes, so the value can be stored and written back unchanged.
        /// </summary>
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: ComAliasName("stdole.OLE_COLOR")]
        uint GetBorderColor(Mg_Border Border);
        
        /// <summary>
        /// Both offsets are signed I4 values, so negative numbers pass through intact; the result
        /// is a separate MgRange object, and this range is not changed by the call.
        /// </summary>
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgRange GetOffsetCell(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int RowOffset, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int ColOffset);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so any outcome is visible only through later
        /// reads on the range.
        /// </summary>
        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        void Calculate();
        
        /// <summary>
        /// Returns an int status through PreserveSig; paired with Copy and Paste, which share this
        /// int-returning pattern.
        /// </summary>
        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int Cut();
        
        /// <summary>
        /// Like Cut, it takes no arguments and its int result is handed back without conversion.
        /// </summary>
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int Copy();
        
        /// <summary>
        /// Returns nothing, so whether anything was cleared cannot be read from the call itself.
        /// </summary>
        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        void ClearCellType();
        
        /// <summary>
        /// Returns a raw int, not an Mg_MergeMode, so a caller comparing it with MergeCells' input
        /// must convert between the two types itself.
        /// </summary>
        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int GetCellMergeType();
        
        /// <summary>
        /// All three strings go across as BSTRs allocated for the call. Keys, Values and Sep are
        /// separate arguments, so the caller must build Keys and Values in the same layout that the
        /// Sep value implies.
        /// </summary>
        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetNoteN(
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Keys, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Values, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Sep);
        
        /// <summary>
        /// Takes the same Keys and Sep pair as SetNoteN; the returned BSTR is copied into a managed
        /// string and freed by the marshaler.
        /// </summary>
        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetNoteN(
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Keys, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Sep);
        
        /// <summary>
        /// Takes only Keys, with no Sep argument, unlike SetNoteN and GetNoteN, and returns
        /// nothing.
        /// </summary>
        [DispId(42)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        void DeleteNoteN([MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Keys);
        
        /// <summary>
        /// Each As... member returns a different interface for the same range, so callers switch to
        /// type-specific members by calling one of these instead of casting; a null pointer arrives
        /// as null.
        /// </summary>
        [DispId(43)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgGeneralCell AsGeneralCell();
        
        /// <summary>
        /// Returns an MgButtonCell interface pointer, wrapped the same way as the other As...
        /// results.
        /// </summary>
        [DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgButtonCell AsButtonCell();
        
        /// <summary>
        /// Returns an MgTextCell interface pointer through the same interface marshaling as
        /// AsGeneralCell.
        /// </summary>
        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgTextCell AsTextCell();
        
        /// <summary>
        /// Returns an MgNumberCell interface pointer, marshaled as an interface like the other
        /// As... members.
        /// </summary>
        [DispId(46)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgNumberCell AsNumberCell();
        
        /// <summary>
        /// Returns an MgComboBoxCell interface pointer, wrapped the same way as the other As...
        /// results.
        /// </summary>
        [DispId(47)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgComboBoxCell AsComboBoxCell();
        
        /// <summary>
        /// Returns an MgHyperLinkCell interface pointer through the same interface marshaling as
        /// the other As... members.
        /// </summary>
        [DispId(49)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgHyperLinkCell AsHyperLinkCell();
        
        /// <summary>
        /// Sep and Ext are both BSTR inputs, and the single string result comes back as a BSTR
        /// converted to a managed string.
        /// </summary>
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetStringArr(
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Sep, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Ext);
        
        /// <summary>
        /// Has the same signature as GetStringArr, so the two can be called interchangeably with
        /// the same Sep and Ext arguments.
        /// </summary>
        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetNoteArr(
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Sep, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Ext);
        
        /// <summary>
        /// CellType is sent as the integer value of Mg_CellType, and the result is a new MgRange,
        /// or null if the object returns no pointer.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgRange GetRangeByCellType(Mg_CellType CellType);
        
        /// <summary>
        /// Mixes string, I4 and enum arguments: DataStr and Extra are BSTRs, RangeType and Option
        /// are plain ints, and FillType travels as its enum integer. The int result is returned
        /// unchanged.
        /// </summary>
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int FillRowData(
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DataStr, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int RangeType, 
                        Mg_FillType FillType, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Option, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Extra);
        
        /// <summary>
        /// The lowercase parameter name does not change marshaling; type is sent as a signed I4.
        /// </summary>
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int Paste([In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int type);
        
        /// <summary>
        /// Option is a single signed I4, and the int result comes back as is because of
        /// PreserveSig.
        /// </summary>
        [DispId(57)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int Clear([In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Option);
        
        /// <summary>
        /// Returns a new MgRange built from a row offset and count, both sent as signed I4 values;
        /// GetRangeByOffsetCol is the column counterpart with the same shape.
        /// </summary>
        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgRange GetRangeByOffsetRow(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int RowOffset, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int RowCount);
        
        /// <summary>
        /// Same shape as GetRangeByOffsetRow, with a column offset and count in place of the row
        /// pair.
        /// </summary>
        [DispId(61)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgRange GetRangeByOffsetCol(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int ColOffset, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int ColCount);
        
        /// <summary>
        /// Takes the same offset-and-count pair as GetRangeByOffsetRow, so values that select rows
        /// there can be passed here unchanged.
        /// </summary>
        [DispId(62)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int DeleteRows(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int RowOffset, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int RowCount);
        
        /// <summary>
        /// Column counterpart of DeleteRows with identical argument types and an int result.
        /// </summary>
        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int DeleteCols(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int ColOffset, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int ColCount);
        
        /// <summary>
        /// Adds a CopyType I4 after the offset and count that DeleteRows takes; all three are sent
        /// as signed 32-bit values.
        /// </summary>
        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int InsertRows(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int RowOffset, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int RowCount, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int CopyType);
        
        /// <summary>
        /// Column counterpart of InsertRows, with the same three I4 arguments in the same order.
        /// </summary>
        [DispId(65)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int InsertCols(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int ColOffset, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int ColCount, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int CopyType);
        
        /// <summary>
        /// SrcRg is marshaled as an IDispatch pointer, so whatever object is passed must be
        /// reachable through IDispatch; the two ints bracket it as I4 values.
        /// </summary>
        [DispId(66)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int RangeOperate(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int OperateType, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object SrcRg, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int ColRowType);
        
        /// <summary>
        /// Takes four signed I4 values in the order RowNum, ColNum, FixOption, OptionVal and
        /// returns an int status.
        /// </summary>
        [DispId(67)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetFixedColRow(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int RowNum, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int ColNum, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int FixOption, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int OptionVal);
        
        /// <summary>
        /// Returns a bool read straight from the dispatch result; Row, Col and Sheet are each sent
        /// as signed I4 values.
        /// </summary>
        [DispId(70)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        bool ContainCell(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Row, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Col, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Sheet);
        
        /// <summary>
        /// Min and Max are sent as separate I4 values; nothing here checks that Min is at most Max.
        /// </summary>
        [DispId(75)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetRowFitHeight(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Min, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Max);
        
        /// <summary>
        /// Column counterpart of SetRowFitHeight with the same Min and Max argument pair.
        /// </summary>
        [DispId(76)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetColFitWidth(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Min, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Max);
        
        /// <summary>
        /// Takes four independent signed increments, one for each of RowInc, ColInc, Row2Inc and
        /// Col2Inc, in that order, so swapping them changes which bound each value is applied to.
        /// </summary>
        [DispId(77)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int ResetRangeInc(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int RowInc, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int ColInc, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Row2Inc, 
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Col2Inc);
        
        /// <summary>
        /// Unlike most setters here it returns a BSTR, not an int; StyleId is an I4 while StyleVal
        /// and Extra are strings.
        /// </summary>
        [DispId(78)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SetStyle(
                        [In()] [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int StyleId, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string StyleVal, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Extra);
        
        /// <summary>
        /// Plural form of SetStyle: every argument, including StyleIds, is a string, with Sep
        /// passed last, and the result is a BSTR.
        /// </summary>
        [DispId(79)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SetCellStyles(
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string StyleIds, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string StyleVals, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Extras, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Sep);
        
        /// <summary>
        /// All three arguments are BSTRs, so jsonStr goes across as text to be parsed by the COM
        /// object; the int result is not checked here.
        /// </summary>
        [DispId(80)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetBindDataOfJson(
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string jsonStr, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string dataKey, 
                        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string excludeKeys);
        
        /// <summary>
        /// Takes the same jsonStr text as SetBindDataOfJson but returns an MgRange rather than a
        /// status, and a null pointer arrives as null.
        /// </summary>
        [DispId(81)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CELL50LibU.MgRange SetBindDataEmpty([MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string jsonStr);
    }
}
