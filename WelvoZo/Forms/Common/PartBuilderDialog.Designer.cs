namespace WelvoZo.Forms.Common
{
    partial class PartBuilderDialog
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

    
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.TypeTab = new System.Windows.Forms.TabControl();
            this.BuildFloorPart = new System.Windows.Forms.TabPage();
            this.BuildNameForMoreFloorStart = new System.Windows.Forms.NumericUpDown();
            this.ChineseNumberCheckBox = new System.Windows.Forms.CheckBox();
            this.BuildNameForMoreFloorEnd = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.BuildNameForFloorEnd = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.BuildNameForFloorStart = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.BuildNameButton = new System.Windows.Forms.Button();
            this.BuildNameForSectionName = new System.Windows.Forms.TextBox();
            this.BuildNameMore = new System.Windows.Forms.CheckBox();
            this.BuildNameForPart = new System.Windows.Forms.TextBox();
            this.BuildNameForMoreLabel = new System.Windows.Forms.Label();
            this.BuildNameForMorePart = new System.Windows.Forms.TextBox();
            this.BuildRoadPart = new System.Windows.Forms.TabPage();
            this.RoadBEndNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.RoadKEndNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.RoadBStartNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.RoadKStartNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.RoadOnePartLongNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.KRoadSplitCharTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.RoadPartSubfixNameLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.RoadPartSubfixNameTextBox = new System.Windows.Forms.TextBox();
            this.RoadKStartNameTextBox = new System.Windows.Forms.TextBox();
            this.BuildRoadPartButton = new System.Windows.Forms.Button();
            this.RoadKEndNameTextBox = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.RoadPartPrefixNameTextBox = new System.Windows.Forms.TextBox();
            this.RoadPartPrefixNameLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.BuildWellPart = new System.Windows.Forms.TabPage();
            this.WellEndPrefixTextBox = new System.Windows.Forms.TextBox();
            this.WellStartPrefixTextBox = new System.Windows.Forms.TextBox();
            this.WellOnePartLongNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.WellEndNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.WellStartNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.WellSplitCharTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.WellPartSubfixNameTextBox = new System.Windows.Forms.TextBox();
            this.BuildWellPartButton = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.WellPartPrefixNameTextBox = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.PartGroupBox = new System.Windows.Forms.GroupBox();
            this.PartTextBox = new System.Windows.Forms.TextBox();
            this.ButtonPanel = new System.Windows.Forms.Panel();
            this.MoreLink = new System.Windows.Forms.LinkLabel();
            this.DeleteCurrentProjectNodeCheckBox = new System.Windows.Forms.CheckBox();
            this.RefreshRandomCheckBox = new System.Windows.Forms.CheckBox();
            this.IsResourceTableCheckBox = new System.Windows.Forms.CheckBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.chkCopyYs = new System.Windows.Forms.CheckBox();
            this.chkCopyBy = new System.Windows.Forms.CheckBox();
            this.AddSpecialCharButton = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.TypeTab.SuspendLayout();
            this.BuildFloorPart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BuildNameForMoreFloorStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BuildNameForMoreFloorEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BuildNameForFloorEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BuildNameForFloorStart)).BeginInit();
            this.BuildRoadPart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RoadBEndNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RoadKEndNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RoadBStartNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RoadKStartNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RoadOnePartLongNumericUpDown)).BeginInit();
            this.BuildWellPart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WellOnePartLongNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WellEndNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WellStartNumericUpDown)).BeginInit();
            this.PartGroupBox.SuspendLayout();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TypeTab
            // 
            this.TypeTab.Controls.Add(this.BuildFloorPart);
            this.TypeTab.Controls.Add(this.BuildRoadPart);
            this.TypeTab.Controls.Add(this.BuildWellPart);
            this.TypeTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.TypeTab.Location = new System.Drawing.Point(3, 3);
            this.TypeTab.Name = "TypeTab";
            this.TypeTab.SelectedIndex = 0;
            this.TypeTab.Size = new System.Drawing.Size(563, 100);
            this.TypeTab.TabIndex = 105;
            // 
            // BuildFloorPart
            // 
            this.BuildFloorPart.Controls.Add(this.BuildNameForMoreFloorStart);
            this.BuildFloorPart.Controls.Add(this.ChineseNumberCheckBox);
            this.BuildFloorPart.Controls.Add(this.BuildNameForMoreFloorEnd);
            this.BuildFloorPart.Controls.Add(this.label3);
            this.BuildFloorPart.Controls.Add(this.BuildNameForFloorEnd);
            this.BuildFloorPart.Controls.Add(this.label4);
            this.BuildFloorPart.Controls.Add(this.label6);
            this.BuildFloorPart.Controls.Add(this.BuildNameForFloorStart);
            this.BuildFloorPart.Controls.Add(this.label7);
            this.BuildFloorPart.Controls.Add(this.BuildNameButton);
            this.BuildFloorPart.Controls.Add(this.BuildNameForSectionName);
            this.BuildFloorPart.Controls.Add(this.BuildNameMore);
            this.BuildFloorPart.Controls.Add(this.BuildNameForPart);
            this.BuildFloorPart.Controls.Add(this.BuildNameForMoreLabel);
            this.BuildFloorPart.Controls.Add(this.BuildNameForMorePart);
            this.BuildFloorPart.Location = new System.Drawing.Point(4, 22);
            this.BuildFloorPart.Name = "BuildFloorPart";
            this.BuildFloorPart.Padding = new System.Windows.Forms.Padding(3);
            this.BuildFloorPart.Size = new System.Drawing.Size(555, 74);
            this.BuildFloorPart.TabIndex = 0;
            this.BuildFloorPart.Text = "楼层生成";
            this.BuildFloorPart.UseVisualStyleBackColor = true;
            // 
            // BuildNameForMoreFloorStart
            // 
            this.BuildNameForMoreFloorStart.Location = new System.Drawing.Point(82, 48);
            this.BuildNameForMoreFloorStart.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.BuildNameForMoreFloorStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BuildNameForMoreFloorStart.Name = "BuildNameForMoreFloorStart";
            this.BuildNameForMoreFloorStart.Size = new System.Drawing.Size(60, 21);
            this.BuildNameForMoreFloorStart.TabIndex = 102;
            this.BuildNameForMoreFloorStart.Value = new decimal(new int[] {
            11,
            0,
            0,
            0});
            this.BuildNameForMoreFloorStart.Visible = false;
            // 
            // ChineseNumberCheckBox
            // 
            this.ChineseNumberCheckBox.AutoSize = true;
            this.ChineseNumberCheckBox.Location = new System.Drawing.Point(13, 50);
            this.ChineseNumberCheckBox.Name = "ChineseNumberCheckBox";
            this.ChineseNumberCheckBox.Size = new System.Drawing.Size(72, 16);
            this.ChineseNumberCheckBox.TabIndex = 101;
            this.ChineseNumberCheckBox.Text = "中文数字";
            this.ChineseNumberCheckBox.UseVisualStyleBackColor = true;
            // 
            // BuildNameForMoreFloorEnd
            // 
            this.BuildNameForMoreFloorEnd.Location = new System.Drawing.Point(176, 47);
            this.BuildNameForMoreFloorEnd.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.BuildNameForMoreFloorEnd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BuildNameForMoreFloorEnd.Name = "BuildNameForMoreFloorEnd";
            this.BuildNameForMoreFloorEnd.Size = new System.Drawing.Size(60, 21);
            this.BuildNameForMoreFloorEnd.TabIndex = 15;
            this.BuildNameForMoreFloorEnd.Value = new decimal(new int[] {
            21,
            0,
            0,
            0});
            this.BuildNameForMoreFloorEnd.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 100;
            this.label3.Text = "施工段";
            // 
            // BuildNameForFloorEnd
            // 
            this.BuildNameForFloorEnd.Location = new System.Drawing.Point(176, 22);
            this.BuildNameForFloorEnd.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.BuildNameForFloorEnd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BuildNameForFloorEnd.Name = "BuildNameForFloorEnd";
            this.BuildNameForFloorEnd.Size = new System.Drawing.Size(60, 21);
            this.BuildNameForFloorEnd.TabIndex = 12;
            this.BuildNameForFloorEnd.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(80, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 12);
            this.label4.TabIndex = 18;
            this.label4.Text = "*层数";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(241, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 100;
            this.label6.Text = "部位";
            // 
            // BuildNameForFloorStart
            // 
            this.BuildNameForFloorStart.Location = new System.Drawing.Point(82, 22);
            this.BuildNameForFloorStart.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.BuildNameForFloorStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BuildNameForFloorStart.Name = "BuildNameForFloorStart";
            this.BuildNameForFloorStart.Size = new System.Drawing.Size(60, 21);
            this.BuildNameForFloorStart.TabIndex = 11;
            this.BuildNameForFloorStart.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(156, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 100;
            this.label7.Text = "至";
            // 
            // BuildNameButton
            // 
            this.BuildNameButton.Location = new System.Drawing.Point(307, 21);
            this.BuildNameButton.Name = "BuildNameButton";
            this.BuildNameButton.Size = new System.Drawing.Size(68, 25);
            this.BuildNameButton.TabIndex = 17;
            this.BuildNameButton.Text = "生成部位";
            this.BuildNameButton.UseVisualStyleBackColor = true;
            this.BuildNameButton.Click += new System.EventHandler(this.BuildNameButton_Click);
            // 
            // BuildNameForSectionName
            // 
            this.BuildNameForSectionName.Location = new System.Drawing.Point(13, 22);
            this.BuildNameForSectionName.Name = "BuildNameForSectionName";
            this.BuildNameForSectionName.Size = new System.Drawing.Size(64, 21);
            this.BuildNameForSectionName.TabIndex = 10;
            // 
            // BuildNameMore
            // 
            this.BuildNameMore.AutoSize = true;
            this.BuildNameMore.Location = new System.Drawing.Point(143, 37);
            this.BuildNameMore.Name = "BuildNameMore";
            this.BuildNameMore.Size = new System.Drawing.Size(30, 16);
            this.BuildNameMore.TabIndex = 24;
            this.BuildNameMore.Text = "&&";
            this.BuildNameMore.UseVisualStyleBackColor = true;
            this.BuildNameMore.CheckedChanged += new System.EventHandler(this.BuildNameMore_CheckedChanged);
            // 
            // BuildNameForPart
            // 
            this.BuildNameForPart.Location = new System.Drawing.Point(243, 22);
            this.BuildNameForPart.Name = "BuildNameForPart";
            this.BuildNameForPart.Size = new System.Drawing.Size(60, 21);
            this.BuildNameForPart.TabIndex = 13;
            // 
            // BuildNameForMoreLabel
            // 
            this.BuildNameForMoreLabel.AutoSize = true;
            this.BuildNameForMoreLabel.Location = new System.Drawing.Point(156, 52);
            this.BuildNameForMoreLabel.Name = "BuildNameForMoreLabel";
            this.BuildNameForMoreLabel.Size = new System.Drawing.Size(17, 12);
            this.BuildNameForMoreLabel.TabIndex = 100;
            this.BuildNameForMoreLabel.Text = "至";
            this.BuildNameForMoreLabel.Visible = false;
            // 
            // BuildNameForMorePart
            // 
            this.BuildNameForMorePart.Location = new System.Drawing.Point(243, 47);
            this.BuildNameForMorePart.Name = "BuildNameForMorePart";
            this.BuildNameForMorePart.Size = new System.Drawing.Size(60, 21);
            this.BuildNameForMorePart.TabIndex = 16;
            this.BuildNameForMorePart.Visible = false;
            // 
            // BuildRoadPart
            // 
            this.BuildRoadPart.Controls.Add(this.RoadBEndNumericUpDown);
            this.BuildRoadPart.Controls.Add(this.RoadKEndNumericUpDown);
            this.BuildRoadPart.Controls.Add(this.RoadBStartNumericUpDown);
            this.BuildRoadPart.Controls.Add(this.RoadKStartNumericUpDown);
            this.BuildRoadPart.Controls.Add(this.RoadOnePartLongNumericUpDown);
            this.BuildRoadPart.Controls.Add(this.KRoadSplitCharTextBox);
            this.BuildRoadPart.Controls.Add(this.label8);
            this.BuildRoadPart.Controls.Add(this.label13);
            this.BuildRoadPart.Controls.Add(this.label10);
            this.BuildRoadPart.Controls.Add(this.RoadPartSubfixNameLabel);
            this.BuildRoadPart.Controls.Add(this.label5);
            this.BuildRoadPart.Controls.Add(this.RoadPartSubfixNameTextBox);
            this.BuildRoadPart.Controls.Add(this.RoadKStartNameTextBox);
            this.BuildRoadPart.Controls.Add(this.BuildRoadPartButton);
            this.BuildRoadPart.Controls.Add(this.RoadKEndNameTextBox);
            this.BuildRoadPart.Controls.Add(this.label14);
            this.BuildRoadPart.Controls.Add(this.label12);
            this.BuildRoadPart.Controls.Add(this.RoadPartPrefixNameTextBox);
            this.BuildRoadPart.Controls.Add(this.RoadPartPrefixNameLabel);
            this.BuildRoadPart.Controls.Add(this.label2);
            this.BuildRoadPart.Location = new System.Drawing.Point(4, 22);
            this.BuildRoadPart.Name = "BuildRoadPart";
            this.BuildRoadPart.Padding = new System.Windows.Forms.Padding(3);
            this.BuildRoadPart.Size = new System.Drawing.Size(555, 74);
            this.BuildRoadPart.TabIndex = 1;
            this.BuildRoadPart.Text = "里程生成";
            this.BuildRoadPart.UseVisualStyleBackColor = true;
            // 
            // RoadBEndNumericUpDown
            // 
            this.RoadBEndNumericUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.RoadBEndNumericUpDown.Location = new System.Drawing.Point(214, 22);
            this.RoadBEndNumericUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.RoadBEndNumericUpDown.Name = "RoadBEndNumericUpDown";
            this.RoadBEndNumericUpDown.Size = new System.Drawing.Size(38, 21);
            this.RoadBEndNumericUpDown.TabIndex = 110;
            this.RoadBEndNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // RoadKEndNumericUpDown
            // 
            this.RoadKEndNumericUpDown.Location = new System.Drawing.Point(163, 22);
            this.RoadKEndNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.RoadKEndNumericUpDown.Name = "RoadKEndNumericUpDown";
            this.RoadKEndNumericUpDown.Size = new System.Drawing.Size(40, 21);
            this.RoadKEndNumericUpDown.TabIndex = 109;
            this.RoadKEndNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // RoadBStartNumericUpDown
            // 
            this.RoadBStartNumericUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.RoadBStartNumericUpDown.Location = new System.Drawing.Point(83, 22);
            this.RoadBStartNumericUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.RoadBStartNumericUpDown.Name = "RoadBStartNumericUpDown";
            this.RoadBStartNumericUpDown.Size = new System.Drawing.Size(38, 21);
            this.RoadBStartNumericUpDown.TabIndex = 108;
            // 
            // RoadKStartNumericUpDown
            // 
            this.RoadKStartNumericUpDown.Location = new System.Drawing.Point(33, 22);
            this.RoadKStartNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.RoadKStartNumericUpDown.Name = "RoadKStartNumericUpDown";
            this.RoadKStartNumericUpDown.Size = new System.Drawing.Size(40, 21);
            this.RoadKStartNumericUpDown.TabIndex = 107;
            // 
            // RoadOnePartLongNumericUpDown
            // 
            this.RoadOnePartLongNumericUpDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.RoadOnePartLongNumericUpDown.Location = new System.Drawing.Point(256, 22);
            this.RoadOnePartLongNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.RoadOnePartLongNumericUpDown.Name = "RoadOnePartLongNumericUpDown";
            this.RoadOnePartLongNumericUpDown.Size = new System.Drawing.Size(50, 21);
            this.RoadOnePartLongNumericUpDown.TabIndex = 106;
            this.RoadOnePartLongNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // KRoadSplitCharTextBox
            // 
            this.KRoadSplitCharTextBox.Location = new System.Drawing.Point(123, 22);
            this.KRoadSplitCharTextBox.Name = "KRoadSplitCharTextBox";
            this.KRoadSplitCharTextBox.Size = new System.Drawing.Size(18, 21);
            this.KRoadSplitCharTextBox.TabIndex = 50;
            this.KRoadSplitCharTextBox.Text = "～";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(213, 5);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 49;
            this.label8.Text = "米数";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(15, 6);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(41, 12);
            this.label13.TabIndex = 42;
            this.label13.Text = "公里数";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(146, 5);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 12);
            this.label10.TabIndex = 48;
            this.label10.Text = "公里数";
            // 
            // RoadPartSubfixNameLabel
            // 
            this.RoadPartSubfixNameLabel.AutoSize = true;
            this.RoadPartSubfixNameLabel.Location = new System.Drawing.Point(142, 51);
            this.RoadPartSubfixNameLabel.Name = "RoadPartSubfixNameLabel";
            this.RoadPartSubfixNameLabel.Size = new System.Drawing.Size(29, 12);
            this.RoadPartSubfixNameLabel.TabIndex = 47;
            this.RoadPartSubfixNameLabel.Text = "后缀";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(202, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 12);
            this.label5.TabIndex = 32;
            this.label5.Text = "+";
            // 
            // RoadPartSubfixNameTextBox
            // 
            this.RoadPartSubfixNameTextBox.Location = new System.Drawing.Point(173, 47);
            this.RoadPartSubfixNameTextBox.Name = "RoadPartSubfixNameTextBox";
            this.RoadPartSubfixNameTextBox.Size = new System.Drawing.Size(79, 21);
            this.RoadPartSubfixNameTextBox.TabIndex = 26;
            // 
            // RoadKStartNameTextBox
            // 
            this.RoadKStartNameTextBox.Location = new System.Drawing.Point(13, 22);
            this.RoadKStartNameTextBox.Name = "RoadKStartNameTextBox";
            this.RoadKStartNameTextBox.Size = new System.Drawing.Size(20, 21);
            this.RoadKStartNameTextBox.TabIndex = 28;
            this.RoadKStartNameTextBox.Text = "K";
            // 
            // BuildRoadPartButton
            // 
            this.BuildRoadPartButton.Location = new System.Drawing.Point(307, 21);
            this.BuildRoadPartButton.Name = "BuildRoadPartButton";
            this.BuildRoadPartButton.Size = new System.Drawing.Size(68, 25);
            this.BuildRoadPartButton.TabIndex = 27;
            this.BuildRoadPartButton.Text = "生成部位";
            this.BuildRoadPartButton.UseVisualStyleBackColor = true;
            this.BuildRoadPartButton.Click += new System.EventHandler(this.BuildRoadPartButton_Click);
            // 
            // RoadKEndNameTextBox
            // 
            this.RoadKEndNameTextBox.Location = new System.Drawing.Point(143, 22);
            this.RoadKEndNameTextBox.Name = "RoadKEndNameTextBox";
            this.RoadKEndNameTextBox.Size = new System.Drawing.Size(20, 21);
            this.RoadKEndNameTextBox.TabIndex = 29;
            this.RoadKEndNameTextBox.Text = "K";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(84, 6);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 12);
            this.label14.TabIndex = 43;
            this.label14.Text = "米数";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(252, 5);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(89, 12);
            this.label12.TabIndex = 41;
            this.label12.Text = "每几米生成一项";
            // 
            // RoadPartPrefixNameTextBox
            // 
            this.RoadPartPrefixNameTextBox.Location = new System.Drawing.Point(43, 47);
            this.RoadPartPrefixNameTextBox.Name = "RoadPartPrefixNameTextBox";
            this.RoadPartPrefixNameTextBox.Size = new System.Drawing.Size(78, 21);
            this.RoadPartPrefixNameTextBox.TabIndex = 25;
            // 
            // RoadPartPrefixNameLabel
            // 
            this.RoadPartPrefixNameLabel.AutoSize = true;
            this.RoadPartPrefixNameLabel.Location = new System.Drawing.Point(12, 51);
            this.RoadPartPrefixNameLabel.Name = "RoadPartPrefixNameLabel";
            this.RoadPartPrefixNameLabel.Size = new System.Drawing.Size(29, 12);
            this.RoadPartPrefixNameLabel.TabIndex = 39;
            this.RoadPartPrefixNameLabel.Text = "前缀";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(72, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "+";
            // 
            // BuildWellPart
            // 
            this.BuildWellPart.Controls.Add(this.WellEndPrefixTextBox);
            this.BuildWellPart.Controls.Add(this.WellStartPrefixTextBox);
            this.BuildWellPart.Controls.Add(this.WellOnePartLongNumericUpDown);
            this.BuildWellPart.Controls.Add(this.WellEndNumericUpDown);
            this.BuildWellPart.Controls.Add(this.WellStartNumericUpDown);
            this.BuildWellPart.Controls.Add(this.WellSplitCharTextBox);
            this.BuildWellPart.Controls.Add(this.label1);
            this.BuildWellPart.Controls.Add(this.label15);
            this.BuildWellPart.Controls.Add(this.WellPartSubfixNameTextBox);
            this.BuildWellPart.Controls.Add(this.BuildWellPartButton);
            this.BuildWellPart.Controls.Add(this.label17);
            this.BuildWellPart.Controls.Add(this.label18);
            this.BuildWellPart.Controls.Add(this.WellPartPrefixNameTextBox);
            this.BuildWellPart.Controls.Add(this.label19);
            this.BuildWellPart.Location = new System.Drawing.Point(4, 22);
            this.BuildWellPart.Name = "BuildWellPart";
            this.BuildWellPart.Padding = new System.Windows.Forms.Padding(3);
            this.BuildWellPart.Size = new System.Drawing.Size(555, 74);
            this.BuildWellPart.TabIndex = 2;
            this.BuildWellPart.Text = "井段生成";
            this.BuildWellPart.UseVisualStyleBackColor = true;
            // 
            // WellEndPrefixTextBox
            // 
            this.WellEndPrefixTextBox.Location = new System.Drawing.Point(143, 22);
            this.WellEndPrefixTextBox.Name = "WellEndPrefixTextBox";
            this.WellEndPrefixTextBox.Size = new System.Drawing.Size(30, 21);
            this.WellEndPrefixTextBox.TabIndex = 107;
            this.WellEndPrefixTextBox.Text = "W";
            // 
            // WellStartPrefixTextBox
            // 
            this.WellStartPrefixTextBox.Location = new System.Drawing.Point(13, 22);
            this.WellStartPrefixTextBox.Name = "WellStartPrefixTextBox";
            this.WellStartPrefixTextBox.Size = new System.Drawing.Size(30, 21);
            this.WellStartPrefixTextBox.TabIndex = 106;
            this.WellStartPrefixTextBox.Text = "W";
            // 
            // WellOnePartLongNumericUpDown
            // 
            this.WellOnePartLongNumericUpDown.Location = new System.Drawing.Point(247, 22);
            this.WellOnePartLongNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.WellOnePartLongNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.WellOnePartLongNumericUpDown.Name = "WellOnePartLongNumericUpDown";
            this.WellOnePartLongNumericUpDown.Size = new System.Drawing.Size(50, 21);
            this.WellOnePartLongNumericUpDown.TabIndex = 105;
            this.WellOnePartLongNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // WellEndNumericUpDown
            // 
            this.WellEndNumericUpDown.Location = new System.Drawing.Point(175, 22);
            this.WellEndNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.WellEndNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.WellEndNumericUpDown.Name = "WellEndNumericUpDown";
            this.WellEndNumericUpDown.Size = new System.Drawing.Size(60, 21);
            this.WellEndNumericUpDown.TabIndex = 104;
            this.WellEndNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // WellStartNumericUpDown
            // 
            this.WellStartNumericUpDown.Location = new System.Drawing.Point(46, 22);
            this.WellStartNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.WellStartNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.WellStartNumericUpDown.Name = "WellStartNumericUpDown";
            this.WellStartNumericUpDown.Size = new System.Drawing.Size(60, 21);
            this.WellStartNumericUpDown.TabIndex = 103;
            this.WellStartNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // WellSplitCharTextBox
            // 
            this.WellSplitCharTextBox.Location = new System.Drawing.Point(114, 21);
            this.WellSplitCharTextBox.Name = "WellSplitCharTextBox";
            this.WellSplitCharTextBox.Size = new System.Drawing.Size(20, 21);
            this.WellSplitCharTextBox.TabIndex = 70;
            this.WellSplitCharTextBox.Text = "～";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(141, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 69;
            this.label1.Text = "结束数字";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(144, 51);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(29, 12);
            this.label15.TabIndex = 67;
            this.label15.Text = "后缀";
            // 
            // WellPartSubfixNameTextBox
            // 
            this.WellPartSubfixNameTextBox.Location = new System.Drawing.Point(175, 48);
            this.WellPartSubfixNameTextBox.Name = "WellPartSubfixNameTextBox";
            this.WellPartSubfixNameTextBox.Size = new System.Drawing.Size(60, 21);
            this.WellPartSubfixNameTextBox.TabIndex = 58;
            // 
            // BuildWellPartButton
            // 
            this.BuildWellPartButton.Location = new System.Drawing.Point(307, 21);
            this.BuildWellPartButton.Name = "BuildWellPartButton";
            this.BuildWellPartButton.Size = new System.Drawing.Size(68, 25);
            this.BuildWellPartButton.TabIndex = 59;
            this.BuildWellPartButton.Text = "生成部位";
            this.BuildWellPartButton.UseVisualStyleBackColor = true;
            this.BuildWellPartButton.Click += new System.EventHandler(this.BuildWellPartButton_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 5);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 66;
            this.label17.Text = "开始数字";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(246, 5);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(89, 12);
            this.label18.TabIndex = 64;
            this.label18.Text = "每几个生成一项";
            // 
            // WellPartPrefixNameTextBox
            // 
            this.WellPartPrefixNameTextBox.Location = new System.Drawing.Point(46, 47);
            this.WellPartPrefixNameTextBox.Name = "WellPartPrefixNameTextBox";
            this.WellPartPrefixNameTextBox.Size = new System.Drawing.Size(60, 21);
            this.WellPartPrefixNameTextBox.TabIndex = 57;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(12, 51);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(29, 12);
            this.label19.TabIndex = 63;
            this.label19.Text = "前缀";
            // 
            // PartGroupBox
            // 
            this.PartGroupBox.Controls.Add(this.PartTextBox);
            this.PartGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PartGroupBox.Location = new System.Drawing.Point(3, 103);
            this.PartGroupBox.Name = "PartGroupBox";
            this.PartGroupBox.Size = new System.Drawing.Size(563, 308);
            this.PartGroupBox.TabIndex = 108;
            this.PartGroupBox.TabStop = false;
            this.PartGroupBox.Text = "部位";
            // 
            // PartTextBox
            // 
            this.PartTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PartTextBox.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PartTextBox.Location = new System.Drawing.Point(3, 17);
            this.PartTextBox.Multiline = true;
            this.PartTextBox.Name = "PartTextBox";
            this.PartTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.PartTextBox.Size = new System.Drawing.Size(557, 288);
            this.PartTextBox.TabIndex = 30;
            this.PartTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PartTextBox_KeyDown);
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.MoreLink);
            this.ButtonPanel.Controls.Add(this.DeleteCurrentProjectNodeCheckBox);
            this.ButtonPanel.Controls.Add(this.RefreshRandomCheckBox);
            this.ButtonPanel.Controls.Add(this.IsResourceTableCheckBox);
            this.ButtonPanel.Controls.Add(this.CloseButton);
            this.ButtonPanel.Controls.Add(this.chkCopyYs);
            this.ButtonPanel.Controls.Add(this.chkCopyBy);
            this.ButtonPanel.Controls.Add(this.AddSpecialCharButton);
            this.ButtonPanel.Controls.Add(this.SubmitButton);
            this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonPanel.Location = new System.Drawing.Point(3, 411);
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new System.Drawing.Size(563, 68);
            this.ButtonPanel.TabIndex = 32;
            // 
            // MoreLink
            // 
            this.MoreLink.AutoSize = true;
            this.MoreLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.MoreLink.Location = new System.Drawing.Point(302, 11);
            this.MoreLink.Name = "MoreLink";
            this.MoreLink.Size = new System.Drawing.Size(41, 12);
            this.MoreLink.TabIndex = 111;
            this.MoreLink.TabStop = true;
            this.MoreLink.Text = "更多>>";
            this.MoreLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.MoreLink_LinkClicked);
            // 
            // DeleteCurrentProjectNodeCheckBox
            // 
            this.DeleteCurrentProjectNodeCheckBox.AutoSize = true;
            this.DeleteCurrentProjectNodeCheckBox.Location = new System.Drawing.Point(270, 41);
            this.DeleteCurrentProjectNodeCheckBox.Name = "DeleteCurrentProjectNodeCheckBox";
            this.DeleteCurrentProjectNodeCheckBox.Size = new System.Drawing.Size(96, 16);
            this.DeleteCurrentProjectNodeCheckBox.TabIndex = 109;
            this.DeleteCurrentProjectNodeCheckBox.Text = "删除当前表格";
            this.DeleteCurrentProjectNodeCheckBox.UseVisualStyleBackColor = true;
            this.DeleteCurrentProjectNodeCheckBox.Visible = false;
            // 
            // RefreshRandomCheckBox
            // 
            this.RefreshRandomCheckBox.AutoSize = true;
            this.RefreshRandomCheckBox.Checked = true;
            this.RefreshRandomCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RefreshRandomCheckBox.Location = new System.Drawing.Point(147, 41);
            this.RefreshRandomCheckBox.Name = "RefreshRandomCheckBox";
            this.RefreshRandomCheckBox.Size = new System.Drawing.Size(108, 16);
            this.RefreshRandomCheckBox.TabIndex = 108;
            this.RefreshRandomCheckBox.Text = "重新示例数填写";
            this.RefreshRandomCheckBox.UseVisualStyleBackColor = true;
            this.RefreshRandomCheckBox.Visible = false;
            // 
            // IsResourceTableCheckBox
            // 
            this.IsResourceTableCheckBox.AutoSize = true;
            this.IsResourceTableCheckBox.Checked = true;
            this.IsResourceTableCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IsResourceTableCheckBox.Location = new System.Drawing.Point(8, 41);
            this.IsResourceTableCheckBox.Name = "IsResourceTableCheckBox";
            this.IsResourceTableCheckBox.Size = new System.Drawing.Size(120, 16);
            this.IsResourceTableCheckBox.TabIndex = 107;
            this.IsResourceTableCheckBox.Text = "新容量改变示例数";
            this.IsResourceTableCheckBox.UseVisualStyleBackColor = true;
            this.IsResourceTableCheckBox.Visible = false;
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CloseButton.Location = new System.Drawing.Point(469, 3);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(87, 30);
            this.CloseButton.TabIndex = 110;
            this.CloseButton.Text = "取消";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // chkCopyYs
            // 
            this.chkCopyYs.AutoSize = true;
            this.chkCopyYs.Location = new System.Drawing.Point(203, 10);
            this.chkCopyYs.Name = "chkCopyYs";
            this.chkCopyYs.Size = new System.Drawing.Size(96, 16);
            this.chkCopyYs.TabIndex = 6;
            this.chkCopyYs.Text = "复制原始记录";
            this.chkCopyYs.UseVisualStyleBackColor = true;
            // 
            // chkCopyBy
            // 
            this.chkCopyBy.AutoSize = true;
            this.chkCopyBy.Checked = true;
            this.chkCopyBy.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCopyBy.Location = new System.Drawing.Point(111, 10);
            this.chkCopyBy.Name = "chkCopyBy";
            this.chkCopyBy.Size = new System.Drawing.Size(84, 16);
            this.chkCopyBy.TabIndex = 5;
            this.chkCopyBy.Text = "复制报验单";
            this.chkCopyBy.UseVisualStyleBackColor = true;
            // 
            // AddSpecialCharButton
            // 
            this.AddSpecialCharButton.AutoSize = true;
            this.AddSpecialCharButton.Location = new System.Drawing.Point(8, 7);
            this.AddSpecialCharButton.Name = "AddSpecialCharButton";
            this.AddSpecialCharButton.Size = new System.Drawing.Size(87, 23);
            this.AddSpecialCharButton.TabIndex = 4;
            this.AddSpecialCharButton.Text = "插入特殊字符";
            this.AddSpecialCharButton.UseVisualStyleBackColor = true;
            this.AddSpecialCharButton.Click += new System.EventHandler(this.AddSpecialCharButton_Click);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SubmitButton.AutoSize = true;
            this.SubmitButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.SubmitButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SubmitButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.SubmitButton.Location = new System.Drawing.Point(373, 3);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(87, 30);
            this.SubmitButton.TabIndex = 3;
            this.SubmitButton.Text = "新建表格";
            this.SubmitButton.UseVisualStyleBackColor = false;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // PartBuilderDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(569, 482);
            this.Controls.Add(this.PartGroupBox);
            this.Controls.Add(this.TypeTab);
            this.Controls.Add(this.ButtonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PartBuilderDialog";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowIcon = false;
            this.Text = "新建表格";
            this.Shown += new System.EventHandler(this.PartBuilderForm_Shown);
            this.TypeTab.ResumeLayout(false);
            this.BuildFloorPart.ResumeLayout(false);
            this.BuildFloorPart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BuildNameForMoreFloorStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BuildNameForMoreFloorEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BuildNameForFloorEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BuildNameForFloorStart)).EndInit();
            this.BuildRoadPart.ResumeLayout(false);
            this.BuildRoadPart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RoadBEndNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RoadKEndNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RoadBStartNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RoadKStartNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RoadOnePartLongNumericUpDown)).EndInit();
            this.BuildWellPart.ResumeLayout(false);
            this.BuildWellPart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WellOnePartLongNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WellEndNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WellStartNumericUpDown)).EndInit();
            this.PartGroupBox.ResumeLayout(false);
            this.PartGroupBox.PerformLayout();
            this.ButtonPanel.ResumeLayout(false);
            this.ButtonPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl TypeTab;
        private System.Windows.Forms.TabPage BuildFloorPart;
        private System.Windows.Forms.NumericUpDown BuildNameForMoreFloorEnd;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown BuildNameForFloorEnd;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown BuildNameForFloorStart;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button BuildNameButton;
        private System.Windows.Forms.TextBox BuildNameForSectionName;
        private System.Windows.Forms.CheckBox BuildNameMore;
        private System.Windows.Forms.TextBox BuildNameForPart;
        private System.Windows.Forms.Label BuildNameForMoreLabel;
        private System.Windows.Forms.TextBox BuildNameForMorePart;
        private System.Windows.Forms.TabPage BuildRoadPart;
        private System.Windows.Forms.TextBox KRoadSplitCharTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label RoadPartSubfixNameLabel;
        private System.Windows.Forms.TextBox RoadPartSubfixNameTextBox;
        private System.Windows.Forms.TextBox RoadKStartNameTextBox;
        private System.Windows.Forms.TextBox RoadKEndNameTextBox;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label RoadPartPrefixNameLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox RoadPartPrefixNameTextBox;
        private System.Windows.Forms.Button BuildRoadPartButton;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox PartGroupBox;
        private System.Windows.Forms.Panel ButtonPanel;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.TabPage BuildWellPart;
        private System.Windows.Forms.TextBox WellSplitCharTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox WellPartSubfixNameTextBox;
        private System.Windows.Forms.Button BuildWellPartButton;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox WellPartPrefixNameTextBox;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown BuildNameForMoreFloorStart;
        private System.Windows.Forms.CheckBox ChineseNumberCheckBox;
        private System.Windows.Forms.NumericUpDown WellStartNumericUpDown;
        private System.Windows.Forms.NumericUpDown WellEndNumericUpDown;
        private System.Windows.Forms.NumericUpDown WellOnePartLongNumericUpDown;
        private System.Windows.Forms.NumericUpDown RoadOnePartLongNumericUpDown;
        private System.Windows.Forms.NumericUpDown RoadKStartNumericUpDown;
        private System.Windows.Forms.NumericUpDown RoadBStartNumericUpDown;
        private System.Windows.Forms.NumericUpDown RoadKEndNumericUpDown;
        private System.Windows.Forms.NumericUpDown RoadBEndNumericUpDown;
        private System.Windows.Forms.TextBox WellStartPrefixTextBox;
        private System.Windows.Forms.TextBox WellEndPrefixTextBox;
        private System.Windows.Forms.TextBox PartTextBox;
        private System.Windows.Forms.Button AddSpecialCharButton;
        private System.Windows.Forms.CheckBox chkCopyYs;
        private System.Windows.Forms.CheckBox chkCopyBy;
        private System.Windows.Forms.CheckBox DeleteCurrentProjectNodeCheckBox;
        private System.Windows.Forms.CheckBox RefreshRandomCheckBox;
        private System.Windows.Forms.CheckBox IsResourceTableCheckBox;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.LinkLabel MoreLink;

    }
}
