/*
 * A bus command taking an optional project id and returning a list of sets, each with an id, a
 * name and its own OfficialTbPackageNodeModel nodes.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Common
{
    /// <summary>
    /// 获取项目标段中匹配的分册包
    /// </summary>
    class GetProjectMatchOfficialTbPackageSetsCommand : Command
    {
        /// <summary>
        /// Nullable, so the project can be left unset; this class does not check it.
        /// </summary>
        public long? ProjectId { get; set; }

        public List<TbPackageSetModel> ReturnList { get; set; }

        public class TbPackageSetModel
        {
            public long SetId { get; set; }
            public string SetName { get; set; }
            public List<OfficialTbPackageNodeModel> Nodes { get; set; }
        }
    }
}
