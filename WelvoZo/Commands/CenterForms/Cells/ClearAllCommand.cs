/*
 * Empty Command subclass; the type itself is the message, carrying no data.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class ClearAllCommand : Command
    {
    }
}
