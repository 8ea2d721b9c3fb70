using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 获取Db数据版本，用于判断数据是否变更
    /// </summary>
    internal class GetDbDataVersionCommand : Command
    {
        /// <summary>
        /// 返回数据
        /// </summary>
        public long ReturnVersion { get; set; }
    }
}
