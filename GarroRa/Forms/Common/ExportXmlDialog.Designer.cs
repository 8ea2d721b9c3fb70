using SyroRex.WinForm.UserControls;
using System.ComponentModel;

namespace GarroRa.Forms.Common
{
    partial class ExportXmlDialog
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportXmlDialog));
            panel1 = new System.Windows.Forms.Panel();
            ExportPdfButton = new System.Windows.Forms.Button();
            ExportPdfsButton = new System.Windows.Forms.Button();
            panel3 = new System.Windows.Forms.Panel();
            UnSelectAllButton = new System.Windows.Forms.Button();
            SelectAllButton = new System.Windows.Forms.Button();
            UnSelectLevelButton = new System.Windows.Forms.Button();
            SelectLevelButton = new System.Windows.Forms.Button();
            UnSelectChildButton = new System.Windows.Forms.Button();
            SelectChildButton = new System.Windows.Forms.Button();
            panel2 = new System.Windows.Forms.Panel();
            ProjectTreeListView = new MyTreeView();
            Menu = new System.Windows.Forms.ContextMenuStrip(components);
            MenuItemSelectChild = new System.Windows.Forms.ToolStripMenuItem();
            MenuItemUnSelectChild = new System.Windows.Forms.ToolStripMenuItem();
            MenuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
            MenuItemSelectLevel = new System.Windows.Forms.ToolStripMenuItem();
            MenuItemUnSelectLevel = new System.Windows.Forms.ToolStripMenuItem();
            MenuItemSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            MenuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            MenuItemUnSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            TreeViewNodeImageList = new System.Windows.Forms.ImageList(components);
            helpProvider1 = new System.Windows.Forms.HelpProvider();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            panel2.SuspendLayout();
            Menu.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(ExportPdfButton);
            panel1.Controls.Add(ExportPdfsButton);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(784, 35);
            panel1.TabIndex = 52;
            // 
            // ExportPdfButton
            // 
            ExportPdfButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            ExportPdfButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            ExportPdfButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ExportPdfButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            ExportPdfButton.ForeColor = System.Drawing.Color.White;
            ExportPdfButton.Location = new System.Drawing.Point(691, 3);
            ExportPdfButton.Name = "ExportPdfButton";
            ExportPdfButton.Size = new System.Drawing.Size(88, 28);
            ExportPdfButton.TabIndex = 22;
            ExportPdfButton.Text = "合并导出XML";
            ExportPdfButton.UseVisualStyleBackColor = false;
            ExportPdfButton.Click += ExportPdfButton_Click;
            // 
            // ExportPdfsButton
            // 
            ExportPdfsButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            ExportPdfsButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            ExportPdfsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ExportPdfsButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            ExportPdfsButton.ForeColor = System.Drawing.Color.White;
            ExportPdfsButton.Location = new System.Drawing.Point(607, 3);
            ExportPdfsButton.Name = "ExportPdfsButton";
            ExportPdfsButton.Size = new System.Drawing.Size(80, 28);
            ExportPdfsButton.TabIndex = 21;
            ExportPdfsButton.Text = "导出XML";
            ExportPdfsButton.UseVisualStyleBackColor = false;
            ExportPdfsButton.Click += ExportXmlsButton_Click;
            // 
            // panel3
            // 
            panel3.Controls.Add(UnSelectAllButton);
            panel3.Controls.Add(SelectAllButton);
            panel3.Controls.Add(UnSelectLevelButton);
            panel3.Controls.Add(SelectLevelButton);
            panel3.Controls.Add(UnSelectChildButton);
            panel3.Controls.Add(SelectChildButton);
            panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel3.Location = new System.Drawing.Point(0, 431);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(784, 30);
            panel3.TabIndex = 54;
            // 
            // UnSelectAllButton
            // 
            UnSelectAllButton.AutoSize = true;
            UnSelectAllButton.Location = new System.Drawing.Point(428, 3);
            UnSelectAllButton.Name = "UnSelectAllButton";
            UnSelectAllButton.Size = new System.Drawing.Size(75, 23);
            UnSelectAllButton.TabIndex = 62;
            UnSelectAllButton.Text = "取消选择";
            UnSelectAllButton.UseVisualStyleBackColor = true;
            UnSelectAllButton.Click += UnSelectAllButton_Click;
            // 
            // SelectAllButton
            // 
            SelectAllButton.Location = new System.Drawing.Point(350, 3);
            SelectAllButton.Name = "SelectAllButton";
            SelectAllButton.Size = new System.Drawing.Size(75, 23);
            SelectAllButton.TabIndex = 61;
            SelectAllButton.Text = "全选";
            SelectAllButton.UseVisualStyleBackColor = true;
            SelectAllButton.Click += SelectAllButton_Click;
            // 
            // UnSelectLevelButton
            // 
            UnSelectLevelButton.AutoSize = true;
            UnSelectLevelButton.Location = new System.Drawing.Point(255, 3);
            UnSelectLevelButton.Name = "UnSelectLevelButton";
            UnSelectLevelButton.Size = new System.Drawing.Size(87, 23);
            UnSelectLevelButton.TabIndex = 60;
            UnSelectLevelButton.Text = "取消同级选择";
            UnSelectLevelButton.UseVisualStyleBackColor = true;
            UnSelectLevelButton.Click += UnSelectLevelButton_Click;
            // 
            // SelectLevelButton
            // 
            SelectLevelButton.Location = new System.Drawing.Point(177, 3);
            SelectLevelButton.Name = "SelectLevelButton";
            SelectLevelButton.Size = new System.Drawing.Size(75, 23);
            SelectLevelButton.TabIndex = 59;
            SelectLevelButton.Text = "同级全选";
            SelectLevelButton.UseVisualStyleBackColor = true;
            SelectLevelButton.Click += SelectLevelButton_Click;
            // 
            // UnSelectChildButton
            // 
            UnSelectChildButton.AutoSize = true;
            UnSelectChildButton.Location = new System.Drawing.Point(83, 3);
            UnSelectChildButton.Name = "UnSelectChildButton";
            UnSelectChildButton.Size = new System.Drawing.Size(87, 23);
            UnSelectChildButton.TabIndex = 58;
            UnSelectChildButton.Text = "取消下级选择";
            UnSelectChildButton.UseVisualStyleBackColor = true;
            UnSelectChildButton.Click += UnSelectChildButton_Click;
            // 
            // SelectChildButton
            // 
            SelectChildButton.Location = new System.Drawing.Point(5, 3);
            SelectChildButton.Name = "SelectChildButton";
            SelectChildButton.Size = new System.Drawing.Size(75, 23);
            SelectChildButton.TabIndex = 57;
            SelectChildButton.Text = "下级全选";
            SelectChildButton.UseVisualStyleBackColor = true;
            SelectChildButton.Click += SelectAllChildButton_Click;
            // 
            // panel2
            // 
            panel2.Controls.Add(ProjectTreeListView);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 35);
            panel2.Name = "panel2";
            panel2.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            panel2.Size = new System.Drawing.Size(784, 396);
            panel2.TabIndex = 55;
            // 
            // ProjectTreeListView
            // 
            ProjectTreeListView.CheckBoxes = true;
            ProjectTreeListView.ContextMenuStrip = Menu;
            ProjectTreeListView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            ProjectTreeListView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            ProjectTreeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            ProjectTreeListView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            ProjectTreeListView.ImageIndex = 0;
            ProjectTreeListView.ImageList = TreeViewNodeImageList;
            ProjectTreeListView.Location = new System.Drawing.Point(5, 0);
            ProjectTreeListView.Name = "ProjectTreeListView";
            ProjectTreeListView.SelectedImageIndex = 0;
            ProjectTreeListView.Size = new System.Drawing.Size(774, 396);
            ProjectTreeListView.TabIndex = 51;
            ProjectTreeListView.TreeNodeChanged += ProjectTreeListView_TreeNodeChanged;
            ProjectTreeListView.AfterCheck += ProjectTreeListView_AfterCheck;
            // 
            // Menu
            // 
            Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { MenuItemSelectChild, MenuItemUnSelectChild, MenuItemSeparator, MenuItemSelectLevel, MenuItemUnSelectLevel, MenuItemSeparator2, MenuItemSelectAll, MenuItemUnSelectAll });
            Menu.Name = "Menu";
            Menu.Size = new System.Drawing.Size(149, 148);
            // 
            // MenuItemSelectChild
            // 
            MenuItemSelectChild.Name = "MenuItemSelectChild";
            MenuItemSelectChild.Size = new System.Drawing.Size(148, 22);
            MenuItemSelectChild.Text = "下级全选";
            MenuItemSelectChild.Click += MenuItemSelectChild_Click;
            // 
            // MenuItemUnSelectChild
            // 
            MenuItemUnSelectChild.Name = "MenuItemUnSelectChild";
            MenuItemUnSelectChild.Size = new System.Drawing.Size(148, 22);
            MenuItemUnSelectChild.Text = "取消下级选择";
            MenuItemUnSelectChild.Click += MenuItemUnSelectChild_Click;
            // 
            // MenuItemSeparator
            // 
            MenuItemSeparator.Name = "MenuItemSeparator";
            MenuItemSeparator.Size = new System.Drawing.Size(145, 6);
            // 
            // MenuItemSelectLevel
            // 
            MenuItemSelectLevel.Name = "MenuItemSelectLevel";
            MenuItemSelectLevel.Size = new System.Drawing.Size(148, 22);
            MenuItemSelectLevel.Text = "同级全选";
            MenuItemSelectLevel.Click += MenuItemSelectLevel_Click;
            // 
            // MenuItemUnSelectLevel
            // 
            MenuItemUnSelectLevel.Name = "MenuItemUnSelectLevel";
            MenuItemUnSelectLevel.Size = new System.Drawing.Size(148, 22);
            MenuItemUnSelectLevel.Text = "取消同级选择";
            MenuItemUnSelectLevel.Click += MenuItemUnSelectLevel_Click;
            // 
            // MenuItemSeparator2
            // 
            MenuItemSeparator2.Name = "MenuItemSeparator2";
            MenuItemSeparator2.Size = new System.Drawing.Size(145, 6);
            // 
            // MenuItemSelectAll
            // 
            MenuItemSelectAll.Name = "MenuItemSelectAll";
            MenuItemSelectAll.Size = new System.Drawing.Size(148, 22);
            MenuItemSelectAll.Text = "全选";
            MenuItemSelectAll.Click += MenuItemSelectAll_Click;
            // 
            // MenuItemUnSelectAll
            // 
            MenuItemUnSelectAll.Name = "MenuItemUnSelectAll";
            MenuItemUnSelectAll.Size = new System.Drawing.Size(148, 22);
            MenuItemUnSelectAll.Text = "取消选择";
            MenuItemUnSelectAll.Click += MenuItemUnSelectAll_Click;
            // 
            // TreeViewNodeImageList
            // 
            TreeViewNodeImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("TreeViewNodeImageList.ImageStream");
            TreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            TreeViewNodeImageList.Images.SetKeyName(0, "other1");
            TreeViewNodeImageList.Images.SetKeyName(1, "bu");
            TreeViewNodeImageList.Images.SetKeyName(2, "zhi");
            TreeViewNodeImageList.Images.SetKeyName(3, "xiang");
            TreeViewNodeImageList.Images.SetKeyName(4, "jian");
            TreeViewNodeImageList.Images.SetKeyName(5, "li");
            TreeViewNodeImageList.Images.SetKeyName(6, "aqgn");
            TreeViewNodeImageList.Images.SetKeyName(7, "shi");
            TreeViewNodeImageList.Images.SetKeyName(8, "ggys");
            TreeViewNodeImageList.Images.SetKeyName(9, "other");
            TreeViewNodeImageList.Images.SetKeyName(10, "zlkz");
            TreeViewNodeImageList.Images.SetKeyName(11, "yuan");
            TreeViewNodeImageList.Images.SetKeyName(12, "otherFile_pdf");
            TreeViewNodeImageList.Images.SetKeyName(13, "otherFile_bmp");
            TreeViewNodeImageList.Images.SetKeyName(14, "otherFile_gif");
            TreeViewNodeImageList.Images.SetKeyName(15, "otherFile_xls");
            TreeViewNodeImageList.Images.SetKeyName(16, "otherFile_txt");
            TreeViewNodeImageList.Images.SetKeyName(17, "otherFile_doc");
            TreeViewNodeImageList.Images.SetKeyName(18, "otherFile_jpg");
            TreeViewNodeImageList.Images.SetKeyName(19, "otherFile_png");
            TreeViewNodeImageList.Images.SetKeyName(20, "otherFile_xlsx");
            TreeViewNodeImageList.Images.SetKeyName(21, "otherFile_docx");
            TreeViewNodeImageList.Images.SetKeyName(22, "otherFile_wps");
            TreeViewNodeImageList.Images.SetKeyName(23, "otherFile_et");
            TreeViewNodeImageList.Images.SetKeyName(24, "otherFile_rar");
            TreeViewNodeImageList.Images.SetKeyName(25, "otherFile_zip");
            TreeViewNodeImageList.Images.SetKeyName(26, "otherFile_dwg");
            TreeViewNodeImageList.Images.SetKeyName(27, "home");
            TreeViewNodeImageList.Images.SetKeyName(28, "folder");
            TreeViewNodeImageList.Images.SetKeyName(29, "szpd");
            TreeViewNodeImageList.Images.SetKeyName(30, "wu");
            TreeViewNodeImageList.Images.SetKeyName(31, "shi1");
            // 
            // ExportXmlDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(784, 461);
            Controls.Add(panel2);
            Controls.Add(panel3);
            Controls.Add(panel1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExportXmlDialog";
            ShowIcon = false;
            Text = "导出XML";
            Shown += ExportXmlDialog_Shown;
            panel1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel2.ResumeLayout(false);
            Menu.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button ExportPdfsButton;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private MyTreeView ProjectTreeListView;
        private System.Windows.Forms.Button UnSelectAllButton;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button UnSelectLevelButton;
        private System.Windows.Forms.Button SelectLevelButton;
        private System.Windows.Forms.Button UnSelectChildButton;
        private System.Windows.Forms.Button SelectChildButton;
        private System.Windows.Forms.ContextMenuStrip Menu;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSelectChild;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUnSelectChild;
        private System.Windows.Forms.ToolStripSeparator MenuItemSeparator;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSelectLevel;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUnSelectLevel;
        private System.Windows.Forms.ToolStripSeparator MenuItemSeparator2;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUnSelectAll;
        private System.Windows.Forms.ImageList TreeViewNodeImageList;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Button ExportPdfButton;
    }
}
