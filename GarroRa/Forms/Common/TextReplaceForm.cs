using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 替换表格内容：输入查找内容与替换内容（下拉中是以前用过的），可选全字匹配。
    /// </summary>
    public class TextReplaceForm : DialogBase
    {
        public class ResultModel
        {
            /// <summary>
            /// 查找内容
            /// </summary>
            public string Keywords { get; set; }

            /// <summary>
            /// 替换为
            /// </summary>
            public string ReplaceText { get; set; }

            /// <summary>
            /// 全字匹配：单元格内容与查找内容完全相同才替换
            /// </summary>
            public bool IsExactMatch { get; set; }
        }

        private IContainer components = null;
        private Label KeywordLabel;
        private ComboBox KeywordComboBox;
        private Label ReplaceTextLabel;
        private ComboBox ReplaceTextComboBox;
        private CheckBox ExactMatchCheckBox;
        private Panel ButtonPanel;
        private Button SubmitButton;
        private new Button CancelButton;

        /// <summary>
        /// keywords and texts are the earlier search and replacement entries, newest first; either
        /// may be null.
        /// </summary>
        public TextReplaceForm(List<string> keywords, List<string> texts)
        {
            InitializeComponent();
            if (keywords != null)
            {
                KeywordComboBox.Items.AddRange(keywords.ToArray());
            }
            if (texts != null)
            {
                ReplaceTextComboBox.Items.AddRange(texts.ToArray());
            }
        }

        public ResultModel ReturnResult { get; private set; }

        protected override void EnterHandler()
        {
            // The replacement may be empty (the found text is removed); the search text may not.
            if (string.IsNullOrEmpty(KeywordComboBox.Text))
            {
                MessageBoxDialog.Show(this, "请输入查找内容", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                KeywordComboBox.Focus();
                return;
            }
            ReturnResult = new ResultModel
            {
                Keywords = KeywordComboBox.Text,
                ReplaceText = ReplaceTextComboBox.Text,
                IsExactMatch = ExactMatchCheckBox.Checked
            };
            base.EnterHandler();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            EnterHandler();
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
            this.KeywordLabel = new Label();
            this.KeywordComboBox = new ComboBox();
            this.ReplaceTextLabel = new Label();
            this.ReplaceTextComboBox = new ComboBox();
            this.ExactMatchCheckBox = new CheckBox();
            this.ButtonPanel = new Panel();
            this.SubmitButton = new Button();
            this.CancelButton = new Button();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // KeywordLabel
            // 
            this.KeywordLabel.AutoSize = true;
            this.KeywordLabel.Location = new Point(12, 18);
            this.KeywordLabel.Name = "KeywordLabel";
            this.KeywordLabel.Text = "查找内容：";
            // 
            // KeywordComboBox
            // 
            this.KeywordComboBox.Location = new Point(84, 14);
            this.KeywordComboBox.Name = "KeywordComboBox";
            this.KeywordComboBox.Size = new Size(280, 20);
            this.KeywordComboBox.TabIndex = 0;
            // 
            // ReplaceTextLabel
            // 
            this.ReplaceTextLabel.AutoSize = true;
            this.ReplaceTextLabel.Location = new Point(12, 50);
            this.ReplaceTextLabel.Name = "ReplaceTextLabel";
            this.ReplaceTextLabel.Text = "替换为：";
            // 
            // ReplaceTextComboBox
            // 
            this.ReplaceTextComboBox.Location = new Point(84, 46);
            this.ReplaceTextComboBox.Name = "ReplaceTextComboBox";
            this.ReplaceTextComboBox.Size = new Size(280, 20);
            this.ReplaceTextComboBox.TabIndex = 1;
            // 
            // ExactMatchCheckBox
            // 
            this.ExactMatchCheckBox.AutoSize = true;
            this.ExactMatchCheckBox.Location = new Point(84, 78);
            this.ExactMatchCheckBox.Name = "ExactMatchCheckBox";
            this.ExactMatchCheckBox.TabIndex = 2;
            this.ExactMatchCheckBox.Text = "全字匹配";
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.SubmitButton);
            this.ButtonPanel.Controls.Add(this.CancelButton);
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new Size(380, 44);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new Point(194, 9);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(80, 26);
            this.SubmitButton.TabIndex = 3;
            this.SubmitButton.Text = "替换";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new Point(286, 9);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(80, 26);
            this.CancelButton.TabIndex = 4;
            this.CancelButton.Text = "取消";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // TextReplaceForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(380, 150);
            this.Controls.Add(this.KeywordLabel);
            this.Controls.Add(this.KeywordComboBox);
            this.Controls.Add(this.ReplaceTextLabel);
            this.Controls.Add(this.ReplaceTextComboBox);
            this.Controls.Add(this.ExactMatchCheckBox);
            this.Controls.Add(this.ButtonPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextReplaceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "替换表格内容";
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
