/*
 * Bus command mapping SelfMb node ids to new sort numbers.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.SelfMbs
{
    internal class UpdateNodeSortCommand : Command
    {
        public Dictionary<long, int> IdAndSortNos { get; set; } 
    }
}
