namespace GarroRa.Forms.Wbs1
{
    partial class WbsNodeSelectorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WbsNodeSelectorForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.WbsTreeGroupBox = new System.Windows.Forms.GroupBox();
            this.WbsTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.TreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TableTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.OkButton = new System.Windows.Forms.Button();
            this.SerialNumber = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.WbsTreeGroupBox.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SerialNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(5, 5);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.WbsTreeGroupBox);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new System.Drawing.Size(974, 560);
            this.splitContainer1.SplitterDistance = 430;
            this.splitContainer1.TabIndex = 0;
            // 
            // WbsTreeGroupBox
            // 
            this.WbsTreeGroupBox.Controls.Add(this.WbsTreeView);
            this.WbsTreeGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WbsTreeGroupBox.Location = new System.Drawing.Point(0, 0);
            this.WbsTreeGroupBox.Name = "WbsTreeGroupBox";
            this.WbsTreeGroupBox.Size = new System.Drawing.Size(430, 560);
            this.WbsTreeGroupBox.TabIndex = 7;
            this.WbsTreeGroupBox.TabStop = false;
            this.WbsTreeGroupBox.Text = "选择WBS节点";
            // 
            // WbsTreeView
            // 
            this.WbsTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.WbsTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.WbsTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.WbsTreeView.HideSelection = false;
            this.WbsTreeView.ImageIndex = 0;
            this.WbsTreeView.ImageList = this.TreeViewNodeImageList;
            this.WbsTreeView.Location = new System.Drawing.Point(54, 77);
            this.WbsTreeView.Name = "WbsTreeView";
            this.WbsTreeView.SelectedImageIndex = 0;
            this.WbsTreeView.Size = new System.Drawing.Size(197, 284);
            this.WbsTreeView.TabIndex = 6;
            this.WbsTreeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.WbsTreeView_AfterCollapse);
            this.WbsTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.WbsTreeView_AfterExpand);
            this.WbsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.WbsTreeView_AfterSelect);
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
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(540, 560);
            this.panel2.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TableTreeView);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(540, 560);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择工序表格";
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
            this.TableTreeView.Location = new System.Drawing.Point(73, 66);
            this.TableTreeView.Name = "TableTreeView";
            this.TableTreeView.SelectedImageIndex = 0;
            this.TableTreeView.Size = new System.Drawing.Size(335, 261);
            this.TableTreeView.TabIndex = 7;
            this.TableTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TableTreeView_AfterCheck);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.OkButton);
            this.panel1.Controls.Add(this.SerialNumber);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(5, 565);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(974, 50);
            this.panel1.TabIndex = 0;
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.AutoSize = true;
            this.OkButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OkButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.OkButton.Location = new System.Drawing.Point(878, 8);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(87, 30);
            this.OkButton.TabIndex = 2;
            this.OkButton.Text = "新  建";
            this.OkButton.UseVisualStyleBackColor = false;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // SerialNumber
            // 
            this.SerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SerialNumber.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SerialNumber.Location = new System.Drawing.Point(753, 10);
            this.SerialNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.Size = new System.Drawing.Size(120, 26);
            this.SerialNumber.TabIndex = 1;
            this.SerialNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(704, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "批次：";
            // 
            // WbsNodeSelectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 620);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WbsNodeSelectorForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.Text = "WBS建表";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WbsNodeSelectorForm_FormClosing);
            this.Shown += new System.EventHandler(this.WbsNodeSelectorForm_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.WbsTreeGroupBox.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SerialNumber)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private SyroRex.WinForm.UserControls.MyTreeView TableTreeView;
        private System.Windows.Forms.ImageList TreeViewNodeImageList;
        private SyroRex.WinForm.UserControls.MyTreeView WbsTreeView;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown SerialNumber;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.GroupBox WbsTreeGroupBox;
    }
}
