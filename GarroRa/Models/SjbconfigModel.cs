namespace GarroRa.Models
{
    /// <summary>
    /// 按代码保存的配置项
    /// </summary>
    public class SjbconfigModel
    {
        /// <summary>
        /// 配置名称
        /// </summary>
        public string SjbName { get; set; }

        /// <summary>
        /// 数据类型(JSON)
        /// </summary>
        public string SjbDataType { get; set; }

        /// <summary>
        /// 配置值(JSON)
        /// </summary>
        public string SjbValue { get; set; }
    }
}
