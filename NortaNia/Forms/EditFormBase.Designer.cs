namespace NortaNia.Forms
{
    partial class EditFormBase<TForm>
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Tool1Strip = new System.Windows.Forms.ToolStrip();
            this.CutToolButton = new System.Windows.Forms.ToolStripButton();
            this.CopyToolButton = new System.Windows.Forms.ToolStripButton();
            this.PasteToolButton = new System.Windows.Forms.ToolStripButton();
            this.PasteWhatToolButton = new System.Windows.Forms.ToolStripButton();
            this.Tool1Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.UnDoToolButton = new System.Windows.Forms.ToolStripButton();
            this.ReDoToolButton = new System.Windows.Forms.ToolStripButton();
            this.Tool1Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.FormatPainterToolButton = new System.Windows.Forms.ToolStripButton();
            this.ClearCellTextToolButton = new System.Windows.Forms.ToolStripButton();
            this.Tool2Strip = new System.Windows.Forms.ToolStrip();
            this.MergeToolButton = new System.Windows.Forms.ToolStripButton();
            this.UnMergeToolButton = new System.Windows.Forms.ToolStripButton();
            this.LockToolButton = new System.Windows.Forms.ToolStripButton();
            this.Tool2Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.AddImageToolButton = new System.Windows.Forms.ToolStripButton();
            this.SjxToolButton = new System.Windows.Forms.ToolStripButton();
            this.YxToolButton = new System.Windows.Forms.ToolStripButton();
            this.FxToolButton = new System.Windows.Forms.ToolStripButton();
            this.ZxxToolButton = new System.Windows.Forms.ToolStripButton();
            this.FxxToolButton = new System.Windows.Forms.ToolStripButton();
            this.CellSplitContainer = new System.Windows.Forms.SplitContainer();
            this.CellContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteWhatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearFormulaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearFormatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImageFromFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImageFromCutScreenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.QuestionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SheetSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.InsertSheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopySheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteSheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Tool1Strip.SuspendLayout();
            this.Tool2Strip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CellSplitContainer)).BeginInit();
            this.CellSplitContainer.SuspendLayout();
            this.CellContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // Tool1Strip
            // 
            this.Tool1Strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Tool1Strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CutToolButton,
            this.CopyToolButton,
            this.PasteToolButton,
            this.PasteWhatToolButton,
            this.Tool1Separator1,
            this.UnDoToolButton,
            this.ReDoToolButton,
            this.Tool1Separator2,
            this.FormatPainterToolButton,
            this.ClearCellTextToolButton});
            this.Tool1Strip.Location = new System.Drawing.Point(0, 0);
            this.Tool1Strip.Name = "Tool1Strip";
            this.Tool1Strip.Size = new System.Drawing.Size(800, 25);
            this.Tool1Strip.TabIndex = 0;
            // 
            // CutToolButton
            // 
            this.CutToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CutToolButton.Name = "CutToolButton";
            this.CutToolButton.Text = "剪切";
            this.CutToolButton.Click += new System.EventHandler(this.CutToolButton_Click);
            // 
            // CopyToolButton
            // 
            this.CopyToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CopyToolButton.Name = "CopyToolButton";
            this.CopyToolButton.Text = "复制";
            this.CopyToolButton.Click += new System.EventHandler(this.CopyToolButton_Click);
            // 
            // PasteToolButton
            // 
            this.PasteToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.PasteToolButton.Name = "PasteToolButton";
            this.PasteToolButton.Text = "粘贴";
            this.PasteToolButton.Click += new System.EventHandler(this.PasteToolButton_Click);
            // 
            // PasteWhatToolButton
            // 
            this.PasteWhatToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.PasteWhatToolButton.Name = "PasteWhatToolButton";
            this.PasteWhatToolButton.Text = "选择性粘贴";
            this.PasteWhatToolButton.Click += new System.EventHandler(this.PasteWhatToolButton_Click);
            // 
            // UnDoToolButton
            // 
            this.UnDoToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.UnDoToolButton.Name = "UnDoToolButton";
            this.UnDoToolButton.Text = "撤销";
            this.UnDoToolButton.Click += new System.EventHandler(this.UnDoToolButton_Click);
            // 
            // ReDoToolButton
            // 
            this.ReDoToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ReDoToolButton.Name = "ReDoToolButton";
            this.ReDoToolButton.Text = "重做";
            this.ReDoToolButton.Click += new System.EventHandler(this.ReDoToolButton_Click);
            // 
            // FormatPainterToolButton
            // 
            this.FormatPainterToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FormatPainterToolButton.Name = "FormatPainterToolButton";
            this.FormatPainterToolButton.Text = "格式刷";
            this.FormatPainterToolButton.Click += new System.EventHandler(this.FormatPainterToolButton_Click);
            // 
            // ClearCellTextToolButton
            // 
            this.ClearCellTextToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClearCellTextToolButton.Name = "ClearCellTextToolButton";
            this.ClearCellTextToolButton.Text = "清除内容";
            this.ClearCellTextToolButton.Click += new System.EventHandler(this.ClearTextMenuItem_Click);
            // 
            // Tool2Strip
            // 
            this.Tool2Strip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Tool2Strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MergeToolButton,
            this.UnMergeToolButton,
            this.LockToolButton,
            this.Tool2Separator1,
            this.AddImageToolButton,
            this.SjxToolButton,
            this.YxToolButton,
            this.FxToolButton,
            this.ZxxToolButton,
            this.FxxToolButton});
            this.Tool2Strip.Location = new System.Drawing.Point(0, 25);
            this.Tool2Strip.Name = "Tool2Strip";
            this.Tool2Strip.Size = new System.Drawing.Size(800, 25);
            this.Tool2Strip.TabIndex = 1;
            // 
            // MergeToolButton
            // 
            this.MergeToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MergeToolButton.Name = "MergeToolButton";
            this.MergeToolButton.Text = "合并单元格";
            this.MergeToolButton.Click += new System.EventHandler(this.MergeToolButton_Click);
            // 
            // UnMergeToolButton
            // 
            this.UnMergeToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.UnMergeToolButton.Name = "UnMergeToolButton";
            this.UnMergeToolButton.Text = "取消合并";
            this.UnMergeToolButton.Click += new System.EventHandler(this.UnMergeToolButton_Click);
            // 
            // LockToolButton
            // 
            this.LockToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.LockToolButton.Name = "LockToolButton";
            this.LockToolButton.Text = "锁定/解锁";
            this.LockToolButton.Click += new System.EventHandler(this.LockToolButton_Click);
            // 
            // AddImageToolButton
            // 
            this.AddImageToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddImageToolButton.Name = "AddImageToolButton";
            this.AddImageToolButton.Text = "插入图片";
            this.AddImageToolButton.Click += new System.EventHandler(this.ImageFromFileMenuItem_Click);
            // 
            // SjxToolButton
            // 
            this.SjxToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SjxToolButton.Name = "SjxToolButton";
            this.SjxToolButton.Text = "△";
            this.SjxToolButton.ToolTipText = "三角形";
            this.SjxToolButton.Click += new System.EventHandler(this.SjxToolButton_Click);
            // 
            // YxToolButton
            // 
            this.YxToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.YxToolButton.Name = "YxToolButton";
            this.YxToolButton.Text = "○";
            this.YxToolButton.ToolTipText = "圆形";
            this.YxToolButton.Click += new System.EventHandler(this.YxToolButton_Click);
            // 
            // FxToolButton
            // 
            this.FxToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FxToolButton.Name = "FxToolButton";
            this.FxToolButton.Text = "□";
            this.FxToolButton.ToolTipText = "方形";
            this.FxToolButton.Click += new System.EventHandler(this.FxToolButton_Click);
            // 
            // ZxxToolButton
            // 
            this.ZxxToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ZxxToolButton.Name = "ZxxToolButton";
            this.ZxxToolButton.Text = "╱";
            this.ZxxToolButton.ToolTipText = "正斜线";
            this.ZxxToolButton.Click += new System.EventHandler(this.ZxxToolButton_Click);
            // 
            // FxxToolButton
            // 
            this.FxxToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FxxToolButton.Name = "FxxToolButton";
            this.FxxToolButton.Text = "╲";
            this.FxxToolButton.ToolTipText = "反斜线";
            this.FxxToolButton.Click += new System.EventHandler(this.FxxToolButton_Click);
            // 
            // CellSplitContainer
            // 
            this.CellSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CellSplitContainer.Location = new System.Drawing.Point(0, 50);
            this.CellSplitContainer.Name = "CellSplitContainer";
            this.CellSplitContainer.Panel2Collapsed = true;
            this.CellSplitContainer.Size = new System.Drawing.Size(800, 400);
            this.CellSplitContainer.SplitterDistance = 400;
            this.CellSplitContainer.TabIndex = 2;
            // 
            // CellContextMenu
            // 
            this.CellContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CutMenuItem,
            this.CopyMenuItem,
            this.PasteMenuItem,
            this.PasteWhatMenuItem,
            this.SelectAllMenuItem,
            this.ClearMenuItem,
            this.ImageMenuItem,
            this.QuestionMenuItem,
            this.SheetSeparator,
            this.InsertSheetMenuItem,
            this.CopySheetMenuItem,
            this.DeleteSheetMenuItem});
            this.CellContextMenu.Name = "CellContextMenu";
            this.CellContextMenu.Size = new System.Drawing.Size(161, 252);
            // 
            // CutMenuItem
            // 
            this.CutMenuItem.Name = "CutMenuItem";
            this.CutMenuItem.Text = "剪切";
            this.CutMenuItem.Click += new System.EventHandler(this.CutToolButton_Click);
            // 
            // CopyMenuItem
            // 
            this.CopyMenuItem.Name = "CopyMenuItem";
            this.CopyMenuItem.Text = "复制";
            this.CopyMenuItem.Click += new System.EventHandler(this.CopyToolButton_Click);
            // 
            // PasteMenuItem
            // 
            this.PasteMenuItem.Name = "PasteMenuItem";
            this.PasteMenuItem.Text = "粘贴";
            this.PasteMenuItem.Click += new System.EventHandler(this.PasteToolButton_Click);
            // 
            // PasteWhatMenuItem
            // 
            this.PasteWhatMenuItem.Name = "PasteWhatMenuItem";
            this.PasteWhatMenuItem.Text = "选择性粘贴";
            this.PasteWhatMenuItem.Click += new System.EventHandler(this.PasteWhatToolButton_Click);
            // 
            // SelectAllMenuItem
            // 
            this.SelectAllMenuItem.Name = "SelectAllMenuItem";
            this.SelectAllMenuItem.Text = "全选";
            this.SelectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
            // 
            // ClearMenuItem
            // 
            this.ClearMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ClearTextMenuItem,
            this.ClearImageMenuItem,
            this.ClearFormulaMenuItem,
            this.ClearFormatMenuItem,
            this.ClearAllMenuItem});
            this.ClearMenuItem.Name = "ClearMenuItem";
            this.ClearMenuItem.Text = "清除";
            // 
            // ClearTextMenuItem
            // 
            this.ClearTextMenuItem.Name = "ClearTextMenuItem";
            this.ClearTextMenuItem.Text = "内容";
            this.ClearTextMenuItem.Click += new System.EventHandler(this.ClearTextMenuItem_Click);
            // 
            // ClearImageMenuItem
            // 
            this.ClearImageMenuItem.Name = "ClearImageMenuItem";
            this.ClearImageMenuItem.Text = "图片";
            this.ClearImageMenuItem.Click += new System.EventHandler(this.ClearImageMenuItem_Click);
            // 
            // ClearFormulaMenuItem
            // 
            this.ClearFormulaMenuItem.Name = "ClearFormulaMenuItem";
            this.ClearFormulaMenuItem.Text = "公式";
            this.ClearFormulaMenuItem.Click += new System.EventHandler(this.ClearFormulaMenuItem_Click);
            // 
            // ClearFormatMenuItem
            // 
            this.ClearFormatMenuItem.Name = "ClearFormatMenuItem";
            this.ClearFormatMenuItem.Text = "格式";
            this.ClearFormatMenuItem.Click += new System.EventHandler(this.ClearFormatMenuItem_Click);
            // 
            // ClearAllMenuItem
            // 
            this.ClearAllMenuItem.Name = "ClearAllMenuItem";
            this.ClearAllMenuItem.Text = "全部";
            this.ClearAllMenuItem.Click += new System.EventHandler(this.ClearAllMenuItem_Click);
            // 
            // ImageMenuItem
            // 
            this.ImageMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ImageFromFileMenuItem,
            this.ImageFromCutScreenMenuItem});
            this.ImageMenuItem.Name = "ImageMenuItem";
            this.ImageMenuItem.Text = "插入图片";
            // 
            // ImageFromFileMenuItem
            // 
            this.ImageFromFileMenuItem.Name = "ImageFromFileMenuItem";
            this.ImageFromFileMenuItem.Text = "来自文件";
            this.ImageFromFileMenuItem.Click += new System.EventHandler(this.ImageFromFileMenuItem_Click);
            // 
            // ImageFromCutScreenMenuItem
            // 
            this.ImageFromCutScreenMenuItem.Name = "ImageFromCutScreenMenuItem";
            this.ImageFromCutScreenMenuItem.Text = "来自截图";
            this.ImageFromCutScreenMenuItem.Click += new System.EventHandler(this.ImageFromCutScreenMenuItem_Click);
            // 
            // QuestionMenuItem
            // 
            this.QuestionMenuItem.Name = "QuestionMenuItem";
            this.QuestionMenuItem.Visible = false;
            this.QuestionMenuItem.Click += new System.EventHandler(this.QuestionMenuItem_Click);
            // 
            // InsertSheetMenuItem
            // 
            this.InsertSheetMenuItem.Name = "InsertSheetMenuItem";
            this.InsertSheetMenuItem.Text = "添加工作表";
            this.InsertSheetMenuItem.Click += new System.EventHandler(this.InsertSheetMenuItem_Click);
            // 
            // CopySheetMenuItem
            // 
            this.CopySheetMenuItem.Name = "CopySheetMenuItem";
            this.CopySheetMenuItem.Text = "复制当前工作表";
            this.CopySheetMenuItem.Click += new System.EventHandler(this.CopySheetMenuItem_Click);
            // 
            // DeleteSheetMenuItem
            // 
            this.DeleteSheetMenuItem.Name = "DeleteSheetMenuItem";
            this.DeleteSheetMenuItem.Text = "删除当前工作表";
            this.DeleteSheetMenuItem.Click += new System.EventHandler(this.DeleteSheetMenuItem_Click);
            // 
            // EditFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.CellSplitContainer);
            this.Controls.Add(this.Tool2Strip);
            this.Controls.Add(this.Tool1Strip);
            this.Name = "EditFormBase";
            this.Text = "表格";
            this.Tool1Strip.ResumeLayout(false);
            this.Tool1Strip.PerformLayout();
            this.Tool2Strip.ResumeLayout(false);
            this.Tool2Strip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CellSplitContainer)).EndInit();
            this.CellSplitContainer.ResumeLayout(false);
            this.CellContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip Tool1Strip;
        private System.Windows.Forms.ToolStripButton CutToolButton;
        private System.Windows.Forms.ToolStripButton CopyToolButton;
        private System.Windows.Forms.ToolStripButton PasteToolButton;
        private System.Windows.Forms.ToolStripButton PasteWhatToolButton;
        private System.Windows.Forms.ToolStripSeparator Tool1Separator1;
        private System.Windows.Forms.ToolStripButton UnDoToolButton;
        private System.Windows.Forms.ToolStripButton ReDoToolButton;
        private System.Windows.Forms.ToolStripSeparator Tool1Separator2;
        private System.Windows.Forms.ToolStripButton FormatPainterToolButton;
        private System.Windows.Forms.ToolStripButton ClearCellTextToolButton;
        private System.Windows.Forms.ToolStrip Tool2Strip;
        private System.Windows.Forms.ToolStripButton MergeToolButton;
        private System.Windows.Forms.ToolStripButton UnMergeToolButton;
        private System.Windows.Forms.ToolStripButton LockToolButton;
        private System.Windows.Forms.ToolStripSeparator Tool2Separator1;
        private System.Windows.Forms.ToolStripButton AddImageToolButton;
        private System.Windows.Forms.ToolStripButton SjxToolButton;
        private System.Windows.Forms.ToolStripButton YxToolButton;
        private System.Windows.Forms.ToolStripButton FxToolButton;
        private System.Windows.Forms.ToolStripButton ZxxToolButton;
        private System.Windows.Forms.ToolStripButton FxxToolButton;
        private System.Windows.Forms.SplitContainer CellSplitContainer;
        private System.Windows.Forms.ContextMenuStrip CellContextMenu;
        private System.Windows.Forms.ToolStripMenuItem CutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CopyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PasteWhatMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SelectAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearTextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearImageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearFormulaMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearFormatMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ImageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ImageFromFileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ImageFromCutScreenMenuItem;
        private System.Windows.Forms.ToolStripMenuItem QuestionMenuItem;
        private System.Windows.Forms.ToolStripSeparator SheetSeparator;
        private System.Windows.Forms.ToolStripMenuItem InsertSheetMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CopySheetMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteSheetMenuItem;
    }
}
