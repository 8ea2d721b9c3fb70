namespace WelvoZo.Forms.CellSetting
{
    partial class JianPageCheckNumberEditDialog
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
            this.MultipleCheckRadioButton = new System.Windows.Forms.RadioButton();
            this.FullCheckRadioButton = new System.Windows.Forms.RadioButton();
            this.NumberCheckRadioButton = new System.Windows.Forms.RadioButton();
            this.NumberTextBox = new System.Windows.Forms.TextBox();
            this.MultipleTextBox = new System.Windows.Forms.TextBox();
            this.MultipleCheckLabel = new System.Windows.Forms.Label();
            this.MinCheckNumberLabel = new System.Windows.Forms.Label();
            this.MinNumberTextBox = new System.Windows.Forms.TextBox();
            this.CheckNumberLabel = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.TallyRadioButton = new System.Windows.Forms.RadioButton();
            this.CheckNumber2Label = new System.Windows.Forms.Label();
            this.Number2TextBox = new System.Windows.Forms.TextBox();
            this.Number2CheckRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // MultipleCheckRadioButton
            // 
            this.MultipleCheckRadioButton.AutoSize = true;
            this.MultipleCheckRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MultipleCheckRadioButton.Location = new System.Drawing.Point(22, 17);
            this.MultipleCheckRadioButton.Name = "MultipleCheckRadioButton";
            this.MultipleCheckRadioButton.Size = new System.Drawing.Size(75, 16);
            this.MultipleCheckRadioButton.TabIndex = 0;
            this.MultipleCheckRadioButton.TabStop = true;
            this.MultipleCheckRadioButton.Text = "指定倍数";
            this.MultipleCheckRadioButton.UseVisualStyleBackColor = true;
            this.MultipleCheckRadioButton.CheckedChanged += new System.EventHandler(this.MultipleCheckRadioButton_CheckedChanged);
            // 
            // FullCheckRadioButton
            // 
            this.FullCheckRadioButton.AutoSize = true;
            this.FullCheckRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FullCheckRadioButton.Location = new System.Drawing.Point(22, 146);
            this.FullCheckRadioButton.Name = "FullCheckRadioButton";
            this.FullCheckRadioButton.Size = new System.Drawing.Size(36, 16);
            this.FullCheckRadioButton.TabIndex = 6;
            this.FullCheckRadioButton.TabStop = true;
            this.FullCheckRadioButton.Text = "全";
            this.FullCheckRadioButton.UseVisualStyleBackColor = true;
            this.FullCheckRadioButton.CheckedChanged += new System.EventHandler(this.FullCheckRadioButton_CheckedChanged);
            // 
            // NumberCheckRadioButton
            // 
            this.NumberCheckRadioButton.AutoSize = true;
            this.NumberCheckRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.NumberCheckRadioButton.Location = new System.Drawing.Point(22, 50);
            this.NumberCheckRadioButton.Name = "NumberCheckRadioButton";
            this.NumberCheckRadioButton.Size = new System.Drawing.Size(75, 16);
            this.NumberCheckRadioButton.TabIndex = 4;
            this.NumberCheckRadioButton.TabStop = true;
            this.NumberCheckRadioButton.Text = "固定数量";
            this.NumberCheckRadioButton.UseVisualStyleBackColor = true;
            this.NumberCheckRadioButton.CheckedChanged += new System.EventHandler(this.NumberCheckRadioButton_CheckedChanged);
            // 
            // NumberTextBox
            // 
            this.NumberTextBox.Location = new System.Drawing.Point(130, 51);
            this.NumberTextBox.Name = "NumberTextBox";
            this.NumberTextBox.Size = new System.Drawing.Size(40, 21);
            this.NumberTextBox.TabIndex = 5;
            // 
            // MultipleTextBox
            // 
            this.MultipleTextBox.Location = new System.Drawing.Point(131, 16);
            this.MultipleTextBox.Name = "MultipleTextBox";
            this.MultipleTextBox.Size = new System.Drawing.Size(39, 21);
            this.MultipleTextBox.TabIndex = 2;
            // 
            // MultipleCheckLabel
            // 
            this.MultipleCheckLabel.AutoSize = true;
            this.MultipleCheckLabel.Location = new System.Drawing.Point(98, 20);
            this.MultipleCheckLabel.Name = "MultipleCheckLabel";
            this.MultipleCheckLabel.Size = new System.Drawing.Size(29, 12);
            this.MultipleCheckLabel.TabIndex = 5;
            this.MultipleCheckLabel.Text = "倍数";
            // 
            // MinCheckNumberLabel
            // 
            this.MinCheckNumberLabel.AutoSize = true;
            this.MinCheckNumberLabel.Location = new System.Drawing.Point(176, 19);
            this.MinCheckNumberLabel.Name = "MinCheckNumberLabel";
            this.MinCheckNumberLabel.Size = new System.Drawing.Size(41, 12);
            this.MinCheckNumberLabel.TabIndex = 6;
            this.MinCheckNumberLabel.Text = "不小于";
            // 
            // MinNumberTextBox
            // 
            this.MinNumberTextBox.Location = new System.Drawing.Point(222, 16);
            this.MinNumberTextBox.Name = "MinNumberTextBox";
            this.MinNumberTextBox.Size = new System.Drawing.Size(40, 21);
            this.MinNumberTextBox.TabIndex = 3;
            // 
            // CheckNumberLabel
            // 
            this.CheckNumberLabel.AutoSize = true;
            this.CheckNumberLabel.Location = new System.Drawing.Point(98, 54);
            this.CheckNumberLabel.Name = "CheckNumberLabel";
            this.CheckNumberLabel.Size = new System.Drawing.Size(29, 12);
            this.CheckNumberLabel.TabIndex = 8;
            this.CheckNumberLabel.Text = "数量";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(96, 174);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 9;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // TallyRadioButton
            // 
            this.TallyRadioButton.AutoSize = true;
            this.TallyRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TallyRadioButton.Location = new System.Drawing.Point(22, 115);
            this.TallyRadioButton.Name = "TallyRadioButton";
            this.TallyRadioButton.Size = new System.Drawing.Size(75, 16);
            this.TallyRadioButton.TabIndex = 10;
            this.TallyRadioButton.TabStop = true;
            this.TallyRadioButton.Text = "计数抽样";
            this.TallyRadioButton.UseVisualStyleBackColor = true;
            // 
            // CheckNumber2Label
            // 
            this.CheckNumber2Label.AutoSize = true;
            this.CheckNumber2Label.Location = new System.Drawing.Point(98, 89);
            this.CheckNumber2Label.Name = "CheckNumber2Label";
            this.CheckNumber2Label.Size = new System.Drawing.Size(29, 12);
            this.CheckNumber2Label.TabIndex = 13;
            this.CheckNumber2Label.Text = "数量";
            // 
            // Number2TextBox
            // 
            this.Number2TextBox.Location = new System.Drawing.Point(130, 86);
            this.Number2TextBox.Name = "Number2TextBox";
            this.Number2TextBox.Size = new System.Drawing.Size(40, 21);
            this.Number2TextBox.TabIndex = 12;
            // 
            // Number2CheckRadioButton
            // 
            this.Number2CheckRadioButton.AutoSize = true;
            this.Number2CheckRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Number2CheckRadioButton.Location = new System.Drawing.Point(22, 85);
            this.Number2CheckRadioButton.Name = "Number2CheckRadioButton";
            this.Number2CheckRadioButton.Size = new System.Drawing.Size(75, 16);
            this.Number2CheckRadioButton.TabIndex = 11;
            this.Number2CheckRadioButton.TabStop = true;
            this.Number2CheckRadioButton.Text = "两井之间";
            this.Number2CheckRadioButton.UseVisualStyleBackColor = true;
            this.Number2CheckRadioButton.CheckedChanged += new System.EventHandler(this.Number2CheckRadioButton_CheckedChanged);
            // 
            // JianPageCheckNumberEditDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 218);
            this.Controls.Add(this.CheckNumber2Label);
            this.Controls.Add(this.Number2TextBox);
            this.Controls.Add(this.Number2CheckRadioButton);
            this.Controls.Add(this.TallyRadioButton);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.CheckNumberLabel);
            this.Controls.Add(this.MinNumberTextBox);
            this.Controls.Add(this.MinCheckNumberLabel);
            this.Controls.Add(this.MultipleCheckLabel);
            this.Controls.Add(this.MultipleTextBox);
            this.Controls.Add(this.NumberTextBox);
            this.Controls.Add(this.NumberCheckRadioButton);
            this.Controls.Add(this.FullCheckRadioButton);
            this.Controls.Add(this.MultipleCheckRadioButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianPageCheckNumberEditDialog";
            this.ShowIcon = false;
            this.Text = "数量设置";
            this.Shown += new System.EventHandler(this.JianPageCheckNumberEditDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton MultipleCheckRadioButton;
        private System.Windows.Forms.RadioButton FullCheckRadioButton;
        private System.Windows.Forms.RadioButton NumberCheckRadioButton;
        private System.Windows.Forms.TextBox NumberTextBox;
        private System.Windows.Forms.TextBox MultipleTextBox;
        private System.Windows.Forms.Label MultipleCheckLabel;
        private System.Windows.Forms.Label MinCheckNumberLabel;
        private System.Windows.Forms.TextBox MinNumberTextBox;
        private System.Windows.Forms.Label CheckNumberLabel;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RadioButton TallyRadioButton;
        private System.Windows.Forms.Label CheckNumber2Label;
        private System.Windows.Forms.TextBox Number2TextBox;
        private System.Windows.Forms.RadioButton Number2CheckRadioButton;
    }
}
