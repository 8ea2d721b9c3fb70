/*
 * A bus command that sets the Printed flag for one Id.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class UpdatePrintStateCommand : Command
    {
        public long Id { get; set; }
        public bool Printed { get; set; }
    }
}
