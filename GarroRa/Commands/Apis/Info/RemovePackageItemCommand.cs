/*
 * A bus command that identifies a package item by its package id and info id together.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class RemovePackageItemCommand : Command
    {
        public long PackageId { get; set; }
        public long InfoId { get; set; }
    }
}
