/*
 * A bus command carrying a folder Id and its new Name.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class UpdateFolderNameCommand : Command
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
