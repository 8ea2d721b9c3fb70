using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 载入报验模板树命令。
    /// </summary>
    class GetMbNodesCommand : Command
    {
        /// <summary>
        /// 报验模板标识。
        /// </summary>
        public long MbId { get; set; }

        /// <summary>
        /// 返回报验模板。
        /// </summary>
        public List<MbNodeModel> ReturnNodes { get; set; }
    }
}
