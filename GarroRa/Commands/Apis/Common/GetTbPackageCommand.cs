/*
 * A bus command that sends a package id and holds a list of OfficialTbPackageNodeModel nodes,
 * which stays null until it is assigned.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Common
{
    /// <summary>
    /// 获取资料集中的根节点
    /// </summary>
    class GetTbPackageCommand : Command
    {
        public long PackageId { set; get; }

        public List<OfficialTbPackageNodeModel> ReturnList { set; get; }
    }
}
