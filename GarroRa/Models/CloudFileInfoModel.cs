namespace GarroRa.Models
{
    /// <summary>
    /// 云端存储的文件信息
    /// </summary>
    public class CloudFileInfoModel
    {
        /// <summary>
        /// 文件在存储中的路径，新增或更新表格时作为 CellFilePath 传回
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 文件下载地址
        /// </summary>
        public string Url { get; set; }
    }
}
