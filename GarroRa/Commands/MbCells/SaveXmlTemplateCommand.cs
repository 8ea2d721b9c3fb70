namespace GarroRa.Commands.MbCells
{
    /// <summary>
    /// 保存模板到CELL文件
    /// </summary>
    internal class SaveXmlTemplateCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 模板节点ID
        /// </summary>
        public long TemplateId { get; set; }

        /// <summary>
        /// Template content to save, the counterpart of GetXmlTemplateCommand.ReturnTemplate.
        /// </summary>
        public string Template { get; set; }
    }
}
