/*
 * Bus command with no inputs; ReturnData holds a WbsMbDataSetModel.
 */
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetWbsMbDataSetCommand : Command
    {
        public WbsMbDataSetModel ReturnData { get; set; }
    }
}
