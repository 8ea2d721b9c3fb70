/*
 * Bus command taking a package data file URL; the result goes in ReturnData.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class GetTablePackageSetDataCommand : Command
    {
        public string PackageDataFileUrl { get; set; }

        public TablePackageSetDataModel ReturnData { get; set; }
    }
}
