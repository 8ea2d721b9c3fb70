using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示右边Tab命令
    /// </summary>
    internal class ShowRightTabCommand : Command
    {
        /// <summary>
        /// Key
        /// </summary>
        public string Key { get; set; }
    }
}
