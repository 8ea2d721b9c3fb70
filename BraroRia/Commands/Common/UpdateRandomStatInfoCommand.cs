/*
 * Has the same two fields as UpdatePZHGLCommand, but its constructor requires the pass-rate
 * decimal count instead of defaulting it to 2.
 */
using SyroRex.Bus;

namespace BraroRia.Commands.Common
{
    public class UpdateRandomStatInfoCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public int PassRateDecimalDigits { get; set; }

        public UpdateRandomStatInfoCommand(AxCELL50LibU.AxCell cell, int passRateDecimalDigits)
        {
            Cell = cell;
            PassRateDecimalDigits = passRateDecimalDigits;
        }
    }
}
