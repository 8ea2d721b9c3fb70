/*
 * A bus command that sends an MbId; ReturnMbInfo holds the MbModel result.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Mb
{
    class GetMbCommand : Command
    {
        public long MbId { get; set; }

        public MbModel ReturnMbInfo { get; set; }
    }
}
