/*
 * Empty Command subclass; the type itself is the whole message, carrying nothing.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.CellSettings
{
    public class ShowHiddenEngineeringConfigCommand : Command
    {
    }
}
