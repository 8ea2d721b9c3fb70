/*
 * A bus command asking for one page of version history for an info within a project.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.InfoVersionHistory
{
    /// <summary>
    /// 获取分页版本历史
    /// </summary>
    class GetInfoVersionHistoryCommand : Command
    {
        public long InfoId { get; set; }
        public long ProjectId { get; set; }
        public int PageIndex { get; set; }
        /// <summary>
        /// Defaults to 20 entries per page, while PageIndex defaults to 0.
        /// </summary>
        public int PageSize { get; set; } = 20;
        public List<InfoVersionHistoryModel> ReturnInfoVersionHistorys { get; set; }
    }
}
