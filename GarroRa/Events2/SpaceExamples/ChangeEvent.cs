using SyroRex.Bus;

namespace GarroRa.Events2.SpaceExamples
{
    /// <summary>
    /// 精细桩号切换
    /// 也会监听其中的数据更改
    /// </summary>
    internal class ChangeEvent : Event
    {
        
    }
}
