using SyroRex.Bus;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 删除信息命令。
    /// </summary>
    class DeleteInfoCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 信息标识。
        /// </summary>
        public long InfoId { get; set; }
    }
}
