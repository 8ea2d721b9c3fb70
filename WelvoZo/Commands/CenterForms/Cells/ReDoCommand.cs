/*
 * Empty Command subclass: its type alone is the message, no payload.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class ReDoCommand : Command
    {

    }
}
