using System.Configuration;

namespace SyroRex.Utils
{
    /// <summary>
    /// 读取程序配置文件（appSettings）
    /// </summary>
    public static class ConfigUtils
    {
        /// <summary>
        /// appSettings 中 key 的值，没有时为 null
        /// </summary>
        public static string GetConfig(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
