/*
 * A bus command that sends a WBS code and gets back a list of WbsNodeFolder, unlike
 * GetFolderWbsCodeCommand's single folder.
 */
using SyroRex.Bus;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using System.Collections.Generic;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 根据WBS获取目录
    /// </summary>
    class GetFolderByWbsCommand : Command
    {
        public string WbsCode { get; set; }

        public List<WbsNodeFolder> ReturnFolders { get; set; }

    }
}
