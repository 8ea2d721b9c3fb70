/*
 * Carries a cell control and a nullable serial number for one command.
 */
using SyroRex.Bus;

namespace BraroRia.Commands.Common
{
    public class FillSerialNumberCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public int? SerialNumber { get; set; }
    }
}
