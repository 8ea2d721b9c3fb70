/*
 * Bus command pairing an AxCell and one CellPosition with the link node code to apply at that
 * position.
 */
using AxCELL50LibU;
using NortaNia.Models;
using SyroRex.Bus;

namespace BraroRia.Commands.Links
{
    public class SetLinkToCellCommand : Command
    {
        public AxCell Cell { get; set; }

        public CellPosition Position { get; set; }

        public string LinkNodeCode { get; set; }
    }
}
