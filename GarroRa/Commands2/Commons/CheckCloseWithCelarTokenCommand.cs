using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 检查关闭命令
    /// </summary>
    internal class CheckCloseWithCelarTokenCommand : Command
    {
        /// <summary>
        /// 是否清除Token
        /// </summary>
        public bool ClearToken { get; set; } = false;
    }
}
