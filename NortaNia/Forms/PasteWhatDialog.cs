using System;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;

namespace NortaNia.Forms
{
    /// <summary>
    /// 选择性粘贴的选项
    /// </summary>
    internal partial class PasteWhatDialog : DialogBase
    {
        private CheckBox SameSizeCheckBox;
        private CheckBox SkipBlankCheckBox;
        private Button SubmitButton;
        private Button CloseButton;

        public PasteWhatDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 保持行高列宽一致
        /// </summary>
        public bool SameSize
        {
            get { return this.SameSizeCheckBox.Checked; }
        }

        /// <summary>
        /// 跳过空单元格
        /// </summary>
        public bool SkipBlank
        {
            get { return this.SkipBlankCheckBox.Checked; }
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            EnterHandler();
        }
    }
}
