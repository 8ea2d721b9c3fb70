/*
 * Bus command removing an info from a WBS node, identified by node id, code and info id.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class DeleteFolderInfoCommand : Command
    {
        public long WbsNodeId { get; set; }
        public string WbsCode { get; set; }
        public long InfoId { get; set; }
    }
}
