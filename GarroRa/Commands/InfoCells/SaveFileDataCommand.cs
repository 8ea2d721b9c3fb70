namespace GarroRa.Commands.InfoCells
{
    /// <summary>
    /// 保存文件到本地
    /// </summary>
    internal class SaveFileDataCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        public long FileId { get; set; }

        /// <summary>
        /// 文件数据
        /// </summary>
        public byte[] FileData { get; set; }
    }
}
