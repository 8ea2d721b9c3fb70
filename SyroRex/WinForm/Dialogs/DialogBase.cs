using System.Windows.Forms;

namespace SyroRex.WinForm.Dialogs
{
    /// <summary>
    /// 对话框基类：回车走确定（EnterHandler），Esc 走取消（EscHandler）。
    /// </summary>
    public class DialogBase : Form
    {
        /// <summary>
        /// 是否由基类处理回车键。自己要用回车的对话框（网页、树、表格等）重写为 false，
        /// 回车就按普通按键交给控件。
        /// </summary>
        protected virtual bool HandleEnterKey
        {
            get { return true; }
        }

        /// <summary>
        /// 回车/确定：以 OK 结束模态对话框。子类先做自己的检查和取值，通过后再调用
        /// base.EnterHandler()；检查不通过时不调用，对话框保持打开。
        /// </summary>
        protected virtual void EnterHandler()
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Esc/取消：以 Cancel 结束模态对话框。
        /// </summary>
        protected void EscHandler()
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Enter and Esc arrive here only when the focused control does not take them as input
        /// (a multi-line text box that accepts returns keeps its Enter). A form that sets its own
        /// AcceptButton or CancelButton keeps that button's handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter && this.AcceptButton == null && this.HandleEnterKey)
            {
                this.EnterHandler();
                return true;
            }
            if (keyData == Keys.Escape && this.CancelButton == null)
            {
                this.EscHandler();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
