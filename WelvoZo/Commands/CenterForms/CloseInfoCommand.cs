/*
 * Empty Command subclass; the type itself is the message, with no data.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms
{
    public class CloseInfoCommand : Command
    {

    }
}
