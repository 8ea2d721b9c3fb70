/*
 * A bus command carrying only the id of the folder to delete.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class DeleteFolderCommand : Command
    {
        public long Id { get; set; }
    }
}
