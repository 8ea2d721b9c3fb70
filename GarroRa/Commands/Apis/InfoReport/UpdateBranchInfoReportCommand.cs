/*
 * The batch form of UpdateInfoReportCommand, carrying a list of InfoReportModel items.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.InfoReport
{
    /// <summary>
    /// 批量更新报告单数据
    /// </summary>
    class UpdateBranchInfoReportCommand : Command
    {
        public List<InfoReportModel> InfoReportList { set; get; }
    }
}
