namespace GarroRa.Models
{
    /// <summary>
    /// 右侧选项卡类型
    /// </summary>
    public enum RightTabType
    {
        /// <summary>
        /// 模板树
        /// </summary>
        MbTree = 1,
        /// <summary>
        /// 示例
        /// </summary>
        Example = 6,
        /// <summary>
        /// 页面
        /// </summary>
        Page = 7,
    }
}
