using SyroRex.Bus;

namespace GarroRa.Commands.InfoChangedCells
{
    /// <summary>
    /// 获取信息项（文件夹）已修改文件最后一次上传的时间。
    /// </summary>
    class GetFileFolderLastUploadTimeCommand : Command
    {
        /// <summary>
        /// 信息标识。
        /// </summary>
        public long FileFolderId { get; set; }

        /// <summary>
        /// 返回上传时间（yyyy-MM-dd HH:mm:ss）；本次运行中没有上传过时为null。
        /// </summary>
        public string ReturnTime { get; set; }
    }
}
