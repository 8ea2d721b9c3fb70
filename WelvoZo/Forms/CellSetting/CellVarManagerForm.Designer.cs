namespace WelvoZo.Forms.CellSetting
{
    partial class CellVarManagerForm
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
            this.CellVarInfoTab = new System.Windows.Forms.TabControl();
            this.CellVarInfoTabPage1 = new System.Windows.Forms.TabPage();
            this.PositionHeightTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.PositionWidthTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.BackgroundColorTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ClearCurrentCellExcelFormulaButton = new System.Windows.Forms.Button();
            this.ExcelFormulaTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.CurrentCellInAreaNameTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.CurrentCellVarNameTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.CUrrentCellPostionTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.CurrentCellLinkFormulaTextBox = new System.Windows.Forms.TextBox();
            this.CurrentCellLinkNoteTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.CellVarInfoTabPage2 = new System.Windows.Forms.TabPage();
            this.LinkVarDataGridView = new System.Windows.Forms.DataGridView();
            this.LinkVarDataGridView_PositionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LinkVarDataGridView_VarName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LinkVarDataGridView_Note = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LinkVarDataGridView_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LinkVarDataGridView_Formula = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CellVarInfoTabPage3 = new System.Windows.Forms.TabPage();
            this.CellVarDataGridView = new System.Windows.Forms.DataGridView();
            this.Position = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VarName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CellVarInfoTabPage4 = new System.Windows.Forms.TabPage();
            this.AreaVarDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CellVarInfoTabPageOfExcelFormula = new System.Windows.Forms.TabPage();
            this.ExcelFormulaGridView = new System.Windows.Forms.DataGridView();
            this.ExcelFormualGridView_Position = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExcelFormualGridView_Content = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CellVarInfoTabPageOfStringVar = new System.Windows.Forms.TabPage();
            this.StringVarGridView = new System.Windows.Forms.DataGridView();
            this.StringVarGridView_VarName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StringVarGridView_Content = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CellVarInfoTabPageOfStringNote = new System.Windows.Forms.TabPage();
            this.StringNoteGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CellVarInfoTabPageOfSetting = new System.Windows.Forms.TabPage();
            this.ImportCellByteFileButton = new System.Windows.Forms.Button();
            this.ImportCellFileWithoutPasswordButton = new System.Windows.Forms.Button();
            this.ExportCellFileWithoutPasswordButton = new System.Windows.Forms.Button();
            this.GetCellStringVarValueButton = new System.Windows.Forms.Button();
            this.StringVarValueTextBox = new System.Windows.Forms.TextBox();
            this.StringVarNameTextBox = new System.Windows.Forms.TextBox();
            this.SetCellStringVarValueButton = new System.Windows.Forms.Button();
            this.BackageImageManagerButton = new System.Windows.Forms.Button();
            this.ImageManagerButton = new System.Windows.Forms.Button();
            this.ExportCellByteFileButton = new System.Windows.Forms.Button();
            this.AddSystemImageButton = new System.Windows.Forms.Button();
            this.SetCellBackgroundColorTextBox = new System.Windows.Forms.TextBox();
            this.SetCellBackgroundColorButton = new System.Windows.Forms.Button();
            this.VarNameTextBox = new System.Windows.Forms.TextBox();
            this.DeleteVarByNameButton = new System.Windows.Forms.Button();
            this.SetAreaVarButton = new System.Windows.Forms.Button();
            this.ClearExcelFormulaButton = new System.Windows.Forms.Button();
            this.SetCellVarButton = new System.Windows.Forms.Button();
            this.CellVarInfoPageOfMergeLink = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.MergeLinksFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CreateMegeLinkGroupButton = new System.Windows.Forms.Button();
            this.ExportBgd = new System.Windows.Forms.Button();
            this.ImportBgd = new System.Windows.Forms.Button();
            this.CellVarInfoTab.SuspendLayout();
            this.CellVarInfoTabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.CellVarInfoTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LinkVarDataGridView)).BeginInit();
            this.CellVarInfoTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CellVarDataGridView)).BeginInit();
            this.CellVarInfoTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AreaVarDataGridView)).BeginInit();
            this.CellVarInfoTabPageOfExcelFormula.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExcelFormulaGridView)).BeginInit();
            this.CellVarInfoTabPageOfStringVar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StringVarGridView)).BeginInit();
            this.CellVarInfoTabPageOfStringNote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StringNoteGridView)).BeginInit();
            this.CellVarInfoTabPageOfSetting.SuspendLayout();
            this.CellVarInfoPageOfMergeLink.SuspendLayout();
            this.panel2.SuspendLayout();
            this.MergeLinksFlowLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CellVarInfoTab
            // 
            this.CellVarInfoTab.Controls.Add(this.CellVarInfoTabPage1);
            this.CellVarInfoTab.Controls.Add(this.CellVarInfoTabPage2);
            this.CellVarInfoTab.Controls.Add(this.CellVarInfoTabPage3);
            this.CellVarInfoTab.Controls.Add(this.CellVarInfoTabPage4);
            this.CellVarInfoTab.Controls.Add(this.CellVarInfoTabPageOfExcelFormula);
            this.CellVarInfoTab.Controls.Add(this.CellVarInfoTabPageOfStringVar);
            this.CellVarInfoTab.Controls.Add(this.CellVarInfoTabPageOfStringNote);
            this.CellVarInfoTab.Controls.Add(this.CellVarInfoTabPageOfSetting);
            this.CellVarInfoTab.Controls.Add(this.CellVarInfoPageOfMergeLink);
            this.CellVarInfoTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CellVarInfoTab.Location = new System.Drawing.Point(0, 0);
            this.CellVarInfoTab.Name = "CellVarInfoTab";
            this.CellVarInfoTab.SelectedIndex = 0;
            this.CellVarInfoTab.Size = new System.Drawing.Size(760, 448);
            this.CellVarInfoTab.TabIndex = 1;
            // 
            // CellVarInfoTabPage1
            // 
            this.CellVarInfoTabPage1.AutoScroll = true;
            this.CellVarInfoTabPage1.Controls.Add(this.PositionHeightTextBox);
            this.CellVarInfoTabPage1.Controls.Add(this.label5);
            this.CellVarInfoTabPage1.Controls.Add(this.PositionWidthTextBox);
            this.CellVarInfoTabPage1.Controls.Add(this.label3);
            this.CellVarInfoTabPage1.Controls.Add(this.BackgroundColorTextBox);
            this.CellVarInfoTabPage1.Controls.Add(this.label1);
            this.CellVarInfoTabPage1.Controls.Add(this.ClearCurrentCellExcelFormulaButton);
            this.CellVarInfoTabPage1.Controls.Add(this.ExcelFormulaTextBox);
            this.CellVarInfoTabPage1.Controls.Add(this.label11);
            this.CellVarInfoTabPage1.Controls.Add(this.CurrentCellInAreaNameTextBox);
            this.CellVarInfoTabPage1.Controls.Add(this.label9);
            this.CellVarInfoTabPage1.Controls.Add(this.CurrentCellVarNameTextBox);
            this.CellVarInfoTabPage1.Controls.Add(this.label8);
            this.CellVarInfoTabPage1.Controls.Add(this.CUrrentCellPostionTextBox);
            this.CellVarInfoTabPage1.Controls.Add(this.label7);
            this.CellVarInfoTabPage1.Controls.Add(this.groupBox2);
            this.CellVarInfoTabPage1.Location = new System.Drawing.Point(4, 22);
            this.CellVarInfoTabPage1.Name = "CellVarInfoTabPage1";
            this.CellVarInfoTabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.CellVarInfoTabPage1.Size = new System.Drawing.Size(752, 422);
            this.CellVarInfoTabPage1.TabIndex = 0;
            this.CellVarInfoTabPage1.Text = "本格信息";
            this.CellVarInfoTabPage1.UseVisualStyleBackColor = true;
            // 
            // PositionHeightTextBox
            // 
            this.PositionHeightTextBox.Location = new System.Drawing.Point(288, 120);
            this.PositionHeightTextBox.Name = "PositionHeightTextBox";
            this.PositionHeightTextBox.ReadOnly = true;
            this.PositionHeightTextBox.Size = new System.Drawing.Size(62, 21);
            this.PositionHeightTextBox.TabIndex = 47;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(266, 124);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 46;
            this.label5.Text = "高";
            // 
            // PositionWidthTextBox
            // 
            this.PositionWidthTextBox.Location = new System.Drawing.Point(196, 120);
            this.PositionWidthTextBox.Name = "PositionWidthTextBox";
            this.PositionWidthTextBox.ReadOnly = true;
            this.PositionWidthTextBox.Size = new System.Drawing.Size(62, 21);
            this.PositionWidthTextBox.TabIndex = 45;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(174, 124);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 44;
            this.label3.Text = "宽";
            // 
            // BackgroundColorTextBox
            // 
            this.BackgroundColorTextBox.Location = new System.Drawing.Point(61, 120);
            this.BackgroundColorTextBox.Name = "BackgroundColorTextBox";
            this.BackgroundColorTextBox.ReadOnly = true;
            this.BackgroundColorTextBox.Size = new System.Drawing.Size(100, 21);
            this.BackgroundColorTextBox.TabIndex = 43;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 123);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 42;
            this.label1.Text = "背景色";
            // 
            // ClearCurrentCellExcelFormulaButton
            // 
            this.ClearCurrentCellExcelFormulaButton.AutoSize = true;
            this.ClearCurrentCellExcelFormulaButton.Location = new System.Drawing.Point(249, 45);
            this.ClearCurrentCellExcelFormulaButton.Name = "ClearCurrentCellExcelFormulaButton";
            this.ClearCurrentCellExcelFormulaButton.Size = new System.Drawing.Size(102, 22);
            this.ClearCurrentCellExcelFormulaButton.TabIndex = 41;
            this.ClearCurrentCellExcelFormulaButton.Text = "清除Excel公式";
            this.ClearCurrentCellExcelFormulaButton.UseVisualStyleBackColor = true;
            this.ClearCurrentCellExcelFormulaButton.Click += new System.EventHandler(this.ClearCurrentCellExcelFormulaButton_Click);
            // 
            // ExcelFormulaTextBox
            // 
            this.ExcelFormulaTextBox.Location = new System.Drawing.Point(186, 70);
            this.ExcelFormulaTextBox.Multiline = true;
            this.ExcelFormulaTextBox.Name = "ExcelFormulaTextBox";
            this.ExcelFormulaTextBox.ReadOnly = true;
            this.ExcelFormulaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.ExcelFormulaTextBox.Size = new System.Drawing.Size(165, 35);
            this.ExcelFormulaTextBox.TabIndex = 39;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(184, 50);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 12);
            this.label11.TabIndex = 38;
            this.label11.Text = "Excel公式";
            // 
            // CurrentCellInAreaNameTextBox
            // 
            this.CurrentCellInAreaNameTextBox.Location = new System.Drawing.Point(17, 72);
            this.CurrentCellInAreaNameTextBox.Multiline = true;
            this.CurrentCellInAreaNameTextBox.Name = "CurrentCellInAreaNameTextBox";
            this.CurrentCellInAreaNameTextBox.ReadOnly = true;
            this.CurrentCellInAreaNameTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.CurrentCellInAreaNameTextBox.Size = new System.Drawing.Size(161, 35);
            this.CurrentCellInAreaNameTextBox.TabIndex = 12;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 12);
            this.label9.TabIndex = 36;
            this.label9.Text = "所属区域变量：";
            // 
            // CurrentCellVarNameTextBox
            // 
            this.CurrentCellVarNameTextBox.Location = new System.Drawing.Point(186, 10);
            this.CurrentCellVarNameTextBox.Name = "CurrentCellVarNameTextBox";
            this.CurrentCellVarNameTextBox.ReadOnly = true;
            this.CurrentCellVarNameTextBox.Size = new System.Drawing.Size(165, 21);
            this.CurrentCellVarNameTextBox.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(118, 13);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 35;
            this.label8.Text = "单元格变量";
            // 
            // CUrrentCellPostionTextBox
            // 
            this.CUrrentCellPostionTextBox.Location = new System.Drawing.Point(47, 10);
            this.CUrrentCellPostionTextBox.Name = "CUrrentCellPostionTextBox";
            this.CUrrentCellPostionTextBox.ReadOnly = true;
            this.CUrrentCellPostionTextBox.Size = new System.Drawing.Size(55, 21);
            this.CUrrentCellPostionTextBox.TabIndex = 34;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 33;
            this.label7.Text = "坐标";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.CurrentCellLinkFormulaTextBox);
            this.groupBox2.Controls.Add(this.CurrentCellLinkNoteTextBox);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(16, 151);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(335, 138);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "链接内容";
            // 
            // CurrentCellLinkFormulaTextBox
            // 
            this.CurrentCellLinkFormulaTextBox.Location = new System.Drawing.Point(11, 71);
            this.CurrentCellLinkFormulaTextBox.Multiline = true;
            this.CurrentCellLinkFormulaTextBox.Name = "CurrentCellLinkFormulaTextBox";
            this.CurrentCellLinkFormulaTextBox.ReadOnly = true;
            this.CurrentCellLinkFormulaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.CurrentCellLinkFormulaTextBox.Size = new System.Drawing.Size(281, 51);
            this.CurrentCellLinkFormulaTextBox.TabIndex = 11;
            // 
            // CurrentCellLinkNoteTextBox
            // 
            this.CurrentCellLinkNoteTextBox.Location = new System.Drawing.Point(9, 32);
            this.CurrentCellLinkNoteTextBox.Name = "CurrentCellLinkNoteTextBox";
            this.CurrentCellLinkNoteTextBox.ReadOnly = true;
            this.CurrentCellLinkNoteTextBox.Size = new System.Drawing.Size(130, 21);
            this.CurrentCellLinkNoteTextBox.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "Formula";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "Note";
            // 
            // CellVarInfoTabPage2
            // 
            this.CellVarInfoTabPage2.Controls.Add(this.LinkVarDataGridView);
            this.CellVarInfoTabPage2.Location = new System.Drawing.Point(4, 22);
            this.CellVarInfoTabPage2.Name = "CellVarInfoTabPage2";
            this.CellVarInfoTabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.CellVarInfoTabPage2.Size = new System.Drawing.Size(752, 422);
            this.CellVarInfoTabPage2.TabIndex = 1;
            this.CellVarInfoTabPage2.Text = "本页链接";
            this.CellVarInfoTabPage2.UseVisualStyleBackColor = true;
            // 
            // LinkVarDataGridView
            // 
            this.LinkVarDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.LinkVarDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LinkVarDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LinkVarDataGridView_PositionName,
            this.LinkVarDataGridView_VarName,
            this.LinkVarDataGridView_Note,
            this.LinkVarDataGridView_Name,
            this.LinkVarDataGridView_Formula});
            this.LinkVarDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LinkVarDataGridView.Location = new System.Drawing.Point(3, 3);
            this.LinkVarDataGridView.Name = "LinkVarDataGridView";
            this.LinkVarDataGridView.RowTemplate.Height = 23;
            this.LinkVarDataGridView.Size = new System.Drawing.Size(746, 416);
            this.LinkVarDataGridView.TabIndex = 1;
            this.LinkVarDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.LinkVarDataGridView_CellClick);
            this.LinkVarDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.LinkVarDataGridView_CellFormatting);
            // 
            // LinkVarDataGridView_PositionName
            // 
            this.LinkVarDataGridView_PositionName.FillWeight = 30F;
            this.LinkVarDataGridView_PositionName.HeaderText = "坐标";
            this.LinkVarDataGridView_PositionName.Name = "LinkVarDataGridView_PositionName";
            // 
            // LinkVarDataGridView_VarName
            // 
            this.LinkVarDataGridView_VarName.FillWeight = 40F;
            this.LinkVarDataGridView_VarName.HeaderText = "变量名";
            this.LinkVarDataGridView_VarName.Name = "LinkVarDataGridView_VarName";
            // 
            // LinkVarDataGridView_Note
            // 
            this.LinkVarDataGridView_Note.DataPropertyName = "LinkSNote";
            this.LinkVarDataGridView_Note.FillWeight = 30F;
            this.LinkVarDataGridView_Note.HeaderText = "代号";
            this.LinkVarDataGridView_Note.Name = "LinkVarDataGridView_Note";
            // 
            // LinkVarDataGridView_Name
            // 
            this.LinkVarDataGridView_Name.HeaderText = "名称";
            this.LinkVarDataGridView_Name.Name = "LinkVarDataGridView_Name";
            // 
            // LinkVarDataGridView_Formula
            // 
            this.LinkVarDataGridView_Formula.HeaderText = "公式";
            this.LinkVarDataGridView_Formula.Name = "LinkVarDataGridView_Formula";
            // 
            // CellVarInfoTabPage3
            // 
            this.CellVarInfoTabPage3.Controls.Add(this.CellVarDataGridView);
            this.CellVarInfoTabPage3.Location = new System.Drawing.Point(4, 22);
            this.CellVarInfoTabPage3.Name = "CellVarInfoTabPage3";
            this.CellVarInfoTabPage3.Size = new System.Drawing.Size(752, 422);
            this.CellVarInfoTabPage3.TabIndex = 2;
            this.CellVarInfoTabPage3.Text = "本页单元格变量";
            this.CellVarInfoTabPage3.UseVisualStyleBackColor = true;
            // 
            // CellVarDataGridView
            // 
            this.CellVarDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.CellVarDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CellVarDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Position,
            this.VarName});
            this.CellVarDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CellVarDataGridView.Location = new System.Drawing.Point(0, 0);
            this.CellVarDataGridView.Name = "CellVarDataGridView";
            this.CellVarDataGridView.RowTemplate.Height = 23;
            this.CellVarDataGridView.Size = new System.Drawing.Size(752, 422);
            this.CellVarDataGridView.TabIndex = 0;
            this.CellVarDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.CellVarDataGridView_CellClick);
            // 
            // Position
            // 
            this.Position.DataPropertyName = "PositionName";
            this.Position.FillWeight = 1F;
            this.Position.HeaderText = "坐标";
            this.Position.Name = "Position";
            // 
            // VarName
            // 
            this.VarName.DataPropertyName = "VarName";
            this.VarName.FillWeight = 2F;
            this.VarName.HeaderText = "变量名";
            this.VarName.Name = "VarName";
            // 
            // CellVarInfoTabPage4
            // 
            this.CellVarInfoTabPage4.Controls.Add(this.AreaVarDataGridView);
            this.CellVarInfoTabPage4.Location = new System.Drawing.Point(4, 22);
            this.CellVarInfoTabPage4.Name = "CellVarInfoTabPage4";
            this.CellVarInfoTabPage4.Size = new System.Drawing.Size(752, 422);
            this.CellVarInfoTabPage4.TabIndex = 3;
            this.CellVarInfoTabPage4.Text = "本页区域变量";
            this.CellVarInfoTabPage4.UseVisualStyleBackColor = true;
            // 
            // AreaVarDataGridView
            // 
            this.AreaVarDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.AreaVarDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AreaVarDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6});
            this.AreaVarDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AreaVarDataGridView.Location = new System.Drawing.Point(0, 0);
            this.AreaVarDataGridView.Name = "AreaVarDataGridView";
            this.AreaVarDataGridView.RowTemplate.Height = 23;
            this.AreaVarDataGridView.Size = new System.Drawing.Size(752, 422);
            this.AreaVarDataGridView.TabIndex = 1;
            this.AreaVarDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.AreaVarDataGridView_CellClick);
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "StartPositionName";
            this.dataGridViewTextBoxColumn4.HeaderText = "开始坐标";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "EndPositionName";
            this.dataGridViewTextBoxColumn5.HeaderText = "结束坐标";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.DataPropertyName = "VarName";
            this.dataGridViewTextBoxColumn6.HeaderText = "变量名";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // CellVarInfoTabPageOfExcelFormula
            // 
            this.CellVarInfoTabPageOfExcelFormula.Controls.Add(this.ExcelFormulaGridView);
            this.CellVarInfoTabPageOfExcelFormula.Location = new System.Drawing.Point(4, 22);
            this.CellVarInfoTabPageOfExcelFormula.Name = "CellVarInfoTabPageOfExcelFormula";
            this.CellVarInfoTabPageOfExcelFormula.Size = new System.Drawing.Size(752, 422);
            this.CellVarInfoTabPageOfExcelFormula.TabIndex = 5;
            this.CellVarInfoTabPageOfExcelFormula.Text = "本页Excel公式";
            this.CellVarInfoTabPageOfExcelFormula.UseVisualStyleBackColor = true;
            // 
            // ExcelFormulaGridView
            // 
            this.ExcelFormulaGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ExcelFormulaGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ExcelFormulaGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ExcelFormualGridView_Position,
            this.ExcelFormualGridView_Content});
            this.ExcelFormulaGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExcelFormulaGridView.Location = new System.Drawing.Point(0, 0);
            this.ExcelFormulaGridView.Name = "ExcelFormulaGridView";
            this.ExcelFormulaGridView.RowTemplate.Height = 23;
            this.ExcelFormulaGridView.Size = new System.Drawing.Size(752, 422);
            this.ExcelFormulaGridView.TabIndex = 2;
            this.ExcelFormulaGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ExcelFormulaGridView_CellClick);
            // 
            // ExcelFormualGridView_Position
            // 
            this.ExcelFormualGridView_Position.DataPropertyName = "PositionName";
            this.ExcelFormualGridView_Position.FillWeight = 50F;
            this.ExcelFormualGridView_Position.HeaderText = "位置";
            this.ExcelFormualGridView_Position.Name = "ExcelFormualGridView_Position";
            // 
            // ExcelFormualGridView_Content
            // 
            this.ExcelFormualGridView_Content.DataPropertyName = "Content";
            this.ExcelFormualGridView_Content.HeaderText = "内容";
            this.ExcelFormualGridView_Content.Name = "ExcelFormualGridView_Content";
            // 
            // CellVarInfoTabPageOfStringVar
            // 
            this.CellVarInfoTabPageOfStringVar.Controls.Add(this.StringVarGridView);
            this.CellVarInfoTabPageOfStringVar.Location = new System.Drawing.Point(4, 22);
            this.CellVarInfoTabPageOfStringVar.Name = "CellVarInfoTabPageOfStringVar";
            this.CellVarInfoTabPageOfStringVar.Padding = new System.Windows.Forms.Padding(3);
            this.CellVarInfoTabPageOfStringVar.Size = new System.Drawing.Size(752, 422);
            this.CellVarInfoTabPageOfStringVar.TabIndex = 4;
            this.CellVarInfoTabPageOfStringVar.Text = "字串变量";
            this.CellVarInfoTabPageOfStringVar.UseVisualStyleBackColor = true;
            // 
            // StringVarGridView
            // 
            this.StringVarGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.StringVarGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.StringVarGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.StringVarGridView_VarName,
            this.StringVarGridView_Content});
            this.StringVarGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StringVarGridView.Location = new System.Drawing.Point(3, 3);
            this.StringVarGridView.Name = "StringVarGridView";
            this.StringVarGridView.RowTemplate.Height = 23;
            this.StringVarGridView.Size = new System.Drawing.Size(746, 416);
            this.StringVarGridView.TabIndex = 1;
            // 
            // StringVarGridView_VarName
            // 
            this.StringVarGridView_VarName.DataPropertyName = "VarName";
            this.StringVarGridView_VarName.FillWeight = 50F;
            this.StringVarGridView_VarName.HeaderText = "变量名";
            this.StringVarGridView_VarName.Name = "StringVarGridView_VarName";
            // 
            // StringVarGridView_Content
            // 
            this.StringVarGridView_Content.DataPropertyName = "Content";
            this.StringVarGridView_Content.HeaderText = "内容";
            this.StringVarGridView_Content.Name = "StringVarGridView_Content";
            // 
            // CellVarInfoTabPageOfStringNote
            // 
            this.CellVarInfoTabPageOfStringNote.Controls.Add(this.StringNoteGridView);
            this.CellVarInfoTabPageOfStringNote.Location = new System.Drawing.Point(4, 22);
            this.CellVarInfoTabPageOfStringNote.Name = "CellVarInfoTabPageOfStringNote";
            this.CellVarInfoTabPageOfStringNote.Size = new System.Drawing.Size(752, 422);
            this.CellVarInfoTabPageOfStringNote.TabIndex = 7;
            this.CellVarInfoTabPageOfStringNote.Text = "备注集合";
            this.CellVarInfoTabPageOfStringNote.UseVisualStyleBackColor = true;
            // 
            // StringNoteGridView
            // 
            this.StringNoteGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.StringNoteGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.StringNoteGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.StringNoteGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StringNoteGridView.Location = new System.Drawing.Point(0, 0);
            this.StringNoteGridView.Name = "StringNoteGridView";
            this.StringNoteGridView.RowTemplate.Height = 23;
            this.StringNoteGridView.Size = new System.Drawing.Size(752, 422);
            this.StringNoteGridView.TabIndex = 3;
            this.StringNoteGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.StringNoteGridView_CellClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "PositionName";
            this.dataGridViewTextBoxColumn1.FillWeight = 50F;
            this.dataGridViewTextBoxColumn1.HeaderText = "位置";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Note";
            this.dataGridViewTextBoxColumn2.HeaderText = "内容";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // CellVarInfoTabPageOfSetting
            // 
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.ImportBgd);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.ExportBgd);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.ImportCellByteFileButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.ImportCellFileWithoutPasswordButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.ExportCellFileWithoutPasswordButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.GetCellStringVarValueButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.StringVarValueTextBox);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.StringVarNameTextBox);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.SetCellStringVarValueButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.BackageImageManagerButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.ImageManagerButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.ExportCellByteFileButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.AddSystemImageButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.SetCellBackgroundColorTextBox);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.SetCellBackgroundColorButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.VarNameTextBox);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.DeleteVarByNameButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.SetAreaVarButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.ClearExcelFormulaButton);
            this.CellVarInfoTabPageOfSetting.Controls.Add(this.SetCellVarButton);
            this.CellVarInfoTabPageOfSetting.Location = new System.Drawing.Point(4, 22);
            this.CellVarInfoTabPageOfSetting.Name = "CellVarInfoTabPageOfSetting";
            this.CellVarInfoTabPageOfSetting.Padding = new System.Windows.Forms.Padding(3);
            this.CellVarInfoTabPageOfSetting.Size = new System.Drawing.Size(752, 422);
            this.CellVarInfoTabPageOfSetting.TabIndex = 6;
            this.CellVarInfoTabPageOfSetting.Text = "设置";
            this.CellVarInfoTabPageOfSetting.UseVisualStyleBackColor = true;
            // 
            // ImportCellByteFileButton
            // 
            this.ImportCellByteFileButton.AutoSize = true;
            this.ImportCellByteFileButton.Location = new System.Drawing.Point(319, 36);
            this.ImportCellByteFileButton.Name = "ImportCellByteFileButton";
            this.ImportCellByteFileButton.Size = new System.Drawing.Size(99, 23);
            this.ImportCellByteFileButton.TabIndex = 61;
            this.ImportCellByteFileButton.Text = "导入Cell字节";
            this.ImportCellByteFileButton.UseVisualStyleBackColor = true;
            this.ImportCellByteFileButton.Click += new System.EventHandler(this.ImportCellByteFileButton_Click);
            // 
            // ImportCellFileWithoutPasswordButton
            // 
            this.ImportCellFileWithoutPasswordButton.AutoSize = true;
            this.ImportCellFileWithoutPasswordButton.Location = new System.Drawing.Point(214, 36);
            this.ImportCellFileWithoutPasswordButton.Name = "ImportCellFileWithoutPasswordButton";
            this.ImportCellFileWithoutPasswordButton.Size = new System.Drawing.Size(99, 23);
            this.ImportCellFileWithoutPasswordButton.TabIndex = 60;
            this.ImportCellFileWithoutPasswordButton.Text = "导入Cll文件";
            this.ImportCellFileWithoutPasswordButton.UseVisualStyleBackColor = true;
            this.ImportCellFileWithoutPasswordButton.Click += new System.EventHandler(this.ImportCellFileWithoutPasswordButton_Click);
            // 
            // ExportCellFileWithoutPasswordButton
            // 
            this.ExportCellFileWithoutPasswordButton.AutoSize = true;
            this.ExportCellFileWithoutPasswordButton.Location = new System.Drawing.Point(214, 7);
            this.ExportCellFileWithoutPasswordButton.Name = "ExportCellFileWithoutPasswordButton";
            this.ExportCellFileWithoutPasswordButton.Size = new System.Drawing.Size(99, 23);
            this.ExportCellFileWithoutPasswordButton.TabIndex = 59;
            this.ExportCellFileWithoutPasswordButton.Text = "导出Cll文件";
            this.ExportCellFileWithoutPasswordButton.UseVisualStyleBackColor = true;
            this.ExportCellFileWithoutPasswordButton.Click += new System.EventHandler(this.ExportCellFileWithoutPasswordButton_Click);
            // 
            // GetCellStringVarValueButton
            // 
            this.GetCellStringVarValueButton.AutoSize = true;
            this.GetCellStringVarValueButton.Location = new System.Drawing.Point(68, 205);
            this.GetCellStringVarValueButton.Name = "GetCellStringVarValueButton";
            this.GetCellStringVarValueButton.Size = new System.Drawing.Size(99, 23);
            this.GetCellStringVarValueButton.TabIndex = 58;
            this.GetCellStringVarValueButton.Text = "获取字串变量值";
            this.GetCellStringVarValueButton.UseVisualStyleBackColor = true;
            this.GetCellStringVarValueButton.Click += new System.EventHandler(this.GetCellStringVarValueButton_Click);
            // 
            // StringVarValueTextBox
            // 
            this.StringVarValueTextBox.Location = new System.Drawing.Point(8, 169);
            this.StringVarValueTextBox.Multiline = true;
            this.StringVarValueTextBox.Name = "StringVarValueTextBox";
            this.StringVarValueTextBox.Size = new System.Drawing.Size(264, 36);
            this.StringVarValueTextBox.TabIndex = 57;
            // 
            // StringVarNameTextBox
            // 
            this.StringVarNameTextBox.Location = new System.Drawing.Point(8, 147);
            this.StringVarNameTextBox.Name = "StringVarNameTextBox";
            this.StringVarNameTextBox.Size = new System.Drawing.Size(264, 21);
            this.StringVarNameTextBox.TabIndex = 56;
            // 
            // SetCellStringVarValueButton
            // 
            this.SetCellStringVarValueButton.AutoSize = true;
            this.SetCellStringVarValueButton.Location = new System.Drawing.Point(173, 205);
            this.SetCellStringVarValueButton.Name = "SetCellStringVarValueButton";
            this.SetCellStringVarValueButton.Size = new System.Drawing.Size(99, 23);
            this.SetCellStringVarValueButton.TabIndex = 55;
            this.SetCellStringVarValueButton.Text = "保存字串变量值";
            this.SetCellStringVarValueButton.UseVisualStyleBackColor = true;
            this.SetCellStringVarValueButton.Click += new System.EventHandler(this.SetCellStringVarValueButton_Click);
            // 
            // BackageImageManagerButton
            // 
            this.BackageImageManagerButton.Location = new System.Drawing.Point(111, 64);
            this.BackageImageManagerButton.Name = "BackageImageManagerButton";
            this.BackageImageManagerButton.Size = new System.Drawing.Size(87, 23);
            this.BackageImageManagerButton.TabIndex = 54;
            this.BackageImageManagerButton.Text = "表格背景管理";
            this.BackageImageManagerButton.UseVisualStyleBackColor = true;
            this.BackageImageManagerButton.Click += new System.EventHandler(this.BackageImageManagerButton_Click);
            // 
            // ImageManagerButton
            // 
            this.ImageManagerButton.Location = new System.Drawing.Point(111, 36);
            this.ImageManagerButton.Name = "ImageManagerButton";
            this.ImageManagerButton.Size = new System.Drawing.Size(87, 23);
            this.ImageManagerButton.TabIndex = 53;
            this.ImageManagerButton.Text = "表格图片管理";
            this.ImageManagerButton.UseVisualStyleBackColor = true;
            this.ImageManagerButton.Click += new System.EventHandler(this.ImageManagerButton_Click);
            // 
            // ExportCellByteFileButton
            // 
            this.ExportCellByteFileButton.AutoSize = true;
            this.ExportCellByteFileButton.Location = new System.Drawing.Point(319, 7);
            this.ExportCellByteFileButton.Name = "ExportCellByteFileButton";
            this.ExportCellByteFileButton.Size = new System.Drawing.Size(99, 23);
            this.ExportCellByteFileButton.TabIndex = 52;
            this.ExportCellByteFileButton.Text = "导出Cell字节";
            this.ExportCellByteFileButton.UseVisualStyleBackColor = true;
            this.ExportCellByteFileButton.Click += new System.EventHandler(this.ExportCellByteFileButton_Click);
            // 
            // AddSystemImageButton
            // 
            this.AddSystemImageButton.Location = new System.Drawing.Point(111, 7);
            this.AddSystemImageButton.Name = "AddSystemImageButton";
            this.AddSystemImageButton.Size = new System.Drawing.Size(87, 23);
            this.AddSystemImageButton.TabIndex = 50;
            this.AddSystemImageButton.Text = "重置默认图标";
            this.AddSystemImageButton.UseVisualStyleBackColor = true;
            this.AddSystemImageButton.Click += new System.EventHandler(this.AddSystemImageButton_Click);
            // 
            // SetCellBackgroundColorTextBox
            // 
            this.SetCellBackgroundColorTextBox.Location = new System.Drawing.Point(8, 96);
            this.SetCellBackgroundColorTextBox.Name = "SetCellBackgroundColorTextBox";
            this.SetCellBackgroundColorTextBox.Size = new System.Drawing.Size(196, 21);
            this.SetCellBackgroundColorTextBox.TabIndex = 46;
            // 
            // SetCellBackgroundColorButton
            // 
            this.SetCellBackgroundColorButton.AutoSize = true;
            this.SetCellBackgroundColorButton.Location = new System.Drawing.Point(209, 96);
            this.SetCellBackgroundColorButton.Name = "SetCellBackgroundColorButton";
            this.SetCellBackgroundColorButton.Size = new System.Drawing.Size(63, 23);
            this.SetCellBackgroundColorButton.TabIndex = 45;
            this.SetCellBackgroundColorButton.Text = "设置字色";
            this.SetCellBackgroundColorButton.UseVisualStyleBackColor = true;
            this.SetCellBackgroundColorButton.Click += new System.EventHandler(this.SetCellBackgroundColorButton_Click);
            // 
            // VarNameTextBox
            // 
            this.VarNameTextBox.Location = new System.Drawing.Point(8, 120);
            this.VarNameTextBox.Name = "VarNameTextBox";
            this.VarNameTextBox.Size = new System.Drawing.Size(196, 21);
            this.VarNameTextBox.TabIndex = 44;
            // 
            // DeleteVarByNameButton
            // 
            this.DeleteVarByNameButton.AutoSize = true;
            this.DeleteVarByNameButton.Location = new System.Drawing.Point(209, 120);
            this.DeleteVarByNameButton.Name = "DeleteVarByNameButton";
            this.DeleteVarByNameButton.Size = new System.Drawing.Size(63, 23);
            this.DeleteVarByNameButton.TabIndex = 43;
            this.DeleteVarByNameButton.Text = "删除变量";
            this.DeleteVarByNameButton.UseVisualStyleBackColor = true;
            this.DeleteVarByNameButton.Click += new System.EventHandler(this.DeleteVarByNameButton_Click);
            // 
            // SetAreaVarButton
            // 
            this.SetAreaVarButton.AutoSize = true;
            this.SetAreaVarButton.Location = new System.Drawing.Point(8, 36);
            this.SetAreaVarButton.Name = "SetAreaVarButton";
            this.SetAreaVarButton.Size = new System.Drawing.Size(87, 23);
            this.SetAreaVarButton.TabIndex = 42;
            this.SetAreaVarButton.Text = "设置区域变量";
            this.SetAreaVarButton.UseVisualStyleBackColor = true;
            this.SetAreaVarButton.Click += new System.EventHandler(this.SetAreaVarButton_Click);
            // 
            // ClearExcelFormulaButton
            // 
            this.ClearExcelFormulaButton.AutoSize = true;
            this.ClearExcelFormulaButton.Location = new System.Drawing.Point(8, 65);
            this.ClearExcelFormulaButton.Name = "ClearExcelFormulaButton";
            this.ClearExcelFormulaButton.Size = new System.Drawing.Size(87, 22);
            this.ClearExcelFormulaButton.TabIndex = 41;
            this.ClearExcelFormulaButton.Text = "清除所有公式";
            this.ClearExcelFormulaButton.UseVisualStyleBackColor = true;
            this.ClearExcelFormulaButton.Click += new System.EventHandler(this.ClearExcelFormulaButton_Click);
            // 
            // SetCellVarButton
            // 
            this.SetCellVarButton.AutoSize = true;
            this.SetCellVarButton.Location = new System.Drawing.Point(8, 7);
            this.SetCellVarButton.Name = "SetCellVarButton";
            this.SetCellVarButton.Size = new System.Drawing.Size(87, 23);
            this.SetCellVarButton.TabIndex = 30;
            this.SetCellVarButton.Text = "设置Cell变量";
            this.SetCellVarButton.UseVisualStyleBackColor = true;
            this.SetCellVarButton.Click += new System.EventHandler(this.SetCellVarButton_Click);
            // 
            // CellVarInfoPageOfMergeLink
            // 
            this.CellVarInfoPageOfMergeLink.Controls.Add(this.panel2);
            this.CellVarInfoPageOfMergeLink.Controls.Add(this.panel1);
            this.CellVarInfoPageOfMergeLink.Location = new System.Drawing.Point(4, 22);
            this.CellVarInfoPageOfMergeLink.Name = "CellVarInfoPageOfMergeLink";
            this.CellVarInfoPageOfMergeLink.Padding = new System.Windows.Forms.Padding(3);
            this.CellVarInfoPageOfMergeLink.Size = new System.Drawing.Size(752, 422);
            this.CellVarInfoPageOfMergeLink.TabIndex = 8;
            this.CellVarInfoPageOfMergeLink.Text = "合并链接";
            this.CellVarInfoPageOfMergeLink.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.MergeLinksFlowLayoutPanel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 55);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(746, 364);
            this.panel2.TabIndex = 3;
            // 
            // MergeLinksFlowLayoutPanel
            // 
            this.MergeLinksFlowLayoutPanel.Controls.Add(this.label2);
            this.MergeLinksFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MergeLinksFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.MergeLinksFlowLayoutPanel.Name = "MergeLinksFlowLayoutPanel";
            this.MergeLinksFlowLayoutPanel.Size = new System.Drawing.Size(746, 364);
            this.MergeLinksFlowLayoutPanel.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "label2";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CreateMegeLinkGroupButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(746, 52);
            this.panel1.TabIndex = 2;
            // 
            // CreateMegeLinkGroupButton
            // 
            this.CreateMegeLinkGroupButton.Location = new System.Drawing.Point(13, 12);
            this.CreateMegeLinkGroupButton.Name = "CreateMegeLinkGroupButton";
            this.CreateMegeLinkGroupButton.Size = new System.Drawing.Size(75, 23);
            this.CreateMegeLinkGroupButton.TabIndex = 0;
            this.CreateMegeLinkGroupButton.Text = "新建组";
            this.CreateMegeLinkGroupButton.UseVisualStyleBackColor = true;
            this.CreateMegeLinkGroupButton.Click += new System.EventHandler(this.CreateMegeLinkGroupButton_Click);
            // 
            // ExportBgd
            // 
            this.ExportBgd.AutoSize = true;
            this.ExportBgd.Location = new System.Drawing.Point(425, 7);
            this.ExportBgd.Name = "ExportBgd";
            this.ExportBgd.Size = new System.Drawing.Size(99, 23);
            this.ExportBgd.TabIndex = 62;
            this.ExportBgd.Text = "导出报告单";
            this.ExportBgd.UseVisualStyleBackColor = true;
            this.ExportBgd.Click += new System.EventHandler(this.ExportBgd_Click);
            // 
            // ImportBgd
            // 
            this.ImportBgd.AutoSize = true;
            this.ImportBgd.Location = new System.Drawing.Point(425, 36);
            this.ImportBgd.Name = "ImportBgd";
            this.ImportBgd.Size = new System.Drawing.Size(99, 23);
            this.ImportBgd.TabIndex = 63;
            this.ImportBgd.Text = "导入报告单";
            this.ImportBgd.UseVisualStyleBackColor = true;
            this.ImportBgd.Click += new System.EventHandler(this.ImportBgd_Click);
            // 
            // CellVarManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 448);
            this.Controls.Add(this.CellVarInfoTab);
            this.Name = "CellVarManagerForm";
            this.ShowIcon = false;
            this.Text = "变量详情";
            this.Shown += new System.EventHandler(this.CellVarManagerForm_Shown);
            this.CellVarInfoTab.ResumeLayout(false);
            this.CellVarInfoTabPage1.ResumeLayout(false);
            this.CellVarInfoTabPage1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.CellVarInfoTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LinkVarDataGridView)).EndInit();
            this.CellVarInfoTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CellVarDataGridView)).EndInit();
            this.CellVarInfoTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AreaVarDataGridView)).EndInit();
            this.CellVarInfoTabPageOfExcelFormula.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ExcelFormulaGridView)).EndInit();
            this.CellVarInfoTabPageOfStringVar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.StringVarGridView)).EndInit();
            this.CellVarInfoTabPageOfStringNote.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.StringNoteGridView)).EndInit();
            this.CellVarInfoTabPageOfSetting.ResumeLayout(false);
            this.CellVarInfoTabPageOfSetting.PerformLayout();
            this.CellVarInfoPageOfMergeLink.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.MergeLinksFlowLayoutPanel.ResumeLayout(false);
            this.MergeLinksFlowLayoutPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl CellVarInfoTab;
        private System.Windows.Forms.TabPage CellVarInfoTabPage1;
        private System.Windows.Forms.TabPage CellVarInfoTabPage2;
        private System.Windows.Forms.TabPage CellVarInfoTabPage3;
        private System.Windows.Forms.TabPage CellVarInfoTabPage4;
        private System.Windows.Forms.TextBox CurrentCellVarNameTextBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox CurrentCellLinkFormulaTextBox;
        private System.Windows.Forms.TextBox CurrentCellLinkNoteTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox CurrentCellInAreaNameTextBox;
        private System.Windows.Forms.DataGridView CellVarDataGridView;
        private System.Windows.Forms.DataGridView LinkVarDataGridView;
        private System.Windows.Forms.DataGridView AreaVarDataGridView;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox CUrrentCellPostionTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Position;
        private System.Windows.Forms.DataGridViewTextBoxColumn VarName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox ExcelFormulaTextBox;
        private System.Windows.Forms.TabPage CellVarInfoTabPageOfStringVar;
        private System.Windows.Forms.TabPage CellVarInfoTabPageOfExcelFormula;
        private System.Windows.Forms.DataGridView StringVarGridView;
        private System.Windows.Forms.DataGridView ExcelFormulaGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn StringVarGridView_VarName;
        private System.Windows.Forms.DataGridViewTextBoxColumn StringVarGridView_Content;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExcelFormualGridView_Position;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExcelFormualGridView_Content;
        private System.Windows.Forms.Button ClearCurrentCellExcelFormulaButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn LinkVarDataGridView_PositionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn LinkVarDataGridView_VarName;
        private System.Windows.Forms.DataGridViewTextBoxColumn LinkVarDataGridView_Note;
        private System.Windows.Forms.DataGridViewTextBoxColumn LinkVarDataGridView_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn LinkVarDataGridView_Formula;
        private System.Windows.Forms.TabPage CellVarInfoTabPageOfSetting;
        private System.Windows.Forms.Button SetCellVarButton;
        private System.Windows.Forms.Button ClearExcelFormulaButton;
        private System.Windows.Forms.Button SetAreaVarButton;
        private System.Windows.Forms.TextBox VarNameTextBox;
        private System.Windows.Forms.Button DeleteVarByNameButton;
        private System.Windows.Forms.TextBox BackgroundColorTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox SetCellBackgroundColorTextBox;
        private System.Windows.Forms.Button SetCellBackgroundColorButton;
        private System.Windows.Forms.Button AddSystemImageButton;
        private System.Windows.Forms.Button ExportCellByteFileButton;
        private System.Windows.Forms.Button ImageManagerButton;
        private System.Windows.Forms.Button BackageImageManagerButton;
        private System.Windows.Forms.Button SetCellStringVarValueButton;
        private System.Windows.Forms.TextBox StringVarNameTextBox;
        private System.Windows.Forms.TextBox StringVarValueTextBox;
        private System.Windows.Forms.Button GetCellStringVarValueButton;
        private System.Windows.Forms.Button ImportCellFileWithoutPasswordButton;
        private System.Windows.Forms.Button ExportCellFileWithoutPasswordButton;
        private System.Windows.Forms.Button ImportCellByteFileButton;
        private System.Windows.Forms.TabPage CellVarInfoTabPageOfStringNote;
        private System.Windows.Forms.DataGridView StringNoteGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.TabPage CellVarInfoPageOfMergeLink;
        private System.Windows.Forms.Button CreateMegeLinkGroupButton;
        private System.Windows.Forms.FlowLayoutPanel MergeLinksFlowLayoutPanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox PositionHeightTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox PositionWidthTextBox;
        private System.Windows.Forms.Button ImportBgd;
        private System.Windows.Forms.Button ExportBgd;
    }
}
