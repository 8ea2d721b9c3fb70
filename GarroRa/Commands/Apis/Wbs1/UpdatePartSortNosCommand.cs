/*
 * Bus command mapping part ids to sort numbers within one project.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class UpdatePartSortNosCommand : Command
    {
        public long ProjectId { get; set; }
        public Dictionary<long, int> PartIdAndSortNos { get; set; }
    }
}
