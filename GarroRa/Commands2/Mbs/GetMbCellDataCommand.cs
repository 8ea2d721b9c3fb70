using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 获取自定义空模板Excel内容（目录Excel内容）。
    /// </summary>
    class GetMbCellDataCommand : Command
    {
        /// <summary>
        /// 模板编号标识。
        /// </summary>
        public long CellInfoId { get; set; }

        /// <summary>
        /// 返回目录Excel内容。
        /// </summary>
        public byte[] ReturnCellData { get; set; }
    }
}
