/*
 * Carries a cell control and a pass-rate decimal count; the constructor sets both, and the count
 * defaults to 2 when omitted.
 */
using SyroRex.Bus;

namespace BraroRia.Commands.Common
{
    public class UpdatePZHGLCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public int PassRateDecimalDigits { get; set; }

        public UpdatePZHGLCommand(AxCELL50LibU.AxCell cell, int passRateDecimalDigits = 2)
        {
            Cell = cell;
            PassRateDecimalDigits = passRateDecimalDigits;
        }
    }
}
