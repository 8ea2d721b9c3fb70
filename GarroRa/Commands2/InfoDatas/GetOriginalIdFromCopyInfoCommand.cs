using SyroRex.Bus;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 由复制来源的信息项找到最初的信息项（沿 SourceInfoId 一直向上）。
    /// </summary>
    class GetOriginalIdFromCopyInfoCommand : Command
    {
        /// <summary>
        /// 复制来源的信息标识；为空时没有来源。
        /// </summary>
        public long? CopyInfoId { get; set; }

        /// <summary>
        /// 返回最初信息项的标识；没有来源时为null。
        /// </summary>
        public string ReturnData { get; set; }
    }
}
