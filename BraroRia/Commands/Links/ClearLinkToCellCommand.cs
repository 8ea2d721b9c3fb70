/*
 * Bus command pairing an AxCell with the CellArea whose links it targets.
 */
using AxCELL50LibU;
using NortaNia.Models;
using SyroRex.Bus;

namespace BraroRia.Commands.Links
{
    public class ClearLinkToCellCommand : Command
    {
        public AxCell Cell { get; set; }

        public CellArea Area { get; set; }
    }
}
