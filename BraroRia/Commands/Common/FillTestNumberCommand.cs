/*
 * A command whose only input is the cell control it acts on.
 */
using SyroRex.Bus;

namespace BraroRia.Commands.Common
{
    public class FillTestNumberCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
    }
}
