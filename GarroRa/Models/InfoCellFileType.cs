namespace GarroRa.Models
{
    /// <summary>
    /// 验收包表格文件类型
    /// </summary>
    public enum InfoCellFileType
    {
        /// <summary>
        /// 表格
        /// </summary>
        Table = 1,
        /// <summary>
        /// 报验
        /// </summary>
        BaoYan = 2,
        /// <summary>
        /// 原始
        /// </summary>
        YuanShi = 3,
        /// <summary>
        /// 隐蔽工程
        /// </summary>
        HiddenEngineering = 4,
    }
}
