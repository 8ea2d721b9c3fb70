/*
 * A bus command carrying a package Id and its new Name.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class UpdatePackageNameCommand : Command
    {

        public long Id { get; set; }
        public string Name { get; set; }
        
    }
}
