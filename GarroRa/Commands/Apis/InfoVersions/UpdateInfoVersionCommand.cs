using SyroRex.Bus;
using GarroRa.Models;
using System;

namespace GarroRa.Commands.Apis.InfoVersions
{
    /// <summary>
    /// 更新版本命令
    /// </summary>
    class UpdateInfoVersionCommand : Command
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
        /// 版本类型
        /// </summary>
        public int TypeId { get; set; } = 0;
        /// <summary>
        /// 版本号
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Result slot, filled from the server response after execution. TypeId defaults to 0 when
        /// not set.
        /// </summary>
        public InfoVersionModel ReturnInfoVersion { get; set; }
    }
}
