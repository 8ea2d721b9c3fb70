/*
 * Bus command whose only member, returnValue, holds a GetWbsProjectsUserNode.
 */
using GarroRa.Models.Wbs1;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetWbsProjectsUserNodeCommand : Command
    {
        public GetWbsProjectsUserNode returnValue { get; set; }
    }

}
