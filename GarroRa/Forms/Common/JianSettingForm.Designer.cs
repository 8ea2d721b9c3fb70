namespace GarroRa.Forms.Common
{
    partial class JianSettingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public class SettingModel
        {
            /// <summary>
            /// 主控项目，检查记录格式
            /// </summary>
            public string PrimaryRecordFormat { get; set; }
            /// <summary>
            /// 主控项目，检查结果格式
            /// </summary>
            public string PrimaryResultFormat { get; set; }
            /// <summary>
            /// 主控项目全数情况，检查记录格式
            /// </summary>
            public string PrimaryRecordFormatAll { get; set; }
            /// <summary>
            /// 主控项目全数情况，检查结果格式
            /// </summary>
            public string PrimaryResultFormatAll { get; set; }
            /// <summary>
            /// 一般项目，检查记录格式
            /// </summary>
            public string GeneralRecordFormat { get; set; }
            /// <summary>
            /// 一般项目，检查结果格式
            /// </summary>
            public string GeneralResultFormat { get; set; }
            /// <summary>
            /// 一般项目全数情况，检查记录格式
            /// </summary>
            public string GeneralRecordFormatAll { get; set; }
            /// <summary>
            /// 一般项目全数情况，检查结果格式
            /// </summary>
            public string GeneralResultFormatAll { get; set; }
            /// <summary>
            /// 未抽查项目主控项目，检查结果
            /// </summary>
            public string PrimaryProjectUnCheckResult { get; set; }

            /// <summary>
            /// 未抽查项目一般项目，检查结果
            /// </summary>
            public string GeneralProjectUnCheckResult { get; set; }
        }

        public SettingModel SettingValue
        {
            get
            {
                return new SettingModel()
                {
                    PrimaryRecordFormat = this.CheckRecordPrimaryTextBox.Text,
                    PrimaryResultFormat = this.CheckResultPrimaryTextBox.Text,
                    PrimaryRecordFormatAll = this.CheckRecordPrimaryAllTextBox.Text,
                    PrimaryResultFormatAll = this.CheckResultPrimaryAllTextBox.Text,
                    GeneralRecordFormat = this.CheckRecordGeneralTextBox.Text,
                    GeneralResultFormat = this.CheckResultGeneralTextBox.Text,
                    GeneralRecordFormatAll = this.CheckRecordGeneralAllTextBox.Text,
                    GeneralResultFormatAll = this.CheckResultGeneralAllTextBox.Text,
                    PrimaryProjectUnCheckResult = this.UnCheckResultPrimaryTextBox.Text,
                    GeneralProjectUnCheckResult = this.UnCheckResultGeneralTextBox.Text
                };
            }
        }

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PrimaryGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.CheckResultPrimaryTextBox = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.CheckResultPrimaryButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.CheckRecordPrimaryTextBox = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CheckRecordPrimaryButton = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.CheckResultPrimaryAllTextBox = new System.Windows.Forms.TextBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.CheckResultPrimaryAllButton = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.CheckRecordPrimaryAllTextBox = new System.Windows.Forms.TextBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.CheckRecordPrimaryAllButton = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.CheckResultGeneralAllTextBox = new System.Windows.Forms.TextBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.CheckResultGeneralAllButton = new System.Windows.Forms.Button();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.panel11 = new System.Windows.Forms.Panel();
            this.CheckRecordGeneralAllTextBox = new System.Windows.Forms.TextBox();
            this.panel12 = new System.Windows.Forms.Panel();
            this.CheckRecordGeneralAllButton = new System.Windows.Forms.Button();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.panel13 = new System.Windows.Forms.Panel();
            this.CheckResultGeneralTextBox = new System.Windows.Forms.TextBox();
            this.panel14 = new System.Windows.Forms.Panel();
            this.CheckResultGeneralButton = new System.Windows.Forms.Button();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.panel15 = new System.Windows.Forms.Panel();
            this.CheckRecordGeneralTextBox = new System.Windows.Forms.TextBox();
            this.panel16 = new System.Windows.Forms.Panel();
            this.CheckRecordGeneralButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.ReturnButton = new System.Windows.Forms.Button();
            this.ResetButton = new System.Windows.Forms.Button();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.panel17 = new System.Windows.Forms.Panel();
            this.UnCheckResultGeneralTextBox = new System.Windows.Forms.TextBox();
            this.panel18 = new System.Windows.Forms.Panel();
            this.UnCheckResultGeneralButton = new System.Windows.Forms.Button();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.panel19 = new System.Windows.Forms.Panel();
            this.UnCheckResultPrimaryTextBox = new System.Windows.Forms.TextBox();
            this.panel20 = new System.Windows.Forms.Panel();
            this.UnCheckResultPrimaryButton = new System.Windows.Forms.Button();
            this.ResetStyle1Button = new System.Windows.Forms.Button();
            this.ResetStyle2Button = new System.Windows.Forms.Button();
            this.PrimaryUnCheckButtonPanel = new System.Windows.Forms.Panel();
            this.PrimaryUnCheckChar3Button = new System.Windows.Forms.Button();
            this.PrimaryUnCheckChar2Button = new System.Windows.Forms.Button();
            this.PrimaryUnCheckChar1Button = new System.Windows.Forms.Button();
            this.GeneralUnCheckButtonPanel = new System.Windows.Forms.Panel();
            this.GeneralUnCheckChar3Button = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.GeneralUnCheckChar2Button = new System.Windows.Forms.Button();
            this.GeneralUnCheckChar1Button = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.PrimaryGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel10.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel12.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel14.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.panel15.SuspendLayout();
            this.panel16.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.panel17.SuspendLayout();
            this.panel18.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.panel19.SuspendLayout();
            this.panel20.SuspendLayout();
            this.PrimaryUnCheckButtonPanel.SuspendLayout();
            this.GeneralUnCheckButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // PrimaryGroupBox
            // 
            this.PrimaryGroupBox.Controls.Add(this.groupBox2);
            this.PrimaryGroupBox.Controls.Add(this.groupBox1);
            this.PrimaryGroupBox.Location = new System.Drawing.Point(12, 12);
            this.PrimaryGroupBox.Name = "PrimaryGroupBox";
            this.PrimaryGroupBox.Size = new System.Drawing.Size(686, 125);
            this.PrimaryGroupBox.TabIndex = 0;
            this.PrimaryGroupBox.TabStop = false;
            this.PrimaryGroupBox.Text = "主控项目设置";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Controls.Add(this.panel4);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox2.Location = new System.Drawing.Point(425, 17);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(258, 105);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "检查结果";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.CheckResultPrimaryTextBox);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 17);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(252, 56);
            this.panel3.TabIndex = 11;
            // 
            // CheckResultPrimaryTextBox
            // 
            this.CheckResultPrimaryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckResultPrimaryTextBox.Location = new System.Drawing.Point(0, 0);
            this.CheckResultPrimaryTextBox.Multiline = true;
            this.CheckResultPrimaryTextBox.Name = "CheckResultPrimaryTextBox";
            this.CheckResultPrimaryTextBox.ReadOnly = true;
            this.CheckResultPrimaryTextBox.Size = new System.Drawing.Size(252, 56);
            this.CheckResultPrimaryTextBox.TabIndex = 9;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.CheckResultPrimaryButton);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(3, 73);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(252, 29);
            this.panel4.TabIndex = 10;
            // 
            // CheckResultPrimaryButton
            // 
            this.CheckResultPrimaryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckResultPrimaryButton.Location = new System.Drawing.Point(174, 3);
            this.CheckResultPrimaryButton.Name = "CheckResultPrimaryButton";
            this.CheckResultPrimaryButton.Size = new System.Drawing.Size(75, 23);
            this.CheckResultPrimaryButton.TabIndex = 0;
            this.CheckResultPrimaryButton.Text = "修改格式";
            this.CheckResultPrimaryButton.UseVisualStyleBackColor = true;
            this.CheckResultPrimaryButton.Click += new System.EventHandler(this.CheckResultPrimaryButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(3, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(416, 105);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "检查记录";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.CheckRecordPrimaryTextBox);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(410, 56);
            this.panel2.TabIndex = 11;
            // 
            // CheckRecordPrimaryTextBox
            // 
            this.CheckRecordPrimaryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckRecordPrimaryTextBox.Location = new System.Drawing.Point(0, 0);
            this.CheckRecordPrimaryTextBox.Multiline = true;
            this.CheckRecordPrimaryTextBox.Name = "CheckRecordPrimaryTextBox";
            this.CheckRecordPrimaryTextBox.ReadOnly = true;
            this.CheckRecordPrimaryTextBox.Size = new System.Drawing.Size(410, 56);
            this.CheckRecordPrimaryTextBox.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CheckRecordPrimaryButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(410, 29);
            this.panel1.TabIndex = 10;
            // 
            // CheckRecordPrimaryButton
            // 
            this.CheckRecordPrimaryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckRecordPrimaryButton.Location = new System.Drawing.Point(332, 3);
            this.CheckRecordPrimaryButton.Name = "CheckRecordPrimaryButton";
            this.CheckRecordPrimaryButton.Size = new System.Drawing.Size(75, 23);
            this.CheckRecordPrimaryButton.TabIndex = 0;
            this.CheckRecordPrimaryButton.Text = "修改格式";
            this.CheckRecordPrimaryButton.UseVisualStyleBackColor = true;
            this.CheckRecordPrimaryButton.Click += new System.EventHandler(this.CheckRecordPrimaryButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Controls.Add(this.groupBox5);
            this.groupBox3.Location = new System.Drawing.Point(21, 296);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(686, 120);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "主控项目(全数情况)";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.panel5);
            this.groupBox4.Controls.Add(this.panel6);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox4.Location = new System.Drawing.Point(425, 17);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(258, 100);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "检查结果";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.CheckResultPrimaryAllTextBox);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(3, 17);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(252, 51);
            this.panel5.TabIndex = 11;
            // 
            // CheckResultPrimaryAllTextBox
            // 
            this.CheckResultPrimaryAllTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckResultPrimaryAllTextBox.Location = new System.Drawing.Point(0, 0);
            this.CheckResultPrimaryAllTextBox.Multiline = true;
            this.CheckResultPrimaryAllTextBox.Name = "CheckResultPrimaryAllTextBox";
            this.CheckResultPrimaryAllTextBox.ReadOnly = true;
            this.CheckResultPrimaryAllTextBox.Size = new System.Drawing.Size(252, 51);
            this.CheckResultPrimaryAllTextBox.TabIndex = 9;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.CheckResultPrimaryAllButton);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(3, 68);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(252, 29);
            this.panel6.TabIndex = 10;
            // 
            // CheckResultPrimaryAllButton
            // 
            this.CheckResultPrimaryAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckResultPrimaryAllButton.Location = new System.Drawing.Point(174, 3);
            this.CheckResultPrimaryAllButton.Name = "CheckResultPrimaryAllButton";
            this.CheckResultPrimaryAllButton.Size = new System.Drawing.Size(75, 23);
            this.CheckResultPrimaryAllButton.TabIndex = 0;
            this.CheckResultPrimaryAllButton.Text = "修改格式";
            this.CheckResultPrimaryAllButton.UseVisualStyleBackColor = true;
            this.CheckResultPrimaryAllButton.Click += new System.EventHandler(this.CheckResultPrimaryAllButton_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.panel7);
            this.groupBox5.Controls.Add(this.panel8);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox5.Location = new System.Drawing.Point(3, 17);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(416, 100);
            this.groupBox5.TabIndex = 11;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "检查记录";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.CheckRecordPrimaryAllTextBox);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(3, 17);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(410, 51);
            this.panel7.TabIndex = 11;
            // 
            // CheckRecordPrimaryAllTextBox
            // 
            this.CheckRecordPrimaryAllTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckRecordPrimaryAllTextBox.Location = new System.Drawing.Point(0, 0);
            this.CheckRecordPrimaryAllTextBox.Multiline = true;
            this.CheckRecordPrimaryAllTextBox.Name = "CheckRecordPrimaryAllTextBox";
            this.CheckRecordPrimaryAllTextBox.ReadOnly = true;
            this.CheckRecordPrimaryAllTextBox.Size = new System.Drawing.Size(410, 51);
            this.CheckRecordPrimaryAllTextBox.TabIndex = 9;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.CheckRecordPrimaryAllButton);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel8.Location = new System.Drawing.Point(3, 68);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(410, 29);
            this.panel8.TabIndex = 10;
            // 
            // CheckRecordPrimaryAllButton
            // 
            this.CheckRecordPrimaryAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckRecordPrimaryAllButton.Location = new System.Drawing.Point(332, 3);
            this.CheckRecordPrimaryAllButton.Name = "CheckRecordPrimaryAllButton";
            this.CheckRecordPrimaryAllButton.Size = new System.Drawing.Size(75, 23);
            this.CheckRecordPrimaryAllButton.TabIndex = 0;
            this.CheckRecordPrimaryAllButton.Text = "修改格式";
            this.CheckRecordPrimaryAllButton.UseVisualStyleBackColor = true;
            this.CheckRecordPrimaryAllButton.Click += new System.EventHandler(this.CheckRecordPrimaryAllButton_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.groupBox7);
            this.groupBox6.Controls.Add(this.groupBox8);
            this.groupBox6.Location = new System.Drawing.Point(21, 428);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(686, 120);
            this.groupBox6.TabIndex = 3;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "一般项目(全数情况)";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.panel9);
            this.groupBox7.Controls.Add(this.panel10);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox7.Location = new System.Drawing.Point(425, 17);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(258, 100);
            this.groupBox7.TabIndex = 12;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "检查结果";
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.CheckResultGeneralAllTextBox);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(3, 17);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(252, 51);
            this.panel9.TabIndex = 11;
            // 
            // CheckResultGeneralAllTextBox
            // 
            this.CheckResultGeneralAllTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckResultGeneralAllTextBox.Location = new System.Drawing.Point(0, 0);
            this.CheckResultGeneralAllTextBox.Multiline = true;
            this.CheckResultGeneralAllTextBox.Name = "CheckResultGeneralAllTextBox";
            this.CheckResultGeneralAllTextBox.ReadOnly = true;
            this.CheckResultGeneralAllTextBox.Size = new System.Drawing.Size(252, 51);
            this.CheckResultGeneralAllTextBox.TabIndex = 9;
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.CheckResultGeneralAllButton);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel10.Location = new System.Drawing.Point(3, 68);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(252, 29);
            this.panel10.TabIndex = 10;
            // 
            // CheckResultGeneralAllButton
            // 
            this.CheckResultGeneralAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckResultGeneralAllButton.Location = new System.Drawing.Point(174, 3);
            this.CheckResultGeneralAllButton.Name = "CheckResultGeneralAllButton";
            this.CheckResultGeneralAllButton.Size = new System.Drawing.Size(75, 23);
            this.CheckResultGeneralAllButton.TabIndex = 0;
            this.CheckResultGeneralAllButton.Text = "修改格式";
            this.CheckResultGeneralAllButton.UseVisualStyleBackColor = true;
            this.CheckResultGeneralAllButton.Click += new System.EventHandler(this.CheckResultGeneralAllButton_Click);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.panel11);
            this.groupBox8.Controls.Add(this.panel12);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox8.Location = new System.Drawing.Point(3, 17);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(416, 100);
            this.groupBox8.TabIndex = 11;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "检查记录";
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.CheckRecordGeneralAllTextBox);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(3, 17);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(410, 51);
            this.panel11.TabIndex = 11;
            // 
            // CheckRecordGeneralAllTextBox
            // 
            this.CheckRecordGeneralAllTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckRecordGeneralAllTextBox.Location = new System.Drawing.Point(0, 0);
            this.CheckRecordGeneralAllTextBox.Multiline = true;
            this.CheckRecordGeneralAllTextBox.Name = "CheckRecordGeneralAllTextBox";
            this.CheckRecordGeneralAllTextBox.ReadOnly = true;
            this.CheckRecordGeneralAllTextBox.Size = new System.Drawing.Size(410, 51);
            this.CheckRecordGeneralAllTextBox.TabIndex = 9;
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.CheckRecordGeneralAllButton);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel12.Location = new System.Drawing.Point(3, 68);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(410, 29);
            this.panel12.TabIndex = 10;
            // 
            // CheckRecordGeneralAllButton
            // 
            this.CheckRecordGeneralAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckRecordGeneralAllButton.Location = new System.Drawing.Point(332, 3);
            this.CheckRecordGeneralAllButton.Name = "CheckRecordGeneralAllButton";
            this.CheckRecordGeneralAllButton.Size = new System.Drawing.Size(75, 23);
            this.CheckRecordGeneralAllButton.TabIndex = 0;
            this.CheckRecordGeneralAllButton.Text = "修改格式";
            this.CheckRecordGeneralAllButton.UseVisualStyleBackColor = true;
            this.CheckRecordGeneralAllButton.Click += new System.EventHandler(this.CheckRecordGeneralAllButton_Click);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.groupBox10);
            this.groupBox9.Controls.Add(this.groupBox11);
            this.groupBox9.Location = new System.Drawing.Point(15, 145);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(686, 125);
            this.groupBox9.TabIndex = 2;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "一般项目设置";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.panel13);
            this.groupBox10.Controls.Add(this.panel14);
            this.groupBox10.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox10.Location = new System.Drawing.Point(425, 17);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(258, 105);
            this.groupBox10.TabIndex = 12;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "检查结果";
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.CheckResultGeneralTextBox);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(3, 17);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(252, 56);
            this.panel13.TabIndex = 11;
            // 
            // CheckResultGeneralTextBox
            // 
            this.CheckResultGeneralTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckResultGeneralTextBox.Location = new System.Drawing.Point(0, 0);
            this.CheckResultGeneralTextBox.Multiline = true;
            this.CheckResultGeneralTextBox.Name = "CheckResultGeneralTextBox";
            this.CheckResultGeneralTextBox.ReadOnly = true;
            this.CheckResultGeneralTextBox.Size = new System.Drawing.Size(252, 56);
            this.CheckResultGeneralTextBox.TabIndex = 9;
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.CheckResultGeneralButton);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel14.Location = new System.Drawing.Point(3, 73);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(252, 29);
            this.panel14.TabIndex = 10;
            // 
            // CheckResultGeneralButton
            // 
            this.CheckResultGeneralButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckResultGeneralButton.Location = new System.Drawing.Point(174, 3);
            this.CheckResultGeneralButton.Name = "CheckResultGeneralButton";
            this.CheckResultGeneralButton.Size = new System.Drawing.Size(75, 23);
            this.CheckResultGeneralButton.TabIndex = 0;
            this.CheckResultGeneralButton.Text = "修改格式";
            this.CheckResultGeneralButton.UseVisualStyleBackColor = true;
            this.CheckResultGeneralButton.Click += new System.EventHandler(this.CheckResultGeneralButton_Click);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.panel15);
            this.groupBox11.Controls.Add(this.panel16);
            this.groupBox11.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox11.Location = new System.Drawing.Point(3, 17);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(416, 105);
            this.groupBox11.TabIndex = 11;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "检查记录";
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.CheckRecordGeneralTextBox);
            this.panel15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel15.Location = new System.Drawing.Point(3, 17);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(410, 56);
            this.panel15.TabIndex = 11;
            // 
            // CheckRecordGeneralTextBox
            // 
            this.CheckRecordGeneralTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckRecordGeneralTextBox.Location = new System.Drawing.Point(0, 0);
            this.CheckRecordGeneralTextBox.Multiline = true;
            this.CheckRecordGeneralTextBox.Name = "CheckRecordGeneralTextBox";
            this.CheckRecordGeneralTextBox.ReadOnly = true;
            this.CheckRecordGeneralTextBox.Size = new System.Drawing.Size(410, 56);
            this.CheckRecordGeneralTextBox.TabIndex = 9;
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.CheckRecordGeneralButton);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel16.Location = new System.Drawing.Point(3, 73);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(410, 29);
            this.panel16.TabIndex = 10;
            // 
            // CheckRecordGeneralButton
            // 
            this.CheckRecordGeneralButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckRecordGeneralButton.Location = new System.Drawing.Point(332, 3);
            this.CheckRecordGeneralButton.Name = "CheckRecordGeneralButton";
            this.CheckRecordGeneralButton.Size = new System.Drawing.Size(75, 23);
            this.CheckRecordGeneralButton.TabIndex = 0;
            this.CheckRecordGeneralButton.Text = "修改格式";
            this.CheckRecordGeneralButton.UseVisualStyleBackColor = true;
            this.CheckRecordGeneralButton.Click += new System.EventHandler(this.CheckRecordGeneralButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OkButton.ForeColor = System.Drawing.Color.White;
            this.OkButton.Location = new System.Drawing.Point(546, 712);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 25);
            this.OkButton.TabIndex = 23;
            this.OkButton.Text = "确认";
            this.OkButton.UseVisualStyleBackColor = false;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // ReturnButton
            // 
            this.ReturnButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ReturnButton.Location = new System.Drawing.Point(627, 712);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new System.Drawing.Size(75, 25);
            this.ReturnButton.TabIndex = 24;
            this.ReturnButton.Text = "取消";
            this.ReturnButton.UseVisualStyleBackColor = true;
            this.ReturnButton.Click += new System.EventHandler(this.ReturnButton_Click);
            // 
            // ResetButton
            // 
            this.ResetButton.Location = new System.Drawing.Point(215, 712);
            this.ResetButton.Name = "ResetButton";
            this.ResetButton.Size = new System.Drawing.Size(90, 23);
            this.ResetButton.TabIndex = 25;
            this.ResetButton.Text = "恢复默认设置";
            this.ResetButton.UseVisualStyleBackColor = true;
            this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.groupBox13);
            this.groupBox12.Controls.Add(this.groupBox14);
            this.groupBox12.Location = new System.Drawing.Point(18, 571);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(686, 120);
            this.groupBox12.TabIndex = 26;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "未抽查结果设置";
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.panel17);
            this.groupBox13.Controls.Add(this.panel18);
            this.groupBox13.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox13.Location = new System.Drawing.Point(350, 17);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(333, 100);
            this.groupBox13.TabIndex = 12;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "一般项目未抽查结果内容";
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.UnCheckResultGeneralTextBox);
            this.panel17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel17.Location = new System.Drawing.Point(3, 17);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(327, 51);
            this.panel17.TabIndex = 11;
            // 
            // UnCheckResultGeneralTextBox
            // 
            this.UnCheckResultGeneralTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UnCheckResultGeneralTextBox.Location = new System.Drawing.Point(0, 0);
            this.UnCheckResultGeneralTextBox.Multiline = true;
            this.UnCheckResultGeneralTextBox.Name = "UnCheckResultGeneralTextBox";
            this.UnCheckResultGeneralTextBox.ReadOnly = true;
            this.UnCheckResultGeneralTextBox.Size = new System.Drawing.Size(327, 51);
            this.UnCheckResultGeneralTextBox.TabIndex = 9;
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.GeneralUnCheckButtonPanel);
            this.panel18.Controls.Add(this.UnCheckResultGeneralButton);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel18.Location = new System.Drawing.Point(3, 68);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(327, 29);
            this.panel18.TabIndex = 10;
            // 
            // UnCheckResultGeneralButton
            // 
            this.UnCheckResultGeneralButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.UnCheckResultGeneralButton.Location = new System.Drawing.Point(249, 3);
            this.UnCheckResultGeneralButton.Name = "UnCheckResultGeneralButton";
            this.UnCheckResultGeneralButton.Size = new System.Drawing.Size(75, 23);
            this.UnCheckResultGeneralButton.TabIndex = 0;
            this.UnCheckResultGeneralButton.Text = "修改内容";
            this.UnCheckResultGeneralButton.UseVisualStyleBackColor = true;
            this.UnCheckResultGeneralButton.Click += new System.EventHandler(this.UnCheckResultGeneralButton_Click);
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.panel19);
            this.groupBox14.Controls.Add(this.panel20);
            this.groupBox14.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox14.Location = new System.Drawing.Point(3, 17);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(330, 100);
            this.groupBox14.TabIndex = 11;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "主控项目未抽查结果内容";
            // 
            // panel19
            // 
            this.panel19.Controls.Add(this.UnCheckResultPrimaryTextBox);
            this.panel19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel19.Location = new System.Drawing.Point(3, 17);
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(324, 51);
            this.panel19.TabIndex = 11;
            // 
            // UnCheckResultPrimaryTextBox
            // 
            this.UnCheckResultPrimaryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UnCheckResultPrimaryTextBox.Location = new System.Drawing.Point(0, 0);
            this.UnCheckResultPrimaryTextBox.Multiline = true;
            this.UnCheckResultPrimaryTextBox.Name = "UnCheckResultPrimaryTextBox";
            this.UnCheckResultPrimaryTextBox.ReadOnly = true;
            this.UnCheckResultPrimaryTextBox.Size = new System.Drawing.Size(324, 51);
            this.UnCheckResultPrimaryTextBox.TabIndex = 9;
            // 
            // panel20
            // 
            this.panel20.Controls.Add(this.PrimaryUnCheckButtonPanel);
            this.panel20.Controls.Add(this.UnCheckResultPrimaryButton);
            this.panel20.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel20.Location = new System.Drawing.Point(3, 68);
            this.panel20.Name = "panel20";
            this.panel20.Size = new System.Drawing.Size(324, 29);
            this.panel20.TabIndex = 10;
            // 
            // UnCheckResultPrimaryButton
            // 
            this.UnCheckResultPrimaryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.UnCheckResultPrimaryButton.Location = new System.Drawing.Point(246, 3);
            this.UnCheckResultPrimaryButton.Name = "UnCheckResultPrimaryButton";
            this.UnCheckResultPrimaryButton.Size = new System.Drawing.Size(75, 23);
            this.UnCheckResultPrimaryButton.TabIndex = 0;
            this.UnCheckResultPrimaryButton.Text = "修改内容";
            this.UnCheckResultPrimaryButton.UseVisualStyleBackColor = true;
            this.UnCheckResultPrimaryButton.Click += new System.EventHandler(this.UnCheckResultPrimaryButton_Click);
            // 
            // ResetStyle1Button
            // 
            this.ResetStyle1Button.Location = new System.Drawing.Point(23, 712);
            this.ResetStyle1Button.Name = "ResetStyle1Button";
            this.ResetStyle1Button.Size = new System.Drawing.Size(90, 23);
            this.ResetStyle1Button.TabIndex = 27;
            this.ResetStyle1Button.Text = "重置为样式一";
            this.ResetStyle1Button.UseVisualStyleBackColor = true;
            this.ResetStyle1Button.Click += new System.EventHandler(this.ResetStyle1Button_Click);
            // 
            // ResetStyle2Button
            // 
            this.ResetStyle2Button.Location = new System.Drawing.Point(119, 712);
            this.ResetStyle2Button.Name = "ResetStyle2Button";
            this.ResetStyle2Button.Size = new System.Drawing.Size(90, 23);
            this.ResetStyle2Button.TabIndex = 28;
            this.ResetStyle2Button.Text = "重置为样式二";
            this.ResetStyle2Button.UseVisualStyleBackColor = true;
            this.ResetStyle2Button.Click += new System.EventHandler(this.ResetStyle2Button_Click);
            // 
            // PrimaryUnCheckButtonPanel
            // 
            this.PrimaryUnCheckButtonPanel.Controls.Add(this.PrimaryUnCheckChar3Button);
            this.PrimaryUnCheckButtonPanel.Controls.Add(this.label1);
            this.PrimaryUnCheckButtonPanel.Controls.Add(this.PrimaryUnCheckChar2Button);
            this.PrimaryUnCheckButtonPanel.Controls.Add(this.PrimaryUnCheckChar1Button);
            this.PrimaryUnCheckButtonPanel.Location = new System.Drawing.Point(0, 0);
            this.PrimaryUnCheckButtonPanel.Name = "PrimaryUnCheckButtonPanel";
            this.PrimaryUnCheckButtonPanel.Size = new System.Drawing.Size(181, 34);
            this.PrimaryUnCheckButtonPanel.TabIndex = 30;
            // 
            // PrimaryUnCheckChar3Button
            // 
            this.PrimaryUnCheckChar3Button.AutoSize = true;
            this.PrimaryUnCheckChar3Button.Location = new System.Drawing.Point(131, 4);
            this.PrimaryUnCheckChar3Button.Name = "PrimaryUnCheckChar3Button";
            this.PrimaryUnCheckChar3Button.Size = new System.Drawing.Size(39, 23);
            this.PrimaryUnCheckChar3Button.TabIndex = 16;
            this.PrimaryUnCheckChar3Button.Text = "合格";
            this.PrimaryUnCheckChar3Button.UseVisualStyleBackColor = true;
            this.PrimaryUnCheckChar3Button.Click += new System.EventHandler(this.PrimaryUnCheckChar3Button_Click);
            // 
            // PrimaryUnCheckChar2Button
            // 
            this.PrimaryUnCheckChar2Button.AutoSize = true;
            this.PrimaryUnCheckChar2Button.Location = new System.Drawing.Point(69, 4);
            this.PrimaryUnCheckChar2Button.Name = "PrimaryUnCheckChar2Button";
            this.PrimaryUnCheckChar2Button.Size = new System.Drawing.Size(63, 23);
            this.PrimaryUnCheckChar2Button.TabIndex = 15;
            this.PrimaryUnCheckChar2Button.Text = "符合要求";
            this.PrimaryUnCheckChar2Button.UseVisualStyleBackColor = true;
            this.PrimaryUnCheckChar2Button.Click += new System.EventHandler(this.PrimaryUnCheckChar2Button_Click);
            // 
            // PrimaryUnCheckChar1Button
            // 
            this.PrimaryUnCheckChar1Button.AutoSize = true;
            this.PrimaryUnCheckChar1Button.Location = new System.Drawing.Point(43, 4);
            this.PrimaryUnCheckChar1Button.Name = "PrimaryUnCheckChar1Button";
            this.PrimaryUnCheckChar1Button.Size = new System.Drawing.Size(27, 23);
            this.PrimaryUnCheckChar1Button.TabIndex = 14;
            this.PrimaryUnCheckChar1Button.Text = "√";
            this.PrimaryUnCheckChar1Button.UseVisualStyleBackColor = true;
            this.PrimaryUnCheckChar1Button.Click += new System.EventHandler(this.PrimaryUnCheckChar1Button_Click);
            // 
            // GeneralUnCheckButtonPanel
            // 
            this.GeneralUnCheckButtonPanel.Controls.Add(this.GeneralUnCheckChar3Button);
            this.GeneralUnCheckButtonPanel.Controls.Add(this.label5);
            this.GeneralUnCheckButtonPanel.Controls.Add(this.GeneralUnCheckChar2Button);
            this.GeneralUnCheckButtonPanel.Controls.Add(this.GeneralUnCheckChar1Button);
            this.GeneralUnCheckButtonPanel.Location = new System.Drawing.Point(0, 0);
            this.GeneralUnCheckButtonPanel.Name = "GeneralUnCheckButtonPanel";
            this.GeneralUnCheckButtonPanel.Size = new System.Drawing.Size(181, 34);
            this.GeneralUnCheckButtonPanel.TabIndex = 30;
            // 
            // GeneralUnCheckChar3Button
            // 
            this.GeneralUnCheckChar3Button.AutoSize = true;
            this.GeneralUnCheckChar3Button.Location = new System.Drawing.Point(131, 4);
            this.GeneralUnCheckChar3Button.Name = "GeneralUnCheckChar3Button";
            this.GeneralUnCheckChar3Button.Size = new System.Drawing.Size(39, 23);
            this.GeneralUnCheckChar3Button.TabIndex = 16;
            this.GeneralUnCheckChar3Button.Text = "合格";
            this.GeneralUnCheckChar3Button.UseVisualStyleBackColor = true;
            this.GeneralUnCheckChar3Button.Click += new System.EventHandler(this.GeneralUnCheckChar3Button_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 13;
            this.label5.Text = "设为：";
            // 
            // GeneralUnCheckChar2Button
            // 
            this.GeneralUnCheckChar2Button.AutoSize = true;
            this.GeneralUnCheckChar2Button.Location = new System.Drawing.Point(69, 4);
            this.GeneralUnCheckChar2Button.Name = "GeneralUnCheckChar2Button";
            this.GeneralUnCheckChar2Button.Size = new System.Drawing.Size(63, 23);
            this.GeneralUnCheckChar2Button.TabIndex = 15;
            this.GeneralUnCheckChar2Button.Text = "符合要求";
            this.GeneralUnCheckChar2Button.UseVisualStyleBackColor = true;
            this.GeneralUnCheckChar2Button.Click += new System.EventHandler(this.GeneralUnCheckChar2Button_Click);
            // 
            // GeneralUnCheckChar1Button
            // 
            this.GeneralUnCheckChar1Button.AutoSize = true;
            this.GeneralUnCheckChar1Button.Location = new System.Drawing.Point(43, 4);
            this.GeneralUnCheckChar1Button.Name = "GeneralUnCheckChar1Button";
            this.GeneralUnCheckChar1Button.Size = new System.Drawing.Size(27, 23);
            this.GeneralUnCheckChar1Button.TabIndex = 14;
            this.GeneralUnCheckChar1Button.Text = "√";
            this.GeneralUnCheckChar1Button.UseVisualStyleBackColor = true;
            this.GeneralUnCheckChar1Button.Click += new System.EventHandler(this.GeneralUnCheckChar1Button_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "设为：";
            // 
            // JianSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 755);
            this.Controls.Add(this.ResetStyle2Button);
            this.Controls.Add(this.ResetStyle1Button);
            this.Controls.Add(this.groupBox12);
            this.Controls.Add(this.ResetButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.ReturnButton);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.PrimaryGroupBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianSettingForm";
            this.ShowIcon = false;
            this.Text = "检验批检查内容格式设置";
            this.PrimaryGroupBox.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel12.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.panel15.ResumeLayout(false);
            this.panel15.PerformLayout();
            this.panel16.ResumeLayout(false);
            this.groupBox12.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.panel17.ResumeLayout(false);
            this.panel17.PerformLayout();
            this.panel18.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.panel19.ResumeLayout(false);
            this.panel19.PerformLayout();
            this.panel20.ResumeLayout(false);
            this.PrimaryUnCheckButtonPanel.ResumeLayout(false);
            this.PrimaryUnCheckButtonPanel.PerformLayout();
            this.GeneralUnCheckButtonPanel.ResumeLayout(false);
            this.GeneralUnCheckButtonPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox PrimaryGroupBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox CheckRecordPrimaryTextBox;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button CheckRecordPrimaryButton;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox CheckResultPrimaryTextBox;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button CheckResultPrimaryButton;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox CheckResultPrimaryAllTextBox;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button CheckResultPrimaryAllButton;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.TextBox CheckRecordPrimaryAllTextBox;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Button CheckRecordPrimaryAllButton;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.TextBox CheckResultGeneralAllTextBox;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Button CheckResultGeneralAllButton;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.TextBox CheckRecordGeneralAllTextBox;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Button CheckRecordGeneralAllButton;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.TextBox CheckResultGeneralTextBox;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Button CheckResultGeneralButton;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.TextBox CheckRecordGeneralTextBox;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Button CheckRecordGeneralButton;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button ReturnButton;
        private System.Windows.Forms.Button ResetButton;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.TextBox UnCheckResultGeneralTextBox;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.Button UnCheckResultGeneralButton;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.Panel panel19;
        private System.Windows.Forms.TextBox UnCheckResultPrimaryTextBox;
        private System.Windows.Forms.Panel panel20;
        private System.Windows.Forms.Button UnCheckResultPrimaryButton;
        private System.Windows.Forms.Button ResetStyle1Button;
        private System.Windows.Forms.Button ResetStyle2Button;
        private System.Windows.Forms.Panel GeneralUnCheckButtonPanel;
        private System.Windows.Forms.Button GeneralUnCheckChar3Button;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button GeneralUnCheckChar2Button;
        private System.Windows.Forms.Button GeneralUnCheckChar1Button;
        private System.Windows.Forms.Panel PrimaryUnCheckButtonPanel;
        private System.Windows.Forms.Button PrimaryUnCheckChar3Button;
        private System.Windows.Forms.Button PrimaryUnCheckChar2Button;
        private System.Windows.Forms.Button PrimaryUnCheckChar1Button;
        private System.Windows.Forms.Label label1;
    }
}
