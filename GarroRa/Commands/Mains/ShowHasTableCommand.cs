/*
 * Public bus command whose two flags both default to true.
 */
namespace GarroRa.Commands.Mains
{
    public class ShowHasTableCommand : SyroRex.Bus.Command
    {
        public bool HasTable { get; set; } = true;

        public bool IsMbMode { get; set; } = true;
    }
}
