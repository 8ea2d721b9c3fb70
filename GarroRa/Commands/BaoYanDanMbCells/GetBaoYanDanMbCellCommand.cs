namespace GarroRa.Commands.BaoYanDanMbCells
{
    /// <summary>
    /// 获取检验批数据包文件流数据
    /// </summary>
    internal class GetBaoYanDanMbCellCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        public long CellFileId { get; set; }

        /// <summary>
        /// 获取到的文件流数据
        /// </summary>
        public byte[] ReturnCellData { get; set; }
    }
}
