/*
 * A bus command that sends a template id; ReturnTemplate holds the template as a single string.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Mb
{
    /// <summary>
    /// 获取XML操作模板
    /// </summary>
    class GetXmlTemplateCommand : Command
    {
        public long TemplateId { get; set; }

        public string ReturnTemplate { get; set; }
    }
}
