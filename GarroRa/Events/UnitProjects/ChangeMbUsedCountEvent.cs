/*
 * Bus event carrying a single long Id for a usage-count change.
 */
using SyroRex.Bus;

namespace GarroRa.Events.UnitProjects
{
    /// <summary>
    /// 删除某工勘点下的此模板的数量
    /// </summary>
    internal class ChangeMbUsedCountEvent : Event
    {
        public long Id { get; set; }
    }
}
