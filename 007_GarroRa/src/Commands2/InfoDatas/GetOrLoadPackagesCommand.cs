using System.Collections.Generic;
using NYAppCellV2.Models;
using GarroRa.Handlers;
using GarroRa.Models;
using NYCCPApp.Dbs;
using NYCCPApp.Internals;
using System.Windows.Forms;
using NortaNiaV2.Models;
using GarroRa.Models.Folders;
using NYCCPApp.WinForms2;
using NYCCPApp;
using GarroRa.Forms;
using PdfiumViewer;
using SyroRex.Bus;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using GarroRa.Models.Wbs;
using SyroRex;
using NYCCPApp.Dtos.api.unit_engineering;
using NYCCPApp.Utils2;
using System.Security.AccessControl;
using GarroRa.Handlers.Wbs;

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
