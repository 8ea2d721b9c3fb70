using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Default
{
    /// <summary>
    /// 输入搜索关键字，下拉列表为以前搜索过的关键字
    /// </summary>
    public class SearchForm : DialogBase
    {
        private IContainer components = null;
        private Label KeywordsLabel;
        private ComboBox KeywordsComboBox;
        private Button SubmitButton;
        private new Button CancelButton;

        public SearchForm(List<string> keywordList)
        {
            this.InitializeComponent();
            if (keywordList != null)
            {
                this.KeywordsComboBox.Items.AddRange(keywordList.ToArray());
            }
        }

        /// <summary>
        /// 输入的关键字
        /// </summary>
        public string Keywords
        {
            get { return this.KeywordsComboBox.Text; }
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            this.EnterHandler();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.KeywordsLabel = new Label();
            this.KeywordsComboBox = new ComboBox();
            this.SubmitButton = new Button();
            this.CancelButton = new Button();
            this.SuspendLayout();
            // 
            // KeywordsLabel
            // 
            this.KeywordsLabel.AutoSize = true;
            this.KeywordsLabel.Location = new Point(12, 18);
            this.KeywordsLabel.Name = "KeywordsLabel";
            this.KeywordsLabel.Size = new Size(41, 12);
            this.KeywordsLabel.TabIndex = 0;
            this.KeywordsLabel.Text = "关键字";
            // 
            // KeywordsComboBox
            // 
            this.KeywordsComboBox.Location = new Point(59, 14);
            this.KeywordsComboBox.Name = "KeywordsComboBox";
            this.KeywordsComboBox.Size = new Size(260, 20);
            this.KeywordsComboBox.TabIndex = 1;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new Point(163, 48);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(75, 25);
            this.SubmitButton.TabIndex = 2;
            this.SubmitButton.Text = "搜索";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new Point(244, 48);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(75, 25);
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "取消";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // SearchForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(334, 86);
            this.Controls.Add(this.KeywordsLabel);
            this.Controls.Add(this.KeywordsComboBox);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.CancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "搜索";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
