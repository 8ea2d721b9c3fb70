/*
 * Bus command pairing a unit project id and a refresh flag with a string-to-string dictionary of
 * links.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands2.UnitProjectDatas
{
    /// <summary>
    /// 获取项目下超链接
    /// </summary>
    class GetOrLoadLinksCommand : Command
    {
        /// <summary>
        /// 当误载入时，是否强制。
        /// </summary>
        public bool MustRefresh { get; set; }

        public long UnitProjectId { get; set; }

        public Dictionary<string, string> ReturnLinks { get; set; }
    }
}
