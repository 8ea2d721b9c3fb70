/*
 * Bus command reading InfoPackageWbsModel entries for one unit project into ReturnList.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetInfoPackageWbsInfosCommand : Command
    {
        public long UnitProjectId { get; set; }
        public List<InfoPackageWbsModel> ReturnList { get; set; }
    }
}
