using SyroRex.Bus;

namespace GarroRa.Commands2.BaoYanDans
{
    /// <summary>
    /// 删除节点
    /// </summary>
    internal class DeleteNodeCommand : Command
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        public long NodeId { get; set; }
    }
}
