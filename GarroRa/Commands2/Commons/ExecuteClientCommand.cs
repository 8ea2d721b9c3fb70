using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 命令类
    /// </summary>
    internal class ExecuteClientCommand : Command
    {
        /// <summary>
        /// 客户端指令
        /// </summary>
        public ClientCommand ClientCommand { get; set; }
    }
}
