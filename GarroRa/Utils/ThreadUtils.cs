using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;
using System;
using System.Threading;
using System.Windows.Forms;

namespace GarroRa.Utils
{
    /// <summary>
    /// 线程帮助类：把工作放到线程池上执行，界面线程不等待
    /// </summary>
    class ThreadUtils
    {
        /// <summary>
        /// 在线程池上执行 action。出错时交给 errorHandler；没有 errorHandler 时只记日志
        /// </summary>
        public static void QueueUserWorkItem(XAction action, Action<Exception> errorHandler = null)
        {
            QueueUserWorkItem(state => action(), errorHandler);
        }

        /// <summary>
        /// 在线程池上执行 callBack（state 为 null）。出错时交给 errorHandler；没有 errorHandler 时只记日志
        /// </summary>
        public static void QueueUserWorkItem(WaitCallback callBack, Action<Exception> errorHandler = null)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    callBack(state);
                }
                catch (Exception e)
                {
                    if (errorHandler != null)
                    {
                        errorHandler(e);
                    }
                    else
                    {
                        SyroRex.AppContext.Container?.GetObject<ILogFactory>()?.Create(typeof(ThreadUtils)).Error(e);
                    }
                }
            });
        }

        /// <summary>
        /// 在线程池上执行 action；出错时记日志，并在 control 的界面线程上提示错误消息
        /// </summary>
        public static void Execute(Control control, ILog log, ICommandSender commandSender, XAction action)
        {
            Execute(control, action, log, commandSender);
        }

        /// <summary>
        /// 在线程池上执行 action；出错时记日志（log 不为空时），并在 control 的界面线程上提示错误消息
        /// </summary>
        public static void Execute(Control control, XAction action, ILog log = null, ICommandSender commandSender = null)
        {
            QueueUserWorkItem(action, e =>
            {
                log?.Error(e);
                if (control.IsHandleCreated && !control.IsDisposed)
                {
                    control.BeginInvoke(new MethodInvoker(() => MessageBoxDialog.Show(control, e.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning)));
                }
            });
        }
    }
}
