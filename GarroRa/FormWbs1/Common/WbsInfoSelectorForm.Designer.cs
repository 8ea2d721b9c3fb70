namespace GarroRa.FormWbs1.Common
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
            this.WbsTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.InfoTreeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SelectChildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UnSelectChildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UnSelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectChildButton = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.UnSelectAllButton = new System.Windows.Forms.Button();
            this.SelectButtonPanel = new System.Windows.Forms.Panel();
            this.UnSelectChildButton = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.SubmitButtonPanel = new System.Windows.Forms.Panel();
            this.ToolPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.InfoTreeMenu.SuspendLayout();
            this.SelectButtonPanel.SuspendLayout();
            this.SubmitButtonPanel.SuspendLayout();
            this.ToolPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // WbsTreeView
            // 
            this.WbsTreeView.CheckBoxes = true;
            this.WbsTreeView.ContextMenuStrip = this.InfoTreeMenu;
            this.WbsTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.WbsTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.WbsTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.WbsTreeView.ImageIndex = 6;
            this.WbsTreeView.ImageList = this.TreeViewNodeImageList;
            this.WbsTreeView.Location = new System.Drawing.Point(47, 66);
            this.WbsTreeView.Name = "WbsTreeView";
            this.WbsTreeView.SelectedImageIndex = 6;
            this.WbsTreeView.Size = new System.Drawing.Size(163, 158);
            this.WbsTreeView.TabIndex = 52;
            this.WbsTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.WbsTreeView_AfterCheck);
            this.WbsTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.WbsTreeView_BeforeExpand);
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
            // SelectChildMenuItem
            // 
            this.SelectChildMenuItem.Name = "SelectChildMenuItem";
            this.SelectChildMenuItem.Size = new System.Drawing.Size(148, 22);
            this.SelectChildMenuItem.Text = "下级全选";
            this.SelectChildMenuItem.Click += new System.EventHandler(this.SelectChildMenuItem_Click);
            // 
            // UnSelectChildMenuItem
            // 
            this.UnSelectChildMenuItem.Name = "UnSelectChildMenuItem";
            this.UnSelectChildMenuItem.Size = new System.Drawing.Size(148, 22);
            this.UnSelectChildMenuItem.Text = "取消下级选择";
            this.UnSelectChildMenuItem.Click += new System.EventHandler(this.UnSelectChildMenuItem_Click);
            // 
            // MenuItemSeparator
            // 
            this.MenuItemSeparator.Name = "MenuItemSeparator";
            this.MenuItemSeparator.Size = new System.Drawing.Size(145, 6);
            // 
            // SelectAllMenuItem
            // 
            this.SelectAllMenuItem.Name = "SelectAllMenuItem";
            this.SelectAllMenuItem.Size = new System.Drawing.Size(148, 22);
            this.SelectAllMenuItem.Text = "全选";
            this.SelectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
            // 
            // UnSelectAllMenuItem
            // 
            this.UnSelectAllMenuItem.Name = "UnSelectAllMenuItem";
            this.UnSelectAllMenuItem.Size = new System.Drawing.Size(148, 22);
            this.UnSelectAllMenuItem.Text = "取消选择";
            this.UnSelectAllMenuItem.Click += new System.EventHandler(this.UnSelectAllMenuItem_Click);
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
            this.SelectAllButton.Location = new System.Drawing.Point(187, 8);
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
            this.UnSelectAllButton.Location = new System.Drawing.Point(254, 8);
            this.UnSelectAllButton.Name = "UnSelectAllButton";
            this.UnSelectAllButton.Size = new System.Drawing.Size(77, 22);
            this.UnSelectAllButton.TabIndex = 62;
            this.UnSelectAllButton.Text = "取消选择";
            this.UnSelectAllButton.UseVisualStyleBackColor = true;
            this.UnSelectAllButton.Click += new System.EventHandler(this.UnSelectAllButton_Click);
            // 
            // SelectButtonPanel
            // 
            this.SelectButtonPanel.Controls.Add(this.SelectChildButton);
            this.SelectButtonPanel.Controls.Add(this.SelectAllButton);
            this.SelectButtonPanel.Controls.Add(this.UnSelectAllButton);
            this.SelectButtonPanel.Controls.Add(this.UnSelectChildButton);
            this.SelectButtonPanel.Location = new System.Drawing.Point(0, 0);
            this.SelectButtonPanel.Name = "SelectButtonPanel";
            this.SelectButtonPanel.Size = new System.Drawing.Size(553, 40);
            this.SelectButtonPanel.TabIndex = 63;
            // 
            // UnSelectChildButton
            // 
            this.UnSelectChildButton.AutoSize = true;
            this.UnSelectChildButton.Location = new System.Drawing.Point(73, 8);
            this.UnSelectChildButton.Name = "UnSelectChildButton";
            this.UnSelectChildButton.Size = new System.Drawing.Size(107, 22);
            this.UnSelectChildButton.TabIndex = 58;
            this.UnSelectChildButton.Text = "取消下级选择";
            this.UnSelectChildButton.UseVisualStyleBackColor = true;
            this.UnSelectChildButton.Click += new System.EventHandler(this.UnSelectChildButton_Click);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(6, 6);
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
            this.SubmitButtonPanel.Location = new System.Drawing.Point(449, 0);
            this.SubmitButtonPanel.Name = "SubmitButtonPanel";
            this.SubmitButtonPanel.Size = new System.Drawing.Size(104, 40);
            this.SubmitButtonPanel.TabIndex = 64;
            // 
            // ToolPanel
            // 
            this.ToolPanel.Controls.Add(this.SubmitButtonPanel);
            this.ToolPanel.Controls.Add(this.SelectButtonPanel);
            this.ToolPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ToolPanel.Location = new System.Drawing.Point(0, 422);
            this.ToolPanel.Name = "ToolPanel";
            this.ToolPanel.Size = new System.Drawing.Size(553, 40);
            this.ToolPanel.TabIndex = 69;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.WbsTreeView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 40);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 50);
            this.panel1.Size = new System.Drawing.Size(553, 462);
            this.panel1.TabIndex = 70;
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
            this.TreeViewNodeImageList.Images.SetKeyName(5, "UnitProject");
            this.TreeViewNodeImageList.Images.SetKeyName(6, "Folder");
            this.TreeViewNodeImageList.Images.SetKeyName(7, "Process");
            this.TreeViewNodeImageList.Images.SetKeyName(8, "Part");
            // 
            // WbsInfoSelectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(553, 462);
            this.Controls.Add(this.ToolPanel);
            this.Controls.Add(this.panel1);
            this.Name = "WbsInfoSelectorForm";
            this.Text = "选择表格";
            this.Shown += new System.EventHandler(this.WbsInfoSelectorForm_Shown);
            this.InfoTreeMenu.ResumeLayout(false);
            this.SelectButtonPanel.ResumeLayout(false);
            this.SelectButtonPanel.PerformLayout();
            this.SubmitButtonPanel.ResumeLayout(false);
            this.ToolPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// 节点图标对应类型
        /// </summary>
        private class NodeImages
        {

            public const string Folder = "Folder";
            public const string UnitProject = "UnitProject";
            public const string Process = "Process";
            public const string Part = "无";
            public const string Shi = "无";
        }
        #endregion
        private System.Windows.Forms.Button SelectChildButton;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button UnSelectAllButton;
        private System.Windows.Forms.Panel SelectButtonPanel;
        private System.Windows.Forms.ImageList TreeViewNodeImageList;
        private System.Windows.Forms.Button UnSelectChildButton;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.Panel SubmitButtonPanel;
        private System.Windows.Forms.Panel ToolPanel;
        private SyroRex.WinForm.UserControls.MyTreeView WbsTreeView;
        private System.Windows.Forms.ContextMenuStrip InfoTreeMenu;
        private System.Windows.Forms.ToolStripMenuItem SelectChildMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UnSelectChildMenuItem;
        private System.Windows.Forms.ToolStripSeparator MenuItemSeparator;
        private System.Windows.Forms.ToolStripMenuItem SelectAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UnSelectAllMenuItem;
        private System.Windows.Forms.Panel panel1;
    }
}
