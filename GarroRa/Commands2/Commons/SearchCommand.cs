using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 搜索命令
    /// </summary>
    internal class SearchCommand : Command
    {

    }
}
