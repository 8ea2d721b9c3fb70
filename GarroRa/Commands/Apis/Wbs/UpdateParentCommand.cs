/*
 * Bus command moving several WBS nodes under one optional parent; ReturnNewSortNos maps node ids
 * to sort numbers.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs
{
    internal class UpdateParentCommand : Command
    {
        public long UnitProjectId { get; set; }
        public long? ToParentId { get; set; }

        public List<long> Ids { get; set; }
        public Dictionary<long, int> ReturnNewSortNos { get; set; }
    }
}
