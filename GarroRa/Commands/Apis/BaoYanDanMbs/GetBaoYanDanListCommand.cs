/*
 * Bus command with no inputs; ReturnBaoYanDanList is null until something assigns it.
 */
using System.Collections.Generic;
using GarroRa.Models;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.BaoYanDanMbs
{
    internal class GetBaoYanDanListCommand : Command
    {
        public List<BaoYanDanModel> ReturnBaoYanDanList { get; set; }
    }
}
