/*
 * Bus command removing one info from one part, both given by id.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class DeletePartInfoCommand : Command
    {
        public long PartId { get; set; }

        public long InfoId { get; set; }
    }
}
