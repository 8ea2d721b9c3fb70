/*
 * A bus command that places one CreateInfoModel under a folder located by WBS node id and WBS
 * code; ReturnInfo holds the resulting InfoModel.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 创建目录下面的过程
    /// </summary>
    class CreateFolderInfoCommand : Command
    {
        /// <summary>
        /// WBS层级的ID
        /// </summary>
        public long WbsNodeId { get; set; }
        /// <summary>
        /// WBS编码
        /// </summary>
        public string WbsCode { get; set; }
        public CreateInfoModel Info { get; set; }
        public InfoModel ReturnInfo { get; set; }
    }
}
