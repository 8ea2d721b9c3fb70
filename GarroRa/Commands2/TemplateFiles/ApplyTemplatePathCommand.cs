using SyroRex.Bus;

namespace GarroRa.Commands2.TemplateFiles
{
    /// <summary>
    /// 模板路径 - 请求应用。
    /// </summary>
    class ApplyTemplatePathCommand : Command
    {
        /// <summary>
        /// 附件名称。
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 附件扩展名列表，以分号分隔。
        /// 例如：".xls;.xlsx"
        /// </summary>
        public string Extensions { get; set; }

        /// <summary>
        /// 返回路径。
        /// </summary>
        public string ReturnFilePath { get; set; }
    }
}
