/*
 * A bus command that sends a nullable part id; ReturnPart holds one PartModel.
 */
using SyroRex.Bus;
using GarroRa.Models;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands2.Wbs1Datas
{
    class GetPartIdCommand : Command
    {
        public long? PartId { get; set; }

        public PartModel ReturnPart { get; set; }

    }
}
