/*
 * Bus command mapping WBS node ids to sort numbers within one unit project.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs
{
    internal class UpdateSortNosCommand : Command
    {
        public long UnitProjectId { get; set; }
        public Dictionary<long, int> IdAndSortNos { get; set; }
    }
}
