/*
 * Hosts an EditFormV2 spreadsheet editor as a borderless child form and adds a link toolbar
 * beneath it. The constructor subscribes to the editor's events. Most handlers either refresh the
 * text box that names the current cell or forward to callbacks held in a CellState. OpenData
 * supplies that CellState and must run before the state-dependent handlers, SaveCell, SetReadonly
 * or the cell's focus-loss save can do anything useful. Link buttons and Ctrl+J send commands
 * through the command sender and then refresh the name box, while most other public methods pass
 * straight through to the editor.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Forms;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using BraroRia.Links;
using BraroRia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelvoZo.Forms.Centers
{
    /// <summary>
    /// Every cell operation goes through the single AxCell returned by _cellForm.GetCell(), so
    /// edits made through the editor and through this class act on the same workbook.
    /// </summary>
    public class CellForm : Form
    {
        private ICommandSender _commandSender;
        private IEventPublisher _eventPublisher;
        private ILogFactory _logFactory;
        private ILog _log;

        private bool _isAdmin = false;
        private bool _linkAreaShowed = true;//是否显示链接按钮区域

        /// <summary>
        /// Embedded editor form, created once in the constructor and kept for the life of this
        /// form.
        /// </summary>
        private EditFormV2 _cellForm;

        /// <summary>
        /// Called on every click of the set-link button to build the dialog's tree; it is invoked
        /// without a null check.
        /// </summary>
        private XFunc<List<LinkNodeModel>> _getLinksFunc;
        /// <summary>
        /// Turns a link node code into the text shown in the name box; if it is null, the box gets
        /// a null value.
        /// </summary>
        private XFunc<string, string> _getLinkPathStringByCodeFunc;

        public CellForm(bool isAdmin, ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory,
            XFunc<List<LinkNodeModel>> getLinksFunc, XFunc<string, string> getLinkPathStringByCodeFunc, bool linkAreaShowed = true)
        {
            _isAdmin = isAdmin;
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;

            _log = logFactory.Create<CellForm>();

            _getLinksFunc = getLinksFunc;
            _getLinkPathStringByCodeFunc = getLinkPathStringByCodeFunc;

            _linkAreaShowed = linkAreaShowed;
            // Lets this form see key events before the focused child control does.
            this.KeyPreview = true;

            InitializeComponent();

            _cellForm = new EditFormV2();
            // A Form must stop being top-level before it can be added to a panel's Controls;
            // WinForms rejects adding a top-level control as a child.
            _cellForm.TopLevel = false;
            _cellForm.FormBorderStyle = FormBorderStyle.None;
            _cellForm.Dock = DockStyle.Fill;
            _cellForm.AllowEditSheet = true;
            _cellForm.OnCellOpend += _cellForm_OnCellOpend;
            _cellForm.OnCellFormatChanged += _cellForm_OnCellFormatChanged;
            _cellForm.OnCellSheetDeleted += _cellForm_OnCellSheetDeleted;
            _cellForm.OnCellSheetAdded += _cellForm_OnCellSheetAdded;
            _cellForm.OnCellSheetChanged += _cellForm_OnCellSheetChangedEvent;
            _cellForm.OnCellSelectChanged += _cellForm_OnCellSelectChanged;
            _cellForm.OnCellCheckCellChanged += _cellForm_OnCellCheckCellChanged;
            _cellForm.OnCellEditFinish += _cellForm_OnCellEditFinish;
            _cellForm.OnCellMouseLClick += _cellForm_OnCellMouseLClick;
            _cellForm.OnCellMouseDClick += _cellForm_OnCellMouseDClick;
            _cellForm.OnCellCellMove += _cellForm_OnCellCellMove;
            _cellForm.OnCellKeyDown += _cellForm_OnKeyDown;
            _cellForm.OnCellQuestion += _cellForm_OnCellQuestion;

            var cell = _cellForm.GetCell();
            // Saves whenever the cell control loses focus. The null guard matters because before
            // OpenData there is no state, and SaveCell would fail reading _cellState.Readonly.
            cell.Leave += (e1, o1) =>
            {
                //离开时保存CELL
                if (_cellState != null)
                {
                    this.SaveCell();
                }
            };

            CellPanel.Dock = DockStyle.Fill;
            CellFormPanel.Controls.Add(_cellForm);

            CellFormPanel.Dock = DockStyle.Fill;
            _cellForm.Show();

            // Starts from the constructor flag; OpenData, SetReadonly and the design methods later
            // overwrite this visibility.
            CellFormLinkToolSplitContainer.Visible = _linkAreaShowed;
        }

        /// <summary>
        /// A cell's variable name takes priority over its link. Only when the cell has no variable
        /// name is the link model's Note passed to the path function. For example, a cell with
        /// variable name "A" shows "A" even if it is linked. An unnamed cell whose link Note is a
        /// node code shows the path returned for that code. With neither, the box shows an empty
        /// string.
        /// </summary>
        public void UpdateCurrentCellTagName()
        {
            var showName = string.Empty;
            var cell = this._cellForm.GetCell();
            var sheet = cell.GetCurSheet();
            var row = cell.GetCurrentRow();
            var col = cell.GetCurrentCol();

            var varName = CellUtils.GetCellVarName(cell, new CellPosition { Col = col, Row = row, Sheet = sheet });
            if (!string.IsNullOrEmpty(varName))
            {
                showName = varName;
            }
            else
            {
                var model = LinkUtils.GetCellLinkModel(cell, col, row, sheet);
                if (!string.IsNullOrEmpty(model?.Note))
                {
                    showName = _getLinkPathStringByCodeFunc?.Invoke(model.Note);
                }
            }

            // The lambda assigns the text box through this form's Invoke, so the lookups above run
            // first on the calling thread.
            this.Invoke(() =>
            {
                CurrentCellTagNameTextBox.Text = showName;
            });
        }

        private void _cellForm_OnCellQuestion(EditFormV2 cellForm, AxCell cell, string keywords)
        {
            // Does nothing if no state is open or no AI callback was supplied.
            _cellState?.AskAiAction?.Invoke(cell, keywords);
        }

        private void _cellForm_OnCellOpend(EditFormV2 cellForm, AxCell cell)
        {
            this.UpdateCurrentCellTagName();
        }

        private void _cellForm_OnCellClosed(object sender, AxCell e)
        {
        }

        /// <summary>
        /// Links on the deleted sheet are cleared first, then the variables of the later sheets are
        /// moved forward. The range runs from deletedIndex + 1 up to GetTotalSheets(), because the
        /// -1 and +1 cancel. For example, deleting sheet 2 moves sheets 3 through the total count.
        /// </summary>
        private void _cellForm_OnCellSheetDeleted(EditFormV2 form, AxCell cell, int deletedIndex)
        {
            LinkUtils.ClearSheetLink(cell, deletedIndex);
            var moveSheetIndexFrom = deletedIndex + 1;
            var moveSheetIndexTo = cell.GetTotalSheets() - 1 + 1;
            LinkUtils.MoveSheetLinkVarForward(cell, moveSheetIndexFrom, moveSheetIndexTo);
        }

        private void _cellForm_OnCellSheetAdded(EditFormV2 form, AxCell cell, int addedSheetIndex, int? copyFromSheetIndex)
        {
            // Only a sheet copied from another sheet gets variables. A blank new sheet starts with
            // none.
            if (copyFromSheetIndex != null)
            {
                LinkUtils.CopySheetVar(cell, copyFromSheetIndex.Value, addedSheetIndex);
            }
        }

        private void _cellForm_OnCellSheetChangedEvent(EditFormV2 form, AxCell cell, _DCell2000Events_SheetChangedEvent e)
        {
            var oldsheet = e.oldsheet;
            var newsheet = e.newsheet;

            // Switching to the same sheet does not refresh the name box.
            if (oldsheet == newsheet) return;

            this.UpdateCurrentCellTagName();
        }

        private void _cellForm_OnCellSelectChanged(EditFormV2 form, AxCell cell, _DCell2000Events_SelChangedEvent e)
        {
        }

        private void _cellForm_OnCellMouseLClick(EditFormV2 form, AxCell cell, _DCell2000Events_MouseLClickEvent e)
        {
            this.UpdateCurrentCellTagName();
        }

        private void _cellForm_OnCellFormatChanged(EditFormV2 cellForm, AxCell e)
        {
        }

        private void _cellForm_OnCellCheckCellChanged(EditFormV2 form, AxCell cell, _DCell2000Events_CheckCellChangedEvent e)
        {
            // The event carries only column and row, so the sheet is taken from the cell's current
            // sheet.
            var pos = new CellPosition { Sheet = cell.GetCurSheet(), Col = e.col, Row = e.row };

            _cellState?.CellCheckboxChangeAction?.Invoke(cell, pos);
        }
        private void _cellForm_OnCellEditFinish(EditFormV2 form, AxCell cell, _DCell2000Events_EditFinishEvent e)
        {
            // Edits on a read-only table are not reported to the caller.
            if (_cellState.Readonly) return;

            _cellState.CellEditAction?.Invoke(cell);
        }

        private void _cellForm_OnCellMouseDClick(EditFormV2 form, AxCell cell, _DCell2000Events_MouseDClickEvent e)
        {
            var pos = new CellPosition { Sheet = cell.GetCurSheet(), Col = e.col, Row = e.row };

            _cellState?.CellDoubleClickAction?.Invoke(cell, pos);
        }

        private void _cellForm_OnCellCellMove(EditFormV2 form, AxCell cell, _DCell2000Events_AllowMoveEvent e)
        {
        }

        private void _cellForm_OnKeyDown(EditFormV2 form, AxCell cell, _DCell2000Events_KeyDownEvent e)
        {
            // The editor's shift value is cast directly to CtrlKeyType, so its numeric values have
            // to match that enum.
            _cellState?.CellKeyDownAction?.Invoke(cell, new KeyDownEventModel() { KeyCode = e.keycode, CtrlKey = (KeyDownEventModel.CtrlKeyType)e.shift });
        }

        private void CellForm_Shown(object sender, EventArgs e)
        {
            // Gives the button panel its full 215 px by moving the splitter. For example, with a
            // width of 399 and a splitter width of 4, 399 > 219, so the distance becomes 399 - 4 -
            // 215 = 180. If the container is too narrow, the splitter stays where it is.
            if (CellFormLinkToolSplitContainer2.Width > CellFormLinkToolSplitContainer2.SplitterWidth + LinkButtonPanel2Width)
            {
                CellFormLinkToolSplitContainer2.SplitterDistance = CellFormLinkToolSplitContainer2.Width - CellFormLinkToolSplitContainer2.SplitterWidth - LinkButtonPanel2Width;
            }
        }

        private void CellLinkSetReLinkButton_Click(object sender, EventArgs e)
        {
            var cell = _cellForm.GetCell();
            // The current cell's existing link code, if any, is passed to the dialog, which
            // receives it together with the tree.
            var cellPositionModel = LinkUtils.GetCellLinkModel(cell, CellUtils.GetCurrentPosition(cell));
            var linkNodeModelCode = cellPositionModel?.Note;
            var linkTree = _getLinksFunc.Invoke();
            using (var frm = new CellSetting.LinkSelectDialog(_commandSender, _eventPublisher, _logFactory, CellSetting.LinkSelectDialog.Mode.SelectLeaf, linkTree, linkNodeModelCode))
            {
                frm.StartPosition = FormStartPosition.CenterScreen;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // The chosen node is applied to the whole selected area, not just the current
                    // cell, before the name box is refreshed.
                    _commandSender.Send(new BraroRia.Commands.Links.SetLinkToCellAreaCommand() { Cell = cell, LinkNodeCode = frm.ReturnSelectNodeSetting.Id, Area = CellUtils.GetSelectedArea(cell) });

                    this.UpdateCurrentCellTagName();
                }
            }
        }

        private void CellLinkSetClearButton_Click(object sender, EventArgs e)
        {
            var cell = _cellForm.GetCell();

            // Clears links only in the selected area; the Ctrl+J shortcut in ProcessCmdKey also
            // calls this handler.
            _commandSender.Send(new BraroRia.Commands.Links.ClearLinkToCellCommand() { Cell = cell, Area = CellUtils.GetSelectedArea(cell) });

            this.UpdateCurrentCellTagName();
        }

        private void CellLinkSetClearAllButton_Click(object sender, EventArgs e)
        {
            var cell = _cellForm.GetCell();

            // Removes every link in the workbook regardless of the selection.
            _commandSender.Send(new BraroRia.Commands.Links.ClearAllLinkToCellCommand() { Cell = cell });

            this.UpdateCurrentCellTagName();
        }

        private void CellForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+J clears the links of the selected area no matter which child control has
            // focus, unless the table is read-only. Returning true stops the key from going any further.
            if (keyData == (Keys.J | Keys.Control))
            {
                if (_cellState?.Readonly != true)
                {
                    // The handler ignores its arguments, so placeholder sender and args are
                    // enough.
                    this.CellLinkSetClearButton_Click(new object(), new EventArgs());
                }

                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        public void OpenData(CellState cellState)
        {
            // Stored first because every handler and SaveCell read this state from here on.
            _cellState = cellState;

            var cell = _cellForm.GetCell();
            CellUtils.SetContent(cell, _cellState.CellData);

            _cellForm.SetColRowNumberVisible(true);
            CellUtils.Goto(_cellForm.GetCell(), 0, 1, 1);
            _cellForm.SetTool2Visible(false);

            // Read-only mode hides the first toolbar, sheet editing, the menu and the link
            // toolbar, and locks the workbook. SetReadonly toggles the same set of controls.
            if (cellState.Readonly)
            {
                _cellForm.SetTool1Visible(false);
                _cellForm.AllowEditSheet = false;
                _cellForm.MenuEnabled = false;
                cell.WorkbookReadonly = true;
                CellFormLinkToolSplitContainer.Visible = false;
            }
            else
            {
                _cellForm.SetTool1Visible(true);
                _cellForm.AllowEditSheet = true;
                _cellForm.MenuEnabled = true;
                cell.WorkbookReadonly = false;
                CellFormLinkToolSplitContainer.Visible = true;
            }

            // The question menu is shown only when an AI callback exists, and it uses the caller's
            // menu text format.
            _cellForm.SetQuestionVisible(cellState.AskAiAction != null, cellState.AskAiMenuTextFormat);

            // Clears the modified flag after loading, so the load alone does not make SaveCell
            // call SaveAction.
            CellUtils.SetModified(cell, false);
            CellPanel.Visible = true;
        }

        public void SaveCell()
        {
            if (_cellState.Readonly) return;

            var cell = _cellForm.GetCell();
            // Commits any edit still in progress so that CheckModified and SaveAction see the
            // typed value.
            cell.SaveEdit();

            // Unchanged cells are not passed to SaveAction, so repeated focus loss without edits
            // costs nothing.
            if (!CellUtils.CheckModified(cell)) return;

            _cellState?.SaveAction?.Invoke(cell);
        }

        public string GetTableName()
        {
            return _cellState?.GetTableNameFunc?.Invoke();
        }

        public string GetTableNumber()
        {
            return _cellState?.GetTableNumberFunc?.Invoke();
        }

        public AxCell GetCell()
        {
            return _cellForm.GetCell();
        }

        public void ShowPrintPageSetup()
        {
            var cell = _cellForm.GetCell();
            cell.PrintPageSetup();
        }

        public void ShowCell2(byte[] cellContent)
        {
            _cellForm.OpenCell2(cellContent);
        }

        public void CloseCell2()
        {
            _cellForm.CloseCell2();
        }

        public void SetDesignStatus(bool design)
        {
            // Lifting the design limit shows the link toolbar, but the Invoke below then overrides
            // that visibility with the design flag. The order of the two calls decides the final
            // visibility.
            this.SetDesignLimit(false);

            this.Invoke(() =>
            {
                CellFormLinkToolSplitContainer.Visible = design;
                _cellForm.SetTool2Visible(design);
            });
        }

        public void SetDesignLimit(bool limit)
        {
            this.Invoke(() =>
            {
                // A limited design hides the link toolbar, and lifting the limit shows it again.
                CellFormLinkToolSplitContainer.Visible = !limit;
                _cellForm.SetDesignLimit(limit);
            });
        }

        public void SetReadonly(bool isReadonly)
        {
            // A repeated call with the current value changes nothing. This method needs an opened
            // state.
            if (_cellState.Readonly == isReadonly) return;

            _cellState.Readonly = isReadonly;

            this.Invoke(() =>
            {
                if (isReadonly)
                {
                    _cellForm.SetTool1Visible(false);
                    _cellForm.AllowEditSheet = false;
                    _cellForm.MenuEnabled = false;
                    _cellForm.GetCell().WorkbookReadonly = true;
                    CellFormLinkToolSplitContainer.Visible = false;
                }
                else
                {
                    _cellForm.SetTool1Visible(true);
                    _cellForm.AllowEditSheet = true;
                    _cellForm.MenuEnabled = true;
                    _cellForm.GetCell().WorkbookReadonly = false;
                    CellFormLinkToolSplitContainer.Visible = true;
                }
            });
        }

        /// <summary>
        /// Cut through CellAddFxx forward straight to the embedded editor without checking the
        /// read-only state.
        /// </summary>
        public void Cut()
        {
            _cellForm.Cut();
        }

        public void Copy()
        {
            _cellForm.Copy();
        }

        public void Paste()
        {
            _cellForm.Paste();
        }

        public void PasteWhat()
        {
            _cellForm.PasteWhat();
        }

        public void SelectAllCell()
        {
            _cellForm.SelectAllCell();
        }

        public void ClearCellText()
        {
            _cellForm.ClearCellText();
        }

        public void ClearCellImage()
        {
            _cellForm.ClearCellImage();
        }

        public void AddImageFromFile()
        {
            _cellForm.AddImageFromFile();
        }

        public void AddImageFromCutScreen()
        {
            _cellForm.AddImageFromCutScreen();
        }

        public void ClearCellFormula()
        {
            _cellForm.ClearCellFormula();
        }

        public void ClearCellFormat()
        {
            _cellForm.ClearCellFormat();
        }

        public void ClearCellAll()
        {
            _cellForm.ClearCellAll();
        }

        public void FormatPainter()
        {
            _cellForm.FormatPainter();
        }

        public void SetLockOrUnlock()
        {
            _cellForm.SetLockOrUnlock();
        }

        public void UnDo()
        {
            _cellForm.UnDo();
        }

        public void ReDo()
        {
            _cellForm.ReDo();
        }

        public void CellAddSjx()
        {
            _cellForm.CellAddSjx();
        }

        public void CellAddYx()
        {
            _cellForm.CellAddYx();
        }

        public void CellAddFx()
        {
            _cellForm.CellAddFx();
        }

        public void CellAddZxx()
        {
            _cellForm.CellAddZxx();
        }

        public void CellAddFxx()
        {
            _cellForm.CellAddFxx();
        }

        /// <summary>
        /// Caller-supplied data and callbacks for one opened table; any callback may be left null.
        /// </summary>
        public class CellState
        {
            /// <summary>
            /// 是否只读
            /// </summary>
            public bool Readonly { get; set; }
            /// <summary>
            /// 标题栏
            /// </summary>
            public string Title { get; set; }
            /// <summary>
            /// 单元格数据
            /// </summary>
            public byte[] CellData { get; set; }
            /// <summary>
            /// 保存单元格
            /// </summary>
            public Action<AxCell> SaveAction { get; set; }

            /// <summary>
            /// 当用户双击单元格时发生
            /// </summary>
            public XAction<AxCell, CellPosition> CellDoubleClickAction { get; set; }

            /// <summary>
            /// 编辑完成时
            /// </summary>
            public Action<AxCell> CellEditAction { get; set; }

            /// <summary>
            /// 复选框改变时
            /// </summary>
            public XAction<AxCell, CellPosition> CellCheckboxChangeAction { get; set; }

            /// <summary>
            /// 按键时
            /// </summary>
            public XAction<AxCell, KeyDownEventModel> CellKeyDownAction { get; set; }

            /// <summary>
            /// 调用AI帮助
            /// </summary>
            public XAction<AxCell, string> AskAiAction { get; set; }
            /// <summary>
            /// Passed to the editor together with the question menu's visibility in OpenData.
            /// </summary>
            public string AskAiMenuTextFormat { get; set; }

            /// <summary>
            /// 获取表号
            /// </summary>
            public XFunc<string> GetTableNumberFunc { get; set; }
            /// <summary>
            /// 取表名称
            /// </summary>
            public XFunc<string> GetTableNameFunc { get; set; }
        }

        /// <summary>
        /// Null until OpenData runs.
        /// </summary>
        private CellState _cellState;

        /// <summary>
        /// Pixels reserved for the three link buttons; the last button ends at 129 + 87 = 216.
        /// </summary>
        private const int LinkButtonPanel2Width = 215;

        private IContainer components = null;

        private Panel CellPanel;
        private Panel CellFormPanel;
        private SplitContainer CellFormLinkToolSplitContainer;
        private Label CellLinkSetLabel;
        private SplitContainer CellFormLinkToolSplitContainer2;
        private TextBox CurrentCellTagNameTextBox;
        private Button CellLinkSetReLinkButton;
        private Button CellLinkSetClearButton;
        private Button CellLinkSetClearAllButton;

        /// <summary>
        /// Disposes designer-created components along with the form.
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
        /// The link toolbar is docked to the bottom at 24 px high. Its label panel stays fixed at
        /// 35 px, and the inner container keeps its right-hand button panel fixed while the name
        /// box fills the rest. The constructor later docks CellPanel to fill the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.CellPanel = new Panel();
            this.CellFormPanel = new Panel();
            this.CellFormLinkToolSplitContainer = new SplitContainer();
            this.CellLinkSetLabel = new Label();
            this.CellFormLinkToolSplitContainer2 = new SplitContainer();
            this.CurrentCellTagNameTextBox = new TextBox();
            this.CellLinkSetReLinkButton = new Button();
            this.CellLinkSetClearButton = new Button();
            this.CellLinkSetClearAllButton = new Button();
            this.CellPanel.SuspendLayout();
            this.CellFormLinkToolSplitContainer.Panel1.SuspendLayout();
            this.CellFormLinkToolSplitContainer.Panel2.SuspendLayout();
            this.CellFormLinkToolSplitContainer.SuspendLayout();
            this.CellFormLinkToolSplitContainer2.Panel1.SuspendLayout();
            this.CellFormLinkToolSplitContainer2.Panel2.SuspendLayout();
            this.CellFormLinkToolSplitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // CellPanel
            // 
            this.CellPanel.Controls.Add(this.CellFormPanel);
            this.CellPanel.Controls.Add(this.CellFormLinkToolSplitContainer);
            this.CellPanel.Location = new Point(171, 71);
            this.CellPanel.Name = "CellPanel";
            this.CellPanel.Size = new Size(438, 263);
            this.CellPanel.TabIndex = 4;
            // 
            // CellFormPanel
            // 
            this.CellFormPanel.Dock = DockStyle.Fill;
            this.CellFormPanel.Location = new Point(0, 0);
            this.CellFormPanel.Name = "CellFormPanel";
            this.CellFormPanel.Padding = new Padding(10, 5, 10, 0);
            this.CellFormPanel.Size = new Size(438, 239);
            this.CellFormPanel.TabIndex = 16;
            // 
            // CellFormLinkToolSplitContainer
            // 
            this.CellFormLinkToolSplitContainer.Dock = DockStyle.Bottom;
            this.CellFormLinkToolSplitContainer.FixedPanel = FixedPanel.Panel1;
            this.CellFormLinkToolSplitContainer.IsSplitterFixed = true;
            this.CellFormLinkToolSplitContainer.Location = new Point(0, 239);
            this.CellFormLinkToolSplitContainer.Name = "CellFormLinkToolSplitContainer";
            this.CellFormLinkToolSplitContainer.Panel1.Controls.Add(this.CellLinkSetLabel);
            this.CellFormLinkToolSplitContainer.Panel2.Controls.Add(this.CellFormLinkToolSplitContainer2);
            this.CellFormLinkToolSplitContainer.Size = new Size(438, 24);
            this.CellFormLinkToolSplitContainer.SplitterDistance = 35;
            this.CellFormLinkToolSplitContainer.TabIndex = 15;
            // 
            // CellLinkSetLabel
            // 
            this.CellLinkSetLabel.AutoSize = true;
            this.CellLinkSetLabel.Location = new Point(5, 3);
            this.CellLinkSetLabel.Name = "CellLinkSetLabel";
            this.CellLinkSetLabel.Size = new Size(29, 12);
            this.CellLinkSetLabel.TabIndex = 24;
            this.CellLinkSetLabel.Text = "链接";
            // 
            // CellFormLinkToolSplitContainer2
            // 
            this.CellFormLinkToolSplitContainer2.Dock = DockStyle.Fill;
            this.CellFormLinkToolSplitContainer2.FixedPanel = FixedPanel.Panel2;
            this.CellFormLinkToolSplitContainer2.Location = new Point(0, 0);
            this.CellFormLinkToolSplitContainer2.Name = "CellFormLinkToolSplitContainer2";
            this.CellFormLinkToolSplitContainer2.Panel1.Controls.Add(this.CurrentCellTagNameTextBox);
            this.CellFormLinkToolSplitContainer2.Panel2.Controls.Add(this.CellLinkSetReLinkButton);
            this.CellFormLinkToolSplitContainer2.Panel2.Controls.Add(this.CellLinkSetClearButton);
            this.CellFormLinkToolSplitContainer2.Panel2.Controls.Add(this.CellLinkSetClearAllButton);
            this.CellFormLinkToolSplitContainer2.Size = new Size(399, 24);
            this.CellFormLinkToolSplitContainer2.SplitterDistance = 176;
            this.CellFormLinkToolSplitContainer2.TabIndex = 0;
            // 
            // CurrentCellTagNameTextBox
            // 
            this.CurrentCellTagNameTextBox.Dock = DockStyle.Fill;
            this.CurrentCellTagNameTextBox.Location = new Point(0, 0);
            this.CurrentCellTagNameTextBox.Name = "CurrentCellTagNameTextBox";
            this.CurrentCellTagNameTextBox.ReadOnly = true;
            this.CurrentCellTagNameTextBox.Size = new Size(176, 21);
            this.CurrentCellTagNameTextBox.TabIndex = 22;
            // 
            // CellLinkSetReLinkButton
            // 
            this.CellLinkSetReLinkButton.AutoSize = true;
            this.CellLinkSetReLinkButton.Location = new Point(2, 0);
            this.CellLinkSetReLinkButton.Name = "CellLinkSetReLinkButton";
            this.CellLinkSetReLinkButton.Size = new Size(63, 23);
            this.CellLinkSetReLinkButton.TabIndex = 25;
            this.CellLinkSetReLinkButton.Text = "设置链接";
            this.CellLinkSetReLinkButton.UseVisualStyleBackColor = true;
            this.CellLinkSetReLinkButton.Click += new EventHandler(this.CellLinkSetReLinkButton_Click);
            // 
            // CellLinkSetClearButton
            // 
            this.CellLinkSetClearButton.AutoSize = true;
            this.CellLinkSetClearButton.Location = new Point(65, 0);
            this.CellLinkSetClearButton.Name = "CellLinkSetClearButton";
            this.CellLinkSetClearButton.Size = new Size(65, 23);
            this.CellLinkSetClearButton.TabIndex = 26;
            this.CellLinkSetClearButton.Text = "清除链接";
            this.CellLinkSetClearButton.UseVisualStyleBackColor = true;
            this.CellLinkSetClearButton.Click += new EventHandler(this.CellLinkSetClearButton_Click);
            // 
            // CellLinkSetClearAllButton
            // 
            this.CellLinkSetClearAllButton.AutoSize = true;
            this.CellLinkSetClearAllButton.Location = new Point(129, 0);
            this.CellLinkSetClearAllButton.Name = "CellLinkSetClearAllButton";
            this.CellLinkSetClearAllButton.Size = new Size(87, 23);
            this.CellLinkSetClearAllButton.TabIndex = 27;
            this.CellLinkSetClearAllButton.Text = "清除所有链接";
            this.CellLinkSetClearAllButton.UseVisualStyleBackColor = true;
            this.CellLinkSetClearAllButton.Click += new EventHandler(this.CellLinkSetClearAllButton_Click);
            // 
            // CellForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            this.ClientSize = new Size(1122, 598);
            this.Controls.Add(this.CellPanel);
            this.Name = "CellForm";
            this.Text = "CellForm";
            this.FormClosing += new FormClosingEventHandler(this.CellForm_FormClosing);
            this.Shown += new EventHandler(this.CellForm_Shown);
            this.CellPanel.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer.Panel1.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer.Panel1.PerformLayout();
            this.CellFormLinkToolSplitContainer.Panel2.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer2.Panel1.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer2.Panel1.PerformLayout();
            this.CellFormLinkToolSplitContainer2.Panel2.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer2.Panel2.PerformLayout();
            this.CellFormLinkToolSplitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
