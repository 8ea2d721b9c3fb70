using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Info
{
    /// <summary>
    /// 更新过程资料中的表格数据
    /// </summary>
    class UpdateCellCommand : Command
    {
        /// <summary>
        /// 过程的ID
        /// </summary>
        public long InfoId { get; set; }
        /// <summary>
        /// 新表格文档的本地路径(xlsx)
        /// </summary>
        public string CellFilePath { get; set; }
        /// <summary>
        /// 表格类型
        /// </summary>
        public InfoCellFileType CellFileType { get; set; }

        /// <summary>
        /// Id of the stored table file, filled in after the upload.
        /// </summary>
        public long ReturnCellFileId { set; get; }
    }
}
