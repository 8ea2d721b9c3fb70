using Newtonsoft.Json;
using System.Collections.Generic;

namespace GarroRa.Models.Wbs1
{
    /// <summary>
    /// 用于wbs工作区展示节的模型
    /// </summary>
    public class WbsNodeModel
    {
        /// <summary>
        /// Holds the type-name text the server sends; the comparison is exact and case-sensitive.
        /// </summary>
        private class WsbTypeNames
        {
            public const string UnitProjectModel = "单位工程";
        }
        /// <summary>
        /// 层级
        /// </summary>
        [JsonProperty("sec")]
        public string Section { get; set; }

        /// <summary>
        /// wbs编码
        /// </summary>
        [JsonProperty("code")]
        public string Code { get; set; }

        /// <summary>
        /// 父级wbs编码
        /// </summary>
        [JsonProperty("pcode")]
        public string ParentCode { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// 过程编码
        /// </summary>
        [JsonProperty("procode")]
        public string ProcessCode { get; set; }
        /// <summary>
        /// 过程名称
        /// </summary>
        [JsonProperty("proname")]
        public string ProcessName { get; set; }
        /// <summary>
        /// 类型名称
        /// </summary>
        [JsonProperty("tname")]
        public string TypeName { get; set; }
        /// <summary>
        /// 子节点
        /// </summary>
        [JsonProperty("children")]
        public List<WbsNodeModel> Children { get; set; }
        /// <summary>
        /// 是否单位工程节点
        /// </summary>
        public bool IsUnitProjectNode { get { return TypeName == WsbTypeNames.UnitProjectModel; } }
        /// <summary>
        /// 报检索引
        /// </summary>
        public List<InfoModel> Infos { get; set; }
    }
}
