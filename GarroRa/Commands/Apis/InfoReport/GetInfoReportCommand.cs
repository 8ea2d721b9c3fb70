/*
 * A bus command that sends info ids; its result list starts out empty rather than null, so reading
 * it never gives null unless it is reassigned.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.InfoReport
{
    /// <summary>
    /// 获取报告单数据
    /// </summary>
    class GetInfoReportCommand : Command
    {
        public List<long> InfoIds { get; set; }

        public List<InfoReportModel> ReturnInfoReports { get; set; }=new List<InfoReportModel>();
    }
}
