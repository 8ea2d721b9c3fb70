namespace GarroRa.Forms2.Common
{
    partial class WbsInfoSelectorForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WbsInfoSelectorForm));
            this.LoadingPictureBox = new System.Windows.Forms.PictureBox();
            this.ToolPanel = new System.Windows.Forms.Panel();
            this.SubmitButtonPanel = new System.Windows.Forms.Panel();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.SelectButtonPanel = new System.Windows.Forms.Panel();
            this.SelectChildButton = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.UnSelectAllButton = new System.Windows.Forms.Button();
            this.UnSelectChildButton = new System.Windows.Forms.Button();
            this.UnSelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoTreeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SelectChildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UnSelectChildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoTreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.WbsTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingPictureBox)).BeginInit();
            this.ToolPanel.SuspendLayout();
            this.SubmitButtonPanel.SuspendLayout();
            this.SelectButtonPanel.SuspendLayout();
            this.InfoTreeMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoadingPictureBox
            // 
            this.LoadingPictureBox.BackColor = System.Drawing.SystemColors.Window;
            this.LoadingPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("LoadingPictureBox.Image")));
            this.LoadingPictureBox.Location = new System.Drawing.Point(365, 64);
            this.LoadingPictureBox.Margin = new System.Windows.Forms.Padding(4);
            this.LoadingPictureBox.Name = "LoadingPictureBox";
            this.LoadingPictureBox.Size = new System.Drawing.Size(247, 204);
            this.LoadingPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.LoadingPictureBox.TabIndex = 53;
            this.LoadingPictureBox.TabStop = false;
            // 
            // ToolPanel
            // 
            this.ToolPanel.Controls.Add(this.SubmitButtonPanel);
            this.ToolPanel.Controls.Add(this.SelectButtonPanel);
            this.ToolPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ToolPanel.Location = new System.Drawing.Point(0, 528);
            this.ToolPanel.Margin = new System.Windows.Forms.Padding(4);
            this.ToolPanel.Name = "ToolPanel";
            this.ToolPanel.Size = new System.Drawing.Size(737, 50);
            this.ToolPanel.TabIndex = 67;
            // 
            // SubmitButtonPanel
            // 
            this.SubmitButtonPanel.Controls.Add(this.SubmitButton);
            this.SubmitButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.SubmitButtonPanel.Location = new System.Drawing.Point(598, 0);
            this.SubmitButtonPanel.Margin = new System.Windows.Forms.Padding(4);
            this.SubmitButtonPanel.Name = "SubmitButtonPanel";
            this.SubmitButtonPanel.Size = new System.Drawing.Size(139, 50);
            this.SubmitButtonPanel.TabIndex = 64;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(8, 9);
            this.SubmitButton.Margin = new System.Windows.Forms.Padding(4);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(125, 32);
            this.SubmitButton.TabIndex = 31;
            this.SubmitButton.Text = "确认";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // SelectButtonPanel
            // 
            this.SelectButtonPanel.Controls.Add(this.SelectChildButton);
            this.SelectButtonPanel.Controls.Add(this.SelectAllButton);
            this.SelectButtonPanel.Controls.Add(this.UnSelectAllButton);
            this.SelectButtonPanel.Controls.Add(this.UnSelectChildButton);
            this.SelectButtonPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.SelectButtonPanel.Location = new System.Drawing.Point(0, 0);
            this.SelectButtonPanel.Margin = new System.Windows.Forms.Padding(4);
            this.SelectButtonPanel.Name = "SelectButtonPanel";
            this.SelectButtonPanel.Size = new System.Drawing.Size(1447, 50);
            this.SelectButtonPanel.TabIndex = 63;
            // 
            // SelectChildButton
            // 
            this.SelectChildButton.Location = new System.Drawing.Point(5, 10);
            this.SelectChildButton.Margin = new System.Windows.Forms.Padding(4);
            this.SelectChildButton.Name = "SelectChildButton";
            this.SelectChildButton.Size = new System.Drawing.Size(83, 28);
            this.SelectChildButton.TabIndex = 57;
            this.SelectChildButton.Text = "下级全选";
            this.SelectChildButton.UseVisualStyleBackColor = true;
            this.SelectChildButton.Click += new System.EventHandler(this.SelectChildButton_Click);
            // 
            // SelectAllButton
            // 
            this.SelectAllButton.Location = new System.Drawing.Point(223, 10);
            this.SelectAllButton.Margin = new System.Windows.Forms.Padding(4);
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.Size = new System.Drawing.Size(80, 28);
            this.SelectAllButton.TabIndex = 61;
            this.SelectAllButton.Text = "全选";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
            // 
            // UnSelectAllButton
            // 
            this.UnSelectAllButton.AutoSize = true;
            this.UnSelectAllButton.Location = new System.Drawing.Point(312, 10);
            this.UnSelectAllButton.Margin = new System.Windows.Forms.Padding(4);
            this.UnSelectAllButton.Name = "UnSelectAllButton";
            this.UnSelectAllButton.Size = new System.Drawing.Size(103, 31);
            this.UnSelectAllButton.TabIndex = 62;
            this.UnSelectAllButton.Text = "取消选择";
            this.UnSelectAllButton.UseVisualStyleBackColor = true;
            this.UnSelectAllButton.Click += new System.EventHandler(this.UnSelectAllButton_Click);
            // 
            // UnSelectChildButton
            // 
            this.UnSelectChildButton.AutoSize = true;
            this.UnSelectChildButton.Location = new System.Drawing.Point(97, 10);
            this.UnSelectChildButton.Margin = new System.Windows.Forms.Padding(4);
            this.UnSelectChildButton.Name = "UnSelectChildButton";
            this.UnSelectChildButton.Size = new System.Drawing.Size(143, 31);
            this.UnSelectChildButton.TabIndex = 58;
            this.UnSelectChildButton.Text = "取消下级选择";
            this.UnSelectChildButton.UseVisualStyleBackColor = true;
            this.UnSelectChildButton.Click += new System.EventHandler(this.UnSelectChildButton_Click);
            // 
            // UnSelectAllMenuItem
            // 
            this.UnSelectAllMenuItem.Name = "UnSelectAllMenuItem";
            this.UnSelectAllMenuItem.Size = new System.Drawing.Size(210, 24);
            this.UnSelectAllMenuItem.Text = "取消选择";
            this.UnSelectAllMenuItem.Click += new System.EventHandler(this.UnSelectAllMenuItem_Click);
            // 
            // InfoTreeMenu
            // 
            this.InfoTreeMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.InfoTreeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SelectChildMenuItem,
            this.UnSelectChildMenuItem,
            this.MenuItemSeparator,
            this.SelectAllMenuItem,
            this.UnSelectAllMenuItem});
            this.InfoTreeMenu.Name = "Menu";
            this.InfoTreeMenu.Size = new System.Drawing.Size(169, 106);
            // 
            // SelectChildMenuItem
            // 
            this.SelectChildMenuItem.Name = "SelectChildMenuItem";
            this.SelectChildMenuItem.Size = new System.Drawing.Size(210, 24);
            this.SelectChildMenuItem.Text = "下级全选";
            this.SelectChildMenuItem.Click += new System.EventHandler(this.SelectChildMenuItem_Click);
            // 
            // UnSelectChildMenuItem
            // 
            this.UnSelectChildMenuItem.Name = "UnSelectChildMenuItem";
            this.UnSelectChildMenuItem.Size = new System.Drawing.Size(210, 24);
            this.UnSelectChildMenuItem.Text = "取消下级选择";
            this.UnSelectChildMenuItem.Click += new System.EventHandler(this.UnSelectChildMenuItem_Click);
            // 
            // MenuItemSeparator
            // 
            this.MenuItemSeparator.Name = "MenuItemSeparator";
            this.MenuItemSeparator.Size = new System.Drawing.Size(165, 6);
            // 
            // SelectAllMenuItem
            // 
            this.SelectAllMenuItem.Name = "SelectAllMenuItem";
            this.SelectAllMenuItem.Size = new System.Drawing.Size(210, 24);
            this.SelectAllMenuItem.Text = "全选";
            this.SelectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
            // 
            // InfoTreeViewNodeImageList
            // 
            this.InfoTreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("InfoTreeViewNodeImageList.ImageStream")));
            this.InfoTreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.InfoTreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(5, "Folder");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(6, "Mb");
            // 
            // WbsTreeView
            // 
            this.WbsTreeView.CheckBoxes = true;
            this.WbsTreeView.ContextMenuStrip = this.InfoTreeMenu;
            this.WbsTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.WbsTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.WbsTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.WbsTreeView.ImageIndex = 0;
            this.WbsTreeView.ImageList = this.InfoTreeViewNodeImageList;
            this.WbsTreeView.Location = new System.Drawing.Point(63, 83);
            this.WbsTreeView.Margin = new System.Windows.Forms.Padding(4);
            this.WbsTreeView.Name = "WbsTreeView";
            this.WbsTreeView.SelectedImageIndex = 0;
            this.WbsTreeView.Size = new System.Drawing.Size(216, 196);
            this.WbsTreeView.TabIndex = 52;
            this.WbsTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.WbsTreeView_AfterCheck);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LoadingPictureBox);
            this.panel1.Controls.Add(this.WbsTreeView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(737, 578);
            this.panel1.TabIndex = 68;
            // 
            // WbsInfoSelectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(737, 578);
            this.Controls.Add(this.ToolPanel);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WbsInfoSelectorForm";
            this.ShowIcon = false;
            this.Text = "选择表格";
            this.Shown += new System.EventHandler(this.WbsInfoSelectorForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.LoadingPictureBox)).EndInit();
            this.ToolPanel.ResumeLayout(false);
            this.SubmitButtonPanel.ResumeLayout(false);
            this.SelectButtonPanel.ResumeLayout(false);
            this.SelectButtonPanel.PerformLayout();
            this.InfoTreeMenu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox LoadingPictureBox;
      

        private System.Windows.Forms.Panel ToolPanel;
        private System.Windows.Forms.Panel SubmitButtonPanel;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.Panel SelectButtonPanel;
        private System.Windows.Forms.Button SelectChildButton;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button UnSelectAllButton;
        private System.Windows.Forms.Button UnSelectChildButton;
        private System.Windows.Forms.ToolStripMenuItem UnSelectAllMenuItem;
        private System.Windows.Forms.ContextMenuStrip InfoTreeMenu;
        private System.Windows.Forms.ToolStripMenuItem SelectChildMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UnSelectChildMenuItem;
        private System.Windows.Forms.ToolStripSeparator MenuItemSeparator;
        private System.Windows.Forms.ToolStripMenuItem SelectAllMenuItem;
        private System.Windows.Forms.ImageList InfoTreeViewNodeImageList;
        private SyroRex.WinForm.UserControls.MyTreeView WbsTreeView;
        private System.Windows.Forms.Panel panel1;
    }
}
