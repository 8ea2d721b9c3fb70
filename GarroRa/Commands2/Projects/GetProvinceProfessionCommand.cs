using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.Projects
{
    /// <summary>
    /// 获取省、专业的命令。
    /// </summary>
    class GetProvinceProfessionCommand : Command
    {
        /// <summary>
        /// 结果模型。
        /// </summary>
        public class ResultModel
        {
            /// <summary>
            /// 省。
            /// </summary>
            public Province? Province { get; set; }

            /// <summary>
            /// 专业集合。
            /// </summary>
            public List<Profession> Professions { get; set; }
        }

        /// <summary>
        /// 返回信息。
        /// </summary>
        public ResultModel ReturnInfo { get; set; }
    }
}
