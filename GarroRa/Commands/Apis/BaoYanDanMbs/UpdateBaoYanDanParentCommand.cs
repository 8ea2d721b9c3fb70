/*
 * Bus command moving a node under an optional parent at a given sort number.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.BaoYanDanMbs
{
    internal class UpdateBaoYanDanParentCommand : Command
    {
        public long NodeId { get; set; }
        public long? ToParentId { get; set; }
        public int SortNo { get; set; }
    }
}
