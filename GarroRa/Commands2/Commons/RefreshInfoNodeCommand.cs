using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 刷新 Info 对应的节点
    /// 
    /// 通过Id, 刷新对应的节点，低版本时通过系统规范节点连接的验收包刷新。
    /// </summary>
    internal class RefreshInfoNodeCommand : Command
    {
        /// <summary>
        /// Id
        /// </summary>
        public long InfoId { get; set; }
    }
}
