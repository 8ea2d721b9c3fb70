namespace GarroRa.Commands.AppDatas
{
    /// <summary>
    /// 添加替换的关键词
    /// </summary>
    internal class AppendReplaceKeywordCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 关键词
        /// </summary>
        public string Keywords { get; set; }
    }
}
