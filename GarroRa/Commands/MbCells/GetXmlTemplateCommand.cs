namespace GarroRa.Commands.MbCells
{
    /// <summary>
    /// 从CELL文件中获取模板
    /// </summary>
    internal class GetXmlTemplateCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 模板节点ID
        /// </summary>
        public long TemplateId { get; set; }

        /// <summary>
        /// 获取到的模板内容
        /// </summary>
        public string ReturnTemplate { get; set; }
    }
}
