/*
 * Declares managed bindings for three COM classes of a spreadsheet component, along with the enums
 * their members and related interfaces take or return. Each class is marked ComImport with a fixed
 * Guid and has no method bodies of its own. Constructing one with new asks COM to create the
 * object registered under that Guid. Every extern member is then forwarded by the runtime to that
 * COM object through the interfaces the class lists. Range, float-image and general-cell objects
 * come back as wrapped interface pointers, and strings cross the boundary as BSTRs. The enums
 * carry plain int values that the native side reads as numbers, so their values, gaps and starting
 * points are part of the contract.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CELL50LibU {
    /// <summary>
    /// ClassInterfaceType.None means no extra class interface is generated, so callers reach the
    /// object only through IMgSheet and MgSheet. The Guid is the class id used at creation, and
    /// changing it would make new MgSheetClass() look up a different COM class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("700B3785-E6A3-4D1F-BCB0-6C8C1C631172")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class MgSheetClass : IMgSheet, MgSheet {
        /// <summary>
        /// PreserveSig keeps the native signature, so the int returned here comes back as is
        /// instead of being turned into an exception, and callers have to check it themselves. The
        /// same holds for every member below that carries this attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern  int InsertRows(int Row, int Count);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern  int InsertCols(int Col, int Count);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern  int DeleteRows(int Row, int Count);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern  int DeleteCols(int Col, int Count);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        virtual public extern void SetCurrentCell (int Row, int Col);
        /// <summary>
        /// DispId jumps from 5 to 7 here, which is allowed: the numbers only have to match the ids
        /// the COM component reports for late-bound calls, not be contiguous. The returned range
        /// arrives as an interface pointer wrapped in a runtime callable wrapper, which keeps a COM
        /// reference until that wrapper is released.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        virtual public extern MgRange GetMergeCells (int Row, int Col);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern  int AddMergeCells(int Row, int Col, int Row2, int Col2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern  int DeleteMergeCells(int Row, int Col);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern  int AddSelection(int Row, int Col, int Row2, int Col2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern  int DeleteSelection(int Row, int Col, int Row2, int Col2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        virtual public extern int ClearSelection ();
        /// <summary>
        /// Mode is marshalled as a BSTR allocated for the duration of the call, and a null string
        /// is passed as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern  int ShowPrintPageSetDlg([MarshalAs(UnmanagedType.BStr)] string Mode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        [return: MarshalAs(UnmanagedType.Interface)]
        virtual public extern MgRange GetRange (int Row, int Col, int Row2, int Col2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        virtual public extern void ClearPageBreak();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(52)]
        public virtual extern  int SetLeftTop(int Row, int Col);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(54)]
        virtual public extern void CopyRange (int Row, int Col, int Row2, int Col2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(55)]
        virtual public extern void CutRange (int Row, int Col, int Row2, int Col2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern  int PasteRange(int Row, int Col, int type);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(57)]
        public virtual extern  int IsCellSelected(int Row, int Col);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(58)]
        virtual public extern void Calculate ();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(59)]
        public virtual extern  int IsCellHasFormula(int Row, int Col);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61)]
        public virtual extern  int SetPageBreaks(int Row, int Col, bool Set);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(62)]
        public virtual extern  bool IsPageBreaks (int Row, int Col);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(66)]
        public virtual extern  int ResetContent ();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(67)]
        public virtual extern  int Clear(int Row1, int Col1, int Row2, int Col2, int Option);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(68)]
        public virtual extern  int SetRowsHidden(int Row1, int Row2, bool Hidden);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(69)]
        public virtual extern  int SetColsHidden(int Col1, int Col2, bool Hidden);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(72)]
        [return: MarshalAs(UnmanagedType.Interface)]
        virtual public extern MgFloat GetFloatImg ([MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(73)]
        public virtual extern  int SetFloatImg(int Row, int Col, [MarshalAs(UnmanagedType.BStr)] string Name, int ImgIndex);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(74)]
        public virtual extern  int SetFloatImgPos([MarshalAs(UnmanagedType.BStr)] string Name, int XPos, int YPos, int Width, int Height);
        /// <summary>
        /// All four arguments go out as BSTRs. The returned BSTR is copied into a managed string
        /// and the native copy is freed by the marshaller, so the caller only holds the managed
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(75)]
        [return: MarshalAs(UnmanagedType.BStr)]
        virtual public extern string GetFloatImgProp ([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Prop, [MarshalAs(UnmanagedType.BStr)] string Extra, [MarshalAs(UnmanagedType.BStr)] string Sep);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(76)]
        public virtual extern  int DeleteFloatImg([MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(77)]
        public virtual extern  int MoveFloatImgToCell([MarshalAs(UnmanagedType.BStr)] string Name, int Row, int Col, int Width, int Height);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(78)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern  string GetSelectedFloatImg();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(79)]
        public virtual extern  int ExportToImg([MarshalAs(UnmanagedType.BStr)] string FileName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(80)]
        public virtual extern  int SetCellNoteN(int Row, int Col, [MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string Values, [MarshalAs(UnmanagedType.BStr)] string ValueSep);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(81)]
        [return: MarshalAs(UnmanagedType.BStr)]
        virtual public extern string GetCellNoteN (int Row, int Col, [MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string ValueSep);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(82)]
        virtual public extern void DeleteCellNoteN (int Row, int Col, [MarshalAs(UnmanagedType.BStr)] string Keys);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(83)]
        [return: MarshalAs(UnmanagedType.Interface)]
        virtual public extern MgRange GetRangeByCellType (Mg_CellType CellType);
    }

    /// <summary>
    /// Created and bound the same way as MgSheetClass. Its one declared member returns the cell
    /// through the MgGeneralCell interface, wrapped for managed use.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5A4B1E07-920B-4A63-B097-57D96B3CD80B")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class MgTextCellClass : IMgTextCell, MgTextCell {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern  MgGeneralCell AsGeneralCell();
    }

    /// <summary>
    /// Created the same way as the other classes. Its members take only ints, floats or strings and
    /// return only numbers, with no COM objects passed back.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("AEF07782-C029-4874-905C-58A0B0B930D1")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class MgUtilClass : IMgUtil, MgUtil {
        /// <summary>
        /// The explicit I4 matches the default marshalling for int, so the 32-bit value comes back
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.I4)]
        public virtual extern  int ShowMessageDlg([MarshalAs(UnmanagedType.BStr)] string Caption, [MarshalAs(UnmanagedType.BStr)] string Content, int MsgType);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern  int MergePdfFilesByJson([MarshalAs(UnmanagedType.BStr)] string jsonStr);
        /// <summary>
        /// R4 keeps the result a 32-bit float. Because PtToPix below takes a float but returns an
        /// int, a round trip through PixToPt and then PtToPix cannot keep any fractional part.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.R4)]
        public virtual extern  float PixToPt(int Pix);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern int PtToPix (float Pt);
    }

    /// <summary>
    /// Values run from 0 to 11 in declaration order, so NoneCell is 0, TextCell is 5 and
    /// NumberCell_TimeStyle is 11. Inserting a member anywhere but the end would shift every later
    /// value the component sees.
    /// </summary>
    public enum Mg_CellType
    {
        NoneCell,
        GeneralCell,
        ButtonCell,
        ButtonCell_Check,
        ButtonCell_Radio,
        TextCell,
        NumberCell,
        ComboBoxCell,
        HyperLinkCell,
        BarCodeCell,
        NumberCell_DateStyle,
        NumberCell_TimeStyle,
    }

    /// <summary>
    /// Bit flags where each edge has its own bit, so values combine with |; for example,
    /// Left|Bottom is 0x1|0x8 = 0x9.
    /// </summary>
    public enum Mg_Border
    {
        MgBorder_None = 0,
        MgBorder_Left = 0x1,
        MgBorder_Top = 0x2,
        MgBorder_Right = 0x4,
        MgBorder_Bottom = 0x8,
        MgBorder_Xline = 0x10,
        /// <summary>
        /// Sets all four edge bits: 0x1|0x2|0x4|0x8 = 0xF.
        /// </summary>
        MgBorder_Outer = MgBorder_Left|MgBorder_Top|MgBorder_Right|MgBorder_Bottom,
        /// <summary>
        /// Adds the Xline bit to Outer: 0xF|0x10 = 0x1F.
        /// </summary>
        MgBorder_All = MgBorder_Outer|MgBorder_Xline
    }

    public enum Mg_BorderStyle
    {
        /// <summary>
        /// Default is 0 and None is 1, so a zero-initialised value means Default rather than None.
        /// Numbering continues in order up to TDouble = 14.
        /// </summary>
        MgBorderS_Default,
        MgBorderS_None,
        MgBorderS_HairLine,
        MgBorderS_Dot,
        MgBorderS_DashDotDot,
        MgBorderS_DashDot,
        MgBorderS_Dash,
        MgBorderS_Continuous,
        MgBorderS_MDashDotDot,
        MgBorderS_MSDashDotDot,
        MgBorderS_MDashDot,
        MgBorderS_MDash,
        MgBorderS_MContinuous,
        MgBorderS_TContinuous,
        MgBorderS_TDouble,
    }

    public enum Mg_ImageLayout
    {
        MgLayout_Normal,
        MgLayout_Stretch,
        /// <summary>
        /// Fixing StretchAndScale at 3 leaves no member with value 2 and makes Tile equal 4.
        /// </summary>
        MgLayout_StretchAndScale = 3,
        MgLayout_Tile
    }

    /// <summary>
    /// Numbered 0 to 9 in order, with IMAGE_None at 9 rather than 0, so a zero-initialised value is
    /// IMAGE_BMP.
    /// </summary>
    public enum Mg_ImageType
    {
        IMAGE_BMP,
        IMAGE_WMF,
        IMAGE_EMF,
        IMAGE_JPEG,
        IMAGE_GIF,
        IMAGE_PNG,
        IMAGE_T2,
        IMAGE_T3,
        IMAGE_T4,
        IMAGE_None
    }

    /// <summary>
    /// These horizontal bits (0x1, 0x2, 0x4, 0x40) don't overlap the vertical bits in Mg_AlignVType
    /// (0x8, 0x10, 0x20, 0x80). One of each can therefore share an int without losing either; for
    /// example, Center|Top is 0x4|0x8 = 0xC.
    /// </summary>
    public enum Mg_AlignHType
    {
        MgAlignH_Default = 0,
        MgAlignH_Left = 0x1,
        MgAlignH_Right = 0x2,
        MgAlignH_Center = 0x4,
        MgAlignH_TextUniform = 0x40
    }

    public enum Mg_AlignVType
    {
        MgAlignV_Default = 0,
        /// <summary>
        /// Numeric order differs from declaration order here: Bottom is 0x10 and Center is 0x20.
        /// </summary>
        MgAlignV_Top = 0x8,
        MgAlignV_Center = 0x20,
        MgAlignV_Bottom = 0x10,
        MgAlignV_TextUniform = 0x80
    }

    public enum Mg_FillType
    {
        Fill_Append_Tail,
        Fill_FitRange
    }

    public enum Mg_MergeMode
    {
        /// <summary>
        /// Numbering starts at 1, so Rows is 2, Cols is 3, and the zero-initialised value matches
        /// no member.
        /// </summary>
        Merge_All = 1,
        Merge_Rows,
        Merge_Cols
    }

    public enum Mg_StringTrim
    {
        Trim_Default = 0,
        Trim_None = 1,
        Trim_MultiLine = 2,
        Trim_Ellipise = 3,
        Trim_With = 4
    }

    public enum Mg_ButtonCellStyle
    {
        Btn_Btn_Half,
	    Btn_Btn_EnableInput,
	    Btn_Btn_NoFocusHide,
	    Btn_Btn_DisableButton,
	    Btn_Radio_HorizDisplay,
	    Btn_Radio_VertDisplay,
    }

    public enum Mg_NumberFormat
    {
        Num_Default,
        Num_Normal,
        Num_Currency,
        Num_Date,
        Num_Time,
        Num_Percent,
        Num_Scientific,
        /// <summary>
        /// Setting Chinese_local to 8 leaves no member with value 7, and English follows as 9.
        /// </summary>
        Num_Chinese_local = 8,
        Num_English
    }

    public enum Mg_DateFormat
    {
        /// <summary>
        /// Runs from 1 up to MY_E2 = 21, so a zero-initialised Mg_DateFormat has no named member.
        /// </summary>
        MgDate_Default = 1,
        MgDate_YMD_L,
        MgDate_YMD_HMS24,
        MgDate_YMD_HM12,
        MgDate_YMD_HM24,
        MgDate_YMD,
        MgDate_DMY,
        MgDate_DMY2,
        MgDate_YMD_Local,
        MgDate_YM_Local,
        MgDate_MD_Local,
        MgDate_YMD_Local2,
        MgDate_YM_Local2,
        MgDate_MD_Local2,
        MgDate_WEEK_L,
        MgDate_WEEK,
        MgDate_DM_E,
        MgDate_DMY_E,
        MgDate_DMY_E2,
        MgDate_MY_E,
        MgDate_MY_E2,
    }

    public enum Mg_TimeFormat
    {
        /// <summary>
        /// Runs from 1 up to LLongHM12 = 10, so the value 0 has no name here either.
        /// </summary>
        MgTime_Default = 1,
        MgTime_HM24,
        MgTime_HM12,
        MgTime_HMS24,
        MgTime_LongHM24,
        MgTime_LongHMS24,
        MgTime_LongHM12,
        MgTime_LongHMS12,
        MgTime_LLongHM24,
        MgTime_LLongHM12
    }

    /// <summary>
    /// Sep_Default is 0 and Sep_None is 1, so a zero-initialised field selects Default, not None.
    /// Mg_NumberCurrency below follows the same pattern.
    /// </summary>
    public enum Mg_NumberSeparator
    {
        Sep_Default,
        Sep_None,
        Sep_Comma,
        Sep_Space
    }

    public enum Mg_NumberCurrency
    {
        Curr_Default,
        Curr_None,
        Curr_RMB_Sym,
        Curr_USD_Sym,
        Curr_EUR_Sym,
        Curr_USD,
        Curr_EUR
    }

    public enum Mg_NegativeFormat
    {
        /// <summary>
        /// Default is 0 here as well, so an unset field gives Neg_Default rather than Neg_Sign at
        /// 1.
        /// </summary>
        Neg_Default,
        Neg_Sign,
        Neg_Parentheses,
        Neg_Reg_Parentheses,
        Neg_RedColor,
        Neg_Sign_RedColor
    }

    /// <summary>
    /// Explicit values 0 to 2, with NONE as the zero value.
    /// </summary>
    public enum Mg_Cursor
    {
        NONE = 0,
        ARROW = 1,
        HAND = 2
    }
}
