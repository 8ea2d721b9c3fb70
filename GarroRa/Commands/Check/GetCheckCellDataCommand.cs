namespace GarroRa.Commands.Check
{
    /// <summary>
    /// 获取报验单保存的检查表数据
    /// </summary>
    internal class GetCheckCellDataCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 报验单模板ID
        /// </summary>
        public long BaoYanDanId { get; set; }
        /// <summary>
        /// 检查表数据，没有时为空
        /// </summary>
        public byte[] ReturnCheckCellData { get; set; }
    }
}
