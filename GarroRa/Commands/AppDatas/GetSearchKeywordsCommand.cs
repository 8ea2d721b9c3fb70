using System.Collections.Generic;

namespace GarroRa.Commands.AppDatas
{
    /// <summary>
    /// 获取搜索的关键词
    /// </summary>
    internal class GetSearchKeywordsCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 获取到的关键词集合
        /// </summary>
        public List<string> ReturnKeywordList { get; set; }
    }
}
