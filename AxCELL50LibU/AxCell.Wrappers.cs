using System.Windows.Forms;

namespace AxCELL50LibU {
    public partial class AxCell : AxHost {
        // Wrappers of the _DCell2000 methods the program calls that the other pieces of AxCell do not wrap. Same
        // pattern as there: refuse while ocx is null, then forward the arguments unchanged and return the result.
        public virtual void SetCellDateStyle(int col, int row, int sheet, int para) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCellDateStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellDateStyle(col, row, sheet, para);
        }
        public virtual int GetCellDateStyle(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCellDateStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetCellDateStyle(col, row, sheet));
            return returnValue;
        }
        public virtual void SetCellTextColor(int col, int row, int sheet, int para) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCellTextColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellTextColor(col, row, sheet, para);
        }
        public virtual void SetCellBackColor(int col, int row, int sheet, int para) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCellBackColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellBackColor(col, row, sheet, para);
        }
        public virtual int GetCellBackColor(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCellBackColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetCellBackColor(col, row, sheet));
            return returnValue;
        }
        public virtual void SetCellFont(int col, int row, int sheet, int para) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCellFont", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellFont(col, row, sheet, para);
        }
        public virtual int GetCellFont(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCellFont", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetCellFont(col, row, sheet));
            return returnValue;
        }
        public virtual void SetCellFontStyle(int col, int row, int sheet, int para) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCellFontStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellFontStyle(col, row, sheet, para);
        }
        public virtual int GetCellFontStyle(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCellFontStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetCellFontStyle(col, row, sheet));
            return returnValue;
        }
        public virtual void SetCellFontSize(int col, int row, int sheet, float para) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCellFontSize", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellFontSize(col, row, sheet, para);
        }
        public virtual float GetCellFontSize(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCellFontSize", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Single returnValue = (System.Single)(this.ocx.GetCellFontSize(col, row, sheet));
            return returnValue;
        }
        public virtual void SetCellInput(int col, int row, int sheet, int para) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCellInput", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCellInput(col, row, sheet, para);
        }
        public virtual int GetCellInput(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCellInput", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetCellInput(col, row, sheet));
            return returnValue;
        }
        public virtual int GetRowHeight(int type, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetRowHeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetRowHeight(type, row, sheet));
            return returnValue;
        }
        public virtual int GetColWidth(int type, int col, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetColWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetColWidth(type, col, sheet));
            return returnValue;
        }
        public virtual int GetCurrentCol() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCurrentCol", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetCurrentCol());
            return returnValue;
        }
        public virtual int GetCurrentRow() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCurrentRow", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetCurrentRow());
            return returnValue;
        }
        public virtual void MoveToCell(int col, int row) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("MoveToCell", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MoveToCell(col, row);
        }
        public virtual void SetCurSheet(int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCurSheet", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCurSheet(sheet);
        }
        public virtual int GetCurSheet() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCurSheet", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetCurSheet());
            return returnValue;
        }
        public virtual void CopyRange(int col1, int row1, int col2, int row2) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("CopyRange", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CopyRange(col1, row1, col2, row2);
        }
        public virtual void CutRange(int col1, int row1, int col2, int row2) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("CutRange", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CutRange(col1, row1, col2, row2);
        }
        public virtual void Paste(int col, int row, int type, int samesize, int skipblank) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("Paste", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Paste(col, row, type, samesize, skipblank);
        }
        public virtual void SelectRange(int col1, int row1, int col2, int row2) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SelectRange", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SelectRange(col1, row1, col2, row2);
        }
        public virtual void GetSelectRange(ref int startcol, ref int startrow, ref int endCol, ref int endRow) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetSelectRange", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetSelectRange(ref startcol, ref startrow, ref endCol, ref endRow);
        }
        public virtual void CalculateAll() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("CalculateAll", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CalculateAll();
        }
        public virtual void MergeCells(int col1, int row1, int col2, int row2) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("MergeCells", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MergeCells(col1, row1, col2, row2);
        }
        public virtual void UnmergeCells(int col1, int row1, int col2, int row2) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("UnmergeCells", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.UnmergeCells(col1, row1, col2, row2);
        }
        public virtual int GetMergeRange(int col, int row, ref int startcol, ref int startrow, ref int endCol, ref int endRow) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetMergeRange", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetMergeRange(col, row, ref startcol, ref startrow, ref endCol, ref endRow));
            return returnValue;
        }
        public virtual int ImportExcelFile(string fileName) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ImportExcelFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.ImportExcelFile(fileName));
            return returnValue;
        }
        public virtual int ExportExcelFile(string fileName) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ExportExcelFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.ExportExcelFile(fileName));
            return returnValue;
        }
        public virtual int OpenFile(string fileName, string password) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("OpenFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.OpenFile(fileName, password));
            return returnValue;
        }
        public virtual int SaveFile(string fileName, int closefile) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SaveFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.SaveFile(fileName, closefile));
            return returnValue;
        }
        public virtual void PrintSheet(int withdlg, int valuesheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintSheet", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintSheet(withdlg, valuesheet);
        }
        public virtual void PrintPreview(int pageset, int valuesheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintPreview", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPreview(pageset, valuesheet);
        }
        public virtual void PrintPageSetup() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintPageSetup", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPageSetup();
        }
        public virtual void PrintSetScale(double scale) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintSetScale", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintSetScale(scale);
        }
        public virtual void PrintSetOrient(int orient) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintSetOrient", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintSetOrient(orient);
        }
        public virtual int PrintGetOrient() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintGetOrient", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.PrintGetOrient());
            return returnValue;
        }
        public virtual void SetPrinter(string printername) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetPrinter", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetPrinter(printername);
        }
        public virtual void PrintSetAlign(int horiz, int vert) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintSetAlign", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintSetAlign(horiz, vert);
        }
        public virtual void PrintSetMargin(int top, int left, int bottom, int right) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintSetMargin", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintSetMargin(top, left, bottom, right);
        }
        public virtual void PrintPara(int border, int singlecolor, int extendcell, int printall) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("PrintPara", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPara(border, singlecolor, extendcell, printall);
        }
        public virtual void Undo() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("Undo", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Undo();
        }
        public virtual void Redo() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("Redo", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Redo();
        }
        public virtual void DiscardUndo() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("DiscardUndo", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DiscardUndo();
        }
        public virtual int GetUndoState() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetUndoState", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetUndoState());
            return returnValue;
        }
        public virtual int Login(string userName, string productId, string password) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("Login", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.Login(userName, productId, password));
            return returnValue;
        }
        public virtual void ReDraw() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ReDraw", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ReDraw();
        }
        public virtual System.String GetFontName(int fontindex) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetFontName", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.String returnValue = (System.String)(this.ocx.GetFontName(fontindex));
            return returnValue;
        }
        public virtual int FindFontIndex(string name, int add) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("FindFontIndex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.FindFontIndex(name, add));
            return returnValue;
        }
        public virtual int GetColor(int colorindex) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetColor(colorindex));
            return returnValue;
        }
        public virtual int FindColorIndex(int color, int add) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("FindColorIndex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.FindColorIndex(color, add));
            return returnValue;
        }
        public virtual void SetCheckCell(int col, int row, int sheet, string text, int option) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCheckCell", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCheckCell(col, row, sheet, text, option);
        }
        public virtual void SetNormalCell(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetNormalCell", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetNormalCell(col, row, sheet);
        }
        public virtual int GetCellType(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCellType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetCellType(col, row, sheet));
            return returnValue;
        }
        public virtual void ShowTopLabel(int show, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowTopLabel", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowTopLabel(show, sheet);
        }
        public virtual void ShowSideLabel(int show, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowSideLabel", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowSideLabel(show, sheet);
        }
        public virtual void ShowGridLine(int show, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ShowGridLine", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowGridLine(show, sheet);
        }
        public virtual int GetGridLineState(int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetGridLineState", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetGridLineState(sheet));
            return returnValue;
        }
        public virtual void SetSheetLabel(int sheet, string label) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetSheetLabel", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetSheetLabel(sheet, label);
        }
        public virtual System.String GetSheetLabel(int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetSheetLabel", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.String returnValue = (System.String)(this.ocx.GetSheetLabel(sheet));
            return returnValue;
        }
        public virtual int IsModified() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("IsModified", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.IsModified());
            return returnValue;
        }
        public virtual void DeleteImage(int index) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("DeleteImage", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteImage(index);
        }
        public virtual void SetBackImage(int imageindex, int option, int sheetIndex) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetBackImage", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetBackImage(imageindex, option, sheetIndex);
        }
        public virtual System.String GetFormula(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetFormula", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.String returnValue = (System.String)(this.ocx.GetFormula(col, row, sheet));
            return returnValue;
        }
        public virtual void SetModified(int flag) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetModified", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetModified(flag);
        }
        public virtual int SaveToBuffer(ref object data) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SaveToBuffer", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.SaveToBuffer(ref data));
            return returnValue;
        }
        public virtual int ReadFromBuffer(object data) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ReadFromBuffer", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.ReadFromBuffer(data));
            return returnValue;
        }
        public virtual int GetPrintPara() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetPrintPara", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetPrintPara());
            return returnValue;
        }
        public virtual bool DefineCellVar(string name, int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("DefineCellVar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.DefineCellVar(name, col, row, sheet));
            return returnValue;
        }
        public virtual bool DefineAreaVar(string name, int col1, int row1, int col2, int row2, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("DefineAreaVar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.DefineAreaVar(name, col1, row1, col2, row2, sheet));
            return returnValue;
        }
        public virtual bool DefineStringVar(string name, string @string) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("DefineStringVar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.DefineStringVar(name, @string));
            return returnValue;
        }
        public virtual bool GetCellVar(string name, ref int col, ref int row, ref int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetCellVar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.GetCellVar(name, ref col, ref row, ref sheet));
            return returnValue;
        }
        public virtual bool GetAreaVar(string name, ref int col1, ref int row1, ref int col2, ref int row2, ref int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetAreaVar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.GetAreaVar(name, ref col1, ref row1, ref col2, ref row2, ref sheet));
            return returnValue;
        }
        public virtual bool GetStringVar(string name, ref string @string) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetStringVar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.GetStringVar(name, ref @string));
            return returnValue;
        }
        public virtual void DeleteVar(int index) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("DeleteVar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteVar(index);
        }
        public virtual bool EnumVar(int index, ref string name, ref int type) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("EnumVar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.EnumVar(index, ref name, ref type));
            return returnValue;
        }
        public virtual System.String FindCellVar(int col, int row, int sheet) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("FindCellVar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.String returnValue = (System.String)(this.ocx.FindCellVar(col, row, sheet));
            return returnValue;
        }
        public virtual bool FindAreaVar(int col1, int row1, int col2, int row2, int sheet, ref string name) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("FindAreaVar", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Boolean returnValue = (System.Boolean)(this.ocx.FindAreaVar(col1, row1, col2, row2, sheet, ref name));
            return returnValue;
        }
        public virtual int GetVarCount() {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetVarCount", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetVarCount());
            return returnValue;
        }
        public virtual int GetIndex(string name) {
            if (this.ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetIndex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            System.Int32 returnValue = (System.Int32)(this.ocx.GetIndex(name));
            return returnValue;
        }
        public virtual bool WorkbookReadonly {
            get {
                if (this.ocx == null) {
                    throw new AxHost.InvalidActiveXStateException("WorkbookReadonly", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.WorkbookReadonly;
            }
            set {
                if (this.ocx == null) {
                    throw new AxHost.InvalidActiveXStateException("WorkbookReadonly", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.WorkbookReadonly = value;
            }
        }
        public virtual bool CalcManaually {
            get {
                if (this.ocx == null) {
                    throw new AxHost.InvalidActiveXStateException("CalcManaually", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CalcManaually;
            }
            set {
                if (this.ocx == null) {
                    throw new AxHost.InvalidActiveXStateException("CalcManaually", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CalcManaually = value;
            }
        }
    }
}
