/*
 * Bus command mapping BaoYanDan ids to sort numbers; dictionary keys make each id appear once.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.BaoYanDanMbs
{
    internal class UpdateBaoYanDanSortCommand : Command
    {
        public Dictionary<long, int> BaoYanDanIdAndSortNos { get; set; } 
    }
}   
