/*
 * Declares a managed view of a COM dispatch interface, so .NET code can drive a native component
 * that works on cells, sheets, printing, charts, rowsets and embedded objects. Every call goes
 * through IDispatch::Invoke using the DispId on the member. Arguments are packed into VARIANTs:
 * int as VT_I4, short as VT_I2, float as VT_R4, double as VT_R8, strings as BSTRs, and ref
 * parameters as by-reference slots the component writes back into. Many members take no sheet,
 * rowset or item handle, so they act on state the component keeps between calls, such as its
 * current sheet, its open rowset or an enumeration position. The order of calls on the managed
 * side therefore decides what those members affect.
 */
namespace CELL50LibU
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ComImport and this Guid, the runtime never supplies an implementation. A COM object
    /// becomes usable through this type only when a cast makes the runtime query it for this IID,
    /// and that cast throws InvalidCastException if the object does not answer.
    /// InterfaceIsIDispatch turns each call into an Invoke keyed by the member's DispId rather than
    /// a vtable slot. Declaration order and C# names therefore do not matter to dispatch, but every
    /// DispId must match the component's own. A failing HRESULT from Invoke surfaces as a
    /// COMException. The TypeLibType flags only describe the interface to type-library tools.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("D6579AC9-F4F9-46D8-BC5F-465E99049169")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DCell2000
    {
        /// <summary>
        /// Counts are read and written per sheet, with the sheet index last, after the value. Every
        /// argument here is a plain int, so swapping the count and the sheet index still compiles
        /// and is sent exactly as written. The compiler cannot catch an argument-order slip
        /// anywhere in this interface where neighbouring parameters share a type.
        /// </summary>
        [DispId(37)]
        void SetCols(int cols, int SheetIndex);
        [DispId(38)]
        int GetCols(int SheetIndex);
        [DispId(39)]
        void SetRows(int rows, int SheetIndex);
        [DispId(40)]
        int GetRows(int SheetIndex);
        [DispId(41)]
        void InsertCol(int startcol, int Count, int SheetIndex);
        [DispId(42)]
        void InsertRow(int startrow, int Count, int SheetIndex);
        [DispId(43)]
        void DeleteCol(int startcol, int Count, int SheetIndex);
        [DispId(44)]
        void DeleteRow(int startrow, int Count, int SheetIndex);
        /// <summary>
        /// Sheet insertion and deletion carry only a start position and a count, with no separate
        /// sheet argument. The first member names its count parameter counts and the second names
        /// it Count, but by position both play the same role.
        /// </summary>
        [DispId(45)]
        void InsertSheet(int Start, int counts);
        [DispId(46)]
        void DeleteSheet(int Start, int Count);
        /// <summary>
        /// Cell members address a cell as Col, Row, Sheet in that order, with the value last. The
        /// managed string is turned into a BSTR for the duration of the call. The component
        /// therefore receives a length-prefixed UTF-16 string, in which embedded null characters
        /// survive.
        /// </summary>
        [DispId(47)]
        void SetCellString(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string StrValue);
        /// <summary>
        /// The double travels as VT_R8, a 64-bit IEEE 754 value, so no precision is lost crossing
        /// the boundary. GetCellDouble returns the same VT_R8 form.
        /// </summary>
        [DispId(48)]
        void SetCellDouble(int Col, int Row, int Sheet, double dblValue);
        /// <summary>
        /// The marshaler converts the returned BSTR into a managed string and then frees the BSTR.
        /// The caller holds only the managed string and has nothing to release.
        /// </summary>
        [DispId(49)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCellString(int Col, int Row, int Sheet);
        [DispId(50)]
        double GetCellDouble(int Col, int Row, int Sheet);
        /// <summary>
        /// The data type comes back as a raw int code. Nothing in this declaration maps it to an
        /// enum, so any comparison needs the code values the component uses.
        /// </summary>
        [DispId(51)]
        int GetCellDataType(int Col, int Row, int Sheet);
        /// <summary>
        /// From here most cell attributes come as a Set/Get pair whose DispIds are one apart. The
        /// setter takes the value as the trailing para argument, and the getter returns the same
        /// type. For example, SetCellAlign is 52 and GetCellAlign is 53. The pattern runs to
        /// GetCellIME at 96, with SetCellNextPos at 94 standing alone.
        /// </summary>
        [DispId(52)]
        void SetCellAlign(int Col, int Row, int Sheet, int para);
        [DispId(53)]
        int GetCellAlign(int Col, int Row, int Sheet);
        [DispId(54)]
        void SetCellTextStyle(int Col, int Row, int Sheet, int para);
        [DispId(55)]
        int GetCellTextStyle(int Col, int Row, int Sheet);
        [DispId(56)]
        void SetCellNumType(int Col, int Row, int Sheet, int para);
        [DispId(57)]
        int GetCellNumType(int Col, int Row, int Sheet);
        [DispId(58)]
        void SetCellDigital(int Col, int Row, int Sheet, int para);
        [DispId(59)]
        int GetCellDigital(int Col, int Row, int Sheet);
        [DispId(60)]
        void SetCellHideZero(int Col, int Row, int Sheet, int para);
        [DispId(61)]
        int GetCellHideZero(int Col, int Row, int Sheet);
        [DispId(62)]
        void SetCellSeparator(int Col, int Row, int Sheet, int para);
        [DispId(63)]
        int GetCellSeparator(int Col, int Row, int Sheet);
        [DispId(64)]
        void SetCellMinus(int Col, int Row, int Sheet, int para);
        [DispId(65)]
        int GetCellMinus(int Col, int Row, int Sheet);
        [DispId(66)]
        void SetCellCurrency(int Col, int Row, int Sheet, int para);
        [DispId(67)]
        int GetCellCurrency(int Col, int Row, int Sheet);
        [DispId(68)]
        void SetCellDateStyle(int Col, int Row, int Sheet, int para);
        [DispId(69)]
        int GetCellDateStyle(int Col, int Row, int Sheet);
        [DispId(70)]
        void SetCellTimeStyle(int Col, int Row, int Sheet, int para);
        [DispId(71)]
        int GetCellTimeStyle(int Col, int Row, int Sheet);
        [DispId(72)]
        void SetCellSpecial(int Col, int Row, int Sheet, int para);
        [DispId(73)]
        int GetCellSpecial(int Col, int Row, int Sheet);
        [DispId(74)]
        void SetCellTextColor(int Col, int Row, int Sheet, int para);
        [DispId(75)]
        int GetCellTextColor(int Col, int Row, int Sheet);
        [DispId(76)]
        void SetCellBackColor(int Col, int Row, int Sheet, int para);
        [DispId(77)]
        int GetCellBackColor(int Col, int Row, int Sheet);
        [DispId(78)]
        void SetCellFont(int Col, int Row, int Sheet, int para);
        [DispId(79)]
        int GetCellFont(int Col, int Row, int Sheet);
        [DispId(80)]
        void SetCellFontStyle(int Col, int Row, int Sheet, int para);
        [DispId(81)]
        int GetCellFontStyle(int Col, int Row, int Sheet);
        /// <summary>
        /// This is the only attribute pair typed float, sent as VT_R4 with about seven significant
        /// decimal digits. C# needs an explicit cast to pass a double. 10.5 survives that narrowing
        /// exactly, whereas 10.3 becomes the nearest float, about 10.3000002, and that value is
        /// what GetCellFontSize hands back.
        /// </summary>
        [DispId(82)]
        void SetCellFontSize(int Col, int Row, int Sheet, float para);
        [DispId(83)]
        float GetCellFontSize(int Col, int Row, int Sheet);
        /// <summary>
        /// Border members take an extra Pos argument between the cell address and the value,
        /// selecting which border is meant. A getter call must pass the same Pos to read back what
        /// the setter stored. The colour variant below uses the same layout.
        /// </summary>
        [DispId(84)]
        void SetCellBorder(int Col, int Row, int Sheet, int Pos, int para);
        [DispId(85)]
        int GetCellBorder(int Col, int Row, int Sheet, int Pos);
        [DispId(86)]
        void SetCellBorderClr(int Col, int Row, int Sheet, int Pos, int para);
        [DispId(87)]
        int GetCellBorderClr(int Col, int Row, int Sheet, int Pos);
        [DispId(88)]
        void SetCellInput(int Col, int Row, int Sheet, int para);
        [DispId(89)]
        int GetCellInput(int Col, int Row, int Sheet);
        [DispId(90)]
        void SetCellValidChars(int Col, int Row, int Sheet, int para);
        [DispId(91)]
        int GetCellValidChars(int Col, int Row, int Sheet);
        [DispId(92)]
        void SetCellCase(int Col, int Row, int Sheet, int para);
        [DispId(93)]
        int GetCellCase(int Col, int Row, int Sheet);
        /// <summary>
        /// The setter sends the target column and row as two values. Its reader, GetCellNextPos at
        /// DispId 0x27a (634), returns them through ref parameters instead. Pairs like this can sit
        /// far apart in the declaration because dispatch goes by DispId, not by position.
        /// </summary>
        [DispId(94)]
        void SetCellNextPos(int Col, int Row, int Sheet, int nextcol, int nextrow);
        [DispId(95)]
        void SetCellIME(int Col, int Row, int Sheet, int para);
        [DispId(96)]
        int GetCellIME(int Col, int Row, int Sheet);
        /// <summary>
        /// Row and column sizing uses its own argument order: a type selector first, then the size,
        /// then the row or column, with the sheet last. GetRowHeight drops only the size, so its
        /// arguments are type, Row, Sheet. SetDefaultRowHeight further down orders them Sheet,
        /// type, Height, so calls cannot be copied between the two without reordering.
        /// </summary>
        [DispId(97)]
        void SetRowHeight(int type, int h, int Row, int Sheet);
        [DispId(98)]
        void SetColWidth(int type, int w, int Col, int Sheet);
        [DispId(99)]
        int GetRowHeight(int type, int Row, int Sheet);
        [DispId(100)]
        int GetColWidth(int type, int Col, int Sheet);
        /// <summary>
        /// The best-fit queries take only a column or row index and no sheet. Which sheet they
        /// measure is decided inside the component, not by the caller.
        /// </summary>
        [DispId(101)]
        int GetColBestWidth(int Col);
        [DispId(102)]
        int GetRowBestHeight(int Row);
        /// <summary>
        /// Scroll position, current cell and current sheet are state held by the component
        /// instance, not per-call arguments. Members without a Sheet argument cannot name a sheet,
        /// so the component's state chooses the sheet they touch. Examples include MoveToCell,
        /// CopyRange, SelectRange, InsertString and the hide and fixed-range setters. SetCurSheet
        /// and GetCurSheet are the members shown that write and read a current sheet.
        /// </summary>
        [DispId(103)]
        int GetLeftCol();
        [DispId(104)]
        int GetTopRow();
        [DispId(105)]
        void SetLeftCol(int Col);
        [DispId(106)]
        void SetTopRow(int Row);
        [DispId(107)]
        int GetCurrentCol();
        [DispId(108)]
        int GetCurrentRow();
        [DispId(109)]
        void MoveToCell(int Col, int Row);
        [DispId(110)]
        void SetCurSheet(int Sheet);
        [DispId(111)]
        int GetCurSheet();
        /// <summary>
        /// Ranges are passed as two corners, Col1/Row1 then Col2/Row2. Paste takes its samesize and
        /// skipblank options as int rather than bool. They travel as VT_I4 and are not limited to
        /// two values on this side.
        /// </summary>
        [DispId(112)]
        void CopyRange(int Col1, int Row1, int Col2, int Row2);
        [DispId(113)]
        void CutRange(int Col1, int Row1, int Col2, int Row2);
        [DispId(114)]
        void Paste(int Col, int Row, int type, int samesize, int skipblank);
        [DispId(115)]
        void SelectRange(int Col1, int Row1, int Col2, int Row2);
        /// <summary>
        /// DispIds switch freely between decimal and hex literals without changing meaning. 0x74 is
        /// 116, directly after SelectRange's 115, and 0x100 further down is 256, directly after
        /// 0xff (255). The four ref ints go out as by-reference VT_I4 slots, and the component
        /// writes the selection corners back into them. C# requires each variable to be assigned
        /// before the call, and whatever it holds is sent in as well.
        /// </summary>
        [DispId(0x74)]
        void GetSelectRange(ref int startcol, ref int startrow, ref int endCol, ref int endRow);
        [DispId(0x75)]
        void ClearSelection();
        /// <summary>
        /// Several yes/no queries return int rather than bool, including IsCellSelected,
        /// IsFormulaCell, IsModified and IsSheetProtect. The raw value reaches the caller
        /// unchanged, with no true/false conversion on the managed side. Members declared bool,
        /// such as IsEOF, have their VARIANT_BOOL converted by the marshaler instead.
        /// </summary>
        [DispId(0x76)]
        int IsCellSelected(int Col, int Row);
        [DispId(0x77)]
        void CalculateAll();
        [DispId(120)]
        void CalculateSheet(int Sheet);
        [DispId(0x79)]
        int IsFormulaCell(int Col, int Row, int Sheet);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x7a)]
        string CalcStrFormula([In, MarshalAs(UnmanagedType.BStr)] string Text, int Col, int Row, int Sheet, ref int type);
        [DispId(0x7b)]
        double CalcNumFormula([In, MarshalAs(UnmanagedType.BStr)] string Text, int Col, int Row, int Sheet, ref int type);
        [DispId(0x7c)]
        void MergeCells(int Col1, int Row1, int Col2, int Row2);
        [DispId(0x7d)]
        void UnmergeCells(int Col1, int Row1, int Col2, int Row2);
        /// <summary>
        /// The int result and the four ref corners come back together. Col and Row are passed by
        /// value and stay as the caller set them. startcol through endRow receive whatever the
        /// component writes into them.
        /// </summary>
        [DispId(0x7e)]
        int GetMergeRange(int Col, int Row, ref int startcol, ref int startrow, ref int endCol, ref int endRow);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x7f)]
        string GetOcxFileName();
        /// <summary>
        /// File import, export, open and save declare an int result rather than void. Anything the
        /// component signals through that value reaches the caller only if the caller reads it,
        /// because the runtime raises COMException only for a failing HRESULT.
        /// </summary>
        [DispId(0x80)]
        int ImportExcelFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(0x81)]
        int ExportExcelFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(130)]
        int OpenFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Password);
        [DispId(0x83)]
        int SaveFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, int closefile);
        [DispId(0x84)]
        void PrintSheet(int withdlg, int valuesheet);
        [DispId(0x85)]
        void PrintPreview(int pageset, int valuesheet);
        [DispId(0x86)]
        void PrintPageSetup();
        [DispId(0x87)]
        int PrintSetPaper(int PaperSize);
        [DispId(0x88)]
        int PrintGetPaper();
        [DispId(0x89)]
        void PrintSetScale(double Scale);
        [DispId(0x8a)]
        double PrintGetScale();
        [DispId(0x8b)]
        void PrintSetOrient(int orient);
        [DispId(140)]
        int PrintGetOrient();
        /// <summary>
        /// Header and footer are each set as three separate strings. PrintGetHeader and
        /// PrintGetFooter each return a single string, so reading back does not yield the three
        /// parts as separate values.
        /// </summary>
        [DispId(0x8d)]
        void PrintSetHead([In, MarshalAs(UnmanagedType.BStr)] string left, [In, MarshalAs(UnmanagedType.BStr)] string mid, [In, MarshalAs(UnmanagedType.BStr)] string right);
        [DispId(0x8e)]
        void PrintSetFoot([In, MarshalAs(UnmanagedType.BStr)] string left, [In, MarshalAs(UnmanagedType.BStr)] string mid, [In, MarshalAs(UnmanagedType.BStr)] string right);
        [DispId(0x8f)]
        void SetPrinter([In, MarshalAs(UnmanagedType.BStr)] string printername);
        [DispId(0x90)]
        void PrintRange(int Col1, int Row1, int Col2, int Row2);
        [DispId(0x91)]
        void PrintSetAlign(int horiz, int vert);
        [DispId(0x92)]
        void PrintSetHeaderFont(int Font, int Size, int style, int color);
        [DispId(0x93)]
        void PrintSetMargin(int top, int left, int bottom, int right);
        [DispId(0x94)]
        void PrintSetTopTitle(int startrow, int endRow);
        [DispId(0x95)]
        void PrintSetBottomTitle(int startrow, int endRow);
        [DispId(150)]
        void PrintSetLeftTitle(int startcol, int endCol);
        [DispId(0x97)]
        void PrintSetRightTitle(int startcol, int endCol);
        [DispId(0x98)]
        void PrintLabel(int toplabel, int sidelabel);
        [DispId(0x99)]
        void PrintPara(int Border, int singlecolor, int extendcell, int printall);
        [DispId(0x9a)]
        void PrintPageBreak(int breakatstart);
        [DispId(0x9b)]
        void PrintAdjustPageLen(int len);
        [DispId(0x9c)]
        void Undo();
        [DispId(0x9d)]
        void Redo();
        [DispId(0x9e)]
        void DiscardUndo();
        [DispId(0x9f)]
        int GetUndoState();
        [DispId(160)]
        int GetRedoState();
        [DispId(0xa1)]
        void EnableUndo(int EnableUndo);
        [DispId(0xa2)]
        int Login([In, MarshalAs(UnmanagedType.BStr)] string UserName, [In, MarshalAs(UnmanagedType.BStr)] string ProductId, [In, MarshalAs(UnmanagedType.BStr)] string Password);
        [DispId(0xa3)]
        void SetDefaultFont(int Font, int Size);
        [DispId(0xa4)]
        void ReDraw();
        /// <summary>
        /// Fonts are referred to by int index across this interface. SetCellFont and GetCellFont
        /// carry an int, GetFontName turns an index into a name, and FindFontIndex looks a name up.
        /// FindFontIndex's Add argument is an int flag, not a bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0xa5)]
        string GetFontName(int fontindex);
        [DispId(0xa6)]
        int FindFontIndex([In, MarshalAs(UnmanagedType.BStr)] string Name, int Add);
        /// <summary>
        /// Colours appear in two forms in these signatures: some parameters are named rgb and
        /// others colorindex, yet both are int. To the compiler, a palette index and an RGB value
        /// are therefore interchangeable. GetColor and FindColorIndex are the members shown that
        /// convert between the two.
        /// </summary>
        [DispId(0xa7)]
        int GetColor(int colorindex);
        [DispId(0xa8)]
        int FindColorIndex(int color, int Add);
        [DispId(0xa9)]
        void AddPopMenu(int id, [In, MarshalAs(UnmanagedType.BStr)] string Text, int flags);
        /// <summary>
        /// Database access keeps its state inside the component. OpenDatabase and OpenRowset return
        /// ints, but the following calls take no connection or rowset handle. These include
        /// MoveFirst, GetFieldString, SetFieldFloat, AddRecord and Commit. They act on whatever the
        /// instance currently has open, and cannot be pointed at two rowsets at once.
        /// </summary>
        [DispId(170)]
        int OpenDatabase([In, MarshalAs(UnmanagedType.BStr)] string connectstr);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0xab)]
        string GetTables();
        [DispId(0xac)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTableFields([In, MarshalAs(UnmanagedType.BStr)] string tablename);
        [DispId(0xad)]
        int OpenRowset([In, MarshalAs(UnmanagedType.BStr)] string sqlstr, int type, int Option);
        [DispId(0xae)]
        int MoveFirst();
        [DispId(0xaf)]
        int MoveLast();
        /// <summary>
        /// Fields are addressed by an int position. GetFieldCount and GetFieldName further down
        /// relate to the same index. Values are read either as double or as string, and
        /// GetFieldDataType can be consulted to choose between them.
        /// </summary>
        [DispId(0xb0)]
        int GetFieldDataType(int fieldindex);
        [DispId(0xb1)]
        double GetFieldFloat(int fieldindex);
        [DispId(0xb2)][return: MarshalAs(UnmanagedType.BStr)]
        string GetFieldString(int fieldindex);
        [DispId(0xb3)]
        int SetFieldFloat(int fieldindex, double Value);
        [DispId(180)]
        int SetFieldString(int fieldindex, [In, MarshalAs(UnmanagedType.BStr)] string @string);
        [DispId(0xb5)]
        int AddRecord();
        [DispId(0xb6)]
        int DeleteRecord();
        [DispId(0xb7)]
        int Commit();
        [DispId(0xb8)]
        void CloseDatabase();
        [DispId(0xb9)]
        void CloseRowset();
        /// <summary>
        /// TypeLibFunc FHidden only hides the member in type-library browsers. It does not affect
        /// the call, which is still invoked by DispId like any other. The same applies to
        /// ChangeSheetLabelAlias and DeleteSheetLabelAlias below.
        /// </summary>
        [DispId(0xba), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Localize([In, MarshalAs(UnmanagedType.BStr)] string language);
        /// <summary>
        /// Each special cell kind is set by its own member, with a different tail of arguments
        /// after Col, Row, Sheet. List-style kinds take their items as one string. SetNormalCell
        /// takes only the address, and GetCellType reads back an int code.
        /// </summary>
        [DispId(0xbb)]
        void SetButtonCell(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string btntext, int action, [In, MarshalAs(UnmanagedType.BStr)] string strpara, int Option);
        [DispId(0xbc)]
        void SetRadioCell(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string list);
        [DispId(0xbd)]
        void SetDroplistCell(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string list, int Option);
        /// <summary>
        /// This variant takes RecordSet as an int instead of a list string, as does SetDropWndCell.
        /// The rowset is identified by a number, not by an object reference.
        /// </summary>
        [DispId(190)]
        void SetDroplistCell2(int Col, int Row, int Sheet, int RecordSet, int Option);
        [DispId(0xbf)]
        void SetCheckCell(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string Text, int Option);
        /// <summary>
        /// Spin limits and step are doubles. SetSpinCellEx near the end adds a trailing Option int
        /// and otherwise keeps the same order of Min, Max, step.
        /// </summary>
        [DispId(0xc0)]
        void SetSpinCell(int Col, int Row, int Sheet, double Min, double Max, double step);
        [DispId(0xc1)]
        void SetDropWndCell(int Col, int Row, int Sheet, int RecordSet, int KeyCol, int Option);
        [DispId(0xc2)]
        void SetNormalCell(int Col, int Row, int Sheet);
        [DispId(0xc3)]
        int GetCellType(int Col, int Row, int Sheet);
        /// <summary>
        /// After the code type and text, the four trailing ints run top, left, bottom, right. This
        /// is the same order as PrintSetMargin. GetCellRect differs: it returns left, top, right,
        /// bottom.
        /// </summary>
        [DispId(0xc4)]
        void SetBarCodeCell(int Col, int Row, int Sheet, int codetype, [In, MarshalAs(UnmanagedType.BStr)] string codetext, int top, int left, int bottom, int right);
        /// <summary>
        /// Named data sets are defined either from a file and range or from a connection string and
        /// SQL, each returning an int. RSGetSetIndex turns a set name into the index that RSLinkSet
        /// and RSDeleteSet expect. A caller who kept only the name can still reach the set.
        /// </summary>
        [DispId(0xc5)]
        int RSDefCellSet([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string RangeStr);
        [DispId(0xc6)]
        int RSDefDBSet([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string connectstr, [In, MarshalAs(UnmanagedType.BStr)] string sqlstr);
        [DispId(0xc7)]
        void RSDeleteSet(int rssetindex);
        /// <summary>
        /// The link's extent is passed as cols and rows counts rather than end coordinates.
        /// RSDelLink removes a link by cell address alone.
        /// </summary>
        [DispId(200)]
        int RSLinkSet(int Col, int Row, int Sheet, int rssetindex, int linktype, int cols, int rows, int Option);
        [DispId(0xc9)]
        void RSAccess(int Col, int Row, int Sheet, int action);
        [DispId(0xca)]
        int RSGetSetIndex([In, MarshalAs(UnmanagedType.BStr)] string rssetname);
        [DispId(0xcb)]
        void RSDelLink(int Col, int Row, int Sheet);
        [DispId(0xcc)]
        void ChartGuide(int Col1, int Row1, int Col2, int Row2);
        [DispId(0xcd)]
        void SetChartCell(int Col, int Row, int Sheet, int datac1, int datar1, int datac2, int datar2, int axisdatadir);
        [DispId(0xce)]
        void SetChartAxisDir(int Col, int Row, int Sheet, int dir);
        [DispId(0xcf)]
        int GetChartAxisDir(int Col, int Row, int Sheet);
        [DispId(0xd0)]
        void SetChartGeneralData(int Col, int Row, int Sheet, int ChartType, int xAxisAttr, [In, MarshalAs(UnmanagedType.BStr)] string Title, [In, MarshalAs(UnmanagedType.BStr)] string Foot, [In, MarshalAs(UnmanagedType.BStr)] string yAxisTitle);
        [DispId(0xd1)]
        int GetChartDataRange(int Col, int Row, int Sheet, ref int Col1, ref int Row1, ref int Col2, ref int Row2);
        /// <summary>
        /// User-defined function support works through component state. GetFuncStringPara,
        /// GetFuncDoublePara and SetFuncResult take no handle to any particular call. They can only
        /// refer to a call context the component holds when they are invoked. Each getter also
        /// writes a flag into isdefault by reference.
        /// </summary>
        [DispId(0xd2)]
        int DefineFunctions([In, MarshalAs(UnmanagedType.BStr)] string deftext);
        [DispId(0xd3)]
        void SetFuncGuide([In, MarshalAs(UnmanagedType.BStr)] string guidestr, int cursorpos);
        [DispId(0xd4)]
        void SetFuncResult(double floatvalue, [In, MarshalAs(UnmanagedType.BStr)] string StrValue, int type);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0xd5)]
        string GetFuncStringPara(int Index, ref int isdefault);
        [DispId(0xd6)]
        double GetFuncDoublePara(int Index, ref int isdefault);
        /// <summary>
        /// MovePrev and MoveNext return int, while IsEOF and IsBOF return bool converted from
        /// VARIANT_BOOL. A loop can test either, but the int results are not converted and must be
        /// compared as numbers.
        /// </summary>
        [DispId(0xd7)]
        int MovePrev();
        [DispId(0xd8)]
        int MoveNext();
        [DispId(0xd9)]
        int GetFieldCount();
        [DispId(0xda)][return: MarshalAs(UnmanagedType.BStr)]
        string GetFieldName(int fieldindex);
        [DispId(0xdb)]
        bool IsEOF();
        [DispId(220)]
        bool IsBOF();
        [DispId(0xdd)]
        void FindDialog(int withReplaceButton);
        [DispId(0xde)]
        void CloseFindDialog();
        /// <summary>
        /// Images are held in an indexed store. AddImage returns an int index for a file, and
        /// SetCellImage, SetBackImage, DeleteImage, SaveImageFile and UpdateImage all take that
        /// int. GetCellImage later returns imageindex, style, halign and valign through ref
        /// parameters, in the same order this setter takes them.
        /// </summary>
        [DispId(0xdf)]
        void SetCellImage(int Col, int Row, int Sheet, int imageindex, int style, int halign, int valign);
        [DispId(0xe0)]
        int AddImage([In, MarshalAs(UnmanagedType.BStr)] string ImageFile);
        /// <summary>
        /// Hyperlink and note text travel as BSTRs. GetCellHyperLink returns a single string even
        /// though this setter takes three.
        /// </summary>
        [DispId(0xe1)]
        void SetCellHyperLink(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string celltext, [In, MarshalAs(UnmanagedType.BStr)] string url, [In, MarshalAs(UnmanagedType.BStr)] string Tip);
        [DispId(0xe2)]
        void SetCellNote(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string Note);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0xe3)]
        string GetCellNote(int Col, int Row, int Sheet);
        [DispId(0xe4)]
        int GetTotalSheets();
        /// <summary>
        /// Sort members take the direction flag first, then the key column or row, then the range
        /// as start col/row and end col/row. The flag is an int, not a bool.
        /// </summary>
        [DispId(0xe5)]
        void SortCol(int assending, int Col, int startcol, int startrow, int endCol, int endRow);
        [DispId(230)]
        void SortRow(int assending, int Row, int startcol, int startrow, int endCol, int endRow);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0xe7)]
        string GetCellHyperLink(int Col, int Row, int Sheet);
        /// <summary>
        /// Visibility toggles follow one shape. Show* takes the int show value and then the sheet,
        /// and the matching Get*State takes only the sheet and returns an int. Their DispIds are
        /// one apart, for example 0xe8 and 0xe9, which are 232 and 233.
        /// </summary>
        [DispId(0xe8)]
        void ShowSheetLabel(int show, int Sheet);
        [DispId(0xe9)]
        int GetSheetLabelState(int Sheet);
        [DispId(0xea)]
        void ShowTopLabel(int show, int Sheet);
        [DispId(0xeb)]
        int GetTopLabelState(int Sheet);
        [DispId(0xec)]
        void ShowSideLabel(int show, int Sheet);
        [DispId(0xed)]
        int GetSideLabelState(int Sheet);
        [DispId(0xee)]
        void ShowVScroll(int show, int Sheet);
        [DispId(0xef)]
        int GetVScrollState(int Sheet);
        [DispId(240)]
        void ShowHScroll(int show, int Sheet);
        [DispId(0xf1)]
        int GetHScrollState(int Sheet);
        [DispId(0xf2)]
        void ShowGridLine(int show, int Sheet);
        [DispId(0xf3)]
        int GetGridLineState(int Sheet);
        /// <summary>
        /// The page-break toggle takes no sheet, unlike the label, scroll and grid-line toggles
        /// around it.
        /// </summary>
        [DispId(0xf4)]
        void ShowPageBreak(int show);
        [DispId(0xf5)]
        int GetPageBreakState();
        /// <summary>
        /// Here the sheet index comes first and the text second. This is the reverse of the Show*
        /// members above, where the value precedes the sheet.
        /// </summary>
        [DispId(0xf6)]
        void SetSheetLabel(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string label);
        [DispId(0xf7)][return: MarshalAs(UnmanagedType.BStr)]
        string GetSheetLabel(int Sheet);
        [DispId(0xf8)]
        int IsModified();
        /// <summary>
        /// Default sizes put Sheet first, then the type selector, then the size. This differs from
        /// SetRowHeight and SetColWidth, which put the sheet last.
        /// </summary>
        [DispId(0xf9)]
        void SetDefaultRowHeight(int Sheet, int type, int Height);
        [DispId(250)]
        void SetDefaultColWidth(int Sheet, int type, int Width);
        [DispId(0xfb)]
        void SetRowPageBreak(int Row, int Set);
        [DispId(0xfc)]
        int IsRowPageBreak(int Row);
        [DispId(0xfd)]
        void SetColPageBreak(int Col, int Set);
        [DispId(0xfe)]
        int IsColPageBreak(int Col);
        /// <summary>
        /// Fixed rows and columns are set as a start/end pair with no sheet. The getters return an
        /// int and write the pair back through ref parameters, which must be assigned variables in
        /// C#.
        /// </summary>
        [DispId(0xff)]
        void SetFixedCol(int startcol, int endCol);
        [DispId(0x100)]
        int GetFixedCol(ref int startcol, ref int endCol);
        [DispId(0x101)]
        void SetFixedRow(int startrow, int endRow);
        [DispId(0x102)]
        int GetFixedRow(ref int startrow, ref int endRow);
        [DispId(0x103)]
        void SetSelectMode(int Sheet, int Mode);
        [DispId(260)]
        int GetSelectMode(int Sheet);
        /// <summary>
        /// Grid-line drawing takes a range, a type, a size and a colour index. ClearGridLine takes
        /// the same range and type but no size or colour.
        /// </summary>
        [DispId(0x105)]
        void DrawGridLine(int startcol, int startrow, int endCol, int endRow, int type, int Size, int colorindex);
        [DispId(0x106)]
        void ClearGridLine(int startcol, int startrow, int endCol, int endRow, int type);
        [DispId(0x107)]
        void D(int Col, int Row, int Sheet, double dblValue);
        [DispId(0x108)]
        void S(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string StrValue);
        [DispId(0x109)]
        void Invalidate();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x10a)]
        string GetFileName();
        [DispId(0x10b)]
        void closefile();
        /// <summary>
        /// File-based sheet transfers come in several shapes. The From members put FileName first,
        /// while the To members put it after Start and Count. In every Ex variant, a Password
        /// string sits directly after FileName.
        /// </summary>
        [DispId(0x10c)]
        int AppendSheetFromFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, int Start, int Count);
        [DispId(0x10d)]
        void CopySheet(int dest, int src);
        [DispId(270)]
        void SetSheetIndex(int oldindex, int newindex);
        [DispId(0x10f)]
        void FormulaWizard(int Col, int Row);
        /// <summary>
        /// Protection takes a sheet index and a password string. UnProtectSheet's result and
        /// IsSheetProtect's state both come back as int, not bool.
        /// </summary>
        [DispId(0x110)]
        void ProtectSheet(int Index, [In, MarshalAs(UnmanagedType.BStr)] string Pwd);
        [DispId(0x111)]
        int UnProtectSheet(int Index, [In, MarshalAs(UnmanagedType.BStr)] string Pwd);
        [DispId(0x112)]
        int IsSheetProtect(int Index);
        /// <summary>
        /// The on-screen scale is a double per sheet. GetScreenScale reads it back with the sheet
        /// index as its only argument.
        /// </summary>
        [DispId(0x113)]
        void SetScreenScale(int SheetIndex, double Scale);
        [DispId(0x114)]
        void ResetContent();
        [DispId(0x115)]
        int ImportTextDlg();
        [DispId(0x116)]
        int ImportTextFile(int type, [In, MarshalAs(UnmanagedType.BStr)] string splitstr, [In, MarshalAs(UnmanagedType.BStr)] string FileName, int maxcols);
        [DispId(0x117)]
        int ImportExcelDlg();
        [DispId(280)]
        int BacthExcelDlg();
        [DispId(0x119)]
        int ExportTextDlg();
        [DispId(0x11a)]
        int ExportHtmlFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(0x11b)]
        int ExportTextFile([In, MarshalAs(UnmanagedType.BStr)] string splitstr, [In, MarshalAs(UnmanagedType.BStr)] string FileName, int valuestyle);
        [DispId(0x11c)]
        int ExportExcelDlg();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x11d)]
        string InsertSpecialCharDlg();
        /// <summary>
        /// InsertString and GoTo return bool converted from VARIANT_BOOL. GoTo takes the cell as
        /// text plus a sheet index, while InsertString takes numeric Col and Row and no sheet.
        /// </summary>
        [DispId(0x11e)]
        bool InsertString(int Col, int Row, [In, MarshalAs(UnmanagedType.BStr)] string Str);
        [DispId(0x11f)]
        bool GoTo([In, MarshalAs(UnmanagedType.BStr)] string Cell, int Sheet);
        [DispId(0x120)]
        void Clear(int Option);
        [DispId(0x121)]
        void Fill(int Option);
        [DispId(290)]
        void CellPropertyDlg();
        [DispId(0x123)]
        int BatchInputFormulaDlg();
        [DispId(0x124)]
        void FormulaFillSerial();
        [DispId(0x125)]
        void SetCellFormulaShowDlg();
        [DispId(0x126)]
        void SetCellFormulaColorDlg();
        [DispId(0x127)]
        void FormulaListDlg();
        [DispId(0x128)]
        int SortStyleSheetDlg();
        [DispId(0x129)]
        int SortValueSheetDlg();
        [DispId(0x12a)]
        int BlanceDlg();
        [DispId(0x12b)]
        int RangeRotateDlg();
        [DispId(300)]
        int RangeSortDlg();
        [DispId(0x12d)]
        int RangeQueryDlg();
        [DispId(0x12e)]
        int RangeClassSumDlg();
        [DispId(0x12f)]
        int Range3DSumDlg();
        [DispId(0x130)]
        int Range3DViewDlg();
        [DispId(0x131)]
        int Range3DEasySumDlg();
        [DispId(0x132)]
        int Range3DQueryDlg();
        [DispId(0x133)]
        void Sheet3DQueryDlg();
        [DispId(0x134)]
        void FillSerialDlg();
        [DispId(0x135)]
        int WzdGetDataFromDBDlg();
        [DispId(310)]
        int WzdBigFontDlg();
        [DispId(0x137)]
        int WzdLabelDlg();
        [DispId(0x138)]
        void WzdBarCodeDlg();
        [DispId(0x139)]
        int WzdChartDlg();
        [DispId(0x13a)]
        void FillBetweenSheet();
        [DispId(0x13b)]
        void DrawLineDlg();
        [DispId(0x13c)]
        int HyperlinkDlg();
        /// <summary>
        /// These members convert between numeric coordinates and text labels. CellToLabel returns a
        /// string, and LabelToCell returns bool and writes Col and Row through ref parameters. The
        /// Ex forms add a sheet in opposite positions: LabelToCellEx returns it through its first
        /// ref parameter, while CellToLabelEx takes it as its first argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x13d)]
        string CellToLabel(int Col, int Row);
        [DispId(0x13e)]
        bool LabelToCell([In, MarshalAs(UnmanagedType.BStr)] string CellLabel, ref int Col, ref int Row);
        [DispId(0x13f)]
        double GetScreenScale(int SheetIndex);
        [DispId(320)]
        void DeleteImage(int Index);
        /// <summary>
        /// Hiding and unhiding take a start/end pair and no sheet. IsRowHidden and IsColHidden
        /// further down take a single index plus a Sheet, so checking a row on another sheet is
        /// expressed differently from changing it.
        /// </summary>
        [DispId(0x141)]
        void SetRowHidden(int startrow, int endRow);
        [DispId(0x142)]
        void SetRowUnhidden(int startrow, int endRow);
        [DispId(0x143)]
        void SetColHidden(int startcol, int endCol);
        [DispId(0x144)]
        void SetColUnhidden(int startcol, int endCol);
        [DispId(0x145)]
        void FormatPainter();
        [DispId(0x146)]
        void SetBackImage(int imageindex, int Option, int SheetIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x147)]
        string GetFormula(int Col, int Row, int Sheet);
        [DispId(0x148)]
        void SetModified(int flag);
        [DispId(0x149)]
        void DelUserFunction([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// These readers take a file name ahead of the usual Col, Row, Sheet. They have the same
        /// return types as GetCellDataType, GetCellDouble and GetCellString.
        /// </summary>
        [DispId(330)]
        int GetCellDataTypeEx([In, MarshalAs(UnmanagedType.BStr)] string FileName, int Col, int Row, int Sheet);
        [DispId(0x14b)]
        double GetCellDoubleEx([In, MarshalAs(UnmanagedType.BStr)] string FileName, int Col, int Row, int Sheet);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x14c)]
        string GetCellStringEx([In, MarshalAs(UnmanagedType.BStr)] string FileName, int Col, int Row, int Sheet);
        [DispId(0x14d)]
        void SetCellImageDlg();
        [DispId(0x14e)]
        void SetGridBackImageDlg();
        /// <summary>
        /// SetFormula takes the text after the cell address and returns an int, while GetFormula
        /// returns the formula text as a string.
        /// </summary>
        [DispId(0x14f)]
        int SetFormula(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string Text);
        [DispId(0x150)]
        int SaveSheet(int SheetIndex, [In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// Colour expressions live in an indexed table. SetColorExpr writes text at an index and
        /// GetColorExpr reads it back. The per-cell members take that int index instead of
        /// expression text, and SetShowExpr and SetCellShowExpr further down use the same
        /// arrangement.
        /// </summary>
        [DispId(0x151)]
        void SetColorExpr(int Index, [In, MarshalAs(UnmanagedType.BStr)] string exprstr);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x152)]
        string GetColorExpr(int Index);
        [DispId(0x153)]
        void SetCellTextColorExpr(int Col, int Row, int Sheet, int colorexprindex);
        [DispId(340)]
        int GetCellTextColorExpr(int Col, int Row, int Sheet);
        [DispId(0x155)]
        void SetCellBackColorExpr(int Col, int Row, int Sheet, int colorexprindex);
        [DispId(0x156)]
        int GetCellBackColorExpr(int Col, int Row, int Sheet);
        [DispId(0x157)]
        void SetMergeRangePrintAttr(int SheetIndex, int repeat);
        [DispId(0x158)]
        int GetMergeRangePrintAttr(int SheetIndex);
        [DispId(0x159)]
        void SetCellActive(int Col, int Row, int Sheet, int active);
        [DispId(0x15a)]
        int GetCellActive(int Col, int Row, int Sheet);
        [DispId(0x15b)]
        void SaveEdit();
        [DispId(0x15c)]
        void SetShowFormula(int bShow);
        [DispId(0x15d)]
        int GetShowFormula();
        /// <summary>
        /// UnmanagedType.Struct marshals the object as a VARIANT, and passing it by ref lets the
        /// component replace it. On return, data holds whatever managed object the runtime builds
        /// from that VARIANT, so the caller must check its runtime type before using it.
        /// ReadFromBuffer takes the same kind of VARIANT in one direction only.
        /// </summary>
        [DispId(350)]
        int SaveToBuffer([MarshalAs(UnmanagedType.Struct)] ref object data);
        [DispId(0x15f)]
        int ReadFromBuffer([In, MarshalAs(UnmanagedType.Struct)] object data);
        /// <summary>
        /// The print-title getters return void and hand back the start/end pair only through ref
        /// parameters. They mirror the PrintSetTopTitle family above.
        /// </summary>
        [DispId(0x160)]
        void PrintGetTopTitle(ref int startrow, ref int endRow);
        [DispId(0x161)]
        void PrintGetBottomTitle(ref int startrow, ref int endRow);
        [DispId(0x162)]
        void PrintGetLeftTitle(ref int startcol, ref int endCol);
        [DispId(0x163)]
        void PrintGetRightTitle(ref int startcol, ref int endCol);
        [DispId(0x164)]
        void SetCellTextOrientation(int Col, int Row, int Sheet, int textdir);
        [DispId(0x165)]
        int GetCellTextOrientation(int Col, int Row, int Sheet);
        /// <summary>
        /// Selected cells are walked with a first/next pair whose Col and Row are ref parameters.
        /// Each call both sends the current values and receives new ones, and the int result is the
        /// only other signal. GetNextSelectedCell takes no selection handle, so the walk is tied to
        /// the instance's own selection.
        /// </summary>
        [DispId(0x166)]
        int GetFirstSelectedCell(ref int Col, ref int Row);
        [DispId(0x167)]
        int GetNextSelectedCell(ref int Col, ref int Row);
        /// <summary>
        /// Find takes the search text and four independent int options and returns an int. The
        /// options are positional, so their order must match the declaration exactly.
        /// </summary>
        [DispId(360)]
        int Find([In, MarshalAs(UnmanagedType.BStr)] string SearchText, int SearchDir, int SearchMode, int SearchRange, int SearchOption);
        [DispId(0x169)]
        int GetPrintPara();
        [DispId(0x16a)]
        int GetPrintLabel();
        [DispId(0x16b)][return: MarshalAs(UnmanagedType.BStr)]
        string GetPrinter();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x16c)]
        string PrintGetHeader();
        [DispId(0x16d)][return: MarshalAs(UnmanagedType.BStr)]
        string PrintGetFooter();
        [DispId(0x16e)]
        void SetCellPrintHide(int Col, int Row, int Sheet, int Option);
        [DispId(0x16f)]
        int GetCellPrintHide(int Col, int Row, int Sheet);
        [DispId(0x170)]
        void AddRowCompages(int Start, int end);
        [DispId(0x171)]
        void DeleteRowCompages(int Start, int end);
        [DispId(370)]
        void AddColCompages(int Start, int end);
        [DispId(0x173)]
        void DeleteColCompages(int Start, int end);
        [DispId(0x174)]
        void RemoveRowCompages();
        [DispId(0x175)]
        void RemoveColCompages();
        [DispId(0x176)]
        void RemoveAllCompages();
        [DispId(0x177)]
        bool LabelToCellEx([In, MarshalAs(UnmanagedType.BStr)] string CellLabel, ref int Sheet, ref int Col, ref int Row);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x178)]
        string CellToLabelEx(int Sheet, int Col, int Row);
        [DispId(0x179)]
        bool LabelToArea([In, MarshalAs(UnmanagedType.BStr)] string AreaLabel, ref int Col1, ref int Row1, ref int Col2, ref int Row2);
        [DispId(0x17a)]
        bool LabelToAreaEx([In, MarshalAs(UnmanagedType.BStr)] string AreaLabel, ref int Sheet, ref int Col1, ref int Row1, ref int Col2, ref int Row2);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x17b)]
        string AreaToLabel(int Col1, int Row1, int Col2, int Row2);
        [DispId(380)][return: MarshalAs(UnmanagedType.BStr)]
        string AreaToLabelEx(int Sheet, int Col1, int Row1, int Col2, int Row2);
        [DispId(0x17d)]
        void DefineVariableDlg();
        /// <summary>
        /// Named variables come in cell, area, double and string kinds, each defined by a
        /// bool-returning member keyed by Name. The Get* counterparts return bool and write the
        /// stored value through ref parameters. GetVarCount, EnumVar, GetIndex and DeleteVar
        /// address variables by position instead.
        /// </summary>
        [DispId(0x17e)]
        bool DefineCellVar([In, MarshalAs(UnmanagedType.BStr)] string Name, int Col, int Row, int Sheet);
        [DispId(0x17f)]
        bool DefineAreaVar([In, MarshalAs(UnmanagedType.BStr)] string Name, int Col1, int Row1, int Col2, int Row2, int Sheet);
        [DispId(0x180)]
        bool DefineDoubleVar([In, MarshalAs(UnmanagedType.BStr)] string Name, double Value);
        [DispId(0x181)]
        bool DefineStringVar([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string @string);
        [DispId(0x182)]
        bool GetCellVar([In, MarshalAs(UnmanagedType.BStr)] string Name, ref int Col, ref int Row, ref int Sheet);
        [DispId(0x183)]
        bool GetAreaVar([In, MarshalAs(UnmanagedType.BStr)] string Name, ref int Col1, ref int Row1, ref int Col2, ref int Row2, ref int Sheet);
        [DispId(0x184)]
        bool GetDoubleVar([In, MarshalAs(UnmanagedType.BStr)] string Name, ref double Value);
        /// <summary>
        /// [In, Out] on a ref BStr string sends the caller's current text in and replaces the
        /// variable with the string the component writes back. Every ref string in this interface
        /// uses this same pattern.
        /// </summary>
        [DispId(0x185)]
        bool GetStringVar([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr), Out] ref string @string);
        [DispId(390)]
        void DeleteVar(int Index);
        /// <summary>
        /// EnumVar reads one entry per call by Index, returns bool, and writes the name and an int
        /// type code. GetVarCount supplies a count to iterate against.
        /// </summary>
        [DispId(0x187)]
        bool EnumVar(int Index, [In, MarshalAs(UnmanagedType.BStr), Out] ref string Name, ref int type);
        [DispId(0x188)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FindCellVar(int Col, int Row, int Sheet);
        [DispId(0x189)]
        bool FindAreaVar(int Col1, int Row1, int Col2, int Row2, int Sheet, [In, MarshalAs(UnmanagedType.BStr), Out] ref string Name);
        [DispId(0x18a)]
        int GetVarCount();
        [DispId(0x18b)]
        int GetIndex([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Index-based chart members address a chart by Index and Sheet, both placed after the
        /// value arguments. CreateChart returns only a bool, not a new index. After creation, an
        /// index has to come from GetChartCount or GetTopChartIndex.
        /// </summary>
        [DispId(0x18c)]
        bool SetChartType(int nType, int Index, int Sheet);
        [DispId(0x18d)]
        int GetChartType(int Index, int Sheet);
        [DispId(0x18e)]
        bool CreateChart(int Col1, int Row1, int Col2, int Row2, int Sheet);
        [DispId(0x18f)]
        bool DeleteChart(int Index, int Sheet);
        [DispId(400)]
        bool ReDrawChart(int Index, int Sheet);
        [DispId(0x191)]
        bool SetChartDataArea(int Col1, int Row1, int Col2, int Row2, int Index, int Sheet);
        [DispId(0x192)]
        bool GetChartDataArea(ref int Col1, ref int Row1, ref int Col2, ref int Row2, int Index, int Sheet);
        [DispId(0x193)]
        int GetChartCount(int Sheet);
        /// <summary>
        /// Series members add a seriesindex before the chart's Index and Sheet. GetSeriesCount
        /// gives how many series one chart has.
        /// </summary>
        [DispId(0x194)]
        bool SetSeriesOri(int nOri, int Index, int Sheet);
        [DispId(0x195)]
        int GetSeriesOri(int Index, int Sheet);
        [DispId(0x196)]
        bool SetSeriesName([In, MarshalAs(UnmanagedType.BStr)] string Name, int seriesindex, int Index, int Sheet);
        [DispId(0x197)]
        bool GetSeriesName([In, MarshalAs(UnmanagedType.BStr), Out] ref string Name, int seriesindex, int Index, int Sheet);
        [DispId(0x198)]
        int GetSeriesCount(int Index, int Sheet);
        [DispId(0x199)]
        bool SetXLabelArea(int Col1, int Row1, int Col2, int Row2, int Index, int Sheet);
        [DispId(410)]
        bool GetXLabelArea(ref int Col1, ref int Row1, ref int Col2, ref int Row2, int Index, int Sheet);
        /// <summary>
        /// The title setters return void, while their getters return bool and write the text
        /// through an [In, Out] ref string. The Show* members that follow take a C# bool, sent as
        /// VARIANT_BOOL.
        /// </summary>
        [DispId(0x19b)]
        void SetChartTittle([In, MarshalAs(UnmanagedType.BStr)] string strTittle, int Index, int Sheet);
        [DispId(0x19c)]
        bool GetChartTittle([In, MarshalAs(UnmanagedType.BStr), Out] ref string strTittle, int Index, int Sheet);
        [DispId(0x19d)]
        void SetXAxisTittle([In, MarshalAs(UnmanagedType.BStr)] string strTittle, int Index, int Sheet);
        [DispId(0x19e)]
        bool GetXAxisTittle([In, MarshalAs(UnmanagedType.BStr), Out] ref string strTittle, int Index, int Sheet);
        [DispId(0x19f)]
        void SetYAxisTittle([In, MarshalAs(UnmanagedType.BStr)] string strTittle, int Index, int Sheet);
        [DispId(0x1a0)]
        bool GetYAxisTittle([In, MarshalAs(UnmanagedType.BStr), Out] ref string strTittle, int Index, int Sheet);
        [DispId(0x1a1)]
        void ShowChartTittle(bool bShow, int Index, int Sheet);
        [DispId(0x1a2)]
        void ShowXAxisTittle(bool bShow, int Index, int Sheet);
        [DispId(0x1a3)]
        void ShowYAxisTittle(bool bShow, int Index, int Sheet);
        [DispId(420)]
        void ShowXAxis(bool bShow, int Index, int Sheet);
        [DispId(0x1a5)]
        void ShowYAxis(bool bShow, int Index, int Sheet);
        [DispId(0x1a6)]
        void ShowChartMainGrid(bool bShow, int Index, int Sheet);
        [DispId(0x1a7)]
        void ShowChartHypGrid(bool bShow, int Index, int Sheet);
        [DispId(0x1a8)]
        void ShowLegend(bool bShow, int Index, int Sheet);
        [DispId(0x1a9)]
        void ShowDataSign(bool bShow, int Index, int Sheet);
        /// <summary>
        /// Chart fonts are set by name and integer size, not through the font index used for cells.
        /// GetChartFont returns bool and writes both values back by reference.
        /// </summary>
        [DispId(0x1aa)]
        void SetChartFont([In, MarshalAs(UnmanagedType.BStr)] string FontName, int fontsize, int Index, int Sheet);
        [DispId(0x1ab)]
        bool GetChartFont([In, MarshalAs(UnmanagedType.BStr), Out] ref string FontName, ref int fontsize, int Index, int Sheet);
        [DispId(0x1ac)]
        void SetChartFontColor(int rgb, int Index, int Sheet);
        [DispId(0x1ad)]
        void GetChartFontColor(ref int rgb, int Index, int Sheet);
        [DispId(430)]
        void MoveChartOnArea(int Col1, int Row1, int Col2, int Row2, int Index, int Sheet);
        [DispId(0x1af)]
        void FillGridWithChart(int Index, int Sheet);
        [DispId(0x1b0)]
        void SetChartElementFont([In, MarshalAs(UnmanagedType.BStr)] string FontName, int fontsize, int elementtype, int Index, int Sheet);
        [DispId(0x1b1)]
        void GetChartElementFont([In, MarshalAs(UnmanagedType.BStr), Out] ref string FontName, ref int fontsize, int elementtype, int Index, int Sheet);
        /// <summary>
        /// The four style flags are read as ref ints in the order Underline, Italic, Bold,
        /// Strikeout. SetChartElementFontStyle takes them by value in the same order. elementtype,
        /// Index and Sheet follow in both.
        /// </summary>
        [DispId(0x1b2)]
        void GetChartElementFontStyle(ref int Underline, ref int Italic, ref int Bold, ref int Strikeout, int elementtype, int Index, int Sheet);
        [DispId(0x1b3)]
        void SetChartElementFontColor(int rgb, int elementtype, int Index, int Sheet);
        [DispId(0x1b4)]
        void GetChartElementFontColor(ref int rgb, int elementtype, int Index, int Sheet);
        [DispId(0x1b5)]
        void SetChartBorderColor(int rgb, int elementtype, int Index, int Sheet);
        [DispId(0x1b6)]
        void GetChartBorderColor(ref int rgb, int elementtype, int Index, int Sheet);
        [DispId(0x1b7)]
        void SetChartBkColor(int rgb, int elementtype, int Index, int Sheet);
        [DispId(440)]
        void GetChartBkColor(ref int rgb, int elementtype, int Index, int Sheet);
        [DispId(0x1b9)]
        int SaveChartAsBitmapFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, int Index, int Sheet);
        [DispId(0x1ba)]
        void SetChartElementFontStyle(int Underline, int Italic, int Bold, int Strikeout, int elementtype, int Index, int Sheet);
        [DispId(0x1bb)]
        int GetTopChartIndex(int Sheet);
        [DispId(0x1bc)]
        void PrintSetSheetOpt(int para);
        [DispId(0x1bd)]
        int PrintGetSheetOpt();
        [DispId(0x1be)]
        void SetDataSign([In, MarshalAs(UnmanagedType.BStr)] string label, int pointIndex, int seriesindex, int chartIndex, int Sheet);
        [DispId(0x1bf)]
        void GetDataSign([In, MarshalAs(UnmanagedType.BStr), Out] ref string label, int pointIndex, int seriesindex, int chartIndex, int Sheet);
        /// <summary>
        /// PDF and CSV export return bool converted from VARIANT_BOOL. ExportPdfByPrinter at the
        /// end returns int, so the two PDF routes report their outcome differently.
        /// </summary>
        [DispId(0x1c0)]
        bool ExportPdfFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, int Sheet, int Start, int Count);
        [DispId(0x1c1)]
        bool ExportCSVFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, int Sheet);
        [DispId(450)]
        bool ImportCSVFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, int Sheet);
        [DispId(0x1c3)]
        void SetUseInDephi(bool bDephi);
        [DispId(0x1c4)]
        bool IsRowHidden(int Row, int Sheet);
        [DispId(0x1c5)]
        bool IsColHidden(int Col, int Sheet);
        [DispId(0x1c6)]
        bool InputFormulaToBar([In, MarshalAs(UnmanagedType.BStr)] string strFormula);
        [DispId(0x1c7)]
        int PrintGetPages(int Sheet);
        [DispId(0x1c8)]
        bool OnIdle();
        [DispId(0x1c9)]
        int PrintGetMargin(int SideFlag);
        [DispId(0x1ca)][return: MarshalAs(UnmanagedType.BStr)]
        string GetDroplistCellItemString(int Col, int Row, int Sheet);
        [DispId(0x1cb)]
        void SetFilePassword([In, MarshalAs(UnmanagedType.BStr)] string strPassword);
        [DispId(460)]
        void PrintSetPaperStartNo(int StartNo);
        /// <summary>
        /// Copies is a short, sent as VT_I2, so only values from -32768 to 32767 fit and an int
        /// argument needs an explicit cast. In an unchecked context, casting 40000 wraps it to
        /// -25536.
        /// </summary>
        [DispId(0x1cd)]
        void PrintSetPrintCopies(short Copies);
        [DispId(0x1ce)]
        int PrintSetPrintRange(int PrintType, [In, MarshalAs(UnmanagedType.BStr)] string PrintRange);
        [DispId(0x1cf)]
        void PrintPreviewEx(int PageSetOption, int valuesheet, bool bEmbed);
        [DispId(0x1d0)]
        void FindDialogEx(int withReplaceButton, [In, MarshalAs(UnmanagedType.BStr)] string strFind);
        [DispId(0x1d1)]
        void ReplaceDialog([In, MarshalAs(UnmanagedType.BStr)] string strFind, [In, MarshalAs(UnmanagedType.BStr)] string strReplace);
        /// <summary>
        /// GetCellRect writes left, top, right, bottom through ref parameters. This differs from
        /// the top-first order of PrintSetMargin and SetBarCodeCell. The two trailing bools are
        /// sent as VARIANT_BOOL.
        /// </summary>
        [DispId(0x1d2)]
        void GetCellRect(int Col, int Row, ref int left, ref int top, ref int right, ref int bottom, bool bWithJoin, bool bIntersect);
        [DispId(0x1d3)]
        void ClearArea(int startcol, int startrow, int endCol, int endRow, int Sheet, int Option);
        [DispId(0x1d4)]
        void PrintRangeEx(int Col1, int Row1, int Col2, int Row2, int Sheet);
        [DispId(0x1d5)]
        void GetPrintRangeEx(int Sheet, ref int Col1, ref int Row1, ref int Col2, ref int Row2);
        [DispId(470)]
        void PrintPageSetupEx(int Sheet, int iSelectPage);
        [DispId(0x1d7)]
        int GetVarType([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(0x1d8)]
        void SetCurSheetEx([In, MarshalAs(UnmanagedType.BStr)] string SheetName);
        [DispId(0x1d9)]
        int GetSheetIndex([In, MarshalAs(UnmanagedType.BStr)] string SheetName);
        [DispId(0x1da)]
        int InsertSheetFromFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, int Start, int Count, int IntStart);
        /// <summary>
        /// InsertSheetFromFile and InsertSheetToFileEx declare IntStart as int, but this member
        /// declares it as short. A caller switching between them has to cast.
        /// </summary>
        [DispId(0x1db)]
        int InsertSheetToFile(int Start, int Count, [In, MarshalAs(UnmanagedType.BStr)] string FileName, short IntStart);
        [DispId(0x1dc)]
        int AppendSheetToFile(int Start, int Count, [In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(0x1dd)]
        bool CopySheetFromFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, int sheetFrom, int sheetTo);
        [DispId(0x1de)]
        void SetGridCursor(int Section, int TypeCursor);
        [DispId(0x1df)][return: MarshalAs(UnmanagedType.BStr)]
        string GetCellTip(int Col, int Row, int Sheet);
        [DispId(0x1e0)]
        void SetCellTip(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string strTip);
        [DispId(0x1e1)]
        void StartEdit(int Col, int Row);
        [DispId(0x1e2)]
        bool CopySheetToFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, int sheetFrom, int sheetTo);
        [DispId(0x1e3)]
        bool SaveImageFile(int imageindex, [In, MarshalAs(UnmanagedType.BStr)] string ImageFile);
        [DispId(0x1e4)]
        void ShowFixedLines(int show, int Sheet);
        [DispId(0x1e5)]
        int GetFixedLinesState(int Sheet);
        [DispId(0x1e6)]
        bool PrintSetDefaultPrinter();
        [DispId(0x1e7)][return: MarshalAs(UnmanagedType.BStr)]
        string GetDefaultFontName();
        [DispId(0x1e8)]
        int GetDefaultFontSize();
        [DispId(0x1e9)]
        int GetCellImageIndex(int Col, int Row, int Sheet);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(490)]
        string SaveToExcelXML();
        [DispId(0x1eb)]
        int PrintGetHAlign(int Sheet);
        [DispId(0x1ec)]
        int PrintGetVAlign(int Sheet);
        [DispId(0x1ed)]
        int PrintGetPaperStartNo(int Sheet);
        [DispId(0x1ee)]
        int PrintGetPageBreak(int Sheet);
        [DispId(0x1ef)]
        int PrintGetPrintArea(int tagSide, int Sheet);
        [DispId(0x1f0)]
        int PrintGetAdjustPageLen(int Sheet);
        [DispId(0x1f1)]
        bool ReadDBFFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(0x1f2)]
        int PrintGetPaperWidth(int Sheet);
        [DispId(0x1f3)]
        int PrintGetPaperHeight(int Sheet);
        [DispId(500)]
        void PrintSetCustomPaper(int Width, int Height, int Sheet);
        [DispId(0x1f5)]
        int AppendSheetFromFileEx([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Password, int Start, int Count);
        [DispId(0x1f6)]
        int AppendSheetToFileEx(int Start, int Count, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Password);
        [DispId(0x1f7)]
        int InsertSheetFromFileEx([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Password, int Start, int Count, int IntStart);
        [DispId(0x1f8)]
        int InsertSheetToFileEx(int Start, int Count, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Password, int IntStart);
        [DispId(0x1f9)]
        bool CopySheetFromFileEx([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Password, int sheetFrom, int sheetTo);
        [DispId(0x1fa)]
        bool CopySheetToFileEx([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string Password, int sheetFrom, int sheetTo);
        [DispId(0x1fb)]
        void SetSpinCellEx(int Col, int Row, int Sheet, double Min, double Max, double step, int Option);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x1fc)]
        string GetCellString2(int Col, int Row, int Sheet);
        [DispId(0x1fd)]
        double GetCellDouble2(int Col, int Row, int Sheet);
        [DispId(510)]
        bool UpdateImage(int imageindex, [In, MarshalAs(UnmanagedType.BStr)] string ImageFile);
        [DispId(0x1ff)][return: MarshalAs(UnmanagedType.BStr)]
        string GetBtnCellString(int Col, int Row, int Sheet);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x200)]
        string GetCheckCellString(int Col, int Row, int Sheet);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x201)]
        string GetRadioCellString(int Col, int Row, int Sheet);
        [DispId(0x202)]
        bool SetCellDateTime(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string DateTime);
        [DispId(0x203)]
        void SetSheetHideZero(int para, int Sheet);
        [DispId(0x204)]
        int GetSheetHideZero(int Sheet);
        [DispId(0x205)]
        bool ReadFromExcelXML([In, MarshalAs(UnmanagedType.BStr)] string ExcelXML);
        [DispId(0x206)]
        void SetSheetGridLineColor(int Sheet, int rgb);
        [DispId(0x207)]
        int GetSheetGridLineColor(int Sheet);
        [DispId(0x208)]
        void PrintPara1(int para, int Sheet);
        [DispId(0x209)]
        void LocalizeControl(int LangID);
        [DispId(0x20a)]
        void SetDroptreeCell(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string xml, int nLeafIamgeIndex, int nBranchImageIndex, int Option);
        [DispId(0x20b)]
        int ExportExcelFileEx([In, MarshalAs(UnmanagedType.BStr)] string FileName, int Sheet);
        [DispId(0x20c)]
        bool GetXLineDisabled(int Col, int Row, int Sheet);
        [DispId(0x20d)]
        void SetXLineDisabled(int Col, int Row, int Sheet, bool bDisable);
        [DispId(0x20e)]
        bool IsFileProtected([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(0x20f)]
        bool GetCellShowHide(int Col, int Row, int Sheet);
        [DispId(0x210)]
        void SetCellShowHide(int Col, int Row, int Sheet, bool bHide);
        [DispId(0x211)]
        void StartFormulaEdit(int Col, int Row);
        [DispId(530)]
        void EndFormulaEdit(int Col, int Row, bool accept);
        /// <summary>
        /// OLE items are created at an X, Y position on a sheet from a CLSID string and a file
        /// path. Every later OLE member refers to the item by the Descriptor string supplied here,
        /// not by the int returned.
        /// </summary>
        [DispId(0x213)]
        int CreateOleItem(int X, int Y, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string clsid, [In, MarshalAs(UnmanagedType.BStr)] string filepath, [In, MarshalAs(UnmanagedType.BStr)] string Descriptor);
        [DispId(0x214)]
        void DeleteOleItem([In, MarshalAs(UnmanagedType.BStr)] string Descriptor);
        /// <summary>
        /// The result is marshaled as IDispatch and arrives as a runtime callable wrapper typed
        /// object. A caller can late-bind through dynamic or cast it to an interface the item
        /// supports. GetRange, GetRange2 and GetSelectRangeObj below return objects the same way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x215)]
        object ActivateOleItem([In, MarshalAs(UnmanagedType.BStr)] string Descriptor, int flag);
        /// <summary>
        /// GetFirstOleItem and GetNextOleItem take no arguments, so the enumeration position lives
        /// inside the component. Two walks over the same instance therefore cannot run side by
        /// side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x216)]
        string GetFirstOleItem();
        [DispId(0x217)][return: MarshalAs(UnmanagedType.BStr)]
        string GetNextOleItem();
        [DispId(0x218)]
        int GetOleItemState([In, MarshalAs(UnmanagedType.BStr)] string Descriptor, int flag);
        [DispId(0x219)]
        bool MoveOleItem([In, MarshalAs(UnmanagedType.BStr)] string Descriptor, int X, int Y, int cx, int cy, int flag);
        [DispId(0x21a)]
        void DeactivateOleItem([In, MarshalAs(UnmanagedType.BStr)] string Descriptor);
        [DispId(0x21b)]
        bool SetOleItemStyle([In, MarshalAs(UnmanagedType.BStr)] string Descriptor, int lAdd, int lRemove);
        /// <summary>
        /// Unlike every other string parameter here, these two are marked LPWStr, a null-terminated
        /// UTF-16 pointer rather than a length-prefixed BSTR. Text after an embedded null character
        /// is not part of the string the component sees.
        /// </summary>
        [DispId(0x21c)]
        bool ChangeOleItemDescriptor([In, MarshalAs(UnmanagedType.LPWStr)] string Descriptor, [In, MarshalAs(UnmanagedType.LPWStr)] string NewDescriptor);
        [DispId(0x21d)]
        int RSDefXmlSet([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string xmlsrc, int flag);
        [DispId(0x21e)]
        void SetWorkbookXLineEnable(bool bEnable);
        [DispId(0x21f)]
        bool IsWorkbookXLineEnable();
        [DispId(0x220)]
        void InsertCleanRow(int startrow, int Count, int SheetIndex);
        [DispId(0x221)]
        void SetCellShowExpr(int Col, int Row, int Sheet, int showexprindex);
        [DispId(0x222)]
        void SetShowExpr(int Index, [In, MarshalAs(UnmanagedType.BStr)] string exprstr);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x223)]
        string GetShowExpr(int Index);
        [DispId(0x224)]
        int GetCellShowExpr(int Col, int Row, int Sheet);
        [DispId(0x225)]
        void SetShowExprEnabled(int Sheet, bool bEnable);
        [DispId(550)]
        bool IsShowExprEnabled(int Sheet);
        [DispId(0x227)]
        int SetCellTextLineSpace(int Col, int Row, int Sheet, double linespace);
        [DispId(0x228)]
        int GetCellTextLineSpace(int Col, int Row, int Sheet);
        [DispId(0x229)]
        int SetCellFontAutoZoom(int Col, int Row, int Sheet, int autozoom);
        [DispId(0x22a)]
        bool IsCellFontAutoZoom(int Col, int Row, int Sheet);
        [DispId(0x22b)]
        int SetCellFloatImage(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string Name, int imageindex);
        [DispId(0x22c)]
        int MoveFloatImage(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string Name, int XPos, int YPos, int Width, int Height);
        [DispId(0x22d)]
        int GetFloatImagePos(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string Name, ref int XPos, ref int YPos, ref int Width, ref int Height);
        [DispId(0x22e)]
        void DeleteFloatImage(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Float images are walked like OLE items, with first/next members whose position is held
        /// in the component. Here both members take the sheet index, and images are otherwise
        /// addressed by their Name string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x22f)]
        string GetFirstFloatImage(int Sheet);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(560)]
        string GetNextFloatImage(int Sheet);
        /// <summary>
        /// These DispIds are out of declaration order: 0x234 and 0x235 (564 and 565) come before
        /// 0x232 and 0x233 (562 and 563). Calls are dispatched by ID, so this order has no effect.
        /// </summary>
        [DispId(0x231)]
        int SetFloatImageOrder(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string srcname, [In, MarshalAs(UnmanagedType.BStr)] string dstname, int flag);
        [DispId(0x234)]
        int ChangeFloatImageName(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string srcname, [In, MarshalAs(UnmanagedType.BStr)] string dstname);
        [DispId(0x235)]
        int MoveFloatImageToCell(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string Name, int Col, int Row, int Width, int Height);
        [DispId(0x232)]
        void SetFloatImageAttribute(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string Name, int attribute, bool bSet);
        [DispId(0x233)]
        int GetFloatImageAttribute(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string Name, int attribute);
        [DispId(0x236)]
        int AutoFill(int Col1, int Row1, int Col2, int Row2, int type);
        [DispId(0x237)]
        void SetWorkbookCalcAsDisplayed(bool bSet);
        [DispId(0x238)]
        bool IsWorkbookCalcAsDisplayed();
        [DispId(0x239)]
        void SetNoteExtended(bool bExtended);
        [DispId(0x23b)]
        void SelectRange2(int Col1, int Row1, int Col2, int Row2);
        /// <summary>
        /// GetRangeData returns the block as a VARIANT through a ref object. SetRangeData takes one
        /// by value with only a start column and row, so the extent written depends on the
        /// VARIANT's contents. An int flag accompanies the data in both members.
        /// </summary>
        [DispId(0x23c)]
        bool GetRangeData(int Sheet, int Col1, int Row1, int Col2, int Row2, [MarshalAs(UnmanagedType.Struct)] ref object data, int flag);
        [DispId(0x23d)]
        void EnableFormulaNearRangeAjust(bool bEnable);
        [DispId(0x23e)]
        bool SetRangeData(int Sheet, int startcol, int startrow, [MarshalAs(UnmanagedType.Struct), In] object data, int flag);
        [DispId(0x23f)]
        void PrintSetPageMode(int Mode);
        [DispId(0x240)]
        bool ExportUcBmpFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, int dpi, int bSingle);
        [DispId(0x241)]
        void ShowCurPageInFormulaBar(bool bShow);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x242)]
        string GetSelectedFloatImage(int Sheet);
        [DispId(0x243)]
        void SetCellEnableEdit(int Col, int Row, int Sheet, int lEdit);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x244)]
        string GetVersionStr();
        [DispId(0x245)]
        void SetSheetVisible(int Sheet, bool bVisible);
        [DispId(0x246)]
        bool IsSheetVisible(int Sheet);
        [DispId(0x247)]
        bool SetSheetLabelAlias(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string alias);
        [DispId(0x248)]
        bool ShowSheetLabelAlias(bool bShow);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x249)]
        bool ChangeSheetLabelAlias(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string alias);
        [DispId(0x24a), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void DeleteSheetLabelAlias(int Sheet);
        [DispId(0x24b)][return: MarshalAs(UnmanagedType.BStr)]
        string GetSheetLabelAlias(int Sheet);
        [DispId(0x24c)]
        void PrintSetMergedCellMode(int lmode);
        [DispId(0x24d)]
        bool IsShowSheetLabelAlias();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x24e)]
        string PrintGetPaperSource();
        [DispId(0x24f)]
        bool PrintSetPaperSource([In, MarshalAs(UnmanagedType.BStr)] string source);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x250)]
        string PrintGetAllPaperSource();
        [DispId(0x251)][return: MarshalAs(UnmanagedType.BStr)]
        string GetAllFormulas();
        [DispId(0x252)][return: MarshalAs(UnmanagedType.BStr)]
        string SetAllFormulas([In, MarshalAs(UnmanagedType.BStr)] string source, bool bfile);
        [DispId(0x253)]
        bool SetChartDataArea2(int Col1, int Row1, int Col2, int Row2, int areasheet, int chartIndex, int chartsheet);
        [DispId(0x254)]
        bool GetChartDataArea2(ref int Col1, ref int Row1, ref int Col2, ref int Row2, ref int areasheet, int chartIndex, int chartsheet);
        [DispId(0x255)]
        void InsertCleanCol(int startcol, int Count, int SheetIndex);
        /// <summary>
        /// The preview scale is a short, while SetScreenScale and PrintSetScale take doubles.
        /// Fractional values cannot be sent through this member, and integers above 32767 do not
        /// fit.
        /// </summary>
        [DispId(0x256)]
        void SetInitPreviewScale(short Scale);
        [DispId(0x257)]
        void AutoLenUseMergedCells(bool bUse);
        [DispId(600)]
        void SetOnlyDateType(bool bOnlyDate);
        [DispId(0x259)]
        void SetCellPasswordChar(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string ch);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x25a)]
        string GetCellPasswordChar(int Col, int Row, int Sheet);
        [DispId(0x25b)]
        void SetChartPrint(int print, int chartIndex, int Sheet);
        [DispId(0x25c)]
        void SetCellEnableSubSup(int Col, int Row, int Sheet, bool bSet);
        /// <summary>
        /// The limit is set as a short, but GetCellLimitText returns an int. The setter accepts at
        /// most 32767, while the getter's type is wider.
        /// </summary>
        [DispId(0x25d)]
        void SetCellLimitText(int Col, int Row, int Sheet, short lmax);
        [DispId(0x25e)]
        int GetCellLimitText(int Col, int Row, int Sheet);
        [DispId(0x25f)]
        void IgnoreImgDimension(int ignore);
        [DispId(0x260)]
        bool PrintGetHeaderFont(ref int Font, ref int Size, ref int style, ref int color);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x261)]
        string SetDroplistCellKey(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string key);
        [DispId(610)][return: MarshalAs(UnmanagedType.BStr)]
        string GetDroplistCellKey(int Col, int Row, int Sheet);
        [DispId(0x263)]
        bool IsCellEditing(int Col, int Row);
        [DispId(0x264)]
        void ClearTrashData();
        [DispId(0x265)]
        int PrintSetBlank(int lheiht);
        [DispId(0x266)][return: MarshalAs(UnmanagedType.BStr)]
        string SetHelpFunsPos([In, MarshalAs(UnmanagedType.BStr)] string PosName);
        [DispId(0x267)]
        int SetCellControl(int lControl);
        [DispId(0x268)][return: MarshalAs(UnmanagedType.BStr)]
        string PrintGetPrintRange(ref int PrintType);
        [DispId(0x269)]
        void SetEventProcessed(bool bProcessed);
        [DispId(0x26a)]
        bool SetCellStyle(int lStyle, bool bSet);
        [DispId(0x26b)]
        bool SetSingleCellStyle(int Col, int Row, int Sheet, int lStyle, bool bSet);
        [DispId(620)]
        int GetCellImage(int Col, int Row, int Sheet, ref int imageindex, ref int style, ref int halign, ref int valign);
        [DispId(0x26d)]
        int ExportSheetToImage(int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(0x26e)]
        int GetBackImage(int Sheet, ref int imageindex, ref int Option);
        [DispId(0x26f)]
        bool SetChartYMinMax(int type, double Min, double Max, int Index, int Sheet);
        [DispId(0x270)]
        bool PrintSetPrintCollate(bool bCollate);
        [DispId(0x271)]
        void SetRadioCell2(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string list, int lStyle);
        [DispId(0x272)]
        void ExpandColCompages(int Sheet, int CompagesRowIndex, int CompagesColIndex, short isExpand);
        [DispId(0x273)]
        void ExpandRowCompages(int Sheet, int CompagesRowIndex, int CompagesColIndex, short isExpand);
        [DispId(0x274)]
        void InsertRow2(int startrow, int Count, int SheetIndex, int type);
        [DispId(0x275)]
        void InsertCol2(int startcol, int Count, int SheetIndex, int type);
        /// <summary>
        /// Sheet is a short here, while the other chart members take int. An int sheet index needs
        /// a cast before the call.
        /// </summary>
        [DispId(0x276)]
        void SetDisplayDataSign(int style, int chartIndex, short Sheet);
        [DispId(0x277)]
        int SetFixedRangeStyle(int lStyle);
        /// <summary>
        /// The whole content can be carried as one string. SaveToBase64Str returns it, and
        /// ReadFromBase64Str takes such a string back with no return value to signal the outcome.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x278)]
        string SaveToBase64Str();
        [DispId(0x279)]
        void ReadFromBase64Str([In, MarshalAs(UnmanagedType.BStr)] string strBase64);
        [DispId(0x27a)]
        void GetCellNextPos(int Col, int Row, int Sheet, ref int nextcol, ref int nextrow);
        [DispId(0x27b)]
        void SetCellBankRoundType(int Col, int Row, int Sheet, int RoundType);
        [DispId(0x27c)]
        int GetCellBankRoundType(int Col, int Row, int Sheet);
        [DispId(0x27d)]
        void SetCellSignDigital(int Col, int Row, int Sheet, int SignDigital);
        [DispId(0x27e)]
        int GetCellSignDigital(int Col, int Row, int Sheet);
        [DispId(0x27f)]
        void SetCellFigureCorrection(int Col, int Row, int Sheet, int type);
        [DispId(640)]
        int GetCellFigureCorrection(int Col, int Row, int Sheet);
        [DispId(0x281)]
        int SetCellNoteN(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string key, int style, [In, MarshalAs(UnmanagedType.BStr)] string NoteValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x282)]
        string GetCellNoteN(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string key, int style);
        [DispId(0x283)]
        bool SetCellBkColorTranspar(int Col, int Row, int Sheet, bool IsTranspar);
        [DispId(0x284)]
        bool GetCellBkColorTranspar(int Col, int Row, int Sheet);
        [DispId(0x285)]
        void SetBarCodeCellHideText(int Col, int Row, int Sheet, bool bHide);
        /// <summary>
        /// The getter takes Sheet as short, while SetBarCodeCellHideText takes an int. A value that
        /// fits the setter may need a narrowing cast here.
        /// </summary>
        [DispId(0x286)]
        bool GetBarCodeCellHideText(int Col, int Row, short Sheet);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x287)]
        string GetCellCustomValidChars(int Col, int Row, int Sheet);
        [DispId(0x288)]
        void SetCellCustomValidChars(int Col, int Row, int Sheet, [In, MarshalAs(UnmanagedType.BStr)] string strValidChars);
        [DispId(0x289)]
        void mfCopyRange(int Col1, int Row1, int Col2, int Row2);
        [DispId(650)]
        void mfPaste(int Col, int Row, int type, int samesize, int skipblank);
        [DispId(0x28b)]
        int PrintToDC(int lDc, int Sheet);
        /// <summary>
        /// -552 is the standard OLE dispatch ID reserved for showing a control's About box, not one
        /// of this interface's own positive IDs.
        /// </summary>
        [DispId(-552)]
        void AboutBox();
        [DispId(0x28c)]
        int GetLastError();
        [DispId(0x28d)]
        bool HasPicture(int lIndex);
        [DispId(0x28e)]
        int GetPictureCount();
        [DispId(0x28f)]
        int PrintGetDuplex();
        [DispId(0x290)][return: MarshalAs(UnmanagedType.BStr)]
        string SaveToXml([In, MarshalAs(UnmanagedType.BStr)] string strCommonXML);
        [DispId(0x291)]
        bool ReadFromXml([In, MarshalAs(UnmanagedType.BStr)] string strXml);
        [DispId(0x292)]
        int SetCellProperty(int Col, int Row, int Sheet, int CellProperty, int Set);
        [DispId(0x293)]
        int GetCellProperty(int Col, int Row, int Sheet, int CellProperty);
        [DispId(0x294)]
        int PrintSetDuplex(int nOri);
        [DispId(0x295)]
        int GetMergeRange2(int Col, int Row, ref int startcol, ref int startrow, ref int endCol, ref int endRow, int page);
        /// <summary>
        /// Range objects are requested by numeric corners plus page, by a text range, or from the
        /// current selection. Each is returned as IDispatch, so it is usable only late-bound unless
        /// cast to a known interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x296)]
        object GetRange(int c1, int r1, int c2, int r2, int page);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x297)]
        object GetRange2([In, MarshalAs(UnmanagedType.BStr)] string RgStr);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x298)]
        object GetSelectRangeObj();
        [DispId(0x299)]
        void SetCellCtrlProp(int lStyle, bool bSet);
        [DispId(0x29a)]
        bool GetCellCtrlProp(int lStyle);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x29b)]
        string DoWork([In, MarshalAs(UnmanagedType.BStr)] string WorkID, [In, MarshalAs(UnmanagedType.BStr)] string WorkName, [In, MarshalAs(UnmanagedType.BStr)] string Extra);
        /// <summary>
        /// AddChart puts Row before Col, the reverse of most members here. It takes its data, X and
        /// Y areas as text rather than numeric corners. The int it returns is separate from the
        /// ChartName that GetChart and DeleteSheetChart take.
        /// </summary>
        [DispId(0x29c)]
        int AddChart([In, MarshalAs(UnmanagedType.BStr)] string ChartName, int SheetIndex, int Row, int Col, int Width, int Height, int ChartType, [In, MarshalAs(UnmanagedType.BStr)] string DataArea, [In, MarshalAs(UnmanagedType.BStr)] string XArea, [In, MarshalAs(UnmanagedType.BStr)] string YArea);
        /// <summary>
        /// The result is marshaled as an interface pointer typed MgFloat. Receiving it makes the
        /// runtime query the returned object for that interface. FloatType is passed through as an
        /// int.
        /// </summary>
        [DispId(0x29d)][return: MarshalAs(UnmanagedType.Interface)]
        MgFloat GetChart(int SheetIndex, [In, MarshalAs(UnmanagedType.BStr)] string ChartName, int FloatType);
        [DispId(0x29e)]
        int DeleteSheetChart(int SheetIndex, [In, MarshalAs(UnmanagedType.BStr)] string ChartName);
        /// <summary>
        /// The result is returned as an interface pointer typed CellPlus, so the same query for
        /// that interface happens on return.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x29f)]
        CellPlus GetCellPlus2();
        /// <summary>
        /// This export takes the same Sheet, Start and Count arguments as ExportPdfFile, adds a
        /// printer name, and returns int rather than bool.
        /// </summary>
        [DispId(0x2a0)]
        int ExportPdfByPrinter([In, MarshalAs(UnmanagedType.BStr)] string filepath, int Sheet, int Start, int Count, [In, MarshalAs(UnmanagedType.BStr)] string Printer);
    }
}
