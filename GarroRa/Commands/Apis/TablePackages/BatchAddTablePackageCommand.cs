/*
 * Bus command carrying a tree of table packages: each PackageModel holds its items and, through
 * ChildPackages, further PackageModels to any depth.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class BatchAddTablePackageCommand : Command
    {
        public List<PackageModel> Packages { get; set; }

        /// <summary>
        /// A separate type from the ItemModel classes in the other table package commands, though
        /// shaped alike, so values cannot be assigned across them.
        /// </summary>
        public class ItemModel
        {
            public bool OfficialMb { get; set; }

            public long MbNodeId { get; set; }

            public string MbFolderName { get; set; }
        }

        public class PackageModel
        {
            public string Name { get; set; }

            public string Descript { get; set; }

            /// <summary>
            /// Nullable, so a package can be sent without this id.
            /// </summary>
            public long? TBTablePackageId { get; set; }

            public List<ItemModel> Items { get; set; }

            public List<PackageModel> ChildPackages { get; set; }
        }
    }
}
