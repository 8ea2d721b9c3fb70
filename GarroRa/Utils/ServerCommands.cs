namespace GarroRa.Utils
{
    /// <summary>
    /// Command names received from the server.
    /// </summary>
    class ServerCommands
    {
        /// <summary>
        /// 弹窗服务
        /// </summary>
        public const string PopUpWindows = "PopUpWindows";

        /// <summary>
        /// 被登出
        /// </summary>
        public const string BeLogout = "BeLogout";
    }
}
