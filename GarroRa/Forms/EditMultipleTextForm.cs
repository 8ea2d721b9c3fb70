using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms
{
    /// <summary>
    /// 多行文本输入：每行一个名称（新建多个目录、表格、工序时使用）
    /// </summary>
    public class EditMultipleTextForm : DialogBase
    {
        private IContainer components = null;
        private TextBox ContentTextBox;
        private Panel ButtonPanel;
        private Button SubmitButton;
        private new Button CancelButton;

        private readonly XAction<Form, string[]> _validateAction;

        /// <summary>
        /// content 为初始的各行文字；validateAction 检查输入的各行，抛出 BizException 时提示并保持对话框打开
        /// </summary>
        public EditMultipleTextForm(string[] content, XAction<Form, string[]> validateAction)
        {
            this.InitializeComponent();
            if (content != null)
            {
                this.ContentTextBox.Lines = content;
            }
            this._validateAction = validateAction;
        }

        /// <summary>
        /// 输入的各行文字
        /// </summary>
        public string[] Content
        {
            get { return this.ContentTextBox.Lines; }
        }

        private void Submit()
        {
            try
            {
                this._validateAction?.Invoke(this, this.Content);
            }
            catch (BizException exc)
            {
                MessageBoxDialog.Show(this, exc.Message, "提示");
                this.ContentTextBox.Focus();
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            this.Submit();
        }

        protected override void EnterHandler()
        {
            this.Submit();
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
            this.ContentTextBox = new TextBox();
            this.ButtonPanel = new Panel();
            this.SubmitButton = new Button();
            this.CancelButton = new Button();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentTextBox
            // 
            this.ContentTextBox.AcceptsReturn = true;
            this.ContentTextBox.Dock = DockStyle.Fill;
            this.ContentTextBox.Multiline = true;
            this.ContentTextBox.Name = "ContentTextBox";
            this.ContentTextBox.ScrollBars = ScrollBars.Vertical;
            this.ContentTextBox.TabIndex = 0;
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.SubmitButton);
            this.ButtonPanel.Controls.Add(this.CancelButton);
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new Size(384, 40);
            this.ButtonPanel.TabIndex = 1;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SubmitButton.Location = new Point(206, 8);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(75, 25);
            this.SubmitButton.TabIndex = 0;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new Point(293, 8);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(75, 25);
            this.CancelButton.TabIndex = 1;
            this.CancelButton.Text = "取消";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // EditMultipleTextForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 300);
            this.Controls.Add(this.ContentTextBox);
            this.Controls.Add(this.ButtonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditMultipleTextForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "每行输入一个名称";
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
