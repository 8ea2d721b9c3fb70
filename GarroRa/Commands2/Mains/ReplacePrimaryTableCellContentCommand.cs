/*
 * Bus command carrying raw cell content bytes and nothing else.
 */
using SyroRex.Bus;

namespace GarroRa.Commands2.Mains
{
    class ReplacePrimaryTableCellContentCommand : Command
    {
        public byte[] CellContent { get; set; }
    }
}
