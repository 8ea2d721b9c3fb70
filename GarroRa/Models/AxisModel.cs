using System.Collections.Generic;

namespace GarroRa.Models
{
    /// <summary>
    /// 单位工程的轴线
    /// </summary>
    public class AxisModel
    {
        public long Id { get; set; }

        /// <summary>
        /// 轴线名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 轴线项名称
        /// </summary>
        public List<string> AxisItems { get; set; }
    }
}
