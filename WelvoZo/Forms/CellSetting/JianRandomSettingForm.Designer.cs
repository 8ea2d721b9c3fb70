namespace WelvoZo.Forms.CellSetting
{
    partial class JianRandomSettingForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.SaveButton = new System.Windows.Forms.Button();
            this.AddRandomButton = new System.Windows.Forms.Button();
            this.ShowValueRangeCheckBox = new System.Windows.Forms.CheckBox();
            this.DataPanel = new System.Windows.Forms.Panel();
            this.GridView1 = new System.Windows.Forms.DataGridView();
            this.GridView_RandomArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_CheckNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_PassNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_PassRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_LimitedMinValue = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.GridView_AllowMinValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_AllowMaxValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_LimitedMaxValue = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.GridView_PartPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Menu_Clear = new System.Windows.Forms.ToolStripMenuItem();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.ClearLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SelectAllLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SetPassRateCellLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SetPassNumberCellLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SetCheckNumberCellLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SetPartPositionCellLinkLabel = new System.Windows.Forms.LinkLabel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TopPanel.SuspendLayout();
            this.DataPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.SaveButton);
            this.TopPanel.Controls.Add(this.ShowValueRangeCheckBox);
            this.TopPanel.Controls.Add(this.AddRandomButton);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(444, 30);
            this.TopPanel.TabIndex = 0;
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.SaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SaveButton.ForeColor = System.Drawing.Color.White;
            this.SaveButton.Location = new System.Drawing.Point(364, 3);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 23);
            this.SaveButton.TabIndex = 5;
            this.SaveButton.Text = "保存设置";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // AddRandomButton
            // 
            this.AddRandomButton.Location = new System.Drawing.Point(5, 3);
            this.AddRandomButton.Name = "AddRandomButton";
            this.AddRandomButton.Size = new System.Drawing.Size(121, 23);
            this.AddRandomButton.TabIndex = 0;
            this.AddRandomButton.Text = "添加原始记录区域";
            this.AddRandomButton.UseVisualStyleBackColor = true;
            this.AddRandomButton.Click += new System.EventHandler(this.AddRandomButton_Click);
            // 
            // ShowValueRangeCheckBox
            // 
            this.ShowValueRangeCheckBox.AutoSize = true;
            this.ShowValueRangeCheckBox.Location = new System.Drawing.Point(135, 7);
            this.ShowValueRangeCheckBox.Name = "ShowValueRangeCheckBox";
            this.ShowValueRangeCheckBox.Size = new System.Drawing.Size(120, 16);
            this.ShowValueRangeCheckBox.TabIndex = 1;
            this.ShowValueRangeCheckBox.Text = "显示取值范围列";
            this.ShowValueRangeCheckBox.UseVisualStyleBackColor = true;
            this.ShowValueRangeCheckBox.CheckedChanged += new System.EventHandler(this.ShowValueRangeCheckBox_CheckedChanged);
            // 
            // DataPanel
            // 
            this.DataPanel.Controls.Add(this.GridView1);
            this.DataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataPanel.Location = new System.Drawing.Point(0, 30);
            this.DataPanel.Name = "DataPanel";
            this.DataPanel.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.DataPanel.Size = new System.Drawing.Size(444, 206);
            this.DataPanel.TabIndex = 1;
            // 
            // GridView1
            // 
            this.GridView1.AllowUserToAddRows = false;
            this.GridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.GridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.GridView1.ColumnHeadersHeight = 24;
            this.GridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.GridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GridView_RandomArea,
            this.GridView_LimitedMinValue,
            this.GridView_AllowMinValue,
            this.GridView_AllowMaxValue,
            this.GridView_LimitedMaxValue,
            this.GridView_PartPosition,
            this.GridView_CheckNumber,
            this.GridView_PassNumber,
            this.GridView_PassRate});
            this.GridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.GridView1.EnableHeadersVisualStyles = false;
            this.GridView1.Location = new System.Drawing.Point(5, 0);
            this.GridView1.Name = "GridView1";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.GridView1.RowHeadersVisible = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.GridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.GridView1.RowTemplate.Height = 24;
            this.GridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.GridView1.Size = new System.Drawing.Size(434, 206);
            this.GridView1.TabIndex = 0;
            this.GridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView1_CellClick);
            this.GridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.GridView1_CellFormatting);
            this.GridView1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GridView1_CellMouseClick);
            this.GridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridView1_KeyDown);
            // 
            // GridView_RandomArea
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.GridView_RandomArea.DefaultCellStyle = dataGridViewCellStyle4;
            this.GridView_RandomArea.FillWeight = 150F;
            this.GridView_RandomArea.HeaderText = "原始记录区域";
            this.GridView_RandomArea.Name = "GridView_RandomArea";
            this.GridView_RandomArea.ReadOnly = true;
            // 
            // GridView_CheckNumber
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.GridView_CheckNumber.DefaultCellStyle = dataGridViewCellStyle5;
            this.GridView_CheckNumber.FillWeight = 130F;
            this.GridView_CheckNumber.HeaderText = "应测数格";
            this.GridView_CheckNumber.Name = "GridView_CheckNumber";
            this.GridView_CheckNumber.ReadOnly = true;
            // 
            // GridView_PassNumber
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.GridView_PassNumber.DefaultCellStyle = dataGridViewCellStyle6;
            this.GridView_PassNumber.FillWeight = 130F;
            this.GridView_PassNumber.HeaderText = "合格数格";
            this.GridView_PassNumber.Name = "GridView_PassNumber";
            this.GridView_PassNumber.ReadOnly = true;
            // 
            // GridView_PassRate
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.GridView_PassRate.DefaultCellStyle = dataGridViewCellStyle7;
            this.GridView_PassRate.FillWeight = 130F;
            this.GridView_PassRate.HeaderText = "合格率格";
            this.GridView_PassRate.Name = "GridView_PassRate";
            this.GridView_PassRate.ReadOnly = true;
            // 
            // GridView_LimitedMinValue
            // 
            this.GridView_LimitedMinValue.DataPropertyName = "LimitedMinValue";
            this.GridView_LimitedMinValue.FillWeight = 70F;
            this.GridView_LimitedMinValue.HeaderText = "限下界";
            this.GridView_LimitedMinValue.Name = "GridView_LimitedMinValue";
            this.GridView_LimitedMinValue.Visible = false;
            // 
            // GridView_AllowMinValue
            // 
            this.GridView_AllowMinValue.DataPropertyName = "AllowMinValue";
            this.GridView_AllowMinValue.FillWeight = 90F;
            this.GridView_AllowMinValue.HeaderText = "最小值";
            this.GridView_AllowMinValue.Name = "GridView_AllowMinValue";
            this.GridView_AllowMinValue.Visible = false;
            // 
            // GridView_AllowMaxValue
            // 
            this.GridView_AllowMaxValue.DataPropertyName = "AllowMaxValue";
            this.GridView_AllowMaxValue.FillWeight = 90F;
            this.GridView_AllowMaxValue.HeaderText = "最大值";
            this.GridView_AllowMaxValue.Name = "GridView_AllowMaxValue";
            this.GridView_AllowMaxValue.Visible = false;
            // 
            // GridView_LimitedMaxValue
            // 
            this.GridView_LimitedMaxValue.DataPropertyName = "LimitedMaxValue";
            this.GridView_LimitedMaxValue.FillWeight = 70F;
            this.GridView_LimitedMaxValue.HeaderText = "限上界";
            this.GridView_LimitedMaxValue.Name = "GridView_LimitedMaxValue";
            this.GridView_LimitedMaxValue.Visible = false;
            // 
            // GridView_PartPosition
            // 
            this.GridView_PartPosition.DataPropertyName = "PartPosition";
            this.GridView_PartPosition.HeaderText = "部位位置";
            this.GridView_PartPosition.Name = "GridView_PartPosition";
            this.GridView_PartPosition.ReadOnly = true;
            this.GridView_PartPosition.Visible = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_Clear});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 26);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // Menu_Clear
            // 
            this.Menu_Clear.Name = "Menu_Clear";
            this.Menu_Clear.Size = new System.Drawing.Size(100, 22);
            this.Menu_Clear.Text = "清除";
            this.Menu_Clear.Click += new System.EventHandler(this.Menu_Clear_Click);
            // 
            // BottomPanel
            // 
            this.BottomPanel.Controls.Add(this.ClearLinkLabel);
            this.BottomPanel.Controls.Add(this.SelectAllLinkLabel);
            this.BottomPanel.Controls.Add(this.SetPassRateCellLinkLabel);
            this.BottomPanel.Controls.Add(this.SetPassNumberCellLinkLabel);
            this.BottomPanel.Controls.Add(this.SetCheckNumberCellLinkLabel);
            this.BottomPanel.Controls.Add(this.SetPartPositionCellLinkLabel);
            this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomPanel.Location = new System.Drawing.Point(0, 236);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(444, 25);
            this.BottomPanel.TabIndex = 2;
            // 
            // ClearLinkLabel
            // 
            this.ClearLinkLabel.AutoSize = true;
            this.ClearLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.ClearLinkLabel.Location = new System.Drawing.Point(43, 7);
            this.ClearLinkLabel.Name = "ClearLinkLabel";
            this.ClearLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.ClearLinkLabel.TabIndex = 92;
            this.ClearLinkLabel.TabStop = true;
            this.ClearLinkLabel.Text = "清除";
            this.ClearLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ClearLinkLabel_LinkClicked);
            // 
            // SelectAllLinkLabel
            // 
            this.SelectAllLinkLabel.AutoSize = true;
            this.SelectAllLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.SelectAllLinkLabel.Location = new System.Drawing.Point(8, 7);
            this.SelectAllLinkLabel.Name = "SelectAllLinkLabel";
            this.SelectAllLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.SelectAllLinkLabel.TabIndex = 91;
            this.SelectAllLinkLabel.TabStop = true;
            this.SelectAllLinkLabel.Text = "全选";
            this.SelectAllLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SelectAllLinkLabel_LinkClicked);
            // 
            // SetPassRateCellLinkLabel
            // 
            this.SetPassRateCellLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SetPassRateCellLinkLabel.AutoSize = true;
            this.SetPassRateCellLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.SetPassRateCellLinkLabel.Location = new System.Drawing.Point(363, 7);
            this.SetPassRateCellLinkLabel.Name = "SetPassRateCellLinkLabel";
            this.SetPassRateCellLinkLabel.Size = new System.Drawing.Size(77, 12);
            this.SetPassRateCellLinkLabel.TabIndex = 19;
            this.SetPassRateCellLinkLabel.TabStop = true;
            this.SetPassRateCellLinkLabel.Text = "获取合格率格";
            this.SetPassRateCellLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SetPassRateCellLinkLabel_LinkClicked);
            // 
            // SetPassNumberCellLinkLabel
            // 
            this.SetPassNumberCellLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SetPassNumberCellLinkLabel.AutoSize = true;
            this.SetPassNumberCellLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.SetPassNumberCellLinkLabel.Location = new System.Drawing.Point(280, 7);
            this.SetPassNumberCellLinkLabel.Name = "SetPassNumberCellLinkLabel";
            this.SetPassNumberCellLinkLabel.Size = new System.Drawing.Size(77, 12);
            this.SetPassNumberCellLinkLabel.TabIndex = 18;
            this.SetPassNumberCellLinkLabel.TabStop = true;
            this.SetPassNumberCellLinkLabel.Text = "获取合格数格";
            this.SetPassNumberCellLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SetPassNumbeCellLinkLabel_LinkClicked);
            // 
            // SetCheckNumberCellLinkLabel
            // 
            this.SetCheckNumberCellLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SetCheckNumberCellLinkLabel.AutoSize = true;
            this.SetCheckNumberCellLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.SetCheckNumberCellLinkLabel.Location = new System.Drawing.Point(197, 7);
            this.SetCheckNumberCellLinkLabel.Name = "SetCheckNumberCellLinkLabel";
            this.SetCheckNumberCellLinkLabel.Size = new System.Drawing.Size(77, 12);
            this.SetCheckNumberCellLinkLabel.TabIndex = 17;
            this.SetCheckNumberCellLinkLabel.TabStop = true;
            this.SetCheckNumberCellLinkLabel.Text = "获取应测数格";
            this.SetCheckNumberCellLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SetCheckNumberCellLinkLabel_LinkClicked);
            // 
            // SetPartPositionCellLinkLabel
            // 
            this.SetPartPositionCellLinkLabel.AutoSize = true;
            this.SetPartPositionCellLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.SetPartPositionCellLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SetPartPositionCellLinkLabel.Location = new System.Drawing.Point(114, 7);
            this.SetPartPositionCellLinkLabel.Name = "SetPartPositionCellLinkLabel";
            this.SetPartPositionCellLinkLabel.Size = new System.Drawing.Size(77, 12);
            this.SetPartPositionCellLinkLabel.TabIndex = 20;
            this.SetPartPositionCellLinkLabel.TabStop = true;
            this.SetPartPositionCellLinkLabel.Text = "获取部位位置";
            this.SetPartPositionCellLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SetPartPositionCellLinkLabel_LinkClicked);
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewTextBoxColumn1.FillWeight = 150F;
            this.dataGridViewTextBoxColumn1.HeaderText = "示例数区域";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 153;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewTextBoxColumn2.FillWeight = 130F;
            this.dataGridViewTextBoxColumn2.HeaderText = "应测数格";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 133;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridViewTextBoxColumn3.FillWeight = 130F;
            this.dataGridViewTextBoxColumn3.HeaderText = "合格数格";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 133;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewTextBoxColumn4.FillWeight = 130F;
            this.dataGridViewTextBoxColumn4.HeaderText = "合格率格";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 133;
            // 
            // JianRandomSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 261);
            this.Controls.Add(this.DataPanel);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.TopPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianRandomSettingForm";
            this.ShowIcon = false;
            this.Text = "附表原始记录设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JianRandomSettingForm_FormClosing);
            this.TopPanel.ResumeLayout(false);
            this.DataPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.BottomPanel.ResumeLayout(false);
            this.BottomPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.Button AddRandomButton;
        private System.Windows.Forms.CheckBox ShowValueRangeCheckBox;
        private System.Windows.Forms.DataGridView GridView1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem Menu_Clear;
        private System.Windows.Forms.Panel DataPanel;
        private System.Windows.Forms.Panel BottomPanel;
        private System.Windows.Forms.LinkLabel SetCheckNumberCellLinkLabel;
        private System.Windows.Forms.LinkLabel SetPartPositionCellLinkLabel;
        private System.Windows.Forms.LinkLabel SetPassRateCellLinkLabel;
        private System.Windows.Forms.LinkLabel SetPassNumberCellLinkLabel;
        private System.Windows.Forms.LinkLabel ClearLinkLabel;
        private System.Windows.Forms.LinkLabel SelectAllLinkLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_RandomArea;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_CheckNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_PassNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_PassRate;
        private System.Windows.Forms.DataGridViewCheckBoxColumn GridView_LimitedMinValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_AllowMinValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_AllowMaxValue;
        private System.Windows.Forms.DataGridViewCheckBoxColumn GridView_LimitedMaxValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_PartPosition;
    }
}
