/*
 * A bus command carrying an info id, a local file path with its file name, a title and an integer
 * type code.
 */
using SyroRex.Bus;
using System;

namespace GarroRa.Commands.Apis.Info
{
    /// <summary>
    /// 添加附件命令
    /// </summary>
    class AddAttachmentCommand : Command
    {
        public long InfoId { get; set; }

        /// <summary>
        /// 本地XLSX文件路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        ///表格文档名
        /// </summary>
        public string FileName { set; get; }
        public string Title { get; set; }
        /// <summary>
        /// A bare int; this class defines no allowed values for it.
        /// </summary>
        public int Type { get; set; }
    }
}
