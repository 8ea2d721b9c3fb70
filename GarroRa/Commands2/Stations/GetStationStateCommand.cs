using SyroRex.Bus;
using System;

namespace GarroRa.Commands2.Stations
{
    /// <summary>
    /// 获取工作站状态。
    /// </summary>
    class GetStationStateCommand : Command
    {
        /// <summary>
        /// 工作站状态模型。
        /// </summary>
        public class StateModel
        {
            /// <summary>
            /// 指示本地包方式。
            /// </summary>
            public bool IsLocalPackage { get; set; }

            /// <summary>
            /// 指示试用包方式。
            /// </summary>
            public bool IsTrialPackage { get; set; }

            /// <summary>
            /// 指示企业预装包方式。
            /// </summary>
            public bool IsEnterprisePackage { get; set; }

            /// <summary>
            /// 指示已过期。
            /// </summary>
            public bool IsExpired
            {
                get
                {
                    // Compared with local time on every read, so the answer can change while the
                    // object lives. An unset date (DateTime.MinValue) always reads as expired.
                    return ExpiredDateTime < DateTime.Now;
                }
            }

            /// <summary>
            /// 获取若为试用包或已过期的状态。
            /// </summary>
            public bool IsNotLocalAndTrialOrExpired
            {
                get
                {
                    // True when the state is expired or a trial package. The other package flags
                    // are not checked here.
                    return IsExpired || IsTrialPackage;
                }
            }

            /// <summary>
            /// 过期日期。
            /// </summary>
            public DateTime ExpiredDateTime { get; set; }

            /// <summary>
            /// 允许导出Excel。
            /// </summary>
            public bool AllowExportExcel { get; set; }
        }

        /// <summary>
        /// 返回状态。
        /// </summary>
        public StateModel ReturnState { get; set; }
    }
}
