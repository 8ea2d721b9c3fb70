namespace GarroRa.Forms.Common.UnitProjects
{
    partial class InfoSelectorPackageModeForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoSelectorPackageModeForm));
            this.InfoTreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.UnSelectChildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectChildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectChildButton = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.UnSelectAllButton = new System.Windows.Forms.Button();
            this.InfoTreeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.UnSelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UnSelectChildButton = new System.Windows.Forms.Button();
            this.SelectButtonPanel = new System.Windows.Forms.Panel();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.SubmitButtonPanel = new System.Windows.Forms.Panel();
            this.ToolPanel = new System.Windows.Forms.Panel();
            this.InfoTreeListView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LoadingPictureBox = new System.Windows.Forms.PictureBox();
            this.InfoTreeMenu.SuspendLayout();
            this.SelectButtonPanel.SuspendLayout();
            this.SubmitButtonPanel.SuspendLayout();
            this.ToolPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingPictureBox)).BeginInit();
            this.SuspendLayout();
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
            // SelectAllMenuItem
            // 
            this.SelectAllMenuItem.Name = "SelectAllMenuItem";
            this.SelectAllMenuItem.Size = new System.Drawing.Size(148, 22);
            this.SelectAllMenuItem.Text = "全选";
            this.SelectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
            // 
            // MenuItemSeparator
            // 
            this.MenuItemSeparator.Name = "MenuItemSeparator";
            this.MenuItemSeparator.Size = new System.Drawing.Size(145, 6);
            // 
            // UnSelectChildMenuItem
            // 
            this.UnSelectChildMenuItem.Name = "UnSelectChildMenuItem";
            this.UnSelectChildMenuItem.Size = new System.Drawing.Size(148, 22);
            this.UnSelectChildMenuItem.Text = "取消下级选择";
            this.UnSelectChildMenuItem.Click += new System.EventHandler(this.UnSelectChildMenuItem_Click);
            // 
            // SelectChildMenuItem
            // 
            this.SelectChildMenuItem.Name = "SelectChildMenuItem";
            this.SelectChildMenuItem.Size = new System.Drawing.Size(148, 22);
            this.SelectChildMenuItem.Text = "下级全选";
            this.SelectChildMenuItem.Click += new System.EventHandler(this.SelectChildMenuItem_Click);
            // 
            // SelectChildButton
            // 
            this.SelectChildButton.Location = new System.Drawing.Point(4, 8);
            this.SelectChildButton.Name = "SelectChildButton";
            this.SelectChildButton.Size = new System.Drawing.Size(62, 22);
            this.SelectChildButton.TabIndex = 57;
            this.SelectChildButton.Text = "下级全选";
            this.SelectChildButton.UseVisualStyleBackColor = true;
            this.SelectChildButton.Click += new System.EventHandler(this.SelectChildButton_Click);
            // 
            // SelectAllButton
            // 
            this.SelectAllButton.Location = new System.Drawing.Point(167, 8);
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.Size = new System.Drawing.Size(60, 22);
            this.SelectAllButton.TabIndex = 61;
            this.SelectAllButton.Text = "全选";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
            // 
            // UnSelectAllButton
            // 
            this.UnSelectAllButton.AutoSize = true;
            this.UnSelectAllButton.Location = new System.Drawing.Point(234, 8);
            this.UnSelectAllButton.Name = "UnSelectAllButton";
            this.UnSelectAllButton.Size = new System.Drawing.Size(63, 22);
            this.UnSelectAllButton.TabIndex = 62;
            this.UnSelectAllButton.Text = "取消选择";
            this.UnSelectAllButton.UseVisualStyleBackColor = true;
            this.UnSelectAllButton.Click += new System.EventHandler(this.UnSelectAllButton_Click);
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
            this.InfoTreeMenu.Size = new System.Drawing.Size(149, 98);
            // 
            // UnSelectAllMenuItem
            // 
            this.UnSelectAllMenuItem.Name = "UnSelectAllMenuItem";
            this.UnSelectAllMenuItem.Size = new System.Drawing.Size(148, 22);
            this.UnSelectAllMenuItem.Text = "取消选择";
            this.UnSelectAllMenuItem.Click += new System.EventHandler(this.UnSelectAllMenuItem_Click);
            // 
            // UnSelectChildButton
            // 
            this.UnSelectChildButton.AutoSize = true;
            this.UnSelectChildButton.Location = new System.Drawing.Point(73, 8);
            this.UnSelectChildButton.Name = "UnSelectChildButton";
            this.UnSelectChildButton.Size = new System.Drawing.Size(87, 22);
            this.UnSelectChildButton.TabIndex = 58;
            this.UnSelectChildButton.Text = "取消下级选择";
            this.UnSelectChildButton.UseVisualStyleBackColor = true;
            this.UnSelectChildButton.Click += new System.EventHandler(this.UnSelectChildButton_Click);
            // 
            // SelectButtonPanel
            // 
            this.SelectButtonPanel.Controls.Add(this.SelectChildButton);
            this.SelectButtonPanel.Controls.Add(this.SelectAllButton);
            this.SelectButtonPanel.Controls.Add(this.UnSelectAllButton);
            this.SelectButtonPanel.Controls.Add(this.UnSelectChildButton);
            this.SelectButtonPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.SelectButtonPanel.Location = new System.Drawing.Point(0, 0);
            this.SelectButtonPanel.Name = "SelectButtonPanel";
            this.SelectButtonPanel.Size = new System.Drawing.Size(1085, 40);
            this.SelectButtonPanel.TabIndex = 63;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(6, 7);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(94, 26);
            this.SubmitButton.TabIndex = 31;
            this.SubmitButton.Text = "确认";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // SubmitButtonPanel
            // 
            this.SubmitButtonPanel.Controls.Add(this.SubmitButton);
            this.SubmitButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.SubmitButtonPanel.Location = new System.Drawing.Point(557, 0);
            this.SubmitButtonPanel.Name = "SubmitButtonPanel";
            this.SubmitButtonPanel.Size = new System.Drawing.Size(104, 40);
            this.SubmitButtonPanel.TabIndex = 64;
            // 
            // ToolPanel
            // 
            this.ToolPanel.Controls.Add(this.SubmitButtonPanel);
            this.ToolPanel.Controls.Add(this.SelectButtonPanel);
            this.ToolPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ToolPanel.Location = new System.Drawing.Point(0, 489);
            this.ToolPanel.Name = "ToolPanel";
            this.ToolPanel.Size = new System.Drawing.Size(661, 40);
            this.ToolPanel.TabIndex = 65;
            // 
            // InfoTreeListView
            // 
            this.InfoTreeListView.CheckBoxes = true;
            this.InfoTreeListView.ContextMenuStrip = this.InfoTreeMenu;
            this.InfoTreeListView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.InfoTreeListView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.InfoTreeListView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.InfoTreeListView.ImageIndex = 0;
            this.InfoTreeListView.ImageList = this.InfoTreeViewNodeImageList;
            this.InfoTreeListView.Location = new System.Drawing.Point(43, 27);
            this.InfoTreeListView.Name = "InfoTreeListView";
            this.InfoTreeListView.SelectedImageIndex = 0;
            this.InfoTreeListView.Size = new System.Drawing.Size(163, 158);
            this.InfoTreeListView.TabIndex = 52;
            this.InfoTreeListView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.InfoTreeListView_AfterCheck);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LoadingPictureBox);
            this.panel1.Controls.Add(this.InfoTreeListView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(661, 489);
            this.panel1.TabIndex = 66;
            // 
            // LoadingPictureBox
            // 
            this.LoadingPictureBox.BackColor = System.Drawing.SystemColors.Window;
            this.LoadingPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("LoadingPictureBox.Image")));
            this.LoadingPictureBox.Location = new System.Drawing.Point(43, 224);
            this.LoadingPictureBox.Name = "LoadingPictureBox";
            this.LoadingPictureBox.Size = new System.Drawing.Size(185, 163);
            this.LoadingPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.LoadingPictureBox.TabIndex = 53;
            this.LoadingPictureBox.TabStop = false;
            // 
            // InfoSelectorPackageModeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(661, 529);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ToolPanel);
            this.Name = "InfoSelectorPackageModeForm";
            this.Text = "InfoSelectorPackageModeForm";
            this.Shown += new System.EventHandler(this.InfoSelectorPackageModeForm_Shown);
            this.InfoTreeMenu.ResumeLayout(false);
            this.SelectButtonPanel.ResumeLayout(false);
            this.SelectButtonPanel.PerformLayout();
            this.SubmitButtonPanel.ResumeLayout(false);
            this.ToolPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LoadingPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ImageList InfoTreeViewNodeImageList;
        private System.Windows.Forms.ToolStripMenuItem SelectAllMenuItem;
        private System.Windows.Forms.ToolStripSeparator MenuItemSeparator;
        private System.Windows.Forms.ToolStripMenuItem UnSelectChildMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SelectChildMenuItem;
        private System.Windows.Forms.Button SelectChildButton;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button UnSelectAllButton;
        private System.Windows.Forms.ContextMenuStrip InfoTreeMenu;
        private System.Windows.Forms.ToolStripMenuItem UnSelectAllMenuItem;
        private System.Windows.Forms.Button UnSelectChildButton;
        private System.Windows.Forms.Panel SelectButtonPanel;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.Panel SubmitButtonPanel;
        private System.Windows.Forms.Panel ToolPanel;
        private SyroRex.WinForm.UserControls.MyTreeView InfoTreeListView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox LoadingPictureBox;
    }
}
