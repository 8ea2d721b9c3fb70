namespace GarroRa.Commands.InfoCells
{
    /// <summary>
    /// 删除文件
    /// </summary>
    internal class DeleteFileDataCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        public long FileId { get; set; }
    }
}
