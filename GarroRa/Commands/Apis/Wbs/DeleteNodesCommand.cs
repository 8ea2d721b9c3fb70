/*
 * Bus command listing WBS node ids to delete in a unit project.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs
{
    internal class DeleteNodesCommand : Command
    {
        public long UnitProjectId { get; set; }

        public List<long> Ids { get; set; }
    }
}
