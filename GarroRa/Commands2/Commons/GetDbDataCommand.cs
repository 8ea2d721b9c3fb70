using SyroRex.Bus;
using GarroRa.Models;
using GarroRa.Models.Wbs;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 获取Db数据
    /// </summary>
    internal class GetDbDataCommand : Command
    {
        /// <summary>
        /// 返回数据
        /// </summary>
        public DbModel ReturnData { get; set; }
    }
}
