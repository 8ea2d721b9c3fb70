/*
 * Like GetMbCommand, but keyed by a node id instead of an MbId.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Mb
{
   public class GetMbByNodeIdCommand : Command
   {
        public long MbNodeId { get; set; }

        public MbModel ReturnMbInfo { get; set; }
   }
}
