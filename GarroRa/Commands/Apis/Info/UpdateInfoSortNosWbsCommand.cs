/*
 * Has the same shape as UpdateInfoSortNosCommand, except that UnitProjectId is a non-nullable
 * long.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Info
{
    class UpdateInfoSortNosWbsCommand : Command
    {
        public long UnitProjectId { get; set; }
        public Dictionary<long, int> InfoIdAndSortNos { get; set; }
    }
}
