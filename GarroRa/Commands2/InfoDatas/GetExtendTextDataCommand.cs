using SyroRex.Bus;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取信息项的扩展文字数据（名称见 ExtendTextKeys）。
    /// </summary>
    class GetExtendTextDataCommand : Command
    {
        /// <summary>
        /// 信息标识。
        /// </summary>
        public long InfoId { get; set; }

        /// <summary>
        /// 扩展数据名称。
        /// </summary>
        public string ExtendName { get; set; }

        /// <summary>
        /// 返回扩展数据；没有时为null。
        /// </summary>
        public string ReturnText { get; set; }
    }
}
