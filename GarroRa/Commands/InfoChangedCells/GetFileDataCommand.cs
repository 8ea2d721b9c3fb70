using GarroRa.Models;

namespace GarroRa.Commands.InfoChangedCells
{
    /// <summary>
    /// 获取已经修改过的原始表格文件数据
    /// </summary>
    internal class GetFileDataCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 表格ID
        /// </summary>
        public long InfoId { get; set; }
        /// <summary>
        /// 表格生成类型
        /// </summary>
        public InfoCellFileType CellFileType { get; set; }
        /// <summary>
        /// 获取到的文件数据
        /// </summary>
        public byte[] ReturnFileData { get; set; }
    }
}
