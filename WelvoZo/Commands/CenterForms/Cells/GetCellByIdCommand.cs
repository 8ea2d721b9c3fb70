/*
 * Command pairing an Id string with a settable AxCell result slot, both null initially.
 */
using AxCELL50LibU;
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class GetCellByIdCommand : Command
    {
        public string Id { get; set; }

        public AxCell ReturnCell { get; set; }
    }
}
