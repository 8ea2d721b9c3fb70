using SyroRex.Bus;
using SyroRex.WinForm.Forms.ToastNotifications;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示Notify提示的命令
    /// </summary>
    internal class ShowNotifyCommand : Command
    {
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 持续时间
        /// 单位：秒
        /// </summary>
        public int? DurationSecond { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public IconType IconType { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShowNotifyCommand()
        {
            // A bare command still carries text to show. DurationSecond stays null and IconType
            // keeps its enum default, not Right.
            Content = "操作完成";
        }

        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="iconType">图标</param>
        public ShowNotifyCommand(string content, IconType iconType = IconType.Success)
        {
            Content = content;
            // DurationSecond stays null here, so how long the notice shows is left to the handler.
            IconType = iconType;
        }

        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="durationSecond">持续时间</param>
        /// <param name="iconType">图标</param>
        public ShowNotifyCommand(string content, int durationSecond, IconType iconType = IconType.Success)
        {
            Content = content;
            // Given in seconds and passed through unchecked, so zero or negative values reach the
            // handler as-is.
            DurationSecond = durationSecond;
            IconType = iconType;
        }
    }
}
