using SyroRex;
using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 导出验收包命令
    /// </summary>
    public class ExportCommand : Command
    {

    }
}
