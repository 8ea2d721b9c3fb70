/*
 * Bus command naming one table package by id for deletion.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class DeleteTablePackageCommand : Command
    {
        public long Id { get; set; }
    }
}
