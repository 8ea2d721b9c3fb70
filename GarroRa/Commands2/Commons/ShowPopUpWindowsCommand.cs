using SyroRex.Bus;
using SyroRex.Delegates;
using System.Windows.Forms;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示弹窗
    /// </summary>
    internal class ShowPopUpWindowsCommand : Command
    {
        #region 窗口参数  
        /// <summary>
        /// 窗口key
        /// </summary>
        public string WindowsKey { get; set; }

        /// <summary>
        /// 窗口宽度
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 窗口高度
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 窗口标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 窗口链接
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 大小是否是百分比
        /// </summary>
        public bool IsPercenty { get; set; }

        /// <summary>
        /// 是否显示在最前
        /// </summary>
        public bool TopMost { get; set; }

        /// <summary>
        /// 是否需要拥有者窗口传递
        /// </summary>
        public bool IsDialog { get; set; }

        /// <summary>
        /// 是否可改变大小
        /// </summary>
        public bool Resizeable { get; set; }

        /// <summary>
        /// 是否禁用滚动条
        /// </summary>
        public bool ScrollBarsDisabled { get; set; }

        /// <summary>
        /// 显示位置
        /// </summary>
        public PositionType? Position { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string Image { get; set; }
        /// <summary>
        /// 自定义扩展方法
        /// </summary>
        public XFunc<string, Form, string[]> CustomExtendPageApiFunc { get; set; }

        /// <summary>
        /// 存在时刷新
        /// </summary>
        public bool RefreshIfExists { get; set; }

        /// <summary>
        /// 窗口位置
        /// </summary>
        public enum PositionType
        {
            /// <summary>
            /// 屏幕左上角
            /// </summary>
            TopLeft,
            /// <summary>
            /// 右上角
            /// </summary>
            TopRight,
            /// <summary>
            /// 左下角
            /// </summary>
            BottomLeft,
            /// <summary>
            /// 右下角
            /// </summary>
            BottomRight,
            /// <summary>
            /// 屏幕中心
            /// </summary>
            Center
        }

        /// <summary>
        /// 只有已存在时有效
        /// </summary>
        public bool Exists { get; set; }
        #endregion
    }
}
