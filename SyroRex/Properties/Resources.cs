using System.Drawing;

namespace SyroRex.Properties
{
    /// <summary>
    /// 本程序集的图片资源。按设计器生成的资源类的样式提供静态属性，图片在代码中生成
    /// （空白占位图，不带图片文件）。每次读取都返回新的 Bitmap，与资源管理器的行为一致。
    /// </summary>
    internal class Resources
    {
        private const int ImageSize = 48;

        internal Resources()
        {
        }

        /// <summary>
        /// 成功图标
        /// </summary>
        internal static Bitmap check
        {
            get { return CreateBlankImage(); }
        }

        /// <summary>
        /// 警告图标
        /// </summary>
        internal static Bitmap exclamation
        {
            get { return CreateBlankImage(); }
        }

        /// <summary>
        /// 信息图标
        /// </summary>
        internal static Bitmap information
        {
            get { return CreateBlankImage(); }
        }

        private static Bitmap CreateBlankImage()
        {
            // A new Bitmap is fully transparent.
            return new Bitmap(ImageSize, ImageSize);
        }
    }
}
