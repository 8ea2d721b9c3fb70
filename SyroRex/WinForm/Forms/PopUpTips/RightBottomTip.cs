/*
 * Animates a caller-supplied form into and out of the bottom-right corner of the primary screen's
 * working area, using background threads that send every UI change through Form.Invoke. Show moves
 * the form almost off screen, records its base opacity and hooks Load and FormClosing. Load starts
 * the opening thread and, when AutoClose is set, a closing thread. When InteruptAutoClose is also
 * set, it starts a watcher thread as well, which stops the pending close while the cursor is over
 * the form and starts a new one once it leaves. The closing and watcher threads spin until the
 * opening thread has stopped, and FormClosing aborts whichever of the three threads are still
 * referenced.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SyroRex.WinForm.Forms.PopUpTips
{
    /// <summary>
    /// 封装右下角弹出窗体类 
    /// 神奇的动画效果和特殊的弹出窗体 
    /// </summary>
    public class RightBottomTip
    {
        private Form _form = null;
        /// <summary>
        /// Read by every thread body for styles, timings and flags; set once per Show call.
        /// </summary>
        private RightBottomTipParameter _rightBottomTipParameter = null;
        /// <summary>
        /// These fields hold the running animation threads. closeThread is set to null by the
        /// watcher and by FormClosing, and replaced by the watcher, so a null value means no close
        /// is pending.
        /// </summary>
        private Thread openThread;
        private Thread closeThread;
        private Thread interuptCloseThread;
        /// <summary>
        /// Fade-in target, captured in Show; FormOpacity(true, ...) ends exactly on this value.
        /// </summary>
        private double _baseOpacity = 1;//默认窗体不透明度
        /// 窗体弹出方法 
        /// 参数类 
        public void Show(RightBottomTipParameter rightBottomTipParameter)
        {
            // Throws if the parameter object's form is null. The form's events are hooked only
            // after these checks and settings, just before it is shown.
            _rightBottomTipParameter = rightBottomTipParameter;
            _form = _rightBottomTipParameter.Form;
            if (_form == null)
            {
                throw new Exception("Form is not initialize!");
            }

            _form.ShowInTaskbar = false; 
            int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
            int screenHeight = Screen.PrimaryScreen.WorkingArea.Height; 
            _form.MaximizeBox = false;
            _form.MinimizeBox = false;
            _form.StartPosition = FormStartPosition.Manual;
            // Start position is just past the bottom edge, nearly out of view; OpenForm then moves
            // the form to its real place.
            _form.Location = new System.Drawing.Point(screenWidth - 10, screenHeight);
            // A fully opaque form is recorded as 0.9999, so _baseOpacity, the fade-in target, is
            // at most 0.9999.
            _form.Opacity = _form.Opacity == 1 ? 0.9999 : _form.Opacity;
            _baseOpacity = _form.Opacity;
            if (_rightBottomTipParameter.OpenStyle == RightBottomTipEffective.Style1)
            {
                // The fade-in open style starts fully transparent, so FormOpacity fades from 0 up
                // to _baseOpacity.
                _form.Opacity = 0;
            }

            _form.FormClosing += new FormClosingEventHandler(form_FormClosing);
            _form.Load += new EventHandler(form_Load);
            _form.Show();
        }

        /// <summary>
        /// Aborts each animation thread still referenced, waits up to 100 ms for each one, and
        /// clears the field. Any exception from this is swallowed so that closing goes ahead.
        /// </summary>
        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (openThread != null)
                {
                    openThread.Abort();
                    openThread.Join(100);
                    openThread = null;
                }
                if (closeThread != null)
                {
                    closeThread.Abort();
                    closeThread.Join(100);
                    closeThread = null;
                }
                if (interuptCloseThread != null)
                {
                    interuptCloseThread.Abort();
                    interuptCloseThread.Join(100);
                    interuptCloseThread = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Threads start from Load, so the form's handle exists by the time they call Invoke. The
        /// close thread starts only with AutoClose, and the watcher only when both AutoClose and
        /// InteruptAutoClose are true.
        /// </summary>
        private void form_Load(object sender, EventArgs e)
        {
            openThread = new Thread(new ThreadStart(OpenForm));
            openThread.IsBackground = true;
            openThread.Priority = ThreadPriority.Highest;
            openThread.Start();

            if (_rightBottomTipParameter.AutoClose)
            {
                closeThread = new Thread(new ThreadStart(CloseForm));
                closeThread.IsBackground = true;
                closeThread.Start();

                if (_rightBottomTipParameter.InteruptAutoClose)
                {
                    interuptCloseThread = new Thread(new ThreadStart(InteruptCloeForm));
                    interuptCloseThread.IsBackground = true;
                    interuptCloseThread.Priority = ThreadPriority.Lowest;
                    interuptCloseThread.Start();
                }
            }
        }

        /// 中断窗体自动关闭线程体 
        private void InteruptCloeForm()
        {
            // Spins until the opening animation has finished, so the form's rectangle checked
            // below is its final one.
            if (openThread != null)
            {
                while (openThread.ThreadState != ThreadState.Stopped)
                {
                    //等待窗体打开线程完成,否则导致窗口位置不对
                }
            }

            // isAbort is true while a close thread is pending and may be stopped; it turns false
            // after one abort until a new close thread is started.
            int sleepInterval = 500;
            bool isAbort = true;//中断线程是否完成

            // Polls every 500 ms with no exit condition. The loop ends only when FormClosing
            // aborts this thread or the background thread dies with the process.
            while (true)
            {
                Point mousePoint = Control.MousePosition;
                // Screen rectangle of the form, compared with the screen-coordinate cursor
                // position from Control.MousePosition.
                Rectangle currentFormRect = new Rectangle(
                   _form.Location.X,
                  _form.Location.Y,
                   _form.Width,
                   _form.Height);
                if (currentFormRect.Contains(mousePoint))
                {
                    if (isAbort)
                    {
                        try
                        {
                            if (closeThread != null)
                            {
                                // Hovering stops the pending close. If the close was already
                                // fading the form, the form is faded back up to _baseOpacity.
                                closeThread.Abort();
                                closeThread.Join(100);
                                closeThread = null;
                                isAbort = false;

                                //如果有透明效果
                                if (_rightBottomTipParameter.CloseStyle == RightBottomTipEffective.Style1)
                                {
                                    SetFormOpacityEventHandle fh = new SetFormOpacityEventHandle(FormOpacity);
                                    if (_form.InvokeRequired)
                                    {
                                        _form.Invoke(fh, new object[] { true, _rightBottomTipParameter.TimeOffsetShowEffectiveStyle });
                                    }
                                    else
                                    {
                                        FormOpacity(true, _rightBottomTipParameter.TimeOffsetShowEffectiveStyle);
                                    }
                                }
                            }
                        }
                        catch
                        {
                            isAbort = false;
                        }
                    }
                }
                else
                {
                    // Once the cursor leaves, a fresh close thread starts, and it waits the full
                    // MillisecondClose again. For example, with 5000 ms, hovering at 3 s and
                    // leaving at 8 s closes the form at about 13 s plus the closing animation.
                    if (closeThread == null)
                    {
                        closeThread = new Thread(new ThreadStart(CloseForm));
                        closeThread.IsBackground = true;
                        closeThread.Start();

                        isAbort = true;
                    }
                }
                Thread.Sleep(sleepInterval);
            }
        }

        /// 窗体打开线程体 
        private void OpenForm()
        {
            // Right edge aligns with the working area. The base y is 5 pixels above the
            // working-area bottom.
            int x = Screen.PrimaryScreen.WorkingArea.Width - _form.Width;
            int y = Screen.PrimaryScreen.WorkingArea.Height - 5;
            SetFormLocationEventHandle sml = new SetFormLocationEventHandle(SetFormLocation);
            SetFormInvalidateEventHandle sif = new SetFormInvalidateEventHandle(SetFormInvalidate);
            // Invoke runs the invalidation on the UI thread, and then there is a 100 ms pause
            // before the form moves.
            _form.Invoke(sif, new object[] { true });
            Thread.Sleep(100);
            switch (_rightBottomTipParameter.OpenStyle)
            {
                // Slide-up style: one Invoke per pixel, for Height steps in total. With Height 94
                // on a 1040-high area, y goes from 1035 to 942, which is 4 pixels above resting
                // flush.
                case RightBottomTipEffective.Style2://如果是向上式打开
                    _form.Invoke(sml, new object[] { x, y });
                    int interval = 1;//每次窗体上升1个像素点
                    for (int i = 0; i < _form.Height; i += interval)
                    {
                        if (_form.InvokeRequired)
                        {
                            _form.Invoke(sml, new object[] { x, y - i });
                        }
                        else
                        {
                            _form.Location = new Point(x, y - i);
                        }
                    }
                    break;
                // Fade-in style: the form is placed at its final spot first, then faded in on the
                // UI thread.
                case RightBottomTipEffective.Style1:
                    if (_form.InvokeRequired)
                    {
                        _form.Invoke(sml, new object[] { x, y - _form.Height });
                        SetFormOpacityEventHandle fh = new SetFormOpacityEventHandle(FormOpacity);
                        _form.Invoke(fh, new object[] { true, _rightBottomTipParameter.TimeOffsetShowEffectiveStyle });
                    }
                    else
                    {
                        _form.Location = new Point(x, y - _form.Height);
                        FormOpacity(true, _rightBottomTipParameter.TimeOffsetShowEffectiveStyle);
                    }
                    break;
                // Any other style places the form at once, with no animation.
                default:
                    if (_form.InvokeRequired)
                    {
                        _form.Invoke(sml, new object[] { x, y - _form.Height }); 
                    }
                    else
                    {
                        _form.Location = new Point(x, y - _form.Height);
                    }
                    break;
            }
        }

        /// 窗体关闭线程体 
        private void CloseForm()
        {
            // Same spin-wait as the watcher, so the dwell time counts from the end of the opening
            // animation.
            if (openThread != null)
            {
                while (openThread.ThreadState != ThreadState.Stopped)
                {
                    //等待窗体打开线程完成,否则导致窗口位置不对
                }
            }
            // How long the form stays before the closing animation starts. Sleeping here only
            // blocks this background thread.
            Thread.Sleep(_rightBottomTipParameter.MillisecondClose);//窗体停留时间 

            SetFormLocationEventHandle sml = new SetFormLocationEventHandle(SetFormLocation);
            SetFormCloseEventHandle sfc = new SetFormCloseEventHandle(SetFormClose);
            switch (_rightBottomTipParameter.CloseStyle)
            {
                case RightBottomTipEffective.Style2://如果是向下式关闭 
                    // Resting y is flush with the working-area bottom. If the form sits higher,
                    // for example at 942 after sliding up against a rest of 946, it is first moved
                    // down to 946. Then it slides down one pixel per step for Height steps, to 946
                    // + 93 = 1039.
                    int yValue = Screen.PrimaryScreen.WorkingArea.Height - _form.Height;//窗体原始y坐标
                    if (yValue > _form.Location.Y)
                    {
                        _form.Invoke(sml, new object[] { _form.Location.X, yValue });
                    }

                    int x = _form.Location.X;
                    int y = _form.Location.Y;
                    int interval = 1;//每次窗体下降1个像素点
                    for (int i = 0; i < _form.Height; i += interval)
                    {
                        if (_form.InvokeRequired)
                        {
                            _form.Invoke(sml, new object[] { x, y + i });
                        }
                        else
                        {
                            _form.Location = new Point(x, y + i);
                        }
                    }
                    break;
                // Fade-out style, run on the UI thread. The watcher can abort this thread during
                // the fade, and FormOpacity then stops early.
                case RightBottomTipEffective.Style1://如果是透明渐隐式关闭
                    if (_form.InvokeRequired)
                    {
                        SetFormOpacityEventHandle fh = new SetFormOpacityEventHandle(FormOpacity);
                        _form.Invoke(fh, new object[] { false, _rightBottomTipParameter.TimeOffsetShowEffectiveStyle });
                    }
                    else
                    {
                        FormOpacity(false, _rightBottomTipParameter.TimeOffsetShowEffectiveStyle);
                    }
                    break;
            }

            //结束方法 执行关闭操作
            if (_form.InvokeRequired)
            {
                _form.Invoke(sfc);
            }
            else
            {
                _form.Close();
            }
        }

        /// <summary>
        /// These delegate types let the background thread bodies pass the helper methods to
        /// Form.Invoke with arguments as an object array.
        /// </summary>
        private delegate void SetFormLocationEventHandle(int x, int y);

        private void SetFormLocation(int x, int y)
        {
            _form.Location = new Point(x, y);
        }

        private delegate void SetFormInvalidateEventHandle(bool bInvalidateChildren);

        private void SetFormInvalidate(bool bInvalidateChildren)
        {
            _form.Invalidate(bInvalidateChildren);
        }

        private delegate void SetFormCloseEventHandle();
        private void SetFormClose()
        {
            _form.Close();
        }

        private delegate void SetFormOpacityEventHandle(bool penOrClose, int timeOffset);

        /// 设置窗体整体的不透明度 
        /// 是打开还是关闭 
        /// 时间间隔 
        private void FormOpacity(bool penOrClose, int timeOffset)
        {
            // Steps opacity by 0.05 with a timeOffset sleep and Application.DoEvents between
            // steps; any exception ends the fade silently. Opening climbs from the current value
            // and then sets exactly _baseOpacity: from 0 to 0.9999 takes about 20 steps, roughly 4
            // s at 200 ms. Closing drops until below 0.1, about 18 steps from 0.9999, and the last
            // value set stays on the form until it closes.
            try
            { 
                double dInterval, dValue, dEnd;
                if (penOrClose)//打开
                {
                    dValue = _form.Opacity;
                    dInterval = 0.05;
                    dEnd = _baseOpacity;
                    while (dValue <= dEnd)
                    {
                        _form.Opacity = dValue;
                        Thread.Sleep(timeOffset);
                        Application.DoEvents();
                        dValue += dInterval;
                    }
                    _form.Opacity = dEnd;
                }
                else
                {
                    dValue = _form.Opacity;
                    dInterval = -0.05;
                    dEnd = 0.1;
                    while (dValue >= dEnd)
                    {
                        _form.Opacity = dValue;
                        Thread.Sleep(timeOffset);
                        Application.DoEvents();
                        dValue += dInterval;
                        // Stops fading out early once the close thread's state reads as Stopped.
                        if (closeThread.ThreadState == ThreadState.Stopped)//中断后跳出
                        {
                            break;
                        }
                    }
                }
            }
            catch { }
        } 
    }
}
