namespace WelvoZo.Forms.NumberSelectors.HeBeiShiZheng
{
    partial class JianNumberDialog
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
            this.button2 = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.XuHaoTextBox = new System.Windows.Forms.TextBox();
            this.ZhiFenBuComboBox = new System.Windows.Forms.ComboBox();
            this.FenBuComboBox = new System.Windows.Forms.ComboBox();
            this.UnitProjectComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.LeiXingComboBox = new System.Windows.Forms.ComboBox();
            this.FenXiangComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(574, 68);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(493, 68);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(599, 27);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 27;
            // 
            // ZhiFenBuComboBox
            // 
            this.ZhiFenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ZhiFenBuComboBox.FormattingEnabled = true;
            this.ZhiFenBuComboBox.Location = new System.Drawing.Point(366, 28);
            this.ZhiFenBuComboBox.Name = "ZhiFenBuComboBox";
            this.ZhiFenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.ZhiFenBuComboBox.TabIndex = 25;
            // 
            // FenBuComboBox
            // 
            this.FenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FenBuComboBox.FormattingEnabled = true;
            this.FenBuComboBox.Location = new System.Drawing.Point(247, 28);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // UnitProjectComboBox
            // 
            this.UnitProjectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UnitProjectComboBox.FormattingEnabled = true;
            this.UnitProjectComboBox.Location = new System.Drawing.Point(132, 28);
            this.UnitProjectComboBox.Name = "UnitProjectComboBox";
            this.UnitProjectComboBox.Size = new System.Drawing.Size(100, 20);
            this.UnitProjectComboBox.TabIndex = 23;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(605, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 22;
            this.label6.Text = "顺序号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(505, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "分项工程";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(382, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "子分部工程";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(273, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部工程";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(147, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 18;
            this.label2.Text = "子单位工程";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 17;
            this.label1.Text = "类型";
            // 
            // LeiXingComboBox
            // 
            this.LeiXingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LeiXingComboBox.FormattingEnabled = true;
            this.LeiXingComboBox.Location = new System.Drawing.Point(15, 28);
            this.LeiXingComboBox.Name = "LeiXingComboBox";
            this.LeiXingComboBox.Size = new System.Drawing.Size(100, 20);
            this.LeiXingComboBox.TabIndex = 16;
            // 
            // FenXiangComboBox
            // 
            this.FenXiangComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FenXiangComboBox.FormattingEnabled = true;
            this.FenXiangComboBox.Location = new System.Drawing.Point(484, 28);
            this.FenXiangComboBox.Name = "FenXiangComboBox";
            this.FenXiangComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenXiangComboBox.TabIndex = 30;
            // 
            // JianNumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 101);
            this.Controls.Add(this.FenXiangComboBox);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.XuHaoTextBox);
            this.Controls.Add(this.ZhiFenBuComboBox);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.UnitProjectComboBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LeiXingComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianNumberDialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.JianNumberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.TextBox XuHaoTextBox;
        private System.Windows.Forms.ComboBox ZhiFenBuComboBox;
        private System.Windows.Forms.ComboBox FenBuComboBox;
        private System.Windows.Forms.ComboBox UnitProjectComboBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox LeiXingComboBox;
        private System.Windows.Forms.ComboBox FenXiangComboBox;
    }
}
