using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 以文字形式的标识获取信息项。
    /// </summary>
    class GetInfoCommand2 : Command
    {
        /// <summary>
        /// 信息标识。
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 返回信息项对象；标识无效或信息项未加载时为null。
        /// </summary>
        public InfoModel ReturnInfo { get; set; }
    }
}
