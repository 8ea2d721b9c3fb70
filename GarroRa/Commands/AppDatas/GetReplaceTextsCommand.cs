using System.Collections.Generic;

namespace GarroRa.Commands.AppDatas
{
    /// <summary>
    /// 获取替换的文本
    /// </summary>
    internal class GetReplaceTextsCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 获取到的文本集合
        /// </summary>
        public List<string> ReturnTextList { get; set; }
    }
}
