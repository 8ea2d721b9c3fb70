/*
 * Follows the same MustRefresh pattern as the folder and part variants but returns WbsNodeModel
 * items; the flag defaults to false.
 */
using SyroRex.Bus;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using System.Collections.Generic;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 获取参建单位的WBS分解数据
    /// </summary>
   class GetOrLoadWbsCommand : Command
    {
        public bool MustRefresh { get; set; }

        public List<WbsNodeModel> ReturnList { get; set; }
    }
}
