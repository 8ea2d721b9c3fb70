/*
 * Lets the user pick table nodes from a tree and sends them to a chosen printer, either as
 * spreadsheet content loaded into an AxCell control or as cached PDF result files rendered with
 * PdfiumViewer. When the form is shown, it loads the printers and the saved margins, then fills
 * the tree inside an inline loading task, which is why tree building goes through Invoke. Printing
 * gathers the checked nodes and runs in a ProgressTaskForm task. The Cell path loads each node's
 * BaoYan, primary and YuanShi content one after another into one pooled Cell and hands it to
 * CellPrinter; the PDF path fetches bytes through GetPdfContent and prints them with
 * PrintPdfBytes. Sheet-name filters chosen through PrintSetLimitedPageButton and the margin
 * controls are form state that later print and check runs read.
 */
using AxCELL50LibU;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using WelvoZo.Utils;
using BraroRia.Commands.Yuans;
using GarroRa.Commands.AppSettings;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using GarroRa.Commands2.InfoDatas;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using PdfiumViewer;
namespace GarroRa.Forms.Common {
    public partial class PrintForm : SyroRex.WinForm.Dialogs.DialogBase {
        /// <summary>
        /// Supplies the node list for the tree; it is called once, inside the loading task started
        /// by the Shown handler.
        /// </summary>
        private SyroRex.Delegates.XFunc<List<PrintNodeModel>> _getNodesFunc = null;
        private SyroRex.Bus.ICommandSender _commandSender = null;
        /// <summary>
        /// Sheet-name filters for each table kind. Null means every sheet is printed; an empty list
        /// means no sheet of that kind is printed, because CellPrinter.Print returns early. Only
        /// the page-filter dialog's OK result sets them.
        /// </summary>
        private List<string> _primaryTableLimitedSheetNames = null;
        private List<string> _baoTableLimitedSheetNames = null;
        private List<string> _yuanTableLimitedSheetNames = null;
        /// <summary>
        /// When true, the whole tree is expanded after binding.
        /// </summary>
        private bool _expandAll = false;
        /// <summary>
        /// Runs in the completion callback of each print task, in addition to each node's own
        /// PrintedAction.
        /// </summary>
        private SyroRex.Delegates.XAction _printedAction = null;
        /// <summary>
        /// Ids of nodes to pre-check and scroll to; the constructor replaces null with an empty
        /// list, so later code never null-checks it.
        /// </summary>
        private List<string> _checkedIds = null;
        #region 成果文档打印
        /// <summary>
        /// Returns a node's PDF bytes, preferring a local cache at
        /// &lt;startup&gt;/data/PdfResult/&lt;Id&gt;.pdf and refreshing that cache from the command
        /// sender when Info.PdfResult is set. It returns null when the node or its Info is null,
        /// when neither source yields bytes, or when the bytes fail the header scan below.
        /// </summary>
        private byte[] GetPdfContent(PrintNodeModel printNode) {
            var info = printNode?.Info;
            if (info == null) return null;
            // Despite its name, saveDir holds the full file path; Path.GetDirectoryName recovers
            // the folder before writing.
            var saveDir = Path.Combine(Application.StartupPath, Path.Combine("data", Path.Combine("PdfResult", $"{info.Id}.pdf")));
            byte[] savedContent = null;
            // A failed read is swallowed and leaves savedContent null, so any remote copy counts
            // as new.
            if (File.Exists(saveDir)) {
                try {
                    savedContent = File.ReadAllBytes(saveDir);
                } catch { }
            }
            // Without a remote path, the cached file is used as it is; with no cache either, the
            // method ends up returning null.
            if (!string.IsNullOrEmpty(info.PdfResult)) {
                var remoteContent = _commandSender.SendAndGetResult<byte[]>(new GetPdfContentCommand { InfoId = info.Id, PdfResultPath = info.PdfResult }, m => m.ReturnPdfContent);
                bool needUpdate = false;
                // A null remote result keeps whatever was cached and leaves the file untouched.
                if (remoteContent != null) {
                    // 只做必要的字节级比较，避免转换
                    if (savedContent == null || savedContent.Length != remoteContent.Length) {
                        // Example: cache 10,240 bytes, server 10,300 bytes, so the lengths differ
                        // and the cache is overwritten. For equal lengths, only the first and last
                        // 256 bytes decide.
                        needUpdate = true;
                    } else {
                        // 前后256字节比较
                        int compareLength = Math.Min(256, savedContent.Length);
                        // For arrays shorter than 256 bytes, compareLength is the whole length, so
                        // the two loops together check every byte.
                        for (int i = 0; i < compareLength; i++) {
                            if (savedContent[i] != remoteContent[i]) {
                                needUpdate = true;
                                break;
                            }
                        }
                        if (!needUpdate) {
                            for (int i = 1; i <= compareLength; i++) {
                                // Indexing starts at i = 1 so that Length - 1, the last byte, is
                                // compared first. Both lengths are equal here, so the same offsets
                                // line up.
                                if (savedContent[savedContent.Length - i] != remoteContent[remoteContent.Length - i]) {
                                    needUpdate = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (needUpdate) {
                    // savedContent switches to the remote bytes even when the write below fails.
                    // This print still uses the new copy; a write error only loses the cache.
                    savedContent = remoteContent;
                    try {
                        var dir = Path.GetDirectoryName(saveDir);
                        if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                        File.WriteAllBytes(saveDir, savedContent);
                    } catch { }
                }
            }
            if (savedContent == null) return null;
            // 简化PDF头校验：只检查前1KB
            int checkLength = Math.Min(1024, savedContent.Length);
            bool isPdf = false;
            // The bound checkLength - 4 keeps i + 3 inside the array. A 3-byte array gives a bound
            // of -1, skips the loop and returns null. The signature may start at any offset within
            // the first 1024 bytes.
            for (int i = 0; i <= checkLength - 4; i++) {
                if (savedContent[i] == 0x25 &&
                    savedContent[i + 1] == 0x50 &&
                    savedContent[i + 2] == 0x44 &&
                    savedContent[i + 3] == 0x46) {
                    isPdf = true;
                    break;
                }
            }
            return isPdf ? savedContent : null;
        }

        /// <summary>
        /// Renders one PDF page to an image sized for the printer. pageBounds is in hundredths of
        /// an inch, as PrintDocument reports it, so Width / 100 × dpi gives pixels: 827 wide at 600
        /// dpi gives 4962. Reflection tries five Render overload shapes in a fixed order and calls
        /// the first one the PdfiumViewer assembly in use exposes; if none matches, it throws
        /// BizException. The caller disposes the returned image.
        /// </summary>
        private Image RenderPdfPage(PdfiumViewer.PdfDocument pdfDocument, int pageIndex, Rectangle pageBounds, int dpiX, int dpiY) {
            var width = Math.Max(1, (int)Math.Round(pageBounds.Width / 100d * dpiX));
            var height = Math.Max(1, (int)Math.Round(pageBounds.Height / 100d * dpiY));
            // These flags go to every probed overload that takes PdfRenderFlags; the last shape
            // takes a bool instead and receives true.
            var flags = PdfRenderFlags.Annotations | PdfRenderFlags.ForPrinting;
            var pdfType = pdfDocument.GetType();
            var renderMethod = pdfType.GetMethod("Render", new Type[] { typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(PdfRenderFlags) });
            if (renderMethod != null) {
                return (Image)renderMethod.Invoke(pdfDocument, new object[] { pageIndex, width, height, dpiX, dpiY, flags });
            }
            renderMethod = pdfType.GetMethod("Render", new Type[] { typeof(int), typeof(int), typeof(int), typeof(PdfRenderFlags) });
            if (renderMethod != null) {
                return (Image)renderMethod.Invoke(pdfDocument, new object[] { pageIndex, width, height, flags });
            }
            renderMethod = pdfType.GetMethod("Render", new Type[] { typeof(int), typeof(int), typeof(int), typeof(float), typeof(float), typeof(PdfRenderFlags) });
            if (renderMethod != null) {
                return (Image)renderMethod.Invoke(pdfDocument, new object[] { pageIndex, width, height, (float)dpiX, (float)dpiY, flags });
            }
            renderMethod = pdfType.GetMethod("Render", new Type[] { typeof(int), typeof(float), typeof(float), typeof(PdfRenderFlags) });
            if (renderMethod != null) {
                return (Image)renderMethod.Invoke(pdfDocument, new object[] { pageIndex, (float)dpiX, (float)dpiY, flags });
            }
            renderMethod = pdfType.GetMethod("Render", new Type[] { typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(bool) });
            if (renderMethod != null) {
                return (Image)renderMethod.Invoke(pdfDocument, new object[] { pageIndex, width, height, dpiX, dpiY, true });
            }
            throw new BizException("PDF渲染方法不可用");
        }

        /// <summary>
        /// Prints every page of the PDF to the named printer. It returns false without printing
        /// when the data is null or empty, and true once PrintDocument.Print returns. Load and
        /// print exceptions reach the caller's task.
        /// </summary>
        private bool PrintPdfBytes(byte[] pdfData, string printerName, short copies) {
            if (pdfData == null || pdfData.Length == 0) return false;
            using (var stream = new MemoryStream(pdfData))
            using (var document = PdfiumViewer.PdfDocument.Load(stream)) {
                // The PrintPage handler captures this counter. It advances once per event and is
                // the only link between printer pages and PDF pages.
                var currentPageIndex = 0;
                var printDocument = new PrintDocument();
                try {
                    printDocument.PrinterSettings.PrinterName = printerName;
                    // Copies goes through PrinterSettings; in one-by-one mode the caller passes 1
                    // and loops over the copies itself.
                    printDocument.PrinterSettings.Copies = copies;
                    printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                    printDocument.OriginAtMargins = false;
                    // StandardPrintController prints without the status dialog that the default
                    // WinForms controller shows.
                    printDocument.PrintController = new StandardPrintController();
                    printDocument.PrintPage += (sender, e) => {
                        var printableArea = e.PageSettings.PrintableArea;
                        // The printable area is rounded and kept at least 1×1, so a zero-sized
                        // area still gives a drawable rectangle.
                        var bounds = new Rectangle(0, 0, Math.Max(1, (int)Math.Round(printableArea.Width)), Math.Max(1, (int)Math.Round(printableArea.Height)));
                        var renderBounds = bounds;
                        // When the page size is known, the image is shrunk to the page's aspect
                        // ratio and centred; otherwise it is stretched over the whole printable
                        // area.
                        if (TryGetPdfPageSize(document, currentPageIndex, out var pdfSize) && pdfSize.Width > 0 && pdfSize.Height > 0) {
                            renderBounds = FitRect(bounds, pdfSize.Width / pdfSize.Height);
                        }
                        using (var image = RenderPdfPage(document, currentPageIndex, renderBounds, (int)e.Graphics.DpiX, (int)e.Graphics.DpiY)) {
                            e.Graphics.DrawImage(image, renderBounds);
                        }
                        currentPageIndex++;
                        // For a 3-page document the events use indexes 0, 1 and 2; after the
                        // third, 3 < 3 is false and the job ends.
                        e.HasMorePages = currentPageIndex < document.PageCount;
                    };
                    printDocument.Print();
                    return true;
                } finally {
                    printDocument.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads the page size through reflection on a property named PageSizes. It succeeds only
        /// when that value is a SizeF array with an entry at pageIndex; a missing property, any
        /// other value type, or an exception gives false and a default size.
        /// </summary>
        private bool TryGetPdfPageSize(PdfiumViewer.PdfDocument pdfDocument, int pageIndex, out SizeF size) {
            size = default(SizeF);
            try {
                var sizesProperty = pdfDocument.GetType().GetProperty("PageSizes");
                if (sizesProperty == null) return false;
                var sizes = sizesProperty.GetValue(pdfDocument, null);
                var sizeArray = sizes as SizeF[];
                if (sizeArray != null && sizeArray.Length > pageIndex) {
                    size = sizeArray[pageIndex];
                    return true;
                }
            } catch { }
            return false;
        }

        /// <summary>
        /// Returns the largest rectangle with the given width/height ratio that fits inside bounds,
        /// centred. Example: bounds 800×1100 and ratio 0.5 give a current ratio of 0.727 &gt; 0.5,
        /// so width = 550 and x = 125, giving (125,0,550,1100). With ratio 1.0, 0.727 is not
        /// greater, so height = 800 and y = 150, giving (0,150,800,800). Non-positive input returns
        /// bounds unchanged.
        /// </summary>
        private Rectangle FitRect(Rectangle bounds, float aspectRatio) {
            if (bounds.Width <= 0 || bounds.Height <= 0 || aspectRatio <= 0) return bounds;
            var currentRatio = (float)bounds.Width / bounds.Height;
            if (currentRatio > aspectRatio) {
                var width = (int)Math.Round(bounds.Height * aspectRatio);
                var x = bounds.X + (bounds.Width - width) / 2;
                return new Rectangle(x, bounds.Y, Math.Max(1, width), bounds.Height);
            }
            var height = (int)Math.Round(bounds.Width / aspectRatio);
            var y = bounds.Y + (bounds.Height - height) / 2;
            return new Rectangle(bounds.X, y, bounds.Width, Math.Max(1, height));
        }
        #endregion 成果文档打印

        /// <summary>
        /// Holds one print run's settings, copied from the form, and prints whatever content is
        /// currently loaded in the Cell. Callers must call SetContent before each Print.
        /// </summary>
        class CellPrinter {
            public int MarginTop { get; set; }
            public int MarginBottom { get; set; }
            public int MarginLeft { get; set; }
            public int MarginRight { get; set; }
            public bool UseMargin { get; set; }
            public string PrinterName { get; set; }
            public bool AutoScale { get; set; }
            /// <summary>
            /// Each margin is multiplied by 10 before PrintSetMargin. For each sheet, the page
            /// count is recorded before the margins are applied; the margins are then applied, and
            /// the scale drops by 0.05 while the count exceeds that original count. scale is
            /// declared once, outside the sheet loop, so a reduction made for one sheet is the
            /// starting point for the next sheet.
            /// </summary>
            private void PrintAutoScale(AxCell cell, int marginTop, int marginLeft, int marginBottom, int marginRight) {
                if (AutoScale) {
                    double scale = 1;
                    for (int i = 0; i < cell.GetTotalSheets(); i++) {
                        int maxPage = cell.PrintGetPages(i);
                        cell.PrintSetMargin(marginTop * 10, marginLeft * 10, marginBottom * 10, marginRight * 10);
                        for (;;) {
                            // This floor ends the loop even when the page count never falls back;
                            // starting from 1, it is reached after about 18 steps of 0.05.
                            if (scale <= 0.1)
                                break;
                            int curPage = cell.PrintGetPages(i);
                            if (curPage > maxPage) {
                                scale -= 0.05;
                                cell.PrintSetScale(scale);
                            } else {
                                break;
                            }
                        }
                    }
                }
            }


            /// <summary>
            /// 打印表格
            /// </summary>
            /// <param name="printAmount">相同页的份数</param>
            public void Print(AxCell cell, int printAmount, List<string> limitedSheetNames = null, string qrCodeContent = null) {
                // An 80×80 QR bitmap is written to a GUID-named .bmp file in the template folder
                // and added to the Cell once. It is then placed as a float image on every sheet,
                // at y = 0 and x = total column width − 110; for example, five columns of width
                // 100 give x = 390. If AddImage returns a negative id, nothing is placed, but
                // printing continues.
                if (!string.IsNullOrEmpty(qrCodeContent)) {
                    var width = 80;
                    var height = 80;
                    var qrCode = QrCodeUtils.GenerateQrCode(qrCodeContent, width, height);
                    var filePath = Path.Combine(SyroRex.Utils.ComputerUtils.GetTemplatePath(), $"{Guid.NewGuid()}.bmp");
                    File.WriteAllBytes(filePath, qrCode);
                    var currentPosition = NortaNia.CellUtils.GetCurrentPosition(cell);
                    var qrCodeImageId = cell.AddImage(filePath);
                    if (qrCodeImageId >= 0) {
                        var totalSheets = cell.GetTotalSheets();
                        for (int j = 0; j < totalSheets; j++) {
                            float curSheetWidth = 0;
                            var cols = cell.GetCols(j);
                            for (int i = 0; i < cols; i++) {
                                curSheetWidth += cell.GetColWidth(1, i, 0);
                            }
                            // Each sheet gets its own GUID key because MoveFloatImage finds the
                            // float image by that key.
                            var floatImageId = Guid.NewGuid().ToString();
                            cell.SetCellFloatImage(0, 0, j, floatImageId, qrCodeImageId);
                            cell.MoveFloatImage(j, floatImageId, (int)(curSheetWidth - 110), 0, -1, -1);
                        }
                    }
                }
                if (limitedSheetNames == null) {
                    // With no sheet filter, all sheets print together. Margins are passed on,
                    // after auto-scaling, only when UseMargin is set; otherwise the printer's
                    // defaults apply.
                    if (UseMargin) {
                        PrintAutoScale(cell, MarginTop, MarginLeft, MarginBottom, MarginRight);
                        NortaNia.CellUtils.PrintAllSheet(cell, false, printAmount, PrinterName, false, MarginTop, MarginBottom, MarginLeft, MarginRight);
                    } else
                        NortaNia.CellUtils.PrintAllSheet(cell, false, printAmount, PrinterName);
                    
                } else {
                    if (limitedSheetNames.Count == 0) return;
                    // Sheet labels must match a filter entry exactly. PrintAutoScale runs again
                    // for each matching sheet and rescans all sheets each time.
                    for (int i = 0; i < cell.GetTotalSheets(); i++) {
                        if (limitedSheetNames.Contains(cell.GetSheetLabel(i))) {
                            if (UseMargin) {
                                PrintAutoScale(cell, MarginTop, MarginLeft, MarginBottom, MarginRight);
                                NortaNia.CellUtils.PrintSheet(cell, i, false, printAmount, PrinterName, false, MarginTop, MarginBottom, MarginLeft, MarginRight);
                            } else
                                NortaNia.CellUtils.PrintSheet(cell, i, false, printAmount, PrinterName);
                        }
                    }
                }
               
            }
        }

        /// <summary>
        /// Checks margins without printing. For each sheet it compares the page count before and
        /// after applying the margins, scaled by 10 as in CellPrinter, and throws BizException
        /// naming the table and the sheet at the first sheet whose count grows.
        /// </summary>
        class CellPrintChecker {
            public int MarginTop { get; set; }
            public int MarginBottom { get; set; }
            public int MarginLeft { get; set; }
            public int MarginRight { get; set; }
            public void Check(AxCell cell, string tableName) {
                for (int i = 0; i < cell.GetTotalSheets(); i++) {
                    var totalPage = cell.PrintGetPages(i);
                    cell.PrintSetMargin(MarginTop * 10, MarginLeft * 10, MarginBottom * 10, MarginRight * 10);
                    var totalPage2 = cell.PrintGetPages(i);
                    if (totalPage2 > totalPage) {
                        throw new BizException($"检查到表格“{tableName}”的表页“{cell.GetSheetLabel(i)}”页数超出");
                    }
                }
            }
        }

        /// <summary>
        /// The constructor stores its collaborators, runs InitializeComponent, then sets up the
        /// checkboxes. With IsPdf, the four table checkboxes are hidden and checkBoxPdf is shown
        /// checked and disabled in the group's first slot; since Print branches on
        /// checkBoxPdf.Checked, this mode always uses the PDF path. Otherwise checkBoxPdf is hidden
        /// and unchecked. In that case, showBaoYanDangYuanShiCheckbox = false also unchecks and
        /// hides the BaoYan and YuanShi boxes, hides the acceptance box, and disables the primary
        /// box while leaving it checked, so only primary tables print.
        /// </summary>
        public PrintForm(SyroRex.Delegates.XFunc<List<PrintNodeModel>> getNodesFunc, List<string> checkedIds, SyroRex.Bus.ICommandSender commandSender, bool expandAll, SyroRex.Delegates.XAction printedAction, bool showBaoYanDangYuanShiCheckbox = true, bool IsPdf = false) {
            _getNodesFunc = getNodesFunc;
            _checkedIds = checkedIds ?? new List<string>();
            _commandSender = commandSender;
            _expandAll = expandAll;
            _printedAction = printedAction;
            InitializeComponent();
            // The designer gives the tree a fixed position and size; docking it here makes it fill
            // panel2.
            this.ProjectTreeListView.Dock = DockStyle.Fill;
            if (IsPdf) {
                this.PrimaryTableCheckBox.Visible = false;
                this.BaoTableCheckBox.Visible = false;
                this.YuanTableCheckBox.Visible = false;
                this.IncludeAcceptanceCheckBox.Visible = false;
                this.checkBoxPdf.Location = new Point(8,17);
                this.checkBoxPdf.Visible = true;
                this.checkBoxPdf.Enabled = false;
                this.checkBoxPdf.Checked = true;
            } else {
                if (!showBaoYanDangYuanShiCheckbox) {
                    this.BaoTableCheckBox.Checked = false;
                    this.BaoTableCheckBox.Visible = false;
                    this.YuanTableCheckBox.Checked = false;
                    this.YuanTableCheckBox.Visible = false;
                    this.IncludeAcceptanceCheckBox.Visible = false;
                    this.PrimaryTableCheckBox.Enabled = false;
                }
                this.checkBoxPdf.Visible = false;
                this.checkBoxPdf.Checked = false;
            }
        }
        /// <summary>
        /// Adds each installed printer name, then selects the name from a new PrintDocument, which
        /// is the default printer. If that name is not in the list, nothing is selected and Print
        /// asks the user to choose a printer.
        /// </summary>
        private void BindPrinter() {
            foreach (var printer in PrinterSettings.InstalledPrinters) {
                this.PrinterComboBox.Items.Add(printer);
            }
            var printDoc = new PrintDocument();
            if (printDoc != null && printDoc.PrinterSettings != null) {
                this.PrinterComboBox.SelectedItem = printDoc.PrinterSettings.PrinterName;
            }

        }
        /// <summary>
        /// Collects the checked top-level nodes plus the checked nodes that GetChilds returns,
        /// without the IsTable filter that Print applies. The margin values are read whether or not
        /// PageMarginSetCheckBox is checked. The check then runs in a progress task on a Cell from
        /// GetCell, checking the BaoYan, primary and YuanShi content of each node in that order,
        /// each only when its checkbox is checked and its func returns data.
        /// </summary>
        private void CheckPrint() {
            var selectedNodes = new List<TreeNode>();
            foreach (TreeNode pNode in ProjectTreeListView.Nodes) {
                if (pNode.Checked) {
                    selectedNodes.Add(pNode);
                }
                var childNodes = pNode.GetChilds(m => m.Nodes.Mapping(m2 => (TreeNode)m2));
                if (childNodes != null) {
                    foreach (var childNode in childNodes) {
                        if (childNode.Checked) {
                            selectedNodes.Add(childNode);
                        }
                    }
                }
            }
            if (selectedNodes.Count == 0) {
                // With no selection, the exception is thrown before any task starts.
                throw new BizException("请选择要打印的节点");
            }
            var cellChecker = new CellPrintChecker {
                MarginTop = Convert.ToInt32(Math.Floor(this.PrintMarginTopNumericUpDown.Value)),
                MarginBottom = Convert.ToInt32(Math.Floor(this.PrintMarginBottomNumericUpDown.Value)),
                MarginLeft = Convert.ToInt32(Math.Floor(this.PrintMarginLeftNumericUpDown.Value)),
                MarginRight = Convert.ToInt32(Math.Floor(this.PrintMarginRightNumericUpDown.Value))
            };
            ProgressTaskForm.Start("页数检查", true, (progressReport, checkCancel, form) => {
                progressReport.Invoke(-1, null);
                var cell = NortaNia.CellUtils.GetCell();
                foreach (TreeNode node in selectedNodes) {
                    var printInfo = (PrintNodeModel)node.Tag;
                    if (this.BaoTableCheckBox.Checked) {
                        var baoCellData = printInfo.GetBaoYanCellDataFunc?.Invoke();
                        if (baoCellData != null) {
                            NortaNia.CellUtils.SetContent(cell, baoCellData);
                            cellChecker.Check(cell, $"{printInfo.Title}报验单");
                        }
                    }
                    if (this.PrimaryTableCheckBox.Checked) {
                        var primaryCellData = printInfo.GetPrimaryCellDataFunc?.Invoke();
                        if (primaryCellData != null) {
                            NortaNia.CellUtils.SetContent(cell, primaryCellData);
                            cellChecker.Check(cell, printInfo.Title);
                        }
                    }
                    if (this.YuanTableCheckBox.Checked) {
                        var yuanCellData = printInfo.GetYuanShiCellDataFunc?.Invoke();
                        if (yuanCellData != null) {
                            NortaNia.CellUtils.SetContent(cell, yuanCellData);
                            cellChecker.Check(cell, $"{printInfo.Title}原始记录");
                        }
                    }
                }
                // GetCell pairs with Release here, unlike the pooled Cell used by Print.
                NortaNia.CellUtils.Release(cell);
                progressReport.Invoke(100, null);
            }, null, null, null, null, 500);
        }
        /// <summary>
        /// Validates the copy count and the printer, collects the checked table nodes, and starts a
        /// print task on the PDF path or the Cell path.
        /// </summary>
        private void Print() {
            var printAmount = Convert.ToInt32(Math.Floor(this.PrintNumUpDown.Value));
            // The control's minimum of 1 normally keeps this from firing.
            if (printAmount <= 0) {
                throw new BizException("打印份数错误！");
            }
            // SelectedItem holds the printer-name string that BindPrinter added.
            var printerName = this.PrinterComboBox.SelectedItem?.ToString();
            if (string.IsNullOrEmpty(printerName)) {
                throw new BizException("请选择打印机！");
            }
            // Only nodes whose PrintNodeModel.IsTable is true are printed. A checked folder node
            // adds nothing itself, but GetChilds still supplies its checked descendants.
            var selectedNodes = new List<TreeNode>();
            foreach (TreeNode pNode in ProjectTreeListView.Nodes) {

                if (pNode.Checked) {
                    var ptag = (PrintNodeModel)pNode.Tag;
                    if (ptag.IsTable) {
                        selectedNodes.Add(pNode);
                    }
                }
                var childNodes = pNode.GetChilds(m => m.Nodes.Mapping(m2 => (TreeNode)m2));
                if (childNodes != null) {
                    foreach (var childNode in childNodes) {
                        if (childNode.Checked) {
                            var ptag = (PrintNodeModel)childNode.Tag;
                            if (ptag.IsTable) {
                                selectedNodes.Add(childNode);
                            }
                        }
                    }
                }
            }
            if (selectedNodes.Count == 0) {
                throw new BizException("请选择要打印的节点");
            }
            // Margins are copied even when UseMargin is false; CellPrinter ignores them in that
            // case.
            var cellPrinter = new CellPrinter {
                UseMargin = this.PageMarginSetCheckBox.Checked,
                MarginTop = Convert.ToInt32(Math.Floor(this.PrintMarginTopNumericUpDown.Value)),
                MarginBottom = Convert.ToInt32(Math.Floor(this.PrintMarginBottomNumericUpDown.Value)),
                MarginLeft = Convert.ToInt32(Math.Floor(this.PrintMarginLeftNumericUpDown.Value)),
                MarginRight = Convert.ToInt32(Math.Floor(this.PrintMarginRightNumericUpDown.Value)),
                PrinterName = printerName,
                AutoScale = this.PrintAutoScaleCheckBox.Checked
            };
            // Example with 3 copies and nodes A and B: one-by-one prints A, B, A, B, A, B with one
            // copy each; otherwise A is printed with 3 copies, then B with 3.
            var oneByOne = this.OneByOneCheckBox.Checked;
            // PDF path: each node's bytes come from GetPdfContent. A node without valid PDF bytes
            // is skipped and not marked as printed.
            if (checkBoxPdf.Checked) {
                ProgressTaskForm.Start("打印", true, (progressReport, checkCancel, form) => {
                    progressReport.Invoke(-1, null);

                    if (oneByOne) {
                        for (int j = 0; j < printAmount; j++) {
                            foreach (TreeNode node in selectedNodes) {
                                bool hasPrinted = false;
                                var printInfo = (PrintNodeModel)node.Tag;
                                var pdfContent = GetPdfContent(printInfo);
                                if (pdfContent != null) {
                                    hasPrinted = PrintPdfBytes(pdfContent, printerName, 1);
                                }
                                if (hasPrinted) {
                                    if (!printInfo.Printed) {
                                        // This lambda runs inside the progress task, so the node
                                        // text changes through Invoke. The suffix is added only
                                        // when the model is not already marked Printed, and this
                                        // code does not change Printed. PrintedAction runs on
                                        // every successful print, including each copy in
                                        // one-by-one mode.
                                        this.Invoke(() => {
                                            node.Text = node.Text + "（已打印）";
                                        });
                                    }
                                    printInfo.PrintedAction?.Invoke();
                                }
                            }
                        }
                    } else {
                        foreach (TreeNode node in selectedNodes) {
                            bool hasPrinted = false;
                            var printInfo = (PrintNodeModel)node.Tag;
                            var pdfContent = GetPdfContent(printInfo);
                            if (pdfContent != null) {
                                hasPrinted = PrintPdfBytes(pdfContent, printerName, (short)printAmount);
                            }

                            if (hasPrinted) {
                                if (!printInfo.Printed) {
                                    this.Invoke(() => {
                                        node.Text = node.Text + "（已打印）";
                                    });
                                }
                                printInfo.PrintedAction?.Invoke();
                            }
                        }
                    }
                    progressReport.Invoke(100, null);
                }, f => {
                    // The completion callback runs the form-level action once per print task.
                    _printedAction?.Invoke();
                }, null, null, null, 500);
            } else {
                // Cell path: a single pooled Cell serves every table, and each SetContent replaces
                // the previous content before Print. Per node the order is BaoYan, primary, then
                // YuanShi, and the QR content is fetched again for each table kind.
                ProgressTaskForm.Start("打印", true, (progressReport, checkCancel, form) => {
                    progressReport.Invoke(-1, null);
                    var cell = NortaNia.CellUtils.GetCellFromPool();
                    if (oneByOne) {
                        for (int j = 0; j < printAmount; j++) {
                            foreach (TreeNode node in selectedNodes) {
                                var hasPrinted = false;
                                var printInfo = (PrintNodeModel)node.Tag;
                                if (this.BaoTableCheckBox.Checked) {
                                    var printQrCode = printInfo.GetPrintQrCodeFunc?.Invoke();
                                    var baoCellData = printInfo.GetBaoYanCellDataFunc?.Invoke();
                                    if (baoCellData != null) {
                                        NortaNia.CellUtils.SetContent(cell, baoCellData);
                                        cellPrinter.Print(cell, 1, _baoTableLimitedSheetNames, printQrCode);
                                        hasPrinted = true;
                                    }
                                }
                                if (this.PrimaryTableCheckBox.Checked) {
                                    var printQrCode = printInfo.GetPrintQrCodeFunc?.Invoke();
                                    var primaryCellData = printInfo.GetPrimaryCellDataFunc?.Invoke();
                                    if (primaryCellData != null) {
                                        NortaNia.CellUtils.SetContent(cell, primaryCellData);
                                        cellPrinter.Print(cell, 1, _primaryTableLimitedSheetNames, printQrCode);
                                        hasPrinted = true;
                                    }
                                }
                                if (this.YuanTableCheckBox.Checked) {
                                    var printQrCode = printInfo.GetPrintQrCodeFunc?.Invoke();
                                    var yuanCellData = printInfo.GetYuanShiCellDataFunc?.Invoke();
                                    if (yuanCellData != null) {
                                        NortaNia.CellUtils.SetContent(cell, yuanCellData);
                                        if (!this.IncludeAcceptanceCheckBox.Checked) {
                                            // When the acceptance box is unchecked, the command
                                            // runs after the YuanShi content is loaded and before
                                            // printing, so it acts on the content about to print.
                                            _commandSender.Send<ClearYuanCheckSituationCommand>(new ClearYuanCheckSituationCommand { Cell = cell });
                                        }
                                        cellPrinter.Print(cell, 1, _yuanTableLimitedSheetNames, printQrCode);
                                        hasPrinted = true;
                                    }
                                }
                                // hasPrinted only records that some table had data; an empty sheet
                                // filter may still have printed nothing.
                                if (hasPrinted) {
                                    if (!printInfo.Printed) {
                                        this.Invoke(() => {
                                            node.Text = node.Text + "（已打印）";
                                        });
                                    }
                                    printInfo.PrintedAction?.Invoke();
                                }
                            }
                        }
                    } else {
                        foreach (TreeNode node in selectedNodes) {
                            bool hasPrinted = false;
                            var printInfo = (PrintNodeModel)node.Tag;
                            if (this.BaoTableCheckBox.Checked) {
                                var printQrCode = printInfo.GetPrintQrCodeFunc?.Invoke();
                                var baoCellData = printInfo.GetBaoYanCellDataFunc?.Invoke();
                                if (baoCellData != null) {
                                    NortaNia.CellUtils.SetContent(cell, baoCellData);
                                    cellPrinter.Print(cell, printAmount, _baoTableLimitedSheetNames, printQrCode);
                                    hasPrinted = true;
                                }
                            }
                            if (this.PrimaryTableCheckBox.Checked) {
                                var printQrCode = printInfo.GetPrintQrCodeFunc?.Invoke();
                                var primaryCellData = printInfo.GetPrimaryCellDataFunc?.Invoke();
                                if (primaryCellData != null) {
                                    NortaNia.CellUtils.SetContent(cell, primaryCellData);
                                    cellPrinter.Print(cell, printAmount, _primaryTableLimitedSheetNames, printQrCode);
                                    hasPrinted = true;
                                }
                            }
                            if (this.YuanTableCheckBox.Checked) {
                                var printQrCode = printInfo.GetPrintQrCodeFunc?.Invoke();
                                var yuanCellData = printInfo.GetYuanShiCellDataFunc?.Invoke();
                                if (yuanCellData != null) {
                                    NortaNia.CellUtils.SetContent(cell, yuanCellData);
                                    if (!this.IncludeAcceptanceCheckBox.Checked) {
                                        _commandSender.Send<ClearYuanCheckSituationCommand>(new ClearYuanCheckSituationCommand { Cell = cell });
                                    }
                                    cellPrinter.Print(cell, printAmount, _yuanTableLimitedSheetNames, printQrCode);
                                    hasPrinted = true;
                                }
                            }
                            if (hasPrinted) {
                                if (!printInfo.Printed) {
                                    this.Invoke(() => {
                                        node.Text = node.Text + "（已打印）";
                                    });
                                }
                                printInfo.PrintedAction?.Invoke();
                            }
                        }
                    }
                    // The Cell goes back to the pool only after every node and copy is done.
                    NortaNia.CellUtils.ReleaseCellToPool(cell);
                    progressReport.Invoke(100, null);
                }, f => {
                    _printedAction?.Invoke();
                }, null, null, null, 500);
            }
        }
        /// <summary>
        /// Applies the check state to the nodes that EachChildsDo reaches from the current node;
        /// with no current node, nothing changes. Each Checked change also raises AfterCheck, which
        /// cascades to that node's own children.
        /// </summary>
        private void SelectChild(bool check) {
            var curItem = ProjectTreeListView.CurrentNode;
            if (curItem != null) {
                CollectionUtils.EachChildsDo(curItem, m => m.Nodes, m => m.Checked = check);
            }
        }
        /// <summary>
        /// Covers every top-level node and its subtree. Setting pNode.Checked raises AfterCheck
        /// too, which repeats the cascade over its children.
        /// </summary>
        private void SelectAll(bool check) {
            foreach (TreeNode pNode in ProjectTreeListView.Nodes) {
                var node = pNode;
                CollectionUtils.EachChildsDo(node, m => m.Nodes, m => m.Checked = check);
                pNode.Checked = check;
            }
        }
        /// <summary>
        /// Runs inside the loading task, so every control access goes through Invoke, and the tree
        /// stays hidden while it is filled. Node.Name is set to the model Id because Nodes.Find
        /// below searches by Name.
        /// </summary>
        private void BindProjectTree(List<PrintNodeModel> _nodes) {
            this.Invoke(() => {
                this.ProjectTreeListView.Visible = false;
            });
            if (_nodes?.Count > 0) {
                foreach (var printNode in _nodes) {
                    var node = this.Invoke(() => {
                        var newNode = new TreeNode(printNode.Printed ? printNode.Title + "（已打印）" : printNode.Title) { Tag = printNode, Name = printNode.Id };
                        return newNode;
                    });
                    // The image key is the name of the TableType value, or of its default value
                    // when null; it must match the keys set on MBTreeViewNodeImageList.
                    var nodeImgKey = printNode.TableType.GetValueOrDefault().ToString();
                    node.ImageKey = nodeImgKey;
                    node.SelectedImageKey = nodeImgKey;
                    // Nodes are checked before they are added to the tree.
                    node.Checked = _checkedIds.Contains(printNode.Id);
                    this.Invoke(() => {
                        this.ProjectTreeListView.Nodes.Add(node);
                    });
                    if (printNode.ChildNodes?.Count > 0) {
                        BindProjectTree2(node, printNode);
                    }
                }
            }
            this.Invoke(() => {
                this.ProjectTreeListView.Visible = true;
                if (_expandAll) {
                    this.ProjectTreeListView.ExpandAll();
                }
                // For each id in _checkedIds that is found anywhere in the tree, the ancestors are
                // expanded. The first id found, in list order, becomes lastNode and is scrolled
                // into view.
                if (_checkedIds.Count > 0) {
                    TreeNode lastNode = null;
                    foreach (var checkedId in _checkedIds) {
                        var node = this.ProjectTreeListView.Nodes.Find(checkedId, true).FirstOrDefault();
                        if (node != null) {
                            if (node.Parent != null) {
                                TreeNodeUtils.EnsureExpandNode(node.Parent);
                            }
                            if (lastNode == null) {
                                lastNode = node;
                            }
                        }
                    }
                    if (lastNode != null) {
                        lastNode.EnsureVisible();
                    }
                }
            });
        }
        /// <summary>
        /// Builds the subtree of parentPrintNode under treeItem the same way BindProjectTree builds
        /// top-level nodes, recursing as deep as ChildNodes goes.
        /// </summary>
        private void BindProjectTree2(TreeNode treeItem, PrintNodeModel parentPrintNode) {
            foreach (var printNode in parentPrintNode.ChildNodes) {
                var node = this.Invoke(() => {
                    var newNode = new TreeNode(printNode.Printed ? printNode.Title + "（已打印）" : printNode.Title) { Tag = printNode, Name = printNode.Id };
                    return newNode;
                });
                var nodeImgKey = printNode.TableType.GetValueOrDefault().ToString();
                node.ImageKey = nodeImgKey;
                node.SelectedImageKey = nodeImgKey;
                node.Checked = _checkedIds.Contains(printNode.Id);
                this.Invoke(() => {
                    treeItem.Nodes.Add(node);
                });
                if (printNode.ChildNodes?.Count > 0) {
                    BindProjectTree2(node, printNode);
                }
            }
        }
        /// <summary>
        /// When PageMarginSetCheckBox is unchecked, every other control in the margin group,
        /// including the check button, is disabled, and so is the auto-scale box.
        /// </summary>
        private void UpdatePringMarginStatus() {
            var status = this.PageMarginSetCheckBox.Checked;
            foreach (Control control in this.PringMarginSetGroupBox2.Controls) {
                if (control != this.PageMarginSetCheckBox)
                    control.Enabled = status;
            }
            this.PrintAutoScaleCheckBox.Enabled = status;
        }
        /// <summary>
        /// Saves null when margins are off. LoadPrintMargin reads that null back as unchecked, so
        /// the checkbox state round-trips through the stored value.
        /// </summary>
        private void SavePrintMargin() {
            SavePrintMarginCommand.MarginModel margin = null;
            if (this.PageMarginSetCheckBox.Checked) {
                margin = new SavePrintMarginCommand.MarginModel {
                    Up = Convert.ToInt32(Math.Floor(this.PrintMarginTopNumericUpDown.Value)),
                    Down = Convert.ToInt32(Math.Floor(this.PrintMarginBottomNumericUpDown.Value)),
                    Left = Convert.ToInt32(Math.Floor(this.PrintMarginLeftNumericUpDown.Value)),
                    Right = Convert.ToInt32(Math.Floor(this.PrintMarginRightNumericUpDown.Value))
                };
            }
            _commandSender.Send(new SavePrintMarginCommand { Margin = margin });

        }
        private void LoadPrintMargin() {
            // Stored values must fit the 0–99 range the designer sets on these controls.
            var margin = _commandSender.SendAndGetResult(new GetPrintMarginCommand(), m => m.ReturnInfo);
            if (margin != null) {
                // Setting Checked raises CheckedChanged, which updates the enabled state of the
                // margin controls whenever the value changes.
                this.PageMarginSetCheckBox.Checked = true;
                this.PrintMarginTopNumericUpDown.Value = margin.Up;
                this.PrintMarginBottomNumericUpDown.Value = margin.Down;
                this.PrintMarginLeftNumericUpDown.Value = margin.Left;
                this.PrintMarginRightNumericUpDown.Value = margin.Right;
            } else {
                this.PageMarginSetCheckBox.Checked = false;
            }
        }
        #region 事件响应
        /// <summary>
        /// Sets the initial enabled state, then loads the printers and the saved margins, and then
        /// runs an inline loading task over panel2 that calls _getNodesFunc and BindProjectTree.
        /// </summary>
        private void PackagePrintForm_Shown(object sender, EventArgs e) {
            this.UpdatePringMarginStatus();
            this.BindPrinter();
            this.LoadPrintMargin();
            LoadingTaskForm.StartInline(this.panel2, "加载表格...", false, (progressReport, checkCancel, form) => {
                var nodes = _getNodesFunc();
                this.BindProjectTree(nodes);
            }, form => {
            }, null, null);
        }
        private void PrintMarginCheckButton_Click(object sender, EventArgs e) {
            this.CheckPrint();
        }
        private void SubmitButton_Click(object sender, EventArgs e) {
            // Margins are saved before Print's checks run, so they persist even when Print throws.
            this.SavePrintMargin();
            this.Print();
        }

        protected override bool HandleEnterKey {
            get {
                return false;
            }
        }
        private void PageMarginSetCheckBox_CheckedChanged(object sender, EventArgs e) {
            this.UpdatePringMarginStatus();
        }

        /// <summary>
        /// Gathers the distinct sheet labels for each table kind across the selected nodes, in
        /// first-seen order, without filtering by IsTable. It then opens PrintSelectPageForm, where
        /// every sheet starts checked when no filter exists yet and otherwise only the sheets in
        /// the current filter do. OK stores the new lists, with null becoming an empty list that
        /// prints nothing of that kind; any other result keeps the old filters.
        /// </summary>
        private void PrintSetLimitedPageButton_Click(object sender, EventArgs e) {
            var baoTableSheetNames = new List<string>();
            var primaryTableSheetNames = new List<string>();
            var yuanTableSheetNames = new List<string>();
            var selectedNodes = new List<TreeNode>();
            foreach (TreeNode pNode in ProjectTreeListView.Nodes) {
                if (pNode.Checked) {
                    selectedNodes.Add(pNode);
                }
                var childNodes = pNode.GetChilds(m => m.Nodes.Mapping(m2 => (TreeNode)m2));
                if (childNodes != null) {
                    foreach (var childNode in childNodes) {
                        if (childNode.Checked) {
                            selectedNodes.Add(childNode);
                        }
                    }
                }
            }
            if (selectedNodes.Count == 0) {
                throw new BizException("请选择要打印的节点");
            }
            SyroRex.WinForm.Forms.ProgressTaskForm.Start("获取表页名称", true, (progressReport, checkCancel, form) => {
                progressReport.Invoke(-1, null);
                // Cancellation is polled before the Cell is taken and between each table kind of
                // each node; returning leaves the task early.
                if (checkCancel()) return;
                var cell = NortaNia.CellUtils.GetCellFromPool();
                foreach (TreeNode node in selectedNodes) {
                    var printInfo = (PrintNodeModel)node.Tag;
                    var baoCellData = printInfo.GetBaoYanCellDataFunc?.Invoke();
                    if (baoCellData != null) {
                        NortaNia.CellUtils.SetContent(cell, baoCellData);
                        var totalSheeets = cell.GetTotalSheets();
                        for (int i = 0; i < totalSheeets; i++) {
                            var sheetName = cell.GetSheetLabel(i);
                            if (!baoTableSheetNames.Contains(sheetName)) {
                                baoTableSheetNames.Add(sheetName);
                            }
                        }
                    }
                    if (checkCancel()) return;
                    var primaryCellData = printInfo.GetPrimaryCellDataFunc?.Invoke();
                    NortaNia.CellUtils.SetContent(cell, primaryCellData);
                    var totalSheeets2 = cell.GetTotalSheets();
                    for (int i = 0; i < totalSheeets2; i++) {
                        var sheetName = cell.GetSheetLabel(i);
                        if (!primaryTableSheetNames.Contains(sheetName)) {
                            primaryTableSheetNames.Add(sheetName);
                        }
                    }
                    if (checkCancel()) return;
                    var yuanCellData = printInfo.GetYuanShiCellDataFunc?.Invoke();
                    NortaNia.CellUtils.SetContent(cell, yuanCellData);
                    if (yuanCellData != null) {
                        var totalSheeets3 = cell.GetTotalSheets();
                        for (int i = 0; i < totalSheeets3; i++) {
                            var sheetName = cell.GetSheetLabel(i);
                            if (!yuanTableSheetNames.Contains(sheetName)) {
                                yuanTableSheetNames.Add(sheetName);
                            }
                        }
                    }
                    if (checkCancel()) return;
                }
                NortaNia.CellUtils.ReleaseCellToPool(cell);
                progressReport.Invoke(100, null);
            }, form => {
                // Dictionary values give each sheet's starting check state in the dialog.
                using (var selectPageForm = new PrintSelectPageForm(
                    primaryTableSheetNames.MappingDictionary(m => m, m => _primaryTableLimitedSheetNames == null || _primaryTableLimitedSheetNames.Contains(m)),
                    baoTableSheetNames.MappingDictionary(m => m, m => _baoTableLimitedSheetNames == null || _baoTableLimitedSheetNames.Contains(m)),
                    yuanTableSheetNames.MappingDictionary(m => m, m => _yuanTableLimitedSheetNames == null || _yuanTableLimitedSheetNames.Contains(m)))) {
                    selectPageForm.StartPosition = FormStartPosition.CenterParent;
                    if (selectPageForm.ShowDialog(this) == DialogResult.OK) {
                        _primaryTableLimitedSheetNames = selectPageForm.MainTableSelectedPageNames ?? new List<string>();
                        _baoTableLimitedSheetNames = selectPageForm.BydSelectedPageNames ?? new List<string>();
                        _yuanTableLimitedSheetNames = selectPageForm.OriginalRecordSelectedPageNames ?? new List<string>();
                    }
                }
            }, null, null, null, 500);
        }

        private void SelectChildButton_Click(object sender, EventArgs e) {
            this.SelectChild(true);
        }

        private void UnSelectChildButton_Click(object sender, EventArgs e) {
            this.SelectChild(false);
        }

        private void SelectAllButton_Click(object sender, EventArgs e) {
            this.SelectAll(true);
        }

        private void UnSelectAllButton_Click(object sender, EventArgs e) {
            this.SelectAll(false);
        }

        private void MenuItemSelectChild_Click(object sender, EventArgs e) {
            this.SelectChild(true);
        }

        private void MenuItemUnSelectChild_Click(object sender, EventArgs e) {
            this.SelectChild(false);
        }

        private void MenuItemSelectAll_Click(object sender, EventArgs e) {
            this.SelectAll(true);
        }

        private void MenuItemUnSelectAll_Click(object sender, EventArgs e) {
            this.SelectAll(false);
        }

        /// <summary>
        /// Copies the node's check state to its children. Each child change raises AfterCheck in
        /// turn, so the whole subtree follows, while parent nodes are never updated.
        /// </summary>
        private void ProjectTreeListView_AfterCheck(object sender, TreeViewEventArgs e) {
            CollectionUtils.EachChildsDo(e.Node, m => m.Nodes, m => m.Checked = e.Node.Checked);
        }

        /// <summary>
        /// Unchecks each node whose model is marked Printed. Printed comes from the model, not from
        /// the suffix added during this session. Unchecking a parent also raises AfterCheck, which
        /// unchecks all its descendants, including unprinted ones.
        /// </summary>
        private void UnSelectPrintedButton_Click(object sender, EventArgs e) {
            foreach (TreeNode pNode in this.ProjectTreeListView.Nodes) {
                var pPrintNode = (PrintNodeModel)pNode.Tag;
                if (pPrintNode.Printed)
                    pNode.Checked = false;
                CollectionUtils.EachChildsDo(pNode, m => m.Nodes, m => {
                    var printNode = (PrintNodeModel)m.Tag;
                    if (printNode.Printed)
                        m.Checked = false;
                });
            }
        }
        #endregion 事件响应
    }
}
