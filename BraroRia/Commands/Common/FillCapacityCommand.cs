/*
 * Pairs a cell control with a capacity string for one command.
 */
using SyroRex.Bus;

namespace BraroRia.Commands.Common
{
    public class FillCapacityCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public string Capacity { get; set; }
    }
}
