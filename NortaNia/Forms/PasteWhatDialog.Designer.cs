namespace NortaNia.Forms
{
    partial class PasteWhatDialog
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SameSizeCheckBox = new System.Windows.Forms.CheckBox();
            this.SkipBlankCheckBox = new System.Windows.Forms.CheckBox();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SameSizeCheckBox
            // 
            this.SameSizeCheckBox.AutoSize = true;
            this.SameSizeCheckBox.Checked = true;
            this.SameSizeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SameSizeCheckBox.Location = new System.Drawing.Point(20, 18);
            this.SameSizeCheckBox.Name = "SameSizeCheckBox";
            this.SameSizeCheckBox.Size = new System.Drawing.Size(120, 16);
            this.SameSizeCheckBox.TabIndex = 0;
            this.SameSizeCheckBox.Text = "保持行高列宽一致";
            // 
            // SkipBlankCheckBox
            // 
            this.SkipBlankCheckBox.AutoSize = true;
            this.SkipBlankCheckBox.Checked = true;
            this.SkipBlankCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SkipBlankCheckBox.Location = new System.Drawing.Point(20, 44);
            this.SkipBlankCheckBox.Name = "SkipBlankCheckBox";
            this.SkipBlankCheckBox.Size = new System.Drawing.Size(96, 16);
            this.SkipBlankCheckBox.TabIndex = 1;
            this.SkipBlankCheckBox.Text = "跳过空单元格";
            // 
            // SubmitButton
            // 
            this.SubmitButton.BackColor = System.Drawing.SystemColors.Control;
            this.SubmitButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SubmitButton.Location = new System.Drawing.Point(40, 76);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 2;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = false;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = System.Drawing.SystemColors.Control;
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CloseButton.Location = new System.Drawing.Point(125, 76);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Text = "取消";
            this.CloseButton.UseVisualStyleBackColor = false;
            // 
            // PasteWhatDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 112);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.SkipBlankCheckBox);
            this.Controls.Add(this.SameSizeCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasteWhatDialog";
            this.ShowInTaskbar = false;
            this.Text = "选择性粘贴";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
