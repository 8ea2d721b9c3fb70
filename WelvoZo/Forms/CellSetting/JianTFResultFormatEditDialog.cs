using SyroRex.WinForm.Dialogs;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    /// <summary>
    /// 检查结果填写格式编辑界面：合格与不合格时写入结果格的文字。
    /// An empty box stands for that wording's default; both empty gives a null ResultFormat, which
    /// means the default wording for both.
    /// </summary>
    public class JianTFResultFormatEditDialog : DialogBase
    {
        private Label QualifiedLabel;
        private Label UnqualifiedLabel;
        private TextBox QualifiedTextBox;
        private TextBox UnqualifiedTextBox;
        private Label TipLabel;
        private Button SubmitButton;

        public JianTFResultFormatEditDialog(ResultFormatModel resultFormat)
        {
            InitializeComponent();
            QualifiedTextBox.Text = resultFormat?.QualifiedContent;
            UnqualifiedTextBox.Text = resultFormat?.UnqualifiedContent;
        }

        /// <summary>
        /// 确定后的结果格式；为 null 表示使用默认格式
        /// </summary>
        public ResultFormatModel ResultFormat { get; private set; }

        private void Submit()
        {
            var qualified = QualifiedTextBox.Text;
            var unqualified = UnqualifiedTextBox.Text;
            if (string.IsNullOrEmpty(qualified) && string.IsNullOrEmpty(unqualified))
            {
                ResultFormat = null;
            }
            else
            {
                ResultFormat = new ResultFormatModel()
                {
                    QualifiedContent = string.IsNullOrEmpty(qualified) ? null : qualified,
                    UnqualifiedContent = string.IsNullOrEmpty(unqualified) ? null : unqualified,
                };
            }
            this.DialogResult = DialogResult.OK;
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Submit();
        }

        protected override void EnterHandler()
        {
            Submit();
        }

        private void InitializeComponent()
        {
            this.QualifiedLabel = new Label();
            this.UnqualifiedLabel = new Label();
            this.QualifiedTextBox = new TextBox();
            this.UnqualifiedTextBox = new TextBox();
            this.TipLabel = new Label();
            this.SubmitButton = new Button();
            this.SuspendLayout();
            // 
            // QualifiedLabel
            // 
            this.QualifiedLabel.AutoSize = true;
            this.QualifiedLabel.Location = new Point(20, 23);
            this.QualifiedLabel.Text = "合格";
            // 
            // QualifiedTextBox
            // 
            this.QualifiedTextBox.Location = new Point(80, 20);
            this.QualifiedTextBox.Name = "QualifiedTextBox";
            this.QualifiedTextBox.Size = new Size(200, 21);
            this.QualifiedTextBox.TabIndex = 0;
            // 
            // UnqualifiedLabel
            // 
            this.UnqualifiedLabel.AutoSize = true;
            this.UnqualifiedLabel.Location = new Point(20, 55);
            this.UnqualifiedLabel.Text = "不合格";
            // 
            // UnqualifiedTextBox
            // 
            this.UnqualifiedTextBox.Location = new Point(80, 52);
            this.UnqualifiedTextBox.Name = "UnqualifiedTextBox";
            this.UnqualifiedTextBox.Size = new Size(200, 21);
            this.UnqualifiedTextBox.TabIndex = 1;
            // 
            // TipLabel
            // 
            this.TipLabel.AutoSize = true;
            this.TipLabel.ForeColor = Color.Gray;
            this.TipLabel.Location = new Point(20, 85);
            this.TipLabel.Text = "留空则使用默认格式（合格/不合格）";
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new Point(205, 110);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(75, 23);
            this.SubmitButton.TabIndex = 2;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // JianTFResultFormatEditDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(300, 150);
            this.Controls.Add(this.QualifiedLabel);
            this.Controls.Add(this.QualifiedTextBox);
            this.Controls.Add(this.UnqualifiedLabel);
            this.Controls.Add(this.UnqualifiedTextBox);
            this.Controls.Add(this.TipLabel);
            this.Controls.Add(this.SubmitButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianTFResultFormatEditDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "结果格式设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 结果格式
        /// </summary>
        public class ResultFormatModel
        {
            /// <summary>
            /// 合格填写格式
            /// </summary>
            public string QualifiedContent { get; set; }

            /// <summary>
            /// 不合格填写格式
            /// </summary>
            public string UnqualifiedContent { get; set; }
        }
    }
}
