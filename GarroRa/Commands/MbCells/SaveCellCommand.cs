namespace GarroRa.Commands.MbCells
{
    /// <summary>
    /// 保存检验批文件流数据
    /// </summary>
    internal class SaveCellCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 检验批节点ID
        /// </summary>
        public long CellInfoId { get; set; }

        /// <summary>
        /// 获取到的文件流数据
        /// </summary>
        public byte[] CellData { get; set; }
    }
}
