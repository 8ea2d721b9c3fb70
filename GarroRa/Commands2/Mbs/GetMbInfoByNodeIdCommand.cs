using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 获取模板树目录及目录节点模型。
    /// </summary>
    public class GetMbInfoByNodeIdCommand : Command
    {
        /// <summary>
        /// 目录节点标识。
        /// </summary>
        public long MbNodeId { get; set; }

        /// <summary>
        /// 获取模板树目录及目录节点模型。
        /// </summary>
        public class MbInfoModel
        {
            /// <summary>
            /// 模板树目录。
            /// </summary>
            public MbModel Mb { get; set; }
            /// <summary>
            /// 模板树目录节点。
            /// </summary>
            public MbNodeModel MbNode { get; set; }
        }

        /// <summary>
        /// 返回类型。
        /// </summary>
        public MbInfoModel ReturnMbInfo { get; set; }
    }
}
