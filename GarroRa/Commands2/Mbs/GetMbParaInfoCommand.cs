using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 获取模板参数信息
    /// </summary>
    class GetMbParaInfoCommand : Command
    {
        /// <summary>
        /// 模板节点ID
        /// </summary>
        public long NodeId { get; set; }

        /// <summary>
        /// 模板ID
        /// </summary>
        public long MbId { get; set; }

        /// <summary>
        /// 参数信息；null 表示模板参数不完整
        /// </summary>
        public MbParaInfoModel ReturnInfo { get; set; }
    }
}
