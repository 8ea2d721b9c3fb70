/*
 * Bus command listing the SelfMb nodes of another project given its ProjectId; the list is carried
 * in ReturnNodes.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.OtherProjects
{
    internal class GetOtherProjectSelfMbNodesCommand : Command
    {
        public long ProjectId { get; set; }

        public List<SelfMbNodeModel> ReturnNodes { get; set; }
    }
}
