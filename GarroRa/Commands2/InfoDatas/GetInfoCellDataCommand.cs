using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取信息Excel内容（根据type判断返回表格，报验表，原附表）。
    /// </summary>
    class GetInfoCellDataCommand : Command
    {
        /// <summary>
        /// 信息标识。
        /// </summary>
        public long InfoId { get; set; }
        /// <summary>
        /// 类型 表格（01）、报验表（02）、原附表（03）
        /// </summary>
        public InfoCellFileType CellFileType { get; set; }

        /// <summary>
        /// 返回Excel内容。
        /// </summary>
        public byte[] ReturnCellData { get; set; }
    }
}
