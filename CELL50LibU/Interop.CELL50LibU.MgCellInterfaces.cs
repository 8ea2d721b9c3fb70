/*
 * Declares late-bound COM dispatch interfaces that let managed code drive cell, floating-object
 * and print features of an external COM component. The runtime routes every call to
 * IDispatch::Invoke on the underlying COM object, using the member's DispId. Because of this, the
 * GUIDs and DispIds must match what the component publishes, while the method names and their
 * order do not matter. A general cell can be viewed as a button, combo box, hyperlink, number or
 * text cell through its As methods. The button, combo box, hyperlink and number interfaces
 * declared here lead back through AsGeneralCell. Strings cross the boundary as BSTRs and colors as
 * unsigned OLE_COLOR values.
 */
namespace CELL50LibU
{
    using System;

    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    
    
    
    /// <summary>
    /// The interface is IDispatch-only, so no vtable layout is bound. Move (DispId 1) and
    /// MoveToCell (DispId 2) are found purely by those IDs, so reordering the two declarations
    /// changes nothing, but renumbering sends the call to a different member.
    /// </summary>
    [ComImport, Guid("ABACB433-9360-4156-9569-31A64F765024"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMgFloat
    {
        /// <summary>
        /// The int result comes from the component and this declaration gives it to the caller
        /// unchanged, without attaching any meaning to it.
        /// </summary>
        [DispId(01), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int Move(int X, int Y, int Width, int Height);
        [DispId(02), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int MoveToCell(int Row, int Col, int Width, int Height);
    }

    /// <summary>
    /// DispIds here mix hex and decimal forms: 0x12 is 18, 0x1a is 26, 40 is 0x28 and 0x2c is 44.
    /// Convert them before checking against the component's numbering. Two members sharing one
    /// DispId would send both calls to the same member.
    /// </summary>
    [ComImport, Guid("2D9BCFC4-5656-4A86-A026-9508D36D7404"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMgGeneralCell
    {
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int SetBorder(Mg_Border Border, Mg_BorderStyle BorderStyle);
        /// <summary>
        /// The color travels as a uint tagged OLE_COLOR, the same unsigned type GetBorderColor
        /// returns, so a value read there can be passed back here without conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        int SetBorderColor(Mg_Border Border, [ComAliasName("stdole.OLE_COLOR")] uint BorderColor);
        /// <summary>
        /// StartEditing, FinishEditing and CancelEditing are separate dispatch members (18, 19 and
        /// 20). Only the first two report an int result; CancelEditing returns nothing to check.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x12)]
        int StartEditing();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x13)]
        int FinishEditing();
        [DispId(0x14), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CancelEditing();
        [DispId(0x17), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DeleteBorder();
        /// <summary>
        /// DeleteNoteN, GetNoteN and SetNoteN each take their keys as a single BSTR. GetNoteN and
        /// SetNoteN also pass a separate Sep string, which is interpreted on the component side.
        /// </summary>
        [DispId(0x19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DeleteNoteN([MarshalAs(UnmanagedType.BStr)] string Keys);
        [DispId(0x1a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Mg_BorderStyle GetBorder(Mg_Border Border);
        [DispId(0x1b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        uint GetBorderColor(Mg_Border Border);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNoteN([MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string Sep);
        /// <summary>
        /// The value is sent as one BSTR; a null managed string marshals as a null BSTR rather than
        /// an empty one.
        /// </summary>
        [DispId(0x21), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetEditorValue([MarshalAs(UnmanagedType.BStr)] string Value);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x22)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEditorValue();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(40)]
        int SetNoteN([MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string Values, [MarshalAs(UnmanagedType.BStr)] string Sep);
        /// <summary>
        /// Each As method returns the cell through a different COM interface, marshaled as an
        /// interface pointer that the runtime wraps in a runtime callable wrapper of the declared
        /// return type.
        /// </summary>
        [DispId(0x2c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgButtonCell AsButtonCell();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2d)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgComboBoxCell AsComboBoxCell();
        [DispId(0x2f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgHyperLinkCell AsHyperLinkCell();
        [DispId(0x30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgNumberCell AsNumberCell();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x31)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgTextCell AsTextCell();
        /// <summary>
        /// Unlike the int-returning setters here, SetCellStyle returns a BSTR, which is marshaled
        /// back as a managed string.
        /// </summary>
        [DispId(0x34), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SetCellStyle(int StyleId, [MarshalAs(UnmanagedType.BStr)] string StyleVal, [MarshalAs(UnmanagedType.BStr)] string Extra);
    }

    /// <summary>
    /// The mode setters and queries are distinct dispatch members. SetCheckBoxMode is 13,
    /// SetRadioMode 14 and SetButtonMode 0x17 (23); IsRadioMode is 0x13 (19), IsCheckBoxMode 20 and
    /// IsButtonMode 0x16 (22).
    /// </summary>
    [ComImport, Guid("1C6D658D-1B5B-4130-B26A-9754BACE31D4"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMgButtonCell
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
        void SetText([MarshalAs(UnmanagedType.BStr)] string TextVal, [MarshalAs(UnmanagedType.BStr)] string Sep);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(13)]
        void SetCheckBoxMode();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(14)]
        void SetRadioMode();
        [DispId(0x10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgGeneralCell AsGeneralCell();
        /// <summary>
        /// The result comes back from Invoke as a VARIANT boolean, and the marshaler converts it to
        /// a managed bool.
        /// </summary>
        [DispId(0x13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool IsRadioMode();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(20)]
        bool IsCheckBoxMode();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x15)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetText([MarshalAs(UnmanagedType.BStr)] string Sep);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x16)]
        bool IsButtonMode();
        [DispId(0x17), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetButtonMode();
        /// <summary>
        /// SetButtonStyle and GetButtonStyle both pass the Mg_ButtonCellStyle selector as its
        /// underlying integer value. The setter also sends the int Set, and the getter returns an
        /// int for that selector.
        /// </summary>
        [DispId(0x18), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int SetButtonStyle(Mg_ButtonCellStyle ButtonModeStyle, int Set);
        [DispId(0x19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int GetButtonStyle(Mg_ButtonCellStyle ButtonModeStyle);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("2AF06D4D-1347-4561-A6E2-0CC5AE78C926")]
    public interface IMgComboBoxCell
    {
        [DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgGeneralCell AsGeneralCell();
        /// <summary>
        /// SetData sends Keys, Texts and Sep as three BSTRs in one dispatch call (DispId 11) and
        /// returns the component's int result.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int SetData([MarshalAs(UnmanagedType.BStr)] string Keys, [MarshalAs(UnmanagedType.BStr)] string Texts, [MarshalAs(UnmanagedType.BStr)] string Sep);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("828E63B4-EE16-4BD8-98DC-6CFDFE5E8292"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IMgHyperLinkCell
    {
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgGeneralCell AsGeneralCell();
        /// <summary>
        /// The link and tip strings go to the component as two BSTRs in a single call at DispId 6.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int SetLinkInfo([MarshalAs(UnmanagedType.BStr)] string LinkUrl, [MarshalAs(UnmanagedType.BStr)] string Tip);
    }

    /// <summary>
    /// AsGeneralCell at DispId 11 is the only member declared here, so any other work from this
    /// interface starts by switching to the general cell view.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("D00B747D-57BE-48A8-BA60-85426070EDC2")]
    public interface IMgNumberCell
    {
        [DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MgGeneralCell AsGeneralCell();
    }

    /// <summary>
    /// ShowPageSetupDlg (DispId 6) and Option_SetPageToPrint (DispId 0x15, which is 21) each take a
    /// single BSTR and return the component's int result.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("87DDAD5B-743D-4FD5-A454-C56526A8872F")]
    public interface IMgPrint
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
        int ShowPageSetupDlg([MarshalAs(UnmanagedType.BStr)] string DlgMode);
        [DispId(0x15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int Option_SetPageToPrint([MarshalAs(UnmanagedType.BStr)] string PageStr);
    }
}
