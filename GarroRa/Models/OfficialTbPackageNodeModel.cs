/*
 * Describes a node in an official table-package tree, nested by a nullable ParentId and carrying
 * items that each pair a template NodeId with a folder name.
 */
using System.Collections.Generic;

namespace GarroRa.Models
{
    public class OfficialTbPackageNodeModel
    {
        public long Id { get; set; }

        public long? ParentId { get; set; }
        public string Name { get; set; }

        public string Descript { get; set; }

        public int SortNo { get; set; }

        /// <summary>
        /// TablePackageItemModel has the same item shape plus an OfficialMb flag.
        /// </summary>
        public List<ItemModel> Items { get; set; }

        public class ItemModel
        {
            public long NodeId { get; set; }

            public string MbFolderName { get; set; }
        }
    }
}
