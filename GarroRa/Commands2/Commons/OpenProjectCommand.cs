using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 打开项目
    /// </summary>
    internal class OpenProjectCommand : Command
    {
        /// <summary>
        /// 项目Id
        /// </summary>
        public long ProjectId { get; set; }
    }
}
