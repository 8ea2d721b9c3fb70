namespace SyroRex.WinForm.Forms.ToastNotifications
{
    /// <summary>
    /// 提示图标
    /// </summary>
    public enum IconType
    {
        /// <summary>
        /// 信息
        /// </summary>
        Information,

        /// <summary>
        /// 警告
        /// </summary>
        Warning,

        /// <summary>
        /// 成功
        /// </summary>
        Success,

        /// <summary>
        /// 错误
        /// </summary>
        Error
    }
}
