using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;

namespace SyroRex.WinForm.Forms
{
    /// <summary>
    /// 加载等待窗体：与 ProgressTaskForm 同一设计，但进度条一直滚动，任务只报告文字。
    /// Start 模态显示到任务结束；StartInline 盖在某个控件上显示，立即返回。
    /// </summary>
    public partial class LoadingTaskForm : Form
    {
        public delegate void CancelHandler(Form form);

        public delegate void ErrorHandler(Exception excption, Form form);

        public delegate void WithoutResultCompleteHandler(Form form);

        /// <summary>
        /// Runs on a worker thread. progressReport sets the status line under the title;
        /// checkCancel returns true once cancellation is requested.
        /// </summary>
        public delegate void WorkWithoutResultHandler(Action<string> progressReport, XFunc<bool> checkCancel, Form form);

        /// <summary>
        /// 带状态的任务：取消时 state.IsCancel() 为 true，任务自行结束。
        /// </summary>
        public delegate void StateWorkHandler(TaskStateModel state);

        /// <summary>
        /// 带状态任务结束后调用（成功、出错、取消都会调用）。任务无返回值，result 为 null；
        /// error 为任务抛出的异常。
        /// </summary>
        public delegate void StateCompleteHandler(TaskStateModel state, object result, Exception error);

        public delegate void StateCancelHandler(TaskStateModel state);

        /// <summary>
        /// 只带取消查询的任务
        /// </summary>
        public delegate void CheckCancelWorkHandler(XFunc<bool> checkCancel);

        public delegate void SimpleCompleteHandler();

        public delegate void SimpleErrorHandler(Exception exception);

        private BackgroundWorker _backgroundWorker;
        private WorkWithoutResultHandler _workHandler;
        private WithoutResultCompleteHandler _completeHanlder;
        private ErrorHandler _errorHandler;
        private CancelHandler _cancelHandler;
        private StateWorkHandler _stateWorkHandler;
        private StateCompleteHandler _stateCompleteHandler;
        private StateCancelHandler _stateCancelHandler;
        private TaskStateModel _state;
        private CheckCancelWorkHandler _checkCancelWorkHandler;
        private SimpleCompleteHandler _simpleCompleteHandler;
        private SimpleErrorHandler _simpleErrorHandler;
        private ILog _log;
        private int _minTime;
        private bool _disableMoveForm;
        private bool _moving;
        private Point _movingMouseStart;
        private Point _movingFormStart;

        private LoadingTaskForm(string title, bool cancelable, ILog log, int minTime, bool disableMoveForm = false)
        {
            InitializeComponent();
            // Text is overridden to copy into TitleLabel; the caption of the borderless form is
            // never visible.
            this.Text = title;
            this.StatusLabel.Text = string.Empty;
            this.CancelButtonPanel.Visible = false;
            this.Height = 130;
            this.Width = 500;
            if (cancelable)
            {
                this.CancelButtonPanel.Visible = true;
                this.Height += this.CancelButtonPanel.Height;
            }
            this._log = log;
            this._minTime = minTime;
            this._disableMoveForm = disableMoveForm;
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
                XFunc<bool> checkCancelFunc = () =>
                {
                    if (backgroundWorker.CancellationPending)
                    {
                        e1.Cancel = true;
                        return true;
                    }
                    return false;
                };
                // A job quicker than minTime keeps the form up for minTime ms in all, so it does
                // not flash on and off.
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    if (this._workHandler != null)
                    {
                        Action<string> progressReport = (string text) =>
                        {
                            this.Invoke(new XAction(() =>
                            {
                                if (this.StatusLabel.Text != text)
                                {
                                    this.StatusLabel.Text = text;
                                }
                            }));
                        };
                        this._workHandler(progressReport, checkCancelFunc, this);
                    }
                    else if (this._stateWorkHandler != null)
                    {
                        this._stateWorkHandler(this._state);
                        if (this._state.IsCancel())
                        {
                            e1.Cancel = true;
                        }
                    }
                    else
                    {
                        this._checkCancelWorkHandler(checkCancelFunc);
                    }
                }
                finally
                {
                    int remaining = this._minTime - (int)stopwatch.ElapsedMilliseconds;
                    if (remaining > 0)
                    {
                        Thread.Sleep(remaining);
                    }
                }
            };
            _backgroundWorker.RunWorkerCompleted += (s1, e1) =>
            {
                // Every handler runs before Close, so it can still use the form as an owner; the
                // finally block closes the form even when a handler throws.
                try
                {
                    if (this._stateCompleteHandler != null)
                    {
                        if (e1.Error != null && this._errorHandler != null)
                        {
                            this._errorHandler(e1.Error, this);
                        }
                        if (e1.Cancelled && this._stateCancelHandler != null)
                        {
                            this._stateCancelHandler(this._state);
                        }
                        this._stateCompleteHandler(this._state, null, e1.Error);
                    }
                    else if (this._checkCancelWorkHandler != null)
                    {
                        if (e1.Error != null)
                        {
                            if (this._simpleErrorHandler != null)
                            {
                                this._simpleErrorHandler(e1.Error);
                            }
                        }
                        else if (!e1.Cancelled && this._simpleCompleteHandler != null)
                        {
                            this._simpleCompleteHandler();
                        }
                    }
                    else if (e1.Error != null)
                    {
                        if (this._errorHandler != null)
                        {
                            this._errorHandler(e1.Error, this);
                        }
                        else if (e1.Error is BizException)
                        {
                            // A BizException message is shown as it is and not logged. Any other
                            // exception gets a prefix and is logged only when a log was given.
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
                    }
                    else if (e1.Cancelled)
                    {
                        if (this._cancelHandler != null)
                        {
                            this._cancelHandler(this);
                        }
                    }
                    else if (this._completeHanlder != null)
                    {
                        this._completeHanlder(this);
                    }
                }
                finally
                {
                    this.Close();
                    // Mono leaves a disabled form open (a modal dialog elsewhere disables the other forms):
                    // it is closed once it is enabled again
                    if (!this.IsDisposed && !this.Enabled)
                    {
                        EventHandler closeWhenEnabled = null;
                        closeWhenEnabled = (s2, e2) =>
                        {
                            if (this.Enabled)
                            {
                                this.EnabledChanged -= closeWhenEnabled;
                                this.Close();
                            }
                        };
                        this.EnabledChanged += closeWhenEnabled;
                    }
                }
            };
            _backgroundWorker.RunWorkerAsync();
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
            // A stateful job sees the cancel through state.IsCancel().
            if (_state != null)
            {
                _state.State = TaskStateModel.StateType.Cancel;
            }
            if (_backgroundWorker != null)
            {
                _backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// 移动窗口：边框为 None，按住窗体上任意空白处拖动。StartInline 时不移动，窗体保持在遮罩中间。
        /// </summary>
        private void MoveForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (_disableMoveForm || e.Button != MouseButtons.Left)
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

        private static void ShowModal(LoadingTaskForm form, Form owner)
        {
            // ShowDialog blocks until the form closes, so Start returns only after the handlers
            // have run.
            if (owner != null)
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(owner);
            }
            else
            {
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 开始线程，显示全局加载窗体
        /// </summary>
        /// <param name="work">线程任务内容</param>
        /// <param name="completed">线程任务完成执行</param>
        /// <param name="error">线任务异常处理</param>
        /// <param name="cancel">用户取消线程处理</param>
        /// <param name="log">日志</param>
        /// <param name="minTime">窗体最少显示的毫秒数</param>
        /// <param name="owner">所有者窗体，给出时在其中间显示</param>
        public static void Start(string title, bool cancelable, WorkWithoutResultHandler work, WithoutResultCompleteHandler completed = null, ErrorHandler error = null, CancelHandler cancel = null, ILog log = null, int minTime = 0, Form owner = null)
        {
            LoadingTaskForm form = new LoadingTaskForm(title, cancelable, log, minTime);
            form._workHandler = work;
            form._completeHanlder = completed;
            form._errorHandler = error;
            form._cancelHandler = cancel;
            ShowModal(form, owner);
        }

        /// <summary>
        /// 开始带状态的线程任务：取消按钮把 state 标为取消；任务结束后依次调用 error（出错时）、
        /// cancel（取消时）和 completed（总会调用）。
        /// </summary>
        public static void Start(string title, bool cancelable, StateWorkHandler work, StateCompleteHandler completed, ErrorHandler error = null, StateCancelHandler cancel = null, ILog log = null, int minTime = 0)
        {
            LoadingTaskForm form = new LoadingTaskForm(title, cancelable, log, minTime);
            form._state = new TaskStateModel();
            form._stateWorkHandler = work;
            form._stateCompleteHandler = completed;
            form._errorHandler = error;
            form._stateCancelHandler = cancel;
            ShowModal(form, null);
        }

        /// <summary>
        /// 开始线程任务：成功时调用 completed，出错时调用 error，取消时都不调用。
        /// </summary>
        public static void Start(string title, bool cancelable, CheckCancelWorkHandler work, SimpleCompleteHandler completed, SimpleErrorHandler error)
        {
            LoadingTaskForm form = new LoadingTaskForm(title, cancelable, null, 0);
            form._checkCancelWorkHandler = work;
            form._simpleCompleteHandler = completed;
            form._simpleErrorHandler = error;
            ShowModal(form, null);
        }

        /// <summary>
        /// 在某一个控件中显示加载窗体（窗体根据控件大小自适应宽度），立即返回，结果只经回调送回。
        /// </summary>
        public static void StartInline(Control parent, string title, bool cancelable, WorkWithoutResultHandler work, WithoutResultCompleteHandler completed = null, ErrorHandler error = null, CancelHandler cancel = null, ILog log = null)
        {
            LoadingTaskForm form = new LoadingTaskForm(title, cancelable, log, 0, true);
            form._workHandler = work;
            form._completeHanlder = completed;
            form._errorHandler = error;
            form._cancelHandler = cancel;
            parent.Invoke(() =>
            {
                // The panel fills the parent and is brought to the front, so it covers the
                // parent's other controls while the job runs.
                TransparentPanel panel = new TransparentPanel();
                panel.Opacity = 100;
                panel.Dock = DockStyle.Fill;
                parent.Controls.Add(panel);
                panel.BringToFront();
                // The form takes 80% of the panel width, kept between 200 and 400.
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
                // A Form must stop being top-level before it can be added to another control.
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Location = new Point((panel.Width - form.Width) / 2, (panel.Height - form.Height) / 2);
                // Closing disposes the form (without FormClosing when it never got a window, as in a
                // tab not shown yet); then the overlay is removed and disposed, which gives the
                // parent back its input.
                form.Disposed += (sender, e) =>
                {
                    panel.Controls.Remove(form);
                    parent.Controls.Remove(panel);
                    panel.Dispose();
                };
                panel.Controls.Add(form);
                form.Show();
            });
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
