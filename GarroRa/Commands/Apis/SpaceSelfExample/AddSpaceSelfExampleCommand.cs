/*
 * Bus command keyed by InfoId; ReturnExample holds the resulting example model.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.SpaceSelfExample
{
    internal class AddSpaceSelfExampleCommand : Command
    {
        public long InfoId { get; set; }

        public SpaceSelfExampleModel ReturnExample { get; set; }
    }
}
