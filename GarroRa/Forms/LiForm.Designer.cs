namespace GarroRa.Forms
{
    partial class LiForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LiForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.CellPanel = new System.Windows.Forms.Panel();
            this.CellPanel2 = new System.Windows.Forms.Panel();
            this.CellTopPanel = new System.Windows.Forms.Panel();
            this.TopTool = new System.Windows.Forms.ToolStrip();
            this.LoadLiToolButton = new System.Windows.Forms.ToolStripButton();
            this.Tab = new System.Windows.Forms.TabControl();
            this.LiTabPage = new System.Windows.Forms.TabPage();
            this.LiTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DelSpaceSelfExampleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.CellPanel.SuspendLayout();
            this.CellTopPanel.SuspendLayout();
            this.TopTool.SuspendLayout();
            this.Tab.SuspendLayout();
            this.LiTabPage.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.CellPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.Tab);
            this.splitContainer1.Size = new System.Drawing.Size(732, 812);
            this.splitContainer1.SplitterDistance = 400;
            this.splitContainer1.SplitterWidth = 12;
            this.splitContainer1.TabIndex = 0;
            // 
            // CellPanel
            // 
            this.CellPanel.Controls.Add(this.CellPanel2);
            this.CellPanel.Controls.Add(this.CellTopPanel);
            this.CellPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CellPanel.Location = new System.Drawing.Point(0, 0);
            this.CellPanel.Margin = new System.Windows.Forms.Padding(4);
            this.CellPanel.Name = "CellPanel";
            this.CellPanel.Size = new System.Drawing.Size(1430, 625);
            this.CellPanel.TabIndex = 1;
            // 
            // CellPanel2
            // 
            this.CellPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CellPanel2.Location = new System.Drawing.Point(0, 60);
            this.CellPanel2.Margin = new System.Windows.Forms.Padding(4);
            this.CellPanel2.Name = "CellPanel2";
            this.CellPanel2.Size = new System.Drawing.Size(1430, 565);
            this.CellPanel2.TabIndex = 3;
            // 
            // CellTopPanel
            // 
            this.CellTopPanel.Controls.Add(this.TopTool);
            this.CellTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.CellTopPanel.Location = new System.Drawing.Point(0, 0);
            this.CellTopPanel.Margin = new System.Windows.Forms.Padding(4);
            this.CellTopPanel.Name = "CellTopPanel";
            this.CellTopPanel.Size = new System.Drawing.Size(1430, 60);
            this.CellTopPanel.TabIndex = 1;
            // 
            // TopTool
            // 
            this.TopTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TopTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TopTool.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.TopTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LoadLiToolButton});
            this.TopTool.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.TopTool.Location = new System.Drawing.Point(0, 0);
            this.TopTool.Name = "TopTool";
            this.TopTool.Size = new System.Drawing.Size(1430, 60);
            this.TopTool.TabIndex = 8;
            this.TopTool.Text = "toolStrip1";
            // 
            // LoadLiToolButton
            // 
            this.LoadLiToolButton.Image = ((System.Drawing.Image)(resources.GetObject("LoadLiToolButton.Image")));
            this.LoadLiToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LoadLiToolButton.Name = "LoadLiToolButton";
            this.LoadLiToolButton.Size = new System.Drawing.Size(93, 57);
            this.LoadLiToolButton.Text = "载入示例";
            this.LoadLiToolButton.Click += new System.EventHandler(this.LoadLiToolButton_Click);
            // 
            // Tab
            // 
            this.Tab.Controls.Add(this.LiTabPage);
            this.Tab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tab.Location = new System.Drawing.Point(0, 0);
            this.Tab.Margin = new System.Windows.Forms.Padding(4);
            this.Tab.Name = "Tab";
            this.Tab.SelectedIndex = 0;
            this.Tab.Size = new System.Drawing.Size(1144, 625);
            this.Tab.TabIndex = 0;
            // 
            // LiTabPage
            // 
            this.LiTabPage.Controls.Add(this.LiTreeView);
            this.LiTabPage.Location = new System.Drawing.Point(4, 25);
            this.LiTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.LiTabPage.Name = "LiTabPage";
            this.LiTabPage.Padding = new System.Windows.Forms.Padding(4);
            this.LiTabPage.Size = new System.Drawing.Size(1136, 596);
            this.LiTabPage.TabIndex = 0;
            this.LiTabPage.Text = "示例列表1";
            this.LiTabPage.UseVisualStyleBackColor = true;
            // 
            // LiTreeView
            // 
            this.LiTreeView.AllowDrop = true;
            this.LiTreeView.ContextMenuStrip = this.contextMenuStrip1;
            this.LiTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.LiTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.LiTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LiTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.LiTreeView.HideSelection = false;
            this.LiTreeView.ImageIndex = 0;
            this.LiTreeView.ImageList = this.TreeViewNodeImageList;
            this.LiTreeView.Location = new System.Drawing.Point(4, 4);
            this.LiTreeView.Margin = new System.Windows.Forms.Padding(4);
            this.LiTreeView.Name = "LiTreeView";
            this.LiTreeView.SelectedImageIndex = 0;
            this.LiTreeView.Size = new System.Drawing.Size(1128, 588);
            this.LiTreeView.TabIndex = 7;
            this.LiTreeView.TreeNodeDoubleClick += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeDoubleClickHandle(this.LiTreeView_TreeNodeDoubleClick);
            this.LiTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.LiTreeView_TreeNodeChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DelSpaceSelfExampleMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(109, 28);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // DelSpaceSelfExampleMenuItem
            // 
            this.DelSpaceSelfExampleMenuItem.Name = "DelSpaceSelfExampleMenuItem";
            this.DelSpaceSelfExampleMenuItem.Size = new System.Drawing.Size(108, 24);
            this.DelSpaceSelfExampleMenuItem.Text = "删除";
            this.DelSpaceSelfExampleMenuItem.Click += new System.EventHandler(this.DelSpaceSelfExampleMenuItem_Click);
            // 
            // TreeViewNodeImageList
            // 
            this.TreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeViewNodeImageList.ImageStream")));
            this.TreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeViewNodeImageList.Images.SetKeyName(0, "li");
            this.TreeViewNodeImageList.Images.SetKeyName(1, "kongli");
            // 
            // LiForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(732, 812);
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "LiForm";
            this.Text = "LiForm";
            this.Shown += new System.EventHandler(this.LiForm_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.CellPanel.ResumeLayout(false);
            this.CellTopPanel.ResumeLayout(false);
            this.CellTopPanel.PerformLayout();
            this.TopTool.ResumeLayout(false);
            this.TopTool.PerformLayout();
            this.Tab.ResumeLayout(false);
            this.LiTabPage.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl Tab;
        private System.Windows.Forms.TabPage LiTabPage;
        private SyroRex.WinForm.UserControls.MyTreeView LiTreeView;
        private System.Windows.Forms.ImageList TreeViewNodeImageList;
        private System.Windows.Forms.Panel CellPanel;
        private System.Windows.Forms.Panel CellTopPanel;
        private System.Windows.Forms.ToolStrip TopTool;
        private System.Windows.Forms.ToolStripButton LoadLiToolButton;
        private System.Windows.Forms.Panel CellPanel2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem DelSpaceSelfExampleMenuItem;
    }
}
