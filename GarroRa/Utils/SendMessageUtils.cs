/*
 * Wraps user32 SendMessage to send one fixed message with fixed parameters to a control's window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GarroRa.Utils
{
    class SendMessageUtils
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        public static void ScrollToLeft(Control control)
        {
            // Reading control.Handle creates the window handle if it does not exist yet.
            // SendMessage returns only after the window has processed the message.
            SendMessage(control.Handle, 276, (IntPtr)6, IntPtr.Zero);
        }
    }
}
