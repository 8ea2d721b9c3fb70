/*
 * A bus command carrying a lower-case list of MeasuredProjectModel items to add together.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.MeasuredProjects
{
    class AddBatchMeasuredProjectCommand : Command 
    {
        public List<MeasuredProjectModel> list { get; set; }

    }
}
