using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.SelfMbs
{
    /// <summary>
    /// 自定义目录树（单个单位工程）- 获取或载入。
    /// </summary>
    class GetOrLoadProjectNodesCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long ProjectId { get; set; }

        /// <summary>
        /// 当误载入时，是否强制。
        /// </summary>
        public bool MustRefresh { get; set; }

        /// <summary>
        /// 返回目录树。
        /// </summary>
        public List<SelfMbNodeModel> ReturnNodes { get; set; }
    }
}
