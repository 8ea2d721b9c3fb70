using System.Drawing;
using System.Drawing.Drawing2D;

namespace NortaNia.Properties
{
    /// <summary>
    /// 本程序集的图片资源。按设计器生成的资源类的样式提供静态属性，图片在代码中画出
    /// （不带图片文件）。每次读取都返回新的 Bitmap，与资源管理器的行为一致。
    /// </summary>
    internal class Resources
    {
        private const int MarkSize = 32;

        internal Resources()
        {
        }

        /// <summary>
        /// 三角形标记
        /// </summary>
        internal static Bitmap cell_sanjiao
        {
            get
            {
                return DrawMark((g, pen) => g.DrawPolygon(pen, new[] { new Point(MarkSize / 2, 3), new Point(MarkSize - 3, MarkSize - 4), new Point(3, MarkSize - 4) }));
            }
        }

        /// <summary>
        /// 圆形标记
        /// </summary>
        internal static Bitmap cell_yuan
        {
            get
            {
                return DrawMark((g, pen) => g.DrawEllipse(pen, 3, 3, MarkSize - 7, MarkSize - 7));
            }
        }

        /// <summary>
        /// 方形标记
        /// </summary>
        internal static Bitmap cell_fang
        {
            get
            {
                return DrawMark((g, pen) => g.DrawRectangle(pen, 4, 4, MarkSize - 9, MarkSize - 9));
            }
        }

        /// <summary>
        /// 空白图片（白底）
        /// </summary>
        internal static Bitmap empty
        {
            get
            {
                return DrawMark((g, pen) => { });
            }
        }

        /// <summary>
        /// 水印底图：白底上的浅灰斜线
        /// </summary>
        internal static Bitmap cell_watermark
        {
            get
            {
                Bitmap bitmap = new Bitmap(200, 200);
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Pen pen = new Pen(Color.FromArgb(235, 235, 235), 2))
                {
                    g.Clear(Color.White);
                    for (int x = -200; x < 200; x += 25)
                    {
                        g.DrawLine(pen, x, 200, x + 200, 0);
                    }
                }
                return bitmap;
            }
        }

        private static Bitmap DrawMark(System.Action<Graphics, Pen> draw)
        {
            // White background, so the GIF written by SetDefaultImage has no transparent parts.
            Bitmap bitmap = new Bitmap(MarkSize, MarkSize);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(Color.Black, 2))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.White);
                draw(g, pen);
            }
            return bitmap;
        }
    }
}
