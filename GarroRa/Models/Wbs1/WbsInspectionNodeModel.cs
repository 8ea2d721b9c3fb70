using Newtonsoft.Json;

namespace GarroRa.Models.Wbs1
{
    /// <summary>
    /// 用于质量金额-单位工程中wbs节部分信息
    /// </summary>
    public class WbsInspectionNodeModel
    {
        /// <summary>
        /// wbs编码
        /// </summary>
        [JsonProperty("wbsCode")]
        public string WbsCode { get; set; }

        /// <summary>
        /// wbs名称
        /// </summary>
        [JsonProperty("wbsName")]
        public string WbsName { get; set; }

        /// <summary>
        /// 父级wbs编码
        /// </summary>
        [JsonProperty("parentWbsCode")]
        public string ParentWbsCode { get; set; }
    }
}
