/*
 * The batch form of AddInfoReportCommand, sending a list of InfoReportModel items in one command.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.InfoReport
{
    /// <summary>
    /// 批量添加报告单数据
    /// </summary>
    class AddBranchInfoReportCommand : Command
    {
        public List<InfoReportModel> InfoReportList { get; set; }
    }
}
