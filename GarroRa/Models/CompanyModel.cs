namespace GarroRa.Models
{
    /// <summary>
    /// 签章单位
    /// </summary>
    public class CompanyModel
    {
        public long Id { get; set; }

        /// <summary>
        /// 单位类型
        /// </summary>
        public CompanyType CompanyType { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string CompanyName { get; set; }
    }
}
