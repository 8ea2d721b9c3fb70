using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 更新信息项状态命令。
    /// </summary>
    class UpdateInfoStateCommand : Command
    {
        /// <summary>
        /// 信息标识。
        /// </summary>
        public long InfoId { get; set; }
        /// <summary>
        /// 信息状态。
        /// </summary>
        public InfoState State { get; set; }
    }
}
