/*
 * Bus command carrying one unit project id together with a dictionary of links keyed and valued by
 * strings.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands2.UnitProjectDatas
{
    class SaveLinksCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 超链接字典。
        /// </summary>
        public Dictionary<string,string> Links { get; set; }
    }
}
