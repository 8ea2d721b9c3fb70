namespace WelvoZo.Forms.Common
{
    partial class PrintForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.PrinterComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.PrintNumUpDown = new System.Windows.Forms.NumericUpDown();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.OneByOneCheckBox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.NodeGroupBox = new System.Windows.Forms.GroupBox();
            this.NodeCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.NodeGroupBoxPanel = new System.Windows.Forms.Panel();
            this.NodeGroupBoxPanelUnSelectAllButton = new System.Windows.Forms.Button();
            this.NodeGroupBoxPanelSelectInvertButton = new System.Windows.Forms.Button();
            this.NodeGroupBoxPanelSelectAllButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PrintNumUpDown)).BeginInit();
            this.panel1.SuspendLayout();
            this.NodeGroupBox.SuspendLayout();
            this.NodeGroupBoxPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "打印机";
            // 
            // PrinterComboBox
            // 
            this.PrinterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrinterComboBox.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PrinterComboBox.FormattingEnabled = true;
            this.PrinterComboBox.Location = new System.Drawing.Point(59, 7);
            this.PrinterComboBox.Name = "PrinterComboBox";
            this.PrinterComboBox.Size = new System.Drawing.Size(420, 22);
            this.PrinterComboBox.TabIndex = 25;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(490, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 29;
            this.label3.Text = "份数";
            // 
            // PrintNumUpDown
            // 
            this.PrintNumUpDown.Location = new System.Drawing.Point(525, 8);
            this.PrintNumUpDown.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.PrintNumUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.PrintNumUpDown.Name = "PrintNumUpDown";
            this.PrintNumUpDown.Size = new System.Drawing.Size(62, 21);
            this.PrintNumUpDown.TabIndex = 28;
            this.PrintNumUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(673, 5);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(94, 26);
            this.SubmitButton.TabIndex = 31;
            this.SubmitButton.Text = "打印";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // OneByOneCheckBox
            // 
            this.OneByOneCheckBox.AutoSize = true;
            this.OneByOneCheckBox.Location = new System.Drawing.Point(596, 11);
            this.OneByOneCheckBox.Name = "OneByOneCheckBox";
            this.OneByOneCheckBox.Size = new System.Drawing.Size(72, 16);
            this.OneByOneCheckBox.TabIndex = 48;
            this.OneByOneCheckBox.Text = "逐份打印";
            this.OneByOneCheckBox.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PrinterComboBox);
            this.panel1.Controls.Add(this.PrintNumUpDown);
            this.panel1.Controls.Add(this.OneByOneCheckBox);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.SubmitButton);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(778, 40);
            this.panel1.TabIndex = 50;
            // 
            // NodeGroupBox
            // 
            this.NodeGroupBox.Controls.Add(this.NodeCheckedListBox);
            this.NodeGroupBox.Controls.Add(this.NodeGroupBoxPanel);
            this.NodeGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NodeGroupBox.Location = new System.Drawing.Point(3, 43);
            this.NodeGroupBox.Name = "NodeGroupBox";
            this.NodeGroupBox.Padding = new System.Windows.Forms.Padding(5);
            this.NodeGroupBox.Size = new System.Drawing.Size(778, 465);
            this.NodeGroupBox.TabIndex = 51;
            this.NodeGroupBox.TabStop = false;
            this.NodeGroupBox.Text = "表格筛选";
            // 
            // NodeCheckedListBox
            // 
            this.NodeCheckedListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NodeCheckedListBox.CheckOnClick = true;
            this.NodeCheckedListBox.ColumnWidth = 200;
            this.NodeCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NodeCheckedListBox.FormattingEnabled = true;
            this.NodeCheckedListBox.Location = new System.Drawing.Point(5, 19);
            this.NodeCheckedListBox.MultiColumn = true;
            this.NodeCheckedListBox.Name = "NodeCheckedListBox";
            this.NodeCheckedListBox.Size = new System.Drawing.Size(768, 416);
            this.NodeCheckedListBox.TabIndex = 1;
            // 
            // NodeGroupBoxPanel
            // 
            this.NodeGroupBoxPanel.Controls.Add(this.NodeGroupBoxPanelUnSelectAllButton);
            this.NodeGroupBoxPanel.Controls.Add(this.NodeGroupBoxPanelSelectInvertButton);
            this.NodeGroupBoxPanel.Controls.Add(this.NodeGroupBoxPanelSelectAllButton);
            this.NodeGroupBoxPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.NodeGroupBoxPanel.Location = new System.Drawing.Point(5, 435);
            this.NodeGroupBoxPanel.Name = "NodeGroupBoxPanel";
            this.NodeGroupBoxPanel.Size = new System.Drawing.Size(768, 25);
            this.NodeGroupBoxPanel.TabIndex = 2;
            // 
            // NodeGroupBoxPanelUnSelectAllButton
            // 
            this.NodeGroupBoxPanelUnSelectAllButton.Location = new System.Drawing.Point(165, 1);
            this.NodeGroupBoxPanelUnSelectAllButton.Name = "NodeGroupBoxPanelUnSelectAllButton";
            this.NodeGroupBoxPanelUnSelectAllButton.Size = new System.Drawing.Size(75, 23);
            this.NodeGroupBoxPanelUnSelectAllButton.TabIndex = 2;
            this.NodeGroupBoxPanelUnSelectAllButton.Text = "全不选";
            this.NodeGroupBoxPanelUnSelectAllButton.UseVisualStyleBackColor = true;
            this.NodeGroupBoxPanelUnSelectAllButton.Click += new System.EventHandler(this.NodeGroupBoxPanelUnSelectAllButton_Click);
            // 
            // NodeGroupBoxPanelSelectInvertButton
            // 
            this.NodeGroupBoxPanelSelectInvertButton.Location = new System.Drawing.Point(83, 1);
            this.NodeGroupBoxPanelSelectInvertButton.Name = "NodeGroupBoxPanelSelectInvertButton";
            this.NodeGroupBoxPanelSelectInvertButton.Size = new System.Drawing.Size(75, 23);
            this.NodeGroupBoxPanelSelectInvertButton.TabIndex = 1;
            this.NodeGroupBoxPanelSelectInvertButton.Text = "反选";
            this.NodeGroupBoxPanelSelectInvertButton.UseVisualStyleBackColor = true;
            this.NodeGroupBoxPanelSelectInvertButton.Click += new System.EventHandler(this.NodeGroupBoxPanelSelectInvertButton_Click);
            // 
            // NodeGroupBoxPanelSelectAllButton
            // 
            this.NodeGroupBoxPanelSelectAllButton.Location = new System.Drawing.Point(1, 1);
            this.NodeGroupBoxPanelSelectAllButton.Name = "NodeGroupBoxPanelSelectAllButton";
            this.NodeGroupBoxPanelSelectAllButton.Size = new System.Drawing.Size(75, 23);
            this.NodeGroupBoxPanelSelectAllButton.TabIndex = 0;
            this.NodeGroupBoxPanelSelectAllButton.Text = "全选";
            this.NodeGroupBoxPanelSelectAllButton.UseVisualStyleBackColor = true;
            this.NodeGroupBoxPanelSelectAllButton.Click += new System.EventHandler(this.NodeGroupBoxPanelSelectAllButton_Click);
            // 
            // PrintForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 511);
            this.Controls.Add(this.NodeGroupBox);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowIcon = false;
            this.Text = "打印";
            this.Shown += new System.EventHandler(this.PrintForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.PrintNumUpDown)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.NodeGroupBox.ResumeLayout(false);
            this.NodeGroupBoxPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox PrinterComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown PrintNumUpDown;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.CheckBox OneByOneCheckBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox NodeGroupBox;
        private System.Windows.Forms.CheckedListBox NodeCheckedListBox;
        private System.Windows.Forms.Panel NodeGroupBoxPanel;
        private System.Windows.Forms.Button NodeGroupBoxPanelUnSelectAllButton;
        private System.Windows.Forms.Button NodeGroupBoxPanelSelectInvertButton;
        private System.Windows.Forms.Button NodeGroupBoxPanelSelectAllButton;
    }
}
