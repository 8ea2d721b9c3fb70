using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;

namespace SyroRex.WinForm.Forms
{
    /// <summary>
    /// 单进度条的任务等待窗体，与 DoubleProgressTaskForm 同一设计：任务在后台线程执行，
    /// 窗体模态显示到任务结束，再在界面线程调用完成、错误或取消回调。
    /// </summary>
    public partial class ProgressTaskForm : Form
    {
        public delegate void CancelHandler(Form form);

        public delegate void ErrorHandler(Exception excption, Form form);

        public delegate void WithoutResultCompleteHandler(Form form);

        /// <summary>
        /// Runs on a worker thread. percent drives the progress bar, with -1 meaning marquee, and
        /// text goes to the status line. checkCancel returns true once cancellation is requested.
        /// </summary>
        public delegate void WorkWithoutResultHandler(XAction<int, string> progressReport, XFunc<bool> checkCancel, Form form);

        /// <summary>
        /// Show 的完成回调：error 为任务抛出的异常，成功时为 null。
        /// </summary>
        public delegate void StateCompleteHandler(TaskStateModel state, Exception error);

        private BackgroundWorker _backgroundWorker;
        private WorkWithoutResultHandler _workWithoutResultHandler;
        private WithoutResultCompleteHandler _withoutResultCompleteHanlder;
        private ErrorHandler _errorHandler;
        private CancelHandler _cancelHandler;
        private XAction _work;
        private StateCompleteHandler _stateCompleteHandler;
        private TaskStateModel _state;
        private ILog _log;
        private int _jobDelay;
        private bool _moving;
        private Point _movingMouseStart;
        private Point _movingFormStart;

        private ProgressTaskForm(string title, bool cancelable, WorkWithoutResultHandler workHandler,
            WithoutResultCompleteHandler completeHanlder, ErrorHandler errorHandler, CancelHandler cancelHandler, ILog log, int jobDelay)
            : this(title, cancelable, log, jobDelay)
        {
            _workWithoutResultHandler = workHandler;
            _withoutResultCompleteHanlder = completeHanlder;
            _errorHandler = errorHandler;
            _cancelHandler = cancelHandler;
        }

        private ProgressTaskForm(string title, XAction work, StateCompleteHandler completeHandler)
            : this(title, false, null, 0)
        {
            _work = work;
            _stateCompleteHandler = completeHandler;
            _state = new TaskStateModel();
        }

        private ProgressTaskForm(string title, bool cancelable, ILog log, int jobDelay)
        {
            InitializeComponent();
            // Text is overridden to copy into TitleLabel. The border is None, so the window
            // caption is never visible.
            this.Text = title;
            this.StatusLabel.Text = string.Empty;
            this.CancelButtonPanel.Visible = false;
            // One bar row less than DoubleProgressTaskForm: 130 high, 158 with the cancel row.
            this.Height = 130;
            this.Width = 500;
            if (cancelable)
            {
                this.CancelButtonPanel.Visible = true;
                this.Height += this.CancelButtonPanel.Height;
            }
            this._log = log;
            this._jobDelay = jobDelay;
        }

        private void TaskWaitingForm_Shown(object sender, EventArgs e)
        {
            // The worker is created in Shown, on the UI thread, so the work starts only once the
            // form is on screen and RunWorkerCompleted comes back to this thread.
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.DoWork += (s1, e1) =>
            {
                BackgroundWorker backgroundWorker = (BackgroundWorker)s1;
                // The job waits jobDelay ms so the form is fully drawn before the work starts to
                // call back into the UI thread. A cancel during the wait skips the work.
                if (_jobDelay > 0)
                {
                    Thread.Sleep(_jobDelay);
                    if (backgroundWorker.CancellationPending)
                    {
                        e1.Cancel = true;
                        return;
                    }
                }
                if (this._work != null)
                {
                    this._work();
                    return;
                }
                XAction<int, string> progressReportAction = (int percent, string text) =>
                {
                    this.Invoke(new XAction(() =>
                    {
                        SetProgress(percent, text);
                    }));
                };
                XFunc<bool> checkCancelFunc = () =>
                {
                    if (backgroundWorker.CancellationPending)
                    {
                        e1.Cancel = true;
                        return true;
                    }
                    return false;
                };
                this._workWithoutResultHandler(progressReportAction, checkCancelFunc, this);
            };
            _backgroundWorker.RunWorkerCompleted += (s1, e1) =>
            {
                if (this._stateCompleteHandler != null)
                {
                    try
                    {
                        this._stateCompleteHandler(this._state, e1.Error);
                    }
                    finally
                    {
                        this.Close();
                    }
                    return;
                }
                // Error is tested before Cancelled, so work that throws after a cancel request is
                // handled as an error. Each handler runs before Close, so it can still use the
                // form as an owner.
                if (e1.Error != null)
                {
                    if (this._errorHandler != null)
                    {
                        try
                        {
                            this._errorHandler(e1.Error, this);
                        }
                        finally
                        {
                            this.Close();
                        }
                    }
                    else
                    {
                        // A BizException message is shown as it is and not logged. Any other
                        // exception gets a prefix and is logged only when a log was given.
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
                else if (e1.Cancelled)
                {
                    try
                    {
                        if (this._cancelHandler != null)
                        {
                            this._cancelHandler(this);
                        }
                    }
                    finally
                    {
                        this.Close();
                    }
                }
                else
                {
                    try
                    {
                        if (this._withoutResultCompleteHanlder != null)
                        {
                            this._withoutResultCompleteHanlder(this);
                        }
                    }
                    finally
                    {
                        this.Close();
                    }
                }
            };
            if (this._work != null)
            {
                // Show reports no progress, so the bar runs as marquee for the whole job.
                SetProgress(-1, null);
            }
            _backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Style is assigned only when it changes, so repeated reports leave a running marquee as
        /// it is. The bar keeps its 0 to 100 range, so larger values are capped at 100.
        /// </summary>
        private void SetProgress(int percent, string text)
        {
            if (percent == -1)
            {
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
                this.ProgressBar1.Value = NumberUtils.IfLtBecome(NumberUtils.IfGtBecome(percent, 100, 100), 0, 0);
            }
            if (this.StatusLabel.Text != text)
            {
                this.StatusLabel.Text = text;
            }
        }

        /// <summary>
        /// Closing the form for any reason asks a running worker to stop, but nothing waits for it.
        /// </summary>
        private void TaskWaitingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_backgroundWorker != null && !_backgroundWorker.CancellationPending)
            {
                _backgroundWorker.CancelAsync();
            }
        }

        private void CancelButton2_MouseUp(object sender, MouseEventArgs e)
        {
            if (_backgroundWorker != null)
            {
                _backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// 移动窗口：边框为 None，按住窗体上任意空白处拖动。
        /// </summary>
        private void MoveForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            _moving = true;
            _movingMouseStart = Control.MousePosition;
            _movingFormStart = this.Location;
        }

        private void MoveForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_moving)
            {
                return;
            }
            Point mouse = Control.MousePosition;
            this.Location = new Point(_movingFormStart.X + mouse.X - _movingMouseStart.X, _movingFormStart.Y + mouse.Y - _movingMouseStart.Y);
        }

        private void MoveForm_MouseUp(object sender, MouseEventArgs e)
        {
            _moving = false;
        }

        /// <summary>
        /// 开始线程，显示全局等待窗体进度条
        /// </summary>
        /// <param name="workHandler">线程任务内容</param>
        /// <param name="completeHanlder">线程任务完成执行</param>
        /// <param name="errorHandler">线任务异常处理</param>
        /// <param name="cancelHandler">用户取消线程处理</param>
        /// <param name="log">日志</param>
        /// <param name="jobDelay">窗体显示后延迟多少毫秒再开始任务</param>
        public static void Start(string title, bool cancelable, WorkWithoutResultHandler workHandler, WithoutResultCompleteHandler completeHanlder = null, ErrorHandler errorHandler = null, CancelHandler cancelHandler = null, ILog log = null, int jobDelay = 0)
        {
            // ShowDialog blocks until the form closes. Start therefore returns only after the
            // completion, cancel or error handler has run.
            ProgressTaskForm taskWaitingForm = new ProgressTaskForm(title, cancelable, workHandler, completeHanlder, errorHandler, cancelHandler, log, jobDelay);
            taskWaitingForm.StartPosition = FormStartPosition.CenterScreen;
            taskWaitingForm.ShowDialog();
        }

        /// <summary>
        /// 在 owner 所在窗体上模态显示等待窗体执行 work，结束后调用 completeHandler；work 抛出的
        /// 异常交给 completeHandler，不弹提示。
        /// </summary>
        public static void Show(XAction work, Control owner, StateCompleteHandler completeHandler)
        {
            ProgressTaskForm taskWaitingForm = new ProgressTaskForm("请稍候...", work, completeHandler);
            Form ownerForm = owner != null ? owner.FindForm() : null;
            if (ownerForm != null)
            {
                taskWaitingForm.StartPosition = FormStartPosition.CenterParent;
                taskWaitingForm.ShowDialog(ownerForm);
            }
            else
            {
                taskWaitingForm.StartPosition = FormStartPosition.CenterScreen;
                taskWaitingForm.ShowDialog();
            }
        }

        /// <summary>
        /// Setting Text also updates TitleLabel, because the caption of a borderless form is not
        /// shown.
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
    }
}
