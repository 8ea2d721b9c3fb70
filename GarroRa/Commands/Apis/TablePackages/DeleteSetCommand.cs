/*
 * Bus command naming one table package set by id for deletion.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class DeleteSetCommand : Command
    {
        public long Id { get; set; }
    }
}
