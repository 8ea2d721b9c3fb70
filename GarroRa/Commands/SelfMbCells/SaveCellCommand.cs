namespace GarroRa.Commands.SelfMbCells
{
    /// <summary>
    /// 保存检验批文件流数据
    /// </summary>
    internal class SaveCellCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        public long CellFileId { get; set; }

        /// <summary>
        /// 文件流数据
        /// </summary>
        public byte[] CellData { get; set; }
    }
}
