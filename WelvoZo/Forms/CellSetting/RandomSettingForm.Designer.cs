namespace WelvoZo.Forms.CellSetting
{
    partial class RandomSettingForm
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
            System.Windows.Forms.DataGridViewCellStyle rowHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle column1Style = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle column2Style = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle column3Style = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle column4Style = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle column6Style = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle column7Style = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle column8Style = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle randomAreaStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle allowMinValueStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle allowMaxValueStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle overweightMultiplesStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle checkNumberStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle passNumberStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle passRateStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.ClearAveragePassRatePositionLinkLabel = new System.Windows.Forms.LinkLabel();
            this.GetAveragePassRatePositionLinkLabel = new System.Windows.Forms.LinkLabel();
            this.AveragePassRatePositionTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ShowPassNumberCheckBox = new System.Windows.Forms.CheckBox();
            this.SaveButton = new System.Windows.Forms.Button();
            this.AddRandomButton = new System.Windows.Forms.Button();
            this.AutoSetCheckBox = new System.Windows.Forms.CheckBox();
            this.DataPanel = new System.Windows.Forms.Panel();
            this.GridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Menu_Clear = new System.Windows.Forms.ToolStripMenuItem();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.GetJianProjectNameLinkLabel = new System.Windows.Forms.LinkLabel();
            this.ClearLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SelectAllLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SetPassRateCellLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SetPassNumberCellLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SetCheckNumberCellLinkLabel = new System.Windows.Forms.LinkLabel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_RandomArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_LimitedMinValue = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.GridView_AllowMinValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_AllowMaxValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_LimitedManValue = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.GridView_OverweightMultiples = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_JianProjectName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_CheckNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_PassNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridView_PassRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TopPanel.SuspendLayout();
            this.DataPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.ClearAveragePassRatePositionLinkLabel);
            this.TopPanel.Controls.Add(this.GetAveragePassRatePositionLinkLabel);
            this.TopPanel.Controls.Add(this.AveragePassRatePositionTextBox);
            this.TopPanel.Controls.Add(this.label1);
            this.TopPanel.Controls.Add(this.ShowPassNumberCheckBox);
            this.TopPanel.Controls.Add(this.SaveButton);
            this.TopPanel.Controls.Add(this.AddRandomButton);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(816, 30);
            this.TopPanel.TabIndex = 0;
            // 
            // ClearAveragePassRatePositionLinkLabel
            // 
            this.ClearAveragePassRatePositionLinkLabel.AutoSize = true;
            this.ClearAveragePassRatePositionLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.ClearAveragePassRatePositionLinkLabel.Location = new System.Drawing.Point(359, 9);
            this.ClearAveragePassRatePositionLinkLabel.Name = "ClearAveragePassRatePositionLinkLabel";
            this.ClearAveragePassRatePositionLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.ClearAveragePassRatePositionLinkLabel.TabIndex = 93;
            this.ClearAveragePassRatePositionLinkLabel.TabStop = true;
            this.ClearAveragePassRatePositionLinkLabel.Text = "清除";
            this.ClearAveragePassRatePositionLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ClearAveragePassRatePositionLinkLabel_LinkClicked);
            // 
            // GetAveragePassRatePositionLinkLabel
            // 
            this.GetAveragePassRatePositionLinkLabel.AutoSize = true;
            this.GetAveragePassRatePositionLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetAveragePassRatePositionLinkLabel.Location = new System.Drawing.Point(328, 9);
            this.GetAveragePassRatePositionLinkLabel.Name = "GetAveragePassRatePositionLinkLabel";
            this.GetAveragePassRatePositionLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.GetAveragePassRatePositionLinkLabel.TabIndex = 92;
            this.GetAveragePassRatePositionLinkLabel.TabStop = true;
            this.GetAveragePassRatePositionLinkLabel.Text = "获取";
            this.GetAveragePassRatePositionLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetAveragePassRatePositionLinkLabel_LinkClicked);
            // 
            // AveragePassRatePositionTextBox
            // 
            this.AveragePassRatePositionTextBox.Location = new System.Drawing.Point(293, 4);
            this.AveragePassRatePositionTextBox.Name = "AveragePassRatePositionTextBox";
            this.AveragePassRatePositionTextBox.ReadOnly = true;
            this.AveragePassRatePositionTextBox.Size = new System.Drawing.Size(31, 21);
            this.AveragePassRatePositionTextBox.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(217, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "平均合格率:";
            // 
            // ShowPassNumberCheckBox
            // 
            this.ShowPassNumberCheckBox.AutoSize = true;
            this.ShowPassNumberCheckBox.Location = new System.Drawing.Point(116, 7);
            this.ShowPassNumberCheckBox.Name = "ShowPassNumberCheckBox";
            this.ShowPassNumberCheckBox.Size = new System.Drawing.Size(84, 16);
            this.ShowPassNumberCheckBox.TabIndex = 5;
            this.ShowPassNumberCheckBox.Text = "设置其他格";
            this.ShowPassNumberCheckBox.UseVisualStyleBackColor = true;
            this.ShowPassNumberCheckBox.CheckedChanged += new System.EventHandler(this.ShowPassNumberCheckBox_CheckedChanged);
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.SaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SaveButton.ForeColor = System.Drawing.Color.White;
            this.SaveButton.Location = new System.Drawing.Point(736, 3);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 23);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.Text = "保存设置";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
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
            // AutoSetCheckBox
            // 
            this.AutoSetCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AutoSetCheckBox.AutoSize = true;
            this.AutoSetCheckBox.Location = new System.Drawing.Point(500, 6);
            this.AutoSetCheckBox.Name = "AutoSetCheckBox";
            this.AutoSetCheckBox.Size = new System.Drawing.Size(72, 16);
            this.AutoSetCheckBox.TabIndex = 9;
            this.AutoSetCheckBox.Text = "获取同列";
            this.AutoSetCheckBox.UseVisualStyleBackColor = true;
            // 
            // DataPanel
            // 
            this.DataPanel.Controls.Add(this.GridView1);
            this.DataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataPanel.Location = new System.Drawing.Point(0, 30);
            this.DataPanel.Name = "DataPanel";
            this.DataPanel.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.DataPanel.Size = new System.Drawing.Size(816, 265);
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
            this.GridView_RandomArea,
            this.GridView_LimitedMinValue,
            this.GridView_AllowMinValue,
            this.GridView_AllowMaxValue,
            this.GridView_LimitedManValue,
            this.GridView_OverweightMultiples,
            this.GridView_JianProjectName,
            this.GridView_CheckNumber,
            this.GridView_PassNumber,
            this.GridView_PassRate});
            this.GridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.GridView1.EnableHeadersVisualStyles = false;
            this.GridView1.Location = new System.Drawing.Point(5, 0);
            this.GridView1.Name = "GridView1";
            rowHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridView1.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.GridView1.RowHeadersVisible = false;
            rowsStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.GridView1.RowsDefaultCellStyle = rowsStyle;
            this.GridView1.RowTemplate.Height = 24;
            this.GridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.GridView1.Size = new System.Drawing.Size(806, 265);
            this.GridView1.TabIndex = 0;
            this.GridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView1_CellClick);
            this.GridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.GridView1_CellFormatting);
            this.GridView1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GridView1_CellMouseClick);
            this.GridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GridView1_CellValidating);
            this.GridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridView1_KeyDown);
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
            this.BottomPanel.Controls.Add(this.GetJianProjectNameLinkLabel);
            this.BottomPanel.Controls.Add(this.ClearLinkLabel);
            this.BottomPanel.Controls.Add(this.SelectAllLinkLabel);
            this.BottomPanel.Controls.Add(this.AutoSetCheckBox);
            this.BottomPanel.Controls.Add(this.SetPassRateCellLinkLabel);
            this.BottomPanel.Controls.Add(this.SetPassNumberCellLinkLabel);
            this.BottomPanel.Controls.Add(this.SetCheckNumberCellLinkLabel);
            this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomPanel.Location = new System.Drawing.Point(0, 295);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(816, 25);
            this.BottomPanel.TabIndex = 2;
            // 
            // GetJianProjectNameLinkLabel
            // 
            this.GetJianProjectNameLinkLabel.AutoSize = true;
            this.GetJianProjectNameLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetJianProjectNameLinkLabel.Location = new System.Drawing.Point(80, 7);
            this.GetJianProjectNameLinkLabel.Name = "GetJianProjectNameLinkLabel";
            this.GetJianProjectNameLinkLabel.Size = new System.Drawing.Size(77, 12);
            this.GetJianProjectNameLinkLabel.TabIndex = 93;
            this.GetJianProjectNameLinkLabel.TabStop = true;
            this.GetJianProjectNameLinkLabel.Text = "获取项目名称";
            this.GetJianProjectNameLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetJianProjectNameLinkLabel_LinkClicked);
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
            this.SetPassRateCellLinkLabel.Location = new System.Drawing.Point(735, 7);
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
            this.SetPassNumberCellLinkLabel.Location = new System.Drawing.Point(652, 7);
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
            this.SetCheckNumberCellLinkLabel.Location = new System.Drawing.Point(569, 7);
            this.SetCheckNumberCellLinkLabel.Name = "SetCheckNumberCellLinkLabel";
            this.SetCheckNumberCellLinkLabel.Size = new System.Drawing.Size(77, 12);
            this.SetCheckNumberCellLinkLabel.TabIndex = 17;
            this.SetCheckNumberCellLinkLabel.TabStop = true;
            this.SetCheckNumberCellLinkLabel.Text = "获取应测数格";
            this.SetCheckNumberCellLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SetCheckNumberCellLinkLabel_LinkClicked);
            // 
            // dataGridViewTextBoxColumn1
            // 
            column1Style.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = column1Style;
            this.dataGridViewTextBoxColumn1.FillWeight = 150F;
            this.dataGridViewTextBoxColumn1.HeaderText = "示例数区域";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 97;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "AllowMinValue";
            column2Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = column2Style;
            this.dataGridViewTextBoxColumn2.HeaderText = "最小值";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 65;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "AllowMaxValue";
            column3Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = column3Style;
            this.dataGridViewTextBoxColumn3.HeaderText = "最大值";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 65;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "OverweightMultiples";
            column4Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = column4Style;
            this.dataGridViewTextBoxColumn4.FillWeight = 130F;
            this.dataGridViewTextBoxColumn4.HeaderText = "超标倍数";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 84;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.FillWeight = 130F;
            this.dataGridViewTextBoxColumn5.HeaderText = "项目名称";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.Width = 85;
            // 
            // dataGridViewTextBoxColumn6
            // 
            column6Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            column6Style.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.dataGridViewTextBoxColumn6.DefaultCellStyle = column6Style;
            this.dataGridViewTextBoxColumn6.FillWeight = 130F;
            this.dataGridViewTextBoxColumn6.HeaderText = "应测数格";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Width = 84;
            // 
            // dataGridViewTextBoxColumn7
            // 
            column7Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            column7Style.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.dataGridViewTextBoxColumn7.DefaultCellStyle = column7Style;
            this.dataGridViewTextBoxColumn7.FillWeight = 130F;
            this.dataGridViewTextBoxColumn7.HeaderText = "合格数格";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.Width = 85;
            // 
            // dataGridViewTextBoxColumn8
            // 
            column8Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            column8Style.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.dataGridViewTextBoxColumn8.DefaultCellStyle = column8Style;
            this.dataGridViewTextBoxColumn8.FillWeight = 130F;
            this.dataGridViewTextBoxColumn8.HeaderText = "合格率格";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.Width = 84;
            // 
            // GridView_RandomArea
            // 
            randomAreaStyle.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.GridView_RandomArea.DefaultCellStyle = randomAreaStyle;
            this.GridView_RandomArea.FillWeight = 150F;
            this.GridView_RandomArea.HeaderText = "示例数区域";
            this.GridView_RandomArea.Name = "GridView_RandomArea";
            this.GridView_RandomArea.ReadOnly = true;
            // 
            // GridView_LimitedMinValue
            // 
            this.GridView_LimitedMinValue.DataPropertyName = "LimitedMinValue";
            this.GridView_LimitedMinValue.FillWeight = 90F;
            this.GridView_LimitedMinValue.HeaderText = "限下界";
            this.GridView_LimitedMinValue.Name = "GridView_LimitedMinValue";
            // 
            // GridView_AllowMinValue
            // 
            this.GridView_AllowMinValue.DataPropertyName = "AllowMinValue";
            allowMinValueStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.GridView_AllowMinValue.DefaultCellStyle = allowMinValueStyle;
            this.GridView_AllowMinValue.FillWeight = 90F;
            this.GridView_AllowMinValue.HeaderText = "最小值";
            this.GridView_AllowMinValue.Name = "GridView_AllowMinValue";
            // 
            // GridView_AllowMaxValue
            // 
            this.GridView_AllowMaxValue.DataPropertyName = "AllowMaxValue";
            allowMaxValueStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.GridView_AllowMaxValue.DefaultCellStyle = allowMaxValueStyle;
            this.GridView_AllowMaxValue.FillWeight = 90F;
            this.GridView_AllowMaxValue.HeaderText = "最大值";
            this.GridView_AllowMaxValue.Name = "GridView_AllowMaxValue";
            // 
            // GridView_LimitedManValue
            // 
            this.GridView_LimitedManValue.DataPropertyName = "LimitedMaxValue";
            this.GridView_LimitedManValue.FillWeight = 90F;
            this.GridView_LimitedManValue.HeaderText = "限上界";
            this.GridView_LimitedManValue.Name = "GridView_LimitedManValue";
            // 
            // GridView_OverweightMultiples
            // 
            this.GridView_OverweightMultiples.DataPropertyName = "OverweightMultiples";
            overweightMultiplesStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.GridView_OverweightMultiples.DefaultCellStyle = overweightMultiplesStyle;
            this.GridView_OverweightMultiples.FillWeight = 90F;
            this.GridView_OverweightMultiples.HeaderText = "超标倍数";
            this.GridView_OverweightMultiples.Name = "GridView_OverweightMultiples";
            // 
            // GridView_JianProjectName
            // 
            this.GridView_JianProjectName.DataPropertyName = "Name";
            this.GridView_JianProjectName.FillWeight = 200F;
            this.GridView_JianProjectName.HeaderText = "项目名称";
            this.GridView_JianProjectName.Name = "GridView_JianProjectName";
            // 
            // GridView_CheckNumber
            // 
            checkNumberStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            checkNumberStyle.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.GridView_CheckNumber.DefaultCellStyle = checkNumberStyle;
            this.GridView_CheckNumber.HeaderText = "应测数格";
            this.GridView_CheckNumber.Name = "GridView_CheckNumber";
            this.GridView_CheckNumber.ReadOnly = true;
            // 
            // GridView_PassNumber
            // 
            passNumberStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            passNumberStyle.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.GridView_PassNumber.DefaultCellStyle = passNumberStyle;
            this.GridView_PassNumber.HeaderText = "合格数格";
            this.GridView_PassNumber.Name = "GridView_PassNumber";
            this.GridView_PassNumber.ReadOnly = true;
            // 
            // GridView_PassRate
            // 
            passRateStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            passRateStyle.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.GridView_PassRate.DefaultCellStyle = passRateStyle;
            this.GridView_PassRate.HeaderText = "合格率格";
            this.GridView_PassRate.Name = "GridView_PassRate";
            this.GridView_PassRate.ReadOnly = true;
            // 
            // RandomSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(816, 320);
            this.Controls.Add(this.DataPanel);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.TopPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RandomSettingForm";
            this.ShowIcon = false;
            this.Text = "示例数设置";
            this.Shown += new System.EventHandler(this.RandomSettingForm_Shown);
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            this.DataPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.BottomPanel.ResumeLayout(false);
            this.BottomPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.Button AddRandomButton;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.DataGridView GridView1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.CheckBox ShowPassNumberCheckBox;
        private System.Windows.Forms.ToolStripMenuItem Menu_Clear;
        private System.Windows.Forms.Panel DataPanel;
        private System.Windows.Forms.CheckBox AutoSetCheckBox;
        private System.Windows.Forms.Panel BottomPanel;
        private System.Windows.Forms.LinkLabel SetCheckNumberCellLinkLabel;
        private System.Windows.Forms.LinkLabel SetPassRateCellLinkLabel;
        private System.Windows.Forms.LinkLabel SetPassNumberCellLinkLabel;
        private System.Windows.Forms.LinkLabel ClearLinkLabel;
        private System.Windows.Forms.LinkLabel SelectAllLinkLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox AveragePassRatePositionTextBox;
        private System.Windows.Forms.LinkLabel GetAveragePassRatePositionLinkLabel;
        private System.Windows.Forms.LinkLabel ClearAveragePassRatePositionLinkLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.LinkLabel GetJianProjectNameLinkLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_RandomArea;
        private System.Windows.Forms.DataGridViewCheckBoxColumn GridView_LimitedMinValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_AllowMinValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_AllowMaxValue;
        private System.Windows.Forms.DataGridViewCheckBoxColumn GridView_LimitedManValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_OverweightMultiples;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_JianProjectName;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_CheckNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_PassNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn GridView_PassRate;
    }
}
