/*
 * A bus command carrying only the Id of the item to trash.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class TrashCommand : Command
    {
        public long Id { get; set; }
    }
}
