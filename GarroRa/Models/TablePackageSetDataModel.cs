/*
 * Bundles a data version number with a list of table packages.
 */
using System.Collections.Generic;

namespace GarroRa.Models
{
    public class TablePackageSetDataModel
    {
        public long DataVersion { get; set; }

        public List<TablePackageModel> Packages { get; set; }
    }
}
