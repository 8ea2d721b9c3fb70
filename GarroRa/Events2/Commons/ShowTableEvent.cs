using SyroRex.Bus;

namespace GarroRa.Events2.Commons
{
    /// <summary>
    /// 显示数据表
    /// </summary>
    class ShowTableEvent : Event
    {
        /// <summary>
        /// 根据Id打开数据表
        /// </summary>
        public long? InfoId { get; set; }

        /// <summary>
        /// 根据id打开模板
        /// </summary>
        public long? MbNodeId { get; set; }

        /// <summary>
        /// 打开唯一模板库还是正式模板库.
        /// 不为null即生效
        /// </summary>
        public bool? OfficialMb { get; set; }


    }
}
