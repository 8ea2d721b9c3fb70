/*
 * A bus command that sends an info id; ReturnExists defaults to false.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class CheckInfoExistsCommand : Command
    {
        public long InfoId { get; set; }
        public bool ReturnExists { get; set; }
    }
}
