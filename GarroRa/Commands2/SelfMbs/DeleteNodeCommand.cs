using SyroRex.Bus;

namespace GarroRa.Commands2.SelfMbs
{
    /// <summary>
    /// 删除自定义目录节点。
    /// </summary>
    class DeleteNodeCommand : Command
    {
        /// <summary>
        /// 节点标识。
        /// </summary>
        public long NodeId { get; set; }
    }
}
