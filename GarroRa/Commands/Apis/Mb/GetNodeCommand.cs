/*
 * The single-node form of BatchGetNodesCommand, giving back one MbNodeModel.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Mb
{
    class GetNodeCommand : Command
    {
        public long Id { get; set; }

        public MbNodeModel ReturnNode { get; set; }
    }
}
