/*
 * A bus command that sends an Id, which defaults to 0, and a FolderId; its FolderUnitPropertyModel
 * result is not set here.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.FolderUnit
{
    /// <summary>
    /// 查询文件夹的单位工程属性
    /// </summary>
    class GetFolderUnitPropertyCommand : Command
    {
        public long Id { set; get; } = 0;

        public long FolderId { set; get; }

        public FolderUnitPropertyModel ReturnFolderUnitPropertyModel { get; set; }

    }
}
