using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.BaoYanDans
{
    /// <summary>
    /// 获取或加载报验单节点
    /// </summary>
    internal class GetOrLoadNodesCommand : Command
    {
        /// <summary>
        /// 刷新
        /// </summary>
        public bool MustRefresh { get; set; }

        /// <summary>
        /// 返回节点列表
        /// </summary>
        public List<BaoYanDanModel> ReturnNodes { get; set; }
    }
}
