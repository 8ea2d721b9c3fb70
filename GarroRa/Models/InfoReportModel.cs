namespace GarroRa.Models
{
    /// <summary>
    /// 资料的报告数据(提取结果与设计值)
    /// </summary>
    public class InfoReportModel
    {
        /// <summary>
        /// 资料ID
        /// </summary>
        public long InfoId { get; set; }

        /// <summary>
        /// 资料的模板节点ID
        /// </summary>
        public long MbId { get; set; }

        /// <summary>
        /// 提取结果(JSON)
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 设计值(JSON)
        /// </summary>
        public string DesingValue { get; set; }
    }
}
