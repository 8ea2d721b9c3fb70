/*
 * Has the same fields as AddInfoReportCommand (info id, MbId, Content and DesingValue), sent as an
 * update.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.InfoReport
{
    /// <summary>
    /// 更新报告单数据
    /// </summary>
   class UpdateInfoReportCommand : Command
    {
        public long InfoId { get; set; }
        public long MbId { get; set; }
        public string Content { get; set; }
        public string DesingValue { get; set; }
    }
}
