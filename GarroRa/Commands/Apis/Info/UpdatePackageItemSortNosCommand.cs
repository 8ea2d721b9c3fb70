/*
 * A bus command mapping package item ids to sort numbers inside one package.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Info
{
    class UpdatePackageItemSortNosCommand : Command
    {
        public long PackageId { get; set; }
        public Dictionary<long,int> ItemIdAndSortNos { get; set; }
    }
}
