using SyroRex;
using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 导出分项验收包命令
    /// </summary>
    public class ExportSummaryCommand : Command
    {

    }
}
