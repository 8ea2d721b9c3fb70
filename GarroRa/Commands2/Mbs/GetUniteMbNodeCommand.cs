using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 获取模板树目录。
    /// </summary>
    class GetUniteMbNodeCommand : Command
    {
        /// <summary>
        /// 是否官方模板目录。
        /// </summary>
        public bool OfficialMb { get; set; }
        /// <summary>
        /// 目录节点标识。
        /// </summary>
        public long MbNodeId { get; set; }

        /// <summary>
        /// 返回模板树目录。
        /// </summary>
        public UniteMbNodeModel ReturnInfo { get; set; }
    }
}
