/*
 * A bus command that sends one node id; ReturnNodes holds a list of MbNodeModel items.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Mb
{
    class GetNextLevelNodesCommand : Command
    {
        public long NodeId { get; set; }

        public List<MbNodeModel> ReturnNodes { set; get; }
    }
}
