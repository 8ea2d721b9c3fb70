using SyroRex.Bus;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取PDF内容（原附表）。
    /// </summary>
    class GetPdfContentCommand : Command
    {
        /// <summary>
        /// 信息标识。
        /// </summary>
        public long InfoId { get; set; }

        /// <summary>
        /// 原表路径。
        /// </summary>
        public string PdfResultPath { get; set; }

        /// <summary>
        /// 返回原附表PDF内容。
        /// </summary>
        public byte[] ReturnPdfContent { get; set; }
    }
}
