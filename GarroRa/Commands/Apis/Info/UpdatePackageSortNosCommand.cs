/*
 * A bus command mapping package ids to sort numbers within one unit project.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Info
{
    class UpdatePackageSortNosCommand : Command
    {
        public long UnitProjectId { get; set; }
        public Dictionary<long, int> PackageIdAndSortNos { get; set; }
    }
}
