using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SyroRex.WinForm.Forms.Anims
{
    /// <summary>
    /// 窗体显示/关闭动画：显示时窗体沿 Direction 滑入到它的位置，关闭时沿 Direction 滑出后再关闭。
    /// 用界面线程上的计时器移动窗体实现。Duration 为 0 时不做动画。
    /// </summary>
    public class FormAnimator
    {
        /// <summary>
        /// 动画方式
        /// </summary>
        public enum AnimationMethod
        {
            /// <summary>
            /// 滑动
            /// </summary>
            Slide
        }

        /// <summary>
        /// 动画方向
        /// </summary>
        public enum AnimationDirection
        {
            /// <summary>
            /// 向左：显示时从右边滑入，关闭时向左滑出
            /// </summary>
            Left,

            /// <summary>
            /// 向下：显示时从上边滑入，关闭时向下滑出
            /// </summary>
            Down
        }

        private const int TimerInterval = 15;

        private readonly Form _form;
        private Timer _timer;
        private bool _closeAnimated;

        public FormAnimator(Form form, AnimationMethod method, AnimationDirection direction, int duration)
        {
            // Slide is the only method, so method selects nothing further.
            _form = form;
            Direction = direction;
            Duration = duration;
            // Load runs after the form's own Load handlers that were added before this, so the
            // final location is known when the slide starts.
            _form.Load += Form_Load;
            _form.FormClosing += Form_FormClosing;
        }

        /// <summary>
        /// 动画方向
        /// </summary>
        public AnimationDirection Direction { get; set; }

        /// <summary>
        /// 动画时长（毫秒）
        /// </summary>
        public int Duration { get; set; }

        private void Form_Load(object sender, EventArgs e)
        {
            if (Duration <= 0)
            {
                return;
            }
            // The form starts one width (or height) back along the direction and slides forward
            // to where it was placed.
            Point target = _form.Location;
            Point start = Direction == AnimationDirection.Left
                ? new Point(target.X + _form.Width, target.Y)
                : new Point(target.X, target.Y - _form.Height);
            Slide(start, target, null);
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Duration <= 0 || _closeAnimated || e.Cancel || !_form.Visible)
            {
                return;
            }
            // The first close is held back while the form slides out; the close is then repeated
            // and goes through.
            e.Cancel = true;
            _closeAnimated = true;
            Point start = _form.Location;
            Point end = Direction == AnimationDirection.Left
                ? new Point(start.X - _form.Width, start.Y)
                : new Point(start.X, start.Y + _form.Height);
            Slide(start, end, () => _form.Close());
        }

        /// <summary>
        /// Moves the form from start to end over Duration ms. Only the axis of the direction is
        /// written, so other code may move the form along the other axis meanwhile.
        /// </summary>
        private void Slide(Point start, Point end, Action finished)
        {
            StopTimer();
            bool horizontal = Direction == AnimationDirection.Left;
            SetPosition(horizontal, start);
            int duration = Duration;
            Stopwatch stopwatch = Stopwatch.StartNew();
            _timer = new Timer();
            _timer.Interval = TimerInterval;
            _timer.Tick += (s, e) =>
            {
                if (_form.IsDisposed)
                {
                    StopTimer();
                    return;
                }
                double progress = Math.Min(1.0, stopwatch.ElapsedMilliseconds / (double)duration);
                SetPosition(horizontal, new Point(
                    start.X + (int)Math.Round((end.X - start.X) * progress),
                    start.Y + (int)Math.Round((end.Y - start.Y) * progress)));
                if (progress >= 1.0)
                {
                    StopTimer();
                    if (finished != null)
                    {
                        finished();
                    }
                }
            };
            _timer.Start();
        }

        private void SetPosition(bool horizontal, Point point)
        {
            if (horizontal)
            {
                _form.Left = point.X;
            }
            else
            {
                _form.Top = point.Y;
            }
        }

        private void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }
    }
}
