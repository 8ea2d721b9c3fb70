using SyroRex.Bus;
using GarroRa.Models;
using System;

namespace GarroRa.Commands.Apis.InfoVersions
{
    /// <summary>
    /// 新增版本命令
    /// </summary>
    class AddInfoVersionCommand : Command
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
        /// 版本号
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Result slot, filled from the server response after execution.
        /// </summary>
        public InfoVersionModel ReturnInfoVersion { get; set; }
    }
}
