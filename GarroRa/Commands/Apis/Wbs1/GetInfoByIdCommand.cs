/*
 * Bus command looking up one info by Id into Info.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetInfoByIdCommand : Command
    {
        public long Id { get; set; }

        public InfoModel Info { get; set; }
    }
}
