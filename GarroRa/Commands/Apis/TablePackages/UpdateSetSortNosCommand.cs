/*
 * Bus command mapping set ids to sort numbers, one entry per id.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class UpdateSetSortNosCommand : Command
    {
        public Dictionary<long, int> IdAndSortNos { get; set; } 
    }
}
