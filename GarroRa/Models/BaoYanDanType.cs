using System.ComponentModel;

namespace GarroRa.Models
{
    /// <summary>
    /// 报验单节点类型
    /// </summary>
    public enum BaoYanDanType
    {
        /// <summary>
        /// 文件夹
        /// </summary>
        [Description("文件夹")]
        Folder = 0,
        /// <summary>
        /// 报验单
        /// </summary>
        [Description("报验单")]
        BaoYanDan = 1,
    }
}
