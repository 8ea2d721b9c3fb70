/*
 * Bus event carrying one UniteMbNodeModel as the selected template node.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Events.Mbs
{
    /// <summary>
    /// 选中Mb节点
    /// </summary>
    internal class ChangeMbNodeEvent : Event
    {
        public UniteMbNodeModel Node { get; set; }
    }
}
