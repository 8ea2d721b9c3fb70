/*
 * A bus command that sends a list of ids; its result is a single TotalMeasuredProject, not a list.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.MeasuredProjects
{
    class GetMeasuredProjectCommand : Command
    {
        public List<long> Ids { get; set; }

        public TotalMeasuredProject ReturnModel { set; get; }
    }
}
