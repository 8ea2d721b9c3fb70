using NortaNia.Models;

namespace NortaNia.Model
{
    /// <summary>
    /// 单元格内的图片信息
    /// </summary>
    public class CellImage
    {
        /// <summary>
        /// 是否有图片
        /// </summary>
        public bool HasValue { get; set; }

        /// <summary>
        /// 图片所在区域（合并范围）
        /// </summary>
        public CellArea Area { get; set; }

        public CellImageStyle Style { get; set; }

        public CellImageHalign Halign { get; set; }

        public CellImageValign Valign { get; set; }

        public CellImageFormat Format { get; set; }

        /// <summary>
        /// 图片数据（Base64）
        /// </summary>
        public string Data { get; set; }
    }

    /// <summary>
    /// 图片布局
    /// </summary>
    public enum CellImageStyle
    {
        None,
        Zoom,
        Stretch,
        Tile,
    }

    /// <summary>
    /// 图片水平对齐
    /// </summary>
    public enum CellImageHalign
    {
        None,
        Left,
        Center,
        Right,
    }

    /// <summary>
    /// 图片垂直对齐
    /// </summary>
    public enum CellImageValign
    {
        None,
        Top,
        Center,
        Bottom,
    }

    /// <summary>
    /// 图片格式
    /// </summary>
    public enum CellImageFormat
    {
        None,
        Bmp,
        Jpg,
        Gif,
        Unknown,
    }
}
