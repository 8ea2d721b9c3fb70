using System.Collections.Generic;

namespace GarroRa.Models
{
    /// <summary>
    /// 评定取值：名称及可识别的列名列表
    /// </summary>
    public class PdValueModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 列名列表
        /// </summary>
        public List<string> List { get; set; }
    }
}
