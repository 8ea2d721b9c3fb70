using System.Drawing;
using System.Windows.Forms;

namespace SyroRex.WinForm.Forms
{
    /// <summary>
    /// 半透明遮罩面板：按 Opacity（0-100）把背景色叠在父控件背景色上。
    /// </summary>
    public class TransparentPanel : Panel
    {
        private int _opacity = 50;

        public TransparentPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// 不透明度，0 为全透明，100 为不透明
        /// </summary>
        public int Opacity
        {
            get { return _opacity; }
            set
            {
                _opacity = value;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The parent's colour goes down first, then the panel's own colour at the chosen alpha,
            // so 100 covers whatever lies behind and 0 shows the parent's colour.
            if (Parent != null)
            {
                using (SolidBrush parentBrush = new SolidBrush(Parent.BackColor))
                {
                    e.Graphics.FillRectangle(parentBrush, ClientRectangle);
                }
            }
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(_opacity * 255 / 100, BackColor)))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}
