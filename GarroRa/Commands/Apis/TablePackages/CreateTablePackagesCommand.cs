/*
 * Bus command creating several packages at once under one SetId and ParentId, with the resulting
 * ids collected in ReturnIds.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class CreateTablePackagesCommand : Command
    {
        public long SetId { get; set; }

        /// <summary>
        /// Not nullable here, unlike the parent id in CreateTablePackageCommand, so it defaults to
        /// 0 when left unset.
        /// </summary>
        public long ParentId { get; set; }

        public List<PackageModel> Packages { get; set; }


        public List<long> ReturnIds { get; set; }

        public class PackageModel
        {
            public string Name { get; set; }

            public string Descript { get; set; }

            public int SortNo { get; set; }

            /// <summary>
            /// Spelled TbTablePackageId here, while the sibling package commands use
            /// TBTablePackageId.
            /// </summary>
            public long? TbTablePackageId { get; set; }

            public List<ItemModel> Items { get; set; }
        }

        public class ItemModel
        {
            public bool OfficialMb { get; set; }

            public long MbNodeId { get; set; }

            public string MbFolderName { get; set; }
        }
    }
}
