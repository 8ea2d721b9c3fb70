/*
 * A bus command that sends a unit project id; its result list is virtual, so a subclass may
 * override it.
 */
using SyroRex.Bus;
using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Info
{
    class GetInfoPackagesCommand : Command
    {
        public long UnitProjectId { get; set; }
        public virtual List<InfoPackageModel> ReturnList { get; set; }
    }
}
