/*
 * A bus command carrying an Id, a nullable FolderId and a new sort number.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class MoveInfoCommand : Command
    {
        public long Id { get; set; }
        public long? FolderId { get; set; }
        public int NewSortNo { get; set; }
    }
}
