namespace WelvoZo.Forms.CellSetting
{
    partial class JianTFPageCheckNumberEditDialog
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
            this.IsFullRadioButton = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.NotFullRadioButton = new System.Windows.Forms.RadioButton();
            this.IsReserveRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // IsFullRadioButton
            // 
            this.IsFullRadioButton.AutoSize = true;
            this.IsFullRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.IsFullRadioButton.Location = new System.Drawing.Point(102, 16);
            this.IsFullRadioButton.Name = "IsFullRadioButton";
            this.IsFullRadioButton.Size = new System.Drawing.Size(49, 16);
            this.IsFullRadioButton.TabIndex = 6;
            this.IsFullRadioButton.TabStop = true;
            this.IsFullRadioButton.Text = "全数";
            this.IsFullRadioButton.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(235, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 9;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // NotFullRadioButton
            // 
            this.NotFullRadioButton.AutoSize = true;
            this.NotFullRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.NotFullRadioButton.Location = new System.Drawing.Point(22, 16);
            this.NotFullRadioButton.Name = "NotFullRadioButton";
            this.NotFullRadioButton.Size = new System.Drawing.Size(62, 16);
            this.NotFullRadioButton.TabIndex = 10;
            this.NotFullRadioButton.TabStop = true;
            this.NotFullRadioButton.Text = "对照表";
            this.NotFullRadioButton.UseVisualStyleBackColor = true;
            // 
            // IsReserveRadioButton
            // 
            this.IsReserveRadioButton.AutoSize = true;
            this.IsReserveRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.IsReserveRadioButton.Location = new System.Drawing.Point(169, 16);
            this.IsReserveRadioButton.Name = "IsReserveRadioButton";
            this.IsReserveRadioButton.Size = new System.Drawing.Size(36, 16);
            this.IsReserveRadioButton.TabIndex = 11;
            this.IsReserveRadioButton.TabStop = true;
            this.IsReserveRadioButton.Text = "无";
            this.IsReserveRadioButton.UseVisualStyleBackColor = true;
            // 
            // JianTFPageCheckNumberEditDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 54);
            this.Controls.Add(this.IsReserveRadioButton);
            this.Controls.Add(this.NotFullRadioButton);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.IsFullRadioButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianTFPageCheckNumberEditDialog";
            this.ShowIcon = false;
            this.Text = "抽样设置";
            this.Shown += new System.EventHandler(this.JianTFPageCheckNumberEditDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton IsFullRadioButton;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RadioButton NotFullRadioButton;
        private System.Windows.Forms.RadioButton IsReserveRadioButton;
    }
}
