/*
 * Bus command looking up one SelfMb node by Id into ReturnNode.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.SelfMbs
{
    internal class GetSelfNodeCommand : Command
    {
        public long Id { get; set; }

        public SelfMbNodeModel ReturnNode { get; set; }
    }
}
