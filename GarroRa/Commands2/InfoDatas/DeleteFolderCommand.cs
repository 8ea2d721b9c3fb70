using SyroRex.Bus;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 删除文件夹命令。
    /// </summary>
    class DeleteFolderCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 文件夹标识。
        /// </summary>
        public long FolderId { get; set; }
    }
}
