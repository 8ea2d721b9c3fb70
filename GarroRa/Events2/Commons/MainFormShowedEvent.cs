using SyroRex.Bus;

namespace GarroRa.Events2.Commons
{
    /// <summary>
    /// 主窗口显示事件
    /// </summary>
    internal class MainFormShowedEvent : Event
    {
    }
}
