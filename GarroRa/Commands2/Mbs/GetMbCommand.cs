using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 获取报验模板。
    /// </summary>
    class GetMbCommand : Command
    {
        /// <summary>
        /// 报验模板标识。
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 返回报验模板。
        /// </summary>
        public MbModel ReturnMb { get; set; }
    }
}
