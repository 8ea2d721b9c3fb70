namespace GarroRa.FormWbs1.Common
{
    partial class AddTableFolderForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddTableFolderForm));
            this.panel2 = new System.Windows.Forms.Panel();
            this.CellPanel = new System.Windows.Forms.Panel();
            this.ListPanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TableTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.TreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.OkButton = new System.Windows.Forms.Button();
            this.ViewTableCheckBox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CheckDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.labelCheckDate = new System.Windows.Forms.Label();
            this.labelEngineeringPart = new System.Windows.Forms.Label();
            this.txtEngineeringPart = new System.Windows.Forms.TextBox();
            this.labelPrefix = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.labelUnit = new System.Windows.Forms.Label();
            this.txtUnit = new System.Windows.Forms.TextBox();
            this.labelDivision = new System.Windows.Forms.Label();
            this.txtDivision = new System.Windows.Forms.TextBox();
            this.labelSubItem = new System.Windows.Forms.Label();
            this.txtSubItem = new System.Windows.Forms.TextBox();
            this.panel2.SuspendLayout();
            this.ListPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.CellPanel);
            this.panel2.Controls.Add(this.ListPanel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(784, 181);
            this.panel2.TabIndex = 3;
            // 
            // CellPanel
            // 
            this.CellPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CellPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CellPanel.Location = new System.Drawing.Point(300, 0);
            this.CellPanel.Name = "CellPanel";
            this.CellPanel.Size = new System.Drawing.Size(484, 181);
            this.CellPanel.TabIndex = 3;
            // 
            // ListPanel
            // 
            this.ListPanel.Controls.Add(this.groupBox1);
            this.ListPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.ListPanel.Location = new System.Drawing.Point(0, 0);
            this.ListPanel.Name = "ListPanel";
            this.ListPanel.Size = new System.Drawing.Size(300, 181);
            this.ListPanel.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TableTreeView);
            this.groupBox1.Location = new System.Drawing.Point(45, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(139, 100);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择表格";
            // 
            // TableTreeView
            // 
            this.TableTreeView.AllowDrop = true;
            this.TableTreeView.CheckBoxes = true;
            this.TableTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.TableTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.TableTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.TableTreeView.HideSelection = false;
            this.TableTreeView.ImageIndex = 0;
            this.TableTreeView.ImageList = this.TreeViewNodeImageList;
            this.TableTreeView.Location = new System.Drawing.Point(20, 30);
            this.TableTreeView.Name = "TableTreeView";
            this.TableTreeView.SelectedImageIndex = 0;
            this.TableTreeView.Size = new System.Drawing.Size(86, 42);
            this.TableTreeView.TabIndex = 1;
            this.TableTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.TableTreeView_TreeNodeChanged);
            this.TableTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TableTreeView_AfterCheck);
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
            this.TreeViewNodeImageList.Images.SetKeyName(5, "Folder");
            this.TreeViewNodeImageList.Images.SetKeyName(6, "Process");
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.AutoSize = true;
            this.OkButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OkButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.OkButton.Location = new System.Drawing.Point(685, 75);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(87, 28);
            this.OkButton.TabIndex = 5;
            this.OkButton.Text = "确定添加";
            this.OkButton.UseVisualStyleBackColor = false;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // ViewTableCheckBox
            // 
            this.ViewTableCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ViewTableCheckBox.AutoSize = true;
            this.ViewTableCheckBox.Location = new System.Drawing.Point(601, 81);
            this.ViewTableCheckBox.Name = "ViewTableCheckBox";
            this.ViewTableCheckBox.Size = new System.Drawing.Size(72, 16);
            this.ViewTableCheckBox.TabIndex = 17;
            this.ViewTableCheckBox.Text = "查看表格";
            this.ViewTableCheckBox.UseVisualStyleBackColor = true;
            this.ViewTableCheckBox.CheckedChanged += new System.EventHandler(this.ViewTableCheckBox_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CheckDateTimePicker);
            this.panel1.Controls.Add(this.labelCheckDate);
            this.panel1.Controls.Add(this.labelEngineeringPart);
            this.panel1.Controls.Add(this.txtEngineeringPart);
            this.panel1.Controls.Add(this.labelPrefix);
            this.panel1.Controls.Add(this.txtPrefix);
            this.panel1.Controls.Add(this.labelUnit);
            this.panel1.Controls.Add(this.txtUnit);
            this.panel1.Controls.Add(this.labelDivision);
            this.panel1.Controls.Add(this.txtDivision);
            this.panel1.Controls.Add(this.labelSubItem);
            this.panel1.Controls.Add(this.txtSubItem);
            this.panel1.Controls.Add(this.ViewTableCheckBox);
            this.panel1.Controls.Add(this.OkButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 181);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(784, 110);
            this.panel1.TabIndex = 2;
            // 
            // CheckDateTimePicker
            // 
            this.CheckDateTimePicker.CustomFormat = "yyyy.MM.dd";
            this.CheckDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.CheckDateTimePicker.Location = new System.Drawing.Point(615, 42);
            this.CheckDateTimePicker.Name = "CheckDateTimePicker";
            this.CheckDateTimePicker.ShowCheckBox = true;
            this.CheckDateTimePicker.Size = new System.Drawing.Size(150, 21);
            this.CheckDateTimePicker.TabIndex = 29;
            this.CheckDateTimePicker.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
            // 
            // labelCheckDate
            // 
            this.labelCheckDate.AutoSize = true;
            this.labelCheckDate.Location = new System.Drawing.Point(544, 45);
            this.labelCheckDate.Name = "labelCheckDate";
            this.labelCheckDate.Size = new System.Drawing.Size(65, 12);
            this.labelCheckDate.TabIndex = 28;
            this.labelCheckDate.Text = "检验日期：";
            // 
            // labelEngineeringPart
            // 
            this.labelEngineeringPart.AutoSize = true;
            this.labelEngineeringPart.Location = new System.Drawing.Point(12, 45);
            this.labelEngineeringPart.Name = "labelEngineeringPart";
            this.labelEngineeringPart.Size = new System.Drawing.Size(65, 12);
            this.labelEngineeringPart.TabIndex = 24;
            this.labelEngineeringPart.Text = "工程部位：";
            // 
            // txtEngineeringPart
            // 
            this.txtEngineeringPart.Location = new System.Drawing.Point(102, 42);
            this.txtEngineeringPart.Name = "txtEngineeringPart";
            this.txtEngineeringPart.Size = new System.Drawing.Size(140, 21);
            this.txtEngineeringPart.TabIndex = 25;
            // 
            // labelPrefix
            // 
            this.labelPrefix.AutoSize = true;
            this.labelPrefix.Location = new System.Drawing.Point(278, 45);
            this.labelPrefix.Name = "labelPrefix";
            this.labelPrefix.Size = new System.Drawing.Size(89, 12);
            this.labelPrefix.TabIndex = 26;
            this.labelPrefix.Text = "分项工程编号：";
            // 
            // txtPrefix
            // 
            this.txtPrefix.Location = new System.Drawing.Point(370, 42);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(140, 21);
            this.txtPrefix.TabIndex = 27;
            // 
            // labelUnit
            // 
            this.labelUnit.AutoSize = true;
            this.labelUnit.Location = new System.Drawing.Point(12, 15);
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.Size = new System.Drawing.Size(89, 12);
            this.labelUnit.TabIndex = 18;
            this.labelUnit.Text = "所属单位名称：";
            // 
            // txtUnit
            // 
            this.txtUnit.Location = new System.Drawing.Point(102, 12);
            this.txtUnit.Name = "txtUnit";
            this.txtUnit.Size = new System.Drawing.Size(140, 21);
            this.txtUnit.TabIndex = 19;
            // 
            // labelDivision
            // 
            this.labelDivision.AutoSize = true;
            this.labelDivision.Location = new System.Drawing.Point(255, 15);
            this.labelDivision.Name = "labelDivision";
            this.labelDivision.Size = new System.Drawing.Size(113, 12);
            this.labelDivision.TabIndex = 20;
            this.labelDivision.Text = "所属分部工程名称：";
            // 
            // txtDivision
            // 
            this.txtDivision.Location = new System.Drawing.Point(370, 12);
            this.txtDivision.Name = "txtDivision";
            this.txtDivision.Size = new System.Drawing.Size(140, 21);
            this.txtDivision.TabIndex = 21;
            // 
            // labelSubItem
            // 
            this.labelSubItem.AutoSize = true;
            this.labelSubItem.Location = new System.Drawing.Point(525, 15);
            this.labelSubItem.Name = "labelSubItem";
            this.labelSubItem.Size = new System.Drawing.Size(89, 12);
            this.labelSubItem.TabIndex = 22;
            this.labelSubItem.Text = "分项工程名称：";
            // 
            // txtSubItem
            // 
            this.txtSubItem.Location = new System.Drawing.Point(615, 12);
            this.txtSubItem.Name = "txtSubItem";
            this.txtSubItem.Size = new System.Drawing.Size(150, 21);
            this.txtSubItem.TabIndex = 23;
            // 
            // AddTableFolderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 291);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 330);
            this.Name = "AddTableFolderForm";
            this.ShowIcon = false;
            this.Text = "添加文件夹表格";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddTableFolderForm_FormClosing);
            this.panel2.ResumeLayout(false);
            this.ListPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private SyroRex.WinForm.UserControls.MyTreeView TableTreeView;
        private System.Windows.Forms.ImageList TreeViewNodeImageList;
        private System.Windows.Forms.Panel CellPanel;
        private System.Windows.Forms.Panel ListPanel;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.CheckBox ViewTableCheckBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelUnit;
        private System.Windows.Forms.TextBox txtUnit;
        private System.Windows.Forms.Label labelDivision;
        private System.Windows.Forms.TextBox txtDivision;
        private System.Windows.Forms.Label labelSubItem;
        private System.Windows.Forms.TextBox txtSubItem;
        private System.Windows.Forms.Label labelEngineeringPart;
        private System.Windows.Forms.TextBox txtEngineeringPart;
        private System.Windows.Forms.Label labelPrefix;
        private System.Windows.Forms.TextBox txtPrefix;
        private System.Windows.Forms.Label labelCheckDate;
        private System.Windows.Forms.DateTimePicker CheckDateTimePicker;
    }
}
