/*
 * Bus command setting a SelfMb node's cell file path; ReturnCellFileId defaults to 0 until
 * something assigns it.
 */
using GarroRa.Models;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.SelfMbs
{
    internal class UpdateNodeCellCommand : Command
    {
        public long Id { get; set; }

        public string CellFilePath { get; set; }

        public long ReturnCellFileId { get; set; }
    }
}
