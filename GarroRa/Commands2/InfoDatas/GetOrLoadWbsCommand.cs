using SyroRex.Bus;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using System.Collections.Generic;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取或加载Wbs列表
    /// </summary>
    internal class GetOrLoadWbsCommand : Command
    {
        /// <summary>
        /// 单位工程Id
        /// </summary>
        public long UnitProjectId { get; set; }
        /// <summary>
        /// 刷新
        /// </summary>
        public bool MustRefresh { get; set; }

        /// <summary>
        /// 返回节点列表
        /// </summary>
        public List<WbsModel> ReturnList { get; set; }
    }
}
