using System.Collections.Generic;

namespace GarroRa.Models.Wbs1
{
    /// <summary>
    /// 获取信息集根据id集合参数
    /// </summary>
    public class GetInfosByIdModel
    {
        /// <summary>
        /// 信息集主表标识
        /// </summary>
        public List<long> Ids { get; set; }
    }
}
