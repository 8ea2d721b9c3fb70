/*
 * Public bus event carrying a unit project's Id and its name together.
 */
using SyroRex.Bus;

namespace GarroRa.Events2.Commons
{
    /// <summary>
    /// 打开工程事件
    /// </summary>
    public class OpenUnitProjectEvent : Event
    {
        public long UnitProjectId { get; set; }
        public string UnitProjectName { get; set; }
    }
}
