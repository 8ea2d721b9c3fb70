/*
 * Bus command with no inputs; ReturnParts holds PartModel entries.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetPartsCommand : Command
    {
        public List<PartModel> ReturnParts { get; set; }
    }
}
