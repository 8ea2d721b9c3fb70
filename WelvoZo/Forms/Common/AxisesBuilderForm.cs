using SyroRex.Delegates;
using SyroRex.Exceptions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace WelvoZo.Forms.Common
{
    /// <summary>
    /// 批量生成轴线：由数字轴号和字母轴号的范围生成相邻轴线围成的区域，一行一个，例如 “1-2/A-B轴”。
    /// Letter axes skip I, O and Z, which are not used as axis labels. The form stays open after
    /// each build, so several ranges can be added in turn.
    /// </summary>
    public class AxisesBuilderForm : Form
    {
        private const string AxisLetters = "ABCDEFGHJKLMNPQRSTUVWXY";

        private XAction<Form, string> _buildAction;

        private Label NumberAxisLabel;
        private NumericUpDown NumberStartUpDown;
        private NumericUpDown NumberEndUpDown;
        private Label LetterAxisLabel;
        private ComboBox LetterStartComboBox;
        private ComboBox LetterEndComboBox;
        private CheckBox SuffixCheckBox;
        private Button BuildButton;

        public AxisesBuilderForm(XAction<Form, string> buildAction)
        {
            _buildAction = buildAction;
            InitializeComponent();
            foreach (char letter in AxisLetters)
            {
                LetterStartComboBox.Items.Add(letter.ToString());
                LetterEndComboBox.Items.Add(letter.ToString());
            }
            LetterStartComboBox.SelectedIndex = 0;
            LetterEndComboBox.SelectedIndex = 1;
        }

        /// <summary>
        /// 生成轴线文字；数字和字母均按相邻两轴组成一段
        /// </summary>
        private static string BuildAxises(int numberStart, int numberEnd, string letterStart, string letterEnd, bool withSuffix)
        {
            int letterStartIndex = AxisLetters.IndexOf(letterStart);
            int letterEndIndex = AxisLetters.IndexOf(letterEnd);
            if (numberStart >= numberEnd || letterStartIndex < 0 || letterStartIndex >= letterEndIndex)
            {
                throw new BizException("结束轴号必须大于开始轴号");
            }
            var lines = new List<string>();
            for (int l = letterStartIndex; l < letterEndIndex; l++)
            {
                for (int n = numberStart; n < numberEnd; n++)
                {
                    lines.Add(string.Format("{0}-{1}/{2}-{3}{4}", n, n + 1, AxisLetters[l], AxisLetters[l + 1], withSuffix ? "轴" : string.Empty));
                }
            }
            return string.Join(Environment.NewLine, lines.ToArray());
        }

        private void BuildButton_Click(object sender, EventArgs e)
        {
            var text = BuildAxises((int)NumberStartUpDown.Value, (int)NumberEndUpDown.Value,
                (string)LetterStartComboBox.SelectedItem, (string)LetterEndComboBox.SelectedItem, SuffixCheckBox.Checked);
            _buildAction?.Invoke(this, text);
        }

        private void InitializeComponent()
        {
            this.NumberAxisLabel = new Label();
            this.NumberStartUpDown = new NumericUpDown();
            this.NumberEndUpDown = new NumericUpDown();
            this.LetterAxisLabel = new Label();
            this.LetterStartComboBox = new ComboBox();
            this.LetterEndComboBox = new ComboBox();
            this.SuffixCheckBox = new CheckBox();
            this.BuildButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.NumberStartUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumberEndUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // NumberAxisLabel
            // 
            this.NumberAxisLabel.AutoSize = true;
            this.NumberAxisLabel.Location = new Point(15, 22);
            this.NumberAxisLabel.Text = "数字轴号";
            // 
            // NumberStartUpDown
            // 
            this.NumberStartUpDown.Location = new Point(80, 18);
            this.NumberStartUpDown.Minimum = 1;
            this.NumberStartUpDown.Maximum = 999;
            this.NumberStartUpDown.Name = "NumberStartUpDown";
            this.NumberStartUpDown.Size = new Size(60, 21);
            this.NumberStartUpDown.Value = 1;
            // 
            // NumberEndUpDown
            // 
            this.NumberEndUpDown.Location = new Point(160, 18);
            this.NumberEndUpDown.Minimum = 1;
            this.NumberEndUpDown.Maximum = 999;
            this.NumberEndUpDown.Name = "NumberEndUpDown";
            this.NumberEndUpDown.Size = new Size(60, 21);
            this.NumberEndUpDown.Value = 2;
            // 
            // LetterAxisLabel
            // 
            this.LetterAxisLabel.AutoSize = true;
            this.LetterAxisLabel.Location = new Point(15, 55);
            this.LetterAxisLabel.Text = "字母轴号";
            // 
            // LetterStartComboBox
            // 
            this.LetterStartComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LetterStartComboBox.Location = new Point(80, 51);
            this.LetterStartComboBox.Name = "LetterStartComboBox";
            this.LetterStartComboBox.Size = new Size(60, 20);
            // 
            // LetterEndComboBox
            // 
            this.LetterEndComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LetterEndComboBox.Location = new Point(160, 51);
            this.LetterEndComboBox.Name = "LetterEndComboBox";
            this.LetterEndComboBox.Size = new Size(60, 20);
            // 
            // SuffixCheckBox
            // 
            this.SuffixCheckBox.AutoSize = true;
            this.SuffixCheckBox.Checked = true;
            this.SuffixCheckBox.Location = new Point(80, 85);
            this.SuffixCheckBox.Name = "SuffixCheckBox";
            this.SuffixCheckBox.Text = "加“轴”字";
            // 
            // BuildButton
            // 
            this.BuildButton.Location = new Point(160, 115);
            this.BuildButton.Name = "BuildButton";
            this.BuildButton.Size = new Size(75, 23);
            this.BuildButton.Text = "生成";
            this.BuildButton.UseVisualStyleBackColor = true;
            this.BuildButton.Click += new EventHandler(this.BuildButton_Click);
            // 
            // AxisesBuilderForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(250, 150);
            this.Controls.Add(this.NumberAxisLabel);
            this.Controls.Add(this.NumberStartUpDown);
            this.Controls.Add(this.NumberEndUpDown);
            this.Controls.Add(this.LetterAxisLabel);
            this.Controls.Add(this.LetterStartComboBox);
            this.Controls.Add(this.LetterEndComboBox);
            this.Controls.Add(this.SuffixCheckBox);
            this.Controls.Add(this.BuildButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AxisesBuilderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "批量生成轴线";
            ((System.ComponentModel.ISupportInitialize)(this.NumberStartUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumberEndUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
