using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    ///     获取当前用户报验单省份规则
    /// </summary>
    class GetUserProvinceInfoForBYDCommand : Command
    {
        /// <summary>
        /// 返回报验单省份规则
        /// </summary>
        public string ReturnProvinceStandard { get; set; }
    }
}
