/*
 * A bus command giving one Title for an MbNodeId within a unit project.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class UpdateTitleBatchCommand : Command
    {
        public long MbNodeId { get; set; }
        public long UnitProjectId { get; set; }
        public string Title { get; set; }
    }
}
