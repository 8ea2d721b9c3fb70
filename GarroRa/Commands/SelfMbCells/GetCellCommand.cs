namespace GarroRa.Commands.SelfMbCells
{
    /// <summary>
    /// 获取检验批文件流数据
    /// </summary>
    internal class GetCellCommand : SyroRex.Bus.Command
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
