/*
 * Command with only a settable AxCell result slot, null until assigned.
 */
using AxCELL50LibU;
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class GetCurrentCellCommand : Command
    {
        public AxCell ReturnCell { get; set; }
    }
}
