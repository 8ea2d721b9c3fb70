/*
 * Follows the same pattern as GetOrLoadFolderCommand but returns PartModel items; MustRefresh
 * stays false unless it is set.
 */
using SyroRex.Bus;
using GarroRa.Models.Wbs1;
using System.Collections.Generic;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 获取目录资料
    /// </summary>
    class GetOrLoadPartCommand : Command
    {
        public bool MustRefresh { get; set; }

        public List<PartModel> ReturnList { get; set; }
    }
}
