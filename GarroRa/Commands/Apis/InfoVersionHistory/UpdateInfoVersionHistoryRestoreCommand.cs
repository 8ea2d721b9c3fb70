/*
 * A bus command naming a project and the cell file id to restore as the current version.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.InfoVersionHistory
{
    /// <summary>
    /// 恢复为当前版本状态
    /// </summary>
    class UpdateInfoVersionHistoryRestoreCommand : Command
    {
        public long ProjectId { get; set; }
        public long CellFileId { get; set; }
    }
}
