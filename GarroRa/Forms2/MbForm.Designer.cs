namespace GarroRa.Forms2
{
    partial class MbForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MbForm));
            this.TopTool = new System.Windows.Forms.ToolStrip();
            this.AddToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ExpandTreeNodeButton = new System.Windows.Forms.ToolStripButton();
            this.CollapseTreeNodeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SearchToolButton = new System.Windows.Forms.ToolStripButton();
            this.ReloadToolButton = new System.Windows.Forms.ToolStripButton();
            this.NodeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddWithFolderMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.RecursionAddMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.NodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.MbTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.TopTool.SuspendLayout();
            this.NodeMenu.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopTool
            // 
            this.TopTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TopTool.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.TopTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddToolButton,
            this.toolStripSeparator2,
            this.ExpandTreeNodeButton,
            this.CollapseTreeNodeButton,
            this.toolStripSeparator1,
            this.SearchToolButton,
            this.ReloadToolButton});
            this.TopTool.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.TopTool.Location = new System.Drawing.Point(0, 0);
            this.TopTool.Name = "TopTool";
            this.TopTool.Size = new System.Drawing.Size(509, 27);
            this.TopTool.TabIndex = 7;
            this.TopTool.Text = "toolStrip1";
            // 
            // AddToolButton
            // 
            this.AddToolButton.Image = ((System.Drawing.Image)(resources.GetObject("AddToolButton.Image")));
            this.AddToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddToolButton.Name = "AddToolButton";
            this.AddToolButton.Size = new System.Drawing.Size(93, 24);
            this.AddToolButton.Text = "选择模板";
            this.AddToolButton.Click += new System.EventHandler(this.AddToolButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // ExpandTreeNodeButton
            // 
            this.ExpandTreeNodeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExpandTreeNodeButton.Image = ((System.Drawing.Image)(resources.GetObject("ExpandTreeNodeButton.Image")));
            this.ExpandTreeNodeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExpandTreeNodeButton.Name = "ExpandTreeNodeButton";
            this.ExpandTreeNodeButton.Size = new System.Drawing.Size(29, 24);
            this.ExpandTreeNodeButton.Text = "展开节点";
            this.ExpandTreeNodeButton.Click += new System.EventHandler(this.ExpandTreeNodeButton_Click);
            // 
            // CollapseTreeNodeButton
            // 
            this.CollapseTreeNodeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CollapseTreeNodeButton.Image = ((System.Drawing.Image)(resources.GetObject("CollapseTreeNodeButton.Image")));
            this.CollapseTreeNodeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CollapseTreeNodeButton.Name = "CollapseTreeNodeButton";
            this.CollapseTreeNodeButton.Size = new System.Drawing.Size(29, 24);
            this.CollapseTreeNodeButton.Text = "折叠节点";
            this.CollapseTreeNodeButton.Click += new System.EventHandler(this.CollapseTreeNodeButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // SearchToolButton
            // 
            this.SearchToolButton.Image = ((System.Drawing.Image)(resources.GetObject("SearchToolButton.Image")));
            this.SearchToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SearchToolButton.Name = "SearchToolButton";
            this.SearchToolButton.Size = new System.Drawing.Size(63, 24);
            this.SearchToolButton.Text = "查找";
            this.SearchToolButton.ToolTipText = "查找 Ctrl+F";
            this.SearchToolButton.Click += new System.EventHandler(this.SearchToolButton_Click);
            // 
            // ReloadToolButton
            // 
            this.ReloadToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ReloadToolButton.Image = ((System.Drawing.Image)(resources.GetObject("ReloadToolButton.Image")));
            this.ReloadToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReloadToolButton.Name = "ReloadToolButton";
            this.ReloadToolButton.Size = new System.Drawing.Size(29, 24);
            this.ReloadToolButton.Text = "刷新模板";
            this.ReloadToolButton.Click += new System.EventHandler(this.ReloadToolButton_Click);
            // 
            // NodeMenu
            // 
            this.NodeMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.NodeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddMenuItem,
            this.AddWithFolderMenu,
            this.toolStripSeparator3,
            this.RecursionAddMenu});
            this.NodeMenu.Name = "ProjectContextMenuStrip";
            this.NodeMenu.Size = new System.Drawing.Size(198, 88);
            this.NodeMenu.Opening += new System.ComponentModel.CancelEventHandler(this.NodeMenu_Opening);
            // 
            // AddMenuItem
            // 
            this.AddMenuItem.Image = global::NYCCPApp.Properties.Resources.add;
            this.AddMenuItem.Name = "AddMenuItem";
            this.AddMenuItem.Size = new System.Drawing.Size(197, 26);
            this.AddMenuItem.Text = "新建表格";
            this.AddMenuItem.Click += new System.EventHandler(this.AddMenuItem_Click);
            // 
            // AddWithFolderMenu
            // 
            this.AddWithFolderMenu.Image = global::NYCCPApp.Properties.Resources.create_new_folder;
            this.AddWithFolderMenu.Name = "AddWithFolderMenu";
            this.AddWithFolderMenu.Size = new System.Drawing.Size(197, 26);
            this.AddWithFolderMenu.Text = "新建表格(带目录)";
            this.AddWithFolderMenu.Click += new System.EventHandler(this.AddWithMenu_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(194, 6);
            // 
            // RecursionAddMenu
            // 
            this.RecursionAddMenu.Image = global::NYCCPApp.Properties.Resources.account_tree;
            this.RecursionAddMenu.Name = "RecursionAddMenu";
            this.RecursionAddMenu.Size = new System.Drawing.Size(197, 26);
            this.RecursionAddMenu.Text = "整体新建";
            this.RecursionAddMenu.Click += new System.EventHandler(this.RecursionAddMenu_Click);
            // 
            // NodeImageList
            // 
            this.NodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("NodeImageList.ImageStream")));
            this.NodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.NodeImageList.Images.SetKeyName(0, "Bu");
            this.NodeImageList.Images.SetKeyName(1, "Zhi");
            this.NodeImageList.Images.SetKeyName(2, "Xiang");
            this.NodeImageList.Images.SetKeyName(3, "Jian");
            this.NodeImageList.Images.SetKeyName(4, "Shi");
            this.NodeImageList.Images.SetKeyName(5, "Folder1");
            this.NodeImageList.Images.SetKeyName(6, "Mb1");
            this.NodeImageList.Images.SetKeyName(7, "Mb");
            this.NodeImageList.Images.SetKeyName(8, "Folder");
            this.NodeImageList.Images.SetKeyName(9, "SelfBu");
            this.NodeImageList.Images.SetKeyName(10, "SelfZhi");
            this.NodeImageList.Images.SetKeyName(11, "SelfXiang");
            this.NodeImageList.Images.SetKeyName(12, "SelfShi");
            this.NodeImageList.Images.SetKeyName(13, "SelfJian");
            this.NodeImageList.Images.SetKeyName(14, "example");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.MbTreeView);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 27);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(509, 423);
            this.panel2.TabIndex = 11;
            // 
            // MbTreeView
            // 
            this.MbTreeView.ContextMenuStrip = this.NodeMenu;
            this.MbTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.MbTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.MbTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.MbTreeView.HideSelection = false;
            this.MbTreeView.ImageIndex = 0;
            this.MbTreeView.ImageList = this.NodeImageList;
            this.MbTreeView.Location = new System.Drawing.Point(38, 39);
            this.MbTreeView.Margin = new System.Windows.Forms.Padding(4);
            this.MbTreeView.Name = "MbTreeView";
            this.MbTreeView.SelectedImageIndex = 0;
            this.MbTreeView.Size = new System.Drawing.Size(270, 227);
            this.MbTreeView.TabIndex = 8;
            this.MbTreeView.TreeNodeDoubleClick += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeDoubleClickHandle(this.MbTreeView_TreeNodeDoubleClick);
            this.MbTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.MbTreeView_TreeNodeChanged);
            this.MbTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.MbTreeView_BeforeCollapse);
            this.MbTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.MbTreeView_BeforeExpand);
            // 
            // MbForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 450);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.TopTool);
            this.Name = "MbForm";
            this.Text = "MbForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MbForm_FormClosing);
            this.Shown += new System.EventHandler(this.MbForm_Shown);
            this.TopTool.ResumeLayout(false);
            this.TopTool.PerformLayout();
            this.NodeMenu.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip TopTool;
        private System.Windows.Forms.ToolStripButton AddToolButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton ExpandTreeNodeButton;
        private System.Windows.Forms.ToolStripButton CollapseTreeNodeButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton SearchToolButton;
        private System.Windows.Forms.ToolStripButton ReloadToolButton;
        private SyroRex.WinForm.UserControls.MyTreeView MbTreeView;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ImageList NodeImageList;
        private System.Windows.Forms.ContextMenuStrip NodeMenu;
        private System.Windows.Forms.ToolStripMenuItem AddMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AddWithFolderMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem RecursionAddMenu;
    }
}
