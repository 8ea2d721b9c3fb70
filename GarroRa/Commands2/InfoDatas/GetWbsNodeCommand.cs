using SyroRex.Bus;
using GarroRa.Models.Wbs;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取WBS节点
    /// </summary>
    internal class GetWbsNodeCommand : Command
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        public long NodeId { get; set; }

        /// <summary>
        /// 返回WBS节点
        /// </summary>
        public WbsModel ReturnNode { get; set; }
    }
}
