/*
 * Points at a template node, with OfficialMb telling which kind MbNodeId refers to, plus a folder
 * name.
 */
namespace GarroRa.Models
{
    public class TablePackageItemModel
    {
        public bool OfficialMb { get; set; }

        public long MbNodeId { get; set; }

        public string MbFolderName { get; set; }
    }
}
