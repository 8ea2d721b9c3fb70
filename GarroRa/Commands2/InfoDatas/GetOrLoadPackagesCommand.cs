using System.Collections.Generic;
using GarroRa.Models;
using System.Windows.Forms;
using SyroRex.Bus;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using GarroRa.Models.Wbs;
using SyroRex;
using System.Security.AccessControl;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取或加装验收包
    /// </summary>
    internal class GetOrLoadPackagesCommand : Command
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
        /// 返回验收包列表
        /// </summary>
        public List<InfoPackageModel> ReturnPackages { get; set; }
    }
}
