namespace GarroRa.Utils.Settings
{
    /// <summary>
    /// 单位工程设置项的名称
    /// </summary>
    internal static class SettingItems
    {
        /// <summary>
        /// 原材料检测单位
        /// </summary>
        public const string ANTHORYCZZZS_CCJSJYJ = "ANTHORYCZZZS_CCJSJYJ";
    }
}
