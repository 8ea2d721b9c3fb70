using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取信息项。
    /// </summary>
    class GetInfoCommand : Command
    {
        /// <summary>
        /// 信息标识。
        /// </summary>
        public long InfoId { get; set; }

        /// <summary>
        /// 返回信息项对象。
        /// </summary>
        public InfoModel ReturnInfo { get; set; }
    }
}
