/*
 * Bus command addressing a single SelfMb node in another project by ProjectId and NodeId; the
 * result goes in ReturnNode.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.OtherProjects
{
    internal class GetOtherProjectSelfMbNodeCommand : Command
    {
        public long ProjectId { get; set; }
        public long NodeId { get; set; }

        public SelfMbNodeModel ReturnNode { get; set; }
    }
}
