/*
 * Bus command reading inspection nodes under a RootCode string into ReturnNodes.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetWbsInspectionNodesCommand : Command
    {
        public string RootCode { get; set; }

        public List<WbsInspectionNodeModel> ReturnNodes { get; set; }
    }
}
