namespace GarroRa.Models
{
    /// <summary>
    /// 信息项扩展文字数据的名称。
    /// </summary>
    public static class ExtendTextKeys
    {
        /// <summary>
        /// 报验日期
        /// </summary>
        public const string BaoYanDate = "BaoYanDate";
    }
}
