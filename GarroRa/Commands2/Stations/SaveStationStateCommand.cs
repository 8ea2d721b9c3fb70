using SyroRex.Bus;
using System;

namespace GarroRa.Commands2.Stations
{
    /// <summary>
    /// 保存本地工作站状态。
    /// </summary>
    class SaveStationStateCommand : Command
    {
        /// <summary>
        /// 指示本地包方式。
        /// </summary>
        public bool? IsLocalPackage { get; set; }

        /// <summary>
        /// 指示试用包方式。
        /// </summary>
        public bool? IsTrialPackage { get; set; }

        /// <summary>
        /// 指示企业预装包方式。
        /// </summary>
        public bool? IsEnterprisePackage { get; set; }

        /// <summary>
        /// 设置过期日期。
        /// </summary>
        public DateTime? ExpiredDateTime { get; set; }

        /// <summary>
        /// 允许导出Excel。
        /// </summary>
        public bool? AllowExportExcel { get; set; }

    }
}
