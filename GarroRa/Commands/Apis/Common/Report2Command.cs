using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Common
{
    /// <summary>
    /// 请求指令说明(根据参数返回)
    /// </summary>
   public class Report2Command : Command
    {
        /// <summary>
        /// 第几次请求(编号)
        /// </summary>
        public int RequestIndex { get; set; }
        /// <summary>
        /// 服务器端的数据变动版本
        /// </summary>
        public long DbDataVersion { get; set; }

        /// <summary>
        /// 客户端的心跳间隔(单位：秒)
        /// </summary>
        public int HeartbeatInterval { get; set; }
        /// <summary>
        /// Commands returned by the server for this request, matched by RequestIndex and
        /// DbDataVersion.
        /// </summary>
        public List<ClientCommand> ReturnCommandInfos { get; set; }
    }
}
