using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Common
{
    /// <summary>
    /// 获取临时的附件上传信息
    /// </summary>
    class GetTempFileUploadInfoCommand : Command
    {
        /// <summary>
        /// 要上传的文件的原始文件名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 要上传的文件的字节数
        /// </summary>
        public long FileLength { get; set; }

        /// <summary>
        /// 返回值
        /// </summary>
        public class ResultModel
        {
            /// <summary>
            /// 上传凭证（用于附件服务器的授权验证）
            /// </summary>
            public string Authorization { get; set; }
            /// <summary>
            /// PUT的URL（直接上传文件的请求URL）
            /// </summary>
            public string PutUrl { get; set; }
            /// <summary>
            /// 附件的访问地址
            /// </summary>
            public string FilePath { set; get; }
            /// <summary>
            /// 下载链接
            /// </summary>
            public string FileUrl { get; set; }
        }
        /// <summary>
        /// 调用返回值
        /// </summary>
        public ResultModel ReturnResult { set; get; }
    }
}
