using SyroRex.Bus;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取信息项的报验单单元格数据。
    /// </summary>
    class GetBaoyanCellDataCommand : Command
    {
        /// <summary>
        /// 信息标识。
        /// </summary>
        public long InfoId { get; set; }

        /// <summary>
        /// 返回报验单单元格数据；没有报验单时为null。
        /// </summary>
        public byte[] ReturnCellData { get; set; }
    }
}
