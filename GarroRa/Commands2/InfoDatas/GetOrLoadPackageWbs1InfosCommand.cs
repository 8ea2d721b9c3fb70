using SyroRex.Bus;
using GarroRa.Models.Wbs1;
using System.Collections.Generic;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 分部分项信息数据-获取或载入。
    /// </summary>
    class GetOrLoadPackageWbs1InfosCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }
        /// <summary>
        /// 当误载入时，是否强制。
        /// </summary>
        public bool MustRefresh { get; set; }

        /// <summary>
        /// 返回信息项。
        /// </summary>
        public List<InfoPackageWbsModel> ReturnInfos { get; set; }
    }
}
