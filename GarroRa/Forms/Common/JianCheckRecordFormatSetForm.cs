using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 检验批检查记录/检查结果格式设置。格式中的 {总数} {合格数} {不合格数} {合格率} 在填表时替换成数值；
    /// 确认后由 FormatContent 取回编辑后的格式，取消时调用方保留原值。
    /// </summary>
    public class JianCheckRecordFormatSetForm : DialogBase
    {
        private IContainer components = null;

        public JianCheckRecordFormatSetForm(string formatContent)
            : this("检验批检查记录格式", formatContent, null)
        {
        }

        public JianCheckRecordFormatSetForm(string title, string formatContent, string sampleResult)
        {
            InitializeComponent();
            Text = title;
            FormatTextBox.Text = formatContent;
            // 没有示例时不显示示例行
            SampleLabel.Text = string.IsNullOrEmpty(sampleResult) ? string.Empty : "示例：" + sampleResult;
        }

        /// <summary>
        /// 编辑后的格式（去掉首尾空白）
        /// </summary>
        public string FormatContent
        {
            get { return FormatTextBox.Text.Trim(); }
        }

        protected override bool HandleEnterKey => false;

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(FormatTextBox.Text.Trim()))
            {
                MessageBoxDialog.Show(this, "内容不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                FormatTextBox.Focus();
                return;
            }
            EnterHandler();
        }

        private void ReturnButton_Click(object sender, EventArgs e)
        {
            EscHandler();
        }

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
            this.FormatTextBox = new TextBox();
            this.SampleLabel = new Label();
            this.PlaceholderLabel = new Label();
            this.OkButton = new Button();
            this.ReturnButton = new Button();
            this.SuspendLayout();
            // 
            // FormatTextBox
            // 
            this.FormatTextBox.Location = new Point(16, 16);
            this.FormatTextBox.Multiline = true;
            this.FormatTextBox.Name = "FormatTextBox";
            this.FormatTextBox.Size = new Size(400, 60);
            this.FormatTextBox.TabIndex = 0;
            // 
            // PlaceholderLabel
            // 
            this.PlaceholderLabel.Location = new Point(16, 86);
            this.PlaceholderLabel.Name = "PlaceholderLabel";
            this.PlaceholderLabel.Size = new Size(400, 20);
            this.PlaceholderLabel.Text = "可用：{总数} {合格数} {不合格数} {合格率}";
            // 
            // SampleLabel
            // 
            this.SampleLabel.Location = new Point(16, 112);
            this.SampleLabel.Name = "SampleLabel";
            this.SampleLabel.Size = new Size(400, 20);
            // 
            // OkButton
            // 
            this.OkButton.Location = new Point(236, 144);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new Size(85, 30);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = "确认";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            // 
            // ReturnButton
            // 
            this.ReturnButton.Location = new Point(331, 144);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new Size(85, 30);
            this.ReturnButton.TabIndex = 2;
            this.ReturnButton.Text = "取消";
            this.ReturnButton.UseVisualStyleBackColor = true;
            this.ReturnButton.Click += new EventHandler(this.ReturnButton_Click);
            // 
            // JianCheckRecordFormatSetForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(432, 188);
            this.Controls.Add(this.FormatTextBox);
            this.Controls.Add(this.PlaceholderLabel);
            this.Controls.Add(this.SampleLabel);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.ReturnButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianCheckRecordFormatSetForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TextBox FormatTextBox;
        private Label SampleLabel;
        private Label PlaceholderLabel;
        private Button OkButton;
        private Button ReturnButton;
    }
}
