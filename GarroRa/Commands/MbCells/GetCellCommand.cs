namespace GarroRa.Commands.MbCells
{
    /// <summary>
    /// 获取检验批文件流数据
    /// </summary>
    internal class GetCellCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 检验批节点ID
        /// </summary>
        public long CellInfoId { get; set; }

        /// <summary>
        /// 获取到的文件流数据
        /// </summary>
        public byte[] ReturnCellData { get; set; }
    }
}
