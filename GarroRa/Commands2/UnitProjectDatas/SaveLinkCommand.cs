using SyroRex.Bus;

namespace GarroRa.Commands2.UnitProjectDatas
{
    /// <summary>
    /// Saves one hyperlink's content under its key in the given unit project.
    /// </summary>
    class SaveLinkCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 超链接标识。
        /// </summary>
        public string LinkId { get; set; }

        /// <summary>
        /// 超链接内容。
        /// </summary>
        public string Content { get; set; }
    }
}
