using System.Collections.Generic;

namespace GarroRa.Utils
{
    /// <summary>
    /// 单位工程配置访问接口
    /// </summary>
    internal interface IUnitProjectSettingAccess
    {
        /// <summary>
        /// 获取项目配置
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> GetItems();
        /// <summary>
        /// 修改配置
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">value</param>
        void SaveItem(string key, string value);

        /// <summary>
        /// 保存多项配置
        /// </summary>
        /// <param name="items">items</param>
        void SaveItems(Dictionary<string, string> items);

        /// <summary>
        /// 获取配置
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>返回值</returns>
        string GetItem(string key);
    }
}
