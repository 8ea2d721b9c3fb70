/*
 * A bus command that sends a unit project id; its InfoModel list stays null until it is assigned.
 */
using SyroRex.Bus;
using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Info
{
    class GetInfosCommand : Command
    {
        public long UnitProjectId { get; set; }
        public List<InfoModel> ReturnInfos { get; set; }
    }
}
