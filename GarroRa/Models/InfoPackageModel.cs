/*
 * Models a named, sortable package tied to a table package ID, holding an ordered list of items
 * that each point at an info by InfoId.
 */
using System.Collections.Generic;

namespace GarroRa.Models
{

    public class InfoPackageModel
    {
        public long Id { get; set; }

        public long TablePackageId { get; set; }
        public string Name { get; set; }

        public int SortNo { get; set; }

        public List<ItemModel> Items { get; set; }

        public class ItemModel
        {
            public long InfoId { get; set; }

            [System.Obsolete("有啥用？")]
            public long MbNodeId { get; set; }
            /// <summary>
            /// Orders an item within its package; this is separate from the package's own SortNo.
            /// </summary>
            public int SortNo { get; set; }

            [System.Obsolete("有啥用？")]
            public string NodeTitle { get; set; }
        }
    }
}
