/*
 * Bus command listing AutoSetLinkModel entries for one MbNodeId into ReturnList.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetMbTableAutoSetLinksCommand : Command
    {
        public long MbNodeId { get; set; }

        public List<AutoSetLinkModel> ReturnList { get; set; }
    }
}
