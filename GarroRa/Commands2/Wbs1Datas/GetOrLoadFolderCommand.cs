/*
 * A bus command for the folder list; MustRefresh defaults to false, so a caller must set it to
 * true to ask for a refresh.
 */
using SyroRex.Bus;
using GarroRa.Models.Wbs1;
using System.Collections.Generic;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 加载或者注入目录列表
    /// </summary>
    class GetOrLoadFolderCommand : Command
    {
        public bool MustRefresh { set; get; }

        public List<WbsNodeFolder> ReturnList { get; set; }
    }
}
