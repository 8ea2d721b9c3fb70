/*
 * Static helpers that wrap the AxCell spreadsheet control for the rest of the program. They turn
 * the program's positions, areas, colours, styles, pictures, variables and print settings into the
 * control's integer-based calls, and turn the control's results back into model types. Most
 * methods take the control as their first argument and call it directly on the caller's thread.
 * Creating hidden controls is different: it is marshalled onto the control stored by SetUIControl
 * and feeds a lock-guarded pool. Pictures inserted from files are de-duplicated through a SHA-256
 * map stored as JSON in a document string variable. PDF export goes through a PDF printer driver
 * when one is installed, and through the control's own exporter otherwise.
 */
namespace NortaNia
{
    using AxCELL50LibU;
    using SyroRex;
    using SyroRex.Delegates;
    using SyroRex.Extensions;
    using SyroRex.Utils;
    using SyroRex.WinForm.Dialogs;
    using Model;
    using Models;
    using Properties;

    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    using iTextSharp.text.pdf;
    using iTextSharp.text;
    using Image = System.Drawing.Image;
    using FontStyle = Model.FontStyle;

    /// <summary>
    /// All state here is static: the login fields, the UI control, the control pool, the undo flag
    /// and the blank-document cache. Every caller and every control instance in the process shares
    /// them.
    /// </summary>
    public static class CellUtils
    {
        /// <summary>
        /// _userName, _password and _productId are written only by SetRegisterInfo and read only by
        /// Register. Register logs in only when all three are non-empty.
        /// </summary>
        private static string _userName;

        private static string _password;

        private static string _productId;

        /// <summary>
        /// Control whose thread creates and loads hidden controls. CreateCell and GetCellFromPool
        /// call Invoke on it, so SetUIControl must run before either one. If the field is still
        /// null, those calls throw a NullReferenceException.
        /// </summary>
        private static Control _uiThreadControl;

        /// <summary>
        /// Compared by exact display name with the installed printer names in ExportPdf. When a
        /// printer with this name exists, PDF export goes through ExportPdfPrinter, which also uses
        /// this name as its default printer.
        /// </summary>
        private const string MicrosoftPrinter = "Microsoft Print to PDF";

        #region 非公开成员

        /// <summary>
        /// Calls the action once for every cell of the current selection, column by column and,
        /// within a column, row by row. The sheet is read once before the loop, so every call gets
        /// the same sheet. Merged ranges are not collapsed, so each covered cell is visited on its
        /// own. The selection setters for fonts, alignment, text style, colours and input type all
        /// go through this method.
        /// </summary>
        private static void SelectedCellsDoAction(AxCell cell, XAction<int, int, int> action)
        {
            int startCol = 0;
            int startRow = 0;
            int endCol = 0;
            int endRow = 0;
            cell.GetSelectRange(ref startCol, ref startRow, ref endCol, ref endRow);
            int curSheet = cell.GetCurSheet();
            for (int col = startCol; col <= endCol; col++)
            {
                for (int row = startRow; row <= endRow; row++)
                {
                    action(curSheet, col, row);
                }
            }
        }

        /// <summary>
        /// Unpacks a control colour value that holds red in the lowest byte, green in the next byte
        /// and blue in the third; any higher byte is ignored. For example, 33023 (0x0080FF) gives
        /// red 255, green 128 and blue 0.
        /// </summary>
        public static Color GetColorFromRBG(int rgb)
        {
            int colorR = (rgb & 0xFF);
            int colorG = ((rgb & 0xFF00) >> 8);
            int colorB = ((rgb & 0xFF0000) >> 16);
            return Color.FromArgb(colorR, colorG, colorB);
        }

        /// <summary>
        /// Inverse of GetColorFromRBG: red goes into bits 0-7, green into bits 8-15 and blue into
        /// bits 16-23, and alpha is dropped. Colour (255, 128, 0) becomes 255 + 128 * 256 = 33023.
        /// </summary>
        public static int GetRGBFromColor(Color color)
        {
            byte r = color.R;
            byte g = color.G;
            byte b = color.B;
            int rgb = ((r & 0xFF) | ((g & 0xFF) << 8) | ((b & 0xFF) << 16));

            return rgb;
        }

        /// <summary>
        /// Reads the current sheet, row and column of the control and passes them to the getter in
        /// the order sheet, column, row. The per-cell getters wrapped by the lambdas here take that
        /// same order.
        /// </summary>
        private static T GetCurrentFormat<T>(AxCell cell, XFunc<T, int, int, int> formatGetFunc)
        {
            int sheet = cell.GetCurSheet();
            int row = cell.GetCurrentRow();
            int col = cell.GetCurrentCol();
            return formatGetFunc(sheet, col, row);
        }

        #endregion
        #region 操控Cell本身


        /// <summary>
        /// Only stores the three values. Controls created earlier are not logged in again, and
        /// pooled controls are not registered again on reuse. Call this before any control is
        /// created.
        /// </summary>
        public static void SetRegisterInfo(string username, string password, string productId)
        {
            _userName = username;
            _password = password;
            _productId = productId;
        }



        /// <summary>
        /// Must be a control whose handle already exists on the UI thread, because CreateCell and
        /// GetCellFromPool use its Invoke to build controls there.
        /// </summary>
        public static void SetUIControl(Control control)
        {
            _uiThreadControl = control;
        }

        /// <summary>
        /// 注册控件
        /// </summary>
        /// <param name="cell">操作实例</param>
        public static void Register(AxCell cell)
        {
            // If any of the three values is null or empty, login is skipped without an error and
            // the control stays unregistered.
            if (!string.IsNullOrEmpty(_userName) && !string.IsNullOrEmpty(_productId) && !string.IsNullOrEmpty(_password))
            {
                cell.Login(_userName, _productId, _password);
            }
        }

        #region 绘图

        /// <summary>
        /// 画网格线
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="area">区域</param>
        /// <param name="borderType">边框类型</param>
        /// <param name="lineType">线型</param>
        public static void DrawGridLine(AxCell cell, CellArea area, GridLineBorderType borderType, GridLineType lineType)
        {
            // The current sheet is remembered so drawing can switch to the area's sheet and then
            // switch back. When the area is already on the current sheet, neither switch happens.
            int cursheet = cell.GetCurSheet();
            if (cursheet != area.Sheet)
            {
                cell.SetCurSheet(area.Sheet);
            }
            // The border and line types are passed as their enum numbers.
            cell.DrawGridLine(area.StartCol, area.StartRow, area.EndCol, area.EndRow, Convert.ToInt32(borderType), Convert.ToInt32(lineType), -1);
            if (cursheet != area.Sheet)
            {
                cell.SetCurSheet(cursheet);
            }

        }

        #endregion

        #region 编辑

        #region 复制黏贴

        /// <summary>
        /// 剪切选中的单元格
        /// </summary>
        /// <param name="cell">操作实例</param>
        public static void SelectedCellsCut(AxCell cell)
        {
            int col1 = 0;
            int row1 = 0;
            int col2 = 0;
            int row2 = 0;
            // The whole selected rectangle reported by GetSelectRange is cut, from its first
            // corner to its second.
            cell.GetSelectRange(ref col1, ref row1, ref col2, ref row2);
            cell.CutRange(col1, row1, col2, row2);
        }

        /// <summary>
        /// 复制选中的单元格
        /// </summary>
        /// <param name="cell">操作实例</param>
        public static void SelectedCellsCopy(AxCell cell)
        {
            int col1 = 0;
            int row1 = 0;
            int col2 = 0;
            int row2 = 0;
            // Copies the same rectangle that SelectedCellsCut would cut.
            cell.GetSelectRange(ref col1, ref row1, ref col2, ref row2);
            cell.CopyRange(col1, row1, col2, row2);
        }

        /// <summary>
        /// 在选中的地方粘贴
        /// </summary>
        /// <param name="cell">操作实例</param>
        public static void SelectedCellsPaste(AxCell cell, PasteType type = PasteType.All, bool sameSize = true, bool skipBlank = true)
        {
            int col1 = 0;
            int row1 = 0;
            int col2 = 0;
            int row2 = 0;
            cell.GetSelectRange(ref col1, ref row1, ref col2, ref row2);
            // Only the top-left corner of the selection is used as the paste target, whatever the
            // size of the selection. The paste type is sent as its enum number, and each flag is
            // sent as 1 or 0.
            cell.Paste(col1, row1, Convert.ToInt32(type), sameSize ? 1 : 0, skipBlank ? 1 : 0);
        }
        #endregion

        #region 选择

        public static void SelectAll(AxCell cell)
        {
            // Selects from column 1, row 1 to one below each count, so index 0 and the count
            // itself are outside the range. With 10 columns and 20 rows the selection is (1,1) to
            // (9,19).
            int sheet = cell.GetCurSheet();
            int col2 = cell.GetCols(sheet);
            int row2 = cell.GetRows(sheet);
            cell.SelectRange(1, 1, col2 - 1, row2 - 1);
        }

        #endregion

        #region 变量

        /// <summary>
        /// 定义单元格变量
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="varName">变量名</param>
        /// <param name="position">定义在的单元格位置</param>
        public static void DefineCellVar(AxCell cell, string varName, CellPosition position)
        {
            // The name is bound to one cell. The position is unpacked into the control's order:
            // column, row, sheet.
            cell.DefineCellVar(varName, position.Col, position.Row, position.Sheet);
        }

        /// <summary>
        /// 定义区域变量
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="varName">变量名</param>
        /// <param name="area">定义在的区域</param>
        public static void DefineAreaVar(AxCell cell, string varName, CellArea area)
        {
            // Same as DefineCellVar, but for an area. The corners are passed as start column,
            // start row, end column, end row, followed by the sheet.
            cell.DefineAreaVar(varName, area.StartCol, area.StartRow, area.EndCol, area.EndRow, area.Sheet);
        }

        /// <summary>
        /// 获取单元格的单元格变量名
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <returns>单元格变量名</returns>
        public static string GetCellVarName(AxCell cell, CellPosition position)
        {
            // Returns the name of the cell variable defined at the position. DeleteCellVar treats
            // a null or empty result as meaning no variable is there.
            return cell.FindCellVar(position.Col, position.Row, position.Sheet);
        }

        /// <summary>
        /// 获取字符串变量
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="stringVarName">变量名</param>
        /// <returns>字符串变量名</returns>
        public static string GetStringVarContent(AxCell cell, string stringVarName)
        {
            string value = string.Empty;
            try
            {
                // The value is returned only when GetStringVar reports success. A missing variable
                // and an exception from the control both give null, so callers cannot tell the two
                // apart.
                if (cell.GetStringVar(stringVarName, ref value))
                {
                    return value;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void SetStringVarContent(AxCell cell, string key, string value)
        {
            // Null is stored as an empty string, which Is101 and other IsNullOrEmpty checks treat
            // the same as a missing variable.
            cell.DefineStringVar(key, value ?? string.Empty);
        }

        public static void DeleteVar(AxCell cell, string key)
        {
            // The control deletes by index, so the name is first turned into an index with
            // GetIndex.
            int index = cell.GetIndex(key);
            cell.DeleteVar(index);
        }

        /// <summary>
        /// 按变量编号获取变量信息
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="varIndex">变量index</param>
        /// <returns>变量信息</returns>
        public static VarInfo GetVarInfo(AxCell cell, int varIndex)
        {
            string name = null;
            int type = 0;
            // EnumVar fills in the name and the numeric type at the index. The type is mapped to
            // VarType. A false return gives null, which GetVarInfos filters out.
            if (cell.EnumVar(varIndex, ref name, ref type))
            {
                return new VarInfo { Name = name, Type = EnumUtils.Parse<VarType>(type) };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取所有的变量
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <returns>变量列表</returns>
        public static List<VarInfo> GetAllVars(AxCell cell)
        {
            // Gives the same list as GetVarInfos, but calls EnumVar inline and reuses one name and
            // type pair across iterations. An index for which EnumVar fails is skipped, so the
            // list can be shorter than GetVarCount.
            List<VarInfo> varInfos = new List<VarInfo>();
            string name = null;
            int type = 0;
            int varCount = cell.GetVarCount();
            for (int i = 0; i < varCount; i++)
            {
                if (cell.EnumVar(i, ref name, ref type))
                {
                    varInfos.Add(new VarInfo { Name = name, Type = EnumUtils.Parse<VarType>(type) });
                }
            }
            return varInfos;
        }

        public static int GetSheetCount(AxCell cell)
        {
            return cell.GetTotalSheets();
        }

        /// <summary>
        /// 获取所有变量信息
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <returns>所有变量信息</returns>
        public static List<VarInfo> GetVarInfos(AxCell cell)
        {
            // Walks indexes 0 to count - 1 through GetVarInfo and keeps only the entries that are
            // not null, in index order.
            List<VarInfo> varInfos = new List<VarInfo>();
            int varCount = cell.GetVarCount();
            for (int i = 0; i < varCount; i++)
            {
                VarInfo varInfo = GetVarInfo(cell, i);
                if (varInfo != null)
                {
                    varInfos.Add(varInfo);
                }
            }
            return varInfos;
        }

        /// <summary>
        /// 删除所有的变量
        /// </summary>
        /// <param name="cell">操作实例</param>
        public static void DeleteAllVar(AxCell cell)
        {
            // Deletes from the last index down to 0. If deleting a variable shifts the ones after
            // it down, no index is skipped and no index goes past the current count. With three
            // variables the calls are DeleteVar(2), DeleteVar(1), DeleteVar(0).
            int varCount = cell.GetVarCount();
            if (varCount > 0)
            {
                for (int i = varCount - 1; i >= 0; i--)
                {
                    cell.DeleteVar(i);
                }
            }
        }

        /// <summary>
        /// 删除单元格的变量
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        public static void DeleteCellVar(AxCell cell, CellPosition position)
        {
            // Nothing happens when no cell variable is on the position. Otherwise the variable's
            // name is turned into an index for DeleteVar.
            string varName = cell.FindCellVar(position.Col, position.Row, position.Sheet);
            if (!string.IsNullOrEmpty(varName))
            {
                cell.DeleteVar(cell.GetIndex(varName));
            }
        }

        #endregion

        #region 创建与释放

        /// <summary>
        /// Builds an invisible control inside a Form that is never shown, so the control can be
        /// initialised and used without any visible UI. Both callers run this through Invoke on the
        /// control set by SetUIControl. The control is registered before LocalizeControl, and
        /// optional content is loaded last.
        /// </summary>
        private static AxCell CreateHideCell(byte[] content = null)
        {
            // The Form is the parent that the control needs in order to initialise. It is not
            // shown or disposed here, and no reference to it is kept other than the control's
            // parent link.
            Form form = new Form();
            AxCell cell = new AxCell();
            ((System.ComponentModel.ISupportInitialize)(cell)).BeginInit();
            form.Controls.Add(cell);
            ((System.ComponentModel.ISupportInitialize)(cell)).EndInit();
            Register(cell);
            cell.LocalizeControl(2052);
            cell.Visible = false;
            if (content != null)
            {
                // Content is loaded only after EndInit and registration, so the document is read
                // into a fully initialised control.
                cell.ReadFromBuffer(content);
            }
            return cell;
        }

        public static AxCell CreateCell(byte[] content = null)
        {
            AxCell cell = null;
            // Invoke blocks until the UI thread has run the delegate, so cell is already assigned
            // when the next line returns it. The result is not taken from the pool, and the caller
            // owns it.
            _uiThreadControl.Invoke((XAction)(() =>
            {
                cell = CreateHideCell(content);
            }));
            return cell;
        }

        /// <summary>
        /// Alias kept for existing callers. ExportExcel and MergeCell still reach the pool through
        /// it.
        /// </summary>
        [Obsolete("请用GetCellFromPool")]
        public static AxCell GetCell(byte[] content = null)
        {
            return GetCellFromPool(content);
        }

        /// <summary>
        /// Stack of hidden controls handed back through ReleaseCellToPool, so the most recently
        /// released control is reused first. The stack itself is the lock object for push and pop,
        /// and it has no size limit.
        /// </summary>
        private static Stack<AxCell> _axCellPool = new Stack<AxCell>();

        /// <summary>
        /// Pops under the lock but creates or loads outside it, so the lock is never held while
        /// Invoke waits for the UI thread. A pooled control is reused as it is: without content it
        /// still holds the document it had when released, and it is not registered again.
        /// </summary>
        public static AxCell GetCellFromPool(byte[] content = null)
        {
            AxCell cell = null;
            lock (_axCellPool)
            {
                if (_axCellPool.Count > 0)
                {
                    cell = _axCellPool.Pop();
                }
            }
            // Pool empty: a new hidden control is built on the UI thread, loaded with content when
            // content is given.
            if (cell == null)
            {
                _uiThreadControl.Invoke((XAction)(() =>
                {
                    cell = CreateHideCell(content);
                }));
            }
            else
            {
                if (content != null)
                {
                    // Pool hit: new content replaces the pooled control's document on the UI
                    // thread. When content is null, the old document stays.
                    _uiThreadControl.Invoke((XAction)(() =>
                    {
                        cell.ReadFromBuffer(content);
                    }));
                }
            }
            return cell;
        }

        /// <summary>
        /// The control is pushed without being cleared or disposed. Releasing the same control
        /// twice puts it in the stack twice, and two later GetCellFromPool calls then receive the
        /// same instance.
        /// </summary>
        public static void ReleaseCellToPool(AxCell cell)
        {
            lock (_axCellPool)
            {
                _axCellPool.Push(cell);
            }
        }

        /// <summary>
        /// Alias of ReleaseCellToPool, used by ExportExcel and MergeCell.
        /// </summary>
        [Obsolete("请用ReleaseCellToPool")]
        public static void Release(AxCell cell)
        {
            ReleaseCellToPool(cell);
        }

        /// <summary>
        /// Unlike CreateHideCell, this control stays visible inside the given parent. Content is
        /// loaded between BeginInit and EndInit, LocalizeControl is not called, and no Invoke is
        /// done, so all of this runs on the calling thread. The control is registered after
        /// EndInit.
        /// </summary>
        public static AxCell CreateCellToControl(Control control, byte[] content = null)
        {
            AxCell cell = new AxCell();
            ((System.ComponentModel.ISupportInitialize)(cell)).BeginInit();
            control.Controls.Add(cell);
            if (content != null)
            {
                cell.ReadFromBuffer(content);
            }
            ((System.ComponentModel.ISupportInitialize)(cell)).EndInit();
            Register(cell);
            return cell;
        }

        #endregion
        #region 定位


        /// <summary>
        /// Converts a 1-based column number to letters in bijective base 26, building from the last
        /// letter forward. For 28: modulo (27 % 26) = 1 gives 'B', then dividend (28 - 1) / 26 = 1;
        /// modulo 0 gives 'A', then dividend 0, so the result is "AB". For 26 the result is "Z".
        /// Zero or a negative number gives an empty string.
        /// </summary>
        public static string GetExcelColumnName(int columnNumber)
        {
            int dividend = columnNumber;
            string columnName = string.Empty;
            while (dividend > 0)
            {
                int modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }
            return columnName;
        }

        /// <summary>
        /// 定位到
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="row">行</param>
        /// <param name="col">列</param>
        public static void Goto(AxCell cell, int sheet, int row, int col)
        {
            string colName = GetExcelColumnName(col);
            // Builds an A1-style address, such as "AB3" for column 28, row 3. GoTo receives sheet
            // + 1, so zero-based sheet 0 is sent as 1.
            cell.GoTo(string.Format("{0}{1}", colName, row), sheet + 1);
        }

        /// <summary>
        /// 定位到
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="cellPosition">位置</param>
        public static void Goto(AxCell cell, CellPosition cellPosition)
        {
            Goto(cell, cellPosition.Sheet, cellPosition.Row, cellPosition.Col);
        }


        public static void SelectRange(AxCell cell, CellArea cellArea)
        {
            // The current sheet is switched first because SelectRange takes no sheet argument. The
            // switch is not undone afterwards.
            cell.SetCurSheet(cellArea.Sheet);
            cell.SelectRange(cellArea.StartCol, cellArea.StartRow, cellArea.EndCol, cellArea.EndRow);
        }

        public static void SelectRange(AxCell cell, CellPosition cellPosition)
        {
            // Selects a single cell by passing the same column and row as both corners, after
            // switching to its sheet.
            cell.SetCurSheet(cellPosition.Sheet);
            cell.SelectRange(cellPosition.Col, cellPosition.Row, cellPosition.Col, cellPosition.Row);
        }

        public static void SetCurrentSheet(AxCell cell, int sheet)
        {
            cell.SetCurSheet(sheet);
        }

        public static void SetSheetLabel(AxCell cell, int sheet, string name)
        {
            cell.SetSheetLabel(sheet, name);
        }

        /// <summary>
        /// 设置自带图片为图片库的图片
        /// </summary>
        /// <param name="cell">操作实例</param>
        public static void SetDefaultImage(AxCell cell)
        {
            // Makes sure the three default GIF files exist in the template folder, writing each
            // from its resource only when the file is missing. It then makes picture slots 0, 1
            // and 2 hold those files, matching the DefaultImage indexes.
            string templatePath = ComputerUtils.GetTemplatePath();
            string image1 = Path.Combine(templatePath, "sanjiao.gif");
            string image2 = Path.Combine(templatePath, "yuan.gif");
            string image3 = Path.Combine(templatePath, "fang.gif");
            if (!File.Exists(image1))
            {
                Bitmap bitmap = Resources.cell_sanjiao;
                if (bitmap != null)
                {
                    bitmap.Save(image1);
                }
            }
            if (!File.Exists(image2))
            {
                Bitmap bitmap = Resources.cell_yuan;
                if (bitmap != null)
                {
                    bitmap.Save(image2);
                }
            }
            if (!File.Exists(image3))
            {
                Bitmap bitmap = Resources.cell_fang;
                if (bitmap != null)
                {
                    bitmap.Save(image3);
                }
            }
            // Each slot is added when the picture list is too short to hold it and updated in
            // place otherwise. This relies on AddImage appending at the next index. With 0
            // pictures all three files are added; with 2 pictures slots 0 and 1 are updated and
            // the third file is added; with 5 pictures all three slots are updated.
            int count = cell.GetPictureCount();
            if (count == 0)
            {
                int imageIndex = cell.AddImage(image1);
                count = 1;
            }
            else if (count > 0)
            {
                cell.UpdateImage(0, image1);
            }
            // count was raised to 1 when slot 0 was just added, so this branch continues the chain
            // of additions.
            if (count == 1)
            {
                cell.AddImage(image2);
                count = 2;
            }
            else if (count > 1)
            {
                cell.UpdateImage(1, image2);
            }
            // This branch is reached with count 2 both after slot 1 was added and when the list
            // already held exactly two pictures.
            if (count == 2)
            {
                cell.AddImage(image3);
            }
            else if (count > 2)
            {
                cell.UpdateImage(2, image3);
            }
        }

        /// <summary>
        /// Fixed picture-list indexes of the three pictures that SetDefaultImage puts in slots 0, 1
        /// and 2. IsDefaultImage is true for exactly these three indexes, and DeleteImage uses it
        /// so these pictures are never removed from the list.
        /// </summary>
        public class DefaultImage
        {
            public const int SangJianImageIndex = 0;

            public const int YuanImageIndex = 1;

            public const int FangImageIndex = 2;

            public static bool IsDefaultImage(int imageIndex)
            {
                return imageIndex == SangJianImageIndex || imageIndex == YuanImageIndex || imageIndex == FangImageIndex;
            }
        }

        /// <summary>
        /// 设置三角图片
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        public static void SetCellShangJiaoImage(AxCell cell, CellPosition position)
        {
            // Links the cell to picture slot 0. The three trailing 2s are the same style and
            // alignment values that the other default-picture setters send.
            cell.SetCellImage(position.Col, position.Row, position.Sheet, DefaultImage.SangJianImageIndex, 2, 2, 2);
        }



        /// <summary>
        /// 设置方框图片
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        public static void SetCellFangImage(AxCell cell, CellPosition position)
        {
            // Links the cell to picture slot 2, with the same style and alignment values as slot
            // 0.
            cell.SetCellImage(position.Col, position.Row, position.Sheet, DefaultImage.FangImageIndex, 2, 2, 2);
        }

        /// <summary>
        /// 设置圆形图片
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        public static void SetCellYuanImage(AxCell cell, CellPosition position)
        {
            // Links the cell to picture slot 1, with the same style and alignment values as slot
            // 0.
            cell.SetCellImage(position.Col, position.Row, position.Sheet, DefaultImage.YuanImageIndex, 2, 2, 2);
        }

        /// <summary>
        /// 设置为空白
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        public static void SetCellKongBai(AxCell cell, CellPosition position)
        {
            // Index -1 removes the cell's picture link. The picture itself stays in the list.
            cell.SetCellImage(position.Col, position.Row, position.Sheet, -1, 2, 2, 2);
        }

        /// <summary>
        /// Replaces the picture in the slot with a blank image file instead of deleting it, so the
        /// slot index and every cell linked to it stay in place. The blank file is written into the
        /// template folder once and reused on later calls.
        /// </summary>
        public static void SetImageToEmpty(AxCell cell, int imageIndex)
        {
            string emptyFilePath = IOUtils.PathCombine(ComputerUtils.GetTemplatePath(), "ny_cell_cellutils_empty.jpg");
            if (!File.Exists(emptyFilePath))
            {
                Resources.empty.Save(emptyFilePath);
            }
            cell.UpdateImage(imageIndex, emptyFilePath);
        }

        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        public static void DeleteImage(AxCell cell, CellPosition position)
        {
            // A negative index means the cell has no picture, so nothing is changed.
            int imageIndex = cell.GetCellImageIndex(position.Col, position.Row, position.Sheet);
            if (imageIndex >= 0)
            {
                // Default pictures and pictures recorded in the hash map may be shared by many
                // cells, so only the cell's link is removed for them. Other pictures are also
                // deleted from the list.
                if (!DefaultImage.IsDefaultImage(imageIndex) && !GetImageHashMap(cell).ContainsValue(imageIndex))
                {
                    cell.DeleteImage(imageIndex);
                }
                // The cell's link is cleared with index -1 and style and alignment 0, whether or
                // not the picture was deleted from the list.
                cell.SetCellImage(position.Col, position.Row, position.Sheet, -1, 0, 0, 0);
            }
        }

        /// <summary>
        /// 插入浮动图片
        /// </summary>
        /// <param name="cell">控件实例</param>
        /// <param name="position">插入的单元格</param>
        /// <param name="image">图片</param>
        public static void InsertFloatImage(AxCell cell, CellPosition position, Image image)
        {
            // Writes the image to a temporary file through SaveImage, inserts it by path, then
            // deletes the file. The hash map records a hash of the file's content, not the
            // temporary path.
            string path = SaveImage(image);
            InsertFloatImage(cell, position, path);
            File.Delete(path);
        }

        /// <summary>
        /// 插入浮动图片
        /// </summary>
        /// <param name="cell">控件实例</param>
        /// <param name="position">插入的单元格</param>
        /// <param name="picutreFilePath">图片文件路径</param>
        public static void InsertFloatImage(AxCell cell, CellPosition position, string picutreFilePath)
        {
            // Reuses the picture slot of a file with identical content when the hash map knows it,
            // and otherwise adds a new slot. Each call names the floating picture with a new GUID,
            // so inserting twice gives two floating pictures that can share one slot. A negative
            // index inserts nothing.
            var imgIdx = GetOrAddImageIndexByHash(cell, picutreFilePath);
            if (imgIdx >= 0)
            {
                cell.SetCellFloatImage(position.Col, position.Row, position.Sheet, Guid.NewGuid().ToString(), imgIdx);
            }
        }

        /// <summary>
        /// Rewrites the GIF encoding of a bitmap so that the given colour becomes transparent. It
        /// copies the stream byte by byte, finds the colour's index in the global colour table, and
        /// patches that index into each graphic control extension before the first non-extension
        /// block. If there is no such extension, the copy is left unchanged. It returns null when
        /// the data does not start with "GIF" or an extension sub-block is cut short.
        /// </summary>
        private static Bitmap MakeTransparentGif(Bitmap bitmap, Color color)
        {
            byte cR = color.R;
            byte cG = color.G;
            byte cB = color.B;
            MemoryStream inStream = new MemoryStream();
            // The bitmap is first encoded as GIF in memory. All parsing below works on that
            // encoding, with the encoder's own palette and block layout.
            bitmap.Save(inStream, ImageFormat.Gif);
            MemoryStream OutStream = new MemoryStream((int)inStream.Length);
            int nRead = 0;
            byte[] bData = new byte[256];
            byte bTransColorIdx = 0;

            // read frame data to bData
            inStream.Seek(0, SeekOrigin.Begin);
            // The first 13 bytes are the GIF signature and version, followed by the logical screen
            // descriptor. Byte 10 is the descriptor's packed field, checked below.
            nRead = inStream.Read(bData, 0, 13);
            if ((bData[0] != 'G') || (bData[1] != 'I') || (bData[2] != 'F')) return null;

            // put frame data to outstream
            OutStream.Write(bData, 0, 13);

            int nColorTableSize = 0;
            if ((bData[10] & 0x80) > 0) // if global color table flag is true
            {
                // The low three bits n give a table of 2^(n+1) entries. Only a full 256-entry
                // table is walked. Any smaller size is treated as 0, so no entry is matched and
                // bTransColorIdx stays 0.
                nColorTableSize = (1 << ((bData[10] & 0x07) + 1)) == 256 ? (1 << ((bData[10] & 0x07) + 1)) : 0;
            }
            // read Global color table from inStream and write to OutStream and search the color index which match the coler we need.
            for (; nColorTableSize != 0; nColorTableSize--)
            {
                inStream.Read(bData, 0, 3);
                if ((bData[0] == cR) && (bData[1] == cG) && (bData[2] == cB))
                {
                    // The counter runs down from 256, so 256 - nColorTableSize is the index of the
                    // triple just read: 0 on the first pass and 255 on the last. When several
                    // entries match the colour, the last one wins.
                    bTransColorIdx = (byte)(256 - nColorTableSize);
                }
                OutStream.Write(bData, 0, 3);
            }

            bool bTransparentColorFlagExist = false; // Is there color area is transparent in the image?

            while (true)
            {
                // Each block type byte is written before it is examined. A type other than 0x21
                // ends this loop with that byte already written, and the rest is copied as raw
                // data below.
                inStream.Read(bData, 0, 1);// block type
                OutStream.Write(bData, 0, 1);
                if (bData[0] == 0x21) // extention block 
                {
                    inStream.Read(bData, 0, 1);//label				
                    OutStream.Write(bData, 0, 1);
                    // A label of 0xF9 marks a graphic control extension. Its sub-blocks are the
                    // only ones changed.
                    bTransparentColorFlagExist = (bData[0] == 0xf9); // is transparent color ?
                    while (true)
                    {
                        inStream.Read(bData, 0, 1); //block byte
                        OutStream.Write(bData, 0, 1);
                        if (bData[0] == 0) //block end
                        {
                            break;
                        }
                        nRead = (int)bData[0];

                        // nRead holds the sub-block's length byte. A short read means the stream
                        // ends too early, and null is returned.
                        if (inStream.Read(bData, 0, nRead) != nRead) return null;

                        if (bTransparentColorFlagExist) // if is transparent color change the transparent color index to my color index.
                        {
                            if (nRead == 4)
                            {
                                // In a 4-byte graphic control sub-block, byte 0 holds the packed
                                // flags, whose lowest bit turns transparency on, and byte 3 holds
                                // the transparent colour index. Both are overwritten with the
                                // values found above.
                                bData[0] |= 0x01;
                                bData[3] = bTransColorIdx;
                            }
                        }
                        OutStream.Write(bData, 0, nRead);
                    }
                }
                else // image data ?
                {
                    break;
                }
            }

            // Everything after the extensions, including image data and the trailer, is copied one
            // byte at a time until Read returns 0. nRead still holds the last length read above,
            // which starts this loop.
            while (nRead > 0) // copy file end
            {
                nRead = inStream.Read(bData, 0, 1);
                OutStream.Write(bData, 0, 1);
            }

            inStream.Close();
            OutStream.Flush();
            // OutStream is left open, which GDI+ needs for a Bitmap created from a stream.
            return new Bitmap(OutStream);
        }

        /// <summary>
        /// Writes the image to a GUID-named file in the template folder and returns its path. The
        /// caller deletes the file. The format is chosen by comparing the image's raw format GUID
        /// as a string. GIF, BMP and EMF keep their format. PNG becomes a GIF with white as the
        /// transparent colour. WMF is saved in WMF format with a ".jpg" extension. Anything else is
        /// saved as JPEG.
        /// </summary>
        private static string SaveImage(Image image)
        {
            ImageFormat imageformat;
            string extension;
            if (image.RawFormat.Guid.ToString() == ImageFormat.Gif.Guid.ToString())
            {
                imageformat = ImageFormat.Gif;
                extension = ".gif";
            }
            else if (image.RawFormat.Guid.ToString() == ImageFormat.Png.Guid.ToString())
            {
                imageformat = ImageFormat.Gif;
                extension = ".gif";

                // The PNG is drawn at its own size onto a white-filled bitmap of the same size, so
                // its transparent areas become white. MakeTransparentGif then makes white
                // transparent, and that includes white pixels that were already in the picture.
                Bitmap tempBitmap = new Bitmap(image.Width, image.Height);
                System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(System.Drawing.Point.Empty, image.Size);
                using (Graphics graphics = Graphics.FromImage(tempBitmap))
                {
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graphics.Clear(Color.White);
                    graphics.DrawImageUnscaledAndClipped(image, rectangle);
                }
                image = MakeTransparentGif(tempBitmap, Color.White);
            }
            else if (image.RawFormat.Guid.ToString() == ImageFormat.Bmp.Guid.ToString())
            {
                imageformat = ImageFormat.Bmp;
                extension = ".bmp";
            }
            else if (image.RawFormat.Guid.ToString() == ImageFormat.Wmf.Guid.ToString())
            {
                imageformat = ImageFormat.Wmf;
                extension = ".jpg";
            }
            else if (image.RawFormat.Guid.ToString() == ImageFormat.Emf.Guid.ToString())
            {
                imageformat = ImageFormat.Emf;
                extension = ".emf";
            }
            else
            {
                imageformat = ImageFormat.Jpeg;
                extension = ".jpg";
            }
            // The "ny_cell_cellutils_" prefix and a new GUID give each call a distinct file, so
            // parallel calls do not overwrite each other's temporary pictures.
            string path = Path.Combine(ComputerUtils.GetTemplatePath(), string.Format("ny_cell_cellutils_{0}{1}", Guid.NewGuid(), extension));
            image.Save(path, imageformat);
            return path;
        }

        private static string ComputeFileHash(string filePath)
        {
            // Hashes the whole file with SHA-256 and writes the 32 bytes as 64 lowercase hex
            // characters. Files with identical bytes get the same key whatever their path or name.
            using var fs = File.OpenRead(filePath);
            using var sha256 = System.Security.Cryptography.SHA256.Create();
            var hash = sha256.ComputeHash(fs);
            var sb = new System.Text.StringBuilder(hash.Length * 2);
            for (int i = 0; i < hash.Length; i++)
                sb.Append(hash[i].ToString("x2"));
            return sb.ToString();
        }

        /// <summary>
        /// The map from content hash to picture index is stored as JSON in a document string
        /// variable, so it is saved and loaded with the document. A missing variable, empty text,
        /// JSON that fails to parse, or a null result all give a new empty map. Changes are kept
        /// only when SaveImageHashMap is called.
        /// </summary>
        private static Dictionary<string, int> GetImageHashMap(AxCell cell)
        {
            string varName = "__NY_IMAGE_HASH_MAP__";
            string value = "";
            if (cell.GetStringVar(varName, ref value) && !string.IsNullOrEmpty(value))
            {
                try
                {
                    var map = JsonUtils.DeserializeObject<Dictionary<string, int>>(value);
                    return map ?? new Dictionary<string, int>();
                }
                catch { }
            }
            return new Dictionary<string, int>();
        }

        /// <summary>
        /// Serialises the whole map and stores it under the same variable name that GetImageHashMap
        /// reads.
        /// </summary>
        private static void SaveImageHashMap(AxCell cell, Dictionary<string, int> map)
        {
            var json = JsonUtils.SerializeObject(map);
            cell.DefineStringVar("__NY_IMAGE_HASH_MAP__", json);
        }

        /// <summary>
        /// Returns the picture index for the file's content. A known hash reuses its recorded slot;
        /// an unknown hash adds the file as a new picture and records the slot in the stored map.
        /// The hash is computed before any branch, so the file must exist on entry.
        /// </summary>
        private static int GetOrAddImageIndexByHash(AxCell cell, string pictureFilePath, bool isSave = false)
        {
            var map = GetImageHashMap(cell);
            var hash = ComputeFileHash(pictureFilePath);
            if (map.TryGetValue(hash, out int imgIdx))
            {
                // With isSave, the recorded slot's picture is refreshed from the file through
                // UpdateImage, after the SaveFile call that runs only when the path is missing.
                if (isSave)
                {
                    if (!File.Exists(pictureFilePath))
                    {
                        cell.SaveFile(pictureFilePath, 1);
                    }
                    cell.UpdateImage(imgIdx, pictureFilePath);
                }
                return imgIdx; // 已存在，直接复用
            }
            else
            {
                // A negative index from AddImage is returned without being recorded, so the next
                // call with the same content tries to add it again.
                var idx = cell.AddImage(pictureFilePath);
                if (idx >= 0)
                {
                    map[hash] = idx; // 加入哈希表
                    SaveImageHashMap(cell, map);
                }
                return idx;
            }
        }

        public static void InsertImage(AxCell cell, CellPosition position, Image image, VAlign valign, HAlign halign,
            bool autoZoom)
        {
            // Same temporary-file flow as the Image overload of InsertFloatImage: SaveImage,
            // insert by path, then delete the file.
            string path = SaveImage(image);
            InsertImage(cell, position, path, valign, halign, autoZoom);
            File.Delete(path);
        }

        /// <summary>
        /// Maps Top/Left to 1, Middle/Center to 2 and Bottom/Right to 3, and throws
        /// ArgumentOutOfRangeException for any other enum value. The flag sent is 3 when autoZoom
        /// is true and 0 otherwise, which GetCellImage reads back as Zoom and None.
        /// </summary>
        public static void InsertImage(AxCell cell, CellPosition position, string pictureFilePath, VAlign valign,
            HAlign halign, bool autoZoom)
        {
            int valignInt;
            switch (valign)
            {
                case VAlign.Top:
                    valignInt = 1;
                    break;
                case VAlign.Middle:
                    valignInt = 2;
                    break;
                case VAlign.Bottom:
                    valignInt = 3;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("valign");
            }
            int halignInt;
            switch (halign)
            {
                case HAlign.Left:
                    halignInt = 1;
                    break;
                case HAlign.Center:
                    halignInt = 2;
                    break;
                case HAlign.Right:
                    halignInt = 3;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("halign");
            }
            // isSave is true only when the target cell has no picture yet. In that case a slot
            // found by hash is refreshed from the file before the cell is linked to it.
            var imageIndex = cell.GetCellImageIndex(position.Col, position.Row, position.Sheet);
            var isSave = false;
            if (imageIndex < 0)
            {
                isSave = true;
            }
            imageIndex = GetOrAddImageIndexByHash(cell, pictureFilePath, isSave);
            if (imageIndex >= 0)
            {
                // The arguments go in the order picture index, style flag, horizontal alignment,
                // vertical alignment.
                cell.SetCellImage(position.Col, position.Row, position.Sheet, imageIndex, autoZoom ? 3 : 0, halignInt,
                    valignInt);
            }
        }

        /// <summary>
        /// Ensures the watermark BMP exists in the template folder, adds it as a new picture, and
        /// sets it as the back image of every sheet that exists now. Each call adds another
        /// picture. The returned index is what DeleteWatermark needs; -1 is returned for a null
        /// control.
        /// </summary>
        public static int SetWatermark(AxCell cell)
        {
            if (cell == null)
                return -1;
            string templatePath = ComputerUtils.GetTemplatePath();
            string image1 = Path.Combine(templatePath, "ny_watermark.bmp");
            if (!File.Exists(image1))
            {
                Bitmap bitmap = Resources.cell_watermark;
                if (bitmap != null)
                {
                    bitmap.Save(image1);
                }
            }
            int n = cell.AddImage(image1);

            int count = cell.GetTotalSheets();
            for (int i = 0; i < count; i++)
            {
                // Sheets added after this loop do not get the back image.
                cell.SetBackImage(n, 0, i);
            }
            return n;
        }
        /// <summary>
        /// Clears the back image of every sheet and then deletes the picture at the index. A null
        /// control or an index of -1, as returned by SetWatermark for a null control, does nothing.
        /// </summary>
        public static void DeleteWatermark(AxCell cell, int index)
        {
            if (cell == null || index == -1)
                return;
            int count = cell.GetTotalSheets();
            for (int i = 0; i < count; i++)
            {
                cell.SetBackImage(-1, 0, i);
            }
            cell.DeleteImage(index);
        }

        /// <summary>
        /// 取得有文件头的BMP
        /// </summary>
        /// <param name="imageFile">图片路径</param>
        /// <returns>图片字节数组</returns>
        private static byte[] GetBmpData(string imageFile)
        {
            // Returns the file's bytes unchanged unless the file is a 32-bit BMP. A 32-bit file is
            // redrawn pixel by pixel into a new Bitmap and re-encoded as BMP by GDI+, and those
            // bytes are returned.
            byte[] photoImage = File.ReadAllBytes(imageFile);
            // Offset 28 of a BMP file holds the bit count from the info header. Any value other
            // than 32 returns the bytes as read.
            ushort bigit = BitConverter.ToUInt16(photoImage, 28);
            if (bigit != 32)
                return photoImage;
            // Width and height are the little-endian 32-bit values at offsets 18 and 22, rebuilt
            // from their four bytes. For example, bytes 0x20, 0x03, 0, 0 at offset 18 give 32 + 3
            // * 256 = 800.
            int width = ((Convert.ToInt32(photoImage[21]) * 256 + Convert.ToInt32(photoImage[20])) * 256 + Convert.ToInt32(photoImage[19])) * 256 + Convert.ToInt32(photoImage[18]);
            int height = ((Convert.ToInt32(photoImage[25]) * 256 + Convert.ToInt32(photoImage[24])) * 256 + Convert.ToInt32(photoImage[23])) * 256 + Convert.ToInt32(photoImage[22]);

            Bitmap photo = new Bitmap(width, height);
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    // Pixel data is taken to start right after a 54-byte header, with 4 bytes per
                    // pixel and no row padding. A pixel's bytes at +0 to +3 are read as blue,
                    // green, red and alpha and passed to FromArgb as alpha, red, green, blue. For
                    // width 800, pixel (1, 2) starts at 54 + (2 * 800 + 1) * 4 = 6458.
                    Color color = Color.FromArgb(Convert.ToInt32(photoImage[(j * width + i) * 4 + 57]), Convert.ToInt32(photoImage[(j * width + i) * 4 + 56]), Convert.ToInt32(photoImage[(j * width + i) * 4 + 55]), Convert.ToInt32(photoImage[(j * width + i) * 4 + 54]));
                    // BMP rows are stored bottom-up, so file row j is drawn at y = height - j - 1.
                    // For a 600-high image, row 0 lands at y 599.
                    photo.SetPixel(i, height - j - 1, color);
                }
            }
            // The rebuilt image is saved as BMP to memory, and those bytes replace the file's
            // bytes as the result. The stream and the bitmap are released before returning.
            MemoryStream ms = new MemoryStream();
            photo.Save(ms, ImageFormat.Bmp);
            photoImage = ms.ToArray();
            ms.Close();
            photo.Dispose();
            return photoImage;
        }

        /// <summary>
        /// 获取单元格内的图片信息
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public static CellImage GetCellImage(AxCell cell, CellPosition position)
        {
            // Describes the picture linked to one cell: the area it covers, its layout style, its
            // alignment, and its bytes as Base64. A cell without a picture gets HasValue false,
            // format None and empty data. When no export format works, the result has HasValue
            // true, format Unknown and empty data.
            CellImage cellImage = new CellImage();
            int imageIndex = cell.GetCellImageIndex(position.Col, position.Row, position.Sheet);
            if (imageIndex >= 0)
            {
                cellImage.HasValue = true; // 有图片
                // The area is the merged range around the position, or the position alone when it
                // is not merged.
                cellImage.Area = GetAreaOnPostion(cell, position);
                int unusedValue = 0;
                int iFlag = 0;//图片标志
                int halign = 0;
                int valign = 0;
                // The first value filled in by GetCellImage is discarded. The style flag and the
                // two alignments are decoded below.
                cell.GetCellImage(position.Col, position.Row, position.Sheet, ref unusedValue, ref iFlag, ref halign, ref valign);
                // 得到单元格布局信息
                if (iFlag == 0)
                {
                    // Style checks run in order: exactly 0 is None and exactly 3 is Zoom; after
                    // that, bits 1, 2 and 4 are tested in that order. So a flag of 5 is Stretch
                    // and 6 is Zoom, and a flag that matches none of these leaves Style at its
                    // default.
                    cellImage.Style = CellImageStyle.None;
                }
                else if (iFlag == 3)
                {
                    cellImage.Style = CellImageStyle.Zoom;
                }
                else if ((iFlag & 0x01) == 0x01)
                {
                    cellImage.Style = CellImageStyle.Stretch;
                }
                else if ((iFlag & 0x02) == 0x02)
                {
                    cellImage.Style = CellImageStyle.Zoom;
                }
                else if ((iFlag & 0x04) == 0x04)
                {
                    cellImage.Style = CellImageStyle.Tile;
                }

                // The alignment values 1, 2 and 3 are matched exactly, so a value of 3 is
                // reported as Right or Bottom.
                if (halign == 0)
                {
                    cellImage.Halign = CellImageHalign.None;
                }
                else if (halign == 0x01)
                {
                    cellImage.Halign = CellImageHalign.Left;
                }
                else if (halign == 0x02)
                {
                    cellImage.Halign = CellImageHalign.Center;
                }
                else if ((halign & 0x03) == 0x03)
                {
                    cellImage.Halign = CellImageHalign.Right;
                }

                if (valign == 0)
                {
                    cellImage.Valign = CellImageValign.None;
                }
                else if (valign == 0x01)
                {
                    cellImage.Valign = CellImageValign.Top;
                }
                else if (valign == 0x02)
                {
                    cellImage.Valign = CellImageValign.Center;
                }
                else if ((valign & 0x03) == 0x03)
                {
                    cellImage.Valign = CellImageValign.Bottom;
                }


                // 优先支持bmp图片
                string outfile = IOUtils.PathCombine(Path.GetTempPath(), "output.bmp");
                // The picture is exported as BMP, then JPG, then GIF, each to a fixed file name in
                // the temp folder. A format counts only if SaveImageFile reports success and the
                // file exists. Because the names are fixed, calls running at the same time use the
                // same paths.
                if (cell.SaveImageFile(imageIndex, outfile) && File.Exists(outfile))
                {
                    cellImage.Format = CellImageFormat.Bmp;
                    // BMP bytes go through GetBmpData before encoding, and the temp file is
                    // deleted once it has been read.
                    byte[] data = GetBmpData(outfile);
                    cellImage.Data = Convert.ToBase64String(data);
                    File.Delete(outfile);
                    return cellImage;
                }

                // 其次支持jpg图片
                outfile = IOUtils.PathCombine(Path.GetTempPath(), "output.jpg");
                if (cell.SaveImageFile(imageIndex, outfile) && File.Exists(outfile))
                {
                    cellImage.Format = CellImageFormat.Jpg;
                    cellImage.Data = Convert.ToBase64String(File.ReadAllBytes(outfile));
                    File.Delete(outfile);
                    return cellImage;
                }

                // 最后支持gif图片
                outfile = IOUtils.PathCombine(Path.GetTempPath(), "output.gif");
                if (cell.SaveImageFile(imageIndex, outfile) && File.Exists(outfile))
                {
                    cellImage.Format = CellImageFormat.Gif;
                    cellImage.Data = Convert.ToBase64String(File.ReadAllBytes(outfile));
                    File.Delete(outfile);
                    return cellImage;
                }

                cellImage.Format = CellImageFormat.Unknown; // 支持不了的图片格式
                cellImage.Data = "";
            }
            else
            {
                cellImage.HasValue = false;
                cellImage.Format = CellImageFormat.None;
                cellImage.Data = "";
            }
            return cellImage;
        }
        #endregion
        #region 操控单元格

        #region 显示属性

        /// <summary>
        /// 获取单元格（或合并范围）的尺寸
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <returns>单元格尺寸（像素值）</returns>
        public static Size GetPositionSize(AxCell cell, CellPosition position)
        {
            // GetMergeRange2 returns 1 when the position is inside a merged range and fills in
            // that range's corners. For any other return value, the range is the position alone.
            // The widths of all covered columns and the heights of all covered rows are summed: a
            // range over columns 2-3 with widths 60 and 80 gives width 140.
            int startCol = 0, startRow = 0, endCol = 0, endRow = 0;
            if (cell.GetMergeRange2(position.Col, position.Row, ref startCol, ref startRow, ref endCol, ref endRow, position.Sheet) != 1)
            {
                startCol = position.Col;
                startRow = position.Row;
                endCol = position.Col;
                endRow = position.Row;
            }
            int width = 0;
            for (int col = startCol; col <= endCol; col++)
            {
                int colWidth = cell.GetColWidth(1, col, position.Sheet);
                width += colWidth;
            }
            int height = 0;
            for (int row = startRow; row <= endRow; row++)
            {
                int rowHeight = cell.GetRowHeight(1, row, position.Sheet);
                height += rowHeight;
            }
            return new Size(width, height);
        }

        /// <summary>
        /// 获取单元格（或合并范围）的宽度
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <returns>单元格宽度（像素值）</returns>
        public static int GetPositionWidth(AxCell cell, CellPosition position)
        {
            // Same range logic as GetPositionSize, but only the column widths are summed.
            int startCol = 0, startRow = 0, endCol = 0, endRow = 0;
            if (cell.GetMergeRange2(position.Col, position.Row, ref startCol, ref startRow, ref endCol, ref endRow, position.Sheet) != 1)
            {
                startCol = position.Col;
                startRow = position.Row;
                endCol = position.Col;
                endRow = position.Row;
            }
            int width = 0;
            for (int col = startCol; col <= endCol; col++)
            {
                int colWidth = cell.GetColWidth(1, col, position.Sheet);
                width += colWidth;
            }
            return width;
        }

        /// <summary>
        /// 获取单元格（或合并范围）的高度
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <returns>单元格高度（像素值）</returns>
        public static int GetPositionHeight(AxCell cell, CellPosition position)
        {
            // Same range logic as GetPositionSize, but only the row heights are summed.
            int startCol = 0, startRow = 0, endCol = 0, endRow = 0;
            if (cell.GetMergeRange2(position.Col, position.Row, ref startCol, ref startRow, ref endCol, ref endRow, position.Sheet) != 1)
            {
                startCol = position.Col;
                startRow = position.Row;
                endCol = position.Col;
                endRow = position.Row;
            }
            int height = 0;
            for (int row = startRow; row <= endRow; row++)
            {
                int rowHeight = cell.GetRowHeight(1, row, position.Sheet);
                height += rowHeight;
            }
            return height;
        }

        /// <summary>
        /// Shows the date dialog near the mouse and, on OK, writes the chosen date into the cell
        /// and commits the edit. Cancel leaves the cell unchanged.
        /// </summary>
        public static void ShowDateSet(AxCell cell, CellPosition position)
        {
            using (DateSelectDialog dateSelectDialog = new DateSelectDialog())
            {
                //使窗体相对于鼠标显示
                Point p = Control.MousePosition;
                dateSelectDialog.StartPosition = FormStartPosition.Manual;

                // The dialog's top-left corner starts 50 pixels left of and above the mouse
                // pointer.
                var tempLeft = p.X - 50;
                var tempTop = p.Y - 50;

                var maxHeight = Screen.PrimaryScreen.WorkingArea.Height - dateSelectDialog.Height;
                var maxWidth = Screen.PrimaryScreen.WorkingArea.Width - dateSelectDialog.Width;

                // The position is passed through IfGtBecome with the limits of the primary
                // screen's working area minus the dialog size, and then through IfLtBecome with 0.
                // The 0 step runs last.
                tempLeft = tempLeft.IfGtBecome(maxWidth, maxWidth);
                tempTop = tempTop.IfGtBecome(maxHeight, maxHeight);

                tempLeft = tempLeft.IfLtBecome(0, 0);
                tempTop = tempTop.IfLtBecome(0, 0);

                dateSelectDialog.Left = tempLeft;
                dateSelectDialog.Top = tempTop;
                if (dateSelectDialog.ShowDialog() == DialogResult.OK)
                {
                    // When the dialog returns a null or empty date, the cell gets a blank
                    // year-month-day template instead.
                    SetCellString(cell, position, dateSelectDialog.ReturnDateString.IfNullOrEmptyThenBecome("  年  月  日"));
                    // SaveEdit runs after the text is set, so the new value is committed on the
                    // control.
                    cell.SaveEdit();
                }
            }
        }

        /// <summary>
        /// Same dialog flow as ShowDateSet. On OK it returns the dialog's raw date string, which
        /// can be empty even though the cell received the blank template. On cancel it returns an
        /// empty string.
        /// </summary>
        public static string ShowAndReturnDateSet(AxCell cell, CellPosition position)
        {
            using (DateSelectDialog dateSelectDialog = new DateSelectDialog())
            {
                //使窗体相对于鼠标显示
                Point p = Control.MousePosition;
                dateSelectDialog.StartPosition = FormStartPosition.Manual;

                var tempLeft = p.X - 50;
                var tempTop = p.Y - 50;

                var maxHeight = Screen.PrimaryScreen.WorkingArea.Height - dateSelectDialog.Height;
                var maxWidth = Screen.PrimaryScreen.WorkingArea.Width - dateSelectDialog.Width;

                tempLeft = tempLeft.IfGtBecome(maxWidth, maxWidth);
                tempTop = tempTop.IfGtBecome(maxHeight, maxHeight);

                tempLeft = tempLeft.IfLtBecome(0, 0);
                tempTop = tempTop.IfLtBecome(0, 0);

                dateSelectDialog.Left = tempLeft;
                dateSelectDialog.Top = tempTop;
                if (dateSelectDialog.ShowDialog() == DialogResult.OK)
                {
                    SetCellString(cell, position, dateSelectDialog.ReturnDateString.IfNullOrEmptyThenBecome("  年  月  日"));
                    cell.SaveEdit();
                    return dateSelectDialog.ReturnDateString;
                }
                return "";
            }
        }






        #endregion

        #region 位置

        /// <summary>
        /// 获取下一个位置
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">当前位置</param>
        /// <param name="direction">方向</param>
        /// <returns>下一个位置</returns>
        public static CellPosition GetNextPosition(AxCell cell, CellPosition position, NextPositionDirection direction)
        {
            int startCol = 0,
                startRow = 0,
                endCol = 0,
                endRow = 0;
            // The step starts from the edges of the merged range around the position, not from the
            // position itself. A position inside a merge therefore moves past the whole range.
            if (cell.GetMergeRange2(position.Col, position.Row, ref startCol, ref startRow, ref endCol, ref endRow, position.Sheet) != 1)
            {
                startCol = position.Col;
                endCol = position.Col;
                startRow = position.Row;
                endRow = position.Row;
            }
            int col, row;
            int sheet = position.Sheet;
            // The direction picks which edge to step over and which corner's column or row to
            // keep. For a range over columns 2-4 and rows 2-3, RightOnBottom gives column 5, row
            // 3, and Top gives column 2, row 1.
            switch (direction)
            {
                case NextPositionDirection.TopOnLeft:
                case NextPositionDirection.Top:
                    row = startRow - 1;
                    col = startCol;
                    break;
                case NextPositionDirection.TopOnRight:
                    row = startRow - 1;
                    col = endCol;
                    break;
                case NextPositionDirection.BottomOnLeft:
                case NextPositionDirection.Bottom:
                    row = endRow + 1;
                    col = startCol;
                    break;
                case NextPositionDirection.BottomOnRight:
                    row = endRow + 1;
                    col = endCol;
                    break;
                case NextPositionDirection.LeftOnTop:
                case NextPositionDirection.Left:
                    col = startCol - 1;
                    row = startRow;
                    break;
                case NextPositionDirection.LeftOnBottom:
                    col = startCol - 1;
                    row = endRow;
                    break;
                case NextPositionDirection.RightOnTop:
                case NextPositionDirection.Right:
                    col = endCol + 1;
                    row = startRow;
                    break;
                case NextPositionDirection.RightOnBottom:
                    col = endCol + 1;
                    row = endRow;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("direction");
            }
            // The valid range is 1 to count - 1 in each direction. Stepping onto index 0 or onto
            // the count returns null.
            int maxCol = cell.GetCols(sheet) - 1, maxRow = cell.GetRows(sheet) - 1;
            if (col > maxCol || row > maxRow || col < 1 || row < 1)
            {
                return null;
            }
            // The target is normalised to the top-left of any merged range it lands in. Repeated
            // steps therefore always start from a range's first cell.
            return GetMergeRangePostion(cell, new CellPosition { Sheet = sheet, Col = col, Row = row });
        }

        /// <summary>
        /// 获取下一个位置(可以跳几个)
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">当前位置</param>
        /// <param name="direction">方向</param>
        /// <param name="index">下标</param>
        /// <returns>下一个位置</returns>
        public static CellPosition GetNextPosition(AxCell cell, CellPosition position, NextPositionDirection direction, int index)
        {
            // Steps index times. If a step runs off the sheet, the loop stops and null is
            // returned. index 1 equals the single-step overload, and 0 or a negative value throws.
            if (index <= 0)
                throw new ArgumentOutOfRangeException("index");
            CellPosition tempPosition = position;
            for (int i = 0; i < index; i++)
            {
                tempPosition = GetNextPosition(cell, tempPosition, direction);
                if (tempPosition == null)
                {
                    break;
                }
            }
            return tempPosition;
        }

        /// <summary>
        /// 在这个方向上直到这个长度都返回
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">当前位置</param>
        /// <param name="direction">方向</param>
        /// <param name="length">长度</param>
        /// <returns>数量</returns>
        public static List<CellPosition> GetNextPositions(AxCell cell, CellPosition position, NextPositionDirection direction, int length)
        {
            // Collects up to length steps in order, stopping at the first null, so the list can be
            // shorter than length but never contains null. length 0 or a negative value throws.
            if (length <= 0)
                throw new ArgumentOutOfRangeException("length");
            List<CellPosition> resultPositions = new List<CellPosition>();
            CellPosition tempPosition = position;
            for (int i = 0; i < length; i++)
            {
                var tempPositionGet = GetNextPosition(cell, tempPosition, direction);
                if (tempPositionGet != null)
                {
                    resultPositions.Add(tempPositionGet);
                    tempPosition = tempPositionGet;
                }
                else
                {
                    break;
                }
            }
            return resultPositions;
        }

        public static List<CellPosition> GetSheetPositions(AxCell cell, int sheet)
        {
            int colCount = cell.GetCols(sheet);
            int rowCount = cell.GetRows(sheet);
            // The area spans indexes 0 to the column and row counts inclusive, and
            // GetCellPositions collapses merged ranges within it.
            var area = new CellArea
            {
                Sheet = sheet,
                StartCol = 0,
                StartRow = 0,
                EndCol = colCount,
                EndRow = rowCount
            };
            return GetCellPositions(cell, area);
        }

        /// <summary>
        /// 获取当前位置
        /// </summary>
        /// <param name="cell"> cell</param>
        /// <returns> 位置 </returns>
        public static CellPosition GetCurrentPosition(AxCell cell)
        {
            // Built from three separate reads of the control, so the result is the current cell at
            // the time of the call.
            return new CellPosition()
            {
                Sheet = cell.GetCurSheet(),
                Col = cell.GetCurrentCol(),
                Row = cell.GetCurrentRow()
            };
        }

        /// <summary>
        /// 合并范围左上位置
        /// </summary>
        /// <param name="cell"> cell</param>
        /// <param name="position"> 位置 </param>
        /// <returns> 合并范围左上位置</returns>
        public static CellPosition GetMergeRangePostion(AxCell cell, CellPosition position)
        {
            // Top-left of the merged range around the position, or the position itself when it is
            // not merged.
            return GetMergeRangePosition(cell, position, MergeRangePositionDirection.TopLeft);
        }

        /// <summary>
        /// 合并范围左上位置
        /// </summary>
        /// <param name="cell"> cell</param>
        /// <param name="sheet">工作表</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <returns> 合并范围左上位置 </returns>
        public static CellPosition GetMergeRangePostion(AxCell cell, int sheet, int col, int row)
        {
            return GetMergeRangePostion(cell, new CellPosition { Sheet = sheet, Col = col, Row = row });
        }

        /// <summary>
        /// 合并范围右下位置
        /// </summary>
        /// <param name="cell"> cell</param>
        /// <param name="position"> 位置 </param>
        /// <returns> 合并范围右下位置 </returns>
        public static CellPosition GetMergeRangeEndPosition(AxCell cell, CellPosition position)
        {
            // Bottom-right of the merged range around the position, or the position itself when it
            // is not merged.
            return GetMergeRangePosition(cell, position, MergeRangePositionDirection.BottomRight);
        }

        /// <summary>
        /// 合并范围右下位置
        /// </summary>
        /// <param name="cell"> cell</param>
        /// <param name="sheet">工作表</param>
        /// <param name="col">列</param>
        /// <param name="row">col</param>
        /// <returns> 合并范围右下位置 </returns>
        public static CellPosition GetMergeRangeEndPosition(AxCell cell, int sheet, int col, int row)
        {
            return GetMergeRangeEndPosition(cell, new CellPosition { Sheet = sheet, Col = col, Row = row });
        }

        public static CellArea GetAreaOnPostion(AxCell cell, CellPosition position)
        {
            int startCol = 0;
            int startRow = 0;
            int endCol = 0;
            int endRow = 0;
            // Returns the merged range on the position's sheet when GetMergeRange2 returns 1.
            // Otherwise it returns a one-cell area at the position.
            if (cell.GetMergeRange2(position.Col, position.Row, ref startCol, ref startRow, ref endCol, ref endRow, position.Sheet) == 1)
            {
                return new CellArea
                {
                    Sheet = position.Sheet,
                    StartCol = startCol,
                    StartRow = startRow,
                    EndCol = endCol,
                    EndRow = endRow
                };
            }
            else
            {
                return new CellArea
                {
                    Sheet = position.Sheet,
                    StartCol = position.Col,
                    EndCol = position.Col,
                    StartRow = position.Row,
                    EndRow = position.Row
                };
            }
        }

        /// <summary>
        /// 合并范围有关的位置
        /// </summary>
        /// <param name="cell"> cell</param>
        /// <param name="position"> 位置 </param>
        /// <param name="direction">方向</param>
        /// <returns> 位置 </returns>
        public static CellPosition GetMergeRangePosition(AxCell cell, CellPosition position, MergeRangePositionDirection direction)
        {
            // A position whose sheet index is above the last sheet is returned unchanged, without
            // asking the control.
            var sheetTotalCount = cell.GetTotalSheets() - 1;
            bool positionNotExists = position.Sheet > sheetTotalCount;
            if (positionNotExists)
            {
                return position;
            }
            int startCol = 0, startRow = 0, endCol = 0, endRow = 0;
            // An unmerged position is also returned unchanged, as the same object. Callers may
            // receive their own instance back.
            if (cell.GetMergeRange2(position.Col, position.Row, ref startCol, ref startRow, ref endCol, ref endRow, position.Sheet) == 1)
            {
                switch (direction)
                {
                    case MergeRangePositionDirection.TopLeft:
                        return new CellPosition
                        {
                            Sheet = position.Sheet,
                            Row = startRow,
                            Col = startCol
                        };
                    case MergeRangePositionDirection.TopRight:
                        return new CellPosition
                        {
                            Sheet = position.Sheet,
                            Row = startRow,
                            Col = endCol
                        };
                    case MergeRangePositionDirection.BottomLeft:
                        return new CellPosition
                        {
                            Sheet = position.Sheet,
                            Row = endRow,
                            Col = startCol
                        };
                    case MergeRangePositionDirection.BottomRight:
                        return new CellPosition
                        {
                            Sheet = position.Sheet,
                            Row = endRow,
                            Col = endCol
                        };
                    default:
                        throw new ArgumentOutOfRangeException("direction");
                }
            }
            return position;
        }

        /// <summary>
        /// 获取尺寸
        /// </summary>
        /// <param name="cell"> cell</param>
        /// <param name="position"> 位置 </param>
        /// <returns> 尺寸 </returns>
        public static Size GetCellSize(AxCell cell, CellPosition position)
        {
            int startCol = 0;
            int startRow = 0;
            int endCol = 0;
            int endRow = 0;
            // Same result as GetPositionSize. The unmerged case reads one column width and one row
            // height directly instead of looping.
            if (cell.GetMergeRange2(position.Col, position.Row, ref startCol, ref startRow, ref endCol, ref endRow, position.Sheet) == 1)
            {
                int sumWidth = 0;
                for (int col = startCol; col <= endCol; col++)
                {
                    int width = cell.GetColWidth(1, col, position.Sheet);
                    sumWidth += width;
                }
                int sumHeight = 0;
                for (int row = startRow; row <= endRow; row++)
                {
                    int height = cell.GetRowHeight(1, row, position.Sheet);
                    sumHeight += height;
                }
                return new Size(sumWidth, sumHeight);
            }
            else
            {
                int width = cell.GetColWidth(1, position.Col, position.Sheet);
                int height = cell.GetRowHeight(1, position.Row, position.Sheet);
                return new Size(width, height);
            }
        }

        /// <summary>
        /// 获取单元格的距离（距离页面）
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <returns>单元格距离（距离页）</returns>
        public static Size GetCellDistanceOnPage(AxCell cell, CellPosition position)
        {
            int defineCol, defineRow;
            int startCol = 0, startRow = 0, endCol = 0, endRow = 0;
            // The offset is measured to the top-left of the merged range when the position is
            // merged.
            if (cell.GetMergeRange2(position.Col, position.Row, ref startCol, ref startRow, ref endCol, ref endRow, position.Sheet) == 1)
            {
                defineCol = startCol;
                defineRow = startRow;
            }
            else
            {
                defineCol = position.Col;
                defineRow = position.Row;
            }
            int width = 0;
            // The widths of the columns before the target are summed, starting at column 1, so
            // index 0 is not counted. For target column 3 the sum is the widths of columns 1 and
            // 2; for column 1 the sum is 0.
            for (int col = 1; col < defineCol; col++)
            {
                int colWidth = cell.GetColWidth(1, col, position.Sheet);
                width += colWidth;
            }
            int height = 0;
            for (int row = 1; row < defineRow; row++)
            {
                int rowHeight = cell.GetRowHeight(1, row, position.Sheet);
                height += rowHeight;
            }
            return new Size(width, height);
        }

        #endregion

        #region 面积

        /// <summary>
        /// 检查区域包含单元格
        /// </summary>
        /// <param name="area"> 区域</param>
        /// <param name="position"> 单元格 </param>
        /// <returns> 包含结果 </returns>
        public static bool CheckAreaIncludePostion(CellArea area, CellPosition position)
        {
            // All bounds are inclusive, and the position must be on the same sheet as the area.
            return area.Sheet == position.Sheet && area.StartCol <= position.Col && position.Col <= area.EndCol &&
                   area.StartRow <= position.Row && position.Row <= area.EndRow;
        }

        /// <summary>
        /// 检查区域包含区域
        /// </summary>
        /// <param name="area1"> 被包含的区域</param>
        /// <param name="area2"> 包含的区域 </param>
        /// <returns> 包含结果 </returns>
        public static bool CheckAreaIncludeArea(CellArea area1, CellArea area2)
        {
            // True when area2 lies inside area1 on the same sheet. Bounds are inclusive, so equal
            // areas count as included.
            return area1.Sheet == area2.Sheet &&
                area1.StartCol <= area2.StartCol && area2.EndCol <= area1.EndCol &&
                   area1.StartRow <= area2.StartRow && area2.EndRow <= area1.EndRow;
        }

        /// <summary>
        /// 检查区域相交
        /// </summary>
        /// <param name="area1"> 区域1</param>
        /// <param name="area2"> 区域2</param>
        /// <returns> 相交结果 </returns>
        public static bool CheckAreaOverlap(CellArea area1, CellArea area2)
        {
            // The areas overlap when they share the sheet and their column spans and row spans
            // both intersect. Bounds are inclusive, so columns 1-3 and 3-5 overlap at column 3.
            return area1.Sheet == area2.Sheet &&
                   (
                        (area2.EndCol >= area1.StartCol && area2.StartCol <= area1.EndCol) ||
                        (area1.EndCol >= area2.StartCol && area1.StartCol <= area2.EndCol)
                   ) &&
                   (
                       (area2.EndRow >= area1.StartRow && area2.StartRow <= area1.EndRow) ||
                       (area1.EndRow >= area2.StartRow && area1.StartRow <= area2.EndRow)
                   );
        }

        /// <summary>
        /// 获取选中的区域
        /// </summary>
        /// <param name="cell"> 区域</param>
        /// <returns> 区域 </returns>
        public static CellArea GetSelectedArea(AxCell cell)
        {
            int startCol = 0;
            int startRow = 0;
            int endCol = 0;
            int endRow = 0;
            // The selection's sheet is read separately from the current sheet, because
            // GetSelectRange gives only the corners.
            cell.GetSelectRange(ref startCol, ref startRow, ref endCol, ref endRow);
            return new CellArea
            {
                Sheet = cell.GetCurSheet(),
                StartCol = startCol,
                StartRow = startRow,
                EndCol = endCol,
                EndRow = endRow
            };
        }

        /// <summary>
        /// 获取区域变量的区域
        /// </summary>
        /// <param name="cell"> cell</param>
        /// <param name="areaVarName"> 区域变量 </param>
        /// <returns> 区域 </returns>
        public static CellArea GetAreaVarArea(AxCell cell, string areaVarName)
        {
            int startCol = 0, startRow = 0, endCol = 0, endRow = 0, sheet = 0;
            // Returns null when the control reports no area variable with that name.
            if (cell.GetAreaVar(areaVarName, ref startCol, ref startRow, ref endCol, ref endRow, ref sheet))
            {
                return new CellArea
                {
                    Sheet = sheet,
                    StartCol = startCol,
                    StartRow = startRow,
                    EndCol = endCol,
                    EndRow = endRow
                };
            }
            return null;
        }

        /// <summary>
        /// 取得区域内所有的单元格
        /// </summary>
        /// <param name="cell"> cell</param>
        /// <param name="area"> 区域 </param>
        /// <returns> 单位格列表 </returns>
        public static List<CellPosition> GetCellPositions(AxCell cell, CellArea area)
        {
            // Lists the cells of an area, with each merged range appearing once as its top-left
            // position. A null area gives an empty list.
            List<CellPosition> result = new List<CellPosition>();
            if (area == null)
            {
                return result;
            }
            int sheet = area.Sheet;
            // All cells are queued first in row-major order. The loop below then repeatedly takes
            // the head of the queue and removes every queued cell that the head's merged range
            // covers.
            List<CellPosition> cells = new List<CellPosition>();
            for (int row = area.StartRow; row <= area.EndRow; row++)
            {
                for (int col = area.StartCol; col <= area.EndCol; col++)
                {
                    cells.Add(new CellPosition { Sheet = sheet, Row = row, Col = col });
                }
            }
            while (true)
            {
                if (cells.Count == 0)
                {
                    break;
                }
                CellPosition cellPosition = cells[0];
                CellPosition checkingCellPosition;
                int startCol = 0; int startRow = 0; int endCol = 0; int endRow = 0;
                if (cell.GetMergeRange2(cellPosition.Col, cellPosition.Row, ref startCol, ref startRow, ref endCol,
                    ref endRow,
                    cellPosition.Sheet) == 1)
                {
                    checkingCellPosition = new CellPosition
                    {
                        Sheet = cellPosition.Sheet,
                        Row = startRow,
                        Col = startCol
                    };
                    for (int col = startCol; col <= endCol; col++)
                    {
                        for (int row = startRow; row <= endRow; row++)
                        {
                            // Cells are matched by row and column only, since every queued cell is
                            // on the same sheet.
                            var mathCellByRowAndCol = cells.FindItem(m => m.Row == row && m.Col == col);
                            if (mathCellByRowAndCol != null)
                            {
                                cells.Remove(mathCellByRowAndCol);
                            }
                        }
                    }
                    // The head is removed here if the range did not cover it, so every pass
                    // shrinks the queue and the loop ends.
                    if (cells.Contains(cellPosition))
                    {
                        cells.Remove(cellPosition);
                    }
                }
                else
                {
                    checkingCellPosition = cellPosition;
                    cells.RemoveAt(0);
                }
                result.Add(checkingCellPosition);
            }
            return result;
        }

        /// <summary>
        /// 获取所有放了东西的单元位置
        /// </summary>
        /// <param name="cell">cell</param>
        /// <param name="limitedSheet">限定工作表</param>
        /// <returns></returns>
        public static List<CellPosition> GetCellPositions(AxCell cell, int? limitedSheet = null)
        {
            // Collects positions from every sheet. limitedSheet restricts this to one sheet, and a
            // sheet index that does not exist gives an empty list.
            var cellPositions = new List<CellPosition>();
            var totalSheetCount = cell.GetTotalSheets();

            for (int i = 0; i < totalSheetCount; i++)
            {
                if ((!limitedSheet.HasValue) || limitedSheet.Value == i)
                {
                    var positions = GetSheetPositions(cell, i);
                    if (CollectionUtils.HasLength(positions))
                    {
                        cellPositions.AddRange(positions);
                    }
                }
            }
            return cellPositions;
        }

        /// <summary>
        /// 根据单元格变量获取单元格位置列表
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="cellVarNamePrefix">单元格变量名前缀</param>
        /// <returns></returns>
        public static List<CellPosition> GetCellPositionsByCellVarNamePrefix(AxCell cell, string cellVarNamePrefix)
        {
            List<CellPosition> cellPositions = new List<CellPosition>();
            var varCount = cell.GetVarCount();
            for (int i = 0; i < varCount; i++)
            {
                string varName = null;
                int varType = 0;
                // Only variables of type Cell whose names start with the prefix are kept. For each
                // one, the result of GetCellPositionByCellVar is added as it is.
                if(cell.EnumVar(i, ref varName, ref varType))
                {
                    var cellVarType = varType.Parse<VarType>();
                    if(cellVarType == VarType.Cell)
                    {
                        if(varName.StartsWith(cellVarNamePrefix))
                        {
                            cellPositions.Add(GetCellPositionByCellVar(cell, varName));
                        }
                    }
                }
            }
            return cellPositions;
        }

        /// <summary>
        /// 按单元格变量取得该单元格的位置 
        /// </summary>
        /// <param name="cell"> cell</param>
        /// <param name="cellVarName">游标变量名称 </param>
        /// <returns> 单元格位置 </returns>
        public static CellPosition GetCellPositionByCellVar(AxCell cell, string cellVarName)
        {
            if (string.IsNullOrEmpty(cellVarName))
            {
                return null;
            }
            int col = 0, row = 0, sheet = 0;
            // Returns null for a null or empty name, and also when the control has no cell
            // variable with that name.
            if (cell.GetCellVar(cellVarName, ref col, ref row, ref sheet))
            {
                return new CellPosition { Col = col, Row = row, Sheet = sheet };
            }
            return null;
        }

        /// <summary>
        /// 数单元格
        /// </summary>
        /// <param name="cell">cell</param>
        /// <param name="area">区域</param>
        /// <returns></returns>
        public static int CountCellAmount(AxCell cell, CellArea area)
        {
            // A merged range counts as one cell, because GetCellPositions collapses it.
            return GetCellPositions(cell, area)?.Count ?? 0;
        }

        /// <summary>
        /// 取得范围
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position1">位置1</param>
        /// <param name="position2">位置2</param>
        /// <returns>范围</returns>
        public static CellArea GetArea(AxCell cell, CellPosition position1, CellPosition position2)
        {
            // Returns the smallest area that covers both positions, with each position first
            // widened to its merged range. Position (2,3) merged over columns 2-4 of row 3 and an
            // unmerged position (1,5) give columns 1-4, rows 3-5. Positions on different sheets
            // throw.
            if (position1.Sheet != position2.Sheet)
            {
                throw new ArgumentException("position1.Sheet != position2.Sheet");
            }
            List<int> cols = new List<int>();
            List<int> rows = new List<int>();
            // 取得第一个位置的情况
            int col11 = 0, row11 = 0, col12 = 0, row12 = 0;
            if (cell.GetMergeRange2(position1.Col, position1.Row, ref col11, ref row11, ref col12, ref row12, 
                position1.Sheet) == 1)
            {
                cols.Add(col11);
                cols.Add(col12);
                rows.Add(row11);
                rows.Add(row12);
            }
            else
            {
                cols.Add(position1.Col);
                rows.Add(position1.Row);
            }
            // 取得第二个位置的情况
            int col21 = 0, row21 = 0, col22 = 0, row22 = 0;
            if (cell.GetMergeRange2(position2.Col, position2.Row, ref col21, ref row21, ref col22, ref row22, 
                position2.Sheet) == 1)
            {
                cols.Add(col21);
                cols.Add(col22);
                rows.Add(row21);
                rows.Add(row22);
            }
            else
            {
                cols.Add(position2.Col);
                rows.Add(position2.Row);
            }
            return new CellArea()
            {
                Sheet = position1.Sheet,
                StartCol = cols.Min(),
                StartRow = rows.Min(),
                EndCol = cols.Max(),
                EndRow = rows.Max()
            };
        }

        #endregion

        #region 查找

        // 按单元格中的内容查找 
        public static CellPosition FindFirstCellByText(AxCell cell, string target, bool contains = true, int? sheet = null)
        {
            // With a sheet, the whole sheet is searched; without one, only the current selection
            // is searched. Values are trimmed, empty cells are skipped, and the first match in
            // position order is returned. contains selects substring matching; otherwise the match
            // must be exact.
            IEnumerable<CellPosition> cellPositions;
            if (sheet != null)
                cellPositions = GetSheetPositions(cell, sheet.Value);
            else
                cellPositions = GetCellPositions(cell, GetSelectedArea(cell));
            foreach (var position in cellPositions)
            {
                var value = GetCellString(cell, position).Trim();
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }
                if ((contains && value.Contains(target)) || (!contains && value == target))
                    return position;
            }
            return null;
        }

        /// <summary>
        /// Without a sheet, all sheets are searched instead of the selection. Values are compared
        /// untrimmed. Every match is returned, in sheet then position order.
        /// </summary>
        public static List<CellPosition> FindAllCellsByText(AxCell cell, string target, bool contains = true, int? sheet = null)
        {
            var results = new List<CellPosition>();
            IEnumerable<CellPosition> cellPositions;
            if (sheet != null)
                cellPositions = GetSheetPositions(cell, sheet.Value);
            else
                cellPositions = GetCellPositions(cell);
            foreach (var position in cellPositions)
            {
                var value = GetCellString(cell, position);
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }
                if ((contains && value.Contains(target)) || (!contains && value == target))
                    results.Add(position);
            }
            return results;
        }

        #endregion

        #region 单元格文字

        #region 样式

        #region 字形

        /// <summary>
        /// 按单元样式获取格字形样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <returns>字形样式</returns>
        public static FontStyle GetFontStyle(AxCell cell, int sheet, int col, int row)
        {
            // The control's numeric style is mapped to the FontStyle enum through EnumUtils.Parse.
            return EnumUtils.Parse<FontStyle>(cell.GetCellFontStyle(col, row, sheet));
        }

        /// <summary>
        /// 按工作簿列行设置字形样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="style">字形样式</param>
        public static void SetFontStyle(AxCell cell, int sheet, int col, int row, FontStyle style)
        {
            cell.SetCellFontStyle(col, row, sheet, Convert.ToInt32(style));
        }

        /// <summary>
        /// 追加字形样式（不清除当前字形）
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="style">字形样式</param>
        public static void AppendFontStyle(AxCell cell, int sheet, int col, int row, FontStyle style)
        {
            // Reads the cell's current style, combines it with the new one through FlagAdd, and
            // writes the combined value back.
            FontStyle current = GetFontStyle(cell, sheet, col, row);
            FontStyle updated = current.FlagAdd(style);
            SetFontStyle(cell, sheet, col, row, updated);
        }

        /// <summary>
        /// 移除字形样式（不影响其他位置的字形）
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="style">字形样式</param>
        public static void RemoveFontStyle(AxCell cell, int sheet, int col, int row, FontStyle style)
        {
            // Reads the cell's current style, removes the given one through FlagRemove, and writes
            // the result back.
            FontStyle current = GetFontStyle(cell, sheet, col, row);
            FontStyle updated = current.FlagRemove(style);
            SetFontStyle(cell, sheet, col, row, updated);
        }

        /// <summary>
        /// 设置选中部分的字形样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="fontStyle">字形样式</param>
        public static void SelectedCellsSetFontStyle(AxCell cell, FontStyle fontStyle)
        {
            // Replaces the style of every selected cell with exactly fontStyle.
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                SetFontStyle(cell, sheet, col, row, fontStyle);
            });
        }

        /// <summary>
        /// 追加选中部分的字形样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="fontStyle">字形样式</param>
        public static void SelectedCellsAppendFontStyle(AxCell cell, FontStyle fontStyle)
        {
            // Adds the style to every selected cell, one read and one write per cell.
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                AppendFontStyle(cell, sheet, col, row, fontStyle);
            });
        }

        /// <summary>
        /// 移除选中部分的字形样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="fontStyle">字形样式</param>
        public static void SelectedCellsRemoveFontStyle(AxCell cell, FontStyle fontStyle)
        {
            // Removes the style from every selected cell, one read and one write per cell.
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                RemoveFontStyle(cell, sheet, col, row, fontStyle);
            });
        }

        #endregion

        #region 字体大小

        public static float GetFontSize(AxCell cell, int sheet, int col, int row)
        {
            // Sizes are read and written as floats, so fractional point sizes are passed through
            // unchanged.
            return cell.GetCellFontSize(col, row, sheet);
        }

        public static float GetFontSize(AxCell cell, CellPosition position)
        {
            return GetFontSize(cell, position.Sheet, position.Col, position.Row);
        }

        public static void SetFontSize(AxCell cell, int sheet, int col, int row, float fontSize)
        {
            cell.SetCellFontSize(col, row, sheet, fontSize);
        }

        public static void SetFontSize(AxCell cell, CellPosition position, float fontSize)
        {
            SetFontSize(cell, position.Sheet, position.Col, position.Row, fontSize);
        }

        /// <summary>
        /// 设置选中部分的字体大小
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="fontSize">字体大小</param>
        public static void SelectedCellsSetFontSize(AxCell cell, float fontSize)
        {
            // Applies the same size to every selected cell.
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                SetFontSize(cell, sheet, col, row, fontSize);
            });
        }

        #endregion

        #region 字体

        public static string GetFontFamily(AxCell cell, int sheet, int col, int row)
        {
            // The cell stores a font index, which is turned into a family name through
            // GetFontName.
            return cell.GetFontName(cell.GetCellFont(col, row, sheet));
        }

        public static string GetFontFamily(AxCell cell, CellPosition position)
        {
            return GetFontFamily(cell, position.Sheet, position.Col, position.Row);
        }

        public static void SetFontFamily(AxCell cell, int sheet, int col, int row, string fontFamily)
        {
            // The family name is turned into a font index with FindFontIndex before it is assigned
            // to the cell.
            cell.SetCellFont(col, row, sheet, cell.FindFontIndex(fontFamily, 1));
        }

        public static void SetFontFamily(AxCell cell, CellPosition position, string fontFamily)
        {
            SetFontFamily(cell, position.Sheet, position.Col, position.Row, fontFamily);
        }

        /// <summary>
        /// 设置选中部分的字体
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="fontFamily">字体名称</param>
        public static void SelectedCellsSetFontFamily(AxCell cell, string fontFamily)
        {
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                SetFontFamily(cell, sheet, col, row, fontFamily);
            });
        }

        #endregion

        #region 对齐

        /// <summary>
        /// 按单元样式获取格对齐样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <returns>对齐样式</returns>
        public static Align GetAlign(AxCell cell, int sheet, int col, int row)
        {
            // The control's numeric alignment is mapped to the Align enum through EnumUtils.Parse.
            return EnumUtils.Parse<Align>(cell.GetCellAlign(col, row, sheet));
        }

        /// <summary>
        /// 按工作簿列行设置对齐样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="align">对齐样式</param>
        private static void SetAlign(AxCell cell, int sheet, int col, int row, Align align)
        {
            // Private: callers outside go through SelectedCellsSetAlign or the Append and Remove
            // variants.
            cell.SetCellAlign(col, row, sheet, Convert.ToInt32(align));
        }

        /// <summary>
        /// 追加对齐样式（不清除当前对齐）
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="align">对齐样式</param>
        public static void AppendAlign(AxCell cell, int sheet, int col, int row, Align align)
        {
            // Reads the cell's current alignment, combines it through FlagAdd, and writes it back.
            Align current = GetAlign(cell, sheet, col, row);
            Align updated = current.FlagAdd(align);
            SetAlign(cell, sheet, col, row, updated);
        }

        /// <summary>
        /// 移除对齐样式（不影响其他位置的对齐）
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="align">对齐样式</param>
        public static void RemoveAlign(AxCell cell, int sheet, int col, int row, Align align)
        {
            // Reads the cell's current alignment, removes the given value through FlagRemove, and
            // writes it back.
            Align current = GetAlign(cell, sheet, col, row);
            Align updated = current.FlagRemove(align);
            SetAlign(cell, sheet, col, row, updated);
        }

        /// <summary>
        /// 设置选中部分的对齐样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="align">对齐样式</param>
        public static void SelectedCellsSetAlign(AxCell cell, Align align)
        {
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                SetAlign(cell, sheet, col, row, align);
            });
        }

        /// <summary>
        /// 追加选中部分的对齐样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="align">对齐样式</param>
        public static void SelectedCellsAppendAlign(AxCell cell, Align align)
        {
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                AppendAlign(cell, sheet, col, row, align);
            });
        }

        /// <summary>
        /// 移除选中部分的对齐样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="align">对齐样式</param>
        public static void SelectedCellsRemoveAlign(AxCell cell, Align align)
        {
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                RemoveAlign(cell, sheet, col, row, align);
            });
        }

        #endregion

        #region 文字

        /// <summary>
        /// 按单元样式获取格文字样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <returns>文字样式</returns>
        public static TextStyle GetTextStyle(AxCell cell, int sheet, int col, int row)
        {
            // The control's numeric text style is mapped to the TextStyle enum through
            // EnumUtils.Parse.
            return EnumUtils.Parse<TextStyle>(cell.GetCellTextStyle(col, row, sheet));
        }

        /// <summary>
        /// 设置格文字样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="style">文字样式</param>
        public static void SetTextStyle(AxCell cell, int sheet, int col, int row, TextStyle style)
        {
            cell.SetCellTextStyle(col, row, sheet, Convert.ToInt32(style));
        }

        /// <summary>
        /// 设置选中部分的文字样式
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="style">文字样式</param>
        public static void SelectedCellsSetTextStyle(AxCell cell, TextStyle style)
        {
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                SetTextStyle(cell, sheet, col, row, style);
            });
        }

        #endregion

        #region 背景颜色

        /// <summary>
        /// 设置单元格为透明背景
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="area"></param>
        public static void SetEmptyBackgroundColor(AxCell cell, CellArea area)
        {
            // Index -1 is the transparent value that GetCellBackgroundColor reads back as
            // Color.Empty. Every cell of the rectangle is set, including cells inside merged
            // ranges.
            int sheetIndex = area.Sheet;
            for (int col = area.StartCol; col <= area.EndCol; col++)
            {
                for (int row = area.StartRow; row <= area.EndRow; row++)
                {
                    cell.SetCellBackColor(col, row, sheetIndex, -1);
                }
            }
        }

        /// <summary>
        /// 获取背景色
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <returns>颜色</returns>
        public static Color GetCellBackgroundColor(AxCell cell, CellPosition position)
        {
            int colorIndex = cell.GetCellBackColor(position.Col, position.Row, position.Sheet);
            // Any other index is looked up in the control's palette and unpacked with
            // GetColorFromRBG.
            if (colorIndex == -1) // -1代表该区域是透明的
            {
                return Color.Empty;
            }
            else
            {
                int color = cell.GetColor(colorIndex);
                return GetColorFromRBG(color);
            }

        }

        public static void SetEmptyBackgroundColor(AxCell cell, CellPosition position)
        {
            cell.SetCellBackColor(position.Col, position.Row, position.Sheet, -1);
        }

        /// <summary>
        /// 设置背景色
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="area">区域</param>
        /// <param name="color">颜色</param>
        public static void SetBackgroundColor(AxCell cell, CellArea area, Color color)
        {
            // Only Color.Empty itself maps to the transparent index -1. Other fully transparent
            // colours are not equal to it, so they are looked up in the palette with their alpha
            // dropped. The index is computed once and applied to every cell.
            int colorIndex = color == Color.Empty
                ? -1
                : cell.FindColorIndex(GetRGBFromColor(color), 1);
            int sheetIndex = area.Sheet;
            for (int col = area.StartCol; col <= area.EndCol; col++)
            {
                for (int row = area.StartRow; row <= area.EndRow; row++)
                {
                    cell.SetCellBackColor(col, row, sheetIndex, colorIndex);
                }
            }
        }

        /// <summary>
        /// 设置选中部分的字体背景颜色
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <param name="color">颜色</param>
        public static void SetBackgroundColor(AxCell cell, CellPosition position, Color color)
        {
            // Same colour mapping as the area overload, applied to one cell.
            int colorIndex = color == Color.Empty
                ? -1
                : cell.FindColorIndex(GetRGBFromColor(color), 1);
            cell.SetCellBackColor(position.Col, position.Row, position.Sheet, colorIndex);
        }

        /// <summary>
        /// 设置背景色
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="color">颜色</param>
        public static void SetBackgroundColor(AxCell cell, int sheet, int col, int row, Color color)
        {
            SetBackgroundColor(cell, new CellPosition { Sheet = sheet, Row = row, Col = col }, color);
        }

        /// <summary>
        /// 设置选中部分的背景色
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="color">颜色</param>
        public static void SelectedCellsSetBackgroundColor(AxCell cell, Color color)
        {
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                SetBackgroundColor(cell, sheet, col, row, color);
            });
        }

        #endregion

        #region 文字颜色

        /// <summary>
        /// 设置文字颜色
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <param name="color">颜色</param>
        public static void SetTextColor(AxCell cell, CellPosition position, Color color)
        {
            SetTextColor(cell, position.Sheet, position.Col, position.Row, color);
        }

        /// <summary>
        /// 设置设置文字颜色
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="color">颜色</param>
        public static void SetTextColor(AxCell cell, int sheet, int col, int row, Color color)
        {
            // When FindColorIndex returns -1, the cell's text colour is left unchanged. Alpha is
            // dropped by GetRGBFromColor.
            int colorIndex = cell.FindColorIndex(GetRGBFromColor(color), 1);
            if (colorIndex != -1)
            {
                cell.SetCellTextColor(col, row, sheet, colorIndex);
            }
        }

        /// <summary>
        /// 设置选中部分的文字颜色
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="color">颜色</param>
        public static void SelectedCellsSetTextColor(AxCell cell, Color color)
        {
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                // Cells whose colour lookup fails are skipped one by one, as in SetTextColor.
                SetTextColor(cell, sheet, col, row, color);
            });
        }

        #endregion

        /// <summary>
        /// 设置是否启用下标和上标
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <param name="enabled">是否启用</param>
        public static void SetCellEnableSubSup(AxCell cell, CellPosition position, bool enabled)
        {
            cell.SetCellEnableSubSup(position.Col, position.Row, position.Sheet, enabled);
        }

        #endregion

        #region 该工作簿的这些格

        #region 网格线

        /// <summary>
        /// 获得当前工作簿的网格线
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <returns>网格线状态</returns>
        public static bool GetGridLineState(AxCell cell, int sheet)
        {
            // Only a state value of exactly 1 counts as shown.
            return cell.GetGridLineState(sheet) == 1;
        }

        /// <summary>
        /// 设置当前工作簿的网格线
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="show">是否显示</param>
        public static void SetGridLineState(AxCell cell, int sheet, bool show)
        {
            // The flag is sent as 1 or 0 before the sheet index.
            cell.ShowGridLine(show ? 1 : 0, sheet);
        }

        #endregion

        #endregion

        #region 该工作集的这些格

        #region 输入类型

        /// <summary>
        /// 按当前格获取当前格输入类型
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <returns>输入类型</returns>
        public static InputType GetCurrentCellInputType(AxCell cell)
        {
            // Reads the input type of the cell the control reports as current.
            return GetCurrentFormat(cell, (sheet, col, row) => GetInputType(cell, sheet, col, row));
        }

        /// <summary>
        /// 按单元样式获取格输入类型
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <returns>输入类型</returns>
        public static InputType GetInputType(AxCell cell, int sheet, int col, int row)
        {
            return EnumUtils.Parse<InputType>(cell.GetCellInput(col, row, sheet));
        }

        /// <summary>
        /// 设置格输入类型
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="type">输入类型</param>
        public static void SetInputType(AxCell cell, int sheet, int col, int row, InputType type)
        {
            // The input type is sent as its enum number.
            cell.SetCellInput(col, row, sheet, Convert.ToInt32(type));
        }

        /// <summary>
        /// 设置选中部分的输入类型
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="type">字体输入类型</param>
        public static void SelectedCellsSetInputType(AxCell cell, InputType type)
        {
            SelectedCellsDoAction(cell, (sheet, col, row) =>
            {
                SetInputType(cell, sheet, col, row, type);
            });
        }

        #endregion

        #endregion

        #endregion

        #region 编辑
        #region 撤销与重做

        /// <summary>
        /// One flag for the whole process, not per control. It becomes true after any UnDo and
        /// false after any ClearUnDo, and CanRedo simply returns it.
        /// </summary>
        private static bool _redo = false;
        /// <summary>
        /// 清除之前的所有撤销
        /// </summary>
        /// <param name="cell">操作实例</param>
        public static void ClearUnDo(AxCell cell)
        {
            // Clearing the control's undo history also turns the redo flag off.
            _redo = false;
            cell.DiscardUndo();
        }

        /// <summary>
        /// 重做操作
        /// </summary>
        /// <param name="cell">操作实例</param>
        public static void ReDo(AxCell cell)
        {
            // Redo does not change the flag, so CanRedo stays true after redoing.
            cell.Redo();
        }

        /// <summary>
        /// 撤销操作
        /// </summary>
        /// <param name="cell">操作实例</param>
        public static void UnDo(AxCell cell)
        {
            cell.Undo();
            // The flag is set after Undo returns, whether or not there was anything to undo.
            _redo = true;
        }

        /// <summary>
        /// 获取重做是否可用
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <returns>重做是否可用</returns>
        public static bool CanRedo(AxCell cell)
        {
            // The cell argument is not consulted; the answer is the shared static flag.
            return _redo;
        }

        /// <summary>
        /// 获取撤销是否可用
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <returns>撤销是否可用</returns>
        public static bool CanUndo(AxCell cell)
        {
            // Unlike CanRedo, this asks the control, and only a state of exactly 1 counts as
            // available.
            return cell.GetUndoState() == 1;
        }
        #endregion

        #endregion

        #region 视图

        /// <summary>
        /// 更改当前表格的显示的缩放比例
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="scale">缩放比例</param>
        public static void SetCurrentSheetScreenScale(AxCell cell, double scale)
        {
            int currentSheetIndex = cell.GetCurSheet();
            // Only the current sheet's scale changes.
            cell.SetScreenScale(currentSheetIndex, scale);
        }

        /// <summary>
        /// 设置标尺显示
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="display">是否显示</param>
        public static void SetRulerStatus(AxCell cell, bool display)
        {
            // Applies to every sheet and switches both the side labels and the top labels
            // together.
            for (int i = 0; i < cell.GetTotalSheets(); i++)
            {
                cell.ShowSideLabel(display ? 1 : 0, i);
                cell.ShowTopLabel(display ? 1 : 0, i);
            }
        }

        /// <summary>
        /// 检查是否改动过
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <returns>改动结果</returns>
        public static bool CheckModified(AxCell cell)
        {
            // Only a result of exactly 1 counts as modified.
            return cell.IsModified() == 1;
        }

        /// <summary>
        /// 设置是否改动
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="modified">改动标识</param>
        public static void SetModified(AxCell cell, bool modified)
        {
            cell.SetModified(modified ? 1 : 0);
        }

        #endregion

        #region 序列化与反序列化

        /// <summary>
        /// 获取Cell文档内容
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <returns>文档Byte流</returns>
        public static byte[] GetContent(AxCell cell)
        {
            object objContent = null;
            // SaveToBuffer fills the object reference with the document, which is then cast to a
            // byte array.
            cell.SaveToBuffer(ref objContent);
            return (byte[])objContent;
        }

        /// <summary>
        /// 设置Cell文档
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="content">文档Byte流</param>
        public static void SetContent(AxCell cell, byte[] content)
        {
            // Replaces the control's document with the given bytes.
            cell.ReadFromBuffer(content);
        }

        /// <summary>
        /// 获取保存在单元格中的文档数据流（单元格文字为Base64编码的文档内容）
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">保存数据流的单元格</param>
        /// <returns>文档Byte流；单元格为空或不是Base64文字时为null</returns>
        public static byte[] GetCellDataStream(AxCell cell, CellPosition position)
        {
            // A null position gives null through GetCellString. The text is trimmed before
            // decoding, so surrounding spaces do not break the Base64 parse.
            var text = GetCellString(cell, position)?.Trim();
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            try
            {
                return Convert.FromBase64String(text);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取空白的Cell
        /// </summary>
        /// <returns>NewCell的文档内容</returns>
        public static byte[] GetBlankCellContent()
        {
            // The blank document is built once with a throw-away control, disposed by the using
            // block, and cached. Later calls return the same array instance, so changing its bytes
            // changes what every later caller gets.
            if (_blankCellContent == null)
            {
                using (AxCell cell = CreateCell())
                {
                    _blankCellContent = CellUtils.GetContent(cell);
                }
            }
            return _blankCellContent;
        }

        /// <summary>
        /// Cache for GetBlankCellContent; null until the first call.
        /// </summary>
        private static byte[] _blankCellContent = null;
        #endregion

        #region IO操作

        /// <summary>
        /// 获取根据单元格变量名获取单元格内容
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="cellVarName">单元格变量名</param>
        /// <returns>内容值</returns>
        public static string GetCellStringByCellVar(AxCell cell, string cellVarName)
        {
            int col = 0, row = 0, sheet = 0;
            // Returns null when the control has no cell variable with that name.
            if (cell.GetCellVar(cellVarName, ref col, ref row, ref sheet))
            {
                return cell.GetCellString(col, row, sheet);
            }
            return null;
        }

        /// <summary>
        /// 获取单元格内容
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <returns>内容值</returns>
        public static string GetCellString(AxCell cell, CellPosition position)
        {
            // A null position returns null before the control is called.
            if (position == null)
            {
                return null;
            }
            return cell.GetCellString(position.Col, position.Row, position.Sheet);
        }

        public static string GetCellStringInEditing(AxCell cell, CellPosition position)
        {
            if (position == null)
            {
                return null;
            }
            // Uses the control's GetCellString2 instead of GetCellString. A null position gives
            // null, as in GetCellString.
            return cell.GetCellString2(position.Col, position.Row, position.Sheet);
        }

        /// <summary>
        /// 设置根据单元格变量名设置单元格内容
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="cellVarName">单元格变量名</param>
        /// <param name="content">单元格内容</param>
        public static void SetCellStringByCellVar(AxCell cell, string cellVarName, string content)
        {
            // A null or empty name, or a name the control does not know, is ignored without error.
            if (string.IsNullOrEmpty(cellVarName))
            {
                return;
            }
            int col = 0, row = 0, sheet = 0;
            if (cell.GetCellVar(cellVarName, ref col, ref row, ref sheet))
            {
                SetCellString(cell, new CellPosition { Col = col, Row = row, Sheet = sheet }, content);
            }
        }

        /// <summary>
        /// 设置单元格内容
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <param name="content">单元格内容</param>
        public static void SetCellString(AxCell cell, CellPosition position, string content)
        {
            // Null content is written as an empty string.
            cell.SetCellString(position.Col, position.Row, position.Sheet, content ?? string.Empty);
        }

        /// <summary>
        /// 获取当前选择工作簿的表格内容
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheet">工作簿</param>
        /// <returns>单元格内容集合</returns>
        public static string[,] GetCellStrings(AxCell cell, int sheet)
        {
            int rowCount = cell.GetRows(sheet);
            int columnCount = cell.GetCols(sheet);
            // The array is indexed [row, column] and covers indexes 0 to count - 1 in each
            // direction, so index 0 is included.
            string[,] result = new string[rowCount, columnCount];

            // 每行数据
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                // 取出行中的每一格
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    string value = cell.GetCellString(columnIndex, rowIndex, sheet);
                    result[rowIndex, columnIndex] = value;
                }
            }
            return result;
        }

        /// <summary>
        /// 设置当前选择工作簿的表格内容
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="sheet">工作簿</param>
        /// <param name="values">单元格值</param>
        /// <param name="checkCellAmountSame">检查单元格数量是否一致</param>
        /// <returns>是否更改成功</returns>
        public static bool SetCellStrings(AxCell cell, int sheet, string[,] values, bool checkCellAmountSame = false)
        {
            // A null array or one with a zero dimension throws ArgumentNullException.
            if (values == null || values.GetLength(0) == 0 || values.GetLength(1) == 0)
            {
                throw new ArgumentNullException("values");
            }

            int rowCount = cell.GetRows(sheet);
            int columnCount = cell.GetCols(sheet);
            // With checkCellAmountSame, any size mismatch returns false before anything is
            // written.
            if (checkCellAmountSame)
            {
                if (rowCount != values.GetLength(0) || columnCount != values.GetLength(1))
                {
                    return false;
                }
            }

            // Without the check, only the overlap of the two sizes is written. A 10 x 5 sheet with
            // 3 x 8 values gets rows 0-2 and columns 0-4, and the rest of the sheet is untouched.
            // Null values are written as empty strings.
            for (int row = 0; row < Math.Min(rowCount, values.GetLength(0)); row++)
            {
                for (int col = 0; col < Math.Min(columnCount, values.GetLength(1)); col++)
                {
                    string value = values[row, col] ?? string.Empty;
                    cell.SetCellString(col, row, sheet, value);
                }
            }
            return true;
        }

        /// <summary>
        /// 设置单元格批注
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <param name="content">批注内容</param>
        public static void SetCellNote(AxCell cell, CellPosition position, string content)
        {
            // Null content is written as an empty string, as SetCellString does.
            cell.SetCellNote(position.Col, position.Row, position.Sheet, content ?? string.Empty);
        }

        /// <summary>
        /// 获取单元格批注
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">单元格位置</param>
        /// <returns>批注内容</returns>
        public static string GetCellNote(AxCell cell, CellPosition position)
        {
            // A null position returns null before the control is called.
            if (position == null)
            {
                return null;
            }
            return cell.GetCellNote(position.Col, position.Row, position.Sheet);
        }

        public static CellType GetCellType(AxCell cell, int col, int row, int sheet)
        {
            // The control's numeric cell type is mapped to CellType through EnumUtils.Parse.
            return EnumUtils.Parse<CellType>(cell.GetCellType(col, row, sheet));
        }

        public static CellType GetCellType(AxCell cell, CellPosition position)
        {
            return EnumUtils.Parse<CellType>(cell.GetCellType(position.Col, position.Row, position.Sheet));
        }

        /// <summary>
        /// 取得打勾的情况
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="sheet">工作簿</param>
        /// <returns>打勾情况</returns>
        public static bool GetCheckStatus(AxCell cell, int col, int row, int sheet)
        {
            // A check-box cell's state is its numeric value, and only exactly 1 counts as checked.
            return cell.GetCellDouble(col, row, sheet) == 1;
        }

        public static bool GetCheckStatus(AxCell cell, CellPosition position)
        {
            return GetCheckStatus(cell, position.Col, position.Row, position.Sheet);
        }

        /// <summary>
        /// 取得打勾的情况
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="sheet">工作簿</param>
        /// <returns>打勾情况</returns>
        public static bool GetCheckStatusInEditing(AxCell cell, int col, int row, int sheet)
        {
            // Same test as GetCheckStatus, read through GetCellDouble2.
            return cell.GetCellDouble2(col, row, sheet) == 1;
        }

        public static bool GetCheckStatusInEditing(AxCell cell, CellPosition position)
        {
            return GetCheckStatusInEditing(cell, position.Col, position.Row, position.Sheet);
        }

        /// <summary>
        /// 设置打勾情况
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="sheet">工作簿</param>
        /// <param name="status">打勾情况</param>
        public static void SetCheckStatus(AxCell cell, int col, int row, int sheet, bool status)
        {
            // The state is stored as the number 1 or 0.
            cell.SetCellDouble(col, row, sheet, status ? 1 : 0);
        }

        #endregion

        #region ExcelIO操作

        /// <summary>
        /// 导入Excel
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="fileName">Excal文件路径（含文件名）</param>
        public static void ImportExcel(AxCell cell, string fileName)
        {
            cell.ImportExcelFile(fileName);
            // The control is marked modified after the import.
            cell.SetModified(1);
        }

        public static PrintParaModel GetPrintPara(AxCell cell, int sheet)
        {
            // The requested sheet is made current only to read its parameters, and the original
            // sheet is restored before returning.
            int currentSheet = cell.GetCurSheet();
            cell.SetCurSheet(sheet);
            // The value is decoded as bit flags 8, 4, 2 and 1. For example, 13 gives hidden,
            // 3D and table lines set.
            int value = cell.GetPrintPara();
            var itemValue = new PrintParaModel
            {
                PrintWithHideCell = (value & 8) == 8,
                Print3D = (value & 4) == 4,
                PrintWithSigleColor = (value & 2) == 2,
                PrintTableLine = (value & 1) == 1
            };
            cell.SetCurSheet(currentSheet);
            return itemValue;
        }

        public static void SetPrintPara(AxCell cell, PrintParaModel para)
        {
            // The flags are sent in the order table line, single colour, 3D, hidden cells. No
            // sheet is selected here.
            cell.PrintPara(para.PrintTableLine ? 1 : 0, para.PrintWithSigleColor ? 1 : 0, para.Print3D ? 1 : 0, para.PrintWithHideCell ? 1 : 0);
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="fileName">Excel文件路径（含文件名）</param>
        public static void ExportExcel(AxCell cell, string fileName, bool color=true)
        {
            // Works on a pooled copy loaded from the document's bytes, so the caller's control is
            // not changed by the edits below.
            byte[] buffer = GetContent(cell);
            AxCell cc = GetCell(buffer);

            var totalSheetCount = cc.GetTotalSheets();
            for (int sheet = 0; sheet < totalSheetCount; sheet++)
            {
                // Side and top labels are switched on in the copy before export.
                cc.ShowSideLabel(1, sheet);
                cc.ShowTopLabel(1, sheet);
                int col2 = cc.GetCols(sheet);
                int row2 = cc.GetRows(sheet);
                // The positions span 1 to the column and row counts, with merged ranges collapsed.
                var cellPositions = GetCellPositions(cc, new CellArea()
                {
                    StartCol = 1,
                    StartRow = 1,
                    EndCol = col2,
                    EndRow = row2,
                    Sheet = sheet
                });
                foreach (var cellPosition in cellPositions)
                {
                    if (GetCellType(cc, cellPosition.Col, cellPosition.Row, cellPosition.Sheet) ==
                            CellType.CheckBox)
                    {
                        var state = GetCheckStatusInEditing(cc, cellPosition.Col, cellPosition.Row, cellPosition.Sheet);
                        // Check-box cells become the text "√" or "□", based on the checked state
                        // read through GetCheckStatusInEditing.
                        cc.SetCellString(cellPosition.Col, cellPosition.Row, cellPosition.Sheet, state? "√":"□");
                    }
                    // For a monochrome export, each position gets a transparent background and
                    // black text.
                    if (!color)
                    {
                        SetEmptyBackgroundColor(cc, cellPosition);
                        SetTextColor(cc,cellPosition,Color.Black);
                    }
                }
            }
            cc.ExportExcelFile(fileName);
            // The copy goes back to the pool still holding the edited document.
            Release(cc);
        }

        /// <summary>
        /// 导出Pdf
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="fileName">Excel文件路径（含文件名）</param>
        /// <param name="color">颜色</param>
        public static void ExportPdf(AxCell cell, string fileName, bool color)
        {
            // With the named PDF printer installed, export goes through the printer. Without it,
            // the control's own PDF export is used.
            var printerList = PrinterSettings.InstalledPrinters.Mapping(m=> m.ToString());
            bool hasMicrosoftPrinter = printerList.Contains(MicrosoftPrinter);
            if (!hasMicrosoftPrinter)
            {
                ExportPdfInner(cell, fileName, color);
                return;
            }
            try
            {
                ExportPdfPrinter(cell, fileName,color);
            }
            catch (COMException e)
            {
                // Only this one COM error code falls back to the control's own exporter; every
                // other COM error is rethrown.
                if (e.ErrorCode == -2147352573)
                {
                    ExportPdfInner(cell, fileName, color);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 直接导出Pdf
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="fileName">Excel文件路径（含文件名）</param>
        /// <param name="color">颜色</param>
        private static void ExportPdfInner(AxCell cell, string fileName, bool color)
        {
            // Exports to a GUID-named file in the template folder, then copies that file over
            // fileName and deletes it.
            string templatePath = ComputerUtils.GetTemplatePath();
            var tempFilePath = Path.Combine(templatePath, $"{Guid.NewGuid()}.pdf");
            // 这样在设置上不会冲掉其他工作簿的设置
            for (int i = 0; i < cell.GetTotalSheets(); i++)
            {
                // Each sheet is made current so that its own print parameters are rewritten. After
                // the loop the last sheet stays current.
                cell.SetCurSheet(i);
                int value = cell.GetPrintPara();
                // The flags are peeled off by subtracting 8, 4 and 2 when the value reaches them.
                // printFormat is computed, but the colour argument always comes from the color
                // parameter.
                int print3D = (value >= 8) ? 1 : 0;
                if (value >= 8) value -= 8;
                int printHideRegion = (value >= 4) ? 1 : 0;
                if (value >= 4) value -= 4;
                int printFormat = (value >= 2) ? 1 : 0;
                if (value >= 2) value -= 2;
                int printBorder = (value > 0) ? 1 : 0;
                // The arguments go as border, colour flag (0 for colour, 1 otherwise), hidden
                // region, 3D.
                cell.PrintPara(printBorder, color ? 0 : 1, printHideRegion, print3D);
            }

            cell.ExportPdfFile(tempFilePath, -1, 0, cell.GetTotalSheets());
            // The copy overwrites an existing file at fileName.
            File.Copy(tempFilePath, fileName, true);
            File.Delete(tempFilePath);
        }

        /// <summary>
        /// 通过打印导出Pdf
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="fileName"></param>
        /// <param name="color"></param>
        /// <param name="printerName"></param>
        private static void ExportPdfPrinter(AxCell cell, string fileName, bool color, string printerName = MicrosoftPrinter)
        {
            // Prints each sheet through a PDF printer driver into its own file inside a fresh
            // GUID-named folder under the template path. It merges the files when there are
            // several, copies the result to fileName, and deletes the temporary PDFs.
            string templatePath = ComputerUtils.GetTemplatePath();
            string directory = Path.Combine(templatePath, Guid.NewGuid().ToString());
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            // 这样在设置上不会冲掉其他工作簿的设置
            for (int i = 0; i < cell.GetTotalSheets(); i++)
            {
                // Each sheet is made current in turn so its print parameters are rewritten with
                // the colour choice. Afterwards the last sheet stays current.
                cell.SetCurSheet(i);
                int value = cell.GetPrintPara();
                int print3D = (value >= 8) ? 1 : 0;
                if (value >= 8) value -= 8;
                int printHideRegion = (value >= 4) ? 1 : 0;
                if (value >= 4) value -= 4;
                int printFormat = (value >= 2) ? 1 : 0;
                if (value >= 2) value -= 2;
                int printBorder = (value > 0) ? 1 : 0;
                cell.PrintPara(printBorder, color ? 0 : 1, printHideRegion, print3D);
            }
            List<string> files = new List<string>();
            {
                int sleepTime = 100;
                for (int i = 0; i < cell.GetTotalSheets(); i++)
                {
                    var sheetTempPath = Path.Combine(directory, $"{i}.pdf");
                    // The sheet's page count c is passed along with the sheet index and the
                    // printer name.
                    int c = cell.PrintGetPages(i);//该工作簿共有页数
                    var now = DateTime.Now;
                    cell.ExportPdfByPrinter(sheetTempPath, i, 0, c, printerName);

                    //等待pdf创建完成
                    bool hasCreateOver = false;
                    // The file may not exist yet when ExportPdfByPrinter returns, so the loop
                    // checks for it up to 100 times at 100 ms, about 10 seconds. If the file never
                    // appears, it throws with the elapsed time and the path.
                    for (int j = 0; j < 100; j++)
                    {
                        if (File.Exists(sheetTempPath))
                        {
                            hasCreateOver = true;
                            break;
                        }
                        Thread.Sleep(sleepTime);
                    }

                    if (!hasCreateOver)
                    {
                        var end = DateTime.Now;
                        throw new Exception(
                            $"导出PDF超时，工作表:{i}，耗时:{(end - now).TotalSeconds:F2}秒，路径:{sheetTempPath}");
                    }
                    else
                    {
                        // Opening the file for reading and writing is tried up to 100 times at 50
                        // ms, to wait for the writer to finish. After the last failure the method
                        // simply continues.
                        for (int j = 0; j < 100; j++)
                        {
                            try
                            {
                                using var fileStreamTest = new FileStream(sheetTempPath, FileMode.Open, FileAccess.ReadWrite);
                                break;
                            }
                            catch
                            {
                                Thread.Sleep(50);
                            }
                        }
                    }
                    files.Add(sheetTempPath);
                }
            }

            string newPath;
            // A single sheet's file is used directly. Otherwise every page of every file is
            // appended in sheet order into one document.
            if (files.Count == 1)
                newPath = files[0];
            else
            {
                newPath = Path.Combine(directory, "mg.pdf");
                using (Document doc = new Document())
                {
                    PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(newPath, FileMode.Create));
                    doc.Open();
                    foreach (var singleFilePath in files)
                    {
                        PdfReader reader = new PdfReader(singleFilePath);
                        int pageCount = reader.NumberOfPages;
                        for (int i = 1; i <= pageCount; i++)
                        {
                            iTextSharp.text.Rectangle pageSize = reader.GetPageSize(i);
                            // SetPageSize comes before NewPage because iTextSharp applies the size
                            // to the page that NewPage starts, so each page keeps the size of its
                            // source page.
                            doc.SetPageSize(pageSize);
                            doc.NewPage();
                            PdfImportedPage page = writer.GetImportedPage(reader, i);
                            // The imported page is drawn at the origin of a page of the same size,
                            // so it fills that page exactly.
                            writer.DirectContent.AddTemplate(page, 0, 0);
                        }
                    }
                    doc.Close();
                }
                // The merged file is added to files so the cleanup loop deletes it too.
                files.Add(newPath);
            }
            File.Copy(newPath, fileName, true);
            foreach(var tempFile in files)
            {
                try
                {
                    // Each failed delete is ignored, so one locked file does not stop the rest
                    // from being removed. The GUID folder itself is left in place.
                    File.Delete(tempFile);
                }
                catch { }
            }
        }
        #endregion

        #region 文档表操作

        #region 文档模板

        /// <summary>
        /// 合并文档
        /// </summary>
        /// <param name="cellDatas">文档数组(第一个为先插入的文档)</param>
        /// <returns>合体后的文档</returns>
        public static byte[] MergeCell(List<byte[]> cellDatas)
        {
            // Joins documents by appending every sheet of the later documents after the first, in
            // list order. Null or empty input throws. One pooled control does all the work and is
            // released at the end.
            if (cellDatas == null || cellDatas.Count <= 0)
            {
                throw new ArgumentNullException("cellDatas");
            }
            List<string> tempFilePaths = new List<string>();
            AxCell cell = CellUtils.GetCell(null);

            // 产生临时文件
            if (cellDatas.Count > 1)
            {
                foreach (var buffer in cellDatas.Skip(1))
                {
                    // Each later document is loaded into the shared control, has its password
                    // cleared, and is written to a temporary .cll file.
                    CellUtils.SetContent(cell, buffer);
                    cell.SetFilePassword("");
                    // 要先保存成文件，否则汇总会出问题
                    string tempFilePath = Path.Combine(ComputerUtils.GetTemplatePath(), $"cell_data_{Guid.NewGuid()}.cll");
                    cell.SaveFile(tempFilePath, 1);
                    tempFilePaths.Add(tempFilePath);
                }
            }

            // The first document is loaded only after the others are saved, because the same
            // control was used to write them. The temporary files are then appended in order.
            CellUtils.SetContent(cell, cellDatas[0]);
            if (tempFilePaths?.Count > 0)
            {
                foreach (var tempFilePath in tempFilePaths)
                {
                    cell.AppendSheetFromFile(tempFilePath, 0, -1);
                }
            }

            byte[] result = CellUtils.GetContent(cell);
            // The control is released before the temporary files are deleted, and the merged bytes
            // were read out before the release.
            CellUtils.Release(cell);

            foreach (var tempFilePath in tempFilePaths)
            {
                File.Delete(tempFilePath);
            }
            return result;
        }

        /// <summary>
        /// 合并Cell文件
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="cell2">合并文件</param>
        public static void MergeSheet(AxCell cell, AxCell cell2)
        {
            // Clears cell2's file password, saves cell2 to a temporary .cll file, and appends all
            // of its sheets to cell. cell2 keeps the cleared password afterwards, and a failure to
            // delete the temporary file is ignored.
            string tempfilePassword = "";
            string tempFilePath = Path.Combine(ComputerUtils.GetTemplatePath(), $"cell_data_{Guid.NewGuid()}.cll");
            cell2.SetFilePassword(tempfilePassword);
            cell2.SaveFile(tempFilePath, 1); // 保存成文件，否则合并会有问题
            cell.AppendSheetFromFile(tempFilePath, 0, -1);
            try { File.Delete(tempFilePath); } catch { }
        }

        #endregion

        #region 文档打印、预览


        /// <summary>
        /// 打印整个文档（即包含所有工作簿）
        /// </summary>
        /// <param name="Cell1">操作实例</param>
        /// <param name="color">颜色</param>
        /// <param name="printAmount">打印份数</param>
        /// <param name="printerName">打印机名（为NULL则为默认打印机）</param>
        public static void PrintAllSheet(
            AxCell Cell1, 
            bool color,
            int printAmount = 1, 
            string printerName = null,
            bool? center = null,
            int? marginTop = null,
            int? marginBottom = null,
            int? marginLeft = null,
            int? marginRight = null)
        {
            // Prints each sheet through PrintSheet with the same settings, then restores the sheet
            // that was current before, because PrintSheet leaves its own sheet current.
            int currentSheetIndex = Cell1.GetCurSheet();
            int count = Cell1.GetTotalSheets();
            for (int i = 0; i < count; i++)
            {
                PrintSheet(Cell1, i, color, printAmount, printerName,center, marginTop, marginBottom, marginLeft, marginRight);
            }
            Cell1.SetCurSheet(currentSheetIndex);
        }

        /// <summary>
        /// 打印工作簿
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheetIndex">工作簿</param>
        /// <param name="color">颜色</param>
        /// <param name="printAmount">打印份数</param>
        /// <param name="printerName">打印机名（为NULL则为默认打印机）</param>
        public static void PrintSheet(
            AxCell cell,
            int sheetIndex,
            bool color,
            int printAmount = 1,
            string printerName = null,
            bool? center = null,
            int? marginTop = null,
            int? marginBottom = null,
            int? marginLeft = null,
            int? marginRight = null)
        {
            // Settings are applied after selecting the sheet, in the order margins, print
            // parameters, centring, copies, printer, and the sheet is printed last.
            cell.SetCurSheet(sheetIndex);
            if (marginTop.HasValue && marginBottom.HasValue && marginLeft.HasValue && marginRight.HasValue)
            {
                // Margins apply only when all four are given. Each is multiplied by 10, so a top
                // margin of 15 is sent as 150. The call takes top, left, bottom, right.
                cell.PrintSetMargin(marginTop.Value * 10, marginLeft.Value * 10, marginBottom.Value * 10, marginRight.Value * 10);
            }
            int value = cell.GetPrintPara();

            // Same peel-off decode as the export paths. A stored value of 6 gives print3D 0,
            // printHideRegion 1, printFormat 1 and printBorder 0. The colour argument is 0 for
            // colour and 1 otherwise.
            int print3D = (value >= 8) ? 1 : 0;
            if (value >= 8) value -= 8;
            int printHideRegion = (value >= 4) ? 1 : 0;
            if (value >= 4) value -= 4;
            int printFormat = (value >= 2) ? 1 : 0;
            if (value >= 2) value -= 2;
            int printBorder = (value > 0) ? 1 : 0;
            cell.PrintPara(printBorder, color ? 0 : 1, printHideRegion, print3D);

            if(center.HasValue)
            {
                if(center.Value)
                {
                    // center true sends (1, 1), false sends (0, 0), and null leaves the control's
                    // alignment as it is.
                    cell.PrintSetAlign(1, 1);
                }
                else
                {
                    cell.PrintSetAlign(0, 0);
                }
            }

            // The copy count is narrowed to Int16 without a range check, so larger values wrap;
            // for example, 40000 becomes -25536.
            cell.PrintSetPrintCopies((Int16)printAmount);
            if (!string.IsNullOrEmpty(printerName))
            {
                cell.SetPrinter(printerName);
            }
            else
            {
                // With no printer name, the system default printer is read from a new
                // PrintDocument's settings, so a printer is set explicitly on every call.
                cell.SetPrinter(new PrintDocument().PrinterSettings.PrinterName);
            }
            cell.PrintSheet(0, sheetIndex);
        }

        /// <summary>
        /// 打印工作簿-测试是否导出PDF完成
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="sheetIndex">工作簿</param>
        /// <param name="color">颜色</param>
        /// <param name="printAmount">打印份数</param>
        /// <param name="printerName">打印机名（为NULL则为默认打印机）</param>
        public static void PrintSheetTest(
            AxCell cell,
            int sheetIndex,
            bool color,
            int printAmount = 1,
            string printerName = null,
            bool? center = null,
            int? marginTop = null,
            int? marginBottom = null,
            int? marginLeft = null,
            int? marginRight = null)
        {
            // Applies the same settings as PrintSheet, including selecting the sheet and the
            // printer, but stops before printing.
            cell.SetCurSheet(sheetIndex);
            if (marginTop.HasValue && marginBottom.HasValue && marginLeft.HasValue && marginRight.HasValue)
            {
                cell.PrintSetMargin(marginTop.Value * 10, marginLeft.Value * 10, marginBottom.Value * 10, marginRight.Value * 10);
            }
            int value = cell.GetPrintPara();

            int print3D = (value >= 8) ? 1 : 0;
            if (value >= 8) value -= 8;
            int printHideRegion = (value >= 4) ? 1 : 0;
            if (value >= 4) value -= 4;
            int printFormat = (value >= 2) ? 1 : 0;
            if (value >= 2) value -= 2;
            int printBorder = (value > 0) ? 1 : 0;
            cell.PrintPara(printBorder, color ? 0 : 1, printHideRegion, print3D);

            if (center.HasValue)
            {
                if (center.Value)
                {
                    cell.PrintSetAlign(1, 1);
                }
                else
                {
                    cell.PrintSetAlign(0, 0);
                }
            }

            cell.PrintSetPrintCopies((Int16)printAmount);
            if (!string.IsNullOrEmpty(printerName))
            {
                cell.SetPrinter(printerName);
            }
            else
            {
                cell.SetPrinter(new PrintDocument().PrinterSettings.PrinterName);
            }
        }

        /// <summary>
        /// 当前工作簿的打印预览
        /// </summary>
        /// <param name="Cell1">操作实例</param>
        /// <param name="color">颜色</param>
        /// <param name="showDialog">是否显示来自User32.dll的窗口</param>
        /// <param name="sheet">工作簿</param>
        public static void PrintView(AxCell Cell1, bool color, bool showDialog = true, int? sheet = null)
        {
            // Decodes and rewrites the print parameters of the current sheet, then previews the
            // given sheet or the current one. showDialog true is sent as 0 and false as 1. When
            // sheet differs from the current sheet, the parameters were still written to the
            // current one.
            int value = Cell1.GetPrintPara();
            int print3D = (value >= 8) ? 1 : 0;
            if (value >= 8) value -= 8;
            int printHideRegion = (value >= 4) ? 1 : 0;
            if (value >= 4) value -= 4;
            int printFormat = (value >= 2) ? 1 : 0;
            if (value >= 2) value -= 2;
            int printBorder = (value > 0) ? 1 : 0;
            Cell1.PrintPara(printBorder, color ? 0 : 1, printHideRegion, print3D);
            Cell1.PrintPreview(showDialog ? 0 : 1, sheet.HasValue ? sheet.Value : Cell1.GetCurSheet());
        }

        /// <summary>
        /// 先设置边距/默认打印机/份数，然后直接打印当前页，无需等待
        /// </summary>
        /// <param name="Cell1"></param>
        /// <param name="color"></param>
        /// <param name="printAmount"></param>
        /// <param name="printerName"></param>
        /// <param name="marginTop"></param>
        /// <param name="marginBottom"></param>
        /// <param name="marginLeft"></param>
        /// <param name="marginRight"></param>
        public static void PrintCurrentSheet(
            AxCell Cell1, 
            bool color,
            int printAmount = 1, 
            string printerName = null,
            int? marginTop = null,
            int? marginBottom = null,
            int? marginLeft = null,
            int? marginRight = null)
        {
            // Unlike PrintSheet, this does not change the current sheet, sets the margins after
            // the printer, and has no centring option.
            int value = Cell1.GetPrintPara();
            int print3D = (value >= 8) ? 1 : 0;
            if (value >= 8) value -= 8;
            int printHideRegion = (value >= 4) ? 1 : 0;
            if (value >= 4) value -= 4;
            int printFormat = (value >= 2) ? 1 : 0;
            if (value >= 2) value -= 2;
            int printBorder = (value > 0) ? 1 : 0;
            Cell1.PrintPara(printBorder, color ? 0 : 1, printHideRegion, print3D);
            Cell1.PrintSetPrintCopies((Int16)printAmount);
            if (!string.IsNullOrEmpty(printerName))
            {
                Cell1.SetPrinter(printerName);
            }
            else
            {
                Cell1.SetPrinter(new PrintDocument().PrinterSettings.PrinterName);
            }
            if(marginTop.HasValue && marginBottom.HasValue && marginLeft.HasValue && marginRight.HasValue)
            { 
                Cell1.PrintSetMargin(marginTop.Value * 10, marginLeft.Value * 10, marginBottom.Value * 10, marginRight.Value * 10);
            }
            Cell1.PrintSheet(0, Cell1.GetCurSheet());
        }

        #endregion

        #region 清除颜色

        /// <summary>
        /// 清除颜色
        /// </summary>
        /// <param name="cell">操作实例</param>
        public static void ClearColor(AxCell cell)
        {
            // Looks up the palette indexes of black and white once, then gives every cell of every
            // sheet, index 0 included, a white background and black text. The sheet, column and
            // row counts are re-read at each loop test.
            int blackIndex = cell.FindColorIndex(GetRGBFromColor(Color.Black), 1);
            int whiteIndex = cell.FindColorIndex(GetRGBFromColor(Color.White), 1);
            for (int sheet = 0; sheet < cell.GetTotalSheets(); sheet++)
            {
                for (int col = 0; col < cell.GetCols(sheet); col++)
                {
                    for (int row = 0; row < cell.GetRows(sheet); row++)
                    {
                        cell.SetCellBackColor(col, row, sheet, whiteIndex);
                        cell.SetCellTextColor(col, row, sheet, blackIndex);
                    }
                }
            }
        }

        #endregion

        #region 单元格操作

        #region 合并

        /// <summary>
        /// 单独对某一个合并
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="cellPosition">单元格位置</param>
        public static List<CellPosition> UnMergeOneCellAndGetPosition(AxCell cell, CellPosition cellPosition)
        {
            // The given position is used as the top-left corner. The bottom-right comes from its
            // merge range, the rectangle between them is unmerged, and every position in it is
            // returned row by row. For columns 2-3 and rows 4-5 the list is (2,4), (3,4), (2,5),
            // (3,5). An unmerged position returns only itself.
            cell.SetCurSheet(cellPosition.Sheet);
            CellPosition endPosition = GetMergeRangePosition(cell, cellPosition, MergeRangePositionDirection.BottomRight);
            cell.UnmergeCells(cellPosition.Col, cellPosition.Row, endPosition.Col, endPosition.Row);
            List<CellPosition> results = new List<CellPosition>();
            for (int row = cellPosition.Row; row <= endPosition.Row; row++)
            {
                for (int col = cellPosition.Col; col <= endPosition.Col; col++)
                {
                    results.Add(new CellPosition
                    {
                        Sheet = cellPosition.Sheet,
                        Col = col,
                        Row = row
                    });
                }
            }
            return results;
        }

        /// <summary>
        /// 将起点和终点之间设为合并
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="startPosition">起点</param>
        /// <param name="endPosition">终点</param>
        public static CellPosition MergeCells(AxCell cell, CellPosition startPosition, CellPosition endPosition)
        {
            // Corners in any order are normalised with Math.Min and Math.Max. Start (5,2) and end
            // (3,4) merge columns 3-5 and rows 2-4 and return (3,2). When EqualPosition reports
            // the two positions equal, nothing is merged and that position is returned. Different
            // sheets throw.
            if (startPosition.Sheet != endPosition.Sheet)
            {
                throw new ArgumentException("sheet is different");
            }
            if (!startPosition.EqualPosition(endPosition))
            {
                cell.SetCurSheet(startPosition.Sheet);
                cell.MergeCells(
                    Math.Min(startPosition.Col, endPosition.Col), Math.Min(startPosition.Row, endPosition.Row),
                    Math.Max(startPosition.Col, endPosition.Col), Math.Max(startPosition.Row, endPosition.Row));
            }
            return new CellPosition()
            {
                Sheet = startPosition.Sheet,
                Col = Math.Min(startPosition.Col, endPosition.Col),
                Row = Math.Min(startPosition.Row, endPosition.Row)
            };
        }

        public static CellPosition MergeCells(AxCell cell, CellArea area)
        {
            // The area's start corner is returned as the merged cell's position, and the area is
            // taken as already ordered.
            cell.SetCurSheet(area.Sheet);
            cell.MergeCells(area.StartCol, area.StartRow, area.EndCol, area.EndRow);
            return new CellPosition()
            {
                Sheet = area.Sheet,
                Col = area.StartCol,
                Row = area.StartRow
            };
        }

        /// <summary>
        /// 去除左上右下之间的合并（若存在）
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="position">位置</param>
        /// <returns>区域</returns>
        public static CellArea UnMergeCells(AxCell cell, CellPosition position)
        {
            // Unmerges from the position to the bottom-right of its merge range and returns that
            // rectangle. For an unmerged position, the returned area is the single cell.
            cell.SetCurSheet(position.Sheet);
            CellPosition endPosition = GetMergeRangePosition(cell, position, MergeRangePositionDirection.BottomRight);
            cell.UnmergeCells(position.Col, position.Row, endPosition.Col, endPosition.Row);
            return new CellArea()
            {
                Sheet = position.Sheet,
                StartCol = position.Col,
                StartRow = position.Row,
                EndCol = endPosition.Col,
                EndRow = endPosition.Row
            };
        }

        /// <summary>
        /// 去除区域的合并（若存在）
        /// </summary>
        /// <param name="cell">操作实例</param>
        /// <param name="area">区域</param>
        public static void UnMergeCells(AxCell cell, CellArea area)
        {
            // Switches to the area's sheet and unmerges the whole rectangle. The sheet switch is
            // not undone.
            cell.SetCurSheet(area.Sheet);
            cell.UnmergeCells(area.StartCol, area.StartRow, area.EndCol, area.EndRow);
        }

        #endregion

        #endregion
        #endregion

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// 是否101表。Like the other table kinds (检验批 and its versions), a 101 table is marked
        /// by a non-empty global string variable in the document.
        /// </summary>
        public static bool Is101(AxCell cell)
        {
            // GetStringVarContent returns null for a missing variable or a failed read, so both
            // count as not a 101 table, as does an empty value.
            return !string.IsNullOrEmpty(GetStringVarContent(cell, "global_101_data"));
        }

        /// <summary>
        /// Corner of a merged range requested from GetMergeRangePosition. Any other value makes
        /// that method throw when the position is merged.
        /// </summary>
        public enum MergeRangePositionDirection
        {
            TopLeft = 0,
            TopRight = 1,
            BottomLeft = 2,
            BottomRight = 3,
        }

        /// <summary>
        /// Direction for GetNextPosition. Top, Bottom, Left and Right move exactly like TopOnLeft,
        /// BottomOnLeft, LeftOnTop and RightOnTop. The paired suffix picks which edge of a merged
        /// range the kept row or column comes from.
        /// </summary>
        public enum NextPositionDirection
        {
            TopOnLeft = 0,
            TopOnRight = 1,
            BottomOnLeft = 2,
            BottomOnRight = 3,
            LeftOnTop = 4,
            LeftOnBottom = 5,
            RightOnTop = 6,
            RightOnBottom = 7,
            Top = 8,
            Bottom = 9,
            Left = 10,
            Right = 11,
        }
    }
}
