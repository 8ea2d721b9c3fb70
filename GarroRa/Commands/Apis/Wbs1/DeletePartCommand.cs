/*
 * Bus command naming one part by id for deletion.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class DeletePartCommand : Command
    {
        public long Id { get; set; }

    }
}
