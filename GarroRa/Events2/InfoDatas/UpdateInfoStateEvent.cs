/*
 * Bus event pairing an info Id with its new InfoState; UnitProjectId may be null.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Events2.InfoDatas
{
    /// <summary>
    /// 修改信息状态
    /// </summary>
    internal class UpdateInfoStateEvent : Event
    {
        public long InfoId { get; set; }
        public long?  UnitProjectId { get; set; }
        public InfoState State { get; set; }
    }
}
