/*
 * Bus command replacing a SelfMb node's type, title, table name and table number, with the node
 * chosen by Id.
 */
using GarroRa.Models;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.SelfMbs
{
    internal class UpdateNodeInfoCommand : Command
    {
        public long Id { get; set; }

        public MbNodeType NodeType { get; set; }

        public string Title { get; set; }

        public string TableName { get; set; }
        public string TableNumber { get; set; }
    }
}
