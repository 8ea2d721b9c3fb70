/*
 * Declares managed bindings for a native spreadsheet COM component, so .NET code can call it
 * without implementing anything itself. The three interfaces are dispatch interfaces: each call
 * goes through IDispatch::Invoke, which picks the native member by its DispId. The three ComImport
 * classes are creatable coclasses, so constructing one with new starts the registered COM object
 * behind it. Object-returning methods such as GetRange, GetFloatImg and AsGeneralCell hand back
 * further COM objects as runtime-callable wrappers. MgFloatClass lists MgFloat among the
 * interfaces it implements, and MgFloat is the type that IMgSheet.GetFloatImg returns.
 */
namespace CELL50LibU
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ComImport with InterfaceIsIDispatch means the CLR only builds a proxy here, and each call is
    /// late-bound through Invoke. The Guid is the interface ID used when the runtime queries the
    /// native object for this interface, so it must match the component's registration.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("2E856EE1-025A-41E6-9FEA-62A852ECCBC0")]
    [ComImport()]
    public interface IMgSheet
    {
        /// <summary>
        /// The DispId, not the method name, chooses the native member that Invoke calls. A method
        /// can be renamed safely, but changing its DispId sends the call to a different member or
        /// to none. The int result is handed back as the component returns it and is not
        /// interpreted here.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        int InsertRows(int Row, int Count);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        int InsertCols(int Col, int Count);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        int DeleteRows(int Row, int Count);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        int DeleteCols(int Col, int Count);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        void SetCurrentCell(int Row, int Col);

        /// <summary>
        /// The returned wrapper holds a COM reference to the native object until the wrapper is
        /// collected or released with Marshal.ReleaseComObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgRange GetMergeCells(int Row, int Col);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        int AddMergeCells(int Row, int Col, int Row2, int Col2);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        int DeleteMergeCells(int Row, int Col);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        int AddSelection(int Row, int Col, int Row2, int Col2);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        int DeleteSelection(int Row, int Col, int Row2, int Col2);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        int ClearSelection();

        /// <summary>
        /// Mode is marshaled as a BSTR, and a null string goes across as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        int ShowPrintPageSetDlg([MarshalAs(UnmanagedType.BStr)] string Mode);

        /// <summary>
        /// Takes two corner coordinates, Row/Col and Row2/Col2, in the same order as AddMergeCells,
        /// AddSelection, CopyRange and Clear.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgRange GetRange(int Row, int Col, int Row2, int Col2);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        void ClearPageBreak();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(52)]
        int SetLeftTop(int Row, int Col);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(54)]
        void CopyRange(int Row, int Col, int Row2, int Col2);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(55)]
        void CutRange(int Row, int Col, int Row2, int Col2);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(56)]
        int PasteRange(int Row, int Col, int type);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(57)]
        int IsCellSelected(int Row, int Col);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(58)]
        void Calculate();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(59)]
        int IsCellHasFormula(int Row, int Col);

        /// <summary>
        /// Over IDispatch the bool argument travels as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61)]
        int SetPageBreaks(int Row, int Col, bool Set);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(62)]
        bool IsPageBreaks(int Row, int Col);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(66)]
        int ResetContent();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(67)]
        int Clear(int Row1, int Col1, int Row2, int Col2, int Option);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(68)]
        int SetRowsHidden(int Row1, int Row2, bool Hidden);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(69)]
        int SetColsHidden(int Col1, int Col2, bool Hidden);

        /// <summary>
        /// The result is typed as MgFloat, which MgFloatClass implements, so a named floating image
        /// found here can be handled through that type.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(72)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgFloat GetFloatImg([MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// Creates or updates the floating image by Name, while GetFloatImg, SetFloatImgPos,
        /// DeleteFloatImg and MoveFloatImgToCell all look it up by the same Name string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(73)]
        int SetFloatImg(int Row, int Col, [MarshalAs(UnmanagedType.BStr)] string Name, int ImgIndex);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(74)]
        int SetFloatImgPos([MarshalAs(UnmanagedType.BStr)] string Name, int XPos, int YPos, int Width, int Height);

        /// <summary>
        /// All four string arguments and the result are BSTRs, and the marshaler converts the
        /// returned BSTR to a .NET string and frees it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(75)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFloatImgProp([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Prop, [MarshalAs(UnmanagedType.BStr)] string Extra, [MarshalAs(UnmanagedType.BStr)] string Sep);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(76)]
        int DeleteFloatImg([MarshalAs(UnmanagedType.BStr)] string Name);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(77)]
        int MoveFloatImgToCell([MarshalAs(UnmanagedType.BStr)] string Name, int Row, int Col, int Width, int Height);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(78)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSelectedFloatImg();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(79)]
        int ExportToImg([MarshalAs(UnmanagedType.BStr)] string FileName);

        /// <summary>
        /// Pairs with GetCellNoteN and DeleteCellNoteN, which address the same cell by Row and Col
        /// and take a Keys string, so the Keys format written here has to match what those calls
        /// are given.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(80)]
        int SetCellNoteN(int Row, int Col, [MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string Values, [MarshalAs(UnmanagedType.BStr)] string ValueSep);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(81)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCellNoteN(int Row, int Col, [MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string ValueSep);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(82)]
        void DeleteCellNoteN(int Row, int Col, [MarshalAs(UnmanagedType.BStr)] string Keys);

        /// <summary>
        /// The Mg_CellType enum goes across as its underlying integer value, so it must match the
        /// numbering the component uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(83)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgRange GetRangeByCellType(Mg_CellType CellType);
    }

    /// <summary>
    /// Another dispatch-only proxy. Its one member, AsGeneralCell, returns the cell as an
    /// MgGeneralCell, just as the button and combo box classes below do through their own
    /// AsGeneralCell.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("6E98A59F-76C4-4421-B33A-21D1ED823C00")]
    [ComImport()]
    public interface IMgTextCell
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgGeneralCell AsGeneralCell();
    }

    /// <summary>
    /// Dispatch interface whose members take only plain values and strings, not sheet coordinates.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    [Guid("C5AFDA6A-5711-4B1B-8E0B-DB20132990E7")]
    public interface IMgUtil
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        int ShowMessageDlg([MarshalAs(UnmanagedType.BStr)] string Caption, [MarshalAs(UnmanagedType.BStr)] string Content, int MsgType);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        int MergePdfFilesByJson([MarshalAs(UnmanagedType.BStr)] string jsonStr);

        /// <summary>
        /// Returns a float while PtToPix returns an int, so a point value's fractional part cannot
        /// come back from PtToPix.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        float PixToPt(int Pix);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        int PtToPix(float Pt);
    }

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, and callers reach the object
    /// only through IMgButtonCell and MgButtonCell. Constructing this class activates the COM class
    /// registered under the Guid, and activation throws a COMException when no such class is
    /// registered.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B1DC0A45-A818-43AB-B1BA-57242FAF05F4")]
    [ComImport()]
    public class MgButtonCellClass : IMgButtonCell, MgButtonCell
    {
        /// <summary>
        /// Each extern virtual method has no managed body. The runtime forwards it to the native
        /// object through the implemented interfaces, so these declarations must stay in step with
        /// IMgButtonCell and MgButtonCell.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void SetText([MarshalAs(UnmanagedType.BStr)] string TextVal, [MarshalAs(UnmanagedType.BStr)] string Sep);

        /// <summary>
        /// SetCheckBoxMode, SetRadioMode and SetButtonMode each have a matching Is...Mode query
        /// that returns a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern void SetCheckBoxMode();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern void SetRadioMode();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgGeneralCell AsGeneralCell();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern bool IsRadioMode();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern bool IsCheckBoxMode();

        /// <summary>
        /// Takes a Sep argument, as SetText does, and passes it across as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetText([MarshalAs(UnmanagedType.BStr)] string Sep);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern bool IsButtonMode();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern void SetButtonMode();

        /// <summary>
        /// Pairs with GetButtonStyle. The Mg_ButtonCellStyle value chooses the style and travels as
        /// its underlying integer, and Set is passed as an int rather than a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern int SetButtonStyle(Mg_ButtonCellStyle ButtonModeStyle, int Set);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern int GetButtonStyle(Mg_ButtonCellStyle ButtonModeStyle);
    }

    /// <summary>
    /// A creatable coclass like MgButtonCellClass, exposing only AsGeneralCell and SetData, both
    /// routed through the listed interfaces.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [Guid("E615D8DB-1B92-43A9-BF56-805060330732")]
    public class MgComboBoxCellClass : IMgComboBoxCell, MgComboBoxCell
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MgGeneralCell AsGeneralCell();

        /// <summary>
        /// Keys, Texts and Sep are three separate BSTR arguments, and the int result is the
        /// component's own return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern int SetData([MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string Texts, [MarshalAs(UnmanagedType.BStr)] string Sep);
    }

    /// <summary>
    /// Creatable coclass for the type returned by IMgSheet.GetFloatImg.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4D0070B5-127E-4A42-B6DB-B472FC18F483")]
    [ComImport()]
    public class MgFloatClass : IMgFloat, MgFloat
    {
        /// <summary>
        /// Move takes X and Y, and MoveToCell takes Row and Col, each with Width and Height. This
        /// mirrors IMgSheet.SetFloatImgPos and IMgSheet.MoveFloatImgToCell, which take the same
        /// argument shapes plus the image Name.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern int Move(int X, int Y, int Width, int Height);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern int MoveToCell(int Row, int Col, int Width, int Height);
    }
}
