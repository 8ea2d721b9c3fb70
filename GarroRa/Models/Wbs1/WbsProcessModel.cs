using System.Collections.Generic;

namespace GarroRa.Models.Wbs1
{
    /// <summary>
    /// 用于记录单个过程资料的模型
    /// </summary>
    class WbsProcessModel
    {
        /// <summary>
        /// 过程描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 资料节标识列表
        /// </summary>
        public List<long> MbNodeIds { get; set; }
    }
}
