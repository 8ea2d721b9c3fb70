using System;
using System.Windows.Forms;

namespace SyroRex.WinForm.Forms.ToastNotifications
{
    /// <summary>
    /// 前台窗口的取得与设置，只在本程序的窗体之间进行（托管实现，不调用 user32）。
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// 当前活动窗体的句柄，没有活动窗体时为 IntPtr.Zero
        /// </summary>
        internal static IntPtr GetForegroundWindow()
        {
            Form activeForm = Form.ActiveForm;
            return activeForm != null ? activeForm.Handle : IntPtr.Zero;
        }

        /// <summary>
        /// 激活句柄对应的窗体；句柄不是本程序的窗体时返回 false
        /// </summary>
        internal static bool SetForegroundWindow(IntPtr hWnd)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            if (form == null || form.IsDisposed)
            {
                return false;
            }
            form.Activate();
            return true;
        }
    }
}
