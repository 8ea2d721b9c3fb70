/*
 * Empty Command subclass: dispatching the type is the message, no data.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class CopyCommand : Command
    {
    }
}
