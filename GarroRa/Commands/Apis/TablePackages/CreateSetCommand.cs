using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.TablePackages
{
    /// <summary>
    /// Creates a package set and returns the stored set.
    /// </summary>
    internal class CreateSetCommand : Command
    {
        public string Name { get; set; }

        public int SortNo { get; set; }

        public TablePackageSetModel ReturnSet { get; set; }
    }
}
