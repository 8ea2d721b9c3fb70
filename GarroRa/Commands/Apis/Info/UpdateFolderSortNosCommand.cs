/*
 * A bus command mapping folder ids to new sort numbers within one unit project.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Info
{
    class UpdateFolderSortNosCommand : Command
    {
        public long UnitProjectId { get; set; }
        public Dictionary<long,int> FolderIdAndSortNos { get; set; }
    }
}
