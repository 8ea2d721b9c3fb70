using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 打开单位工程指定的节点
    /// </summary>
    internal class OpenUnitProjectInfoCommand : Command
    {
        /// <summary>
        /// 单位工程Id
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// InfoId
        /// </summary>
        public long InfoId { get; set; }

    }
}
