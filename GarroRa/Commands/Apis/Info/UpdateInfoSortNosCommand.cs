/*
 * A bus command mapping info ids to sort numbers; unlike the Wbs variant, its UnitProjectId is
 * nullable.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Info
{
    class UpdateInfoSortNosCommand : Command
    {
        public long? UnitProjectId { get; set; }
        public Dictionary<long, int> InfoIdAndSortNos { get; set; }
    }
}
