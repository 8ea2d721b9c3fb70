/*
 * A bus command that removes one info from a folder located by WBS node id and WBS code.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 删除目录下面的过程
    /// </summary>
    class DeleteFolderInfoCommand : Command
    {
        public long WbsNodeId { get; set; }
        public string WbsCode { get; set; }
        public long InfoId { get; set; }
    }
}
