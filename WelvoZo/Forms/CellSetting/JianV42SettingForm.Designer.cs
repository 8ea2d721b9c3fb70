namespace WelvoZo.Forms.CellSetting
{
    partial class JianV42SettingForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.DataPanel = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.PartPanel = new System.Windows.Forms.Panel();
            this.PartSettingGridView = new System.Windows.Forms.DataGridView();
            this.PartSettingGridView_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PartSettingGridView_Unit = new SyroRex.WinForm.UserControls.DataGridViewComboEditBoxColumn();
            this.PartTopPanel = new System.Windows.Forms.Panel();
            this.DeletePartlinkLabel = new System.Windows.Forms.LinkLabel();
            this.AddPartLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label9 = new System.Windows.Forms.Label();
            this.ProjectPanel = new System.Windows.Forms.Panel();
            this.ProjectGridView = new System.Windows.Forms.DataGridView();
            this.ProjectTopPanel = new System.Windows.Forms.Panel();
            this.GetNumberLinkLabel = new System.Windows.Forms.LinkLabel();
            this.AddCommonProjectsLinkLabel = new System.Windows.Forms.LinkLabel();
            this.AddPrimaryProjectsLinkLabel = new System.Windows.Forms.LinkLabel();
            this.AutoFillRandomlinkLabel = new System.Windows.Forms.LinkLabel();
            this.BatchSetNumberlinkLabel = new System.Windows.Forms.LinkLabel();
            this.BatchSetlinkLabel = new System.Windows.Forms.LinkLabel();
            this.PartNameLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.getPassAmountColumnlinkLabel = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.PassAmountColumnTextBox = new System.Windows.Forms.TextBox();
            this.getCheckResultColumnlinkLabel = new System.Windows.Forms.LinkLabel();
            this.getCheckRecordColumnlinkLabel = new System.Windows.Forms.LinkLabel();
            this.getCheckAmountColumnlinkLabel = new System.Windows.Forms.LinkLabel();
            this.getMinColumnlinkLabel = new System.Windows.Forms.LinkLabel();
            this.getCapcityPositionlinkLabel = new System.Windows.Forms.LinkLabel();
            this.getTotallinkLabel = new System.Windows.Forms.LinkLabel();
            this.hasTotalcheckBox = new System.Windows.Forms.CheckBox();
            this.GetCollinkLabel = new System.Windows.Forms.LinkLabel();
            this.SaveButton = new System.Windows.Forms.Button();
            this.ClearButton = new System.Windows.Forms.Button();
            this.splitLable1 = new System.Windows.Forms.Label();
            this.SamplingColumnLabel = new System.Windows.Forms.Label();
            this.SamplingColumnTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.CheckResultColumnTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.CheckRecordColumnTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.CheckAmountColumnTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.MinCheckAmountColumnTextBox = new System.Windows.Forms.TextBox();
            this.CapacityPositionTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ProjectGridView_RowNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_Number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_TotalSetting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_CheckAmountSetting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_RandomSetting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_RandomArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_MultiRandomSetting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataPanel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.PartPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PartSettingGridView)).BeginInit();
            this.PartTopPanel.SuspendLayout();
            this.ProjectPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProjectGridView)).BeginInit();
            this.ProjectTopPanel.SuspendLayout();
            this.TopPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DataPanel
            // 
            this.DataPanel.Controls.Add(this.splitContainer1);
            this.DataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataPanel.Location = new System.Drawing.Point(0, 37);
            this.DataPanel.Name = "DataPanel";
            this.DataPanel.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.DataPanel.Size = new System.Drawing.Size(1184, 329);
            this.DataPanel.TabIndex = 14;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(5, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.PartPanel);
            this.splitContainer1.Panel2.Controls.Add(this.ProjectPanel);
            this.splitContainer1.Size = new System.Drawing.Size(1174, 324);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 3;
            // 
            // PartPanel
            // 
            this.PartPanel.Controls.Add(this.PartSettingGridView);
            this.PartPanel.Controls.Add(this.PartTopPanel);
            this.PartPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PartPanel.Location = new System.Drawing.Point(0, 0);
            this.PartPanel.Margin = new System.Windows.Forms.Padding(0);
            this.PartPanel.Name = "PartPanel";
            this.PartPanel.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.PartPanel.Size = new System.Drawing.Size(250, 324);
            this.PartPanel.TabIndex = 1;
            // 
            // PartSettingGridView
            // 
            this.PartSettingGridView.AllowUserToAddRows = false;
            this.PartSettingGridView.AllowUserToDeleteRows = false;
            this.PartSettingGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.PartSettingGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PartSettingGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.PartSettingGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.PartSettingGridView.ColumnHeadersHeight = 24;
            this.PartSettingGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.PartSettingGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PartSettingGridView_Name,
            this.PartSettingGridView_Unit});
            this.PartSettingGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PartSettingGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.PartSettingGridView.EnableHeadersVisualStyles = false;
            this.PartSettingGridView.Location = new System.Drawing.Point(0, 27);
            this.PartSettingGridView.Name = "PartSettingGridView";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.PartSettingGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.PartSettingGridView.RowHeadersWidth = 21;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.PartSettingGridView.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.PartSettingGridView.RowTemplate.Height = 24;
            this.PartSettingGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.PartSettingGridView.Size = new System.Drawing.Size(245, 297);
            this.PartSettingGridView.TabIndex = 1;
            this.PartSettingGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.PartSettingGridView_CellEndEdit);
            this.PartSettingGridView.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.PartSettingGridView_CellStateChanged);
            this.PartSettingGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.PartSettingGridView_CellValueChanged);
            this.PartSettingGridView.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.PartSettingGridView_RowStateChanged);
            this.PartSettingGridView.SelectionChanged += new System.EventHandler(this.PartSettingGridView_SelectionChanged);
            // 
            // PartSettingGridView_Name
            // 
            this.PartSettingGridView_Name.DataPropertyName = "Name";
            this.PartSettingGridView_Name.HeaderText = "名称";
            this.PartSettingGridView_Name.Name = "PartSettingGridView_Name";
            this.PartSettingGridView_Name.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // PartSettingGridView_Unit
            // 
            this.PartSettingGridView_Unit.DataPropertyName = "Unit";
            this.PartSettingGridView_Unit.HeaderText = "单位";
            this.PartSettingGridView_Unit.Name = "PartSettingGridView_Unit";
            this.PartSettingGridView_Unit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.PartSettingGridView_Unit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // PartTopPanel
            // 
            this.PartTopPanel.Controls.Add(this.DeletePartlinkLabel);
            this.PartTopPanel.Controls.Add(this.AddPartLinkLabel);
            this.PartTopPanel.Controls.Add(this.label9);
            this.PartTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.PartTopPanel.Location = new System.Drawing.Point(0, 0);
            this.PartTopPanel.Name = "PartTopPanel";
            this.PartTopPanel.Size = new System.Drawing.Size(245, 27);
            this.PartTopPanel.TabIndex = 2;
            // 
            // DeletePartlinkLabel
            // 
            this.DeletePartlinkLabel.AutoSize = true;
            this.DeletePartlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.DeletePartlinkLabel.Location = new System.Drawing.Point(126, 7);
            this.DeletePartlinkLabel.Name = "DeletePartlinkLabel";
            this.DeletePartlinkLabel.Size = new System.Drawing.Size(77, 12);
            this.DeletePartlinkLabel.TabIndex = 16;
            this.DeletePartlinkLabel.TabStop = true;
            this.DeletePartlinkLabel.Text = "删除选中部位";
            this.DeletePartlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DeletePartlinkLabel_LinkClicked);
            // 
            // AddPartLinkLabel
            // 
            this.AddPartLinkLabel.AutoSize = true;
            this.AddPartLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.AddPartLinkLabel.Location = new System.Drawing.Point(63, 8);
            this.AddPartLinkLabel.Name = "AddPartLinkLabel";
            this.AddPartLinkLabel.Size = new System.Drawing.Size(53, 12);
            this.AddPartLinkLabel.TabIndex = 15;
            this.AddPartLinkLabel.TabStop = true;
            this.AddPartLinkLabel.Text = "新建部位";
            this.AddPartLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AddPartLinkLabel_LinkClicked);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(0, 7);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(57, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "容量设置";
            // 
            // ProjectPanel
            // 
            this.ProjectPanel.Controls.Add(this.ProjectGridView);
            this.ProjectPanel.Controls.Add(this.ProjectTopPanel);
            this.ProjectPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProjectPanel.Location = new System.Drawing.Point(0, 0);
            this.ProjectPanel.Name = "ProjectPanel";
            this.ProjectPanel.Size = new System.Drawing.Size(920, 324);
            this.ProjectPanel.TabIndex = 2;
            // 
            // ProjectGridView
            // 
            this.ProjectGridView.AllowUserToAddRows = false;
            this.ProjectGridView.AllowUserToDeleteRows = false;
            this.ProjectGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ProjectGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ProjectGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ProjectGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.ProjectGridView.ColumnHeadersHeight = 24;
            this.ProjectGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ProjectGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ProjectGridView_RowNumber,
            this.ProjectGridView_Type,
            this.ProjectGridView_Name,
            this.ProjectGridView_Number,
            this.ProjectGridView_TotalSetting,
            this.ProjectGridView_CheckAmountSetting,
            this.ProjectGridView_RandomSetting,
            this.ProjectGridView_RandomArea,
            this.ProjectGridView_MultiRandomSetting});
            this.ProjectGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProjectGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.ProjectGridView.EnableHeadersVisualStyles = false;
            this.ProjectGridView.Location = new System.Drawing.Point(0, 26);
            this.ProjectGridView.Name = "ProjectGridView";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ProjectGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.ProjectGridView.RowHeadersWidth = 21;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ProjectGridView.RowsDefaultCellStyle = dataGridViewCellStyle6;
            this.ProjectGridView.RowTemplate.Height = 24;
            this.ProjectGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ProjectGridView.Size = new System.Drawing.Size(920, 298);
            this.ProjectGridView.TabIndex = 0;
            this.ProjectGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.ProjectGridView_CellFormatting);
            this.ProjectGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ProjectGridView_CellMouseClick);
            this.ProjectGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ProjectGridView_CellMouseDoubleClick);
            this.ProjectGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.ProjectGridView_CellValueChanged);
            this.ProjectGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProjectGridView_KeyDown);
            // 
            // ProjectTopPanel
            // 
            this.ProjectTopPanel.Controls.Add(this.GetNumberLinkLabel);
            this.ProjectTopPanel.Controls.Add(this.AddCommonProjectsLinkLabel);
            this.ProjectTopPanel.Controls.Add(this.AddPrimaryProjectsLinkLabel);
            this.ProjectTopPanel.Controls.Add(this.AutoFillRandomlinkLabel);
            this.ProjectTopPanel.Controls.Add(this.BatchSetNumberlinkLabel);
            this.ProjectTopPanel.Controls.Add(this.BatchSetlinkLabel);
            this.ProjectTopPanel.Controls.Add(this.PartNameLabel);
            this.ProjectTopPanel.Controls.Add(this.label7);
            this.ProjectTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ProjectTopPanel.Location = new System.Drawing.Point(0, 0);
            this.ProjectTopPanel.Name = "ProjectTopPanel";
            this.ProjectTopPanel.Size = new System.Drawing.Size(920, 26);
            this.ProjectTopPanel.TabIndex = 7;
            // 
            // GetNumberLinkLabel
            // 
            this.GetNumberLinkLabel.AutoSize = true;
            this.GetNumberLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetNumberLinkLabel.Location = new System.Drawing.Point(294, 11);
            this.GetNumberLinkLabel.Name = "GetNumberLinkLabel";
            this.GetNumberLinkLabel.Size = new System.Drawing.Size(89, 12);
            this.GetNumberLinkLabel.TabIndex = 96;
            this.GetNumberLinkLabel.TabStop = true;
            this.GetNumberLinkLabel.Text = "提取本列为编号";
            this.GetNumberLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetNumberLinkLabel_LinkClicked);
            // 
            // AddCommonProjectsLinkLabel
            // 
            this.AddCommonProjectsLinkLabel.AutoSize = true;
            this.AddCommonProjectsLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.AddCommonProjectsLinkLabel.Location = new System.Drawing.Point(217, 11);
            this.AddCommonProjectsLinkLabel.Name = "AddCommonProjectsLinkLabel";
            this.AddCommonProjectsLinkLabel.Size = new System.Drawing.Size(77, 12);
            this.AddCommonProjectsLinkLabel.TabIndex = 95;
            this.AddCommonProjectsLinkLabel.TabStop = true;
            this.AddCommonProjectsLinkLabel.Text = "添加一般项目";
            this.AddCommonProjectsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AddCommonProjectsLinkLabel_LinkClicked);
            // 
            // AddPrimaryProjectsLinkLabel
            // 
            this.AddPrimaryProjectsLinkLabel.AutoSize = true;
            this.AddPrimaryProjectsLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.AddPrimaryProjectsLinkLabel.Location = new System.Drawing.Point(140, 11);
            this.AddPrimaryProjectsLinkLabel.Name = "AddPrimaryProjectsLinkLabel";
            this.AddPrimaryProjectsLinkLabel.Size = new System.Drawing.Size(77, 12);
            this.AddPrimaryProjectsLinkLabel.TabIndex = 94;
            this.AddPrimaryProjectsLinkLabel.TabStop = true;
            this.AddPrimaryProjectsLinkLabel.Text = "添加主控项目";
            this.AddPrimaryProjectsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AddPrimaryProjectsLinkLabel_LinkClicked);
            // 
            // AutoFillRandomlinkLabel
            // 
            this.AutoFillRandomlinkLabel.AutoSize = true;
            this.AutoFillRandomlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.AutoFillRandomlinkLabel.Location = new System.Drawing.Point(503, 11);
            this.AutoFillRandomlinkLabel.Name = "AutoFillRandomlinkLabel";
            this.AutoFillRandomlinkLabel.Size = new System.Drawing.Size(89, 12);
            this.AutoFillRandomlinkLabel.TabIndex = 90;
            this.AutoFillRandomlinkLabel.TabStop = true;
            this.AutoFillRandomlinkLabel.Text = "自动填充偏差值";
            this.AutoFillRandomlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AutoFillRandomlinkLabel_LinkClicked);
            // 
            // BatchSetNumberlinkLabel
            // 
            this.BatchSetNumberlinkLabel.AutoSize = true;
            this.BatchSetNumberlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.BatchSetNumberlinkLabel.Location = new System.Drawing.Point(397, 11);
            this.BatchSetNumberlinkLabel.Name = "BatchSetNumberlinkLabel";
            this.BatchSetNumberlinkLabel.Size = new System.Drawing.Size(53, 12);
            this.BatchSetNumberlinkLabel.TabIndex = 93;
            this.BatchSetNumberlinkLabel.TabStop = true;
            this.BatchSetNumberlinkLabel.Text = "批量编号";
            this.BatchSetNumberlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.BatchSetNumberlinkLabel_LinkClicked);
            // 
            // BatchSetlinkLabel
            // 
            this.BatchSetlinkLabel.AutoSize = true;
            this.BatchSetlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.BatchSetlinkLabel.Location = new System.Drawing.Point(450, 11);
            this.BatchSetlinkLabel.Name = "BatchSetlinkLabel";
            this.BatchSetlinkLabel.Size = new System.Drawing.Size(53, 12);
            this.BatchSetlinkLabel.TabIndex = 93;
            this.BatchSetlinkLabel.TabStop = true;
            this.BatchSetlinkLabel.Text = "批量设置";
            this.BatchSetlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.BatchSetlinkLabel_LinkClicked);
            // 
            // PartNameLabel
            // 
            this.PartNameLabel.AutoSize = true;
            this.PartNameLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PartNameLabel.Location = new System.Drawing.Point(62, 8);
            this.PartNameLabel.Name = "PartNameLabel";
            this.PartNameLabel.Size = new System.Drawing.Size(26, 12);
            this.PartNameLabel.TabIndex = 90;
            this.PartNameLabel.Text = "...";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(0, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 12);
            this.label7.TabIndex = 89;
            this.label7.Text = "项目设置";
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.getPassAmountColumnlinkLabel);
            this.TopPanel.Controls.Add(this.label2);
            this.TopPanel.Controls.Add(this.PassAmountColumnTextBox);
            this.TopPanel.Controls.Add(this.getCheckResultColumnlinkLabel);
            this.TopPanel.Controls.Add(this.getCheckRecordColumnlinkLabel);
            this.TopPanel.Controls.Add(this.getCheckAmountColumnlinkLabel);
            this.TopPanel.Controls.Add(this.getMinColumnlinkLabel);
            this.TopPanel.Controls.Add(this.getCapcityPositionlinkLabel);
            this.TopPanel.Controls.Add(this.getTotallinkLabel);
            this.TopPanel.Controls.Add(this.hasTotalcheckBox);
            this.TopPanel.Controls.Add(this.GetCollinkLabel);
            this.TopPanel.Controls.Add(this.SaveButton);
            this.TopPanel.Controls.Add(this.ClearButton);
            this.TopPanel.Controls.Add(this.splitLable1);
            this.TopPanel.Controls.Add(this.SamplingColumnLabel);
            this.TopPanel.Controls.Add(this.SamplingColumnTextBox);
            this.TopPanel.Controls.Add(this.label6);
            this.TopPanel.Controls.Add(this.CheckResultColumnTextBox);
            this.TopPanel.Controls.Add(this.label5);
            this.TopPanel.Controls.Add(this.CheckRecordColumnTextBox);
            this.TopPanel.Controls.Add(this.label4);
            this.TopPanel.Controls.Add(this.CheckAmountColumnTextBox);
            this.TopPanel.Controls.Add(this.label3);
            this.TopPanel.Controls.Add(this.MinCheckAmountColumnTextBox);
            this.TopPanel.Controls.Add(this.CapacityPositionTextBox);
            this.TopPanel.Controls.Add(this.label1);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(1184, 37);
            this.TopPanel.TabIndex = 13;
            // 
            // getPassAmountColumnlinkLabel
            // 
            this.getPassAmountColumnlinkLabel.AutoSize = true;
            this.getPassAmountColumnlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.getPassAmountColumnlinkLabel.Location = new System.Drawing.Point(672, 13);
            this.getPassAmountColumnlinkLabel.Name = "getPassAmountColumnlinkLabel";
            this.getPassAmountColumnlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.getPassAmountColumnlinkLabel.TabIndex = 95;
            this.getPassAmountColumnlinkLabel.TabStop = true;
            this.getPassAmountColumnlinkLabel.Text = "获取";
            this.getPassAmountColumnlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.getPassAmountColumnlinkLabel_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(591, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 94;
            this.label2.Text = "合格列";
            // 
            // PassAmountColumnTextBox
            // 
            this.PassAmountColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PassAmountColumnTextBox.Location = new System.Drawing.Point(637, 10);
            this.PassAmountColumnTextBox.Name = "PassAmountColumnTextBox";
            this.PassAmountColumnTextBox.ReadOnly = true;
            this.PassAmountColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.PassAmountColumnTextBox.TabIndex = 93;
            // 
            // getCheckResultColumnlinkLabel
            // 
            this.getCheckResultColumnlinkLabel.AutoSize = true;
            this.getCheckResultColumnlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.getCheckResultColumnlinkLabel.Location = new System.Drawing.Point(560, 13);
            this.getCheckResultColumnlinkLabel.Name = "getCheckResultColumnlinkLabel";
            this.getCheckResultColumnlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.getCheckResultColumnlinkLabel.TabIndex = 92;
            this.getCheckResultColumnlinkLabel.TabStop = true;
            this.getCheckResultColumnlinkLabel.Text = "获取";
            this.getCheckResultColumnlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.getCheckResultColumnlinkLabel_LinkClicked);
            // 
            // getCheckRecordColumnlinkLabel
            // 
            this.getCheckRecordColumnlinkLabel.AutoSize = true;
            this.getCheckRecordColumnlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.getCheckRecordColumnlinkLabel.Location = new System.Drawing.Point(445, 13);
            this.getCheckRecordColumnlinkLabel.Name = "getCheckRecordColumnlinkLabel";
            this.getCheckRecordColumnlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.getCheckRecordColumnlinkLabel.TabIndex = 92;
            this.getCheckRecordColumnlinkLabel.TabStop = true;
            this.getCheckRecordColumnlinkLabel.Text = "获取";
            this.getCheckRecordColumnlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.getCheckRecordColumnlinkLabel_LinkClicked);
            // 
            // getCheckAmountColumnlinkLabel
            // 
            this.getCheckAmountColumnlinkLabel.AutoSize = true;
            this.getCheckAmountColumnlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.getCheckAmountColumnlinkLabel.Location = new System.Drawing.Point(330, 13);
            this.getCheckAmountColumnlinkLabel.Name = "getCheckAmountColumnlinkLabel";
            this.getCheckAmountColumnlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.getCheckAmountColumnlinkLabel.TabIndex = 92;
            this.getCheckAmountColumnlinkLabel.TabStop = true;
            this.getCheckAmountColumnlinkLabel.Text = "获取";
            this.getCheckAmountColumnlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.getCheckAmountColumnlinkLabel_LinkClicked);
            // 
            // getMinColumnlinkLabel
            // 
            this.getMinColumnlinkLabel.AutoSize = true;
            this.getMinColumnlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.getMinColumnlinkLabel.Location = new System.Drawing.Point(215, 13);
            this.getMinColumnlinkLabel.Name = "getMinColumnlinkLabel";
            this.getMinColumnlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.getMinColumnlinkLabel.TabIndex = 92;
            this.getMinColumnlinkLabel.TabStop = true;
            this.getMinColumnlinkLabel.Text = "获取";
            this.getMinColumnlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.getMinColumnlinkLabel_LinkClicked);
            // 
            // getCapcityPositionlinkLabel
            // 
            this.getCapcityPositionlinkLabel.AutoSize = true;
            this.getCapcityPositionlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.getCapcityPositionlinkLabel.Location = new System.Drawing.Point(100, 13);
            this.getCapcityPositionlinkLabel.Name = "getCapcityPositionlinkLabel";
            this.getCapcityPositionlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.getCapcityPositionlinkLabel.TabIndex = 92;
            this.getCapcityPositionlinkLabel.TabStop = true;
            this.getCapcityPositionlinkLabel.Text = "获取";
            this.getCapcityPositionlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.getCapcityPositionlinkLabel_LinkClicked);
            // 
            // getTotallinkLabel
            // 
            this.getTotallinkLabel.AutoSize = true;
            this.getTotallinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.getTotallinkLabel.Location = new System.Drawing.Point(806, 13);
            this.getTotallinkLabel.Name = "getTotallinkLabel";
            this.getTotallinkLabel.Size = new System.Drawing.Size(29, 12);
            this.getTotallinkLabel.TabIndex = 91;
            this.getTotallinkLabel.TabStop = true;
            this.getTotallinkLabel.Text = "获取";
            this.getTotallinkLabel.Visible = false;
            this.getTotallinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.getTotallinkLabel_LinkClicked);
            // 
            // hasTotalcheckBox
            // 
            this.hasTotalcheckBox.AutoSize = true;
            this.hasTotalcheckBox.Location = new System.Drawing.Point(751, 12);
            this.hasTotalcheckBox.Name = "hasTotalcheckBox";
            this.hasTotalcheckBox.Size = new System.Drawing.Size(15, 14);
            this.hasTotalcheckBox.TabIndex = 90;
            this.hasTotalcheckBox.UseVisualStyleBackColor = true;
            this.hasTotalcheckBox.CheckedChanged += new System.EventHandler(this.hasTotalcheckBox_CheckedChanged);
            // 
            // GetCollinkLabel
            // 
            this.GetCollinkLabel.AutoSize = true;
            this.GetCollinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetCollinkLabel.Location = new System.Drawing.Point(852, 14);
            this.GetCollinkLabel.Name = "GetCollinkLabel";
            this.GetCollinkLabel.Size = new System.Drawing.Size(65, 12);
            this.GetCollinkLabel.TabIndex = 89;
            this.GetCollinkLabel.TabStop = true;
            this.GetCollinkLabel.Text = "获取所有列";
            this.GetCollinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetCollinkLabel_LinkClicked);
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.SaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SaveButton.ForeColor = System.Drawing.Color.White;
            this.SaveButton.Location = new System.Drawing.Point(1117, 6);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(63, 26);
            this.SaveButton.TabIndex = 10;
            this.SaveButton.Text = "保存设置";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // ClearButton
            // 
            this.ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ClearButton.BackColor = System.Drawing.Color.DarkGray;
            this.ClearButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ClearButton.ForeColor = System.Drawing.Color.Black;
            this.ClearButton.Location = new System.Drawing.Point(1048, 6);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new System.Drawing.Size(63, 26);
            this.ClearButton.TabIndex = 88;
            this.ClearButton.Text = "清空设置";
            this.ClearButton.UseVisualStyleBackColor = false;
            this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // splitLable1
            // 
            this.splitLable1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitLable1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitLable1.Location = new System.Drawing.Point(0, 35);
            this.splitLable1.Name = "splitLable1";
            this.splitLable1.Size = new System.Drawing.Size(1184, 2);
            this.splitLable1.TabIndex = 87;
            this.splitLable1.Text = " ";
            // 
            // SamplingColumnLabel
            // 
            this.SamplingColumnLabel.AutoSize = true;
            this.SamplingColumnLabel.Location = new System.Drawing.Point(705, 13);
            this.SamplingColumnLabel.Name = "SamplingColumnLabel";
            this.SamplingColumnLabel.Size = new System.Drawing.Size(41, 12);
            this.SamplingColumnLabel.TabIndex = 83;
            this.SamplingColumnLabel.Text = "样本列";
            // 
            // SamplingColumnTextBox
            // 
            this.SamplingColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SamplingColumnTextBox.Location = new System.Drawing.Point(771, 10);
            this.SamplingColumnTextBox.Name = "SamplingColumnTextBox";
            this.SamplingColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.SamplingColumnTextBox.TabIndex = 6;
            this.SamplingColumnTextBox.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(479, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 77;
            this.label6.Text = "结果列";
            // 
            // CheckResultColumnTextBox
            // 
            this.CheckResultColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CheckResultColumnTextBox.Location = new System.Drawing.Point(525, 10);
            this.CheckResultColumnTextBox.Name = "CheckResultColumnTextBox";
            this.CheckResultColumnTextBox.ReadOnly = true;
            this.CheckResultColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.CheckResultColumnTextBox.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(364, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 75;
            this.label5.Text = "记录列";
            // 
            // CheckRecordColumnTextBox
            // 
            this.CheckRecordColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CheckRecordColumnTextBox.Location = new System.Drawing.Point(410, 10);
            this.CheckRecordColumnTextBox.Name = "CheckRecordColumnTextBox";
            this.CheckRecordColumnTextBox.ReadOnly = true;
            this.CheckRecordColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.CheckRecordColumnTextBox.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(249, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 73;
            this.label4.Text = "实际列";
            // 
            // CheckAmountColumnTextBox
            // 
            this.CheckAmountColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CheckAmountColumnTextBox.Location = new System.Drawing.Point(295, 10);
            this.CheckAmountColumnTextBox.Name = "CheckAmountColumnTextBox";
            this.CheckAmountColumnTextBox.ReadOnly = true;
            this.CheckAmountColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.CheckAmountColumnTextBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(134, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 71;
            this.label3.Text = "最小列";
            // 
            // MinCheckAmountColumnTextBox
            // 
            this.MinCheckAmountColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MinCheckAmountColumnTextBox.Location = new System.Drawing.Point(180, 10);
            this.MinCheckAmountColumnTextBox.Name = "MinCheckAmountColumnTextBox";
            this.MinCheckAmountColumnTextBox.ReadOnly = true;
            this.MinCheckAmountColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.MinCheckAmountColumnTextBox.TabIndex = 2;
            // 
            // CapacityPositionTextBox
            // 
            this.CapacityPositionTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CapacityPositionTextBox.ForeColor = System.Drawing.Color.Green;
            this.CapacityPositionTextBox.Location = new System.Drawing.Point(65, 10);
            this.CapacityPositionTextBox.Name = "CapacityPositionTextBox";
            this.CapacityPositionTextBox.ReadOnly = true;
            this.CapacityPositionTextBox.Size = new System.Drawing.Size(30, 19);
            this.CapacityPositionTextBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "容量坐标";
            // 
            // ProjectGridView_RowNumber
            // 
            this.ProjectGridView_RowNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ProjectGridView_RowNumber.DefaultCellStyle = dataGridViewCellStyle7;
            this.ProjectGridView_RowNumber.FillWeight = 77.15737F;
            this.ProjectGridView_RowNumber.HeaderText = "所在行";
            this.ProjectGridView_RowNumber.Name = "ProjectGridView_RowNumber";
            this.ProjectGridView_RowNumber.ReadOnly = true;
            this.ProjectGridView_RowNumber.Width = 50;
            // 
            // ProjectGridView_Type
            // 
            this.ProjectGridView_Type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ProjectGridView_Type.DefaultCellStyle = dataGridViewCellStyle8;
            this.ProjectGridView_Type.FillWeight = 249.7373F;
            this.ProjectGridView_Type.HeaderText = "项目类型";
            this.ProjectGridView_Type.Name = "ProjectGridView_Type";
            this.ProjectGridView_Type.ReadOnly = true;
            this.ProjectGridView_Type.Width = 80;
            // 
            // ProjectGridView_Name
            // 
            this.ProjectGridView_Name.DataPropertyName = "Name";
            this.ProjectGridView_Name.FillWeight = 99.94739F;
            this.ProjectGridView_Name.HeaderText = "项目名称";
            this.ProjectGridView_Name.Name = "ProjectGridView_Name";
            // 
            // ProjectGridView_Number
            // 
            this.ProjectGridView_Number.DataPropertyName = "Number";
            this.ProjectGridView_Number.FillWeight = 66.63159F;
            this.ProjectGridView_Number.HeaderText = "编号";
            this.ProjectGridView_Number.Name = "ProjectGridView_Number";
            // 
            // ProjectGridView_TotalSetting
            // 
            this.ProjectGridView_TotalSetting.HeaderText = "样本总数";
            this.ProjectGridView_TotalSetting.Name = "ProjectGridView_TotalSetting";
            this.ProjectGridView_TotalSetting.ReadOnly = true;
            // 
            // ProjectGridView_CheckAmountSetting
            // 
            this.ProjectGridView_CheckAmountSetting.HeaderText = "抽样数量";
            this.ProjectGridView_CheckAmountSetting.Name = "ProjectGridView_CheckAmountSetting";
            this.ProjectGridView_CheckAmountSetting.ReadOnly = true;
            // 
            // ProjectGridView_RandomSetting
            // 
            this.ProjectGridView_RandomSetting.HeaderText = "偏差值";
            this.ProjectGridView_RandomSetting.Name = "ProjectGridView_RandomSetting";
            this.ProjectGridView_RandomSetting.ReadOnly = true;
            // 
            // ProjectGridView_RandomArea
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ProjectGridView_RandomArea.DefaultCellStyle = dataGridViewCellStyle9;
            this.ProjectGridView_RandomArea.HeaderText = "附表原始记录";
            this.ProjectGridView_RandomArea.Name = "ProjectGridView_RandomArea";
            this.ProjectGridView_RandomArea.ReadOnly = true;
            // 
            // ProjectGridView_MultiRandomSetting
            // 
            this.ProjectGridView_MultiRandomSetting.HeaderText = "多组偏差值";
            this.ProjectGridView_MultiRandomSetting.Name = "ProjectGridView_MultiRandomSetting";
            this.ProjectGridView_MultiRandomSetting.ReadOnly = true;
            // 
            // JianV42SettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 366);
            this.Controls.Add(this.DataPanel);
            this.Controls.Add(this.TopPanel);
            this.MinimizeBox = false;
            this.Name = "JianV42SettingForm";
            this.ShowIcon = false;
            this.Text = "检验批设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JianV42SettingForm_FormClosing);
            this.Load += new System.EventHandler(this.JianV42SettingForm_Load);
            this.Shown += new System.EventHandler(this.JianV42SettingForm_Shown);
            this.DataPanel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.PartPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PartSettingGridView)).EndInit();
            this.PartTopPanel.ResumeLayout(false);
            this.PartTopPanel.PerformLayout();
            this.ProjectPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProjectGridView)).EndInit();
            this.ProjectTopPanel.ResumeLayout(false);
            this.ProjectTopPanel.PerformLayout();
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel DataPanel;
        private System.Windows.Forms.Panel PartPanel;
        private System.Windows.Forms.DataGridView PartSettingGridView;
        private System.Windows.Forms.Panel PartTopPanel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel ProjectPanel;
        private System.Windows.Forms.DataGridView ProjectGridView;
        private System.Windows.Forms.Panel ProjectTopPanel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button ClearButton;
        private System.Windows.Forms.Label splitLable1;
        private System.Windows.Forms.Label SamplingColumnLabel;
        private System.Windows.Forms.TextBox SamplingColumnTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox CheckResultColumnTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox CheckRecordColumnTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox CheckAmountColumnTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox MinCheckAmountColumnTextBox;
        private System.Windows.Forms.TextBox CapacityPositionTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label PartNameLabel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.LinkLabel AddPartLinkLabel;
        private System.Windows.Forms.LinkLabel DeletePartlinkLabel;
        private System.Windows.Forms.LinkLabel BatchSetlinkLabel;
        private System.Windows.Forms.LinkLabel GetCollinkLabel;
        private System.Windows.Forms.LinkLabel AutoFillRandomlinkLabel;
        private System.Windows.Forms.CheckBox hasTotalcheckBox;
        private System.Windows.Forms.LinkLabel getTotallinkLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn PartSettingGridView_Name;
        private SyroRex.WinForm.UserControls.DataGridViewComboEditBoxColumn PartSettingGridView_Unit;
        private System.Windows.Forms.LinkLabel getCapcityPositionlinkLabel;
        private System.Windows.Forms.LinkLabel getCheckResultColumnlinkLabel;
        private System.Windows.Forms.LinkLabel getCheckRecordColumnlinkLabel;
        private System.Windows.Forms.LinkLabel getCheckAmountColumnlinkLabel;
        private System.Windows.Forms.LinkLabel getMinColumnlinkLabel;
        private System.Windows.Forms.LinkLabel BatchSetNumberlinkLabel;
        private System.Windows.Forms.LinkLabel AddCommonProjectsLinkLabel;
        private System.Windows.Forms.LinkLabel AddPrimaryProjectsLinkLabel;
        private System.Windows.Forms.LinkLabel GetNumberLinkLabel;
        private System.Windows.Forms.LinkLabel getPassAmountColumnlinkLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox PassAmountColumnTextBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_RowNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_Number;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_TotalSetting;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_CheckAmountSetting;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_RandomSetting;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_RandomArea;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_MultiRandomSetting;
    }
}
