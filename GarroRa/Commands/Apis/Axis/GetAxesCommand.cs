/*
 * Bus command keyed by unit project id; ReturnAxisModelList stays null until something assigns it.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Axis
{
    internal class GetAxesCommand:Command
    {
        public long UnitProjectId { get; set; }

        public List<AxisModel> ReturnAxisModelList { get; set; }
    }
}
