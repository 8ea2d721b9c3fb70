using System;
using System.Drawing;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia.Model;
using NortaNia.Models;

namespace NortaNia.Forms
{
    /// <summary>
    /// 编辑窗体的事件：窗体、所在的 Cell
    /// </summary>
    public delegate void EditFormCellHandler<TForm>(TForm form, AxCell cell);

    /// <summary>
    /// 编辑窗体的事件：窗体、所在的 Cell、事件参数
    /// </summary>
    public delegate void EditFormCellHandler<TForm, TArg>(TForm form, AxCell cell, TArg arg);

    /// <summary>
    /// 添加了工作表：新表的序号，复制来的表序号（新建的空表为 null）
    /// </summary>
    public delegate void EditFormSheetAddedHandler<TForm>(TForm form, AxCell cell, int addedSheetIndex, int? copyFromSheetIndex);

    /// <summary>
    /// 承载一个 Cell 的编辑窗体：上方两个工具栏（工具栏1 编辑，工具栏2 设计），右键菜单，右侧可再
    /// 打开第二个 Cell 对照。Events are raised with the concrete form type, so EditFormV2 and
    /// EditFormV3 handlers take their own form as the first argument.
    /// </summary>
    public partial class EditFormBase<TForm> : Form where TForm : EditFormBase<TForm>
    {
        private AxCell _cell;

        /// <summary>
        /// 第二个 Cell，第一次 OpenCell2 时创建
        /// </summary>
        private AxCell _cell2;

        private bool _designLimit = false;

        private bool _questionVisible = false;

        private string _questionMenuTextFormat;

        /// <summary>
        /// 格式刷取样的位置。Not null while the painter waits for the next selection.
        /// </summary>
        private CellPosition _formatPainterSource;

        public event EditFormCellHandler<TForm> OnCellOpend;
        public event EditFormCellHandler<TForm> OnCellFormatChanged;
        public event EditFormCellHandler<TForm, int> OnCellSheetDeleted;
        public event EditFormSheetAddedHandler<TForm> OnCellSheetAdded;
        public event EditFormCellHandler<TForm, _DCell2000Events_SheetChangedEvent> OnCellSheetChanged;
        public event EditFormCellHandler<TForm, _DCell2000Events_SelChangedEvent> OnCellSelectChanged;
        public event EditFormCellHandler<TForm, _DCell2000Events_CheckCellChangedEvent> OnCellCheckCellChanged;
        public event EditFormCellHandler<TForm, _DCell2000Events_EditFinishEvent> OnCellEditFinish;
        public event EditFormCellHandler<TForm, _DCell2000Events_MouseLClickEvent> OnCellMouseLClick;
        public event EditFormCellHandler<TForm, _DCell2000Events_MouseDClickEvent> OnCellMouseDClick;
        public event EditFormCellHandler<TForm, _DCell2000Events_AllowMoveEvent> OnCellCellMove;
        public event EditFormCellHandler<TForm, _DCell2000Events_KeyDownEvent> OnCellKeyDown;

        /// <summary>
        /// 右键菜单“提问”：参数为当前单元格的文字
        /// </summary>
        public event EditFormCellHandler<TForm, string> OnCellQuestion;

        public EditFormBase()
        {
            InitializeComponent();

            _cell = CellUtils.CreateCellToControl(this.CellSplitContainer.Panel1);
            _cell.Dock = DockStyle.Fill;
            _cell.SheetChanged += Cell_SheetChanged;
            _cell.SelChanged += Cell_SelChanged;
            _cell.CheckCellChanged += Cell_CheckCellChanged;
            _cell.EditFinish += Cell_EditFinish;
            _cell.MouseLClick += Cell_MouseLClick;
            _cell.MouseDClick += Cell_MouseDClick;
            _cell.MouseRClick += Cell_MouseRClick;
            _cell.AllowMove += Cell_AllowMove;
            _cell.KeyDownEvent += Cell_KeyDownEvent;
        }

        private TForm Self
        {
            get { return (TForm)this; }
        }

        /// <summary>
        /// 是否允许添加、复制、删除工作表（右键菜单）
        /// </summary>
        public bool AllowEditSheet { get; set; }

        /// <summary>
        /// 是否弹出右键菜单
        /// </summary>
        public bool MenuEnabled { get; set; } = true;

        public AxCell GetCell()
        {
            return _cell;
        }

        /// <summary>
        /// 打开文档
        /// </summary>
        public void OpenCell(byte[] content)
        {
            CellUtils.SetContent(_cell, content);
            OnCellOpend?.Invoke(Self, _cell);
        }

        /// <summary>
        /// 在右侧再打开一个文档，与当前文档对照
        /// </summary>
        public void OpenCell2(byte[] content)
        {
            if (_cell2 == null)
            {
                _cell2 = CellUtils.CreateCellToControl(this.CellSplitContainer.Panel2);
                _cell2.Dock = DockStyle.Fill;
            }
            CellUtils.SetContent(_cell2, content);
            this.CellSplitContainer.Panel2Collapsed = false;
            this.CellSplitContainer.SplitterDistance = this.CellSplitContainer.Width / 2;
        }

        /// <summary>
        /// 关闭右侧的文档
        /// </summary>
        public void CloseCell2()
        {
            this.CellSplitContainer.Panel2Collapsed = true;
        }

        #region 工具栏与菜单的显示

        public void SetTool1Visible(bool visible)
        {
            this.Tool1Strip.Visible = visible;
        }

        public void SetTool2Visible(bool visible)
        {
            this.Tool2Strip.Visible = visible;
        }

        /// <summary>
        /// 显示或隐藏行号列标（所有工作表）
        /// </summary>
        public void SetColRowNumberVisible(bool visible)
        {
            CellUtils.SetRulerStatus(_cell, visible);
        }

        /// <summary>
        /// 右键菜单的“提问”项。menuTextFormat 中的 {0} 换成当前单元格的文字。
        /// </summary>
        public void SetQuestionVisible(bool visible, string menuTextFormat)
        {
            _questionVisible = visible;
            _questionMenuTextFormat = menuTextFormat;
        }

        /// <summary>
        /// 限制设计：工具栏2 不可用，也不能添加、复制、删除工作表
        /// </summary>
        public void SetDesignLimit(bool limit)
        {
            _designLimit = limit;
            this.Tool2Strip.Enabled = !limit;
        }

        #endregion

        #region 编辑

        public void Cut()
        {
            CellUtils.SelectedCellsCut(_cell);
        }

        public void Copy()
        {
            CellUtils.SelectedCellsCopy(_cell);
        }

        public void Paste()
        {
            CellUtils.SelectedCellsPaste(_cell);
        }

        /// <summary>
        /// 选择性粘贴：选择是否保持大小一致、是否跳过空单元格
        /// </summary>
        public void PasteWhat()
        {
            using (PasteWhatDialog dialog = new PasteWhatDialog())
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    CellUtils.SelectedCellsPaste(_cell, PasteType.All, dialog.SameSize, dialog.SkipBlank);
                }
            }
        }

        public void SelectAllCell()
        {
            CellUtils.SelectAll(_cell);
        }

        public void UnDo()
        {
            CellUtils.UnDo(_cell);
        }

        public void ReDo()
        {
            CellUtils.ReDo(_cell);
        }

        public void ClearCellText()
        {
            foreach (CellPosition position in CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell)))
            {
                CellUtils.SetCellString(_cell, position, string.Empty);
            }
        }

        public void ClearCellImage()
        {
            foreach (CellPosition position in CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell)))
            {
                CellUtils.DeleteImage(_cell, position);
            }
        }

        public void ClearCellFormula()
        {
            foreach (CellPosition position in CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell)))
            {
                _cell.SetFormula(position.Col, position.Row, position.Sheet, string.Empty);
            }
        }

        /// <summary>
        /// 清除格式：常规字形、默认对齐、透明背景、黑色文字
        /// </summary>
        public void ClearCellFormat()
        {
            CellUtils.SelectedCellsSetFontStyle(_cell, default(Model.FontStyle));
            CellUtils.SelectedCellsSetAlign(_cell, default(Align));
            CellUtils.SelectedCellsSetBackgroundColor(_cell, Color.Empty);
            CellUtils.SelectedCellsSetTextColor(_cell, Color.Black);
            OnCellFormatChanged?.Invoke(Self, _cell);
        }

        public void ClearCellAll()
        {
            ClearCellText();
            ClearCellImage();
            ClearCellFormula();
            ClearCellFormat();
        }

        /// <summary>
        /// 格式刷：记下当前单元格的格式，下一次选择的单元格都刷成这个格式
        /// </summary>
        public void FormatPainter()
        {
            _formatPainterSource = CellUtils.GetCurrentPosition(_cell);
        }

        /// <summary>
        /// 选中的单元格在只读与普通输入之间切换，以当前单元格为准
        /// </summary>
        public void SetLockOrUnlock()
        {
            InputType inputType = CellUtils.GetCurrentCellInputType(_cell) == InputType.Readonly ? InputType.Normal : InputType.Readonly;
            CellUtils.SelectedCellsSetInputType(_cell, inputType);
            OnCellFormatChanged?.Invoke(Self, _cell);
        }

        #endregion

        #region 图片与标记

        public void AddImageFromFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    CellUtils.InsertImage(_cell, CurrentMergePosition(), dialog.FileName, VAlign.Middle, HAlign.Center, true);
                }
            }
        }

        /// <summary>
        /// 插入剪贴板中的截图
        /// </summary>
        public void AddImageFromCutScreen()
        {
            // Mono answers ContainsImage true for any clipboard content; GetImage then gives null
            if (!Clipboard.ContainsImage() || Clipboard.GetImage() == null)
            {
                MessageBox.Show(this, "剪贴板中没有截图", "插入图片", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (Image image = Clipboard.GetImage())
            {
                CellUtils.InsertImage(_cell, CurrentMergePosition(), image, VAlign.Middle, HAlign.Center, true);
            }
        }

        /// <summary>
        /// 选中的单元格加三角形
        /// </summary>
        public void CellAddSjx()
        {
            CellUtils.SetDefaultImage(_cell);
            foreach (CellPosition position in CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell)))
            {
                CellUtils.SetCellShangJiaoImage(_cell, position);
            }
        }

        /// <summary>
        /// 选中的单元格加圆形
        /// </summary>
        public void CellAddYx()
        {
            CellUtils.SetDefaultImage(_cell);
            foreach (CellPosition position in CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell)))
            {
                CellUtils.SetCellYuanImage(_cell, position);
            }
        }

        /// <summary>
        /// 选中的单元格加方形
        /// </summary>
        public void CellAddFx()
        {
            CellUtils.SetDefaultImage(_cell);
            foreach (CellPosition position in CellUtils.GetCellPositions(_cell, CellUtils.GetSelectedArea(_cell)))
            {
                CellUtils.SetCellFangImage(_cell, position);
            }
        }

        /// <summary>
        /// 选中的单元格加正斜线
        /// </summary>
        public void CellAddZxx()
        {
            CellUtils.DrawGridLine(_cell, CellUtils.GetSelectedArea(_cell), GridLineBorderType.Slash, GridLineType.Thin);
        }

        /// <summary>
        /// 选中的单元格加反斜线
        /// </summary>
        public void CellAddFxx()
        {
            CellUtils.DrawGridLine(_cell, CellUtils.GetSelectedArea(_cell), GridLineBorderType.BackSlash, GridLineType.Thin);
        }

        private CellPosition CurrentMergePosition()
        {
            return CellUtils.GetMergeRangePostion(_cell, CellUtils.GetCurrentPosition(_cell));
        }

        #endregion

        #region 工作表

        /// <summary>
        /// New sheets go after the last one, so link variables keyed by sheet index stay valid.
        /// </summary>
        private void InsertSheet(int? copyFromSheetIndex)
        {
            int addedSheetIndex = _cell.GetTotalSheets();
            _cell.InsertSheet(addedSheetIndex, 1);
            if (copyFromSheetIndex != null)
            {
                _cell.CopySheet(addedSheetIndex, copyFromSheetIndex.Value);
            }
            OnCellSheetAdded?.Invoke(Self, _cell, addedSheetIndex, copyFromSheetIndex);
        }

        private void DeleteCurrentSheet()
        {
            // The last remaining sheet cannot be deleted.
            if (_cell.GetTotalSheets() <= 1)
            {
                return;
            }
            int deletedIndex = _cell.GetCurSheet();
            if (MessageBox.Show(this, string.Format("确定删除工作表“{0}”？", _cell.GetSheetLabel(deletedIndex)), "删除工作表",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }
            _cell.DeleteSheet(deletedIndex, 1);
            OnCellSheetDeleted?.Invoke(Self, _cell, deletedIndex);
        }

        #endregion

        #region Cell 事件

        private void Cell_SheetChanged(object sender, _DCell2000Events_SheetChangedEvent e)
        {
            OnCellSheetChanged?.Invoke(Self, _cell, e);
        }

        private void Cell_SelChanged(object sender, _DCell2000Events_SelChangedEvent e)
        {
            if (_formatPainterSource != null)
            {
                CellPosition source = _formatPainterSource;
                _formatPainterSource = null;
                CellUtils.SelectedCellsSetFontStyle(_cell, CellUtils.GetFontStyle(_cell, source.Sheet, source.Col, source.Row));
                CellUtils.SelectedCellsSetFontSize(_cell, CellUtils.GetFontSize(_cell, source));
                CellUtils.SelectedCellsSetFontFamily(_cell, CellUtils.GetFontFamily(_cell, source));
                CellUtils.SelectedCellsSetAlign(_cell, CellUtils.GetAlign(_cell, source.Sheet, source.Col, source.Row));
                CellUtils.SelectedCellsSetTextStyle(_cell, CellUtils.GetTextStyle(_cell, source.Sheet, source.Col, source.Row));
                CellUtils.SelectedCellsSetBackgroundColor(_cell, CellUtils.GetCellBackgroundColor(_cell, source));
                OnCellFormatChanged?.Invoke(Self, _cell);
            }
            OnCellSelectChanged?.Invoke(Self, _cell, e);
        }

        private void Cell_CheckCellChanged(object sender, _DCell2000Events_CheckCellChangedEvent e)
        {
            OnCellCheckCellChanged?.Invoke(Self, _cell, e);
        }

        private void Cell_EditFinish(object sender, _DCell2000Events_EditFinishEvent e)
        {
            OnCellEditFinish?.Invoke(Self, _cell, e);
        }

        private void Cell_MouseLClick(object sender, _DCell2000Events_MouseLClickEvent e)
        {
            OnCellMouseLClick?.Invoke(Self, _cell, e);
        }

        private void Cell_MouseDClick(object sender, _DCell2000Events_MouseDClickEvent e)
        {
            OnCellMouseDClick?.Invoke(Self, _cell, e);
        }

        private void Cell_AllowMove(object sender, _DCell2000Events_AllowMoveEvent e)
        {
            OnCellCellMove?.Invoke(Self, _cell, e);
        }

        private void Cell_KeyDownEvent(object sender, _DCell2000Events_KeyDownEvent e)
        {
            OnCellKeyDown?.Invoke(Self, _cell, e);
        }

        private void Cell_MouseRClick(object sender, _DCell2000Events_MouseRClickEvent e)
        {
            if (!MenuEnabled)
            {
                return;
            }
            this.QuestionMenuItem.Visible = _questionVisible;
            if (_questionVisible)
            {
                string keywords = CurrentCellText();
                this.QuestionMenuItem.Text = string.IsNullOrEmpty(_questionMenuTextFormat) ? keywords : string.Format(_questionMenuTextFormat, keywords);
            }
            bool sheetEditable = AllowEditSheet && !_designLimit;
            this.SheetSeparator.Visible = sheetEditable;
            this.InsertSheetMenuItem.Visible = sheetEditable;
            this.CopySheetMenuItem.Visible = sheetEditable;
            this.DeleteSheetMenuItem.Visible = sheetEditable;
            this.CellContextMenu.Show(Cursor.Position);
        }

        private string CurrentCellText()
        {
            return (CellUtils.GetCellString(_cell, CurrentMergePosition()) ?? string.Empty).Trim();
        }

        #endregion

        #region 工具栏与菜单的事件

        private void CutToolButton_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void CopyToolButton_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void PasteToolButton_Click(object sender, EventArgs e)
        {
            Paste();
        }

        private void PasteWhatToolButton_Click(object sender, EventArgs e)
        {
            PasteWhat();
        }

        private void UnDoToolButton_Click(object sender, EventArgs e)
        {
            UnDo();
        }

        private void ReDoToolButton_Click(object sender, EventArgs e)
        {
            ReDo();
        }

        private void FormatPainterToolButton_Click(object sender, EventArgs e)
        {
            FormatPainter();
        }

        private void SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            SelectAllCell();
        }

        private void ClearTextMenuItem_Click(object sender, EventArgs e)
        {
            ClearCellText();
        }

        private void ClearImageMenuItem_Click(object sender, EventArgs e)
        {
            ClearCellImage();
        }

        private void ClearFormulaMenuItem_Click(object sender, EventArgs e)
        {
            ClearCellFormula();
        }

        private void ClearFormatMenuItem_Click(object sender, EventArgs e)
        {
            ClearCellFormat();
        }

        private void ClearAllMenuItem_Click(object sender, EventArgs e)
        {
            ClearCellAll();
        }

        private void MergeToolButton_Click(object sender, EventArgs e)
        {
            CellUtils.MergeCells(_cell, CellUtils.GetSelectedArea(_cell));
        }

        private void UnMergeToolButton_Click(object sender, EventArgs e)
        {
            CellUtils.UnMergeCells(_cell, CellUtils.GetSelectedArea(_cell));
        }

        private void LockToolButton_Click(object sender, EventArgs e)
        {
            SetLockOrUnlock();
        }

        private void ImageFromFileMenuItem_Click(object sender, EventArgs e)
        {
            AddImageFromFile();
        }

        private void ImageFromCutScreenMenuItem_Click(object sender, EventArgs e)
        {
            AddImageFromCutScreen();
        }

        private void SjxToolButton_Click(object sender, EventArgs e)
        {
            CellAddSjx();
        }

        private void YxToolButton_Click(object sender, EventArgs e)
        {
            CellAddYx();
        }

        private void FxToolButton_Click(object sender, EventArgs e)
        {
            CellAddFx();
        }

        private void ZxxToolButton_Click(object sender, EventArgs e)
        {
            CellAddZxx();
        }

        private void FxxToolButton_Click(object sender, EventArgs e)
        {
            CellAddFxx();
        }

        private void QuestionMenuItem_Click(object sender, EventArgs e)
        {
            OnCellQuestion?.Invoke(Self, _cell, CurrentCellText());
        }

        private void InsertSheetMenuItem_Click(object sender, EventArgs e)
        {
            InsertSheet(null);
        }

        private void CopySheetMenuItem_Click(object sender, EventArgs e)
        {
            InsertSheet(_cell.GetCurSheet());
        }

        private void DeleteSheetMenuItem_Click(object sender, EventArgs e)
        {
            DeleteCurrentSheet();
        }

        #endregion
    }
}
