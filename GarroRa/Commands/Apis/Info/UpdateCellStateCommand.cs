/*
 * A bus command that sets one Id to a new InfoState value.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Info
{
    class UpdateCellStateCommand : Command
    {
        public long Id { get; set; }
        public InfoState State { get; set; }
    }
}
