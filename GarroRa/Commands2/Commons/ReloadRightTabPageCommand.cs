using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 重新加载右边选项卡
    /// </summary>
    internal class ReloadRightTabPageCommand : Command
    {
        /// <summary>
        /// Key
        /// </summary>
        public string Key { get; set; }

    }
}
