namespace GarroRa.Commands.BaoYanDanMbCells
{
    /// <summary>
    /// 删除检验批文件流数据，该操作不可逆
    /// </summary>
    internal class DeleteBaoYanDanMbCellCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        public long CellFileId { get; set; }
    }
}
