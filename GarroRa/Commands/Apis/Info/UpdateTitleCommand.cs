/*
 * Request values for setting the title of one item by its id.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class UpdateTitleCommand : Command
    {
        public long Id { get; set; }
        /// <summary>
        /// 表格标题（来自标段模板）
        /// </summary>
        public string Title { get; set; }
    }
}
