/*
 * Declares a COM dispatch interface that managed code uses to drive an external component. Its
 * members work on sheets, cells, ranges, images, files, printing and named values. No member has a
 * managed body: each call is routed by its DispId through IDispatch to the COM object behind the
 * reference. Strings cross as BSTRs, and a few parameters cross as VARIANTs or by reference.
 * Several members return further COM objects typed MgSheet or MgRange, and callers make follow-up
 * calls on those objects. Most members address cells with plain int row, column and sheet values,
 * while the array-style members take several strings plus a separator string.
 */
namespace CELL50LibU
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceType 2 is ComInterfaceType.InterfaceIsIDispatch, so every call binds late by DispId
    /// through IDispatch::Invoke and not through vtable slots. Because of this, the order of
    /// members in this interface does not matter, but each DispId must equal the id the COM server
    /// uses. ComImport with this Guid ties the type to an existing COM definition with that IID, so
    /// the Guid must not change. TypeLibType 0x1000 is TypeLibTypeFlags.FDispatchable.
    /// </summary>
    [TypeLibType((short) 0x1000), Guid("895CA272-F7A0-4729-8E09-5226953DABBB"), InterfaceType((short) 2), ComImport]
    public interface ICellPlus
    {
        /// <summary>
        /// DispId -552 is the standard DISPID_ABOUTBOX. On every member, InternalCall with
        /// MethodCodeType.Runtime means the runtime's COM interop supplies the body. PreserveSig
        /// tells interop not to rewrite the signature around an HRESULT, so each return type stays
        /// exactly as declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-552)]
        void AboutBox();
        /// <summary>
        /// Takes the name as a BSTR and returns an int. That return is the same type as the Index
        /// parameters of GetSheet and GetSheetName.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        int GetSheetIndex([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// The returned object arrives wrapped in a runtime callable wrapper typed MgSheet. The
        /// underlying COM object stays alive until that wrapper is collected or is released with
        /// Marshal.ReleaseComObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        MgSheet GetSheet(int Index);
        /// <summary>
        /// PrintPreview, PrintSheet and ShowPrintDlg share one shape: a single int in and an int
        /// out. They differ only in the DispId they send: 6, 8 and 9.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        int PrintPreview(int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        int PrintSheet(int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        int ShowPrintDlg(int Index);
        /// <summary>
        /// Returns a BSTR converted to a managed string. This is the reverse direction of
        /// GetSheetIndex, which takes a name and returns an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        string GetSheetName(int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        int DSGetNameIndex([In, MarshalAs(UnmanagedType.BStr)] string dsName);
        /// <summary>
        /// DispId 0x1b is 27, so it sits directly before DeleteSheet at 28; the hex and decimal
        /// literals mix freely across this interface. The Mg_ImageType result is converted from its
        /// underlying integer without checking, so a value the enum does not name still arrives as
        /// that number.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1b)]
        Mg_ImageType GetImageType(int Index);
        /// <summary>
        /// Takes a starting sheet and a count as two ints, so one call can cover several sheets.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(28)]
        int DeleteSheet(int SheetIndex, int Count);
        /// <summary>
        /// Mode is sent as a BSTR, and the result comes back as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1f)]
        int ShowPrintPageSetDlg(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string Mode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20)]
        int DeleteImage(int Index);
        /// <summary>
        /// Sheet is the last parameter here, after Row and Col. GetRange, GotoCell, SetCellString,
        /// GetCellString, GetCellDouble and SetCellDouble follow the same order. AreaToLong, by
        /// contrast, puts Sheet before the row and column values.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x21)]
        MgRange GetCell(int Row, int Col, int Sheet);
        /// <summary>
        /// AddImage returns an int. UpdateImage, SaveImageToFile and DeleteImage each take an int
        /// Index, and UpdateImage and SaveImageToFile also take a file path as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x22)]
        int AddImage([In, MarshalAs(UnmanagedType.BStr)] string ImageFile);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x23)]
        int UpdateImage(int Index, [In, MarshalAs(UnmanagedType.BStr)] string ImageFile);
        /// <summary>
        /// Unlike the other image members, this one returns a string rather than an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x24)]
        string SaveImageToFile(int Index, [In, MarshalAs(UnmanagedType.BStr)] string ImageFile);
        /// <summary>
        /// GetRowFitHeight and GetColFitWidth each take one row or column int plus a sheet int, and
        /// return an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x25)]
        int GetRowFitHeight(int Row, int Sheet);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x26)]
        int GetColFitWidth(int Col, int Sheet);
        /// <summary>
        /// Returns a new MgSheet wrapper, whereas DeleteSheet and AddSheetFromFile return only an
        /// int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x27)]
        MgSheet AddSheet(int SheetIndex, [In, MarshalAs(UnmanagedType.BStr)] string SheetName);
        /// <summary>
        /// Takes no arguments and returns nothing, so the call reports no result to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2c)]
        void StartFormatPainter();
        /// <summary>
        /// Has the same parameters as LoadSheetFromFile at DispId 0x37 plus a trailing Count. Both
        /// send FileName and Pwd as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2d)]
        int AddSheetFromFile(int SrcSheetIndex, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Pwd, int FileSheetIndex, int Count);
        /// <summary>
        /// File name and password both cross as BSTRs, and the result is an int. SaveFile at DispId
        /// 0x4e has the same two-string shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2e)]
        int OpenFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Password);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2f)]
        void AddPopMenu(int MenuID, [In, MarshalAs(UnmanagedType.BStr)] string MenuText, int MenuStyle);
        /// <summary>
        /// Takes three BSTRs and returns a string. This is the same three-string-in, string-out
        /// shape as DoCmd at DispId 0x7a.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x30)]
        string SetEventProp([In, MarshalAs(UnmanagedType.BStr)] string EventId, [In, MarshalAs(UnmanagedType.BStr)] string EventVal, [In, MarshalAs(UnmanagedType.BStr)] string EventExtra);
        /// <summary>
        /// Takes two corner coordinates and a sheet as five ints: Row1, Col1, Row2, Col2, then
        /// Sheet.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x31)]
        MgRange GetRange(int Row1, int Col1, int Row2, int Col2, int Sheet);
        /// <summary>
        /// DispId 50 in decimal is 0x32, so it falls between 0x31 and 0x33. Values is declared as a
        /// BSTR rather than an array of doubles, so the numbers cross as text. The caller therefore
        /// formats them into one string, together with the separator given in Sep.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
        int SetCellDoubleArr([In, MarshalAs(UnmanagedType.BStr)] string CellsStr, [In, MarshalAs(UnmanagedType.BStr)] string Values, [In, MarshalAs(UnmanagedType.BStr)] string Sep, int DefaultSheet);
        /// <summary>
        /// Returns one string rather than doubles, so the caller must split it and parse the
        /// numbers itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x33)]
        string GetCellDoubleArr([In, MarshalAs(UnmanagedType.BStr)] string CellsStr, [In, MarshalAs(UnmanagedType.BStr)] string Sep, int DefaultSheet);
        /// <summary>
        /// SaveSheetToFile takes FileName, Pwd, SheetIndex, Count. The file-loading members take a
        /// sheet index first and the file name after it, so the argument order differs between
        /// them.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x34)]
        int SaveSheetToFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Pwd, int SheetIndex, int Count);
        /// <summary>
        /// AddCustomFunction takes a definition string, while DeleteCustomFunction at 0x36 takes
        /// only a function name. Both return an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x35)]
        int AddCustomFunction([In, MarshalAs(UnmanagedType.BStr)] string FuncDef);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x36)]
        int DeleteCustomFunction([In, MarshalAs(UnmanagedType.BStr)] string FunctionName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x37)]
        int LoadSheetFromFile(int SrcSheetIndex, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Pwd, int FileSheetIndex);
        /// <summary>
        /// None of the four custom-function members at DispIds 0x38 to 0x3b takes a function or
        /// call identifier. Each passes only a value, or an int Index for a parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x38)]
        int SetCustomFuncStringResult([In, MarshalAs(UnmanagedType.BStr)] string StrValue);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x39)]
        int SetCustomFuncDoubleResult(double dblVal);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3a)]
        string GetCustomFuncStringPara(int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3b)]
        double GetCustomFuncDoublePara(int Index);
        /// <summary>
        /// DispId 60 in decimal is 0x3c. Takes row, column and sheet ints and returns an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(60)]
        int GotoCell(int Row, int Col, int Sheet);
        /// <summary>
        /// Takes a variable name and a separator, both as BSTRs, and returns an MgRange wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3d)]
        MgRange GetRangeByVar([In, MarshalAs(UnmanagedType.BStr)] string VarName, [In, MarshalAs(UnmanagedType.BStr)] string Sep);
        /// <summary>
        /// Takes nothing and returns nothing, so nothing in the signature ties it to any particular
        /// event.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3e)]
        void SetEventHandled();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x49)]
        void CalculateAll();
        /// <summary>
        /// CalcNumFormulaStr returns a double, and CalcStrFormulaText at 0x4b returns a string for
        /// the same kind of input.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4a)]
        double CalcNumFormulaStr([In, MarshalAs(UnmanagedType.BStr)] string FormulaText);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4b)]
        string CalcStrFormulaText([In, MarshalAs(UnmanagedType.BStr)] string FormulaText);
        /// <summary>
        /// ImportExcelFile and ExportExcelFile each take only a file name. Their export settings go
        /// through separate calls, SetExportExcelProp and GetExportExcelProp at 0x8f and 0x90.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4c)]
        int ImportExcelFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4d)]
        int ExportExcelFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4e)]
        int SaveFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Password);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4f)]
        int DSDefCellSet([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string RangeStr);
        /// <summary>
        /// DispId 80 is 0x50. Over IDispatch, Set crosses as a VARIANT_BOOL, so true arrives as -1
        /// and false as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(80)]
        string SetDocProp(int Prop, bool Set);
        /// <summary>
        /// Returns a bool, not an int like most members. A dispatch call converts the returned
        /// VARIANT_BOOL back to true or false.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x51)]
        bool DSDelete(int dsIndex);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x52)]
        void ReDraw();
        /// <summary>
        /// Add is a bool flag sent alongside the name, and the result is an int. FindColorIndex at
        /// 0x56 has the same shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x53)]
        int FindFontIndex([In, MarshalAs(UnmanagedType.BStr)] string FontName, bool Add);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x54)]
        string GetDialogResult(int attr);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x55)]
        int GetFontNameCount();
        /// <summary>
        /// ComAliasName records that this uint is the stdole OLE_COLOR type. An OLE_COLOR packs red
        /// in the low byte, then green, then blue. For example, red 0x12, green 0x34 and blue 0x56
        /// give 0x00563412.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x56)]
        int FindColorIndex([ComAliasName("stdole.OLE_COLOR")] uint ColorVal, bool Add);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x57)]
        int ShowImageDlg();
        /// <summary>
        /// DispId 90 is 0x5a. Both the property name and the extra argument cross as BSTRs, and the
        /// result comes back as a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(90)]
        string GetPrintProp([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In, MarshalAs(UnmanagedType.BStr)] string Ext);
        /// <summary>
        /// SetColorFormula and GetColorFormula at 0x5c and 0x5d pair up, and so do SetTextFormula
        /// and GetTextFormula at 0x5e and 0x5f. In each pair, the setter takes an int Index and a
        /// formula string, and the getter returns the string for that Index.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5c)]
        int SetColorFormula(int Index, [In, MarshalAs(UnmanagedType.BStr)] string Formula);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5d)]
        string GetColorFormula(int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5e)]
        int SetTextFormula(int Index, [In, MarshalAs(UnmanagedType.BStr)] string Formula);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5f)]
        string GetTextFormula(int Index);
        /// <summary>
        /// Buff crosses as a VARIANT in both directions and is passed by ref. The server can
        /// therefore replace it with a value of any type, and the caller must read Buff after the
        /// call rather than keep its own copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60)]
        int SaveToBuffer([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Buff);
        /// <summary>
        /// Unlike SaveToBuffer, Buff is input only here and still crosses as a VARIANT. Changes the
        /// server makes to it are not copied back.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x61)]
        int ReadFromBuffer([In, MarshalAs(UnmanagedType.Struct)] object Buff);
        /// <summary>
        /// DefCellVal, DefAreaVar, DefDoubleVar and DefStringVal at DispIds 0x62 to 0x65 all return
        /// bool. DefAreaVar takes two corners and a sheet, while DefCellVal takes one cell and a
        /// sheet.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x62)]
        bool DefCellVal([In, MarshalAs(UnmanagedType.BStr)] string Name, int Row, int Col, int Sheet);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x63)]
        bool DefAreaVar([In, MarshalAs(UnmanagedType.BStr)] string Name, int Row1, int Col1, int Row2, int Col2, int Sheet);
        /// <summary>
        /// DispId 100 is 0x64. dVal crosses as a double, not as text, unlike the values in the
        /// array-style setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(100)]
        bool DefDoubleVar([In, MarshalAs(UnmanagedType.BStr)] string Name, double dVal);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65)]
        bool DefStringVal([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string Str);
        /// <summary>
        /// GetVarValue returns a string and GetVarValue_Dbl returns a double; both take an int
        /// VarType and a name. DeleteVar at 0x68, in contrast, takes VarType as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x66)]
        string GetVarValue(int VarType, [In, MarshalAs(UnmanagedType.BStr)] string VarName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x67)]
        double GetVarValue_Dbl(int VarType, [In, MarshalAs(UnmanagedType.BStr)] string VarName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68)]
        int DeleteVar([In, MarshalAs(UnmanagedType.BStr)] string VarType, [In, MarshalAs(UnmanagedType.BStr)] string VarName);
        /// <summary>
        /// Addresses pages with three ints: Sheet, Start and Count. ExportPdfFile2 at 0x9c uses
        /// strings for the sheet range and extra options instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x69)]
        int ExportPdfFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, int Sheet, int Start, int Count);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6a)]
        void SetFilePassword([In, MarshalAs(UnmanagedType.BStr)] string Password);
        /// <summary>
        /// Takes two corners and an int FillType, but no sheet parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6c)]
        int AutoFill(int Row, int Col, int Row2, int Col2, int FillType);
        /// <summary>
        /// DispId 0x71 is 113. Sheet comes before the value, as in SetCellDouble at 0x86 and
        /// SetCellNote at 0x7c.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x71)]
        int SetCellString(int Row, int Col, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string StrValue);
        /// <summary>
        /// SaveToBase64 returns a string and OpenFromBase64 at 0x75 takes one. They are the
        /// string-based counterpart of the VARIANT-based SaveToBuffer and ReadFromBuffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x74)]
        string SaveToBase64();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x75)]
        int OpenFromBase64([In, MarshalAs(UnmanagedType.BStr)] string Str);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x77)]
        int PrintToDC(int Sheet, int DC);
        /// <summary>
        /// All three arguments cross as BSTRs, and any result comes back only as the returned
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7a)]
        string DoCmd([In, MarshalAs(UnmanagedType.BStr)] string Cmd, [In, MarshalAs(UnmanagedType.BStr)] string Work, [In, MarshalAs(UnmanagedType.BStr)] string Extra);
        /// <summary>
        /// Rg is a BSTR range rather than four ints, and DataMode is an int that selects what is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7b)]
        string GetRangeData([In, MarshalAs(UnmanagedType.BStr)] string Rg, int DataMode, [In, MarshalAs(UnmanagedType.BStr)] string ExStyle);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7c)]
        int SetCellNote(int Row, int Col, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string strNote);
        /// <summary>
        /// Getters and setters from 0x7d to 0x80 follow the shape of the double-array pair: a
        /// cell-list string, a separator and a default sheet. The setters also take a Values
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7d)]
        string GetCellStringArr([In, MarshalAs(UnmanagedType.BStr)] string CellsStr, [In, MarshalAs(UnmanagedType.BStr)] string Sep, int DefaultSheet);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7e)]
        int SetCellStringArr([In, MarshalAs(UnmanagedType.BStr)] string CellsStr, [In, MarshalAs(UnmanagedType.BStr)] string Values, [In, MarshalAs(UnmanagedType.BStr)] string Sep, int DefaultSheet);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7f)]
        string GetCellNoteArr([In, MarshalAs(UnmanagedType.BStr)] string CellsStr, [In, MarshalAs(UnmanagedType.BStr)] string Sep, int DefaultSheet);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x80)]
        int SetCellNoteArr([In, MarshalAs(UnmanagedType.BStr)] string CellsStr, [In, MarshalAs(UnmanagedType.BStr)] string Values, [In, MarshalAs(UnmanagedType.BStr)] string Sep, int DefaultSheet);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x81)]
        string GetCellString(int Row, int Col, int Sheet);
        /// <summary>
        /// DispId 130 is 0x82. Returns the note as a string for one cell given by row, column and
        /// sheet.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(130)]
        string GetCellNote(int Row, int Col, int Sheet);
        /// <summary>
        /// SetCommonColor writes a colour index at position Pos, and GetCommonColor reads the int
        /// at that Pos.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x83)]
        int SetCommonColor(int Pos, int corIndex);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x84)]
        int GetCommonColor(int Pos);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x85)]
        double GetCellDouble(int Row, int Col, int Sheet);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x86)]
        int SetCellDouble(int Row, int Col, int Sheet, double dVal);
        /// <summary>
        /// Returns a string. Sheet and VarType are ints, and ExStyle is a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x88)]
        string GetVarNameArr(int Sheet, int VarType, [In, MarshalAs(UnmanagedType.BStr)] string ExStyle);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x89)]
        int ShowCellPropDlg([In, MarshalAs(UnmanagedType.BStr)] string Range, [In, MarshalAs(UnmanagedType.BStr)] string ExStyle);
        /// <summary>
        /// CellType crosses as the enum's underlying integer, and the result comes back as an
        /// MgRange wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x8c)]
        MgRange GetRangeByCellType(Mg_CellType CellType, int Sheet);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x8d)]
        MgRange GetRangeByOther(int Index, [In, MarshalAs(UnmanagedType.BStr)] string Info);
        /// <summary>
        /// Props is an int, while Vals and Sep are BSTRs. The matching getter returns values as one
        /// string built with the same Sep.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x8f)]
        int SetExportExcelProp(int Props, [In, MarshalAs(UnmanagedType.BStr)] string Vals, [In, MarshalAs(UnmanagedType.BStr)] string Sep);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x90)]
        string GetExportExcelProp(int Props, [In, MarshalAs(UnmanagedType.BStr)] string Sep);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x91)]
        int SetExportPdfProp(int Props, [In, MarshalAs(UnmanagedType.BStr)] string Vals, [In, MarshalAs(UnmanagedType.BStr)] string Sep);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x92)]
        string GetExportPdfProp(int Props, [In, MarshalAs(UnmanagedType.BStr)] string Sep);
        /// <summary>
        /// Takes six ints, with RecordSet, KeyCol and Option after the usual row, column and sheet
        /// triple.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x93)]
        int SetDropWndCell(int Row, int Col, int Sheet, int RecordSet, int KeyCol, int Option);
        /// <summary>
        /// IsOpen crosses as a VARIANT_BOOL, and the chosen name comes back as a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x94)]
        string ShowFileDlg(bool IsOpen, [In, MarshalAs(UnmanagedType.BStr)] string DefaultFileExt, [In, MarshalAs(UnmanagedType.BStr)] string InitFileName, [In, MarshalAs(UnmanagedType.BStr)] string ExtFilter);
        /// <summary>
        /// Takes the sheet as a name string placed first, whereas the cell members take an int
        /// sheet placed last.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x95)]
        string CellToString([In, MarshalAs(UnmanagedType.BStr)] string SheetName, int Row, int Col);
        /// <summary>
        /// DispId 150 is 0x96. Returns one int chosen by Index, where AreaToLong at 0x9a returns
        /// all five values at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(150)]
        int AreaToLongByIndex([In, MarshalAs(UnmanagedType.BStr)] string Str, int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x97)]
        int ShowMessageDlg([In, MarshalAs(UnmanagedType.BStr)] string Caption, [In, MarshalAs(UnmanagedType.BStr)] string Content, int MsgType);
        /// <summary>
        /// Takes one string and returns a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x98)]
        string AreaToLongString([In, MarshalAs(UnmanagedType.BStr)] string Str);
        /// <summary>
        /// Takes a sheet name first, then two corners as four ints, and returns a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x99)]
        string AreaToString([In, MarshalAs(UnmanagedType.BStr)] string SheetName, int Row, int Col, int Row2, int Col2);
        /// <summary>
        /// The five ref ints are in-out and cross by reference, so the caller sees whatever the
        /// server writes into them. C# requires each one to be assigned before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x9a)]
        int AreaToLong([In, MarshalAs(UnmanagedType.BStr)] string Str, ref int Sheet, ref int Row1, ref int Col1, ref int Row2, ref int Col2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x9b)]
        int SetPrintRangeOption(int Option, [In, MarshalAs(UnmanagedType.BStr)] string RangeStr);
        /// <summary>
        /// Sheet range and extra options cross as BSTRs rather than the Sheet, Start and Count ints
        /// of ExportPdfFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x9c)]
        int ExportPdfFile2([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string SheetRange, [In, MarshalAs(UnmanagedType.BStr)] string Ext);
        /// <summary>
        /// GetCustomVars, SetCustomVars and DeleteCustomVars at 0x9d to 0x9f all take a Sep string.
        /// This lets many names or values travel in one BSTR per argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x9d)]
        string GetCustomVars([In, MarshalAs(UnmanagedType.BStr)] string NameFilter, [In, MarshalAs(UnmanagedType.BStr)] string VarTypeFilter, int ReturnType, [In, MarshalAs(UnmanagedType.BStr)] string Extra, [In, MarshalAs(UnmanagedType.BStr)] string Sep);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x9e)]
        string SetCustomVars([In, MarshalAs(UnmanagedType.BStr)] string Names, [In, MarshalAs(UnmanagedType.BStr)] string VarTypes, [In, MarshalAs(UnmanagedType.BStr)] string VarValues, [In, MarshalAs(UnmanagedType.BStr)] string Extra, [In, MarshalAs(UnmanagedType.BStr)] string Sep);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x9f)]
        int DeleteCustomVars([In, MarshalAs(UnmanagedType.BStr)] string VarNames, [In, MarshalAs(UnmanagedType.BStr)] string Sep);
        /// <summary>
        /// DispId 160 is 0xa0. A single bool selects the form of the returned name.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(160)]
        string GetFileName(bool bWithPath);
        /// <summary>
        /// All four arguments cross as BSTRs, and the result is a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xa1)]
        string Login([In, MarshalAs(UnmanagedType.BStr)] string UserName, [In, MarshalAs(UnmanagedType.BStr)] string ServerDns, [In, MarshalAs(UnmanagedType.BStr)] string ProductId, [In, MarshalAs(UnmanagedType.BStr)] string Pwd);
        /// <summary>
        /// The range is given as one string rather than as coordinates, and comes back as an
        /// MgRange wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xa2)]
        MgRange GetRangeByStr([In, MarshalAs(UnmanagedType.BStr)] string RgString);
        /// <summary>
        /// DispId 0xa4 is 164. Both flags cross as VARIANT_BOOL values, -1 for true and 0 for
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xa4)]
        int SetKeepEditor(bool ShowEditor, bool SaveData);
    }
}
