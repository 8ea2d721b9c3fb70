using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.Exceptions;
using SyroRex.WinForm.Dialogs;

namespace WelvoZo.Forms.Common
{
    /// <summary>
    /// 多行文本输入：每行一项（新建多个目录、修改部位名称、删除说明等）
    /// </summary>
    public class MultipleTextForm : DialogBase
    {
        private readonly Action<string[]> _validateAction;

        private IContainer components = null;
        private TextBox InputTextBox;
        private Panel ButtonPanel;
        private Button SubmitButton;
        private new Button CancelButton;

        /// <summary>
        /// validateAction checks the typed lines; a BizException from it is shown and keeps the dialog
        /// open. defaultTexts are the lines shown at start, one per line.
        /// </summary>
        public MultipleTextForm(Action<string[]> validateAction, string[] defaultTexts = null)
        {
            _validateAction = validateAction;
            InitializeComponent();
            if (defaultTexts != null)
            {
                InputTextBox.Lines = defaultTexts;
            }
        }

        /// <summary>
        /// 输入的各行文字（确定后可用）
        /// </summary>
        public List<string> InputTexts { get; private set; }

        protected override bool HandleEnterKey => false;

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            var lines = InputTextBox.Text.Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.None);
            try
            {
                _validateAction?.Invoke(InputTextBox.Text.Length == 0 ? new string[0] : lines);
            }
            catch (BizException exc)
            {
                MessageBoxDialog.Show(this, exc.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                InputTextBox.Focus();
                return;
            }
            InputTexts = new List<string>(lines);
            this.DialogResult = DialogResult.OK;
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
            this.InputTextBox = new TextBox();
            this.ButtonPanel = new Panel();
            this.SubmitButton = new Button();
            this.CancelButton = new Button();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // InputTextBox
            // 
            this.InputTextBox.AcceptsReturn = true;
            this.InputTextBox.Dock = DockStyle.Fill;
            this.InputTextBox.Multiline = true;
            this.InputTextBox.Name = "InputTextBox";
            this.InputTextBox.ScrollBars = ScrollBars.Vertical;
            this.InputTextBox.TabIndex = 0;
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.SubmitButton);
            this.ButtonPanel.Controls.Add(this.CancelButton);
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new Size(384, 44);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SubmitButton.Location = new Point(198, 9);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(80, 26);
            this.SubmitButton.TabIndex = 1;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new Point(290, 9);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(80, 26);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "取消";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // MultipleTextForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 300);
            this.Controls.Add(this.InputTextBox);
            this.Controls.Add(this.ButtonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultipleTextForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "输入";
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
