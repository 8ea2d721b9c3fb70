/*
 * Edits a pipe-separated result format of five fields: a mode flag of 0 or 1, two fixed marks,
 * then the primary and general result texts. The constructor selects the radio button from the
 * flag and fills both text boxes from fields 3 and 4. Each text change, and each switch to custom
 * mode, rebuilds CustomSettingsRadioButton.Tag as a custom format string. FormatContent then
 * returns either a freshly built default string or that stored Tag.
 */
using System;
using SyroRex.WinForm.Dialogs;
using SyroRex.Exceptions;

namespace WelvoZo.Forms.Common
{
    public partial class JianCheckResultForm : DialogBase
    {

        public JianCheckResultForm(string formatContent)
        {
            InitializeComponent();
            if (!string.IsNullOrEmpty(formatContent))
            {
                if (formatContent.StartsWith("0|"))
                {
                    DefaultSettingsRadioButton.Tag = formatContent;
                    DefaultSettingsRadioButton.Checked = true;
                }
                else if (formatContent.StartsWith("1|"))
                {
                    CustomSettingsRadioButton.Tag = formatContent;
                    CustomSettingsRadioButton.Checked = true;
                }
                var r_sp = formatContent.Split('|');
                // These assignments fire TextBox1_TextChanged, so the custom Tag is rebuilt from
                // the loaded texts even when the flag was 0.
                PrimaryCheckResultFormatTextBox.Text = r_sp[3];
                GeneralCheckResultFormatTextBox.Text = r_sp[4];
            }
        }

        protected override bool HandleEnterKey => false;

        /// <summary>
        /// 保存完整内容
        /// </summary>
        public string FormatContent
        {
            get
            {
                var primaryString = PrimaryCheckResultFormatTextBox.Text;
                var paneralString = GeneralCheckResultFormatTextBox.Text;
                if (this.DefaultSettingsRadioButton.Checked)
                {
                    // With texts A and B this gives 0|√|√|A|B; empty texts are allowed here.
                    var r = "0|√|√|"+primaryString+"|"+paneralString;
                    return r;
                }
                else
                {
                    // Custom mode requires both texts and throws BizException when either is
                    // empty.
                    if (string.IsNullOrEmpty(primaryString))
                    {
                        throw new BizException("主控项目检验批检查结果格式不能为空");
                    }
                    if (string.IsNullOrEmpty(paneralString))
                    {
                        throw new BizException("一般项目检验批检查结果格式不能为空");
                    }
                    // The Tag was last rebuilt by a text change or by checking custom mode, so it
                    // holds the current texts.
                    return CustomSettingsRadioButton.Tag.ToString();
                }
            }
        }

        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
                CustomSettingsRadioButton.Tag = "1|√|√|" + PrimaryCheckResultFormatTextBox.Text + "|" + GeneralCheckResultFormatTextBox.Text;
        }

        private void CustomSettingsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (CustomSettingsRadioButton.Checked)
            {
                CustomSettingsRadioButton.Tag = "1|√|√|" + PrimaryCheckResultFormatTextBox.Text + "|" + GeneralCheckResultFormatTextBox.Text;
            }

        }
    }
}
