/*
 * Bus command reading a unit project's WBS nodes; ReturnWbsDatas pairs the node list with a
 * version number.
 */
using System.Collections.Generic;
using GarroRa.Models.Wbs;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs
{
    internal class GetWbsNodesCommand : Command
    {
        public long UnitProjectId { get; set; }

        public WbsDataModel ReturnWbsDatas { get; set; }

        public class WbsDataModel
        {
            public long Version { get; set; }

            public List<WbsModel> List { get; set; }
        }
    }
}
