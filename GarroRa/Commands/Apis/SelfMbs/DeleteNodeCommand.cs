/*
 * Bus command naming one SelfMb node by id for deletion.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.SelfMbs
{
    internal class DeleteNodeCommand : Command
    {
        public long NodeId { get; set; }
    }
}
