/*
 * Bus command carrying a new name for one table package.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class UpdateTablePackageNameCommand : Command
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
