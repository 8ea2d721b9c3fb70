/*
 * A bus command carrying an optional part id, a list of info ids and a list of nullable document
 * ids, with a long-keyed map of InfoState values.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Info
{
    /// <summary>
    /// 获取过程安装状态
    /// </summary>
    class GetInfoStateCommand : Command
    {
        public long? partId { get; set; }
        public List<long> infoIds { get; set; }
        public List<long?> documentIds { get; set; }
        public Dictionary<long, InfoState> infoIdsAndStates { set; get; }
    }
}
