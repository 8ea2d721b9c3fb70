namespace GarroRa.Commands.Links
{
    /// <summary>
    /// 获取链接ID对应的显示路径字符串
    /// </summary>
    internal class GetLinkPathStringCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 链接ID
        /// </summary>
        public string LinkId { get; set; }

        /// <summary>
        /// 分隔符
        /// </summary>
        public string SplitChar { get; set; }

        /// <summary>
        /// 获取到的路径
        /// </summary>
        public string ReturnPathString { get; set; }
    }
}
