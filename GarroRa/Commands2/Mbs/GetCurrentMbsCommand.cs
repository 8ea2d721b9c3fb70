using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 当前报验模板集合。
    /// </summary>
    class GetCurrentMbsCommand : Command
    {
        /// <summary>
        /// 返回报验模板集合。
        /// </summary>
        public List<MbModel> ReturnMbs { get; set; }
        /// <summary>
        /// 是否强制刷新。
        /// </summary>
        public bool MustRefresh { get; set; }
    }
}
