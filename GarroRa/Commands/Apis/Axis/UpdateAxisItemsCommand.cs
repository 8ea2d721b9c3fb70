/*
 * Bus command pairing one axis id with a list of item name strings; the list is null by default,
 * not empty.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Axis
{
    internal class UpdateAxisItemsCommand:Command
    {
        public long AxisId { get; set; }

        public List<string> AxisItemNames { get; set; }
    }
}
