/*
 * Bundles two string-keyed process dictionaries with a node list; processes refer to nodes only
 * through the long ids in MbNodeIds, not by holding node objects.
 */
using System.Collections.Generic;

namespace GarroRa.Models.Wbs1
{
    class WbsMbDataSetModel
    {
        /// <summary>
        /// 过程资料,键是过程编码
        /// </summary>
        public Dictionary<string, WbsProcessModel> Processes { get; set; }

        /// <summary>
        /// wbs过程资料
        /// </summary>
        public Dictionary<string, WbsProcessModel> WbsProcesses { get; set; }

        /// <summary>
        /// 资料节列表
        /// </summary>
        public List<MbNodeModel> MbNodes { get; set; }
    }
}
