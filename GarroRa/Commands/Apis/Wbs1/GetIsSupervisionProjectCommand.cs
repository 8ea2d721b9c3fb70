/*
 * Bus command whose only member is a bool, false by default.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetIsSupervisionProjectCommand : Command
    {
        public bool IsSupervisionProject { get; set; }
    }
}
