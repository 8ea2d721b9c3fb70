namespace GarroRa.Commands.AppDatas
{
    /// <summary>
    /// 添加搜索的关键词
    /// </summary>
    internal class AppendSearchKeywordCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 关键词
        /// </summary>
        public string Keywords { get; set; }
    }
}
