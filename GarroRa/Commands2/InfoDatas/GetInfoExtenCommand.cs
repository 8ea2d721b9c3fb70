using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 获取信息项（含附加项）。
    /// </summary>
    class GetInfoExtenCommand : Command
    {
        /// <summary>
        /// 信息标识。
        /// </summary>
        public long InfoId { get; set; }

        /// <summary>
        /// 返回信息。
        /// </summary>
        public InfoModel ReturnInfo { get; set; }
    }
}
