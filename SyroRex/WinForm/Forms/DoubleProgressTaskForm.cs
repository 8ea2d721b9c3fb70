/*
 * Runs a caller-supplied job on a BackgroundWorker while a borderless form shows two progress
 * bars, a title, a status line and an optional cancel button. One of the static Start or
 * StartInline methods builds the form through a private constructor that stores the work,
 * completion, error and cancel delegates. The worker starts when the form's Shown event fires. The
 * job reports progress through a callback that marshals to the UI thread, and polls a cancel
 * check. When the worker finishes, exactly one outcome branch runs its callback and then closes
 * the form. Start shows the form modally and centred on screen; StartInline hosts it as a child
 * control over an overlay inside another control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;

namespace SyroRex.WinForm.Forms
{
    public partial class DoubleProgressTaskForm : Form
    {
        /// <summary>
        /// Called on the UI thread after the job observed a cancel request; the form closes once it
        /// returns or throws.
        /// </summary>
        public delegate void CancelHandler(Form form);

        /// <summary>
        /// Receives the exception the job threw; when none is supplied, the form shows a message
        /// box instead.
        /// </summary>
        public delegate void ErrorHandler(Exception excption, Form form);

        /// <summary>
        /// Receives whatever the WorkWithResultHandler returned, on the UI thread, before the form
        /// closes.
        /// </summary>
        public delegate void WithResultCompleteHandler(object result, Form form);

        public delegate void WithoutResultCompleteHandler(Form form);

        /// <summary>
        /// Runs on the worker thread. progressReport takes percent1, percent2 and status text; a
        /// percent of -1 switches that bar to marquee. checkCancel returns true once cancellation
        /// was requested, and the job should then return.
        /// </summary>
        public delegate object WorkWithResultHandler(XAction<int, int, string> progressReport, XFunc<bool> checkCancel, Form form);

        public delegate void WorkWithoutResultHandler(XAction<int, int, string> progressReport, XFunc<bool> checkCancel, Form form);

        /// <summary>
        /// Created in the Shown handler, so it stays null if the form closes before it is first
        /// shown.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Exactly one of the two work/complete pairs is set, chosen by which private constructor
        /// was used.
        /// </summary>
        private WorkWithoutResultHandler _workWithoutResultHandler;
        private WithoutResultCompleteHandler _withoutResultCompleteHanlder;
        private WorkWithResultHandler _workWithResultHandler;
        private WithResultCompleteHandler _withResultCompleteHanlder;
        private ErrorHandler _errorHandler;
        private CancelHandler _cancelHandler;
        private ILog _log;
        /// <summary>
        /// Set by StartInline so dragging inside the host control cannot move the embedded form.
        /// </summary>
        private bool _disableMoveForm;

        /// <summary>
        /// Used by the result-returning Start/StartInline overloads; the shared constructor builds
        /// the UI first, then the result pair is stored.
        /// </summary>
        private DoubleProgressTaskForm(string title, bool cancelable, int width, WorkWithResultHandler workHandler,
            WithResultCompleteHandler completeHanlder, ErrorHandler errorHandler, CancelHandler cancelHandler, ILog log, bool disableMoveForm = false)
            : this(title, cancelable, width, errorHandler, cancelHandler, log, disableMoveForm)
        {
            _workWithResultHandler = workHandler;
            _withResultCompleteHanlder = completeHanlder;
        }

        /// <summary>
        /// Used by the no-result overloads; the result-returning pair stays null, which DoWork and
        /// RunWorkerCompleted rely on to pick their branch.
        /// </summary>
        private DoubleProgressTaskForm(string title, bool cancelable, int width, WorkWithoutResultHandler workHandler,
            WithoutResultCompleteHandler completeHanlder, ErrorHandler errorHandler, CancelHandler cancelHandler, ILog log, bool disableMoveForm = false)
            : this(title, cancelable, width, errorHandler, cancelHandler, log, disableMoveForm)
        {
            _workWithoutResultHandler = workHandler;
            _withoutResultCompleteHanlder = completeHanlder;
        }

        private DoubleProgressTaskForm(string title, bool cancelable, int width, ErrorHandler errorHandler, CancelHandler cancelHandler, ILog log, bool disableMoveForm)
        {
            // Must precede the Text assignment below, because the Text override writes to
            // TitleLabel, which only exists after InitializeComponent.
            InitializeComponent();
            _disableMoveForm = disableMoveForm;
            this.Text = title;
            this.StatusLabel.Text = string.Empty;
            this.CancelButtonPanel.Visible = false;
            // Base height leaves out the cancel row; with cancelable it grows by the panel's 28
            // pixels, e.g. 160 + 28 = 188.
            this.Height = 160;
            this.Width = width;
            if (cancelable)
            {
                this.CancelButtonPanel.Visible = true;
                this.Height += this.CancelButtonPanel.Height;
            }
            this._errorHandler = errorHandler;
            this._cancelHandler = cancelHandler;
            this._log = log;
        }

        /// <summary>
        /// Starting the worker here, not in the constructor, means the job never begins before the
        /// form is on screen.
        /// </summary>
        private void TaskWaitingForm_Shown(object sender, EventArgs e)
        {
            _backgroundWorker = new BackgroundWorker();
            // Required for CancelAsync, which the cancel button and FormClosing both call.
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.DoWork += (s1, e1) =>
            {
                BackgroundWorker backgroundWorker = (BackgroundWorker)s1;
                // Invoke is synchronous, so the worker thread waits until each progress update has
                // been applied on the UI thread.
                XAction<int, int, string> progressReportAction = (int percent1, int percent2, string text) =>
                {
                    this.Invoke(new XAction(() =>
                    {
                        // percent1 drives ProgressBar1, which sits in ProgressPanel2, the lower of
                        // the two bars; percent2 drives the upper ProgressBar2.
                        if (percent1 == -1)
                        {
                            // The style is checked before it is assigned, so repeated -1 reports
                            // do not reset the marquee.
                            if (this.ProgressBar1.Style != ProgressBarStyle.Marquee)
                            {
                                this.ProgressBar1.Style = ProgressBarStyle.Marquee;
                            }
                        }
                        else
                        {
                            if (this.ProgressBar1.Style != ProgressBarStyle.Blocks)
                            {
                                this.ProgressBar1.Style = ProgressBarStyle.Blocks;
                            }
                            // Before it is assigned, the value is passed through
                            // NumberUtils.IfGtBecome with 100. ProgressBar.Value throws for
                            // anything outside Minimum..Maximum, which is 0..100 here, so callers
                            // may use -1 but no other negative.
                            this.ProgressBar1.Value = NumberUtils.IfGtBecome(percent1, 100, 100);
                        }
                        if (percent2 == -1)
                        {
                            if (this.ProgressBar2.Style != ProgressBarStyle.Marquee)
                            {
                                this.ProgressBar2.Style = ProgressBarStyle.Marquee;
                            }
                        }
                        else
                        {
                            if (this.ProgressBar2.Style != ProgressBarStyle.Blocks)
                            {
                                this.ProgressBar2.Style = ProgressBarStyle.Blocks;
                            }
                            this.ProgressBar2.Value = NumberUtils.IfGtBecome(percent2, 100, 100);
                        }
                        // Assigning only on change avoids repainting the label for every report
                        // that repeats the same text.
                        if (this.StatusLabel.Text != text)
                        {
                            this.StatusLabel.Text = text;
                        }
                    }));
                };

                // Sets e1.Cancel so that RunWorkerCompleted reports Cancelled, but only if the job
                // actually calls this check; a job that never polls runs to completion.
                XFunc<bool> checkCancelFunc = () =>
                {
                    if (backgroundWorker.CancellationPending)
                    {
                        e1.Cancel = true;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                };
                if (this._workWithResultHandler != null)
                {
                    // The returned object travels through e1.Result to the completion handler on
                    // the UI thread.
                    e1.Result = this._workWithResultHandler(progressReportAction, checkCancelFunc, this);
                }
                else if (this._workWithoutResultHandler != null)
                {
                    this._workWithoutResultHandler(progressReportAction, checkCancelFunc, this);
                }
                else
                {
                    // If neither work delegate is set, this exception surfaces as e1.Error and is
                    // handled like any job failure.
                    throw new InvalidOperationException();
                }

            };
            _backgroundWorker.WorkerReportsProgress = true;
            // Because the worker was created on the UI thread, this handler runs there, so it can
            // show dialogs and close the form directly.
            _backgroundWorker.RunWorkerCompleted += (s1, e1) =>
             {
                 if (e1.Error != null)//If Execption
                 {
                     if (this._errorHandler != null)
                     {
                         try
                         {
                             // The finally block closes the form even if the error handler itself
                             // throws; that exception still propagates.
                             this._errorHandler(e1.Error, this);
                         }
                         finally
                         {
                             this.Close();
                         }
                     }
                     else
                     {
                         // A BizException's message is shown as is. Any other exception gets a
                         // prefix and is logged when a log was supplied.
                         if (e1.Error is BizException)
                         {
                             MessageBoxDialog.Show(this, e1.Error.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                         }
                         else
                         {
                             MessageBoxDialog.Show(this, "应用程序异常：" + e1.Error.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                             if (this._log != null)
                             {
                                 this._log.Error(e1.Error);
                             }
                         }
                         this.Close();
                     }
                 }
                 else if (e1.Cancelled)//If Cancel
                 {
                     // Error is checked first, so a job that throws after requesting cancel ends
                     // up in the error branch.
                     if (this._cancelHandler != null)
                     {
                         try
                         {
                             this._cancelHandler(this);
                         }
                         finally
                         {
                             this.Close();
                         }
                     }
                     else
                     {
                         this.Close();
                     }
                 }
                 else if (e1.Error == null) //If Success
                 {
                     if (this._withResultCompleteHanlder != null)
                     {
                         try
                         {
                             // e1.Result is read only here; BackgroundWorker would throw when
                             // Result is read after a cancellation, and the cancel branch above
                             // never reads it.
                             this._withResultCompleteHanlder(e1.Result, this);
                         }
                         finally
                         {
                             this.Close();
                         }
                     }
                     else if (this._withoutResultCompleteHanlder != null)
                     {
                         try
                         {
                             this._withoutResultCompleteHanlder(this);
                         }
                         finally
                         {
                             this.Close();
                         }
                     }
                     else
                     {
                         this.Close();
                     }
                 }
             };
            // The job runs on a thread-pool thread; this call returns at once and the form stays
            // responsive.
            _backgroundWorker.RunWorkerAsync();
        }

        private void TaskWaitingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the form, including the Close calls in the completion branches, requests
            // cancellation; the guard skips repeated requests.
            if (_backgroundWorker != null && !_backgroundWorker.CancellationPending)
            {
                _backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Only requests cancellation; the form closes later, when the job notices the request
        /// through checkCancel and returns.
        /// </summary>
        private void CancelButton2_MouseUp(object sender, MouseEventArgs e)
        {
            _backgroundWorker.CancelAsync();
        }

        /// <summary>
        /// 移动窗口
        /// </summary>
        private void DoubleProgressTaskForm_MouseDown(object sender, MouseEventArgs e)
        {
            // Each of these MouseDown handlers repeats the same guard, so every area of the form
            // can start the move unless moving is disabled.
            if (_disableMoveForm)
            {
                return;
            }

            //释放鼠标捕获
            ReleaseCapture();
            //向当前窗体发送标题栏的消息
            SendMessage(this.Handle, 0x0112, 0xF012, 0);
        }

        /// <summary>
        /// panel2 fills the form inside the one-pixel coloured border from panel1, so most clicks
        /// land here rather than on the form.
        /// </summary>
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            if (_disableMoveForm)
            {
                return;
            }

            //释放鼠标捕获
            ReleaseCapture();
            //向当前窗体发送标题栏的消息
            SendMessage(this.Handle, 0x0112, 0xF012, 0);
        }


        private void ContentPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (_disableMoveForm)
            {
                return;
            }

            //释放鼠标捕获
            ReleaseCapture();
            //向当前窗体发送标题栏的消息
            SendMessage(this.Handle, 0x0112, 0xF012, 0);
        }

        private void ProgressPanel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (_disableMoveForm)
            {
                return;
            }

            //释放鼠标捕获
            ReleaseCapture();
            //向当前窗体发送标题栏的消息
            SendMessage(this.Handle, 0x0112, 0xF012, 0);
        }

        private void ProgressPanel2_MouseDown(object sender, MouseEventArgs e)
        {
            if (_disableMoveForm)
            {
                return;
            }

            //释放鼠标捕获
            ReleaseCapture();
            //向当前窗体发送标题栏的消息
            SendMessage(this.Handle, 0x0112, 0xF012, 0);
        }

        private void CancelButtonPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (_disableMoveForm)
            {
                return;
            }

            //释放鼠标捕获
            ReleaseCapture();
            //向当前窗体发送标题栏的消息
            SendMessage(this.Handle, 0x0112, 0xF012, 0);
        }

        private void TitleLabel_MouseDown(object sender, MouseEventArgs e)
        {
            if (_disableMoveForm)
            {
                return;
            }

            //释放鼠标捕获
            ReleaseCapture();
            //向当前窗体发送标题栏的消息
            SendMessage(this.Handle, 0x0112, 0xF012, 0);
        }

        private void StatusLabel_MouseDown(object sender, MouseEventArgs e)
        {
            if (_disableMoveForm)
            {
                return;
            }

            //释放鼠标捕获
            ReleaseCapture();
            //向当前窗体发送标题栏的消息
            SendMessage(this.Handle, 0x0112, 0xF012, 0);
        }


        /// <summary>
        /// 开始线程，显示全局等待窗体模拟进度条，任务返回对象
        /// </summary>
        /// <param name="workHandler">线程任务内容</param>
        /// <param name="completeHanlder">线程任务完成执行</param>
        /// <param name="errorHandler">线任务异常处理</param>
        /// <param name="cancelHandler">用户取消线程处理</param>
        /// <param name="log">日志</param>
        /// <param name="formWidth">窗口宽度，默认500</param>
        public static void Start(string title,bool cancelable, WorkWithResultHandler workHandler, WithResultCompleteHandler completeHanlder, ErrorHandler errorHandler = null, CancelHandler cancelHandler = null, ILog log = null, int formWidth = 500)
        {
            // The last constructor parameter, disableMoveForm, defaults to false here, so this
            // dialog can be dragged.
            DoubleProgressTaskForm taskWaitingForm = new DoubleProgressTaskForm(title, cancelable, formWidth, workHandler, completeHanlder, errorHandler, cancelHandler, log);
            taskWaitingForm.StartPosition = FormStartPosition.CenterScreen;
            taskWaitingForm.ShowDialog();
        }

        /// <summary>
        /// 开始线程，显示全局等待窗体模拟进度条
        /// </summary>
        /// <param name="workHandler">线程任务内容</param>
        /// <param name="completeHanlder">线程任务完成执行</param>
        /// <param name="errorHandler">线任务异常处理</param>
        /// <param name="cancelHandler">用户取消线程处理</param>
        /// <param name="log">日志</param>
        /// <param name="formWidth">窗口宽度，默认500</param>
        public static void Start(string title, bool cancelable, WorkWithoutResultHandler workHandler, WithoutResultCompleteHandler completeHanlder, ErrorHandler errorHandler = null, CancelHandler cancelHandler = null, ILog log = null, int formWidth = 500)
        {
            DoubleProgressTaskForm taskWaitingForm = new DoubleProgressTaskForm(title, cancelable, formWidth, workHandler, completeHanlder, errorHandler, cancelHandler, log);
            taskWaitingForm.StartPosition = FormStartPosition.CenterScreen;
            taskWaitingForm.ShowDialog();
        }

        /// <summary>
        /// 在某一个控件中，模态显示等待窗体
        /// </summary>
        /// <param name="parentControl">承载窗体控件（窗体根据控件大小自适应大小）</param>
        /// <param name="form">显示窗口</param>
        private static void StartInline(Control parentControl, DoubleProgressTaskForm form)
        {
            parentControl.Invoke(() =>
            {
                // The overlay fills the host and is brought to the front so it covers the host's
                // other controls while the task runs.
                TransparentPanel panel = new TransparentPanel();
                panel.Opacity = 100;
                panel.Dock = DockStyle.Fill;
                parentControl.Controls.Add(panel);
                panel.BringToFront();
                // Width is 80% of the overlay width, clamped to 200..400 with integer math: 300
                // gives 240, 1000 gives 800 then 400, 200 gives 160 then 200.
                int width = panel.Width - panel.Width * 20 / 100;
                if (width > 400)
                {
                    width = 400;
                }
                else if (width < 200)
                {
                    width = 200;
                }
                form.Width = width;
                // A form has to stop being top-level before it can be added to another control's
                // Controls collection.
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                // Centred using the height the constructor set, 160 or 188 depending on
                // cancelable.
                form.Location = new Point((panel.Width - form.Width) / 2, (panel.Height - form.Height) / 2);
                // On close, the form is detached and the overlay is removed and disposed, which
                // gives the host back its controls.
                form.FormClosing += (sender, e) =>
                {
                    panel.Invoke(() =>
                    {
                        panel.Controls.Remove(form);
                    });
                    parentControl.Invoke(() =>
                    {
                        parentControl.Controls.Remove(panel);
                        panel.Dispose();
                    });
                };
                panel.Controls.Add(form);
                form.Show();
            });
        }

        public static void StartInline(Control parentControl, string title, bool cancelable, WorkWithResultHandler workHandler, WithResultCompleteHandler completeHanlder, ErrorHandler errorHandler = null, CancelHandler cancelHandler = null, ILog log = null)
        {
            // The width of 500 is replaced inside StartInline by the width computed from the host;
            // moving is disabled because the form lives inside the host.
            DoubleProgressTaskForm form = new DoubleProgressTaskForm(title, cancelable, 500, workHandler, completeHanlder, errorHandler, cancelHandler, log, true);
            StartInline(parentControl, form);
        }

        public static void StartInline(Control parentControl, string title, bool cancelable, WorkWithoutResultHandler workHandler, WithoutResultCompleteHandler completeHanlder, ErrorHandler errorHandler = null, CancelHandler cancelHandler = null, ILog log = null)
        {
            DoubleProgressTaskForm form = new DoubleProgressTaskForm(title, cancelable, 500, workHandler, completeHanlder, errorHandler, cancelHandler, log, true);
            StartInline(parentControl, form);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {

            base.OnMouseDown(e);
            this.DoubleProgressTaskForm_MouseDown(this, e);
        }

        /// <summary>
        /// Overridden so the form caption and the visible TitleLabel always show the same text,
        /// since the borderless form has no title bar.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                this.TitleLabel.Text = value;
            }
        }

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(System.IntPtr hwnd, int wMsg, int wParam, int lParam);
    }
}
