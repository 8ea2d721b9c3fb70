using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.InfoVersions
{
    /// <summary>
    /// 获取资料版本核心参数
    /// </summary>
    class GetInfoVersionCommand : Command
    {
        /// <summary>
        /// 参建单位ID
        /// </summary>
        public long ProjectId { get; set; }
        /// <summary>
        /// 资料ID
        /// </summary>
        public long InfoId { get; set; }
        /// <summary>
        /// 当前表格文档ID
        /// </summary>
        public long? CellFileId { get; set; }

        /// <summary>
        /// Result slot, filled from the server response after execution.
        /// </summary>
        public InfoVersionModel ReturnInfoVersion { get; set; }
    }
}
