/*
 * Describes a deletion request: an optional part ID, a list of info IDs, and a map from each ID to
 * its InfoState.
 */
using System.Collections.Generic;

namespace GarroRa.Models
{
    internal class InfoDel
    {
        /// <summary>
        /// 需要删除的报验单或原始表格条目的一级节点ID
        /// </summary>
        public long? partId { get; set; }

        public List<long> infoIds { get; set; }

        public Dictionary<long, InfoState> infoIdsAndStates { get; set; }

    }
}
