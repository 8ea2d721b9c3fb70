using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取信息Excel内容（根据type判断返回表格，报验表，原附表，外部无需cellData改变，以免影响其他查找模板的选择栏）。
    /// </summary>
    class GetInfoCellDataExtendCommand : Command
    {
        /// <summary>
        /// 节点。
        /// </summary>
        public InfoModel info { get; set; }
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
