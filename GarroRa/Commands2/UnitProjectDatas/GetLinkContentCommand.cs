using SyroRex.Bus;

namespace GarroRa.Commands2.UnitProjectDatas
{
    /// <summary>
    /// Reads one hyperlink by its key within a unit project. The result goes in ReturnContent.
    /// </summary>
    class GetLinkContentCommand : Command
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
        public string ReturnContent { get; set; }
    }
}
