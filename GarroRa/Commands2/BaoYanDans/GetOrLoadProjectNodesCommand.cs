using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.BaoYanDans
{
    /// <summary>
    /// 获取或加载单位工程报验单节点列表
    /// </summary>
    internal class GetOrLoadProjectNodesCommand : Command
    {
        /// <summary>
        /// 单位工程Id
        /// </summary>
        public long ProjectId { get; set; }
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
