/*
 * Empty Command subclass; the type itself is the message, carrying no fields.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.CellSettings
{
    public class ShowRandomSettngCommand : Command
    {

    }
}
