namespace GarroRa.Commands.InfoCells
{
    /// <summary>
    /// 获取文件
    /// </summary>
    internal class GetFileDataCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        public long FileId { get; set; }

        /// <summary>
        /// 获取到的文件数据
        /// </summary>
        public byte[] ReturnFileData { get; set; }
    }
}
