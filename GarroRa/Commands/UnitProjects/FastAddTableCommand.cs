/*
 * Bus command with no data; sending it is the whole signal.
 */
namespace GarroRa.Commands.UnitProjects
{
    internal class FastAddTableCommand : SyroRex.Bus.Command
    {
    }
}
