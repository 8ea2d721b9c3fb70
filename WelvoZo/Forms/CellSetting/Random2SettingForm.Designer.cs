namespace WelvoZo.Forms.CellSetting
{
    partial class Random2SettingForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.ClearAveragePassRatePositionLinkLabel = new System.Windows.Forms.LinkLabel();
            this.GetAveragePassRatePositionLinkLabel = new System.Windows.Forms.LinkLabel();
            this.AveragePassRatePositionTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SaveButton = new System.Windows.Forms.Button();
            this.ShowPassNumberCheckBox = new System.Windows.Forms.CheckBox();
            this.AddRandomButton = new System.Windows.Forms.Button();
            this.GridView1 = new System.Windows.Forms.DataGridView();
            this.GridView_RandomArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_CheckNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_PassNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_PassRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Menu_Clear = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel12 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.SelectAllLinkLabel = new System.Windows.Forms.LinkLabel();
            this.RemoveRandomLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SetPassRateCellLinkLabel = new System.Windows.Forms.LinkLabel();
            this.AutoSetCheckBox = new System.Windows.Forms.CheckBox();
            this.SetPassNumberCellLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SetCheckNumberCellLinkLabel = new System.Windows.Forms.LinkLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.GridView2 = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.GetJianProjectNameLinkLabel = new System.Windows.Forms.LinkLabel();
            this.DeleteSettingLinkLabel = new System.Windows.Forms.LinkLabel();
            this.AddSettingLinkLabel = new System.Windows.Forms.LinkLabel();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Menu_Setting_Clear = new System.Windows.Forms.ToolStripMenuItem();
            this.CenterPanel = new System.Windows.Forms.Panel();
            this.GridView2_LinkPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView2_JianProjectName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView2)).BeginInit();
            this.panel2.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.CenterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.ClearAveragePassRatePositionLinkLabel);
            this.TopPanel.Controls.Add(this.GetAveragePassRatePositionLinkLabel);
            this.TopPanel.Controls.Add(this.AveragePassRatePositionTextBox);
            this.TopPanel.Controls.Add(this.label1);
            this.TopPanel.Controls.Add(this.SaveButton);
            this.TopPanel.Controls.Add(this.ShowPassNumberCheckBox);
            this.TopPanel.Controls.Add(this.AddRandomButton);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(884, 30);
            this.TopPanel.TabIndex = 1;
            // 
            // ClearAveragePassRatePositionLinkLabel
            // 
            this.ClearAveragePassRatePositionLinkLabel.AutoSize = true;
            this.ClearAveragePassRatePositionLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.ClearAveragePassRatePositionLinkLabel.Location = new System.Drawing.Point(353, 10);
            this.ClearAveragePassRatePositionLinkLabel.Name = "ClearAveragePassRatePositionLinkLabel";
            this.ClearAveragePassRatePositionLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.ClearAveragePassRatePositionLinkLabel.TabIndex = 97;
            this.ClearAveragePassRatePositionLinkLabel.TabStop = true;
            this.ClearAveragePassRatePositionLinkLabel.Text = "清除";
            this.ClearAveragePassRatePositionLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ClearAveragePassRatePositionLinkLabel_LinkClicked);
            // 
            // GetAveragePassRatePositionLinkLabel
            // 
            this.GetAveragePassRatePositionLinkLabel.AutoSize = true;
            this.GetAveragePassRatePositionLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetAveragePassRatePositionLinkLabel.Location = new System.Drawing.Point(322, 10);
            this.GetAveragePassRatePositionLinkLabel.Name = "GetAveragePassRatePositionLinkLabel";
            this.GetAveragePassRatePositionLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.GetAveragePassRatePositionLinkLabel.TabIndex = 96;
            this.GetAveragePassRatePositionLinkLabel.TabStop = true;
            this.GetAveragePassRatePositionLinkLabel.Text = "获取";
            this.GetAveragePassRatePositionLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetAveragePassRatePositionLinkLabel_LinkClicked);
            // 
            // AveragePassRatePositionTextBox
            // 
            this.AveragePassRatePositionTextBox.Location = new System.Drawing.Point(287, 5);
            this.AveragePassRatePositionTextBox.Name = "AveragePassRatePositionTextBox";
            this.AveragePassRatePositionTextBox.ReadOnly = true;
            this.AveragePassRatePositionTextBox.Size = new System.Drawing.Size(31, 21);
            this.AveragePassRatePositionTextBox.TabIndex = 95;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(211, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 94;
            this.label1.Text = "平均合格率:";
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.SaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SaveButton.ForeColor = System.Drawing.Color.White;
            this.SaveButton.Location = new System.Drawing.Point(804, 3);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 23);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.Text = "保存设置";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // ShowPassNumberCheckBox
            // 
            this.ShowPassNumberCheckBox.AutoSize = true;
            this.ShowPassNumberCheckBox.Location = new System.Drawing.Point(116, 8);
            this.ShowPassNumberCheckBox.Name = "ShowPassNumberCheckBox";
            this.ShowPassNumberCheckBox.Size = new System.Drawing.Size(84, 16);
            this.ShowPassNumberCheckBox.TabIndex = 5;
            this.ShowPassNumberCheckBox.Text = "设置其他格";
            this.ShowPassNumberCheckBox.UseVisualStyleBackColor = true;
            this.ShowPassNumberCheckBox.CheckedChanged += new System.EventHandler(this.ShowPassNumberCheckBox_CheckedChanged);
            // 
            // AddRandomButton
            // 
            this.AddRandomButton.Location = new System.Drawing.Point(5, 3);
            this.AddRandomButton.Name = "AddRandomButton";
            this.AddRandomButton.Size = new System.Drawing.Size(104, 23);
            this.AddRandomButton.TabIndex = 0;
            this.AddRandomButton.Text = "添加示例数区域";
            this.AddRandomButton.UseVisualStyleBackColor = true;
            this.AddRandomButton.Click += new System.EventHandler(this.AddRandomButton_Click);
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
            this.GridView_RandomArea,
            this.GridView_CheckNumber,
            this.GridView_PassNumber,
            this.GridView_PassRate});
            this.GridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GridView1.EnableHeadersVisualStyles = false;
            this.GridView1.Location = new System.Drawing.Point(0, 0);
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
            this.GridView1.Size = new System.Drawing.Size(350, 262);
            this.GridView1.TabIndex = 2;
            this.GridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView1_CellClick);
            this.GridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView1_CellEnter);
            this.GridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.GridView1_CellFormatting);
            this.GridView1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GridView1_CellMouseClick);
            this.GridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridView1_KeyDown);
            // 
            // GridView_RandomArea
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.GridView_RandomArea.DefaultCellStyle = dataGridViewCellStyle3;
            this.GridView_RandomArea.FillWeight = 150F;
            this.GridView_RandomArea.HeaderText = "示例数区域";
            this.GridView_RandomArea.Name = "GridView_RandomArea";
            this.GridView_RandomArea.ReadOnly = true;
            // 
            // GridView_CheckNumber
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.GridView_CheckNumber.DefaultCellStyle = dataGridViewCellStyle4;
            this.GridView_CheckNumber.HeaderText = "应测数格";
            this.GridView_CheckNumber.Name = "GridView_CheckNumber";
            this.GridView_CheckNumber.ReadOnly = true;
            // 
            // GridView_PassNumber
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.GridView_PassNumber.DefaultCellStyle = dataGridViewCellStyle5;
            this.GridView_PassNumber.HeaderText = "合格数格";
            this.GridView_PassNumber.Name = "GridView_PassNumber";
            this.GridView_PassNumber.ReadOnly = true;
            // 
            // GridView_PassRate
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.GridView_PassRate.DefaultCellStyle = dataGridViewCellStyle6;
            this.GridView_PassRate.HeaderText = "合格率格";
            this.GridView_PassRate.Name = "GridView_PassRate";
            this.GridView_PassRate.ReadOnly = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_Clear});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 26);
            // 
            // Menu_Clear
            // 
            this.Menu_Clear.Name = "Menu_Clear";
            this.Menu_Clear.Size = new System.Drawing.Size(100, 22);
            this.Menu_Clear.Text = "清除";
            this.Menu_Clear.Click += new System.EventHandler(this.Menu_Clear_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(5, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel12);
            this.splitContainer1.Panel1.Controls.Add(this.panel11);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new System.Drawing.Size(874, 288);
            this.splitContainer1.SplitterDistance = 350;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 4;
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.GridView1);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel12.Location = new System.Drawing.Point(0, 0);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(350, 262);
            this.panel12.TabIndex = 6;
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.SelectAllLinkLabel);
            this.panel11.Controls.Add(this.RemoveRandomLinkLabel);
            this.panel11.Controls.Add(this.SetPassRateCellLinkLabel);
            this.panel11.Controls.Add(this.AutoSetCheckBox);
            this.panel11.Controls.Add(this.SetPassNumberCellLinkLabel);
            this.panel11.Controls.Add(this.SetCheckNumberCellLinkLabel);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel11.Location = new System.Drawing.Point(0, 262);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(350, 26);
            this.panel11.TabIndex = 5;
            // 
            // SelectAllLinkLabel
            // 
            this.SelectAllLinkLabel.AutoSize = true;
            this.SelectAllLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.SelectAllLinkLabel.Location = new System.Drawing.Point(3, 7);
            this.SelectAllLinkLabel.Name = "SelectAllLinkLabel";
            this.SelectAllLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.SelectAllLinkLabel.TabIndex = 92;
            this.SelectAllLinkLabel.TabStop = true;
            this.SelectAllLinkLabel.Text = "全选";
            this.SelectAllLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SelectAllLinkLabel_LinkClicked);
            // 
            // RemoveRandomLinkLabel
            // 
            this.RemoveRandomLinkLabel.AutoSize = true;
            this.RemoveRandomLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.RemoveRandomLinkLabel.Location = new System.Drawing.Point(37, 7);
            this.RemoveRandomLinkLabel.Name = "RemoveRandomLinkLabel";
            this.RemoveRandomLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.RemoveRandomLinkLabel.TabIndex = 23;
            this.RemoveRandomLinkLabel.TabStop = true;
            this.RemoveRandomLinkLabel.Text = "清除";
            this.RemoveRandomLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.RemoveRandomLinkLabel_LinkClicked);
            // 
            // SetPassRateCellLinkLabel
            // 
            this.SetPassRateCellLinkLabel.AutoSize = true;
            this.SetPassRateCellLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.SetPassRateCellLinkLabel.Location = new System.Drawing.Point(282, 6);
            this.SetPassRateCellLinkLabel.Name = "SetPassRateCellLinkLabel";
            this.SetPassRateCellLinkLabel.Size = new System.Drawing.Size(65, 12);
            this.SetPassRateCellLinkLabel.TabIndex = 22;
            this.SetPassRateCellLinkLabel.TabStop = true;
            this.SetPassRateCellLinkLabel.Text = "获取合格率";
            this.SetPassRateCellLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SetPassRateCellLinkLabel_LinkClicked);
            // 
            // AutoSetCheckBox
            // 
            this.AutoSetCheckBox.AutoSize = true;
            this.AutoSetCheckBox.Location = new System.Drawing.Point(73, 5);
            this.AutoSetCheckBox.Name = "AutoSetCheckBox";
            this.AutoSetCheckBox.Size = new System.Drawing.Size(72, 16);
            this.AutoSetCheckBox.TabIndex = 10;
            this.AutoSetCheckBox.Text = "获取同列";
            this.AutoSetCheckBox.UseVisualStyleBackColor = true;
            // 
            // SetPassNumberCellLinkLabel
            // 
            this.SetPassNumberCellLinkLabel.AutoSize = true;
            this.SetPassNumberCellLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.SetPassNumberCellLinkLabel.Location = new System.Drawing.Point(216, 6);
            this.SetPassNumberCellLinkLabel.Name = "SetPassNumberCellLinkLabel";
            this.SetPassNumberCellLinkLabel.Size = new System.Drawing.Size(65, 12);
            this.SetPassNumberCellLinkLabel.TabIndex = 21;
            this.SetPassNumberCellLinkLabel.TabStop = true;
            this.SetPassNumberCellLinkLabel.Text = "获取合格数";
            this.SetPassNumberCellLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SetPassNumberCellLinkLabel_LinkClicked);
            // 
            // SetCheckNumberCellLinkLabel
            // 
            this.SetCheckNumberCellLinkLabel.AutoSize = true;
            this.SetCheckNumberCellLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.SetCheckNumberCellLinkLabel.Location = new System.Drawing.Point(148, 6);
            this.SetCheckNumberCellLinkLabel.Name = "SetCheckNumberCellLinkLabel";
            this.SetCheckNumberCellLinkLabel.Size = new System.Drawing.Size(65, 12);
            this.SetCheckNumberCellLinkLabel.TabIndex = 20;
            this.SetCheckNumberCellLinkLabel.TabStop = true;
            this.SetCheckNumberCellLinkLabel.Text = "获取应测数";
            this.SetCheckNumberCellLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SetCheckNumberCellLinkLabel_LinkClicked);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.GridView2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(519, 262);
            this.panel3.TabIndex = 5;
            // 
            // GridView2
            // 
            this.GridView2.AllowUserToAddRows = false;
            this.GridView2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.GridView2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GridView2.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.GridView2.ColumnHeadersHeight = 24;
            this.GridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.GridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GridView2_LinkPosition,
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewCheckBoxColumn2,
            this.dataGridViewTextBoxColumn4,
            this.GridView2_JianProjectName});
            this.GridView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridView2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.GridView2.EnableHeadersVisualStyles = false;
            this.GridView2.Location = new System.Drawing.Point(0, 0);
            this.GridView2.Name = "GridView2";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridView2.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.GridView2.RowHeadersVisible = false;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.GridView2.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.GridView2.RowTemplate.Height = 24;
            this.GridView2.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.GridView2.Size = new System.Drawing.Size(519, 262);
            this.GridView2.TabIndex = 3;
            this.GridView2.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView2_CellClick);
            this.GridView2.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.GridView2_CellFormatting);
            this.GridView2.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GridView2_CellMouseClick);
            this.GridView2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridView2_KeyDown);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.GetJianProjectNameLinkLabel);
            this.panel2.Controls.Add(this.DeleteSettingLinkLabel);
            this.panel2.Controls.Add(this.AddSettingLinkLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 262);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(519, 26);
            this.panel2.TabIndex = 4;
            // 
            // GetJianProjectNameLinkLabel
            // 
            this.GetJianProjectNameLinkLabel.AutoSize = true;
            this.GetJianProjectNameLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetJianProjectNameLinkLabel.Location = new System.Drawing.Point(94, 7);
            this.GetJianProjectNameLinkLabel.Name = "GetJianProjectNameLinkLabel";
            this.GetJianProjectNameLinkLabel.Size = new System.Drawing.Size(77, 12);
            this.GetJianProjectNameLinkLabel.TabIndex = 94;
            this.GetJianProjectNameLinkLabel.TabStop = true;
            this.GetJianProjectNameLinkLabel.Text = "获取项目名称";
            this.GetJianProjectNameLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetJianProjectNameLinkLabel_LinkClicked);
            // 
            // DeleteSettingLinkLabel
            // 
            this.DeleteSettingLinkLabel.AutoSize = true;
            this.DeleteSettingLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.DeleteSettingLinkLabel.Location = new System.Drawing.Point(63, 7);
            this.DeleteSettingLinkLabel.Name = "DeleteSettingLinkLabel";
            this.DeleteSettingLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.DeleteSettingLinkLabel.TabIndex = 25;
            this.DeleteSettingLinkLabel.TabStop = true;
            this.DeleteSettingLinkLabel.Text = "清除";
            this.DeleteSettingLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DeleteSettingLinkLabel_LinkClicked);
            // 
            // AddSettingLinkLabel
            // 
            this.AddSettingLinkLabel.AutoSize = true;
            this.AddSettingLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.AddSettingLinkLabel.Location = new System.Drawing.Point(4, 7);
            this.AddSettingLinkLabel.Name = "AddSettingLinkLabel";
            this.AddSettingLinkLabel.Size = new System.Drawing.Size(53, 12);
            this.AddSettingLinkLabel.TabIndex = 24;
            this.AddSettingLinkLabel.TabStop = true;
            this.AddSettingLinkLabel.Text = "添加评定";
            this.AddSettingLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AddSettingLinkLabel_LinkClicked);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_Setting_Clear});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(101, 26);
            // 
            // Menu_Setting_Clear
            // 
            this.Menu_Setting_Clear.Name = "Menu_Setting_Clear";
            this.Menu_Setting_Clear.Size = new System.Drawing.Size(100, 22);
            this.Menu_Setting_Clear.Text = "清除";
            this.Menu_Setting_Clear.Click += new System.EventHandler(this.Menu_Setting_Clear_Click);
            // 
            // CenterPanel
            // 
            this.CenterPanel.Controls.Add(this.splitContainer1);
            this.CenterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CenterPanel.Location = new System.Drawing.Point(0, 30);
            this.CenterPanel.Name = "CenterPanel";
            this.CenterPanel.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.CenterPanel.Size = new System.Drawing.Size(884, 288);
            this.CenterPanel.TabIndex = 5;
            // 
            // GridView2_LinkPosition
            // 
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.GridView2_LinkPosition.DefaultCellStyle = dataGridViewCellStyle9;
            this.GridView2_LinkPosition.FillWeight = 120F;
            this.GridView2_LinkPosition.HeaderText = "评定位置";
            this.GridView2_LinkPosition.Name = "GridView2_LinkPosition";
            this.GridView2_LinkPosition.ReadOnly = true;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "LimitedMinValue";
            this.dataGridViewCheckBoxColumn1.FillWeight = 90F;
            this.dataGridViewCheckBoxColumn1.HeaderText = "限下界";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "AllowMinValue";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridViewTextBoxColumn2.FillWeight = 90F;
            this.dataGridViewTextBoxColumn2.HeaderText = "最小值";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "AllowMaxValue";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewTextBoxColumn3.FillWeight = 90F;
            this.dataGridViewTextBoxColumn3.HeaderText = "最大值";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewCheckBoxColumn2
            // 
            this.dataGridViewCheckBoxColumn2.DataPropertyName = "LimitedMaxValue";
            this.dataGridViewCheckBoxColumn2.FillWeight = 90F;
            this.dataGridViewCheckBoxColumn2.HeaderText = "限上界";
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "OverweightMultiples";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewTextBoxColumn4.HeaderText = "超标倍数";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // GridView2_JianProjectName
            // 
            this.GridView2_JianProjectName.DataPropertyName = "Name";
            this.GridView2_JianProjectName.FillWeight = 200F;
            this.GridView2_JianProjectName.HeaderText = "项目名称";
            this.GridView2_JianProjectName.Name = "GridView2_JianProjectName";
            // 
            // Random2SettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 318);
            this.Controls.Add(this.CenterPanel);
            this.Controls.Add(this.TopPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Random2SettingForm";
            this.ShowIcon = false;
            this.Text = "多组示例数设置";
            this.Shown += new System.EventHandler(this.Random2SettingForm_Shown);
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridView2)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.contextMenuStrip2.ResumeLayout(false);
            this.CenterPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.CheckBox ShowPassNumberCheckBox;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button AddRandomButton;
        private System.Windows.Forms.DataGridView GridView1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem Menu_Clear;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView GridView2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem Menu_Setting_Clear;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Panel CenterPanel;
        private System.Windows.Forms.CheckBox AutoSetCheckBox;
        private System.Windows.Forms.LinkLabel SetPassRateCellLinkLabel;
        private System.Windows.Forms.LinkLabel SetPassNumberCellLinkLabel;
        private System.Windows.Forms.LinkLabel SetCheckNumberCellLinkLabel;
        private System.Windows.Forms.LinkLabel RemoveRandomLinkLabel;
        private System.Windows.Forms.LinkLabel AddSettingLinkLabel;
        private System.Windows.Forms.LinkLabel DeleteSettingLinkLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_RandomArea;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_CheckNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_PassNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_PassRate;
        private System.Windows.Forms.LinkLabel SelectAllLinkLabel;
        private System.Windows.Forms.LinkLabel ClearAveragePassRatePositionLinkLabel;
        private System.Windows.Forms.LinkLabel GetAveragePassRatePositionLinkLabel;
        private System.Windows.Forms.TextBox AveragePassRatePositionTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel GetJianProjectNameLinkLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView2_LinkPosition;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView2_JianProjectName;
    }
}
