namespace GarroRa.Commands.Check
{
    /// <summary>
    /// 报验单是否已有保存的检查表
    /// </summary>
    internal class GetCheckTableCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 报验单模板ID
        /// </summary>
        public long BaoYanDanId { get; set; }
        /// <summary>
        /// 是否存在
        /// </summary>
        public bool IsExit { get; set; }
    }
}
