namespace GarroRa.Forms.Common
{
    partial class SelectSubPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSubPage));
            this.MbTreeView = new System.Windows.Forms.TreeView();
            this.MBTreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MbTreeView
            // 
            this.MbTreeView.CheckBoxes = true;
            this.MbTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MbTreeView.ImageIndex = 13;
            this.MbTreeView.ImageList = this.MBTreeViewNodeImageList;
            this.MbTreeView.Location = new System.Drawing.Point(0, 0);
            this.MbTreeView.Name = "MbTreeView";
            this.MbTreeView.SelectedImageIndex = 13;
            this.MbTreeView.Size = new System.Drawing.Size(434, 500);
            this.MbTreeView.TabIndex = 0;
            this.MbTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MbTreeView_AfterCheck);
            // 
            // MBTreeViewNodeImageList
            // 
            this.MBTreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MBTreeViewNodeImageList.ImageStream")));
            this.MBTreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.MBTreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.MBTreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.MBTreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.MBTreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.MBTreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.MBTreeViewNodeImageList.Images.SetKeyName(5, "Folder1");
            this.MBTreeViewNodeImageList.Images.SetKeyName(6, "Mb1");
            this.MBTreeViewNodeImageList.Images.SetKeyName(7, "Mb");
            this.MBTreeViewNodeImageList.Images.SetKeyName(8, "Folder");
            this.MBTreeViewNodeImageList.Images.SetKeyName(9, "SelfBu");
            this.MBTreeViewNodeImageList.Images.SetKeyName(10, "SelfZhi");
            this.MBTreeViewNodeImageList.Images.SetKeyName(11, "SelfXiang");
            this.MBTreeViewNodeImageList.Images.SetKeyName(12, "SelfShi");
            this.MBTreeViewNodeImageList.Images.SetKeyName(13, "SelfJian");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.MbTreeView);
            this.splitContainer1.Panel2.Controls.Add(this.SubmitButton);
            this.splitContainer1.Size = new System.Drawing.Size(434, 561);
            this.splitContainer1.SplitterDistance = 500;
            this.splitContainer1.TabIndex = 1;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(328, 16);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(94, 26);
            this.SubmitButton.TabIndex = 32;
            this.SubmitButton.Text = "确认";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // SelectSubPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 561);
            this.Controls.Add(this.splitContainer1);
            this.Name = "SelectSubPage";
            this.ShowIcon = false;
            this.Text = "选择模版";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TreeView MbTreeView;
        private System.Windows.Forms.ImageList MBTreeViewNodeImageList;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button SubmitButton;
    }
}
