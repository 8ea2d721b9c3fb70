/*
 * Bus command listing info ids to attach under an optional parent of a unit project; ReturnNodes
 * holds the WbsModel results.
 */
using System.Collections.Generic;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs
{
    internal class AddInfoNodesCommand : Command
    {
        public long UnitProjectId { get; set; }
        public long? ParentId { get; set; }
        public List<long> InfoIds { get; set; }

        public List<WbsModel> ReturnNodes { get; set; }
    }
}
