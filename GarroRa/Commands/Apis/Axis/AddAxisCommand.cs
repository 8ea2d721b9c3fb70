/*
 * Bus command naming an axis for a unit project; ReturnId defaults to 0 until something assigns
 * it.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Axis
{
    internal class AddAxisCommand:Command
    {
        public  long UnitProjectId { get; set; }

        public string AxisName { get; set; }

        public long ReturnId { get; set; }

    }
}
