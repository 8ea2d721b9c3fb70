namespace GarroRa.Models
{
    /// <summary>
    /// 评定设置：检验结果列名及三组取值的列名
    /// </summary>
    public class PdSettingModel
    {
        /// <summary>
        /// 检验结果列名
        /// </summary>
        public string ResultName { get; set; }

        /// <summary>
        /// 实测值
        /// </summary>
        public PdValueModel ValueOne { get; set; }

        /// <summary>
        /// 设计值
        /// </summary>
        public PdValueModel ValueTwo { get; set; }

        /// <summary>
        /// 规定值或允许偏差
        /// </summary>
        public PdValueModel ValueThree { get; set; }
    }
}
