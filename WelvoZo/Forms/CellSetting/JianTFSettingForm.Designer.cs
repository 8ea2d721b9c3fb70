namespace WelvoZo.Forms.CellSetting
{
    partial class JianTFSettingForm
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

        #region Windows 窗体设计器生成的代码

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
            this.ProjectGridView_RowNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_Number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_IsFull = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_ResultFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_RandomSetting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectGridView_Relation = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ProjectTopPanel = new System.Windows.Forms.Panel();
            this.BatchRelationlinkLabel = new System.Windows.Forms.LinkLabel();
            this.GetNumberLinkLabel = new System.Windows.Forms.LinkLabel();
            this.AddCommonProjectsLinkLabel = new System.Windows.Forms.LinkLabel();
            this.AddPrimaryProjectsLinkLabel = new System.Windows.Forms.LinkLabel();
            this.BatchSetNumberlinkLabel = new System.Windows.Forms.LinkLabel();
            this.BatchSetlinkLabel = new System.Windows.Forms.LinkLabel();
            this.PartNameLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.GetCollinkLabel = new System.Windows.Forms.LinkLabel();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.GetMinCheckAmountColumnlinkLabel = new System.Windows.Forms.LinkLabel();
            this.label10 = new System.Windows.Forms.Label();
            this.MinCheckAmountColumnTextBox = new System.Windows.Forms.TextBox();
            this.GetCheckAmountTotalColumnLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label8 = new System.Windows.Forms.Label();
            this.CheckAmountTotalColumnTextBox = new System.Windows.Forms.TextBox();
            this.GetAmountTotalColumnLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.AmountTotalColumnTextBox = new System.Windows.Forms.TextBox();
            this.GetResultColumnlinkLabel = new System.Windows.Forms.LinkLabel();
            this.GetRecordColumnlinkLabel = new System.Windows.Forms.LinkLabel();
            this.GetCheckAmountColumnlinkLabel = new System.Windows.Forms.LinkLabel();
            this.GetUnqualifiedAmountColumnLinkLabel = new System.Windows.Forms.LinkLabel();
            this.GetCapcityPositionlinkLabel = new System.Windows.Forms.LinkLabel();
            this.GetAmountColumnLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SaveButton = new System.Windows.Forms.Button();
            this.ClearButton = new System.Windows.Forms.Button();
            this.splitLable1 = new System.Windows.Forms.Label();
            this.SamplingColumnLabel = new System.Windows.Forms.Label();
            this.AmountColumnTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ResultColumnTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.RecordColumnTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.CheckAmountColumnTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.UnqualifiedAmountColumnTextBox = new System.Windows.Forms.TextBox();
            this.CapacityPositionTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.GetCollink2Label = new System.Windows.Forms.LinkLabel();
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
            this.DataPanel.Location = new System.Drawing.Point(0, 56);
            this.DataPanel.Name = "DataPanel";
            this.DataPanel.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.DataPanel.Size = new System.Drawing.Size(1076, 405);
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
            this.splitContainer1.Size = new System.Drawing.Size(1066, 400);
            this.splitContainer1.SplitterDistance = 260;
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
            this.PartPanel.Size = new System.Drawing.Size(260, 400);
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
            this.PartSettingGridView.Size = new System.Drawing.Size(255, 373);
            this.PartSettingGridView.TabIndex = 1;
            this.PartSettingGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.PartSettingGridView_CellEndEdit);
            this.PartSettingGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.PartSettingGridView_CellFormatting);
            this.PartSettingGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.PartSettingGridView_CellValidating);
            this.PartSettingGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.PartSettingGridView_CellValueChanged);
            this.PartSettingGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.PartSettingGridView_RowEnter);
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
            this.PartTopPanel.Size = new System.Drawing.Size(255, 27);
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
            this.ProjectPanel.Size = new System.Drawing.Size(802, 400);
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
            this.ProjectGridView_IsFull,
            this.ProjectGridView_ResultFormat,
            this.ProjectGridView_RandomSetting,
            this.ProjectGridView_Relation});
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
            this.ProjectGridView.Size = new System.Drawing.Size(802, 374);
            this.ProjectGridView.TabIndex = 0;
            this.ProjectGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ProjectGridView_CellContentClick);
            this.ProjectGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.ProjectGridView_CellFormatting);
            this.ProjectGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ProjectGridView_CellMouseClick);
            this.ProjectGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ProjectGridView_CellMouseDoubleClick);
            this.ProjectGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.ProjectGridView_CellValueChanged);
            this.ProjectGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProjectGridView_KeyDown);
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
            // ProjectGridView_IsFull
            // 
            this.ProjectGridView_IsFull.HeaderText = "抽样方案";
            this.ProjectGridView_IsFull.Name = "ProjectGridView_IsFull";
            this.ProjectGridView_IsFull.ReadOnly = true;
            // 
            // ProjectGridView_ResultFormat
            // 
            this.ProjectGridView_ResultFormat.HeaderText = "评判结果";
            this.ProjectGridView_ResultFormat.Name = "ProjectGridView_ResultFormat";
            this.ProjectGridView_ResultFormat.ReadOnly = true;
            // 
            // ProjectGridView_RandomSetting
            // 
            this.ProjectGridView_RandomSetting.HeaderText = "随机数";
            this.ProjectGridView_RandomSetting.Name = "ProjectGridView_RandomSetting";
            this.ProjectGridView_RandomSetting.ReadOnly = true;
            // 
            // ProjectGridView_Relation
            // 
            this.ProjectGridView_Relation.HeaderText = "关联";
            this.ProjectGridView_Relation.Name = "ProjectGridView_Relation";
            // 
            // ProjectTopPanel
            // 
            this.ProjectTopPanel.Controls.Add(this.GetCollink2Label);
            this.ProjectTopPanel.Controls.Add(this.BatchRelationlinkLabel);
            this.ProjectTopPanel.Controls.Add(this.GetNumberLinkLabel);
            this.ProjectTopPanel.Controls.Add(this.AddCommonProjectsLinkLabel);
            this.ProjectTopPanel.Controls.Add(this.AddPrimaryProjectsLinkLabel);
            this.ProjectTopPanel.Controls.Add(this.BatchSetNumberlinkLabel);
            this.ProjectTopPanel.Controls.Add(this.BatchSetlinkLabel);
            this.ProjectTopPanel.Controls.Add(this.PartNameLabel);
            this.ProjectTopPanel.Controls.Add(this.label7);
            this.ProjectTopPanel.Controls.Add(this.GetCollinkLabel);
            this.ProjectTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ProjectTopPanel.Location = new System.Drawing.Point(0, 0);
            this.ProjectTopPanel.Name = "ProjectTopPanel";
            this.ProjectTopPanel.Size = new System.Drawing.Size(802, 26);
            this.ProjectTopPanel.TabIndex = 7;
            // 
            // BatchRelationlinkLabel
            // 
            this.BatchRelationlinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BatchRelationlinkLabel.AutoSize = true;
            this.BatchRelationlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.BatchRelationlinkLabel.Location = new System.Drawing.Point(588, 11);
            this.BatchRelationlinkLabel.Name = "BatchRelationlinkLabel";
            this.BatchRelationlinkLabel.Size = new System.Drawing.Size(53, 12);
            this.BatchRelationlinkLabel.TabIndex = 97;
            this.BatchRelationlinkLabel.TabStop = true;
            this.BatchRelationlinkLabel.Text = "批量关联";
            this.BatchRelationlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.BatchRelationlinkLabel_LinkClicked);
            // 
            // GetNumberLinkLabel
            // 
            this.GetNumberLinkLabel.AutoSize = true;
            this.GetNumberLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetNumberLinkLabel.Location = new System.Drawing.Point(298, 11);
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
            this.AddCommonProjectsLinkLabel.Location = new System.Drawing.Point(210, 11);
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
            this.AddPrimaryProjectsLinkLabel.Location = new System.Drawing.Point(123, 11);
            this.AddPrimaryProjectsLinkLabel.Name = "AddPrimaryProjectsLinkLabel";
            this.AddPrimaryProjectsLinkLabel.Size = new System.Drawing.Size(77, 12);
            this.AddPrimaryProjectsLinkLabel.TabIndex = 94;
            this.AddPrimaryProjectsLinkLabel.TabStop = true;
            this.AddPrimaryProjectsLinkLabel.Text = "添加主控项目";
            this.AddPrimaryProjectsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AddPrimaryProjectsLinkLabel_LinkClicked);
            // 
            // BatchSetNumberlinkLabel
            // 
            this.BatchSetNumberlinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BatchSetNumberlinkLabel.AutoSize = true;
            this.BatchSetNumberlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.BatchSetNumberlinkLabel.Location = new System.Drawing.Point(470, 11);
            this.BatchSetNumberlinkLabel.Name = "BatchSetNumberlinkLabel";
            this.BatchSetNumberlinkLabel.Size = new System.Drawing.Size(53, 12);
            this.BatchSetNumberlinkLabel.TabIndex = 93;
            this.BatchSetNumberlinkLabel.TabStop = true;
            this.BatchSetNumberlinkLabel.Text = "批量编号";
            this.BatchSetNumberlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.BatchSetNumberlinkLabel_LinkClicked);
            // 
            // BatchSetlinkLabel
            // 
            this.BatchSetlinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BatchSetlinkLabel.AutoSize = true;
            this.BatchSetlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.BatchSetlinkLabel.Location = new System.Drawing.Point(529, 11);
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
            this.PartNameLabel.Location = new System.Drawing.Point(65, 8);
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
            // GetCollinkLabel
            // 
            this.GetCollinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.GetCollinkLabel.AutoSize = true;
            this.GetCollinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetCollinkLabel.Location = new System.Drawing.Point(645, 11);
            this.GetCollinkLabel.Name = "GetCollinkLabel";
            this.GetCollinkLabel.Size = new System.Drawing.Size(65, 12);
            this.GetCollinkLabel.TabIndex = 89;
            this.GetCollinkLabel.TabStop = true;
            this.GetCollinkLabel.Text = "获取所有列";
            this.GetCollinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetCollinkLabel_LinkClicked);
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.GetMinCheckAmountColumnlinkLabel);
            this.TopPanel.Controls.Add(this.label10);
            this.TopPanel.Controls.Add(this.MinCheckAmountColumnTextBox);
            this.TopPanel.Controls.Add(this.GetCheckAmountTotalColumnLinkLabel);
            this.TopPanel.Controls.Add(this.label8);
            this.TopPanel.Controls.Add(this.CheckAmountTotalColumnTextBox);
            this.TopPanel.Controls.Add(this.GetAmountTotalColumnLinkLabel);
            this.TopPanel.Controls.Add(this.label2);
            this.TopPanel.Controls.Add(this.AmountTotalColumnTextBox);
            this.TopPanel.Controls.Add(this.GetResultColumnlinkLabel);
            this.TopPanel.Controls.Add(this.GetRecordColumnlinkLabel);
            this.TopPanel.Controls.Add(this.GetCheckAmountColumnlinkLabel);
            this.TopPanel.Controls.Add(this.GetUnqualifiedAmountColumnLinkLabel);
            this.TopPanel.Controls.Add(this.GetCapcityPositionlinkLabel);
            this.TopPanel.Controls.Add(this.GetAmountColumnLinkLabel);
            this.TopPanel.Controls.Add(this.SaveButton);
            this.TopPanel.Controls.Add(this.ClearButton);
            this.TopPanel.Controls.Add(this.splitLable1);
            this.TopPanel.Controls.Add(this.SamplingColumnLabel);
            this.TopPanel.Controls.Add(this.AmountColumnTextBox);
            this.TopPanel.Controls.Add(this.label6);
            this.TopPanel.Controls.Add(this.ResultColumnTextBox);
            this.TopPanel.Controls.Add(this.label5);
            this.TopPanel.Controls.Add(this.RecordColumnTextBox);
            this.TopPanel.Controls.Add(this.label4);
            this.TopPanel.Controls.Add(this.CheckAmountColumnTextBox);
            this.TopPanel.Controls.Add(this.label3);
            this.TopPanel.Controls.Add(this.UnqualifiedAmountColumnTextBox);
            this.TopPanel.Controls.Add(this.CapacityPositionTextBox);
            this.TopPanel.Controls.Add(this.label1);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(1076, 56);
            this.TopPanel.TabIndex = 13;
            // 
            // GetMinCheckAmountColumnlinkLabel
            // 
            this.GetMinCheckAmountColumnlinkLabel.AutoSize = true;
            this.GetMinCheckAmountColumnlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetMinCheckAmountColumnlinkLabel.Location = new System.Drawing.Point(697, 31);
            this.GetMinCheckAmountColumnlinkLabel.Name = "GetMinCheckAmountColumnlinkLabel";
            this.GetMinCheckAmountColumnlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.GetMinCheckAmountColumnlinkLabel.TabIndex = 101;
            this.GetMinCheckAmountColumnlinkLabel.TabStop = true;
            this.GetMinCheckAmountColumnlinkLabel.Text = "获取";
            this.GetMinCheckAmountColumnlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetMinCheckAmountColumnlinkLabel_LinkClicked);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(659, 13);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 12);
            this.label10.TabIndex = 100;
            this.label10.Text = "最小列";
            // 
            // MinCheckAmountColumnTextBox
            // 
            this.MinCheckAmountColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MinCheckAmountColumnTextBox.Location = new System.Drawing.Point(661, 29);
            this.MinCheckAmountColumnTextBox.Name = "MinCheckAmountColumnTextBox";
            this.MinCheckAmountColumnTextBox.ReadOnly = true;
            this.MinCheckAmountColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.MinCheckAmountColumnTextBox.TabIndex = 99;
            // 
            // GetCheckAmountTotalColumnLinkLabel
            // 
            this.GetCheckAmountTotalColumnLinkLabel.AutoSize = true;
            this.GetCheckAmountTotalColumnLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetCheckAmountTotalColumnLinkLabel.Location = new System.Drawing.Point(447, 31);
            this.GetCheckAmountTotalColumnLinkLabel.Name = "GetCheckAmountTotalColumnLinkLabel";
            this.GetCheckAmountTotalColumnLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.GetCheckAmountTotalColumnLinkLabel.TabIndex = 98;
            this.GetCheckAmountTotalColumnLinkLabel.TabStop = true;
            this.GetCheckAmountTotalColumnLinkLabel.Text = "获取";
            this.GetCheckAmountTotalColumnLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetCheckAmountTotalColumnLinkLabel_LinkClicked);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(410, 13);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 97;
            this.label8.Text = "抽样汇总列";
            // 
            // CheckAmountTotalColumnTextBox
            // 
            this.CheckAmountTotalColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CheckAmountTotalColumnTextBox.Location = new System.Drawing.Point(412, 28);
            this.CheckAmountTotalColumnTextBox.Name = "CheckAmountTotalColumnTextBox";
            this.CheckAmountTotalColumnTextBox.ReadOnly = true;
            this.CheckAmountTotalColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.CheckAmountTotalColumnTextBox.TabIndex = 96;
            // 
            // GetAmountTotalColumnLinkLabel
            // 
            this.GetAmountTotalColumnLinkLabel.AutoSize = true;
            this.GetAmountTotalColumnLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetAmountTotalColumnLinkLabel.Location = new System.Drawing.Point(357, 31);
            this.GetAmountTotalColumnLinkLabel.Name = "GetAmountTotalColumnLinkLabel";
            this.GetAmountTotalColumnLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.GetAmountTotalColumnLinkLabel.TabIndex = 95;
            this.GetAmountTotalColumnLinkLabel.TabStop = true;
            this.GetAmountTotalColumnLinkLabel.Text = "获取";
            this.GetAmountTotalColumnLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetAmountTotalColumnLinkLabel_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(321, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 94;
            this.label2.Text = "数量汇总列";
            // 
            // AmountTotalColumnTextBox
            // 
            this.AmountTotalColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.AmountTotalColumnTextBox.Location = new System.Drawing.Point(323, 28);
            this.AmountTotalColumnTextBox.Name = "AmountTotalColumnTextBox";
            this.AmountTotalColumnTextBox.ReadOnly = true;
            this.AmountTotalColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.AmountTotalColumnTextBox.TabIndex = 93;
            // 
            // GetResultColumnlinkLabel
            // 
            this.GetResultColumnlinkLabel.AutoSize = true;
            this.GetResultColumnlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetResultColumnlinkLabel.Location = new System.Drawing.Point(613, 31);
            this.GetResultColumnlinkLabel.Name = "GetResultColumnlinkLabel";
            this.GetResultColumnlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.GetResultColumnlinkLabel.TabIndex = 92;
            this.GetResultColumnlinkLabel.TabStop = true;
            this.GetResultColumnlinkLabel.Text = "获取";
            this.GetResultColumnlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetResultColumnlinkLabel_LinkClicked);
            // 
            // GetRecordColumnlinkLabel
            // 
            this.GetRecordColumnlinkLabel.AutoSize = true;
            this.GetRecordColumnlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetRecordColumnlinkLabel.Location = new System.Drawing.Point(120, 31);
            this.GetRecordColumnlinkLabel.Name = "GetRecordColumnlinkLabel";
            this.GetRecordColumnlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.GetRecordColumnlinkLabel.TabIndex = 92;
            this.GetRecordColumnlinkLabel.TabStop = true;
            this.GetRecordColumnlinkLabel.Text = "获取";
            this.GetRecordColumnlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetRecordColumnlinkLabel_LinkClicked);
            // 
            // GetCheckAmountColumnlinkLabel
            // 
            this.GetCheckAmountColumnlinkLabel.AutoSize = true;
            this.GetCheckAmountColumnlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetCheckAmountColumnlinkLabel.Location = new System.Drawing.Point(277, 31);
            this.GetCheckAmountColumnlinkLabel.Name = "GetCheckAmountColumnlinkLabel";
            this.GetCheckAmountColumnlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.GetCheckAmountColumnlinkLabel.TabIndex = 92;
            this.GetCheckAmountColumnlinkLabel.TabStop = true;
            this.GetCheckAmountColumnlinkLabel.Text = "获取";
            this.GetCheckAmountColumnlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetCheckAmountColumnlinkLabel_LinkClicked);
            // 
            // GetUnqualifiedAmountColumnLinkLabel
            // 
            this.GetUnqualifiedAmountColumnLinkLabel.AutoSize = true;
            this.GetUnqualifiedAmountColumnLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetUnqualifiedAmountColumnLinkLabel.Location = new System.Drawing.Point(531, 31);
            this.GetUnqualifiedAmountColumnLinkLabel.Name = "GetUnqualifiedAmountColumnLinkLabel";
            this.GetUnqualifiedAmountColumnLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.GetUnqualifiedAmountColumnLinkLabel.TabIndex = 92;
            this.GetUnqualifiedAmountColumnLinkLabel.TabStop = true;
            this.GetUnqualifiedAmountColumnLinkLabel.Text = "获取";
            this.GetUnqualifiedAmountColumnLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetUnqualifiedAmountColumnLinkLabel_LinkClicked);
            // 
            // GetCapcityPositionlinkLabel
            // 
            this.GetCapcityPositionlinkLabel.AutoSize = true;
            this.GetCapcityPositionlinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetCapcityPositionlinkLabel.Location = new System.Drawing.Point(44, 31);
            this.GetCapcityPositionlinkLabel.Name = "GetCapcityPositionlinkLabel";
            this.GetCapcityPositionlinkLabel.Size = new System.Drawing.Size(29, 12);
            this.GetCapcityPositionlinkLabel.TabIndex = 92;
            this.GetCapcityPositionlinkLabel.TabStop = true;
            this.GetCapcityPositionlinkLabel.Text = "获取";
            this.GetCapcityPositionlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetCapcityPositionlinkLabel_LinkClicked);
            // 
            // GetAmountColumnLinkLabel
            // 
            this.GetAmountColumnLinkLabel.AutoSize = true;
            this.GetAmountColumnLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetAmountColumnLinkLabel.Location = new System.Drawing.Point(199, 31);
            this.GetAmountColumnLinkLabel.Name = "GetAmountColumnLinkLabel";
            this.GetAmountColumnLinkLabel.Size = new System.Drawing.Size(29, 12);
            this.GetAmountColumnLinkLabel.TabIndex = 91;
            this.GetAmountColumnLinkLabel.TabStop = true;
            this.GetAmountColumnLinkLabel.Text = "获取";
            this.GetAmountColumnLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetAmountColumnLinkLabel_LinkClicked);
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.SaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SaveButton.ForeColor = System.Drawing.Color.White;
            this.SaveButton.Location = new System.Drawing.Point(1009, 6);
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
            this.ClearButton.Location = new System.Drawing.Point(940, 6);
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
            this.splitLable1.Location = new System.Drawing.Point(0, 54);
            this.splitLable1.Name = "splitLable1";
            this.splitLable1.Size = new System.Drawing.Size(1076, 2);
            this.splitLable1.TabIndex = 87;
            this.splitLable1.Text = " ";
            // 
            // SamplingColumnLabel
            // 
            this.SamplingColumnLabel.AutoSize = true;
            this.SamplingColumnLabel.Location = new System.Drawing.Point(163, 14);
            this.SamplingColumnLabel.Name = "SamplingColumnLabel";
            this.SamplingColumnLabel.Size = new System.Drawing.Size(41, 12);
            this.SamplingColumnLabel.TabIndex = 83;
            this.SamplingColumnLabel.Text = "数量列";
            // 
            // AmountColumnTextBox
            // 
            this.AmountColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.AmountColumnTextBox.Location = new System.Drawing.Point(165, 28);
            this.AmountColumnTextBox.Name = "AmountColumnTextBox";
            this.AmountColumnTextBox.ReadOnly = true;
            this.AmountColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.AmountColumnTextBox.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(576, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 77;
            this.label6.Text = "结果列";
            // 
            // ResultColumnTextBox
            // 
            this.ResultColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ResultColumnTextBox.Location = new System.Drawing.Point(578, 28);
            this.ResultColumnTextBox.Name = "ResultColumnTextBox";
            this.ResultColumnTextBox.ReadOnly = true;
            this.ResultColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.ResultColumnTextBox.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(84, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 75;
            this.label5.Text = "记录列";
            // 
            // RecordColumnTextBox
            // 
            this.RecordColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.RecordColumnTextBox.Location = new System.Drawing.Point(86, 28);
            this.RecordColumnTextBox.Name = "RecordColumnTextBox";
            this.RecordColumnTextBox.ReadOnly = true;
            this.RecordColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.RecordColumnTextBox.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(241, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 73;
            this.label4.Text = "抽样列";
            // 
            // CheckAmountColumnTextBox
            // 
            this.CheckAmountColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CheckAmountColumnTextBox.Location = new System.Drawing.Point(243, 28);
            this.CheckAmountColumnTextBox.Name = "CheckAmountColumnTextBox";
            this.CheckAmountColumnTextBox.ReadOnly = true;
            this.CheckAmountColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.CheckAmountColumnTextBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(495, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 71;
            this.label3.Text = "不合格列";
            // 
            // UnqualifiedAmountColumnTextBox
            // 
            this.UnqualifiedAmountColumnTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.UnqualifiedAmountColumnTextBox.Location = new System.Drawing.Point(497, 28);
            this.UnqualifiedAmountColumnTextBox.Name = "UnqualifiedAmountColumnTextBox";
            this.UnqualifiedAmountColumnTextBox.ReadOnly = true;
            this.UnqualifiedAmountColumnTextBox.Size = new System.Drawing.Size(30, 19);
            this.UnqualifiedAmountColumnTextBox.TabIndex = 2;
            // 
            // CapacityPositionTextBox
            // 
            this.CapacityPositionTextBox.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CapacityPositionTextBox.ForeColor = System.Drawing.Color.Green;
            this.CapacityPositionTextBox.Location = new System.Drawing.Point(9, 28);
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
            // GetCollink2Label
            // 
            this.GetCollink2Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.GetCollink2Label.AutoSize = true;
            this.GetCollink2Label.LinkColor = System.Drawing.Color.DodgerBlue;
            this.GetCollink2Label.Location = new System.Drawing.Point(713, 11);
            this.GetCollink2Label.Name = "GetCollink2Label";
            this.GetCollink2Label.Size = new System.Drawing.Size(89, 12);
            this.GetCollink2Label.TabIndex = 98;
            this.GetCollink2Label.TabStop = true;
            this.GetCollink2Label.Text = "获取所有列(新)";
            this.GetCollink2Label.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetCollink2Label_LinkClicked);
            // 
            // JianTFSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1076, 461);
            this.Controls.Add(this.DataPanel);
            this.Controls.Add(this.TopPanel);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1000, 500);
            this.Name = "JianTFSettingForm";
            this.ShowIcon = false;
            this.Text = "检验批设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JianTFSettingForm_FormClosing);
            this.Load += new System.EventHandler(this.JianTFSettingForm_Load);
            this.Shown += new System.EventHandler(this.JianTFSettingForm_Shown);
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

        #endregion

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
        private System.Windows.Forms.TextBox AmountColumnTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox ResultColumnTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox RecordColumnTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox CheckAmountColumnTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox UnqualifiedAmountColumnTextBox;
        private System.Windows.Forms.TextBox CapacityPositionTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label PartNameLabel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.LinkLabel AddPartLinkLabel;
        private System.Windows.Forms.LinkLabel DeletePartlinkLabel;
        private System.Windows.Forms.LinkLabel BatchSetlinkLabel;
        private System.Windows.Forms.LinkLabel GetCollinkLabel;
        private System.Windows.Forms.LinkLabel GetAmountColumnLinkLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn PartSettingGridView_Name;
        private SyroRex.WinForm.UserControls.DataGridViewComboEditBoxColumn PartSettingGridView_Unit;
        private System.Windows.Forms.LinkLabel GetCapcityPositionlinkLabel;
        private System.Windows.Forms.LinkLabel GetResultColumnlinkLabel;
        private System.Windows.Forms.LinkLabel GetRecordColumnlinkLabel;
        private System.Windows.Forms.LinkLabel GetCheckAmountColumnlinkLabel;
        private System.Windows.Forms.LinkLabel GetUnqualifiedAmountColumnLinkLabel;
        private System.Windows.Forms.LinkLabel BatchSetNumberlinkLabel;
        private System.Windows.Forms.LinkLabel AddCommonProjectsLinkLabel;
        private System.Windows.Forms.LinkLabel AddPrimaryProjectsLinkLabel;
        private System.Windows.Forms.LinkLabel GetNumberLinkLabel;
        private System.Windows.Forms.LinkLabel GetAmountTotalColumnLinkLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox AmountTotalColumnTextBox;
        private System.Windows.Forms.LinkLabel GetCheckAmountTotalColumnLinkLabel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox CheckAmountTotalColumnTextBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_RowNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_Number;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_IsFull;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_ResultFormat;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectGridView_RandomSetting;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ProjectGridView_Relation;
        private System.Windows.Forms.LinkLabel BatchRelationlinkLabel;
        private System.Windows.Forms.LinkLabel GetMinCheckAmountColumnlinkLabel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox MinCheckAmountColumnTextBox;
        private System.Windows.Forms.LinkLabel GetCollink2Label;
    }
}
