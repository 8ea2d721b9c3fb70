/*
 * Bus command carrying an initial decimal-point count as an integer.
 */
using SyroRex.Bus;
using SyroRex.Delegates;

namespace BraroRia.Commands.Jians
{
    public class InitialDecimalPoint : Command
    {
        public int DecimalPoint { get; set; }
    }
}
