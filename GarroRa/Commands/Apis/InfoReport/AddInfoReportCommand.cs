/*
 * A bus command carrying one report's info id and MbId, with Content and DesingValue strings.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.InfoReport
{
    /// <summary>
    /// 添加报告单数据
    /// </summary>
    class AddInfoReportCommand : Command
    {
        public long InfoId { get; set; }
        public long MbId { get; set; }
        public string Content { get; set; }
        public string DesingValue { get; set; }
    }
}
