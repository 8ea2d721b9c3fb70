using SyroRex.Bus;

namespace GarroRa.Events2.Stations
{
    /// <summary>
    /// 工勘点状态事件
    /// 当切换工勘点、修改工勘点
    /// </summary>
    internal class StationStateChangeEvent : Event
    {
    }
}
