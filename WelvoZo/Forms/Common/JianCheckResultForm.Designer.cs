namespace WelvoZo.Forms.Common
{
    partial class JianCheckResultForm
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
            this.OkButton = new System.Windows.Forms.Button();
            this.ReturnButton = new System.Windows.Forms.Button();
            this.DefaultSettingsRadioButton = new System.Windows.Forms.RadioButton();
            this.CustomSettingsRadioButton = new System.Windows.Forms.RadioButton();
            this.PrimaryCheckResultFormatLabel = new System.Windows.Forms.Label();
            this.GeneralCheckResultFormatLabel = new System.Windows.Forms.Label();
            this.DefaultPrimaryCheckResultFormatLabel = new System.Windows.Forms.Label();
            this.DefaultGeneralCheckResultFormatLabel = new System.Windows.Forms.Label();
            this.PrimaryCheckResultFormatTextBox = new System.Windows.Forms.TextBox();
            this.GeneralCheckResultFormatTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OkButton.ForeColor = System.Drawing.Color.White;
            this.OkButton.Location = new System.Drawing.Point(343, 131);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 21;
            this.OkButton.Text = "确认";
            this.OkButton.UseVisualStyleBackColor = false;
            // 
            // ReturnButton
            // 
            this.ReturnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ReturnButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ReturnButton.Location = new System.Drawing.Point(424, 131);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new System.Drawing.Size(75, 23);
            this.ReturnButton.TabIndex = 22;
            this.ReturnButton.Text = "取消";
            this.ReturnButton.UseVisualStyleBackColor = true;
            // 
            // DefaultSettingsRadioButton
            // 
            this.DefaultSettingsRadioButton.AutoSize = true;
            this.DefaultSettingsRadioButton.Checked = true;
            this.DefaultSettingsRadioButton.Location = new System.Drawing.Point(51, 40);
            this.DefaultSettingsRadioButton.Name = "DefaultSettingsRadioButton";
            this.DefaultSettingsRadioButton.Size = new System.Drawing.Size(47, 16);
            this.DefaultSettingsRadioButton.TabIndex = 23;
            this.DefaultSettingsRadioButton.TabStop = true;
            this.DefaultSettingsRadioButton.Tag = "";
            this.DefaultSettingsRadioButton.Text = "默认";
            this.DefaultSettingsRadioButton.UseVisualStyleBackColor = true;
            // 
            // CustomSettingsRadioButton
            // 
            this.CustomSettingsRadioButton.AutoSize = true;
            this.CustomSettingsRadioButton.Location = new System.Drawing.Point(51, 65);
            this.CustomSettingsRadioButton.Name = "CustomSettingsRadioButton";
            this.CustomSettingsRadioButton.Size = new System.Drawing.Size(59, 16);
            this.CustomSettingsRadioButton.TabIndex = 24;
            this.CustomSettingsRadioButton.Tag = "";
            this.CustomSettingsRadioButton.Text = "自定义";
            this.CustomSettingsRadioButton.UseVisualStyleBackColor = true;
            this.CustomSettingsRadioButton.CheckedChanged += new System.EventHandler(this.CustomSettingsRadioButton_CheckedChanged);
            // 
            // PrimaryCheckResultFormatLabel
            // 
            this.PrimaryCheckResultFormatLabel.Location = new System.Drawing.Point(140, 17);
            this.PrimaryCheckResultFormatLabel.Name = "PrimaryCheckResultFormatLabel";
            this.PrimaryCheckResultFormatLabel.Size = new System.Drawing.Size(147, 23);
            this.PrimaryCheckResultFormatLabel.TabIndex = 26;
            this.PrimaryCheckResultFormatLabel.Text = "主控项目";
            this.PrimaryCheckResultFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GeneralCheckResultFormatLabel
            // 
            this.GeneralCheckResultFormatLabel.Location = new System.Drawing.Point(309, 17);
            this.GeneralCheckResultFormatLabel.Name = "GeneralCheckResultFormatLabel";
            this.GeneralCheckResultFormatLabel.Size = new System.Drawing.Size(147, 23);
            this.GeneralCheckResultFormatLabel.TabIndex = 27;
            this.GeneralCheckResultFormatLabel.Text = "一般项目";
            this.GeneralCheckResultFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DefaultPrimaryCheckResultFormatLabel
            // 
            this.DefaultPrimaryCheckResultFormatLabel.Location = new System.Drawing.Point(140, 43);
            this.DefaultPrimaryCheckResultFormatLabel.Name = "DefaultPrimaryCheckResultFormatLabel";
            this.DefaultPrimaryCheckResultFormatLabel.Size = new System.Drawing.Size(147, 12);
            this.DefaultPrimaryCheckResultFormatLabel.TabIndex = 28;
            this.DefaultPrimaryCheckResultFormatLabel.Text = "√";
            this.DefaultPrimaryCheckResultFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DefaultGeneralCheckResultFormatLabel
            // 
            this.DefaultGeneralCheckResultFormatLabel.Location = new System.Drawing.Point(309, 43);
            this.DefaultGeneralCheckResultFormatLabel.Name = "DefaultGeneralCheckResultFormatLabel";
            this.DefaultGeneralCheckResultFormatLabel.Size = new System.Drawing.Size(147, 12);
            this.DefaultGeneralCheckResultFormatLabel.TabIndex = 29;
            this.DefaultGeneralCheckResultFormatLabel.Text = "√";
            this.DefaultGeneralCheckResultFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PrimaryCheckResultFormatTextBox
            // 
            this.PrimaryCheckResultFormatTextBox.Location = new System.Drawing.Point(140, 63);
            this.PrimaryCheckResultFormatTextBox.Name = "PrimaryCheckResultFormatTextBox";
            this.PrimaryCheckResultFormatTextBox.Size = new System.Drawing.Size(147, 21);
            this.PrimaryCheckResultFormatTextBox.TabIndex = 30;
            this.PrimaryCheckResultFormatTextBox.Text = "符合要求";
            this.PrimaryCheckResultFormatTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.PrimaryCheckResultFormatTextBox.TextChanged += new System.EventHandler(this.TextBox1_TextChanged);
            // 
            // GeneralCheckResultFormatTextBox
            // 
            this.GeneralCheckResultFormatTextBox.Location = new System.Drawing.Point(308, 63);
            this.GeneralCheckResultFormatTextBox.Name = "GeneralCheckResultFormatTextBox";
            this.GeneralCheckResultFormatTextBox.Size = new System.Drawing.Size(147, 21);
            this.GeneralCheckResultFormatTextBox.TabIndex = 31;
            this.GeneralCheckResultFormatTextBox.Text = "合格";
            this.GeneralCheckResultFormatTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.GeneralCheckResultFormatTextBox.TextChanged += new System.EventHandler(this.TextBox1_TextChanged);
            // 
            // JianCheckResultForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ReturnButton;
            this.ClientSize = new System.Drawing.Size(511, 166);
            this.Controls.Add(this.GeneralCheckResultFormatTextBox);
            this.Controls.Add(this.PrimaryCheckResultFormatTextBox);
            this.Controls.Add(this.DefaultGeneralCheckResultFormatLabel);
            this.Controls.Add(this.DefaultPrimaryCheckResultFormatLabel);
            this.Controls.Add(this.GeneralCheckResultFormatLabel);
            this.Controls.Add(this.PrimaryCheckResultFormatLabel);
            this.Controls.Add(this.CustomSettingsRadioButton);
            this.Controls.Add(this.DefaultSettingsRadioButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.ReturnButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianCheckResultForm";
            this.ShowIcon = false;
            this.Tag = "";
            this.Text = "检验批检查结果";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button ReturnButton;
        private System.Windows.Forms.RadioButton DefaultSettingsRadioButton;
        private System.Windows.Forms.RadioButton CustomSettingsRadioButton;
        private System.Windows.Forms.Label PrimaryCheckResultFormatLabel;
        private System.Windows.Forms.Label GeneralCheckResultFormatLabel;
        private System.Windows.Forms.Label DefaultPrimaryCheckResultFormatLabel;
        private System.Windows.Forms.Label DefaultGeneralCheckResultFormatLabel;
        private System.Windows.Forms.TextBox PrimaryCheckResultFormatTextBox;
        private System.Windows.Forms.TextBox GeneralCheckResultFormatTextBox;
    }
}
