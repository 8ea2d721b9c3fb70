/*
 * Bus message carrying one flag, with no logic of its own.
 */
using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 即将退出应用，检查事件
    /// </summary>
    internal class CheckCloseWithTipsCommand : Command
    {
        /// <summary>
        /// Starts false unless the sender sets it.
        /// </summary>
        public bool Tips { get; set; }
    }
}
