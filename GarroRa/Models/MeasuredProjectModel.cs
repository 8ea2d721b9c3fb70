namespace GarroRa.Models
{
    /// <summary>
    /// 实测项目
    /// </summary>
    public class MeasuredProjectModel
    {
        /// <summary>
        /// 实测项目关联的过程资料Id
        /// </summary>
        public long InfoId { get; set; }

        /// <summary>
        /// 分部工程
        /// </summary>
        public string FenBuProject { get; set; }

        /// <summary>
        /// 分项工程
        /// </summary>
        public string FenXiangProject { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int SortNo { get; set; }

        /// <summary>
        /// 实测项目
        /// </summary>
        public string MeasuredItem { get; set; }

        /// <summary>
        /// 实测项目合格率
        /// </summary>
        public decimal MeasuredPassRate { get; set; }

        /// <summary>
        /// 权重
        /// </summary>
        public int Weight { get; set; }
    }
}
