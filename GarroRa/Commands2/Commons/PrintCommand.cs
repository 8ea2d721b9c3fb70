using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 打印命令
    /// </summary>
    internal class PrintCommand : Command
    {

    }
}
