using System;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;

namespace NortaNia
{
    /// <summary>
    /// 日期选择对话框。确定返回所选日期的文字（如 2024年03月05日），清空返回空字符串，两者都以
    /// OK 结束；取消以 Cancel 结束。
    /// </summary>
    public partial class DateSelectDialog : DialogBase
    {
        private const string DateFormat = "yyyy年MM月dd日";

        private MonthCalendar MonthCalendar;
        private Button SubmitButton;
        private Button ClearButton;
        private Button CloseButton;

        public DateSelectDialog()
        {
            InitializeComponent();
            this.MonthCalendar.SetDate(DateTime.Today);
        }

        /// <summary>
        /// 选择的日期文字。清空或未确定时为空字符串。
        /// </summary>
        public string ReturnDateString { get; private set; } = string.Empty;

        protected override void EnterHandler()
        {
            this.ReturnDateString = this.MonthCalendar.SelectionStart.ToString(DateFormat);
            base.EnterHandler();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            EnterHandler();
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            this.ReturnDateString = string.Empty;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A click on a day (not a month scroll) confirms at once.
        /// </summary>
        private void MonthCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            EnterHandler();
        }
    }
}
