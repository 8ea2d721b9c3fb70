using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.SelfMbs
{
    /// <summary>
    /// 获取/载入自定义目录节点。
    /// </summary>
    class GetNodeCommand : Command
    {
        /// <summary>
        /// 自定义目录节点标识。
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 返回自定义目录节点。
        /// </summary>
        public SelfMbNodeModel ReturnNode { get; set; }
    }
}
