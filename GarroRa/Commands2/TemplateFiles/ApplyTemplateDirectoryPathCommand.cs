using SyroRex.Bus;

namespace GarroRa.Commands2.TemplateFiles
{
    /// <summary>
    /// 模板目录（黄色部分）- 请求应用。
    /// </summary>
    class ApplyTemplateDirectoryPathCommand : Command
    {
        /// <summary>
        /// 返回目录。
        /// </summary>
        public string ReturnDirectoryPath { get; set; }
    }
}
