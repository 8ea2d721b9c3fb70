using System;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Common.BaoYans
{
    /// <summary>
    /// 报验单名称设置的共同界面：自动填写（名称 + 后缀）或手动输入。
    /// 自动填写的名称由 FillBaoYanInfoCommand 按同样的顺序拼出，这里只显示预览。
    /// </summary>
    public abstract class BaoYanNameSettingFormBase : DialogBase
    {
        /// <summary>
        /// 设置结果
        /// </summary>
        public class ResultModel
        {
            /// <summary>
            /// 是否自动填写
            /// </summary>
            public bool AutoFill { get; set; }

            /// <summary>
            /// 自动填写时名称后的后缀
            /// </summary>
            public string AutoFillSubFixx { get; set; }

            /// <summary>
            /// 手动输入的内容
            /// </summary>
            public string Text { get; set; }
        }

        private readonly string _autoFillName;

        private RadioButton AutoFillRadioButton;
        private Label AutoFillNameLabel;
        private Label SubffixLabel;
        private TextBox SubffixTextBox;
        private Label PreviewLabel;
        private RadioButton ManualInputRadioButton;
        private TextBox ManualInputTextBox;
        private Button SubmitButton;
        private Button CancelButton2;

        /// <param name="title">窗口标题</param>
        /// <param name="autoFillName">自动填写的名称（不含后缀）</param>
        /// <param name="autoFill">当前是否自动填写</param>
        /// <param name="autoFillSubffix">当前的后缀</param>
        /// <param name="text">当前单元格内容（自动填写时为null）</param>
        protected BaoYanNameSettingFormBase(string title, string autoFillName, bool autoFill, string autoFillSubffix, string text)
        {
            InitializeComponent();
            _autoFillName = autoFillName ?? string.Empty;
            Text = title;
            AutoFillNameLabel.Text = _autoFillName;
            SubffixTextBox.Text = autoFillSubffix;
            ManualInputTextBox.Text = text;
            AutoFillRadioButton.Checked = autoFill;
            ManualInputRadioButton.Checked = !autoFill;
            UpdateUIState();
        }

        /// <summary>
        /// 确定后的结果
        /// </summary>
        public ResultModel Result { get; private set; }

        private void UpdateUIState()
        {
            SubffixTextBox.Enabled = AutoFillRadioButton.Checked;
            ManualInputTextBox.Enabled = ManualInputRadioButton.Checked;
            PreviewLabel.Text = "预览：" + _autoFillName + SubffixTextBox.Text;
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Result = new ResultModel()
            {
                AutoFill = AutoFillRadioButton.Checked,
                AutoFillSubFixx = SubffixTextBox.Text,
                Text = ManualInputTextBox.Text
            };
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.AutoFillRadioButton = new System.Windows.Forms.RadioButton();
            this.AutoFillNameLabel = new System.Windows.Forms.Label();
            this.SubffixLabel = new System.Windows.Forms.Label();
            this.SubffixTextBox = new System.Windows.Forms.TextBox();
            this.PreviewLabel = new System.Windows.Forms.Label();
            this.ManualInputRadioButton = new System.Windows.Forms.RadioButton();
            this.ManualInputTextBox = new System.Windows.Forms.TextBox();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.CancelButton2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // AutoFillRadioButton
            // 
            this.AutoFillRadioButton.AutoSize = true;
            this.AutoFillRadioButton.Location = new System.Drawing.Point(12, 12);
            this.AutoFillRadioButton.Name = "AutoFillRadioButton";
            this.AutoFillRadioButton.Size = new System.Drawing.Size(71, 16);
            this.AutoFillRadioButton.TabIndex = 0;
            this.AutoFillRadioButton.Text = "自动填写";
            this.AutoFillRadioButton.CheckedChanged += (s, e) => UpdateUIState();
            // 
            // AutoFillNameLabel
            // 
            this.AutoFillNameLabel.AutoEllipsis = true;
            this.AutoFillNameLabel.Location = new System.Drawing.Point(30, 36);
            this.AutoFillNameLabel.Name = "AutoFillNameLabel";
            this.AutoFillNameLabel.Size = new System.Drawing.Size(340, 18);
            this.AutoFillNameLabel.TabIndex = 1;
            // 
            // SubffixLabel
            // 
            this.SubffixLabel.AutoSize = true;
            this.SubffixLabel.Location = new System.Drawing.Point(30, 63);
            this.SubffixLabel.Name = "SubffixLabel";
            this.SubffixLabel.Size = new System.Drawing.Size(29, 12);
            this.SubffixLabel.TabIndex = 2;
            this.SubffixLabel.Text = "后缀";
            // 
            // SubffixTextBox
            // 
            this.SubffixTextBox.Location = new System.Drawing.Point(70, 60);
            this.SubffixTextBox.Name = "SubffixTextBox";
            this.SubffixTextBox.Size = new System.Drawing.Size(300, 21);
            this.SubffixTextBox.TabIndex = 3;
            this.SubffixTextBox.TextChanged += (s, e) => UpdateUIState();
            // 
            // PreviewLabel
            // 
            this.PreviewLabel.AutoEllipsis = true;
            this.PreviewLabel.Location = new System.Drawing.Point(30, 88);
            this.PreviewLabel.Name = "PreviewLabel";
            this.PreviewLabel.Size = new System.Drawing.Size(340, 18);
            this.PreviewLabel.TabIndex = 4;
            // 
            // ManualInputRadioButton
            // 
            this.ManualInputRadioButton.AutoSize = true;
            this.ManualInputRadioButton.Location = new System.Drawing.Point(12, 114);
            this.ManualInputRadioButton.Name = "ManualInputRadioButton";
            this.ManualInputRadioButton.Size = new System.Drawing.Size(71, 16);
            this.ManualInputRadioButton.TabIndex = 5;
            this.ManualInputRadioButton.Text = "手动输入";
            this.ManualInputRadioButton.CheckedChanged += (s, e) => UpdateUIState();
            // 
            // ManualInputTextBox
            // 
            this.ManualInputTextBox.Location = new System.Drawing.Point(30, 138);
            this.ManualInputTextBox.Name = "ManualInputTextBox";
            this.ManualInputTextBox.Size = new System.Drawing.Size(340, 21);
            this.ManualInputTextBox.TabIndex = 6;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(214, 172);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 7;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // CancelButton2
            // 
            this.CancelButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton2.Location = new System.Drawing.Point(295, 172);
            this.CancelButton2.Name = "CancelButton2";
            this.CancelButton2.Size = new System.Drawing.Size(75, 23);
            this.CancelButton2.TabIndex = 8;
            this.CancelButton2.Text = "取消";
            this.CancelButton2.UseVisualStyleBackColor = true;
            // 
            // BaoYanNameSettingFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelButton2;
            this.ClientSize = new System.Drawing.Size(384, 207);
            this.Controls.Add(this.AutoFillRadioButton);
            this.Controls.Add(this.AutoFillNameLabel);
            this.Controls.Add(this.SubffixLabel);
            this.Controls.Add(this.SubffixTextBox);
            this.Controls.Add(this.PreviewLabel);
            this.Controls.Add(this.ManualInputRadioButton);
            this.Controls.Add(this.ManualInputTextBox);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.CancelButton2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaoYanNameSettingFormBase";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
