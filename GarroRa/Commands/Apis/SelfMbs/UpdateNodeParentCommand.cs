/*
 * Bus command moving a SelfMb node to an optional new parent at a given sort number.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.SelfMbs
{
    internal class UpdateNodeParentCommand : Command
    {
        public long NodeId { get; set; }
        public long? ToParentId { get; set; }
        public int SortNo { get; set; }
    }
}
