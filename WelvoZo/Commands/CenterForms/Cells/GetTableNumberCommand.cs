/*
 * Command whose settable ReturnTableNumber string starts null; nothing here assigns it.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class GetTableNumberCommand : Command
    {
        public string ReturnTableNumber { get; set; }
    }
}
