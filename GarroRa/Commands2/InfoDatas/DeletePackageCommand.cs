using SyroRex.Bus;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 删除包命令。
    /// </summary>
    class DeletePackageCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 包标识。
        /// </summary>
        public long PackageId { get; set; }
    }
}
