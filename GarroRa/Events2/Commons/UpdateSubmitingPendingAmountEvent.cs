/*
 * Bus event carrying the current number of submissions still pending.
 */
using SyroRex.Bus;

namespace GarroRa.Events2.Commons
{
    /// <summary>
    /// 更新提交中的数量
    /// </summary>
    internal class UpdateSubmitingPendingAmountEvent : Event
    {
        public int PendingAmount { get; set; }
    }
}
