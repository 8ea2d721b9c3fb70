/*
 * A bus command carrying only the id of the package to delete.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class DeletePackageCommand : Command
    {
        public long Id { get; set; }
    }
}
