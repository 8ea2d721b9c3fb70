namespace WelvoZo.Forms.Common
{
    partial class SelectOriginalRecordInfoForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.OutputSettingPanel = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.SamePrjectSameNameRadioButton = new System.Windows.Forms.RadioButton();
            this.SamePrjectOutputTSRadioButton = new System.Windows.Forms.RadioButton();
            this.SamePrjectMergeCellRadioButton = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.NumberCellNotSplitRadioButton = new System.Windows.Forms.RadioButton();
            this.NumberCellSplitRadioButton = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.WithDateTimeCheckBox = new System.Windows.Forms.CheckBox();
            this.YuanDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.RandomCheckBox = new System.Windows.Forms.CheckBox();
            this.ChangeTableLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.TableNameLabel = new System.Windows.Forms.Label();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.AxiseTextBox = new System.Windows.Forms.TextBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.SaveToCommonAxisesLinkLabel = new System.Windows.Forms.LinkLabel();
            this.ShowCommonAxisesLinkLabel = new System.Windows.Forms.LinkLabel();
            this.InsertChar1LinkLabel = new System.Windows.Forms.LinkLabel();
            this.BuildAxises1LinkLabel = new System.Windows.Forms.LinkLabel();
            this.CapacityTypeGridView = new System.Windows.Forms.DataGridView();
            this.CapacityTypeGridView_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ContentGroupBox = new System.Windows.Forms.GroupBox();
            this.AxisesPanel = new System.Windows.Forms.Panel();
            this.AxisesLeftPanel = new System.Windows.Forms.Panel();
            this.TopPanel.SuspendLayout();
            this.OutputSettingPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CapacityTypeGridView)).BeginInit();
            this.ContentGroupBox.SuspendLayout();
            this.AxisesPanel.SuspendLayout();
            this.AxisesLeftPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.OutputSettingPanel);
            this.TopPanel.Controls.Add(this.label3);
            this.TopPanel.Controls.Add(this.WithDateTimeCheckBox);
            this.TopPanel.Controls.Add(this.YuanDateTimePicker);
            this.TopPanel.Controls.Add(this.RandomCheckBox);
            this.TopPanel.Controls.Add(this.ChangeTableLinkLabel);
            this.TopPanel.Controls.Add(this.SubmitButton);
            this.TopPanel.Controls.Add(this.TableNameLabel);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(5, 5);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.TopPanel.Size = new System.Drawing.Size(674, 95);
            this.TopPanel.TabIndex = 0;
            // 
            // OutputSettingPanel
            // 
            this.OutputSettingPanel.Controls.Add(this.panel3);
            this.OutputSettingPanel.Controls.Add(this.panel4);
            this.OutputSettingPanel.Location = new System.Drawing.Point(11, 60);
            this.OutputSettingPanel.Name = "OutputSettingPanel";
            this.OutputSettingPanel.Size = new System.Drawing.Size(640, 30);
            this.OutputSettingPanel.TabIndex = 106;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.SamePrjectSameNameRadioButton);
            this.panel3.Controls.Add(this.SamePrjectOutputTSRadioButton);
            this.panel3.Controls.Add(this.SamePrjectMergeCellRadioButton);
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(325, 23);
            this.panel3.TabIndex = 102;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 95;
            this.label1.Text = "验收项目内容：";
            // 
            // SamePrjectSameNameRadioButton
            // 
            this.SamePrjectSameNameRadioButton.AutoSize = true;
            this.SamePrjectSameNameRadioButton.Checked = true;
            this.SamePrjectSameNameRadioButton.Location = new System.Drawing.Point(93, 3);
            this.SamePrjectSameNameRadioButton.Margin = new System.Windows.Forms.Padding(2);
            this.SamePrjectSameNameRadioButton.Name = "SamePrjectSameNameRadioButton";
            this.SamePrjectSameNameRadioButton.Size = new System.Drawing.Size(71, 16);
            this.SamePrjectSameNameRadioButton.TabIndex = 92;
            this.SamePrjectSameNameRadioButton.TabStop = true;
            this.SamePrjectSameNameRadioButton.Text = "默认方式";
            this.SamePrjectSameNameRadioButton.UseVisualStyleBackColor = true;
            // 
            // SamePrjectOutputTSRadioButton
            // 
            this.SamePrjectOutputTSRadioButton.AutoSize = true;
            this.SamePrjectOutputTSRadioButton.Location = new System.Drawing.Point(171, 3);
            this.SamePrjectOutputTSRadioButton.Margin = new System.Windows.Forms.Padding(2);
            this.SamePrjectOutputTSRadioButton.Name = "SamePrjectOutputTSRadioButton";
            this.SamePrjectOutputTSRadioButton.Size = new System.Drawing.Size(71, 16);
            this.SamePrjectOutputTSRadioButton.TabIndex = 93;
            this.SamePrjectOutputTSRadioButton.Text = "显示同上";
            this.SamePrjectOutputTSRadioButton.UseVisualStyleBackColor = true;
            // 
            // SamePrjectMergeCellRadioButton
            // 
            this.SamePrjectMergeCellRadioButton.AutoSize = true;
            this.SamePrjectMergeCellRadioButton.Location = new System.Drawing.Point(246, 3);
            this.SamePrjectMergeCellRadioButton.Margin = new System.Windows.Forms.Padding(2);
            this.SamePrjectMergeCellRadioButton.Name = "SamePrjectMergeCellRadioButton";
            this.SamePrjectMergeCellRadioButton.Size = new System.Drawing.Size(71, 16);
            this.SamePrjectMergeCellRadioButton.TabIndex = 94;
            this.SamePrjectMergeCellRadioButton.Text = "相同合并";
            this.SamePrjectMergeCellRadioButton.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label2);
            this.panel4.Controls.Add(this.NumberCellNotSplitRadioButton);
            this.panel4.Controls.Add(this.NumberCellSplitRadioButton);
            this.panel4.Location = new System.Drawing.Point(335, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(270, 23);
            this.panel4.TabIndex = 103;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 3);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 95;
            this.label2.Text = "验收情况数值：";
            // 
            // NumberCellNotSplitRadioButton
            // 
            this.NumberCellNotSplitRadioButton.AutoSize = true;
            this.NumberCellNotSplitRadioButton.Checked = true;
            this.NumberCellNotSplitRadioButton.Location = new System.Drawing.Point(91, 3);
            this.NumberCellNotSplitRadioButton.Margin = new System.Windows.Forms.Padding(2);
            this.NumberCellNotSplitRadioButton.Name = "NumberCellNotSplitRadioButton";
            this.NumberCellNotSplitRadioButton.Size = new System.Drawing.Size(71, 16);
            this.NumberCellNotSplitRadioButton.TabIndex = 92;
            this.NumberCellNotSplitRadioButton.TabStop = true;
            this.NumberCellNotSplitRadioButton.Text = "一行一个";
            this.NumberCellNotSplitRadioButton.UseVisualStyleBackColor = true;
            // 
            // NumberCellSplitRadioButton
            // 
            this.NumberCellSplitRadioButton.AutoSize = true;
            this.NumberCellSplitRadioButton.Location = new System.Drawing.Point(170, 3);
            this.NumberCellSplitRadioButton.Margin = new System.Windows.Forms.Padding(2);
            this.NumberCellSplitRadioButton.Name = "NumberCellSplitRadioButton";
            this.NumberCellSplitRadioButton.Size = new System.Drawing.Size(71, 16);
            this.NumberCellSplitRadioButton.TabIndex = 93;
            this.NumberCellSplitRadioButton.Text = "一行多个";
            this.NumberCellSplitRadioButton.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 104;
            this.label3.Text = "表格：";
            // 
            // WithDateTimeCheckBox
            // 
            this.WithDateTimeCheckBox.AutoSize = true;
            this.WithDateTimeCheckBox.Location = new System.Drawing.Point(105, 35);
            this.WithDateTimeCheckBox.Name = "WithDateTimeCheckBox";
            this.WithDateTimeCheckBox.Size = new System.Drawing.Size(72, 16);
            this.WithDateTimeCheckBox.TabIndex = 101;
            this.WithDateTimeCheckBox.Text = "填写日期";
            this.WithDateTimeCheckBox.UseVisualStyleBackColor = true;
            this.WithDateTimeCheckBox.CheckedChanged += new System.EventHandler(this.WithDateTimeCheckBox_CheckedChanged);
            // 
            // YuanDateTimePicker
            // 
            this.YuanDateTimePicker.Location = new System.Drawing.Point(179, 30);
            this.YuanDateTimePicker.Name = "YuanDateTimePicker";
            this.YuanDateTimePicker.Size = new System.Drawing.Size(123, 21);
            this.YuanDateTimePicker.TabIndex = 100;
            // 
            // RandomCheckBox
            // 
            this.RandomCheckBox.AutoSize = true;
            this.RandomCheckBox.Location = new System.Drawing.Point(16, 35);
            this.RandomCheckBox.Name = "RandomCheckBox";
            this.RandomCheckBox.Size = new System.Drawing.Size(84, 16);
            this.RandomCheckBox.TabIndex = 90;
            this.RandomCheckBox.Text = "填写示例数";
            this.RandomCheckBox.UseVisualStyleBackColor = true;
            // 
            // ChangeTableLinkLabel
            // 
            this.ChangeTableLinkLabel.AutoSize = true;
            this.ChangeTableLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.ChangeTableLinkLabel.Location = new System.Drawing.Point(191, 9);
            this.ChangeTableLinkLabel.Name = "ChangeTableLinkLabel";
            this.ChangeTableLinkLabel.Size = new System.Drawing.Size(53, 12);
            this.ChangeTableLinkLabel.TabIndex = 89;
            this.ChangeTableLinkLabel.TabStop = true;
            this.ChangeTableLinkLabel.Text = "切换表格";
            this.ChangeTableLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ChangeTableLinkLabel_LinkClicked);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SubmitButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.SubmitButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SubmitButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.SubmitButton.Location = new System.Drawing.Point(560, 7);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(107, 44);
            this.SubmitButton.TabIndex = 10;
            this.SubmitButton.Text = "生成原始记录";
            this.SubmitButton.UseVisualStyleBackColor = false;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // TableNameLabel
            // 
            this.TableNameLabel.AutoSize = true;
            this.TableNameLabel.Location = new System.Drawing.Point(54, 9);
            this.TableNameLabel.Name = "TableNameLabel";
            this.TableNameLabel.Size = new System.Drawing.Size(125, 12);
            this.TableNameLabel.TabIndex = 0;
            this.TableNameLabel.Text = "(请选择原始记录表格)";
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.AxiseTextBox);
            this.ContentPanel.Controls.Add(this.panel7);
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(103, 17);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.ContentPanel.Size = new System.Drawing.Size(568, 357);
            this.ContentPanel.TabIndex = 7;
            // 
            // AxiseTextBox
            // 
            this.AxiseTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AxiseTextBox.Location = new System.Drawing.Point(5, 26);
            this.AxiseTextBox.Multiline = true;
            this.AxiseTextBox.Name = "AxiseTextBox";
            this.AxiseTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.AxiseTextBox.Size = new System.Drawing.Size(563, 331);
            this.AxiseTextBox.TabIndex = 18;
            this.AxiseTextBox.WordWrap = false;
            this.AxiseTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AxiseTextBox_KeyDown);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.SaveToCommonAxisesLinkLabel);
            this.panel7.Controls.Add(this.ShowCommonAxisesLinkLabel);
            this.panel7.Controls.Add(this.InsertChar1LinkLabel);
            this.panel7.Controls.Add(this.BuildAxises1LinkLabel);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(5, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(563, 26);
            this.panel7.TabIndex = 7;
            // 
            // SaveToCommonAxisesLinkLabel
            // 
            this.SaveToCommonAxisesLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveToCommonAxisesLinkLabel.AutoSize = true;
            this.SaveToCommonAxisesLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.SaveToCommonAxisesLinkLabel.Location = new System.Drawing.Point(405, 7);
            this.SaveToCommonAxisesLinkLabel.Name = "SaveToCommonAxisesLinkLabel";
            this.SaveToCommonAxisesLinkLabel.Size = new System.Drawing.Size(77, 12);
            this.SaveToCommonAxisesLinkLabel.TabIndex = 97;
            this.SaveToCommonAxisesLinkLabel.TabStop = true;
            this.SaveToCommonAxisesLinkLabel.Text = "存为常用轴线";
            this.SaveToCommonAxisesLinkLabel.Visible = true;
            this.SaveToCommonAxisesLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SaveToCommonAxisesLinkLabel_LinkClicked);
            // 
            // ShowCommonAxisesLinkLabel
            // 
            this.ShowCommonAxisesLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ShowCommonAxisesLinkLabel.AutoSize = true;
            this.ShowCommonAxisesLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.ShowCommonAxisesLinkLabel.Location = new System.Drawing.Point(488, 7);
            this.ShowCommonAxisesLinkLabel.Name = "ShowCommonAxisesLinkLabel";
            this.ShowCommonAxisesLinkLabel.Size = new System.Drawing.Size(65, 12);
            this.ShowCommonAxisesLinkLabel.TabIndex = 96;
            this.ShowCommonAxisesLinkLabel.TabStop = true;
            this.ShowCommonAxisesLinkLabel.Text = "常用轴线>>";
            this.ShowCommonAxisesLinkLabel.Visible = true;
            this.ShowCommonAxisesLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ShowCommonAxisesLinkLabel_LinkClicked);
            // 
            // InsertChar1LinkLabel
            // 
            this.InsertChar1LinkLabel.AutoSize = true;
            this.InsertChar1LinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.InsertChar1LinkLabel.Location = new System.Drawing.Point(83, 7);
            this.InsertChar1LinkLabel.Name = "InsertChar1LinkLabel";
            this.InsertChar1LinkLabel.Size = new System.Drawing.Size(77, 12);
            this.InsertChar1LinkLabel.TabIndex = 93;
            this.InsertChar1LinkLabel.TabStop = true;
            this.InsertChar1LinkLabel.Text = "插入特殊字符";
            this.InsertChar1LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.InsertChar1LinkLabel_LinkClicked);
            // 
            // BuildAxises1LinkLabel
            // 
            this.BuildAxises1LinkLabel.AutoSize = true;
            this.BuildAxises1LinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.BuildAxises1LinkLabel.Location = new System.Drawing.Point(4, 7);
            this.BuildAxises1LinkLabel.Name = "BuildAxises1LinkLabel";
            this.BuildAxises1LinkLabel.Size = new System.Drawing.Size(77, 12);
            this.BuildAxises1LinkLabel.TabIndex = 90;
            this.BuildAxises1LinkLabel.TabStop = true;
            this.BuildAxises1LinkLabel.Text = "批量生成轴线";
            this.BuildAxises1LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.BuildAxises1LinkLabel_LinkClicked);
            // 
            // CapacityTypeGridView
            // 
            this.CapacityTypeGridView.AllowUserToAddRows = false;
            this.CapacityTypeGridView.AllowUserToDeleteRows = false;
            this.CapacityTypeGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.CapacityTypeGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CapacityTypeGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CapacityTypeGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.CapacityTypeGridView.ColumnHeadersHeight = 26;
            this.CapacityTypeGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.CapacityTypeGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CapacityTypeGridView_Name});
            this.CapacityTypeGridView.Dock = System.Windows.Forms.DockStyle.Left;
            this.CapacityTypeGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.CapacityTypeGridView.EnableHeadersVisualStyles = false;
            this.CapacityTypeGridView.Location = new System.Drawing.Point(3, 17);
            this.CapacityTypeGridView.MultiSelect = false;
            this.CapacityTypeGridView.Name = "CapacityTypeGridView";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CapacityTypeGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.CapacityTypeGridView.RowHeadersVisible = false;
            this.CapacityTypeGridView.RowHeadersWidth = 21;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.CapacityTypeGridView.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.CapacityTypeGridView.RowTemplate.Height = 24;
            this.CapacityTypeGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.CapacityTypeGridView.Size = new System.Drawing.Size(100, 357);
            this.CapacityTypeGridView.TabIndex = 3;
            this.CapacityTypeGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.CapacityTypeGridView_CellFormatting);
            this.CapacityTypeGridView.SelectionChanged += new System.EventHandler(this.CapacityTypeGridView_SelectionChanged);
            // 
            // CapacityTypeGridView_Name
            // 
            this.CapacityTypeGridView_Name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CapacityTypeGridView_Name.HeaderText = "轴线项目";
            this.CapacityTypeGridView_Name.Name = "CapacityTypeGridView_Name";
            this.CapacityTypeGridView_Name.ReadOnly = true;
            // 
            // ContentGroupBox
            // 
            this.ContentGroupBox.Controls.Add(this.ContentPanel);
            this.ContentGroupBox.Controls.Add(this.CapacityTypeGridView);
            this.ContentGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentGroupBox.Location = new System.Drawing.Point(0, 0);
            this.ContentGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.ContentGroupBox.Name = "ContentGroupBox";
            this.ContentGroupBox.Size = new System.Drawing.Size(674, 377);
            this.ContentGroupBox.TabIndex = 3;
            this.ContentGroupBox.TabStop = false;
            this.ContentGroupBox.Text = "轴线设置(生成原始记录的随机抽取轴线位置，若不需要请留空)";
            // 
            // AxisesPanel
            // 
            this.AxisesPanel.Controls.Add(this.AxisesLeftPanel);
            this.AxisesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AxisesPanel.Location = new System.Drawing.Point(5, 100);
            this.AxisesPanel.Name = "AxisesPanel";
            this.AxisesPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.AxisesPanel.Size = new System.Drawing.Size(674, 382);
            this.AxisesPanel.TabIndex = 5;
            // 
            // AxisesLeftPanel
            // 
            this.AxisesLeftPanel.Controls.Add(this.ContentGroupBox);
            this.AxisesLeftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AxisesLeftPanel.Location = new System.Drawing.Point(0, 5);
            this.AxisesLeftPanel.Name = "AxisesLeftPanel";
            this.AxisesLeftPanel.Size = new System.Drawing.Size(674, 377);
            this.AxisesLeftPanel.TabIndex = 5;
            // 
            // SelectOriginalRecordInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 487);
            this.Controls.Add(this.AxisesPanel);
            this.Controls.Add(this.TopPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectOriginalRecordInfoForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.Text = "生成原始记录";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectOriginalRecordInfoForm_FormClosing);
            this.Shown += new System.EventHandler(this.SelectOriginalRecordInfoForm_Shown);
            this.LocationChanged += new System.EventHandler(this.SelectOriginalRecordInfoForm_LocationChanged);
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            this.OutputSettingPanel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CapacityTypeGridView)).EndInit();
            this.ContentGroupBox.ResumeLayout(false);
            this.AxisesPanel.ResumeLayout(false);
            this.AxisesLeftPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.Label TableNameLabel;
        private System.Windows.Forms.DataGridView CapacityTypeGridView;
        private System.Windows.Forms.Panel ContentPanel;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.TextBox AxiseTextBox;
        private System.Windows.Forms.LinkLabel ChangeTableLinkLabel;
        private System.Windows.Forms.LinkLabel BuildAxises1LinkLabel;
        private System.Windows.Forms.LinkLabel InsertChar1LinkLabel;
        private System.Windows.Forms.CheckBox RandomCheckBox;
        private System.Windows.Forms.GroupBox ContentGroupBox;
        private System.Windows.Forms.Panel AxisesPanel;
        private System.Windows.Forms.Panel AxisesLeftPanel;
        private System.Windows.Forms.DataGridViewTextBoxColumn CapacityTypeGridView_Name;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton NumberCellNotSplitRadioButton;
        private System.Windows.Forms.RadioButton NumberCellSplitRadioButton;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton SamePrjectSameNameRadioButton;
        private System.Windows.Forms.RadioButton SamePrjectOutputTSRadioButton;
        private System.Windows.Forms.RadioButton SamePrjectMergeCellRadioButton;
        private System.Windows.Forms.CheckBox WithDateTimeCheckBox;
        private System.Windows.Forms.DateTimePicker YuanDateTimePicker;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel SaveToCommonAxisesLinkLabel;
        private System.Windows.Forms.LinkLabel ShowCommonAxisesLinkLabel;
        private System.Windows.Forms.Panel OutputSettingPanel;
    }
}
