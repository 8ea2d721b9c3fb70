/*
 * A bus command that sends a WBS code and gets back PartModel items as a list.
 */
using SyroRex.Bus;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using System.Collections.Generic;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 获取目录
    /// </summary>
   class GetPartByWbsCommand : Command
    {

        public string WbsCode { get; set; }

        public List<PartModel> ReturnParts { get; set; }
    }
}
