/*
 * Builds a dialog that turns chosen Excel workbooks into cell data for a list of template tables
 * and hands the result, with a batch number, pile and part text and dates, to a callback. The tree
 * holds one folder node whose children carry the same MbTableModel objects as _tables, so data
 * written during import is what the preview and the OK button later read. Importing matches each
 * workbook's sheet names to TableNumber, cuts the workbook down to the matched sheet and its
 * attached "附表" sheets, copies print settings from the template, sets links and reads title cells.
 * OK then rejects checked tables that have no imported data, so import must come first.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using AppContext = SyroRex.AppContext;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.Models;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using BraroRia.Commands.Links;
using WelvoZo.Utils.XlsXlsxUtils;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Web;
using System.Windows.Forms;

namespace GarroRa.FormWbs1.Common
{
    public class ImportBatchForm : DialogBase
    {
        /// <summary>
        /// Preview control built inside CellPanel by the constructor; it stays hidden until the
        /// current tree node holds imported data, and it is disposed and set to null when the form
        /// closes.
        /// </summary>
        private AxCell _cell;

        /// <summary>
        /// Called by OkButton_Click with the finished model; the node-based constructor replaces it
        /// with a forwarder to CreateBatchFunction.
        /// </summary>
        private Action<SelectInfoModel> _selectCallback;

        /// <summary>
        /// Used both as the pickers' display format and as the only pattern ParseDate accepts:
        /// four-digit year, two-digit month and day, separated by dots.
        /// </summary>
        private const string DateTimeFormat = "yyyy.MM.dd";

        /// <summary>
        /// Resolved from the container on every access, so it depends on _container being assigned
        /// at the start of the constructor.
        /// </summary>
        private ICommandSender _commandSender
        {
            get
            {
                return _container.GetObject<ICommandSender>();
            }
        }
        /// <summary>
        /// The same instances sit in the tree nodes' Tag, so ExcelCellData written during import is
        /// seen by the preview and by OK.
        /// </summary>
        private List<MbTableModel> _tables;

        /// <summary>
        /// Static, so it is shared by every instance of this form and keeps entries for as long as
        /// the type is loaded; keyed by template node id and filled only by GetMbNodeAutoSetLinks.
        /// </summary>
        private static Dictionary<long, List<AutoSetLinkModel>> _mbNodeTableAuotSetLinks = new Dictionary<long, List<AutoSetLinkModel>>();
        /// <summary>
        /// The part argument fills both the pile text box and the part text box; a null date leaves
        /// its picker unchecked and blank. SerialNumber has a designer Minimum of 1, so a serial
        /// below 1 makes NumericUpDown throw.
        /// </summary>
        public ImportBatchForm(string packageTitle, List<MbTableModel> tables, Action<SelectInfoModel> selectCallback, int serial = 1, string part = null, DateTime? constructDate = null, DateTime? constructEndDate = null, DateTime? checkDate = null)
        {
            _container = AppContext.Container;
            _selectCallback = selectCallback;
            InitializeComponent();
            _tables = tables;
            // The cell is registered and made read-only because it only previews imported data;
            // editing happens elsewhere.
            _cell = CellUtils.CreateCellToControl(CellPanel, null);
            _cell.Dock = DockStyle.Fill;
            CellUtils.Register(_cell);
            _cell.WorkbookReadonly = true;
            _cell.Visible = false;
            groupBox1.Dock = DockStyle.Fill;
            TableTreeView.Dock = DockStyle.Fill;
            SerialNumber.Value = serial;
            PileTextBox.Text = part;
            PilePartTextBox.Text = part;
            // ShowCheckBox lets the user clear a date, and the Custom format is needed for the
            // CustomFormat switching below to have any effect.
            ConstructDateTimePicker.ShowCheckBox = true;
            ConstructDateTimePicker.Format = DateTimePickerFormat.Custom;
            ConstructEndDateTimePicker.ShowCheckBox = true;
            ConstructEndDateTimePicker.Format = DateTimePickerFormat.Custom;
            CheckDateTimePicker.ShowCheckBox = true;
            CheckDateTimePicker.Format = DateTimePickerFormat.Custom;
            if (constructDate.HasValue)
            {
                ConstructDateTimePicker.Value = constructDate.Value;
                ConstructDateTimePicker.CustomFormat = DateTimeFormat;
            }
            else
            {
                // A DateTimePicker always holds a value, so an unset date is shown by unchecking
                // it and using a single-space format that displays nothing; OK reads only Checked.
                ConstructDateTimePicker.Checked = false;
                ConstructDateTimePicker.CustomFormat = " ";
            }
            if (constructEndDate.HasValue)
            {
                ConstructEndDateTimePicker.Value = constructEndDate.Value;
                ConstructEndDateTimePicker.CustomFormat = DateTimeFormat;
            }
            else
            {
                ConstructEndDateTimePicker.Checked = false;
                ConstructEndDateTimePicker.CustomFormat = " ";
            }
            if (checkDate.HasValue)
            {
                CheckDateTimePicker.Value = checkDate.Value;
                CheckDateTimePicker.CustomFormat = DateTimeFormat;
            }
            else
            {
                CheckDateTimePicker.Checked = false;
                CheckDateTimePicker.CustomFormat = " ";
            }
            // The tree must end up with exactly one root folder, because OK and the import code
            // read only Nodes[0].
            TableTreeView.Nodes.Clear();
            LoadTableTree(packageTitle, tables);
        }

        /// <summary>
        /// 按模板节点建表格列表打开；确认时触发 CreateBatchFunction。partTypeName 显示在标题中。
        /// </summary>
        public ImportBatchForm(string packageTitle, List<MbNodeModel> mbNodes, string partTypeName)
            : this(packageTitle, (mbNodes ?? new List<MbNodeModel>()).ConvertAll(m => new MbTableModel
            {
                Id = m.Id,
                NodeType = m.NodeType,
                Name = m.Title,
                TableNumber = m.TableNumber,
                GetCellDataFunc = () => AppContext.Container.GetObject<ICommandSender>().SendAndGetResult<byte[], Commands2.Mbs.GetMbNodeCellDataCommand>(
                    new Commands2.Mbs.GetMbNodeCellDataCommand { OfficialMb = true, MbNodeId = m.Id }, r => r.ReturnCellData),
            }), null)
        {
            // The chained constructor receives a null callback, and this line replaces it; the
            // null-conditional call means OK does nothing when no handler is attached. Each table
            // built above fetches its template cell data lazily through GetMbNodeCellDataCommand,
            // and a null node list becomes an empty one.
            _selectCallback = model => CreateBatchFunction?.Invoke(model);
            Text = $"导入批次（{partTypeName}）";
        }

        /// <summary>
        /// 确认提交时触发（用按模板节点打开的构造时）
        /// </summary>
        public event Action<SelectInfoModel> CreateBatchFunction;
        /// <summary>
        /// 创建节点
        /// </summary>
        private TreeNode CreateTableNode(MbTableModel model)
        {
            // Name holds the id as text because the import code finds a node again with Nodes.Find
            // on that id; the image key is the NodeType name, looked up in TreeViewNodeImageList.
            TreeNode node = new TreeNode();
            node.Text = model.Name;
            node.Tag = model;
            node.Name = model.Id.ToString();
            node.ImageKey = model.NodeType.ToString();
            node.SelectedImageKey = model.NodeType.ToString();
            return node;
        }
        private TreeNode CreateTableFolderNode(string title)
        {
            TreeNode node = new TreeNode();
            node.Text = title;
            // "Folder" is one of the keys set on TreeViewNodeImageList in InitializeComponent.
            node.ImageKey = "Folder";
            node.SelectedImageKey = node.ImageKey;
            return node;
        }
        private void LoadTableTree(string packageTitle, List<MbTableModel> tables)
        {
            #region MyRegion
            // The suffix is added when the list is empty or null, since a null Count compared with
            // 0 is false.
            TreeNode folderNode = CreateTableFolderNode(packageTitle + (tables?.Count > 0 ? "" : "（暂无表格）"));
            folderNode.Checked = true;
            TableTreeView.Nodes.Add(folderNode);
            foreach (var table in tables)
            {
                TreeNode tableNode = CreateTableNode(table);
                // Each child is checked one by one, since they are added after the folder's
                // Checked was set.
                tableNode.Checked = true;
                folderNode.Nodes.Add(tableNode);
            }
            folderNode.Expand();
            #endregion
        }
        /// <summary>
        /// Hides the preview in three cases: no current node, the folder node (its Tag is not an
        /// MbTableModel), or a table not yet imported; otherwise it loads the table's bytes into
        /// the preview cell.
        /// </summary>
        private void ShowCellIfNot()
        {
            var node = TableTreeView.CurrentNode;
            if (node == null)
            {
                _cell.Visible = false;
                return;
            }
            var table = node.Tag as MbTableModel;
            if (table == null)
            {
                _cell.Visible = false;
                return;
            }
            var cellData = table.ExcelCellData;
            if (cellData == null)
            {
                _cell.Visible = false;
                return;
            }
            _cell.Visible = true;
            CellUtils.SetContent(_cell, cellData);
        }
        /// <summary>
        /// Scans sheets in order and each position in order, and takes the first position whose
        /// trimmed text equals one of the titles exactly; it returns the trimmed text of the
        /// position GetNextPosition gives for Right. A matching label with an empty right neighbour
        /// does not stop the scan, so a later label can still answer. Null comes back when no
        /// titles are given or nothing matches.
        /// </summary>
        private string GetTitleTextFromCell(AxCell cell, params string[] titles)
        {
            if (titles == null || titles.Length == 0) return null;
            var sheetCount = CellUtils.GetSheetCount(cell);
            for (int i = 0; i < sheetCount; i++)
            {
                var positions = CellUtils.GetSheetPositions(cell, i);
                foreach (var position in positions)
                {
                    var cellText = CellUtils.GetCellString(cell, position)?.Trim();
                    if (string.IsNullOrEmpty(cellText)) continue;
                    if (titles.XAny(title => title == cellText))
                    {
                        var valuePosition = CellUtils.GetNextPosition(cell, position, CellUtils.NextPositionDirection.Right);
                        if (valuePosition != null)
                        {
                            var text = CellUtils.GetCellString(cell, valuePosition)?.Trim();
                            if (!string.IsNullOrEmpty(text))
                            {
                                return text;
                            }
                        }
                    }
                }
            }
            return null;
        }

        private string GetPiePartFromCell(AxCell cell)
        {
            return GetTitleTextFromCell(cell, "桩号及部位");
        }

        private string GetPartFromCell(AxCell cell)
        {
            // Either label is accepted; whichever is met first in scan order wins, not the first
            // title listed.
            return GetTitleTextFromCell(cell, "部位", "具体部位");
        }

        private DateTime? GetCheckDateFromCell(AxCell cell)
        {
            // Null when the label is missing or its text is not exactly in DateTimeFormat.
            var text = GetTitleTextFromCell(cell, "检验时间");
            if (!string.IsNullOrEmpty(text))
            {
                var date = ParseDate(text);
                return date;
            }
            return null;
        }

        private DateTime? ParseDate(string text)
        {
            DateTime dt;
            // Exact match under the invariant culture: slashes, a time part or surrounding spaces
            // all make the parse fail and give null.
            if (DateTime.TryParseExact(text, DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dt))
            {
                return dt;
            }
            return null;
        }

        private XTuple<DateTime?, DateTime?> GetConstructDateFromCell(AxCell cell)
        {
            var text = GetTitleTextFromCell(cell, "施工时间");
            if (!string.IsNullOrEmpty(text))
            {
                // The text is split on '~' with empty pieces dropped: one piece gives a start
                // only, two give start and end, and three or more fall through to null as if the
                // label were absent. Pieces are not trimmed, so "start ~ end" with spaces gives a
                // non-null tuple holding two nulls.
                var array = text.Split("~".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (array.Length == 1)
                {
                    var date = ParseDate(array[0]);
                    return new XTuple<DateTime?, DateTime?>(date, null);
                }
                else if (array.Length == 2)
                {
                    var date = ParseDate(array[0]);
                    var date2 = ParseDate(array[1]);
                    return new XTuple<DateTime?, DateTime?>(date, date2);
                }
            }
            return null;
        }
        #region 事件
        /// <summary>
        /// Reads only the checked children of the single root folder and turns each into an
        /// ExcelTableModel, then checks the batch number and dates before calling the callback.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            var tables = new List<ExcelTableModel>();
            if (TableTreeView.Nodes.Count > 0)
            {
                var checkTopNode = TableTreeView.Nodes[0];
                // A folder with no children means the table list was empty when the form opened.
                if (checkTopNode.Nodes.Count == 0)
                {
                    MessageBox.Show("该工序暂无表格");
                    return;
                }
                foreach (TreeNode node in checkTopNode.Nodes)
                {
                    if (node.Checked)
                    {
                        var table = node.Tag as MbTableModel;
                        // One checked table without imported data stops the whole submission, so
                        // the user must either import it or uncheck it.
                        if (table.ExcelCellData == null)
                        {
                            MessageBox.Show($"'{table.Name}'的表格还未导入");
                            return;
                        }
                        tables.Add(new ExcelTableModel()
                        {
                            MbNodeId = table.Id,
                            CellData = table.ExcelCellData
                        });
                    }
                }
            }
            if (tables.Count == 0)
            {
                MessageBox.Show("请选择工序表格");
                return;
            }
            // Floor removes any fractional part before the int conversion; the check below catches
            // a value under 1 even though the designer Minimum is also 1.
            var serial = Convert.ToInt32(Math.Floor(SerialNumber.Value));
            if (serial < 1)
            {
                MessageBox.Show("批次不能小于1");
                return;
            }
            var pile = PileTextBox.Text.Trim();
            var part = PilePartTextBox.Text.Trim();
            // Only the Checked state decides whether a date is sent; Date drops the time part the
            // picker may carry.
            DateTime? constructDate = ConstructDateTimePicker.Checked ? ConstructDateTimePicker.Value.Date : (DateTime?)null;
            DateTime? constructEndDate = ConstructEndDateTimePicker.Checked ? ConstructEndDateTimePicker.Value.Date : (DateTime?)null;
            DateTime? checkDate = CheckDateTimePicker.Checked ? CheckDateTimePicker.Value.Date : (DateTime?)null;
            // An end date alone is refused, and an end before the start is refused; equal start
            // and end pass.
            if (constructEndDate.HasValue && !constructDate.HasValue)
            {
                MessageBox.Show("请填写施工开始日期");
                return;
            }
            if (constructDate.HasValue && constructEndDate.HasValue && constructEndDate.Value < constructDate.Value)
            {
                MessageBox.Show("施工结束日期不能小于施工开始日期");
                return;
            }
            // The Wbs, process and Name fields are left unset here.
            var model = new SelectInfoModel()
            {
                SerialNumber = serial,
                SelectedTables = tables,
                Pile = pile,
                PilePart = part,
                ConstructDate = constructDate,
                ConstructEndDate = constructEndDate,
                CheckDate = checkDate
            };
            // The form is not closed here; whatever receives the callback decides what happens
            // next.
            _selectCallback(model);
        }
        /// <summary>
        /// Keeps MyTreeView's CurrentNode in step with the changed node before refreshing the
        /// preview, since ShowCellIfNot reads CurrentNode.
        /// </summary>
        private void TableTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            if (TableTreeView.CurrentNode != node)
            {
                TableTreeView.SetCurrentNode(node, false);
            }
            ShowCellIfNot();
        }

        protected override bool HandleEnterKey
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Releases the preview control; the null check stops a second dispose if FormClosing is
        /// raised again after a cancelled close.
        /// </summary>
        private void CreateBatchForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_cell != null)
            {
                _cell.Dispose();
                _cell = null;
            }
        }

        /// <summary>
        /// Shared by all three pickers: whenever ValueChanged fires, the display follows the
        /// checkbox, blank when unchecked.
        /// </summary>
        private void DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            var dtp = sender as DateTimePicker;
            if (dtp.Checked)
            {
                dtp.CustomFormat = DateTimeFormat;
            }
            else
            {
                dtp.CustomFormat = " ";
            }
        }

        /// <summary>
        /// Looks up a template node's link rules once and serves later calls from the static cache.
        /// </summary>
        private List<AutoSetLinkModel> GetMbNodeAutoSetLinks(long mbNodeId)
        {
            if (_mbNodeTableAuotSetLinks.ContainsKey(mbNodeId))
            {
                return _mbNodeTableAuotSetLinks[mbNodeId];
            }
            var cmd = new GetMbTableAutoSetLinksCommand()
            {
                MbNodeId = mbNodeId
            };
            // A null result is stored as an empty list, so a node without rules is not queried
            // again either.
            var links = _commandSender.SendAndGetResult(cmd, m => m.ReturnList) ?? new List<AutoSetLinkModel>();
            _mbNodeTableAuotSetLinks[mbNodeId] = links;
            return links;
        }
        /// <summary>
        /// Lets the user pick workbooks, clears earlier import results, then runs the import inside
        /// LoadingTaskForm and refreshes the tree, text boxes and pickers with what was found.
        /// </summary>
        private void SelectFileButton_Click(object sender, EventArgs e)
        {
            #region 选择文件
            List<string> filePaths;
            using (var dialog = new OpenFileDialog { Multiselect = true, Filter = "Excel文件|*.xls;*.xlsx" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    filePaths = new List<string>(dialog.FileNames);
                }
                else
                {
                    return;
                }
            }
            #endregion
            // Guards the case of the dialog returning OK with no file names.
            if (filePaths.Count == 0)
            {
                MessageBox.Show("请选择文件");
                return;
            }

            #region 重置
            // Every import starts from scratch: all data is cleared and every node unchecked and
            // renamed, so tables no file matches end up unchecked and without data.
            foreach (var table in _tables)
            {
                table.ExcelCellData = null;
            }
            foreach (TreeNode node in TableTreeView.Nodes[0].Nodes)
            {
                var table = node.Tag as MbTableModel;
                node.Text = table.Name;
                node.Checked = false;
            }
            #endregion
            // Only tables with a TableNumber can be matched, because matching compares sheet names
            // with TableNumber.
            List<MbTableModel> waitTables = new List<MbTableModel>();
            foreach (var table in _tables)
            {
                if (!string.IsNullOrEmpty(table.TableNumber))
                {
                    waitTables.Add(table);
                }
            }
            // One scratch cell is reused for every file and table; both the completion and the
            // error delegate release it to the pool.
            var cell = CellUtils.CreateCell(null);
            // The callback receives every selected file path. Files that are not .xls or .xlsx are
            // skipped. An .xlsx file is first converted by CopyWorkbook and is only imported when
            // that succeeds; when it fails, the file is skipped.
            LoadingTaskForm.Start("导入表格处理...", false, (setStatus, isCancelOrExit, _w) =>
            {
                // These values are gathered across all files and tables; the first non-empty value
                // found wins and later ones are ignored.
                string piePart = null;
                string part = null;
                DateTime? constructDate = null, constructEndDate = null;
                DateTime? checkDate = null;
                foreach (var path in filePaths)
                {
                    var isXls = Path.GetExtension(path).ToLower() == ".xls";
                    var isXlsx = Path.GetExtension(path).ToLower() == ".xlsx";
                    if (!isXls && !isXlsx) continue;
                    if (isXlsx)
                    {
                        var status = CopyATableFile.CopyWorkbook(path);
                        if (status == CopyATableFile.ProcessStatus.ConvertSuccess)
                        {
                            CellUtils.ImportExcel(cell, CopyATableFile.ExcelName);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        CellUtils.ImportExcel(cell, path);
                    }
                    var sheetCount = CellUtils.GetSheetCount(cell);
                    var i = 0;
                    var allExcelSheetData = new List<ExcelSheetData>();
                    // Groups sheets: a sheet starts a group and each following sheet whose label
                    // starts with "附表" joins it. For labels A, 附表1, 附表2, B this gives A at index 0
                    // with Amount 3 and B at index 3 with Amount 1. The first sheet of a group is
                    // never tested, so a workbook beginning with a "附表" sheet makes that sheet a
                    // group head.
                    while (i < sheetCount)
                    {
                        var sheetName = cell.GetSheetLabel(i);
                        var data = new ExcelSheetData()
                        {
                            SheetIndex = i,
                            SheetName = sheetName,
                            ToTable = null,
                            Amount = 1
                        };
                        allExcelSheetData.Add(data);
                        i++;

                        while (i < sheetCount)
                        {
                            var tableName = cell.GetSheetLabel(i);
                            if (tableName.StartsWith("附表"))
                            {
                                data.Amount++;
                                i++;
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    var getSheetTables = new List<MbTableModel>();
                    // Each waiting table claims the first unclaimed group whose name equals its
                    // TableNumber; the ToTable null test keeps two tables with the same
                    // TableNumber from taking the same group.
                    foreach (var table in waitTables)
                    {
                        var matchedSheets = allExcelSheetData.XFindAll(m => m.ToTable == null && m.SheetName == table.TableNumber);
                        var sheet = matchedSheets.FirstOrDefault();
                        if (sheet != null)
                        {
                            sheet.ToTable = table;
                            getSheetTables.Add(table);
                        }
                    }
                    // A file that matches no table is skipped without touching the tree.
                    if (getSheetTables.Count == 0) continue;
                    // Matched tables leave the waiting list, so when several files hold the same
                    // sheet name the first file processed wins.
                    waitTables.RemoveAll(m => getSheetTables.Contains(m));
                    // Snapshot of the whole imported workbook; each table restores it before
                    // deleting sheets, because the deletions below are destructive.
                    var currentBuffer = CellUtils.GetContent(cell);
                    foreach (var table in getSheetTables)
                    {
                        // The template cell data is loaded into the scratch cell only to read its
                        // print margins, alignment and orientation; a null GetCellDataFunc or null
                        // data leaves setting null and the imported print settings unchanged.
                        var sheetCellData = table.GetCellDataFunc?.Invoke();
                        PageSetting setting = null;
                        if (sheetCellData != null)
                        {
                            CellUtils.SetContent(cell, sheetCellData);
                            setting = new PageSetting()
                            {
                                MarginLeft = cell.PrintGetMargin(0),
                                MarginTop = cell.PrintGetMargin(1),
                                MarginRight = cell.PrintGetMargin(2),
                                MarginBottom = cell.PrintGetMargin(3),
                                VerticalAlign = cell.PrintGetVAlign(0),
                                HorizontalAlign = cell.PrintGetHAlign(0),
                                Orient = cell.PrintGetOrient()
                            };
                        }
                        CellUtils.SetContent(cell, currentBuffer);
                        var sheet = allExcelSheetData.Find(m => m.ToTable == table);
                        var sheetIndex = sheet.SheetIndex;
                        var amount = sheet.Amount;
                        // Trailing sheets are removed before leading ones so sheetIndex still
                        // points at the group. With 5 sheets and a group at index 1 with Amount 2,
                        // sheets 3 and 4 go first, then sheet 0, leaving the two grouped sheets.
                        if (sheetIndex + amount < sheetCount)
                        {
                            cell.DeleteSheet(sheetIndex + amount, sheetCount - sheetIndex - amount);
                        }
                        if (sheetIndex > 0)
                        {
                            cell.DeleteSheet(0, sheetIndex);
                        }
                        if (setting != null)
                        {
                            // Margins are passed in the order top, left, bottom, right, which
                            // differs from the left, top, right, bottom order in which they were
                            // read.
                            cell.PrintSetMargin(setting.MarginTop, setting.MarginLeft, setting.MarginBottom, setting.MarginRight);
                            cell.PrintSetAlign(setting.HorizontalAlign, setting.VerticalAlign);
                            cell.PrintSetOrient(setting.Orient);
                        }
                        #region 关联
                        // Link rules come from the template node; keyword rules find cells by
                        // text, position rules name a fixed cell.
                        var autoSetLinks = GetMbNodeAutoSetLinks(table.Id);
                        if (autoSetLinks?.Count > 0)
                        {
                            var keywordLinks = autoSetLinks.FindAll(m => m.Mode == AutoSetLinkModel.ModeType.Keyword && !string.IsNullOrEmpty(m.Keyword) && !string.IsNullOrEmpty(m.LinkCode));
                            var positionLinks = autoSetLinks.FindAll(m => m.Mode == AutoSetLinkModel.ModeType.Position && m.Position != null && !string.IsNullOrEmpty(m.LinkCode));
                            if (keywordLinks.Count > 0)
                            {
                                var sheetCount1 = CellUtils.GetSheetCount(cell);
                                for (var sheeIndex = 0; sheeIndex < sheetCount1; sheeIndex++)
                                {
                                    var cellPositions = CellUtils.GetCellPositions(cell, sheeIndex);
                                    foreach (var link in keywordLinks)
                                    {
                                        // The occurrence count restarts for every sheet and every
                                        // rule, so KeywordIndex 2 means the second matching cell
                                        // on each sheet; with no positive KeywordIndex every
                                        // matching cell gets the link.
                                        var count = 0;
                                        foreach (var position in cellPositions)
                                        {
                                            // Cell text is trimmed and stripped of line breaks and
                                            // tabs, then compared with the keyword ignoring case,
                                            // so a label split over two lines still matches.
                                            var cellText = CellUtils.GetCellString(cell, position)?.Trim().Replace("\n", "").Replace("\r", "").Replace("\t", "");
                                            if (string.IsNullOrEmpty(cellText)) continue;
                                            if (!cellText.Equals(link.Keyword, StringComparison.OrdinalIgnoreCase)) continue;
                                            count++;
                                            if (link.KeywordIndex.HasValue && link.KeywordIndex.Value > 0)
                                            {
                                                if (count != link.KeywordIndex.Value) continue;
                                            }
                                            CellPosition valuePosition = null;
                                            // Right and Down take the neighbouring position from
                                            // GetNextPosition and Self links the keyword cell
                                            // itself; any other direction leaves valuePosition
                                            // null and nothing is set.
                                            switch (link.Direction)
                                            {
                                                case AutoSetLinkModel.DirectionType.Right:
                                                    valuePosition = CellUtils.GetNextPosition(cell, position, CellUtils.NextPositionDirection.Right);
                                                    break;
                                                case AutoSetLinkModel.DirectionType.Down:
                                                    valuePosition = CellUtils.GetNextPosition(cell, position, CellUtils.NextPositionDirection.Bottom);
                                                    break;
                                                case AutoSetLinkModel.DirectionType.Self:
                                                    valuePosition = position;
                                                    break;
                                            }
                                            if (valuePosition != null)
                                            {
                                                _commandSender.Send(new SetLinkToCellCommand()
                                                {
                                                    Cell = cell,
                                                    LinkNodeCode = link.LinkCode,
                                                    Position = valuePosition
                                                });
                                            }
                                        }
                                    }
                                }
                            }
                            if (positionLinks.Count > 0)
                            {
                                foreach (var link in positionLinks)
                                {
                                    // These tests repeat the filter used to build positionLinks.
                                    if (link.Mode != AutoSetLinkModel.ModeType.Position) continue;
                                    if (link.Position == null) continue;
                                    if (string.IsNullOrEmpty(link.LinkCode)) continue;
                                    _commandSender.Send(new SetLinkToCellCommand()
                                    {
                                        Cell = cell,
                                        LinkNodeCode = link.LinkCode,
                                        Position = link.Position
                                    });
                                }
                            }
                        }
                        #endregion
                        // Title values are read from the cut-down workbook of each table until
                        // each one has been found once.
                        if (string.IsNullOrEmpty(piePart))
                        {
                            piePart = GetPiePartFromCell(cell);
                        }
                        if (string.IsNullOrEmpty(part))
                        {
                            part = GetPartFromCell(cell);
                        }
                        if (!constructDate.HasValue)
                        {
                            var tuple = GetConstructDateFromCell(cell);
                            if (tuple != null)
                            {
                                constructDate = tuple.Item1;
                                constructEndDate = tuple.Item2;
                            }
                        }
                        // The check date is assigned even when null, so later tables keep trying
                        // until one yields a date.
                        if (!checkDate.HasValue)
                        {
                            var date = GetCheckDateFromCell(cell);
                            checkDate = date;
                        }
                        // Sheet 0 is made current before the bytes are saved, so the preview opens
                        // on the table's own sheet.
                        CellUtils.SetCurrentSheet(cell, 0);
                        table.ExcelCellData = CellUtils.GetContent(cell);
                        // Nodes were named by id in CreateTableNode; the matched node turns green,
                        // gets the "【已导入】" prefix and is checked again after the reset.
                        this.Invoke(() =>
                        {
                            var node = TableTreeView.Nodes[0].Nodes.Find(table.Id.ToString(), true).FirstOrDefault();
                            node.ForeColor = System.Drawing.Color.Green;
                            node.Text = $"【已导入】{table.Name}";
                            node.Checked = true;
                        });
                    }
                }
                // After all files, the text boxes and pickers are overwritten with what was
                // extracted, including nulls, so values typed earlier are replaced and pickers
                // with nothing found end up unchecked and blank.
                this.Invoke(() =>
                {
                    PileTextBox.Text = piePart;
                    PilePartTextBox.Text = part;
                    if (constructDate != null)
                    {
                        ConstructDateTimePicker.Value = constructDate.Value;
                        ConstructDateTimePicker.CustomFormat = DateTimeFormat;
                    }
                    else
                    {
                        ConstructDateTimePicker.Checked = false;
                        ConstructDateTimePicker.CustomFormat = " ";
                    }
                    if (constructEndDate.HasValue)
                    {
                        ConstructEndDateTimePicker.Value = constructEndDate.Value;
                        ConstructEndDateTimePicker.CustomFormat = DateTimeFormat;
                    }
                    else
                    {
                        ConstructEndDateTimePicker.Checked = false;
                        ConstructEndDateTimePicker.CustomFormat = " ";
                    }
                    if (checkDate.HasValue)
                    {
                        CheckDateTimePicker.Value = checkDate.Value;
                        CheckDateTimePicker.CustomFormat = DateTimeFormat;
                    }
                    else
                    {
                        CheckDateTimePicker.Checked = false;
                        CheckDateTimePicker.CustomFormat = " ";
                    }
                });
            }, f =>
            {
                // Completion delegate: it releases the scratch cell, selects the folder, then the
                // first imported table so its preview is shown.
                CellUtils.ReleaseCellToPool(cell);
                this.Invoke(() =>
                {
                    TableTreeView.SetCurrentNode(TableTreeView.Nodes[0], true);
                    foreach (TreeNode node in TableTreeView.Nodes[0].Nodes)
                    {
                        var table = node.Tag as MbTableModel;
                        if (table.ExcelCellData != null)
                        {
                            TableTreeView.SetCurrentNode(node, true);
                            break;
                        }
                    }
                });
            }, (f, error) =>
            {
                // Error delegate: it only releases the scratch cell, so tables imported before the
                // error keep their data and green nodes.
                CellUtils.ReleaseCellToPool(cell);
            });
        }

        /// <summary>
        /// Cascades a folder's check state to its children; table nodes return at once because
        /// their Tag is set, which also ends the AfterCheck raised for each child changed here.
        /// </summary>
        private void TableTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            var node = e.Node;
            if (node.Tag != null) return;
            if (node.Checked)
            {
                foreach (TreeNode n in node.Nodes)
                {
                    n.Checked = true;
                }
            }
            else
            {
                foreach (TreeNode n in node.Nodes)
                {
                    n.Checked = false;
                }
            }
        }
        #endregion
        /// <summary>
        /// One sheet group: index and label of its first sheet, Amount as the number of sheets
        /// including the first, and ToTable as the table that claimed it.
        /// </summary>
        private class ExcelSheetData
        {
            public int SheetIndex { get; set; }
            public string SheetName { get; set; }
            public int Amount { get; set; }
            public MbTableModel ToTable { get; set; }
        }
        /// <summary>
        /// Print settings copied from template cell data and applied to the cut-down imported
        /// workbook.
        /// </summary>
        private class PageSetting
        {
            public int MarginLeft { get; set; }
            public int MarginTop { get; set; }
            public int MarginRight { get; set; }
            public int MarginBottom { get; set; }
            public int VerticalAlign { get; set; }
            public int HorizontalAlign { get; set; }
            public int Orient { get; set; }
        }


        #region 内部对象
        /// <summary>
        /// 按模板新建批次时的表格
        /// </summary>
        public class TableModel
        {
            public long Id { get; set; }
            public long MbNodeId { get; set; }
            public string Title { get; set; }
        }

        /// <summary>
        /// 用给定表格打开新建批次窗口
        /// </summary>
        public delegate void CreateBatchFunc(List<TableModel> tables);

        /// <summary>
        /// GetCellDataFunc gives template cell data, used here only for print settings;
        /// ExcelCellData holds the imported result and is null until an import matches this table.
        /// </summary>
        public class MbTableModel
        {
            public MbNodeType NodeType { get; set; }
            public string Name { get; set; }
            public long Id { get; set; }

            public XFunc<byte[]> GetCellDataFunc { get; set; }
            public string TableNumber { get; set; }
            public byte[] ExcelCellData { get; set; }
        }
        /// <summary>
        /// Built by OkButton_Click for each checked imported table; PileFilter is not set by this
        /// form.
        /// </summary>
        public class ExcelTableModel
        {
            public long MbNodeId { get; set; }
            public byte[] CellData { get; set; }
            /// <summary>
            /// 只放入该桩号的批次；为空时放入每个批次
            /// </summary>
            public string PileFilter { get; set; }
        }
        public class SelectInfoModel
        {
            public string WbsCode { get; set; }
            public string WbsName { get; set; }
            public string ParentWbsCode { get; set; }
            public string ParentWbsName { get; set; }
            public string ProcessCode { get; set; }
            public string ProcessName { get; set; }
            public int SerialNumber { get; set; }
            public string Name { get; set; }
            public string Pile { get; set; }
            public string PilePart { get; set; }
            public DateTime? ConstructDate { get; set; }
            public DateTime? ConstructEndDate { get; set; }
            public DateTime? CheckDate { get; set; }

            /// <summary>
            /// One entry per checked imported table in tree order; AmountList below builds a new
            /// single-entry list from Pile and PilePart on every read.
            /// </summary>
            public List<ExcelTableModel> SelectedTables { get; set; }

            /// <summary>
            /// 要建的批次：本窗口一次导入一个批次，即填写的桩号及部位
            /// </summary>
            public List<AmountModel> AmountList => new List<AmountModel> { new AmountModel { Pile = Pile, PierFilter = PilePart } };
        }

        /// <summary>
        /// 一个批次的桩号及部位
        /// </summary>
        public class AmountModel
        {
            public string Pile { get; set; }
            /// <summary>
            /// Carries PilePart from SelectInfoModel.
            /// </summary>
            public string PierFilter { get; set; }
        }
        #endregion


        #region 自动生成代码
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private SyroRex.WinForm.UserControls.MyTreeView TableTreeView;
        private System.Windows.Forms.ImageList TreeViewNodeImageList;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.NumericUpDown SerialNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel CellPanel;
        private System.Windows.Forms.Panel ListPanel;
        private System.Windows.Forms.TextBox PileTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox PilePartTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DateTimePicker ConstructEndDateTimePicker;
        private System.Windows.Forms.DateTimePicker CheckDateTimePicker;
        private System.Windows.Forms.DateTimePicker ConstructDateTimePicker;
        private System.Windows.Forms.Button SelectFileButton;

        /// <summary>
        /// Disposes only the designer components; the preview cell is disposed in the FormClosing
        /// handler instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the constructor later docks groupBox1 and TableTreeView to fill,
        /// overriding the small sizes set here, and all three pickers share one ValueChanged
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportBatchForm));
            this.panel2 = new System.Windows.Forms.Panel();
            this.CellPanel = new System.Windows.Forms.Panel();
            this.ListPanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TableTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.TreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.SelectFileButton = new System.Windows.Forms.Button();
            this.ConstructEndDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.CheckDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.ConstructDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.PilePartTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.PileTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.OkButton = new System.Windows.Forms.Button();
            this.SerialNumber = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.ListPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SerialNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.CellPanel);
            this.panel2.Controls.Add(this.ListPanel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(984, 660);
            this.panel2.TabIndex = 3;
            // 
            // CellPanel
            // 
            this.CellPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CellPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CellPanel.Location = new System.Drawing.Point(300, 0);
            this.CellPanel.Name = "CellPanel";
            this.CellPanel.Size = new System.Drawing.Size(684, 660);
            this.CellPanel.TabIndex = 3;
            // 
            // ListPanel
            // 
            this.ListPanel.Controls.Add(this.groupBox1);
            this.ListPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.ListPanel.Location = new System.Drawing.Point(0, 0);
            this.ListPanel.Name = "ListPanel";
            this.ListPanel.Size = new System.Drawing.Size(300, 660);
            this.ListPanel.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TableTreeView);
            this.groupBox1.Location = new System.Drawing.Point(45, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(139, 100);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择表格";
            // 
            // TableTreeView
            // 
            this.TableTreeView.AllowDrop = true;
            this.TableTreeView.CheckBoxes = true;
            this.TableTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.TableTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.TableTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.TableTreeView.HideSelection = false;
            this.TableTreeView.ImageIndex = 0;
            this.TableTreeView.ImageList = this.TreeViewNodeImageList;
            this.TableTreeView.Location = new System.Drawing.Point(20, 30);
            this.TableTreeView.Name = "TableTreeView";
            this.TableTreeView.SelectedImageIndex = 0;
            this.TableTreeView.Size = new System.Drawing.Size(86, 42);
            this.TableTreeView.TabIndex = 1;
            this.TableTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.TableTreeView_TreeNodeChanged);
            this.TableTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TableTreeView_AfterCheck);
            // 
            // TreeViewNodeImageList
            // 
            this.TreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeViewNodeImageList.ImageStream")));
            this.TreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.TreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.TreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.TreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.TreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.TreeViewNodeImageList.Images.SetKeyName(5, "Folder");
            this.TreeViewNodeImageList.Images.SetKeyName(6, "Process");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SelectFileButton);
            this.panel1.Controls.Add(this.ConstructEndDateTimePicker);
            this.panel1.Controls.Add(this.CheckDateTimePicker);
            this.panel1.Controls.Add(this.ConstructDateTimePicker);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.PilePartTextBox);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.PileTextBox);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.OkButton);
            this.panel1.Controls.Add(this.SerialNumber);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 660);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(984, 101);
            this.panel1.TabIndex = 2;
            // 
            // SelectFileButton
            // 
            this.SelectFileButton.AutoSize = true;
            this.SelectFileButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.SelectFileButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SelectFileButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.SelectFileButton.Location = new System.Drawing.Point(9, 66);
            this.SelectFileButton.Name = "SelectFileButton";
            this.SelectFileButton.Size = new System.Drawing.Size(117, 28);
            this.SelectFileButton.TabIndex = 17;
            this.SelectFileButton.Text = "(1).导入Excel文件";
            this.SelectFileButton.UseVisualStyleBackColor = false;
            this.SelectFileButton.Click += new System.EventHandler(this.SelectFileButton_Click);
            // 
            // ConstructEndDateTimePicker
            // 
            this.ConstructEndDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ConstructEndDateTimePicker.CustomFormat = "yyyy.MM.dd";
            this.ConstructEndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ConstructEndDateTimePicker.Location = new System.Drawing.Point(852, 6);
            this.ConstructEndDateTimePicker.Name = "ConstructEndDateTimePicker";
            this.ConstructEndDateTimePicker.ShowCheckBox = true;
            this.ConstructEndDateTimePicker.Size = new System.Drawing.Size(122, 21);
            this.ConstructEndDateTimePicker.TabIndex = 16;
            this.ConstructEndDateTimePicker.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
            // 
            // CheckDateTimePicker
            // 
            this.CheckDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckDateTimePicker.CustomFormat = "yyyy.MM.dd";
            this.CheckDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.CheckDateTimePicker.Location = new System.Drawing.Point(718, 38);
            this.CheckDateTimePicker.Name = "CheckDateTimePicker";
            this.CheckDateTimePicker.ShowCheckBox = true;
            this.CheckDateTimePicker.Size = new System.Drawing.Size(122, 21);
            this.CheckDateTimePicker.TabIndex = 15;
            this.CheckDateTimePicker.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
            // 
            // ConstructDateTimePicker
            // 
            this.ConstructDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ConstructDateTimePicker.CustomFormat = "yyyy.MM.dd";
            this.ConstructDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ConstructDateTimePicker.Location = new System.Drawing.Point(718, 6);
            this.ConstructDateTimePicker.Name = "ConstructDateTimePicker";
            this.ConstructDateTimePicker.ShowCheckBox = true;
            this.ConstructDateTimePicker.Size = new System.Drawing.Size(122, 21);
            this.ConstructDateTimePicker.TabIndex = 14;
            this.ConstructDateTimePicker.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(647, 43);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 13;
            this.label6.Text = "检验日期：";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(647, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "施工日期：";
            // 
            // PilePartTextBox
            // 
            this.PilePartTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PilePartTextBox.Location = new System.Drawing.Point(371, 38);
            this.PilePartTextBox.Name = "PilePartTextBox";
            this.PilePartTextBox.Size = new System.Drawing.Size(260, 21);
            this.PilePartTextBox.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(168, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(197, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "部位（桩号、桩孔号、构建编号）：";
            // 
            // PileTextBox
            // 
            this.PileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PileTextBox.Location = new System.Drawing.Point(371, 7);
            this.PileTextBox.Name = "PileTextBox";
            this.PileTextBox.Size = new System.Drawing.Size(260, 21);
            this.PileTextBox.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(288, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "桩号及部位：";
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.AutoSize = true;
            this.OkButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OkButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.OkButton.Location = new System.Drawing.Point(887, 66);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(87, 28);
            this.OkButton.TabIndex = 5;
            this.OkButton.Text = "(2).确定提交";
            this.OkButton.UseVisualStyleBackColor = false;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // SerialNumber
            // 
            this.SerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SerialNumber.Location = new System.Drawing.Point(920, 38);
            this.SerialNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.Size = new System.Drawing.Size(52, 21);
            this.SerialNumber.TabIndex = 2;
            this.SerialNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(873, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "批次：";
            // 
            // ImportBatchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 761);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1000, 500);
            this.Name = "ImportBatchForm";
            this.ShowIcon = false;
            this.Text = "导入批次";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CreateBatchForm_FormClosing);
            this.panel2.ResumeLayout(false);
            this.ListPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SerialNumber)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Assigned first thing in the constructor; _commandSender resolves every command sender
        /// from it.
        /// </summary>
        private SyroRex.Ioc.IContainer _container;
    }
}
