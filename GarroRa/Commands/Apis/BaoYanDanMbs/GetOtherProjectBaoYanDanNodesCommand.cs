/*
 * Bus command asking by ProjectId for BaoYanDan models, which are carried back in the ReturnNodes
 * list.
 */
using System.Collections.Generic;
using GarroRa.Models;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.BaoYanDanMbs
{
    internal class GetOtherProjectBaoYanDanNodesCommand : Command
    {
        public long ProjectId { get; set; }

        public List<BaoYanDanModel> ReturnNodes { get; set; }
    }
}
