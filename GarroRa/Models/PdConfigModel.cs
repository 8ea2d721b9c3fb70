namespace GarroRa.Models
{
    /// <summary>
    /// 评定配置(Html/gonglu/pdconfig.json)
    /// </summary>
    public class PdConfigModel
    {
        /// <summary>
        /// 评定设置
        /// </summary>
        public PdSettingModel PdSetting { get; set; }
    }
}
