/*
 * Bus command for one table package: optional TB package reference and parent, name, description,
 * sort number and items; ReturnId defaults to 0 until something assigns it.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class CreateTablePackageCommand : Command
    {
        /// <summary>
        /// Both this id and ParentId are nullable, so either one may be left null.
        /// </summary>
        public long? TBTablePackageId { get; set; }

        public long? ParentId { get; set; }

        public string Name { get; set; }

        public string Descript { get; set; }

        public int SortNo { get; set; }

        public List<ItemModel> Items { get; set; }

        public long ReturnId { get; set; }

        public class ItemModel
        {
            public bool OfficialMb { get; set; }

            public long MbNodeId { get; set; }

            public string MbFolderName { get; set; }
        }
    }
}
