/*
 * Lists a package set's ID, name, sort order, data version and the URL of its package data file.
 */
namespace GarroRa.Models
{
    public class TablePackageSetModel
    {
       
        public long Id { get; set; }
        public string Name { get; set; }

        public int SortNo { get; set; }
        public long DataVersion { get; set; }

        public string PackageDataFileUrl { get; set; }
    }
}
