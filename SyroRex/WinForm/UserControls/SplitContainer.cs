using System.Drawing;
using System.Windows.Forms;

namespace SyroRex.WinForm.UserControls
{
    /// <summary>
    /// 带折叠按钮的分隔容器：分隔条中间画一个按钮，点击收起/展开 SplitterType 指定的面板。
    /// 收起时分隔条移到边上并留在原处，按钮仍可点击展开。
    /// </summary>
    public class SplitContainer : System.Windows.Forms.SplitContainer
    {
        private bool _isCollapse;
        private int _expandedDistance;
        private int _expandedMinSize;
        private Color _buttonBackgroundColor = SystemColors.ControlDark;
        private Color _buttonHoverBackgroundColor = SystemColors.ControlDarkDark;
        private Color _buttonTextColor = SystemColors.ControlText;
        private Color _buttonHoverTextColor = SystemColors.ControlText;
        private int _buttonSize = 100;
        private SplitContainerType _splitterType = SplitContainerType.Left;
        private bool _buttonHover;
        private bool _buttonPressed;
        private Cursor _cursorBeforeHover;

        public SplitContainer()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// 是否已收起
        /// </summary>
        public bool IsCollapse
        {
            get { return _isCollapse; }
            set
            {
                if (_isCollapse == value)
                {
                    return;
                }
                _isCollapse = value;
                ApplyCollapse();
                Invalidate();
            }
        }

        /// <summary>
        /// 按钮背景色
        /// </summary>
        public Color ButtonBackgroundColor
        {
            get { return _buttonBackgroundColor; }
            set
            {
                _buttonBackgroundColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 鼠标悬停时的按钮背景色
        /// </summary>
        public Color ButtonHoverBackgroundColor
        {
            get { return _buttonHoverBackgroundColor; }
            set
            {
                _buttonHoverBackgroundColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 按钮箭头颜色
        /// </summary>
        public Color ButtonTextColor
        {
            get { return _buttonTextColor; }
            set
            {
                _buttonTextColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 鼠标悬停时的按钮箭头颜色
        /// </summary>
        public Color ButtonHoverTextColor
        {
            get { return _buttonHoverTextColor; }
            set
            {
                _buttonHoverTextColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 按钮沿分隔条方向的长度
        /// </summary>
        public int ButtonSize
        {
            get { return _buttonSize; }
            set
            {
                _buttonSize = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 折叠按钮收起的面板
        /// </summary>
        public SplitContainerType SplitterType
        {
            get { return _splitterType; }
            set
            {
                _splitterType = value;
                Invalidate();
            }
        }

        private bool CollapsesPanel1
        {
            get { return _splitterType != SplitContainerType.Right; }
        }

        /// <summary>
        /// The panel's minimum size is dropped to 0 while it is collapsed and given back on
        /// expanding, after the splitter has returned to where it was.
        /// </summary>
        private void ApplyCollapse()
        {
            int length = Orientation == Orientation.Vertical ? Width : Height;
            if (_isCollapse)
            {
                _expandedDistance = SplitterDistance;
                if (CollapsesPanel1)
                {
                    _expandedMinSize = Panel1MinSize;
                    Panel1MinSize = 0;
                    SplitterDistance = 0;
                }
                else
                {
                    _expandedMinSize = Panel2MinSize;
                    Panel2MinSize = 0;
                    SplitterDistance = length - SplitterWidth;
                }
            }
            else
            {
                SplitterDistance = _expandedDistance;
                if (CollapsesPanel1)
                {
                    Panel1MinSize = _expandedMinSize;
                }
                else
                {
                    Panel2MinSize = _expandedMinSize;
                }
            }
        }

        /// <summary>
        /// The button sits in the middle of the splitter, ButtonSize long and as thick as the
        /// splitter.
        /// </summary>
        private Rectangle ButtonRectangle
        {
            get
            {
                Rectangle splitter = SplitterRectangle;
                if (Orientation == Orientation.Vertical)
                {
                    return new Rectangle(splitter.X, splitter.Y + (splitter.Height - _buttonSize) / 2, splitter.Width, _buttonSize);
                }
                return new Rectangle(splitter.X + (splitter.Width - _buttonSize) / 2, splitter.Y, _buttonSize, splitter.Height);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle button = ButtonRectangle;
            using (SolidBrush background = new SolidBrush(_buttonHover ? _buttonHoverBackgroundColor : _buttonBackgroundColor))
            {
                e.Graphics.FillRectangle(background, button);
            }
            // The arrow points the way the panel goes: towards its edge while it is shown, back
            // out while it is collapsed.
            bool towardsStart = CollapsesPanel1 != _isCollapse;
            int half = System.Math.Max(2, System.Math.Min(button.Width, button.Height) / 2 - 1);
            Point center = new Point(button.X + button.Width / 2, button.Y + button.Height / 2);
            Point[] arrow;
            if (Orientation == Orientation.Vertical)
            {
                int tip = towardsStart ? center.X - half / 2 : center.X + half / 2;
                int back = towardsStart ? center.X + half / 2 : center.X - half / 2;
                arrow = new[] { new Point(tip, center.Y), new Point(back, center.Y - half), new Point(back, center.Y + half) };
            }
            else
            {
                int tip = towardsStart ? center.Y - half / 2 : center.Y + half / 2;
                int back = towardsStart ? center.Y + half / 2 : center.Y - half / 2;
                arrow = new[] { new Point(center.X, tip), new Point(center.X - half, back), new Point(center.X + half, back) };
            }
            using (SolidBrush text = new SolidBrush(_buttonHover ? _buttonHoverTextColor : _buttonTextColor))
            {
                e.Graphics.FillPolygon(text, arrow);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press on the button must not start a splitter drag, so the base handling is
            // skipped.
            if (e.Button == MouseButtons.Left && ButtonRectangle.Contains(e.Location))
            {
                _buttonPressed = true;
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_buttonPressed)
            {
                _buttonPressed = false;
                if (ButtonRectangle.Contains(e.Location))
                {
                    IsCollapse = !IsCollapse;
                }
                return;
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            bool hover = (_buttonPressed || e.Button == MouseButtons.None) && ButtonRectangle.Contains(e.Location);
            SetButtonHover(hover);
            if (hover || _buttonPressed)
            {
                return;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            SetButtonHover(false);
            base.OnMouseLeave(e);
        }

        private void SetButtonHover(bool hover)
        {
            if (_buttonHover == hover)
            {
                return;
            }
            _buttonHover = hover;
            if (hover)
            {
                _cursorBeforeHover = Cursor;
                Cursor = Cursors.Hand;
            }
            else
            {
                Cursor = _cursorBeforeHover;
            }
            Invalidate(ButtonRectangle);
        }
    }
}
