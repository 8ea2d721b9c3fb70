using GarroRa.Models;

namespace GarroRa.Commands.Check
{
    /// <summary>
    /// 按报验单模板生成检查表数据
    /// </summary>
    internal class GetCheckCellDataByMbCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 报验单模板
        /// </summary>
        public BaoYanDanModel BaoYanDan { get; set; }
        /// <summary>
        /// 检查表数据
        /// </summary>
        public byte[] ReturnCheckCellData { get; set; }
    }
}
