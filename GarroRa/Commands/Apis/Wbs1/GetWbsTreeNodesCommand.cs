/*
 * Bus command reading WbsNodeModel tree nodes; the Limited flag defaults to false.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetWbsTreeNodesCommand : Command
    {
        public bool Limited { get; set; }

        public List<WbsNodeModel> ReturnNodes { get; set; }
    }
}
