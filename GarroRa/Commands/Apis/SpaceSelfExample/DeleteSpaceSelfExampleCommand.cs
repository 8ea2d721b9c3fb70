/*
 * Bus command naming one space self example by id for deletion.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.SpaceSelfExample
{
    internal class DeleteSpaceSelfExampleCommand : Command
    {
        public long ExampleId { get; set; }
    }
}
