namespace GarroRa.Forms.Default
{
    partial class PlannedManagerForm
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
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlannedManagerForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.ClearlinkLabel = new System.Windows.Forms.LinkLabel();
            this.SaveButton = new System.Windows.Forms.Button();
            this.IncludeSubCheckBox = new System.Windows.Forms.CheckBox();
            this.PlannedDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.panel3 = new System.Windows.Forms.Panel();
            this.PackageListView = new System.Windows.Forms.TreeListView();
            this.ListView_Name = new System.Windows.Forms.ColumnHeader();
            this.ListView_PlannedDate = new System.Windows.Forms.ColumnHeader();
            this.PackageTreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ClearlinkLabel);
            this.panel1.Controls.Add(this.SaveButton);
            this.panel1.Controls.Add(this.IncludeSubCheckBox);
            this.panel1.Controls.Add(this.PlannedDateTimePicker);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(663, 38);
            this.panel1.TabIndex = 0;
            // 
            // ClearlinkLabel
            // 
            this.ClearlinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ClearlinkLabel.AutoSize = true;
            this.ClearlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.ClearlinkLabel.Location = new System.Drawing.Point(522, 13);
            this.ClearlinkLabel.Name = "ClearlinkLabel";
            this.ClearlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.ClearlinkLabel.TabIndex = 92;
            this.ClearlinkLabel.TabStop = true;
            this.ClearlinkLabel.Text = "清除";
            this.ClearlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ClearlinkLabel_LinkClicked);
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.SaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SaveButton.ForeColor = System.Drawing.Color.White;
            this.SaveButton.Location = new System.Drawing.Point(576, 5);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(80, 26);
            this.SaveButton.TabIndex = 11;
            this.SaveButton.Text = "设定";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // IncludeSubCheckBox
            // 
            this.IncludeSubCheckBox.AutoSize = true;
            this.IncludeSubCheckBox.Location = new System.Drawing.Point(153, 12);
            this.IncludeSubCheckBox.Name = "IncludeSubCheckBox";
            this.IncludeSubCheckBox.Size = new System.Drawing.Size(96, 16);
            this.IncludeSubCheckBox.TabIndex = 1;
            this.IncludeSubCheckBox.Text = "包括下级节点";
            this.IncludeSubCheckBox.UseVisualStyleBackColor = true;
            // 
            // PlannedDateTimePicker
            // 
            this.PlannedDateTimePicker.Location = new System.Drawing.Point(12, 8);
            this.PlannedDateTimePicker.Name = "PlannedDateTimePicker";
            this.PlannedDateTimePicker.Size = new System.Drawing.Size(124, 21);
            this.PlannedDateTimePicker.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.PackageListView);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 38);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.panel3.Size = new System.Drawing.Size(663, 444);
            this.panel3.TabIndex = 2;
            // 
            // PackageListView
            // 
            this.PackageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ListView_Name,
            this.ListView_PlannedDate});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.PackageListView.Comparer = treeListViewItemCollectionComparer1;
            this.PackageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PackageListView.HideSelection = false;
            this.PackageListView.Location = new System.Drawing.Point(5, 0);
            this.PackageListView.MultiSelect = false;
            this.PackageListView.Name = "PackageListView";
            this.PackageListView.Size = new System.Drawing.Size(653, 444);
            this.PackageListView.SmallImageList = this.PackageTreeViewNodeImageList;
            this.PackageListView.TabIndex = 4;
            this.PackageListView.UseCompatibleStateImageBehavior = false;
            // 
            // ListView_Name
            // 
            this.ListView_Name.Text = "目录名称";
            this.ListView_Name.Width = 400;
            // 
            // ListView_PlannedDate
            // 
            this.ListView_PlannedDate.Text = "计划时间";
            this.ListView_PlannedDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ListView_PlannedDate.Width = 200;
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
            this.PackageTreeViewNodeImageList.Images.SetKeyName(5, "Folder2");
            // 
            // PlannedManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 482);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.Name = "PlannedManagerForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设定计划时间";
            this.Shown += new System.EventHandler(this.PlannedManagerForm_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TreeListView PackageListView;
        private System.Windows.Forms.ColumnHeader ListView_Name;
        private System.Windows.Forms.ColumnHeader ListView_PlannedDate;
        private System.Windows.Forms.ImageList PackageTreeViewNodeImageList;
        private System.Windows.Forms.CheckBox IncludeSubCheckBox;
        private System.Windows.Forms.DateTimePicker PlannedDateTimePicker;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.LinkLabel ClearlinkLabel;
    }
}
