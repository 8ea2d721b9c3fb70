namespace WelvoZo.Forms.CellSetting
{
    partial class HglSettingForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.AddPositionsLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SaveButton = new System.Windows.Forms.Button();
            this.ClearAveragePassRatePositionLinkLabel = new System.Windows.Forms.LinkLabel();
            this.GetAveragePassRatePositionLinkLabel = new System.Windows.Forms.LinkLabel();
            this.AveragePassRatePositionTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.DataPanel = new System.Windows.Forms.Panel();
            this.GridView1 = new System.Windows.Forms.DataGridView();
            this.GridView_Sheet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TopPanel.SuspendLayout();
            this.DataPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.AddPositionsLinkLabel);
            this.TopPanel.Controls.Add(this.SaveButton);
            this.TopPanel.Controls.Add(this.ClearAveragePassRatePositionLinkLabel);
            this.TopPanel.Controls.Add(this.GetAveragePassRatePositionLinkLabel);
            this.TopPanel.Controls.Add(this.AveragePassRatePositionTextBox);
            this.TopPanel.Controls.Add(this.label1);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(429, 75);
            this.TopPanel.TabIndex = 0;
            // 
            // AddPositionsLinkLabel
            // 
            this.AddPositionsLinkLabel.AutoSize = true;
            this.AddPositionsLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.AddPositionsLinkLabel.Location = new System.Drawing.Point(9, 41);
            this.AddPositionsLinkLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.AddPositionsLinkLabel.Name = "AddPositionsLinkLabel";
            this.AddPositionsLinkLabel.Size = new System.Drawing.Size(112, 15);
            this.AddPositionsLinkLabel.TabIndex = 100;
            this.AddPositionsLinkLabel.TabStop = true;
            this.AddPositionsLinkLabel.Text = "添加合格率位置";
            this.AddPositionsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AddPositionsLinkLabel_LinkClicked);
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.SaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SaveButton.ForeColor = System.Drawing.Color.White;
            this.SaveButton.Location = new System.Drawing.Point(325, 10);
            this.SaveButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(100, 52);
            this.SaveButton.TabIndex = 99;
            this.SaveButton.Text = "保存设置";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // ClearAveragePassRatePositionLinkLabel
            // 
            this.ClearAveragePassRatePositionLinkLabel.AutoSize = true;
            this.ClearAveragePassRatePositionLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.ClearAveragePassRatePositionLinkLabel.Location = new System.Drawing.Point(229, 14);
            this.ClearAveragePassRatePositionLinkLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ClearAveragePassRatePositionLinkLabel.Name = "ClearAveragePassRatePositionLinkLabel";
            this.ClearAveragePassRatePositionLinkLabel.Size = new System.Drawing.Size(37, 15);
            this.ClearAveragePassRatePositionLinkLabel.TabIndex = 97;
            this.ClearAveragePassRatePositionLinkLabel.TabStop = true;
            this.ClearAveragePassRatePositionLinkLabel.Text = "清除";
            this.ClearAveragePassRatePositionLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ClearAveragePassRatePositionLinkLabel_LinkClicked);
            // 
            // GetAveragePassRatePositionLinkLabel
            // 
            this.GetAveragePassRatePositionLinkLabel.AutoSize = true;
            this.GetAveragePassRatePositionLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetAveragePassRatePositionLinkLabel.Location = new System.Drawing.Point(188, 12);
            this.GetAveragePassRatePositionLinkLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GetAveragePassRatePositionLinkLabel.Name = "GetAveragePassRatePositionLinkLabel";
            this.GetAveragePassRatePositionLinkLabel.Size = new System.Drawing.Size(37, 15);
            this.GetAveragePassRatePositionLinkLabel.TabIndex = 96;
            this.GetAveragePassRatePositionLinkLabel.TabStop = true;
            this.GetAveragePassRatePositionLinkLabel.Text = "获取";
            this.GetAveragePassRatePositionLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetAveragePassRatePositionLinkLabel_LinkClicked);
            // 
            // AveragePassRatePositionTextBox
            // 
            this.AveragePassRatePositionTextBox.Location = new System.Drawing.Point(101, 6);
            this.AveragePassRatePositionTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.AveragePassRatePositionTextBox.Name = "AveragePassRatePositionTextBox";
            this.AveragePassRatePositionTextBox.ReadOnly = true;
            this.AveragePassRatePositionTextBox.Size = new System.Drawing.Size(79, 25);
            this.AveragePassRatePositionTextBox.TabIndex = 95;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 10);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 15);
            this.label1.TabIndex = 94;
            this.label1.Text = "平均合格率:";
            // 
            // DataPanel
            // 
            this.DataPanel.Controls.Add(this.GridView1);
            this.DataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataPanel.Location = new System.Drawing.Point(0, 75);
            this.DataPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DataPanel.Name = "DataPanel";
            this.DataPanel.Size = new System.Drawing.Size(429, 376);
            this.DataPanel.TabIndex = 1;
            // 
            // GridView1
            // 
            this.GridView1.AllowUserToAddRows = false;
            this.GridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.GridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.GridView1.ColumnHeadersHeight = 24;
            this.GridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.GridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GridView_Sheet,
            this.GridView_Name});
            this.GridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.GridView1.EnableHeadersVisualStyles = false;
            this.GridView1.Location = new System.Drawing.Point(0, 0);
            this.GridView1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.GridView1.Name = "GridView1";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.GridView1.RowHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.GridView1.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.GridView1.RowTemplate.Height = 24;
            this.GridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.GridView1.Size = new System.Drawing.Size(429, 376);
            this.GridView1.TabIndex = 1;
            this.GridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView1_CellClick);
            this.GridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.GridView1_CellFormatting);
            this.GridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridView1_KeyDown);
            // 
            // GridView_Sheet
            // 
            this.GridView_Sheet.FillWeight = 50F;
            this.GridView_Sheet.HeaderText = "合格率所在页";
            this.GridView_Sheet.Name = "GridView_Sheet";
            this.GridView_Sheet.ReadOnly = true;
            // 
            // GridView_Name
            // 
            this.GridView_Name.FillWeight = 50F;
            this.GridView_Name.HeaderText = "合格率位置";
            this.GridView_Name.Name = "GridView_Name";
            this.GridView_Name.ReadOnly = true;
            // 
            // HglSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(429, 451);
            this.Controls.Add(this.DataPanel);
            this.Controls.Add(this.TopPanel);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(394, 363);
            this.Name = "HglSettingForm";
            this.ShowIcon = false;
            this.Text = "平均合格率设置";
            this.Shown += new System.EventHandler(this.HglSettingForm_Shown);
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            this.DataPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.Panel DataPanel;
        private System.Windows.Forms.LinkLabel ClearAveragePassRatePositionLinkLabel;
        private System.Windows.Forms.LinkLabel GetAveragePassRatePositionLinkLabel;
        private System.Windows.Forms.TextBox AveragePassRatePositionTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.DataGridView GridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_Sheet;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_Name;
        private System.Windows.Forms.LinkLabel AddPositionsLinkLabel;
    }
}
