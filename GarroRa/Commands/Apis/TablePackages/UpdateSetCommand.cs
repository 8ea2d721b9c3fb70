/*
 * Bus command carrying a new name for one table package set.
 */
using SyroRex.Bus;


namespace GarroRa.Commands.Apis.TablePackages
{
    internal class UpdateSetCommand : Command
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
