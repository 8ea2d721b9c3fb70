/*
 * Bus command naming one axis by AxisId for deletion.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Axis
{
    internal class DeleteAxisCommand:Command
    {
        public long AxisId { get; set; }
    }
}
