namespace GarroRa.Forms2.Common
{
    partial class PackageGetForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageGetForm));
            this.PackageTreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.PackageTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.CheckAmountLabel = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // PackageTreeViewNodeImageList
            // 
            this.PackageTreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PackageTreeViewNodeImageList.ImageStream")));
            this.PackageTreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.PackageTreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(5, "Folder");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(6, "SelfBu");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(7, "SelfZhi");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(8, "SelfXiang");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(9, "SelfJian");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(10, "SelfShi");
            // 
            // PackageTreeView
            // 
            this.PackageTreeView.CheckBoxes = true;
            this.PackageTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.PackageTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.PackageTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.PackageTreeView.HideSelection = false;
            this.PackageTreeView.ImageIndex = 0;
            this.PackageTreeView.ImageList = this.PackageTreeViewNodeImageList;
            this.PackageTreeView.Location = new System.Drawing.Point(73, 43);
            this.PackageTreeView.Margin = new System.Windows.Forms.Padding(4);
            this.PackageTreeView.Name = "PackageTreeView";
            this.PackageTreeView.SelectedImageIndex = 0;
            this.PackageTreeView.Size = new System.Drawing.Size(179, 106);
            this.PackageTreeView.TabIndex = 7;
            this.PackageTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.PackageTreeView_AfterCheck);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CheckAmountLabel);
            this.panel1.Controls.Add(this.SubmitButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 538);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(697, 43);
            this.panel1.TabIndex = 8;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SubmitButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.SubmitButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.SubmitButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SubmitButton.ForeColor = System.Drawing.Color.White;
            this.SubmitButton.Location = new System.Drawing.Point(586, 4);
            this.SubmitButton.Margin = new System.Windows.Forms.Padding(4);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(107, 35);
            this.SubmitButton.TabIndex = 22;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = false;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.PackageTreeView);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(697, 538);
            this.panel2.TabIndex = 9;
            // 
            // CheckAmountLabel
            // 
            this.CheckAmountLabel.AutoSize = true;
            this.CheckAmountLabel.Location = new System.Drawing.Point(13, 14);
            this.CheckAmountLabel.Name = "CheckAmountLabel";
            this.CheckAmountLabel.Size = new System.Drawing.Size(120, 15);
            this.CheckAmountLabel.TabIndex = 23;
            this.CheckAmountLabel.Text = "已选择工序数：0";
            // 
            // PackageGetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(697, 581);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PackageGetForm";
            this.ShowIcon = false;
            this.Text = "获取工序包";
            this.Shown += new System.EventHandler(this.PackageGetForm_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ImageList PackageTreeViewNodeImageList;
        private SyroRex.WinForm.UserControls.MyTreeView PackageTreeView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.Label CheckAmountLabel;
    }
}
