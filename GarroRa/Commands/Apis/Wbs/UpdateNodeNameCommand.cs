/*
 * Bus command renaming one WBS node in a unit project.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs
{
    internal class UpdateNodeNameCommand : Command
    {
        public long UnitProjectId { get; set; }
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
