/*
 * Bus event carrying a TablePackageModel and a UniteMbNodeModel together in one payload.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Events.Packages
{
    /// <summary>
    /// 打开包
    /// </summary>
    class ChangePackageNodeEvent : Event
    {
        public TablePackageModel Package { get; set; }
        public UniteMbNodeModel MbNode { get; set; }
    }
}
