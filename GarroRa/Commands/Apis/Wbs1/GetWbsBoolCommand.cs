/*
 * Bus command whose only member, IsWbs1, is false by default.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetWbsBoolCommand : Command
    {
        public bool IsWbs1 { get; set; }
    }
}
