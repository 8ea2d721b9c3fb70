/*
 * Keyword search command that hands each hit to a callback, with MbNodeModel and SelfMbNodeModel
 * hits going to separate ones and CheckContinueFunc able to stop the search.
 */
using System;
using SyroRex.Delegates;
using GarroRa.Models;

namespace GarroRa.Commands.Mbs
{
    public class SearchMbCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 关键词
        /// </summary>
        public string Keywords { get; set; }

        public Action<MbNodeModel> ReceiveSearchedMbCallback { get; set; }
        public Action<SelfMbNodeModel> ReceiveSearchedSelMbCallback { get; set; }

        /// <summary>
        /// 判定搜索是否继续的方法
        /// </summary>
        public XFunc<bool> CheckContinueFunc { get; set; }
    }
}
