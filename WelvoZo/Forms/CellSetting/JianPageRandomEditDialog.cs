using SyroRex.WinForm.Dialogs;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    /// <summary>
    /// 检验页随机数编辑界面：抽样开始值、结束值和允许取值的下限、上限。
    /// The given values fill the boxes; the four properties are set only when OK passes the checks.
    /// </summary>
    public class JianPageRandomEditDialog : DialogBase
    {
        private Label MinValueLabel;
        private Label StartValueLabel;
        private Label EndValueLabel;
        private Label MaxValueLabel;
        private TextBox MinValueTextBox;
        private TextBox StartValueTextBox;
        private TextBox EndValueTextBox;
        private TextBox MaxValueTextBox;
        private Button SubmitButton;

        public JianPageRandomEditDialog(double? startValue, double? endValue, double? minValue, double? maxValue)
        {
            InitializeComponent();
            StartValueTextBox.Text = startValue?.ToString();
            EndValueTextBox.Text = endValue?.ToString();
            MinValueTextBox.Text = minValue?.ToString();
            MaxValueTextBox.Text = maxValue?.ToString();
        }

        /// <summary>
        /// 抽样开始值
        /// </summary>
        public double StartValue { get; private set; }

        /// <summary>
        /// 抽样结束值
        /// </summary>
        public double EndValue { get; private set; }

        /// <summary>
        /// 允许取值起始值
        /// </summary>
        public double MinValue { get; private set; }

        /// <summary>
        /// 允许取值结束值
        /// </summary>
        public double MaxValue { get; private set; }

        /// <summary>
        /// Stops at the first box that is not a number, or at a range whose start is above its end,
        /// and focuses that box; the dialog stays open.
        /// </summary>
        private void Submit()
        {
            double minValue, startValue, endValue, maxValue;
            if (!ReadValue(MinValueTextBox, out minValue) || !ReadValue(StartValueTextBox, out startValue)
                || !ReadValue(EndValueTextBox, out endValue) || !ReadValue(MaxValueTextBox, out maxValue))
            {
                return;
            }
            if (startValue > endValue)
            {
                MessageBoxDialog.Show(this, "开始值不能大于结束值", "提示", MessageBoxButtons.OK);
                StartValueTextBox.Focus();
                return;
            }
            if (minValue > maxValue)
            {
                MessageBoxDialog.Show(this, "下限值不能大于上限值", "提示", MessageBoxButtons.OK);
                MinValueTextBox.Focus();
                return;
            }
            StartValue = startValue;
            EndValue = endValue;
            MinValue = minValue;
            MaxValue = maxValue;
            this.DialogResult = DialogResult.OK;
        }

        private bool ReadValue(TextBox textBox, out double value)
        {
            if (double.TryParse(textBox.Text, out value))
            {
                return true;
            }
            MessageBoxDialog.Show(this, "请填写正确的数值", "提示", MessageBoxButtons.OK);
            textBox.Focus();
            return false;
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
            this.MinValueLabel = new Label();
            this.StartValueLabel = new Label();
            this.EndValueLabel = new Label();
            this.MaxValueLabel = new Label();
            this.MinValueTextBox = new TextBox();
            this.StartValueTextBox = new TextBox();
            this.EndValueTextBox = new TextBox();
            this.MaxValueTextBox = new TextBox();
            this.SubmitButton = new Button();
            this.SuspendLayout();
            var labels = new[] { this.MinValueLabel, this.StartValueLabel, this.EndValueLabel, this.MaxValueLabel };
            var texts = new[] { "下限值", "开始值", "结束值", "上限值" };
            var boxes = new[] { this.MinValueTextBox, this.StartValueTextBox, this.EndValueTextBox, this.MaxValueTextBox };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new Point(20, 23 + i * 32);
                labels[i].Text = texts[i];
                boxes[i].Location = new Point(80, 20 + i * 32);
                boxes[i].Size = new Size(150, 21);
                boxes[i].TabIndex = i;
                this.Controls.Add(labels[i]);
                this.Controls.Add(boxes[i]);
            }
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new Point(155, 150);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(75, 23);
            this.SubmitButton.TabIndex = 4;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // JianPageRandomEditDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(260, 190);
            this.Controls.Add(this.SubmitButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianPageRandomEditDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "随机数设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
