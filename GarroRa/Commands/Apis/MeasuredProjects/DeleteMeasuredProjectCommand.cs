/*
 * A bus command carrying only the Id of the measured project to delete.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.MeasuredProjects
{
    class DeleteMeasuredProjectCommand : Command
    {
        public long Id { get; set; }
    }
}
